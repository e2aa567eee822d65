using UnityEngine;

/// <summary>
/// Tweens the fill amount of the filled sprite on the same object from its current fill to the
/// target. The optional callback gets the fill after every step, e.g. to move a cursor with the bar.
/// </summary>
public class TweenFillAmount : UITweener
{
	public delegate void OnFillUpdate(float fill);

	public float from = 1f;
	public float to = 1f;
	public OnFillUpdate onFillUpdate;

	UIFilledSprite mSprite;

	public UIFilledSprite cachedSprite
	{
		get
		{
			if (mSprite == null) mSprite = GetComponent<UIFilledSprite>();
			return mSprite;
		}
	}

	public float fillAmount
	{
		get { return cachedSprite != null ? cachedSprite.fillAmount : to; }
		set { if (cachedSprite != null) cachedSprite.fillAmount = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		fillAmount = Mathf.Lerp(from, to, factor);
		if (onFillUpdate != null) onFillUpdate(fillAmount);
	}

	public static TweenFillAmount Begin(GameObject go, float duration, float fill)
	{
		return Begin(go, duration, fill, null);
	}

	public static TweenFillAmount Begin(GameObject go, float duration, float fill, OnFillUpdate callback)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		comp.from = comp.fillAmount;
		comp.to = fill;
		comp.onFillUpdate = callback;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
