/*
 * Extends the colour button so that its enabled state is its collider's enabled state. Disabling
 * it blocks hover and press and tweens the target to disabledColor; enabling it tweens the target
 * back to defaultColor.
 */
using UnityEngine;

/// <summary>
/// Slightly advanced version of UIButtonColor -- also changes scale of the target.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;
	
	protected override void OnEnable ()
	{
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			UpdateColor(false, true);
		}
	}

	protected override void OnHover (bool isOver) { if (isEnabled) base.OnHover(isOver); }
	protected override void OnPress (bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (!col) return;

			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// For an immediate change the colour is set directly and the tween is switched off, so
			// no fade plays.
			if (immediate) { tc.color = c; tc.enabled = false; }
		}
	}
}
