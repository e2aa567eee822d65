/*
 * Drives a pooled target forward at MaxSpeed each frame and turns its root-space motion into world
 * motion. As it crosses track tiles and drift corners, it moves itself between tiles and temporary
 * corner compasses. When the player's gap to it shrinks below what the speed difference closes in
 * MissileFlyTime, it asks its helicopter for one missile; mFired blocks further requests until
 * Reset. Trigger callbacks gather NPC vehicles and the player into mRangeList. HitByMissile
 * messages each of them, informs the CutTester, boss and dodge checker, then returns the target to
 * its pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomTarget : MotionObject
{
    /// <summary>
    /// Shared by all instances; HitByMissile stores the BoomRound of the most recently exploded
    /// target here.
    /// </summary>
    public static int LastDestoryedBoomTargetRound = 0;
    public BossHelicopter Helicopter
    {
        get;
        set;
    }

    public int BoomRound
    {
        get;
        set;
    }

	public GameObject fireTemplate;
	protected ssObjectPool EffectPool ;

	public float MissileFlyTime = 1f;
	public float BoomRange = 2.5f;
	public float BoomHeight = 1f;

	/// <summary>
	/// Root-space z from the previous frame, compared by UpdateCompass to detect crossing a
	/// 300-unit tile boundary.
	/// </summary>
	private float lastPositionZ;
	/// <summary>
	/// Once set, Update keeps moving the target but skips the attack and recycle checks.
	/// </summary>
	private bool mFired = false;

	protected int DriftTrack;
	protected List<Collider> mRangeList;

	public override Vector3 Position
	{
		// Position is relative to the root transform (world compass or a corner compass), not
		// world space; the setter converts back.
		get
		{
			// Note: 这里我们面向的（打交道的）只有直道的坐标，直道转向弯道后，我们所关心的只是得到的在直道部分的z值[0,300]
			//       弯道转直道后，曲线距离s同样被转换[0, 300]，所以位置逻辑不受影响, 先这么处理
			return SelfTransform.root.InverseTransformPoint(SelfTransform.position);
		}
		set
		{
			SelfTransform.position = SelfTransform.root.TransformPoint(value);
		}
	}
	
	Animation mAnimationNode;
	
	Renderer render;

	CutTester mCutTester;
	
	protected override void Start()
	{
		base.Start();

		if (render == null)
		{
			render = GetComponentInChildren<MeshRenderer>();
		}
		
		Transform animTran = transform.Find("AnimNode");
		if (animTran != null)
		{
			mAnimationNode = animTran.animation;
		}
		
		PlayAnimation();
		
		mCutTester = transform.GetComponent<CutTester>();
		if (mCutTester == null)
		{
			mCutTester = gameObject.AddComponent<CutTester>();
		}
		mCutTester.InitCutTest(GetChannel, GetPosition, GetBackColliderPosition, GetSelfBoxColliderSize, 1);
		
		// Runs after mCutTester is assigned so Reset also resets the tester.
		Reset(gameObject);
	}
	
	public void InitPositionOnStraightRoad(bool HasRoot, Vector3 pos)
	{
		// With a root, pos is taken as local; otherwise it is converted from compass to world
		// space first.
		if (HasRoot)
		{
			transform.localPosition = pos;
		}
		else
		{
			transform.position = ssGameWorld.Compass2World(pos);
		}
		transform.localRotation = ssUtil.IdentityQuat;
		// Recording z here keeps UpdateCompass from seeing a false tile crossing on the first
		// frame.
		lastPositionZ = Position.z;
	}

    protected override void Update()
    {
		// 在游戏暂停时，BoomTarget不更新
		if (Time.deltaTime == 0f)
			return;

		Velocity.z = this.MaxSpeed;
		Vector3 MyDeltaV = SelfTransform.root.TransformDirection(CalcMoveDelta());
		
		// Player z and this target's z, both read before this frame's move is applied.
		float disThisFrame = ssPlayerVehicle.Instance.Position.z;
		float disLastFrame = Position.z;
		
		gameObject.transform.position += MyDeltaV; //在这里把罗盘系转到世界系
		UpdateCompass();

		if (mFired)
		{
			return;
		}

		if ((Helicopter == null) || (!Helicopter.CanAttack()))
		{
			// 发射器已经到达攻击次数
			// 回收
			Recycle();
			return;
		}

		// Example: player speed 30, MaxSpeed 20, MissileFlyTime 1 gives a threshold of 10, so the
		// missile is requested once the gap is under 10; if the player is not faster, the
		// threshold is zero or negative and nothing fires.
		if (!mFired && Mathf.Abs(disThisFrame - disLastFrame) < (ssPlayerVehicle.Instance.Velocity.z - MaxSpeed) * MissileFlyTime)
		{
			// Aim point is where the target will be after MissileFlyTime at MaxSpeed, rotated from
			// root space into world space.
			Vector3 vPlayerFlyToBoom = SelfTransform.root.TransformDirection(new Vector3(0f, 0f, this.MaxSpeed * MissileFlyTime)); 
			Helicopter.FireMissile(this, gameObject.transform.position + vPlayerFlyToBoom, MissileFlyTime);
			mFired = true;
		}
    }

	private void PlayAnimation()
	{
		if (mAnimationNode != null)
		{
			mAnimationNode.Play("BoomTarget_Fix");
		}
	}
	
	private void OnEnable()
	{
		PlayAnimation();
	}

	protected void UpdateCompass()
	{
		if (SelfTransform.root != ssGameWorld.Instance.Compass)
		{
			// A squared distance under 1 means the corner compass sits on the world compass, so
			// the target moves onto the tile at its z and the corner compass goes back to
			// GameObjectPool.
			float deltaToCenter = Vector3.SqrMagnitude(SelfTransform.root.position - ssGameWorld.Instance.Compass.position);
			if (deltaToCenter < 1.0f)
			{
				GameObject tile = ssTrackManager.Instance.GetTileByZ(Position.z);
				if (tile != null)
				{
					GameObject CompassObj = SelfTransform.root.gameObject;
					SelfTransform.parent = tile.transform;
					GameObjectPool.Instance.Del(ref CompassObj); //这时把偏转的罗盘回收掉
				}
				else
				{
					// 上一个转弯出口与准备复用的罗盘重叠，则只能销毁
					Recycle();
				}
			}
		}
		else
		{
			float curPosZ = Position.z;
			// The cast binds before the division, so this is integer tile indexing: z 299 to 301
			// gives 0 then 1 and triggers reparenting.
			if ((int)curPosZ / 300 - (int)lastPositionZ / 300 >= 1)
			{
				GameObject tile = ssTrackManager.Instance.GetTileByZ(curPosZ);
				if (SelfTransform.parent == tile)
				{
					tile = ssTrackManager.Instance.GetTileByZ(curPosZ);
				}
				
				if (tile != null)
				{
					SelfTransform.parent = tile.transform;
				}
				else
				{
					Recycle();
					return;
				}
			}
			
			lastPositionZ = curPosZ;
		}
	}

    public virtual void Reset( GameObject Prefab )
    {
        enabled = true;
        collider.enabled = true;

		// Clears any corner root left from a drift that did not finish.
		if (RootMotionObject)
		{
			GameObject.Destroy(RootMotionObject);
			rootMotion = null;
			RootMotionObject = null;
		}

		lastPositionZ = 0;
		
		ControlMode = EMotionControlMode.MCM_Normal;		
		mFired = false;

		if(mCutTester != null)
		{
			mCutTester.Reset();
		}

		if (mRangeList != null)
		{
			mRangeList.Clear();
		}
    }

    public void HitByMissile()
    {
		// 低画质不显示爆炸效果
		if (ssGFXQuality.Instance.CurrentLevel < ssGFXQuality.EQualityLevel.QL_Medium)
		{
			if (!EffectPool)
			{
				EffectPool = fireTemplate.GetComponent<ssObjectPool>().RuntimePool;
			}
			GameObject effect = ssGameWorld.Clone(EffectPool, null);
			effect.transform.position = transform.position;
			effect.GetComponent<ssObjectPool>().Recycle(2.0f, false);
		}

		bool bplayerIncludeInBoomRange = false;
		if (mRangeList != null)
		{
			// Every collected collider gets ExplodedByBoomTarget; for the player the cut-in test
			// is also stopped and the hit is flagged for CheckCutTestForBoomTarget.
			foreach (Collider collider in mRangeList)
			{
				if (collider.gameObject == ssPlayerVehicle.Instance.gameObject)
				{
					collider.SendMessage("ExplodedByBoomTarget", this, SendMessageOptions.DontRequireReceiver);
					mCutTester.StopTestCutIn();
					bplayerIncludeInBoomRange = true;
				}
				else
				{
					collider.SendMessage("ExplodedByBoomTarget", this, SendMessageOptions.DontRequireReceiver);
				}
			}

			mRangeList.Clear();
		}

		LastDestoryedBoomTargetRound = BoomRound;
		mCutTester.CheckCutTestForBoomTarget(bplayerIncludeInBoomRange);
		
		if (ssBossManager.Instance.CurrentBoss != null)
		{
			// 怪物播放受击动画
			ssBossManager.Instance.CurrentBoss.GetGameObject().SendMessage("DestoryBoomTarget", gameObject.tag, SendMessageOptions.DontRequireReceiver);
		}
		
		// Returns to the pool immediately (negative delay) before notifying the dodge checker.
		SelfTransform.GetComponent<ssObjectPool>().Recycle(-1f, false);
		
		ssPlayerVehicle.Instance.DodgeChecker.DestoryBoomTarget(BoomRound);
    }

	protected bool IsInWorldCompass()
	{
		return transform.root == ssGameWorld.Instance.Compass;
	}

	/// <summary>
	/// A negative delay recycles now. Otherwise recycling is delayed, and in that branch the target
	/// is detached first so its corner compass can be released right away. In both branches, a
	/// target under a corner compass also hands that compass back to GameObjectPool.
	/// </summary>
	public void Recycle(float delayTime = -1f)
	{
		if (delayTime < 0f)
		{
			if (IsInWorldCompass())
			{
				SelfTransform.GetComponent<ssObjectPool>().Recycle(-1f, false);
			}
			else
			{
				GameObject movedTransform = SelfTransform.root.gameObject;
				SelfTransform.GetComponent<ssObjectPool>().Recycle(-1f, false);
				GameObjectPool.Instance.Del(ref movedTransform);
			}
        }
		else
		{
			if (IsInWorldCompass())
			{
				gameObject.GetComponent<ssObjectPool>().Recycle(delayTime, false);
			}
			else
			{
				GameObject movedTransform = SelfTransform.root.gameObject;
				SelfTransform.parent = null;
				SelfTransform.GetComponent<ssObjectPool>().Recycle(delayTime, false);
				GameObjectPool.Instance.Del(ref movedTransform);
			}
		}
    }

	private void OnTriggerEnter(Collider other)
	{
		if (other.name.Equals("SpeedUpOutTrigger"))
		{
			// Starts a drift only once per corner: builds a corner root, picks the drift lane from
			// lateral x (x = 10 gives 10/5 = 2 before subtracting TrackWidth), and plays at 100 /
			// NPCDriftSpeed.
			if (ControlMode != EMotionControlMode.MCM_Drift)
			{
				ControlMode = EMotionControlMode.MCM_Drift;
				CreateCornerRoot();
				DriftTrack = Mathf.Abs(Mathf.RoundToInt(Position.x)/5-ssTrackManager.TrackWidth);
				rootMotion.EnableAnim(DriftCfg.NPCVehicleDriftAnimName[DriftTrack], 1f, true);
				rootMotion.Play(100f / DriftCfg.NPCDriftSpeed, 0);
			}
		}
		else if (other.CompareTag("NPCVehicle") || (other.gameObject == ssPlayerVehicle.Instance.gameObject))
		{
			if (mRangeList == null)
			{
				// Created lazily; OnTriggerExit and HitByMissile remove or clear entries.
				mRangeList = new List<Collider>();
			}
			mRangeList.Add(other);
		}
		else if(other.gameObject.name == "CutTester" && other.transform.parent.gameObject == ssPlayerVehicle.Instance.gameObject)
		{
			mCutTester.StartTestCutIn(other.transform.position);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("NPCVehicle") || (other.gameObject == ssPlayerVehicle.Instance.gameObject))
		{
			mRangeList.Remove(other);
		}
	}
	
	public override void OnRootMotionEnd()
	{
		// After the drift animation, a compass named after this instance is placed at CornerRoot's
		// pose and becomes the new parent, and the corner is recycled.
		if (RootMotionObject)
		{
			GameObject newCompass = GameObjectPool.Instance.Allocate("Compass" + GetInstanceID());
			newCompass.transform.position = ssTrackManager.Instance.CornerRoot.transform.position;
			newCompass.transform.eulerAngles = ssTrackManager.Instance.CornerRoot.transform.eulerAngles;
			
			SelfTransform.parent = newCompass.transform;
			ControlMode = EMotionControlMode.MCM_Normal;
			
			CornerCfg corner = RootMotionObject.GetComponent<CornerCfg>();
			if (corner)
			{
				corner.Recycle();
			}
			
			RootMotionObject = null;
			rootMotion = null;
			RootMotionObject = null;
		}

		SelfTransform.localRotation = Quaternion.identity;
		Vector3 posValue = Position;
		// Snaps x back to the lane centre: (DriftTrack - TrackWidth) * 5.
		posValue.x = (DriftTrack - ssTrackManager.TrackWidth) * 5f;
		Position = posValue;		
	}	

	#region 碰撞测试回调函数
	// 获取小箱子所在跑道
	public int GetChannel()
	{
		// Truncates toward zero: x = 12 gives 2, x = -3 gives 0.
		return (int)(Position.x / 5.0f);
	}
	// 获取本节点坐标信息
	public Vector3 GetPosition()
	{
		return Position;
	}
	// 获取本节点后碰撞盒位置
	public Vector3 GetBackColliderPosition()
	{
		return BackColliderPosition;
	}
	// 获取小箱子后碰撞盒位置
	public Vector3 BackColliderPosition
	{
		get
		{
			// Stays zero when the collider is not a BoxCollider.
			Vector3 restVector = new Vector3(0f, 0f, 0f);

			if (SelfBoxCollider)
			{
				restVector.x = Position.x + SelfBoxCollider.center.x;
				restVector.y = Position.y + SelfBoxCollider.center.y;
				// Subtracts the full size.z from the centre, not half of it.
				restVector.z = Position.z + SelfBoxCollider.center.z - SelfBoxCollider.size.z;
			}

			return restVector;
		}
	}
	// 获取本节点碰撞盒大小信息
	public Vector3 GetSelfBoxColliderSize()
	{
		return SelfBoxCollider.size;
	}

	BoxCollider _selfBoxCollider = null;		
	public BoxCollider SelfBoxCollider
	{
		get
		{
			// Cached on first access; null if the attached collider is not a BoxCollider.
			if(_selfBoxCollider == null)
				_selfBoxCollider = this.collider as BoxCollider;
			return _selfBoxCollider;
		}
	}
	#endregion
}
