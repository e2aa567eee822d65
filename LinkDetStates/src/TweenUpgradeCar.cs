using UnityEngine;

/// <summary>
/// Drives the upgrade effect of a showroom car: tweens the effect progress of every material of
/// the renderer on the same object (0 to 0.5 dissolves the old car, 0.5 to 1 builds the new one).
/// </summary>
public class TweenUpgradeCar : UITweener
{
	public const string ProgressProperty = "_Progress";

	public float from = 0f;
	public float to = 1f;

	float mProgress;

	public float progress
	{
		get { return mProgress; }
		set
		{
			mProgress = value;
			Renderer ren = GetComponent<Renderer>();
			if (ren == null) return;
			Material[] mats = ren.materials;
			for (int i = 0; i < mats.Length; ++i)
			{
				if (mats[i] != null) mats[i].SetFloat(ProgressProperty, value);
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		progress = Mathf.Lerp(from, to, factor);
	}

	public static TweenUpgradeCar Begin(GameObject go, float duration, float from, float to)
	{
		TweenUpgradeCar comp = UITweener.Begin<TweenUpgradeCar>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.progress = from;
		if (duration <= 0f) comp.Sample(1f, false);
		return comp;
	}
}
