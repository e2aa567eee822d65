/*
 * Hides the frame through Visable(false), then destroys it after duration seconds.
 */
using UnityEngine;

public class HelpFrameAnim : FadeInOutComponent {

	public void SlowDestroy()
	{
		Visable(false);
		Object.Destroy(gameObject, duration);
	}
}
