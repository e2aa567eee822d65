/*
 * Samples ValueCurve each frame at the seconds counted since Reset and returns the latest sample
 * through GetValue.
 */
using UnityEngine;

public class CurveCfg : MonoBehaviour
{
	public AnimationCurve ValueCurve;

	private float Value;

	private float ValueTimer;

	public void Reset()
	{
		ValueTimer = 0f;
		Value = ValueCurve.Evaluate(Time.time);
	}

	public float GetValue()
	{
		return Value;
	}

	private void Start()
	{
	}

	private void Update()
	{
		ValueTimer += Time.deltaTime;
		Value = ValueCurve.Evaluate(ValueTimer);
	}
}
