using UnityEngine;

/// <summary>
/// Tweens the alpha of every widget on the object and under it together. A negative 'from' given
/// to Begin means the current alpha (that of the object's own widget, else of its first child
/// widget).
/// </summary>
public class MultiTweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget[] mWidgets;
	float mAlpha = 1f;

	void CollectWidgets()
	{
		mWidgets = GetComponentsInChildren<UIWidget>(true);
	}

	public float alpha
	{
		get
		{
			if (mWidgets == null) CollectWidgets();
			UIWidget own = GetComponent<UIWidget>();
			if (own != null) return own.alpha;
			for (int i = 0; i < mWidgets.Length; ++i)
			{
				if (mWidgets[i] != null) return mWidgets[i].alpha;
			}
			return mAlpha;
		}
		set
		{
			mAlpha = value;
			if (mWidgets == null) CollectWidgets();
			for (int i = 0; i < mWidgets.Length; ++i)
			{
				if (mWidgets[i] != null) mWidgets[i].alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static MultiTweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Begin(go, duration, alpha, -1f);
	}

	public static MultiTweenAlpha Begin(GameObject go, float duration, float alpha, float from)
	{
		MultiTweenAlpha comp = UITweener.Begin<MultiTweenAlpha>(go, duration);
		comp.CollectWidgets();
		comp.from = from < 0f ? comp.alpha : from;
		comp.to = alpha;
		if (duration <= 0f) comp.Sample(1f, false);
		return comp;
	}
}
