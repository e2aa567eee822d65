using UnityEngine;

/// <summary>
/// Tweens the value of the slider on the same object from its current value to the target.
/// </summary>
public class TweenUISlider : UITweener
{
	public float from = 0f;
	public float to = 1f;

	UISlider mSlider;

	public UISlider cachedSlider
	{
		get
		{
			if (mSlider == null) mSlider = GetComponent<UISlider>();
			return mSlider;
		}
	}

	public float sliderValue
	{
		get { return cachedSlider != null ? cachedSlider.sliderValue : to; }
		set { if (cachedSlider != null) cachedSlider.sliderValue = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		sliderValue = Mathf.Lerp(from, to, factor);
	}

	public static TweenUISlider Begin(GameObject go, float duration, float value)
	{
		TweenUISlider comp = UITweener.Begin<TweenUISlider>(go, duration);
		comp.from = comp.sliderValue;
		comp.to = value;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
