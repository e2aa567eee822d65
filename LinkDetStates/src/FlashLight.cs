/*
 * Dims the attached Light by LightFadeOut per second and stops once intensity is no longer
 * positive.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class FlashLight : MonoBehaviour
{
	public float LightFadeOut = 2f;

	private void Update()
	{
		if (!base.light)
		{
			return;
		}
		if (base.light.intensity > 0f)
		{
			base.light.intensity -= LightFadeOut * Time.deltaTime;
		}
	}
}
