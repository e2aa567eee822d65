/*
 * Flies a pooled missile from a start point to a target over a fixed time, using two motions
 * together. The root moves in a straight line, while a spinning child node and a mesh pushed
 * sideways on a sine arc give the missile a curved, spiralling path. One of the two public setters
 * must run before Update, because they fill in the start, target, duration and spin. Each Update
 * samples the path just ahead so the missile can face its direction of travel. On arrival or
 * timeout it sends HitByMissile to the target and returns itself to its ssObjectPool.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 飞弹类
/// </summary>
public class Missile : MonoBehaviour
{
	public float RotateRadius = 5.0f;			//飞弹空中轨迹半径
	public Transform RotateNode;				//飞弹轨迹父节点.主要用来记录飞弹循环轨迹
	public Transform MeshNode;					//飞弹网格节点

	public Vector2 RotateSpeedRange;
	public GameObject missileEffect;


	Transform		mMovingTarget;				//飞弹当前击打的目标
	float			mLivingTime;
	float			mMissileTime;
	float			RotateSpeed;				//每一个飞弹轨迹的旋转速度（值相对随机）
	bool			mFollowingTarget;			//目标是否移动
	bool			mFromLeft;					//是否为从左边发射的飞弹
	Vector3			mSourceWorldPosition;
	Vector3			mTargetWorldPosition;
	Vector3			mNextPosition;

	/// <summary>
	/// 设置目标为一个跟踪对象的飞弹任务
	/// </summary>
	/// <param name="sourceWorldPosition">起始世界坐标</param>
	/// <param name="target">目标对象</param>
	/// <param name="initSpeed">初始速度</param>
	/// <param name="missileTime">路程时间</param>
	/// <param name="fromLeft">是否从左边发射（主角的左边）</param>
	public void SetMissileMovingTargetMission(Vector3 sourceWorldPosition, Transform target, float initSpeed, float missileTime, bool fromLeft = true)
	{
		// The target's current position becomes the fallback destination, and following is
		// switched on.
		InitMissileMission(sourceWorldPosition, target, target.transform.position, initSpeed, missileTime, true, fromLeft);
	}

	/// <summary>
	/// 设置目标为一个固定世界坐标的飞弹任务
	/// </summary>
	/// <param name="sourceWorldPosition">起始世界坐标</param>
	/// <param name="target">目标对象</param>
	/// <param name="targetWorldPosition">目标世界友坐标</param>
	/// <param name="initSpeed">初始速度</param>
	/// <param name="missileTime">路程时间</param>
	/// <param name="fromLeft">是否从左边发射（主角的左边）</param>
	public void SetMissileTargetMission(Vector3 sourceWorldPosition, Transform target, Vector3 targetWorldPosition, float initSpeed, float missileTime, bool fromLeft)
	{
		InitMissileMission(sourceWorldPosition, target, targetWorldPosition, initSpeed, missileTime, false, fromLeft);
	}

	void InitMissileMission(Vector3 sourceWorldPosition, Transform target, Vector3 targetWorldPosition, float initSpeed, float missileTime, bool following, bool fromLeft)
	{
		mSourceWorldPosition = sourceWorldPosition;
		mTargetWorldPosition = targetWorldPosition;
		mMovingTarget = target;
		mMissileTime = missileTime;
		mLivingTime = 0;
		// Each missile gets its own random spin speed between RotateSpeedRange.x and
		// RotateSpeedRange.y.
		RotateSpeed = Random.Range(RotateSpeedRange.x, RotateSpeedRange.y);
		mFollowingTarget = following;
		mFromLeft = fromLeft;

		ssAudioManager.Instance.playEffect(SoundEffectType.ESET_MISSILE, transform.position);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if(dt <= 0)
		{
			return;
		}

		Vector3 destWorldPos;
		if(mFollowingTarget)
		{
			if(mMovingTarget == null)
			{
				destWorldPos = mTargetWorldPosition;
			}
			else
			{
				// The latest position is stored so that, if the target is destroyed, the missile
				// finishes at its last known position.
				destWorldPos = mTargetWorldPosition = mMovingTarget.transform.position;
			}
		}
		else
		{
			destWorldPos = mTargetWorldPosition;
		}

		// SampleMissileWorldPosition moves the transform as a side effect. The look-ahead sample
		// is taken first so that the later current sample leaves the transform at mLivingTime +
		// dt.
		Vector3 nextWorldPos = SampleMissileWorldPosition(destWorldPos, mLivingTime + dt * 2);
		Vector3 currWorldPos = SampleMissileWorldPosition(destWorldPos, mLivingTime + dt);

		mLivingTime += dt;

		if(MeshNode != null)
		{
			MeshNode.transform.LookAt(nextWorldPos);
		}
		else
		{
			transform.LookAt(nextWorldPos);
		}

		float distance = Vector3.Distance(destWorldPos, currWorldPos);
		// The flight ends when the missile is within 0.001 of the destination or within 5 ms of
		// mMissileTime, whichever comes first.
		if(distance < 0.001f || mLivingTime >= mMissileTime - 0.005f)
		{
			// send message
			if(mMovingTarget != null)
			{
				mMovingTarget.SendMessage("HitByMissile", SendMessageOptions.DontRequireReceiver);
			}

			// recycle self
			GetComponent<ssObjectPool>().Recycle();
		}
	}

	Vector3 SampleMissileWorldPosition(Vector3 target, float time)
	{
		// Vector3.Lerp clamps t to the range 0 to 1, so once time passes mMissileTime the root
		// stays on the target.
		transform.position = Vector3.Lerp(mSourceWorldPosition, target, time / mMissileTime);

		if(RotateNode != null)
		{
			RotateNode.localRotation = Quaternion.identity;

			if(mFromLeft)
			{
				// Left-launched missiles start at 180 degrees and spin the opposite way. For
				// example, with RotateSpeed 90 at time 1, the left case gives 90 degrees and the
				// right case also gives 90 degrees, mirroring the two paths.
				RotateNode.Rotate(new Vector3(0, 0, 180 - RotateSpeed * time));
			}
			else
			{
				RotateNode.Rotate(new Vector3(0, 0, RotateSpeed * time));
			}
		}

		if(MeshNode != null)
		{
			float timeFactor = time / mMissileTime;
			if(timeFactor > 1)
			{
				timeFactor = 1;
			}

			// The sideways offset is 0 at launch and at arrival and reaches RotateRadius halfway.
			// For example, radius 5 at timeFactor 0.5 gives 5. The clamp above stops sin from
			// going negative after the end.
			float yPos = Mathf.Sin(Mathf.PI * timeFactor) * RotateRadius;
			MeshNode.transform.localPosition = new Vector3(yPos, 0, 0);
			return MeshNode.transform.position;
		}

		return transform.position;
	}

	/// <summary>
	/// Hides the effect for 0.1 seconds and then shows it again; it only works when started as a
	/// coroutine.
	/// </summary>
	public IEnumerator DelayEffect()
	{
		missileEffect.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.1f);
		missileEffect.SetActiveRecursively(true);
	}
}
