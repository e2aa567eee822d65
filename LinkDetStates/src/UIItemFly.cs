using UnityEngine;

/// <summary>
/// Flies the object from where it stood when the flight started (LastTime, in Time.time) to
/// EndPos (world space) in FlyTime seconds, then puts it back and hides it.
/// </summary>
public class UIItemFly : MonoBehaviour
{
	public Vector3 EndPos;
	public float LastTime = -1f;
	public float FlyTime = 1f;

	Vector3 mStartPos;
	float mStartedAt = -1f;

	void Update()
	{
		if (LastTime < 0f) return;

		if (mStartedAt != LastTime)
		{
			mStartedAt = LastTime;
			mStartPos = transform.position;
		}

		float t = FlyTime > 0f ? (Time.time - LastTime) / FlyTime : 1f;
		if (t < 1f)
		{
			transform.position = Vector3.Lerp(mStartPos, EndPos, Mathf.Clamp01(t));
			return;
		}

		transform.position = mStartPos;
		LastTime = -1f;
		mStartedAt = -1f;
		gameObject.SetActiveRecursively(false);
	}
}
