using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Plays every clip of an Animation forward or backward: a forward play starts clips that are at
/// their end from the beginning, a reverse play starts clips that are at their start from the end.
/// The component stays on the animated object while it plays.
/// </summary>
public class ActiveAnimation : MonoBehaviour
{
	Animation mAnim;
	Direction mLastDirection = Direction.Toggle;

	public bool isPlaying
	{
		get { return mAnim != null && mAnim.isPlaying; }
	}

	void Play(Direction playDirection)
	{
		if (mAnim == null) return;

		if (playDirection == Direction.Toggle)
			playDirection = (mLastDirection == Direction.Forward) ? Direction.Reverse : Direction.Forward;

		float speed = (float)(int)playDirection;
		foreach (AnimationState state in mAnim)
		{
			if (speed < 0f && state.time <= 0f) state.time = state.length;
			else if (speed > 0f && state.time >= state.length) state.time = 0f;
			state.speed = Mathf.Abs(state.speed) * speed;
		}

		mLastDirection = playDirection;
		mAnim.Play();
		enabled = true;
	}

	void Update()
	{
		if (mAnim == null || !mAnim.isPlaying) enabled = false;
	}

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		if (anim == null) return null;

		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		aa.mAnim = anim;
		aa.Play(playDirection);
		return aa;
	}
}
