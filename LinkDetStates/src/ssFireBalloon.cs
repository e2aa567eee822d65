/*
 * Drives a flying NPC that stays near the player, moves sideways through a list of track
 * waypoints, may drop a pickup at each one, and then drifts back and climbs away. OnUpdate pulls
 * waypoints through NextWayPoint, and OnMove counts down the z distance to the current waypoint.
 * The CalcVelocity overrides steer toward the waypoint's track center while matching the player's
 * forward speed. The waypoint cursor, the finished and throwing flags and the coin count are
 * shared by these methods, and InitParams clears them on Init and Reset. Once the way is finished
 * and no thrown item is still in flight, CanWalkOff turns true, the z speed drops to 80% of the
 * player's and the fly height target becomes 10.
 */
using UnityEngine;

[System.Serializable]
public class ssFireBalloon : ssNPCVehicle
{
    public ssObjThrowerBehaviour thrower;
    public Transform throwPos;
	/// <summary>
	/// Gap the balloon aims to keep from the player: CalcVelocityDeltaZ makes it slower than the
	/// player when DistanceFromPlayer is above this and faster when it is not.
	/// </summary>
	public float expectedDistanceFromPlayer = 120f;
    public SoundEffectType throwSound = SoundEffectType.NONE;
    /// <summary>
    /// Yaw speed that UpdateMeshRotation ramps up and down by rotationAcc per second, between zero
    /// and knockWallReboundSpeedRadio.
    /// </summary>
    private float rotationSpeed;
    private float rotationAcc;
    #region 
	/// <summary>
	/// Both flags must hold, so the balloon keeps pace with the player while a thrown item is still
	/// on its path, even after the last waypoint.
	/// </summary>
	private bool CanWalkOff
	{
		get
		{
			return wayFinish.Value == true && isThrowing.Value == false;
		}
	}
	[System.Serializable]
    public class FireBalloonWayPoint
    {
        public int track = 2; // 1, 2, 3
        public float offsetZ = 50; // 当前路点与上一个路点的距离
    }
    
    [System.Serializable]
    public class FireBalloonWay
    {
        public FireBalloonWayPoint[] wayPointArray;
    }
	// 高空气球路点数组
	public FireBalloonWay[] wayArray;

    /// <summary>
    /// Largest random z speed offset in either direction.
    /// </summary>
    private const float MaxVelocityDeltaZ = 10;
    /// <summary>
    /// Half-width of the x window around the track center that counts as arrived; at 5 units per
    /// second and 60 frames per second a step is about 0.08, so the window can't be skipped over.
    /// </summary>
    private const float ThresholdValueX = 0.5f;
    /// <summary>
    /// Distance from the player at which a thrown item is meant to end up; it scales the throw
    /// value in OnUpdate.
    /// </summary>
    private const float ItemDistanceToPlayer = 50;
    /// <summary>
    /// Sentinel for "no current waypoint target"; OnUpdate compares against it exactly to decide
    /// when to fetch the next waypoint.
    /// </summary>
    private const float InvalidTargetTrackCenterX = -128;
    // 高空气球Z速度的偏移值
    private FloatCrypto velocityDeltaZ = new FloatCrypto(0);
    // 路点与上一个路点的距离
    private FloatCrypto targetZDistance = new FloatCrypto(0);
    // 路点的x值（车道中心线）
    private FloatCrypto targetTrackCenterX = new FloatCrypto(InvalidTargetTrackCenterX);
    // 当前路点的索引
    private IntCrypto curWayPointIndex = new IntCrypto(0);
    /// <summary>
    /// Stays -1 until NextWayPoint first reads the way index from the config.
    /// </summary>
    private IntCrypto curWayIndex = new IntCrypto(-1);
    /// <summary>
    /// Set once the waypoint list is used up or missing; after that the balloon stops moving
    /// sideways.
    /// </summary>
    private BoolCrypto wayFinish = new BoolCrypto(false);
    // 高空气球是否正在投放物品
    private BoolCrypto isThrowing = new BoolCrypto(false);
    // 本次生成的高空气球投放的大金币数目
    private IntCrypto coinNum = new IntCrypto(0);

	protected override void Awake()
	{
		StopMoveWhenPlayerBoost = false;
		clampInTrack.Value = false;
		flyLockVelocityX = false;
		flyPullUpSpeed = 0.8f;
		EnableAutoRecycle = true;
		EnableUpdateCompass = false;
		IsInvincibleNpc.Value = true;
        base.Awake();
	}
    public override void Init()
    {
    	base.Init();
		InitParams();
    }
	/// <summary>
	/// Adds this life's dropped big-coin count to the theme track's maximum and total before
	/// clearing it, so each balloon reports its coins once; e.g. coinNum 3 against a stored maximum
	/// of 2 raises the maximum to 3 and adds 3 to the total.
	/// </summary>
	public override void Reset(GameObject Prefab)
	{
		InitParams();
		if (thrower)
			thrower.Reset();
        if (coinNum.Value > 0 && ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.HABThrowBigCoinMaxNum.Value = Mathf.Max(coinNum.Value, ssTrackManager.Instance.themeTrackManager.HABThrowBigCoinMaxNum.Value);
            ssTrackManager.Instance.themeTrackManager.HABTotalBigCoinNum.Value += coinNum.Value;
        }
        coinNum.Value = 0;
		base.Reset(Prefab);
	}
	/// <summary>
	/// Returns the waypoint cursor, way choice, flags, rotation and fly height to their starting
	/// values, so a reused balloon starts its way again from the config.
	/// </summary>
	private void InitParams()
	{
        velocityDeltaZ.Value = 0.0f;
        targetZDistance.Value = 0.0f;
        targetTrackCenterX.Value = InvalidTargetTrackCenterX;
        curWayPointIndex.Value = 0;
        curWayIndex.Value = -1;
        wayFinish.Value = false;
        isThrowing.Value = false;
        rotationSpeed = 0f;
        rotationAcc = 0f;
        m_FlyDestHeight = 0f;
		ControlMode = ssVehicle.EPlayerVehicleControlMode.PVCM_FLY;
	}

	/// <summary>
	/// RealInit advances _offset past the config data; then the config's throwType goes to the
	/// thrower and the theme track's balloon spawn count rises by one.
	/// </summary>
	protected override void InitByConfigImpl(byte[] _data, int _offset)
	{
		RealInit<ssFireBalloonConfig>(_data, ref _offset);

        if (thrower)
			thrower.throwType = GetConfig<ssFireBalloonConfig>().throwType;
        
        if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
            ssTrackManager.Instance.themeTrackManager.HotAirBalloonGenNum.Value++;
	}

    // 计算z方向的速度
    protected override bool CalcVelocityZ()
    {
        // Without a player no z speed is set and false is returned.
        if (ssPlayerVehicle.Instance)
        {
            if (CanWalkOff == false)
            {
        	    // Player speed plus the random offset; e.g. player 100 and offset -6 gives 94, so
        	    // the balloon falls back 6 units per second relative to the player.
        	    Velocity.z = ssPlayerVehicle.Instance.GetVelocity().z + velocityDeltaZ.Value;
            }
            else
            {
				// While leaving, it keeps 80% of the player's speed: at 100 the balloon falls back
				// 20 units per second.
				float velocity = ssPlayerVehicle.Instance.GetVelocity().z;
				float velFactor = 0.8f;
				Velocity.z = velocity * velFactor;
            }

            return true;
        }

        return false;
    }
    // 计算y方向的速度
    protected override bool CalcVelocityY()
    {
        Velocity.y = 0;
        return true;
    }
    // 计算x方向的速度
    protected override bool CalcVelocityX()
    {
        // Fixed 5 units per second toward the target center with no easing; OnUpdate's
        // ThresholdValueX window decides arrival.
        if (wayFinish.Value == false)
        {
            int direct = (targetTrackCenterX.Value > Position.x) ? 1 : -1;
            Velocity.x = direct * 5f;
        }
        else
        {
            Velocity.x = 0f;
        }
        return true;
    }
    // 计算z方向的速度偏移值，控制高空气球在玩家视野中的横向位置
    private void CalcVelocityDeltaZ()
    {
        if (ssPlayerVehicle.Instance)
        {
            // E.g. with the expected 120, a distance of 150 gives an offset in [-10, 0] and a
            // distance of 90 gives one in [0, 10].
            int direct = (DistanceFromPlayer > expectedDistanceFromPlayer) ? -1 : 1;
            velocityDeltaZ.Value = direct * Random.Range(0, MaxVelocityDeltaZ);
        }
        else
        {
            velocityDeltaZ.Value = 0f;
        }
    }
	protected override void OnMove(Vector3 MoveDelta)
	{
		// The countdown runs only while positive and may end below zero, which OnUpdate reads as
		// reached.
		if (targetZDistance.Value > 0)
        {
            targetZDistance.Value -= MoveDelta.z;
        }

		base.OnMove(MoveDelta);
	}
    // 下一个路点
	private bool NextWayPoint()
	{
		// Loads the next waypoint of the chosen way into the x target and z distance and advances
		// the cursor. Returns false when there is no config. When the cursor has passed the last
		// point or the way is empty, it also leaves wayFinish set.
		ssFireBalloonConfig config = GetConfig<ssFireBalloonConfig>();
		if (config)
		{
			if (curWayIndex.Value < 0)
				curWayIndex.Value = (int)config.wayIndex;

			int wayIndex = curWayIndex.Value;
			// Clamps the config's way index into wayArray, e.g. 5 with three ways picks way 2 and
			// -3 picks way 0; OnUpdate only calls this with a non-empty wayArray, so index 0
			// exists.
			wayIndex = Mathf.Min(wayIndex, wayArray.Length-1);
			wayIndex = Mathf.Max(0, wayIndex);
			// Assume finished; this is cleared below only if a usable waypoint is found.
			wayFinish.Value = true;
			FireBalloonWay fbWay = wayArray[wayIndex];
	        if (fbWay != null && 
				fbWay.wayPointArray != null && 
				fbWay.wayPointArray.Length > 0 &&
				curWayPointIndex.Value >= 0 && 
				curWayPointIndex.Value < fbWay.wayPointArray.Length)
	        {
	        	FireBalloonWayPoint fbWayPt = fbWay.wayPointArray[curWayPointIndex.Value];
	        	if (fbWayPt != null)
	        	{
					targetTrackCenterX.Value = ssTrackManager.GetTrackCenterX(fbWayPt.track - ssTrackManager.TrackWidth);
					targetZDistance.Value = fbWayPt.offsetZ;
					curWayPointIndex.Value++;
					wayFinish.Value = false;
		        }
	        }
			return !wayFinish.Value;
		}
		return false;
	}
    // 高空气球的正常飞行
    // 高空气球水平方向的运动的目标点及运动路径
    protected override void OnUpdate()
    {
    	// Each frame while the way is open, a missing target is filled from the next waypoint.
    	// Once the z countdown is used up and x is within ThresholdValueX of the target, the
    	// target is cleared so the next frame fetches the next waypoint, the z offset is rolled
    	// again and an item is thrown.
    	base.OnUpdate();
        if (wayFinish.Value == false)
        {
        	if (wayArray != null && wayArray.Length > 0)
	        {
	        	if (targetTrackCenterX.Value == InvalidTargetTrackCenterX)
				{
					if (!NextWayPoint())
					{
						// No waypoint left; wayFinish is now set, so later frames take the leaving
						// branch.
						return;
					}
				}
                if (targetZDistance.Value <= 0f)
                {
                    if (Mathf.Abs(CachedTM.localPosition.x - targetTrackCenterX.Value) <= ThresholdValueX)
                    {
                        targetTrackCenterX.Value = InvalidTargetTrackCenterX;
					    CalcVelocityDeltaZ();

                        // 高空气球投放物品的逻辑
                        if (thrower && thrower.throwPath != null)
                        {
                            float value = 0f;

                            float pathLength = ssUtil.GetCurveLength(thrower.throwPath);
                            if (pathLength > 0)
                            {
                                // How far back the item must go to end up ItemDistanceToPlayer
                                // from the player, as a fraction of the path length; e.g. 150 from
                                // the player with a path of 25 gives -(150 - 50) / 25 = -4, passed
                                // as the z of Throw's second argument.
                                float distance = -(DistanceFromPlayer - ItemDistanceToPlayer);
                                value = distance / pathLength;
                                // The throw starts at throwPos offset by the balloon's local
                                // position, or at the balloon itself when throwPos is unset.
                                Vector3 throwPosition = (throwPos) ? throwPos.localPosition:Vector3.zero;
                                throwPosition += CachedTM.localPosition;
                                dfPickupItem item = thrower.Throw(throwPosition, new Vector3(0f, 0f, value), GetConfig<ssFireBalloonConfig>().throwFirstProbability);
                                if (item)
                                {
                                    dfIcecream icecream = item as dfIcecream;
                                    if (icecream)
                                    {
                                        icecream.thrower = (throwPos) ? throwPos : CachedTM;
                                        if (icecream.gameGuardType == dfIcecream.GameGuardType.EGGT_FireBalloonTreasure)
                                        {
                                            // Only treasure items count toward coinNum, which
                                            // Reset reports to the theme track.
                                            coinNum.Value++;
                                            if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
                                            {
                                                ssTrackManager.Instance.themeTrackManager.AddThemeTrackCoinGenNum(ThemeTrackCoinType.Big);
                                            }
                                        }
                                    }
                                }
                                if (throwSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
                                    ssAudioManager.Instance.playEffect(throwSound, Position, false);
                                isThrowing.Value = true;
                                // The path length doubles as a delay in seconds: a path of 3 keeps
                                // isThrowing set, and so blocks leaving, for 3 seconds.
                                Invoke("OnItemLand", pathLength);
                            }
                        }
                    }
               }
	        }
	        else
	        {
	        	// An empty or missing wayArray ends the way at once.
	        	wayFinish.Value = true;
	        }
		}
		else
		{
			if (CanWalkOff == true)
			{
				m_FlyDestHeight = 10;
			}
		}
    }
    private void OnItemLand()
    {
        isThrowing.Value = false;
    }

    /// <summary>
    /// Drops a pending OnItemLand call, so a throw from this life can't clear isThrowing later.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke("OnItemLand");
    }
    
	protected override void CreateTriggerTester()
	{
		// 高空气球的碰撞要特殊处理
	}
    /// <summary>
    /// Oscillates the rotator's yaw speed. Whenever the speed is at or below zero, it picks a new
    /// acceleration between 0.02 and 0.05 per second and flips DestYaw between 0 and 360. When the
    /// speed reaches knockWallReboundSpeedRadio, the acceleration is negated so the speed falls
    /// back.
    /// </summary>
    protected override void UpdateMeshRotation()
    {
		if (rotator != null)
		{
            if (rotationSpeed <= 0)
            {
                rotationAcc = Random.Range(0.05f, 0.02f);
                rotator.DestYaw = (rotator.DestYaw == 0)?360:0;
            }
            else if (rotationSpeed >= knockWallReboundSpeedRadio)
            {
                rotationAcc = -rotationAcc;
            }
            rotationSpeed += rotationAcc * Time.deltaTime;
            rotator.YawSpeed = rotationSpeed;
		}
        base.UpdateMeshRotation();
    }
    #endregion
}
