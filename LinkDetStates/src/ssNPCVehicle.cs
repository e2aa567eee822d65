/*
 * Runs the traffic cars that share the road with the player: it loads their shared config, places
 * them on track tiles, moves them, resolves collisions into lane changes, destruction, possession
 * and scoring, and returns them to an object pool. Spawners call InitBeforeStart or
 * InitDriftBeforeStart, which register a SortNPC with ssNPCVehicleManager. Unity's Start then
 * loads config and decides whether per-frame updates are live yet. Update waits until the car is
 * close enough to the player, then runs OnUpdate, which reparents the car onto tiles and checks
 * for cuts and possession. Reset prepares a pooled car for reuse. Static state (npcCfg and the
 * sound lists) is shared by every instance until DestroyStaticElement clears it; an item-race AI
 * path and a clone-ghost mode branch off the same update.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ssNPCVehicle : ssVehicle
{
    /// <summary>
    /// Loaded once by the first InitCfg call and shared by every instance; GetNPCRealMaxSpeed,
    /// InitSound, InitAnimation, DestroyNPCCar and the effect templates all read it, so it must be
    /// loaded before they run.
    /// </summary>
    static protected BaseNPCCfg npcCfg = null;

    /// <summary>
    /// Resources path read by InitCfg; because npcCfg is static, only the instance that loads it
    /// first decides which config every car uses.
    /// </summary>
    public string NpcConfig = "PlayerCfg/DefaultNPCCfg";

    /// <summary>
    /// Setting current and target lane to the same value makes CalcVelocityX produce zero sideways
    /// speed in normal mode, so the car holds the given lane.
    /// </summary>
    public void SetChannel(int Channel)
    {
        CurrentSubTrack = Channel;
        TargetSubTrack = Channel;
        Debug.LogFormat("{0} setChannel({1})", name, Channel);
    }
    
    public float PlayerWindAccelerationDistance = 50.0f;

    /// <summary>
    /// Applied only when EnableUpdate turns true: defaultSpeed replaces the velocity and only the z
    /// component of defaultAcce is used as Acceleration.
    /// </summary>
    [System.Serializable]
    public class DefaultSpeedParam
    {
        public bool enable = false;
        public Vector3 defaultSpeed = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 defaultAcce = new Vector3(0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Recomputed each OnUpdate from the frame count; true on the frames when this car runs its
    /// staggered compass, win-accel and cut checks.
    /// </summary>
    protected bool NeedUpdate = true;
    /// <summary>
    /// When true and the player is in No2 mode, CalcVelocity, ProcessControl, PostMoveNormal, Move
    /// and CalcMoveDelta all hold the car still (clone ghosts excepted in Move and CalcMoveDelta).
    /// </summary>
    protected bool StopMoveWhenPlayerBoost = true;
    protected bool EnableUpdateCompass = true;


    public BoolCrypto IsInvincibleNpc = new BoolCrypto(false);

	/// <summary>
	/// Used only in theme-track mode: OnUpdate recycles the car once it is more than 50 units
	/// behind the player in z.
	/// </summary>
	public bool EnableAutoRecycle = false;

    private BoolCrypto bPlayerNPC = new BoolCrypto(false);

    /// <summary>
    /// When true, DestroyNPCCar awards SCORE_DRIVEPBYNPC and raises the player's ComboPassCount.
    /// </summary>
    public bool BPlayerNPC
    {
        get
        {
            return bPlayerNPC.Value;
        }
        set
        {
            bPlayerNPC.Value = value;
        }
    }
    /// <summary>
    /// Set from GetInstanceID in Start; used as the key when telling the player which car owns its
    /// win-acceleration status, and appended to the object name.
    /// </summary>
    private int NPCIndex = 0;
    /// <summary>
    /// While true, CalcMoveDelta returns no movement except in circle-corner mode; UpdateCompass
    /// clears it once the car is on a tile, and Reset clears it too.
    /// </summary>
    private bool mNonCompassCreateDisableMove = false;
    /// <summary>
    /// Lazily caches the manager singleton, so RemoveSortNPC and Recycle fall through harmlessly if
    /// no manager exists.
    /// </summary>
    protected ssNPCVehicleManager npcMgr
    {
        get
        {
            if (_npcMgr == null)
            {
                _npcMgr = ssNPCVehicleManager.Instance;
            }
            return _npcMgr;
        }
    }

    /// <summary>
    /// Z position at the last compass check; UpdateCompass compares it with the current Z to spot a
    /// crossing into the next 300-unit band.
    /// </summary>
    public float lastPositionZ = 0.0f;
    /// <summary>
    /// Upper bound, exclusive, for the integer Random.Range in DestroyNPCCar: with 3 a
    /// concentrated-fire kill drops 1 or 2 score pieces.
    /// </summary>
    public int maxScorePieceNum = 3;

    private SendHint tempHint = null;
    private SortNPC sortNPC = null;
    private SendHint hint;
    private ssNPCVehicleManager _npcMgr = null;

    public static int UpdateCount;
    public PrefabCfg scorePieceTemplate;
    public dfPickupItem dfItem;
    public DefaultSpeedParam defaultSpeedParam;
    public Transform driver;
    public Animation driverAnimNode;
    private AnimationState driverAnimState;
    private ssNpcConfig npcObjConfig;
    private GameObject irSideCollisionEffect;
    /// <summary>
    /// Target steering in the range -1 to 1 set by irAISpecificMove; irUpdateMoveAI eases
    /// irSteerValue toward it each AI tick.
    /// </summary>
    private float irDestAiSteerValue;
    /// <summary>
    /// Minimum seconds between AI thinks in irUpdateAI; left at 0 here, so any positive time gap
    /// passes.
    /// </summary>
    private float irAIUpdateInterval;
    private float irLastUpdateTime;
    /// <summary>
    /// Picks the AI tier: below 0.33 does nothing, below 0.66 moves randomly, otherwise runs the
    /// full dodge, attack, pickup and follow logic; 1.5 selects the full tier.
    /// </summary>
    private float irAIStrength = 1.5f;
    /// <summary>
    /// Five lanes indexed 0 to 4 as produced by irPos2RoadIndex; each flag is rebuilt by
    /// irAICheckRoadSituation and marks a lane holding something ahead of the car.
    /// </summary>
    private bool[] irThreatenRoads = new bool[5];
    private bool[] irPickupRoads = new bool[5];

    public bool m_bNpc2Oil_Turning;
    public float m_fNpc2Oil_TurnTime;
    public GameObject CustomDestroyEffectInst;
    public bool m_bNpcToPanny_Turning;
    public float m_fNpcToPanny_TurnTime;
    public GameObject m_NpcToPanny_DestroyEffectInst;


    /// <summary>
    /// Starts false so a freshly spawned car far ahead of the player stays idle until Update sees
    /// it within enableDistance.
    /// </summary>
    private BoolCrypto enableUpdate = new BoolCrypto(false);
    /// <summary>
    /// A config value of zero or less makes Start enable updates at once; without a config the car
    /// wakes within 300 units of the player.
    /// </summary>
    protected virtual float enableDistance
    {
        get
        {
            return NpcObjConfig != null ? NpcObjConfig.enableDistance : 300.0f;
        }
    }
    /// <summary>
    /// Update keeps assigning false while the car is far away, which does nothing; only a
    /// transition to true applies default speed and fires OnEnableUpdate, and Reset sets it back to
    /// false so a reused car wakes again.
    /// </summary>
    protected bool EnableUpdate
    {
        get
        {
            return enableUpdate.Value;
        }
        set
        {
            enableUpdate.Value = value;

            if (value)
            {
                if (defaultSpeedParam.enable)
                {
                    Velocity.Set(defaultSpeedParam.defaultSpeed);
                    Acceleration = defaultSpeedParam.defaultAcce.z;
                }
                OnEnableUpdate();
            }
        }
    }

    public NPCPossess PossessData;


    /// <summary>
    /// Signed z gap in local space, positive when the car is ahead: car at 450 and player at 100
    /// gives 350, which stays idle against the default 300. With no player it is 0, so the car
    /// wakes as long as enableDistance is not negative.
    /// </summary>
    protected float DistanceFromPlayer
    {
        get
        {
			if (ssPlayerVehicle.Instance) {
				return CachedTM.localPosition.z - ssPlayerVehicle.Instance.CachedTM.localPosition.z;
			} else {
				return 0;
			}
        }
    }
    protected virtual void OnEnableUpdate()
    {

    }
    protected CutTester mCutTester = null;


    /// <summary>
    /// HP already at or below zero means the car is dying and further hits are ignored. HP 100 hit
    /// by 60 twice goes to 40 and then -20, and only the second hit destroys it with effects on and
    /// a 2 s recycle delay.
    /// </summary>
    public virtual void Beharmed(int harm, DestroyType destroyType)
    {
        if (HP <= 0)
            return;

        HP -= harm;
        if (HP <= 0)
        {
            bool bEff = CanUseParticles(true);
            DestroyNPCCar(2, bEff, bEff, destroyType);
            switch (destroyType)
            {
                case DestroyType.EDT_MACHINEGUN:
                    //增加分数
                    scoreMgr.AddScore(Protocol.ScoreType.SCORE_MACHINEGUN, 0, selfTransform.position, 0);
                    break;

                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Position is expressed in the local space of the top-level ancestor (the world compass, a
    /// tile root or a per-car compass object), so z values compare directly with tile and player
    /// positions under the same root.
    /// </summary>
    public override Vector3 Position
    {
        get
        {
            return selfTransform.root.InverseTransformPoint(selfTransform.position);
        }
        set
        {
            selfTransform.position = selfTransform.root.TransformPoint(value);
        }
    }

    public bool NonCompassCreateDisableMove
    {
        set
        {
            mNonCompassCreateDisableMove = value;
        }
    }

    /// <summary>
    /// Clears the shared config and sound lists so the next InitCfg and InitSound reload them; live
    /// cars keep no private copy.
    /// </summary>
    public static void DestroyStaticElement()
    {
        npcCfg = null;

        if (PassingSounds != null)
        {
            PassingSounds.Clear();
        }

        if (ExplosingSounds != null)
        {
            ExplosingSounds.Clear();
        }

        PassingSounds = null;
        ExplosingSounds = null;
    }

    /// <summary>
    /// Instantiates the config prefab and keeps its BaseNPCCfg component; the static null check
    /// makes this a one-time load shared by all cars. Both Start and InitBeforeStart call it,
    /// because a spawner may place a car before its Start runs.
    /// </summary>
    void InitCfg()
    {
        if (npcCfg != null)
            return;

        Object target = Resources.Load(NpcConfig);
        GameObject go = Instantiate(target) as GameObject;
        npcCfg = go.GetComponent<BaseNPCCfg>();
        npcCfg.Init();
    }

    /// <summary>
    /// Builds the shared clip lists once: each configured name is loaded from VehicleSoundPath and
    /// sorted by whether it contains "passingSound" or "explosion"; empty names, missing clips and
    /// names with neither word are skipped.
    /// </summary>
    protected override void InitSound()
    {
        if (PassingSounds != null && ExplosingSounds != null)
            return;

        PassingSounds = new List<AudioClip>();
        ExplosingSounds = new List<AudioClip>();

        foreach (String filename in npcCfg.AndioNames)
        {
            if (!String.IsNullOrEmpty(filename))
            {
                AudioClip clip = Resources.Load(VehicleSoundPath + filename) as AudioClip;
                if (clip != null && PassingSounds != null)
                {
                    if (filename.Contains("passingSound"))
                    {
                        PassingSounds.Add(clip);
                    }
                    else if (filename.Contains("explosion"))
                    {
                        ExplosingSounds.Add(clip);
                    }
                }
            }
        }
    }

    //初始化动画数据
    protected override void InitAnimation(Animation anim)
    { 
        // Registers every configured clip under its own name; the config must include a clip named
        // "None", because it is looked up and given full weight straight after. Root animations go
        // onto this object's own Animation component when there is one.
        VehicleAnimation = anim;

        foreach (AnimationClip animClip in npcCfg.Animations)
        {
            VehicleAnimation.AddClip(animClip, animClip.name);
        }

        if (animation)
        {
            foreach (var animClip in npcCfg.RootAnimations)
            {
                animation.AddClip(animClip, animClip.name);
            }
        }

        VehicleAnimation["None"].enabled = true;
        VehicleAnimation["None"].weight = 1.0f;
    }

    public void EnableCollider()
    {
        if (collider)
        {
            collider.enabled = true;
        }
    }

    /// <summary>
    /// InitCfg runs before base.Start so the shared config exists for anything the base set-up
    /// reads. The CutTester is created and wired with this car's lane, position and collider
    /// callbacks only when missing, but it is reset on every Start.
    /// </summary>
    protected override void Start()
    {
        InitCfg();
        Acceleration = EditorAcceleration;

        base.Start();

        tempHint = GetComponent<SendHint>();

        mCutTester = GetComponent<CutTester>();
        if (mCutTester == null)
        {
            mCutTester = gameObject.AddComponent<CutTester>();
            mCutTester.InitCutTest(new GetChannelDelegate(GetChannel),
                                    new GetPositionDelegate(GetPosition),
                                    new GetBackPositionDelegate(GetBackColliderPosition),
                                    new GetCollisionBoxDelegate(GetSelfBoxColliderSize),
                                    surpassTime);
        }

        mCutTester.Reset();

        NPCIndex = GetInstanceID();
        // Start runs once per component, so the instance id is appended to the name only once even
        // when the car is pooled and reused.
        name += NPCIndex;

        hint = transform.GetComponent<SendHint>();
        SpecialCapture capture = GetComponentInChildren<SpecialCapture>();
        if (capture)
        {
            capture.Init(this);
        }

        // For example, enableDistance 300 and a car 120 units ahead starts updating at once; at
        // 350 ahead it waits for Update to re-check.
        EnableUpdate = enableDistance <= 0 || DistanceFromPlayer <= enableDistance;

        //主题赛道
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
        {
            // The theme-track tile effect component is looked up once and kept.
            if (!functionTileEffect)
            {
                functionTileEffect = CachedGO.GetComponent<ssThemeTrackFunctionTileEffect>();
            }
        }
    }

    /// <summary>
    /// Passed to the CutTester in Start; subclasses can override it.
    /// </summary>
    protected virtual int surpassTime
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// Keeps the manager's global live-car count; ProvocativeVehicle instances are counted there
    /// but not added to the stage car count.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        ssNPCVehicleManager.totalNPCCount++;
        if (this as ProvocativeVehicle == null)
        {
            GameDataStaticMgr.IncStageCarCount();
        }
    }

    /// <summary>
    /// The collider is switched off before the object goes inactive, and the global count is
    /// clamped at zero so extra disables cannot drive it negative.
    /// </summary>
    protected override void OnDisable()
    {
        if (collider)
        {
            collider.enabled = false;
        }

        base.OnDisable();
        ssNPCVehicleManager.totalNPCCount--;
        if (ssNPCVehicleManager.totalNPCCount < 0)
        {
            ssNPCVehicleManager.totalNPCCount = 0;
        }
    }

    /// <summary>
    /// Spawns the car already mid-drift on a corner tile: it sets pose and lane, starts at full
    /// speed, skips the lane reset in Start and starts the drift animation at the given point
    /// (rate). The SortNPC is then registered with the manager.
    /// </summary>
    public void InitDriftBeforeStart(GameObject Tile, Vector3 Pos, Vector3 eular, float rate, int channel)
    {
        if (sortNPC == null)
            sortNPC = new SortNPC(this);
        sortNPC.tileIndex = Tile.GetComponent<ssTrackTilePool>().Index;
        transform.position = Pos;
        transform.eulerAngles = eular;
        CurrentSubTrack = channel;
        TargetSubTrack = channel;
        SetVelocity(new Vector3(0.0f, 0.0f, MaxSpeed));
        NeedReSetChannelInStart = false;
        GotoToDriftMode(rate);

        lastPositionZ = Position.z;
        ssNPCVehicleManager.Instance.AddLiveNPCList(sortNPC);
    }

    /// <summary>
    /// During gas-station skip, boss super start jet or war-god anger, a car that can be possessed
    /// is recycled at once instead of spawned.
    /// </summary>
    public virtual void InitBeforeStart(GameObject Tile, bool HasRoot, Vector3 pos, int channel)
    {
        if (ssGameWorld.Instance.bIsInSkipGasStationAnim ||
        (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.bInBossModeSuperStartJet) ||
        (ssRacer.Instance != null && ssRacer.Instance.IsInWarGodAngry))
        {
            if (CanBePossessed())
            {
                Recycle(-1);
                return;
            }
        }

        if (sortNPC == null)
            sortNPC = new SortNPC(this);

        ssTrackTilePool tilepool = Tile.GetComponent<ssTrackTilePool>();
        sortNPC.tileIndex = tilepool.Index;

        InitCfg();

        // EditorMaxSpeed 100 with a speed coefficient of 0.8 at level 7 gives 100 * 0.8 - (7 - 5)
        // * 1.5 = 77; the Max keeps the result at least 1.
        MaxSpeed = Mathf.Max(1, EditorMaxSpeed * npcCfg.GetNPCSpeedCoef(player.MaxSpeed) - GetLevelCoef());
        InitPositionOnStraightRoad(HasRoot, pos);
        SetVelocity(new Vector3(0.0f, 0.0f, MaxSpeed));
        CurrentSubTrack = channel;
        TargetSubTrack = channel;
        IsJumping = true;
        // Cars spawned on a corner tile start with drift behaviour 2, the same value
        // OnRootMotionEnd sets after a drift.
        if (tilepool.bCorner)
        {
            _DriftBehavor = 2;
        }

        // Registers the car with the manager's live list; RemoveSortNPC undoes this in Reset and
        // Recycle.
        ssNPCVehicleManager.Instance.AddLiveNPCList(sortNPC);

        EnableCollider();

		m_bNpc2Oil_Turning=false;
    }

    /// <summary>
    /// With a root, pos is already local to the current parent; without one it is a compass
    /// coordinate converted to world space. lastPositionZ is seeded so the first UpdateCompass
    /// compares against the spawn point.
    /// </summary>
    public void InitPositionOnStraightRoad(bool HasRoot, Vector3 pos)
    {
        if (HasRoot)
        {
            transform.localPosition = pos;
        }
        else
        {
            transform.position = ssGameWorld.Compass2World(pos);
        }

        transform.localRotation = ssUtil.IdentityQuat;
        lastPositionZ = Position.z;

        EnableCollider();
    }

    /// <summary>
    /// Returns a pooled car to a spawnable state: it leaves the manager's live list, regains 100
    /// HP, clears destroy and drift flags, restores transforms and collision, and turns off
    /// updating so distance gating applies again.
    /// </summary>
    public virtual void Reset(GameObject Prefab)
    {
        RemoveSortNPC();

        UseDelegateTrackLeft = false;
        UseDelegateTrackRight = false;
        _InCorner = false;
        _DriftBehavor = 0;

        HP = 100;
        bNormalDestroied = false;
        bPrepareDestroied = false;
        enabled = true;

		if (GetCollider()) {
			GetCollider().enabled = true;
		}

        // The per-drift root-motion object is destroyed outright; GotoToDriftMode and the speed-up
        // trigger create a new one through CreateCornerRoot.
        if (RootMotionObject)
        {
            Destroy(RootMotionObject);
            rootMotion = null;
            RootMotionObject = null;
        }
        if (meshWithAnimTrans)
        {
            meshWithAnimTrans.localPosition = ssUtil.ZeroVect;
            meshWithAnimTrans.localRotation = ssUtil.IdentityQuat;
            meshWithAnimTrans.animation.Stop();
        }
        selfTransform.localPosition = ssUtil.ZeroVect;
        selfTransform.localRotation = ssUtil.IdentityQuat;

        BeProtectedState = false;
        mEnableCollision = 1;
        mGhostMode = false;
        mBeAlive = true;
        mGasStatus = true;
        mBeStartSideCollisionEffect = false;
        mNonCompassCreateDisableMove = false;

        bNormalDestroied = false;
        lastPositionZ = 0;
        CurrentSubTrack = 0;
        TargetSubTrack = 0;
        InInclineState = false;

        if (mCutTester != null)
        {
            mCutTester.Reset();
        }

        IsJumping = true;

        ControlMode = ssVehicle.EPlayerVehicleControlMode.PVCM_Normal;
        mBridgesChecklandContainer.Clear();
        CheckLand = null;

        // The fake shadow sits at track height plus 0.08, matching the 0.08 ground offset set for
        // the car itself.
        fakeShadow.Ground = gameWorld.TrackHeight + 0.08f;
        Ground = 0.08f;

        if (hint != null)
            hint.ActiveHint = true;


        EnableUpdate = false;

        ClearObjConfig();
        // The cached object config is dropped so NpcObjConfig re-reads it, and the driver is put
        // back in the seat if it was thrown.
        ResetDriver();

        //克隆幻影
        IsCloneGhost = false;
        //恢复正常赛道车辆的大小
        TransformToNormal(0.0f);

    }

    /// <summary>
    /// True while the car sits directly under the world compass rather than a tile or a per-car
    /// compass object; Recycle uses this to decide whether a root object must also be released.
    /// </summary>
    protected bool IsInWorldCompass()
    {
        return selfTransform.root == gameWorld.Compass;
    }

    /// <summary>
    /// Applies the same speed coefficient used in InitBeforeStart, without the level penalty;
    /// npcCfg must already be loaded.
    /// </summary>
    public static float GetNPCRealMaxSpeed(float maxSpeed)
    {
        return maxSpeed * npcCfg.GetNPCSpeedCoef(maxSpeed);
    }

    /// <summary>
    /// Speed penalty from the score level: 0 up to level 5, then 1.5 per level above 5, so level 8
    /// gives (8 - 5) * 1.5 = 4.5 off MaxSpeed.
    /// </summary>
    private float GetLevelCoef()
    {
        float level = scoreMgr.Level;
        float accelCoef = 0.0f;
        if (level > 5.0f)
        {
            accelCoef = 1.5f;
        }
        else if (level > 10.0f)
        {
            accelCoef = cYawSpeedSea;
        }

        return Mathf.Max(0.0f, level - 5.0f) * accelCoef;
    }

    /// <summary>
    /// Item races use the base physics entirely. While the player boosts, a car with freezing
    /// enabled keeps its velocity untouched; a jumping car only gains gravity this frame, since
    /// CalcVelocityY returns false.
    /// </summary>
    protected override void CalcVelocity()
    {
        if (irItemRaceManager.Instance)
        {
            base.CalcVelocity();
            return;
        }

        if (StopMoveWhenPlayerBoost && player.No2Mode && npcCfg != null)
            return;

        if (!CalcVelocityY())
            return;

        CalcVelocityZ();

        // This second No2 check can only stop the sideways update when the first check let the
        // frame through, that is when npcCfg is not loaded.
        if (player.No2Mode && StopMoveWhenPlayerBoost)
        {
            return;
        }

        CalcVelocityX();
    }

    /// <summary>
    /// Sideways speed scales with forward speed: a lane-change range of 5 to 15 at half of MaxSpeed
    /// gives 10, unless a positive mCrazyCrossSpeed overrides it. Circle-corner mode compares a
    /// continuous lane position with a 0.1 dead band; other modes compare whole lane numbers.
    /// </summary>
    protected virtual bool CalcVelocityX()
    {
        float crossSpeed;
        if (mCrazyCrossSpeed > 0)
        {
            crossSpeed = mCrazyCrossSpeed;
        }
        else
        {
            crossSpeed = Mathf.Lerp(ChangeSubTrackMinSpeed, ChangeSubTrackMaxSpeed, Mathf.Abs(Velocity.z) / MaxSpeed);
        }

        if (ControlMode == ssVehicle.EPlayerVehicleControlMode.PVCM_CircleCorner)
        {
            float curPosSubTrack = CalcCurPosSubTrack();
            float targetSubTrack = TargetSubTrack;

            if (Mathf.Abs(curPosSubTrack - targetSubTrack) > 0.1)
            {
                //中心线路以左
                if (targetSubTrack < curPosSubTrack)
                {
                    Velocity.x = -crossSpeed;
                }
                //中心线路以右
                else if (targetSubTrack > curPosSubTrack)
                {
                    Velocity.x = crossSpeed;
                }
            }
            else
            {
                Velocity.x = 0;
            }
        }
        else
        {
            int currSubTrack = CurrentSubTrack;
            int targetSubTrack = TargetSubTrack;

            //中心线路以左
            if (targetSubTrack < currSubTrack)
            {
                Velocity.x = -crossSpeed;
            }
            //中心线路以右
            else if (targetSubTrack > currSubTrack)
            {
                Velocity.x = crossSpeed;
            }
            else
            {
                Velocity.x = 0;
            }
        }
        return true;
    }

    /// <summary>
    /// Gravity pulls down the vertical speed while jumping, and the false result tells CalcVelocity
    /// to skip the forward and sideways updates for that frame.
    /// </summary>
    protected virtual bool CalcVelocityY()
    {
        if (bJumping)
        {
            Velocity.y -= Gravity * Time.deltaTime;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The forward cap is MaxSpeed, or the player's forward speed minus 120 when that option is on
    /// and the result is positive: a player at 200 caps cars at 80. Below the cap, or under
    /// braking, acceleration applies and is clipped to the cap; anything above the cap is damped
    /// back toward it.
    /// </summary>
    protected virtual bool CalcVelocityZ()
    {
        float maxSpeed = 1.0f;

        maxSpeed = MaxSpeed;

        if (ssGameWorld.EnableNPCDetalSpeed && ssPlayerVehicle.Instance)
        {
            var mPlayerGoalSpeed = ssPlayerVehicle.Instance.Velocity.z;
            var mNPCDetalSpeed = mPlayerGoalSpeed - 120.0f;
            if (mNPCDetalSpeed > 0.0f)
            {
                maxSpeed = mNPCDetalSpeed;
            }
        }

        if (Velocity.z < maxSpeed || Acceleration < 0)
        {
            Velocity.z += Acceleration * Time.deltaTime;
            Velocity.z = Mathf.Min(Velocity.z, maxSpeed);
        }

        // A positive AdditionAccel is added into Acceleration on every call, so it keeps growing
        // while the bonus lasts, and it may push speed up to 5% past the cap before the damping
        // step below.
        if (AdditionAccel > 0)
        {
            Acceleration += AdditionAccel;
            Velocity.z += AdditionAccel * Time.deltaTime;
            Velocity.z = Mathf.Min(Velocity.z, maxSpeed * 1.05f);
        }

        if (Velocity.z > maxSpeed)
        {
            Velocity.z = Mathf.MoveTowards(Velocity.z, maxSpeed, Damping * Time.deltaTime);
        }

        return true;
    }

    /// <summary>
    /// Control input is ignored while the player's boost freezes traffic.
    /// </summary>
    protected override void ProcessControl()
    {
        if (StopMoveWhenPlayerBoost && player.No2Mode)
            return;

        base.ProcessControl();
    }

    protected override void PostMoveNormal()
    {
        if (StopMoveWhenPlayerBoost && player.No2Mode )
            return;

        base.PostMoveNormal();
    }

    /// <summary>
    /// While the player boosts, a frozen car does no collision sweep: drifting or circle-cornering
    /// cars keep following their own move delta, others only fall vertically if jumping. It reports
    /// a 0.1 hit distance and success so the caller treats the move as done.
    /// </summary>
    protected override bool Move(ref RaycastHit OutHitInfo, Vector3 Dir, float Delta, bool bGhost, int Depth)
    {
        if (StopMoveWhenPlayerBoost && player.No2Mode && !IsCloneGhost)
        {
            if (ControlMode == EPlayerVehicleControlMode.PVCM_Drift ||
                ControlMode == EPlayerVehicleControlMode.PVCM_CircleCorner)
            {
                bool bMoved = false;
                Vector3 delta = base.CalcMoveDelta(ref bMoved);
                if (bMoved)
                {
                    mMovement = selfTransform.root.TransformDirection(delta);
                    selfTransform.Translate(mMovement, Space.Self);
                }
            }
            else
            {
                mMovement = ssUtil.ZeroVect;
                if (bJumping)
                {
                    mMovement.y = Velocity.y * Time.deltaTime;
                    // The landing check can shorten the fall; movements under 0.001 are skipped.
                    mDelegateCheckLand(this, ref mMovement.y);
                    if (Mathf.Abs(mMovement.y) > 0.001f)
                    {
                        selfTransform.Translate(mMovement, Space.Self);
                    }
                }
            }
            OnMove(mMovement);

            //NPC 处于 No2 模式下不会撞到其它物体
            OutHitInfo.distance = 0.1f;
            return true;
        }
        return base.Move(ref OutHitInfo, Dir, Delta, bGhost, Depth);
    }

    /// <summary>
    /// Called each time UpdateCompass moves the car under a new tile; empty here for subclasses to
    /// extend.
    /// </summary>
    protected virtual void OnUpdateCompass(Transform newParent)
    {

    }

    /// <summary>
    /// Keeps the car parented to the tile it is on. A car under its own compass object, which
    /// OnRootMotionEnd creates after a drift, is moved onto the tile at its Z once that object
    /// lines up with the world compass, or recycled if award-level mode is on or no tile exists.
    /// </summary>
    protected void UpdateCompass()
    {
        if (irItemRaceManager.Instance)
        {
            return;
        }
        if (selfTransform.root != gameWorld.Compass)
        {
            //转移到NPC玩法的时候做个检查
            if (ssTrackManager.Instance.awardLevelSetting.BInAwardLevelStatus)
            {
                Recycle();
                return;
            }

	        // Squared distance below 1 means the per-car compass sits within 1 unit of the world
	        // compass, so local Z can index a tile directly.
	        if (Vector3.SqrMagnitude(selfTransform.root.position - gameWorld.Compass.position) < 1.0f)
            {
                GameObject tile = ssTrackManager.Instance.GetTileByZ(Position.z);
                if (tile != null)
                {
                    // The old root is captured before reparenting, since after the parent changes
                    // selfTransform.root no longer points at it; it is then handed back to
                    // GameObjectPool.
                    GameObject gameObject = selfTransform.root.gameObject;

                    selfTransform.parent = tile.transform;

                    OnUpdateCompass(tile.transform);
                    GameObjectPool.Instance.Del(ref gameObject);

                    ssTrackTilePool pool = tile.GetComponent<ssTrackTilePool>();
                    if (sortNPC != null)
                        sortNPC.tileIndex = pool.Index;

                    if (pool.bCorner)
                    {
                        _InCorner = true;
                    }
                    else
                    {
                        _InCorner = false;
                        _DriftBehavor = 0;
                    }

                    mNonCompassCreateDisableMove = false;
                }
                else
                {
                    Recycle();
                    return;
                }
            }
        }
        else
        {
            float nextPositionZ = Position.z;
            // Integer division finds the 300-unit band: last Z 598 is band 1 and next Z 603 is
            // band 2, a difference of 1, so the car moves to the tile at 603. A difference of 0,
            // or of 2 after a long frame, leaves the parent as it is.
            if ((int)(nextPositionZ) / 300 - (int)(lastPositionZ) / 300 == 1)
            {
                GameObject tile = ssTrackManager.Instance.GetTileByZ(nextPositionZ);
                if (tile != null)
                {
                    selfTransform.parent = tile.transform;
                    if (sortNPC != null)
                        sortNPC.tileIndex = tile.GetComponent<ssTrackTilePool>().Index;

                    OnUpdateCompass(tile.transform);
                }
                else
                {
                    // Running past the last tile counts as a normal destruction before the car is
                    // recycled.
                    bNormalDestroied = true;
                    Recycle();
                    return;
                }
            }

            lastPositionZ =  nextPositionZ;
        }
    }

	/// <summary>
	/// Releases any win-acceleration status this car holds so the player's victory sequence is not
	/// left waiting, and empties the score-piece template's pool.
	/// </summary>
	protected override void OnDestroy() {
		base.OnDestroy();

		//防止游戏结束在车里死掉,胜利动画卡住
		if (ssPlayerVehicle.Instance) {
			ssPlayerVehicle.Instance.UpdateWinAccelStatus(this, NPCIndex, true);
		}

        if (scorePieceTemplate != null)
        {
            scorePieceTemplate.Clear();
        }
	}

    /// <summary>
    /// Unregisters from the manager's live list once and forgets the SortNPC, so repeated calls do
    /// nothing.
    /// </summary>
    public void RemoveSortNPC()
    {
        if (sortNPC != null && npcMgr != null)
        {
            npcMgr.RemoveLiveNPCList(sortNPC);
            sortNPC = null;
        }
    }

    /// <summary>
    /// A car without ssObjectPool is destroyed after the delay and its name labels are detached and
    /// destroyed at once. A pooled car goes back to its pool; when its root is a per-car compass
    /// object, that root is detached and returned to GameObjectPool too. Inactive pooled cars are
    /// left alone.
    /// </summary>
    public override void Recycle(float delayTime = -1)
    {
        if (GetComponent<ssObjectPool>() == null)
        {
            if (npcMgr != null)
            {
                RemoveSortNPC();
                npcMgr.RemoveOpponentPlayerNPC(this);
            }
            selfTransform.parent = null;
            GameObject.Destroy(gameObject, delayTime);
            if (NameLabel != null)
            {
                NameLabel.transform.parent = null;
                GameObject.Destroy(NameLabel.gameObject);
            }
            if (NameLabelIR != null)
            {
                NameLabelIR.transform.parent = null;
                GameObject.Destroy(NameLabelIR.gameObject);
            }
            return;
        }
        // A pooled car that is already inactive has been recycled, so a second call does nothing.
        if (!gameObject.active)
            return;

		if (ssPlayerVehicle.Instance) {
			ssPlayerVehicle.Instance.UpdateWinAccelStatus(this, NPCIndex, true);
		}
        if (bVisible)
        {
            bVisible = false;
        }
        if (delayTime < 0)
        {
            if (IsInWorldCompass())
            {
                GetComponent<ssObjectPool>().Recycle();
            }
            else
            {
                // The root is read before the car returns to its pool, because the pool may move
                // the car and change its root.
                GameObject gameObject = selfTransform.root.gameObject;
                GetComponent<ssObjectPool>().Recycle();
                GameObjectPool.Instance.Del(ref gameObject);
            }
        }
        else
        {
            if (IsInWorldCompass())
            {
                gameObject.GetComponent<ssObjectPool>().Recycle(delayTime);
            }
            else
            {
                GameObject gameObject = selfTransform.root.gameObject;
                // For a delayed recycle the car is detached first, so its compass root can be
                // released now while the car finishes its delay.
                selfTransform.parent = null;
                GetComponent<ssObjectPool>().Recycle(delayTime);
                GameObjectPool.Instance.Del(ref gameObject);
            }
        }
    }

    private void UpdateOcclusion()
    {
    }

    /// <summary>
    /// Sealed so that every subclass keeps the distance gate; subclasses extend OnUpdate instead.
    /// </summary>
    sealed protected override void Update()
    {
        if (!EnableUpdate)
        {
            EnableUpdate = (DistanceFromPlayer <= enableDistance);
        }

        if (EnableUpdate)
        {
            OnUpdate();
        }
    }

    /// <summary>
    /// Skips frames with no elapsed time or after game over. Rock-fall mode recycles every
    /// non-ghost car half a second after it first sees the mode, and bPrepareDestroied keeps that
    /// from repeating. Dead cars stop here.
    /// </summary>
    protected virtual void OnUpdate()
    {
        if (Time.deltaTime < 0.000001f || ssGameWorld.IsGameOver)
            return;

        if (ssPlayerVehicle.InRockFallMode && !IsCloneGhost)
        {
            if (!bPrepareDestroied && !bNormalDestroied)
            {
                bPrepareDestroied = true;
                Recycle(0.5f);
            }
            return;
        }

        if (HP <= 0 || bNormalDestroied)
            return;

        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode && EnableAutoRecycle)
        {
            if (CachedTM.position.z < ssPlayerVehicle.Instance.Position.z - 50)
            {
                Recycle();
                return;
            }
        }

        UpdateOcclusion();

        UpdateCount++;
        base.Update();

        // Staggers the heavier checks over three frames: a car whose updateSeq is 1 runs them on
        // frames 1, 4, 7 and so on.
        NeedUpdate = Time.frameCount % 3 == updateSeq;
        if (NeedUpdate)
        {
            if (EnableUpdateCompass)
            {
                UpdateCompass();
            }
 
            CheckPlayerVehicleWinAccel(player);

			if(mCutTester)
				mCutTester.CheckCutTestByTimeAndDistance();
			else
				ssLogger.LogWarning("mCutTester is null");

        }

        // The player's NoCrack flag is cleared whenever a car whose tag is not "NPCVehicle" runs
        // this update.
        if (ssPlayerInfo.Instance.NoCrack && !gameObject.CompareTag("NPCVehicle"))
            ssPlayerInfo.Instance.NoCrack = false;


        // A possessable car is offered to the player when the player is jumping and both x and z
        // gaps are under 2 units.
        if (PossessData.CanBePossessed)
        {
            var player = ssPlayerVehicle.Instance;

            Vector3 playerPosition = player.Position;
            Vector3 position = Position;
            if (player.IsJumping && Mathf.Abs(playerPosition.x - position.x) < 2.0f
                    && Mathf.Abs(playerPosition.z - position.z) < 2.0f)
            {
                player.TryToPossess(this);
            }
        }

        UpdateCloneGhost();
    }

    /// <summary>
    /// Only the car that already holds the player's win-acceleration status, or any car when none
    /// holds it, may update it, so two cars cannot trigger it at once.
    /// </summary>
    private void CheckPlayerVehicleWinAccel(ssPlayerVehicle player)
    {
        //防止同时触发
        if (player.WinAccelStatus && player.NPCIndex != NPCIndex)
            return;

        player.UpdateWinAccelStatus(this, NPCIndex, false);
    }

    /// <summary>
    /// The destroy flags make this a one-shot; IsJumping is set and the win-acceleration hold is
    /// released before the car is recycled after the delay (1 s by default).
    /// </summary>
    public void DeadZoneDestroy(float delay=1.0f)
    {
        if (bNormalDestroied || bPrepareDestroied)
            return;

        IsJumping = true;
        bPrepareDestroied = true;

        ssPlayerVehicle.Instance.UpdateWinAccelStatus(this, NPCIndex, true);

        Recycle(delay);
    }

    /// <summary>
    /// Exits early for cars already dying or inactive, with no config, in item races, or acting as
    /// clone ghosts. Setting bNormalDestroied first makes any re-entry from the calls below return
    /// at once.
    /// </summary>
    public virtual void DestroyNPCCar(float delay=2.0f, bool NeedFire=false, bool NeedOther=false, DestroyType type=DestroyType.EDT_NORMAL, bool bForceEffect = false)
    {
        if (bNormalDestroied || bPrepareDestroied || !gameObject.active || npcCfg == null || irItemRaceManager.Instance)
        {
            return;
        }

        if (IsCloneGhost)
            return;

        bNormalDestroied = true;

        if (!bForceEffect)
        {
            // Unless forced, requested effects survive a roll against the quality setting: with
            // BoostParticleRate 0.3 a roll of 0 to 999 keeps them only below 300, about 30% of the
            // time.
            if (NeedFire || NeedOther)
            {
                if (Random.Range(0, 1000) >= ssGFXQuality.Instance.CurSetting.BoostParticleRate * 1000)
                {
                    NeedFire = NeedOther = false;
                }
            }
        }

        if (BPlayerNPC)
        {
            // The pre-increment passes the raised combo count to the score call, which also gets
            // the lane gap to the player.
            ssScoreMgr.Instance.AddScore(Protocol.ScoreType.SCORE_DRIVEPBYNPC, Velocity.z, Position, Mathf.Abs(Channel - player.Channel), ++player.ComboPassCount, true);
        }

        ssAudioManager.Instance.PlayRandomSound(ref ExplosingSounds);
        ssPlayerVehicle.Instance.UpdateWinAccelStatus(this, NPCIndex, true);

        HP = 0;

        // Collision is cut both logically and on the collider so the wreck cannot hit anything
        // during the recycle delay.
        ForceDisableCollision();
        if (GetCollider())
        {
            GetCollider().enabled = false;
        }


        FakeShadow.SetActiveRecursively(false);
        if (tempHint != null)
        {

            tempHint.BeDestroy = true;
        }
        if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.PossessData != null && ssPlayerVehicle.Instance.PossessData.bPossessNPC)
            GameDataStaticMgr.AddDestroyedCarNumInTruck();

        bool bPlayAnimation = true;
        // Each destroy cause feeds its own gain counter; concentrated fire instead drops score
        // pieces from the car's mesh position.
        switch (type)
        {
            case DestroyType.EDT_BIGBOOST: GameDataStaticMgr.AddGain(BufferGainType.BGT_NO2_DESTROY_CAR, 1); break;
            case DestroyType.EDT_CRAZYRUSH: GameDataStaticMgr.AddGain(BufferGainType.BGT_CRAZYRUSH_DESTROY_CAR, 1); break;
            case DestroyType.EDT_MACHINEGUN: GameDataStaticMgr.AddGain(BufferGainType.BGT_MACHINEGUN_DESTROY_CAR, 1); break;
            case DestroyType.EDT_ENERGY_BOMB: GameDataStaticMgr.AddGain(BufferGainType.BGT_ENERGYBOMB_DESTROY_CAR, 1); break;
            case DestroyType.EDT_LARGER: GameDataStaticMgr.AddGain(BufferGainType.BGT_LARGER_TRANS_DESTROY_CAR, 1); break;
            case DestroyType.EDT_CONCENTRATE_FIRE:
                {
                    if (scorePieceTemplate != null)
                    {
                        // Random.Range with integers excludes the maximum, so 3 gives 1 or 2
                        // pieces.
                        int count = UnityEngine.Random.Range(1, maxScorePieceNum);
                        for (int i = 0; i < count; ++i)
                        {
                            if (scorePieceTemplate.pool)
                            {
                                var go = ssGameWorld.Clone(scorePieceTemplate.pool, meshObjTransform.position, meshObjTransform.rotation);
                                if (go)
                                {
                                    var ss = go.GetComponent<ssScorePiece>();
                                    if (ss)
                                    {
                                        ss.Init();
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            default: break;
        }

        // Energy-bomb kills leave after 0.5 s whatever delay was asked for.
        if (type == DestroyType.EDT_ENERGY_BOMB)
        {
            Recycle(0.5f);
        }
        else
        {
            Recycle(delay);
        }

        if (VehicleAnimation && bPlayAnimation)
        {
            // The wreck animation and the thrown driver fly left for negative lanes, right for
            // positive lanes, and pick a side at random in the centre lane.
            bool bLeft = Channel < 0;
            if (Channel == 0)
                bLeft = Random.Range(0, 2) == 1;

            PlayAnimation(npcCfg.GetRandomAnim(bLeft, type));
            ThrowDriver(bLeft);
        }

        // Fire uses destroy effect 1 under the animated mesh, returned to its pool after 1.8 s.
        if (NeedFire)
            DestroyFireEffect(1, 1.8f);

        if (dfItem)
        {
            dfItem.OnOwnerDestroy();
        }
    }

    /// <summary>
    /// IndexEffect must lie within npcCfg.destroyEffects. The clone is parented to the animated
    /// mesh with zeroed local pose so it follows the wreck, then scheduled to return to its pool
    /// after the delay.
    /// </summary>
    private void DestroyFireEffect(int IndexEffect, float delayTime=-1)
    {
        if (npcCfg.destroyEffects[IndexEffect] != null && npcCfg.destroyEffects[IndexEffect].pool != null)
        {
            GameObject go = ssGameWorld.Clone(npcCfg.destroyEffects[IndexEffect].pool, meshWithAnimTrans);
            if (go)
            {      
                go.transform.localPosition = ssUtil.ZeroVect;
                go.transform.localEulerAngles = ssUtil.ZeroVect;
                go.GetComponent<ssObjectPool>().Recycle(delayTime);
            }
        }
    }

    /// <summary>
    /// Spawns destroy effect 0 on the mesh, then reparents it under the main camera when one
    /// exists, keeping its world pose, and returns it to its pool after 1.8 s.
    /// </summary>
    private void NpcCarEnergyExplode()
    {
        if (npcCfg != null && npcCfg.destroyEffects[0] != null && npcCfg.destroyEffects[0].pool != null)
        {
            GameObject go = ssGameWorld.Clone(npcCfg.destroyEffects[0].pool, meshWithAnimTrans);
            if (go)
            {
                go.transform.localPosition = ssUtil.ZeroVect;
                go.transform.localEulerAngles = ssUtil.ZeroVect;
                if(ssMainCamera.Instance)
                {
                    go.transform.parent = ssMainCamera.Instance.transform;
                }
                go.GetComponent<ssObjectPool>().Recycle(1.8f);
            }
        }
    }

    /// <summary>
    /// Spawns effect 0 at the car's world pose; it is kept only when a main camera exists, is
    /// reparented under the camera and returns to its pool after 1.8 s.
    /// </summary>
    private void NpcCarExplode()
    {
        if (npcCfg != null && npcCfg.destroyEffects[0] != null && npcCfg.destroyEffects[0].pool != null)
        {
            GameObject go = ssGameWorld.Clone(npcCfg.destroyEffects[0].pool, selfTransform.position, selfTransform.rotation);
            if (go && ssMainCamera.Instance != null)
            {
                if (ssMainCamera.Instance)
                {
                    go.transform.parent = ssMainCamera.Instance.transform;
                }
                go.GetComponent<ssObjectPool>().Recycle(1.8f);
            }
        }

    }


    /// <summary>
    /// Returns the flag it is given.
    /// </summary>
    private bool CanUseParticles(bool bBoostStatus=false)
    {
        if (bBoostStatus == false)
            return false;
        return true;
    }

    /// <summary>
    /// Settles a hit from another vehicle. Hitters with collision off or in ghost mode are ignored.
    /// A protected, boosting, monster-truck or drifting player wrecks the car; otherwise a rear hit
    /// makes it swerve, a side hit in a side track or a hit from below may wreck it, and other side
    /// hits push it over. It returns true only for the swerve cases.
    /// </summary>
    public override bool CollidedBy(ssVehicle Vehicle, RaycastHit HitInfo)
    {
        if (!Vehicle.EnableCollision || Vehicle.GhostMode)
            return false;

        ssVehicle.Direction direction = GetCollisionDir(HitInfo);

        // Equivalent to "not (possessable and hitter jumping)": a jumping vehicle landing on a
        // possessable car skips the wreck branch and reaches the bottom-hit branch, where
        // possession is tried.
        if (!CanBePossessed() || (CanBePossessed() && !Vehicle.IsJumping))
        {
            //无敌护体破坏敌人
            if (Vehicle.bHasShield || Vehicle.bHasMonsterTrunk || Vehicle.BeProtectedState || Vehicle.No2Mode || (DriftStatus && !Vehicle.IsNPC()))
            {
                bool bEff = CanUseParticles(Vehicle.No2Mode || DriftStatus);

                // Destroy types by priority: No2 (crazy rush during boss super start jet, big
                // boost otherwise), then the larger-transform buffer, then monster truck, then
                // drift. A circle-cornering hitter wrecks nothing but still gets the scoring and
                // shield checks below.
                if (!Vehicle.CircleCornerStatus)
                {
                    //加速破坏
                    if (Vehicle.No2Mode)
                    {
                        if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
                        {
                            DestroyNPCCar(2, bEff, bEff, DestroyType.EDT_CRAZYRUSH);
                        }
                        else
                        {
                            DestroyNPCCar(2, bEff, bEff, DestroyType.EDT_BIGBOOST);
                        }
                    }
                    else if (ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_LARGER_TRANS).Active)
                    {
                        DestroyNPCCar(2, bEff, bEff, DestroyType.EDT_LARGER);
                    }
                    else if (Vehicle.bHasMonsterTrunk)
                    {
                        // A monster-truck kill uses a shorter 0.9 s delay and also adds a combo
                        // and a mini boost worth 3.
                        DestroyNPCCar(0.9f, bEff, bEff, DestroyType.EDT_BIGBOOST);
                        GameDataStaticMgr.RealComboCount++;
                        GameDataStaticMgr.AddMonsterTrunkComboInfo();
                        ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, selfTransform.position, true, false, -1f, false, 3f);
                    }
                    else
                    {
                        DestroyNPCCar(2, bEff, bEff, DestroyType.EDT_DRIFT);
                    }
                }

                if (ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_LARGER_TRANS).Active)
                {
                    //加分
                    scoreMgr.AddScore(Protocol.ScoreType.SCORE_LARGER_HIT, Vehicle.Velocity.z, selfTransform.position, Mathf.Abs(Channel - Vehicle.Channel));
                }
                else if (Vehicle.No2Mode || direction != Direction.Back || DriftStatus)
                {
                    //防护罩状态下撞毁NPC，防护罩效果随之结束
                    if (Vehicle.BeProtectedState && !Vehicle.bHasShield && (this as PresentNPC) == null)
                    {
                        gameWorld.BufferMgr.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);
                    }
                }
                return false;
            }
        }

        bool bEndImp = false;

        // Rear hits steer the car away: from edge lane -2 it turns right and from 2 it turns left;
        // otherwise it turns against the hitter's lane change (a hitter moving from lane 0 toward
        // 1 sends it left), and it picks at random only when neither car is changing lanes.
        if (direction == Direction.Back)
        {
            if (CurrentSubTrack == -2)
            {
                TurnRight();
            }
            else if (CurrentSubTrack == 2)
            {
                TurnLeft();
            }
			else if (Vehicle.TargetSubTrack> Vehicle.CurrentSubTrack)
            {
                TurnLeft();
            }
			else if (Vehicle.TargetSubTrack< Vehicle.CurrentSubTrack)
            {
                TurnRight();
            }
            else if (TargetSubTrack == CurrentSubTrack)
            {
                if (Random.Range(0, 2) == 0)
                {
                    TurnRight();
                }
                else
                {
                    TurnLeft();
                }
            }

            bEndImp = true;
        }
        else if ((direction == Direction.Left || direction == Direction.Right) && ssGameWorld.IsInSideTrack(Position.x) != 0 ||
                    direction == Direction.Bottom)
        {
            // Only a hitter that is not an NPC can wreck the car here; from below, possession is
            // tried first and the car is destroyed only if it fails.
            if (!Vehicle.IsNPC())
            {
                if (direction != Direction.Bottom)
                {
                    DestroyNPCCar(2, false, true);
                }
                else if (!player.TryToPossess(this))
                {
                    DestroyNPCCar(2);
                }

                // The flag, not the path taken, decides the reward, so the combo, mini boost and
                // score apply whenever the car ended up destroyed here.
                if (bNormalDestroied)
                {
                    GameDataStaticMgr.RealComboCount++;
                    ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, selfTransform.position, true, false, -1f, false, 3f);

                    if (direction == Direction.Left || direction == Direction.Right)
                    {
                        scoreMgr.AddScore(Protocol.ScoreType.SCORE_NPC_BROTHER, Vehicle.Velocity.z, selfTransform.position, Mathf.Abs(Channel - Vehicle.Channel));
                    }
                    else if (direction == Direction.Bottom && !CanBePossessed())
                    {
                        scoreMgr.AddScore(Protocol.ScoreType.SCORE_RUSHED, Vehicle.Velocity.z, selfTransform.position, Mathf.Abs(Channel - Vehicle.Channel));
                    }
                }
            }
        }
        else if (direction == Direction.Left)
        {
            TurnLeft();
            bEndImp = true;
        }
        else if (direction == Direction.Right)
        {
            TurnRight();
            bEndImp = true;
        }
        return bEndImp;
    }

    /// <summary>
    /// Wrecks a car that is not already destroyed and cannot be possessed; during the boss super
    /// start jet the destroy and score types switch to crazy rush and boss-mode attack.
    /// </summary>
    public void Explode(ssPlayerVehicle player)
    {
        if (!bNormalDestroied && !CanBePossessed())
        {
            bool bEff = CanUseParticles(true);
            DestroyType destroyType = DestroyType.EDT_BIGBOOST;
            ScoreType scoreType = ScoreType.SCORE_EXPLOIT_NO2;
            if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
            {
                destroyType = DestroyType.EDT_CRAZYRUSH;
                scoreType = ScoreType.SCORE_BOSS_MODE_ATTACK;
            }

            DestroyNPCCar(2, bEff, bEff, destroyType);
            //增加分数
            scoreMgr.AddScore(scoreType, player.Velocity.z, selfTransform.position, Mathf.Abs(Channel - player.Channel));
        }
    }

    /// <summary>
    /// Missile kills always request fire and other effects, which the quality roll in DestroyNPCCar
    /// can still drop.
    /// </summary>
    public void HitByMissile()
    {
        if (!bNormalDestroied)
        {
            DestroyNPCCar(2, true, true, DestroyType.EDT_MISSILE);
        }
    }

    public void ExplodedByBoomTarget(UnityEngine.Object boomTarget)
    {
        // The boom target is not used; the result matches a missile hit.
        HitByMissile();
    }

    public static void PlayPassingRandomSound()
    {
        // Does nothing until InitSound has filled the shared list.
        if (PassingSounds != null)
            ssAudioManager.Instance.PlayRandomSound(ref PassingSounds);
    }

    protected override void ProcessControlImpl()
    {
        base.ProcessControlImpl();
    }

    //进入漂移
    public void GotoToDriftMode(float Pos)
    {
        // Only a car in normal mode starts drifting. Lanes -2 to 2 map to drift slots 4 to 0
        // through |lane - 2|, so lane -1 uses slot 3. Playback rate scales with speed, for example
        // 100 * 0.8 / 40 = 2, and Pos is the starting point in the clip.
        if (ControlMode == EPlayerVehicleControlMode.PVCM_Normal)
        {
            _DriftBehavor = 1;
            _InCorner = true;
            ControlMode = EPlayerVehicleControlMode.PVCM_Drift;
            CreateCornerRoot();
            DriftTrack = CurrentSubTrack;
            DriftTrack = Mathf.Abs(DriftTrack - 2);

            rootMotion.EnableAnim(DriftCfg.NPCVehicleDriftAnimName[DriftTrack]);
            rootMotion.Play(MaxSpeed * 0.8f / DriftCfg.NPCDriftSpeed, Pos);
        }
    }

    //打开转弯开始
    protected override bool ProcessSpecialTrigger(Transform Trigger, ref float MoveDelta)
    {
        // The speed-up trigger starts a drift from the nearest lane, snaps the car to that lane's
        // animation start and cancels this frame's move. It is reported as handled even when the
        // car was not in normal mode, so the base never sees it.
        if (Trigger.name == "SpeedUpOutTrigger")
        {
            if (ControlMode == EPlayerVehicleControlMode.PVCM_Normal)
            {
                _InCorner = true;
                _DriftBehavor = 1;
                ControlMode = EPlayerVehicleControlMode.PVCM_Drift;
                CreateCornerRoot();
                DriftTrack = ClosestSubTrack;
                DriftTrack = Mathf.Abs(DriftTrack - 2);
                MoveDelta = 0.0f;
                selfTransform.position = DriftCfg.animStarters[DriftTrack].transform.position;

                rootMotion.EnableAnim(DriftCfg.NPCVehicleDriftAnimName[DriftTrack]);
                rootMotion.Play(10.0f / DriftCfg.NPCDriftSpeed, 0.0f);
            }
            return true;
        }

        return base.ProcessSpecialTrigger(Trigger, ref MoveDelta);
    }

    //漂移完成，在动画完成后的动画曲线最后一帧，设置动画标签, 结束漂移
    public override void OnRootMotionEnd()
    {
        // At the end of a drift a pooled compass object named after this instance is placed at the
        // corner root's pose and becomes the car's parent. UpdateCompass later moves the car onto
        // a tile once that object lines up with the world compass.
        if (enabled)
        {
            _InCorner = true;
            _DriftBehavor = 2;
            ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
            GameObject compass = GameObjectPool.Instance.Allocate("Compass" + GetInstanceID());
            compass.transform.position = ssTrackManager.Instance.CornerRoot.transform.position;
            compass.transform.eulerAngles = ssTrackManager.Instance.CornerRoot.transform.eulerAngles;
            selfTransform.parent = compass.transform;

            base.OnRootMotionEnd();
        }
    }

    protected override Vector3 CalcMoveDelta(ref bool bMoved)
    {
        // The car moves when creation has not disabled movement and the player's boost does not
        // freeze it (clone ghosts are exempt); circle-corner mode moves regardless.
        if ((!mNonCompassCreateDisableMove && (!player.No2Mode || !StopMoveWhenPlayerBoost || IsCloneGhost))  ||
            ControlMode == ssVehicle.EPlayerVehicleControlMode.PVCM_CircleCorner)
        {
            return base.CalcMoveDelta(ref bMoved);
        }
        bMoved = false;


        return ssUtil.ZeroVect;
    }

    //被玩家上车标记
    public virtual void OnPossessed()
    {
        // A possessed car is marked destroyed and recycled at once, with no wreck effects or
        // scoring.
        if (PossessData.CanBePossessed)
        {
            bNormalDestroied = true;
            Recycle(-1);
        }
    }

    //是否被标记可以上车了
    public bool CanBePossessed()
    {
        // Possessable means the car is active, not dying and flagged as possessable in its data.
        return gameObject.active && (!bNormalDestroied) && (!bPrepareDestroied) && PossessData.CanBePossessed;
    }

    protected override void OnBecameVisible()
    {
        base.OnBecameVisible();
    }

    protected override void OnBecameInvisible()
    {
        base.OnBecameInvisible();
    }

    

    protected override void Awake()
    {
        base.Awake();

        // The score-piece template is prepared before any concentrated-fire kill can draw from it.
        if (scorePieceTemplate != null)
        {
            scorePieceTemplate.Init();
        }
    }

    
    public override float ApplyDamage(float _damage, GameObject _killer, GameObject _killerOwner, DamageType bType)
    {
        // Item races route damage to irApplyDamage and report 0 without calling the base.
        // Otherwise damage is cut to an int (12.9 becomes 12), applied through Beharmed as a
        // normal destroy, passed to the base, and returned unchanged.
        if (irItemRaceManager.Instance)
        {
            irApplyDamage(_damage, 0, _killer, _killerOwner, bType);
            return 0.0f;
        }
        else
        {
            Beharmed((int)_damage, DestroyType.EDT_NORMAL);
        }

        base.ApplyDamage(_damage, _killer, _killerOwner, bType);
        return _damage;
    }

    protected override void PickupdfItem(dfPickupItem _dfItem)
    {
        // Items that refuse this car are ignored; in item races the car picks up items as a player
        // would, elsewhere only road-block items react to it.
        if (_dfItem && _dfItem.CanBePickUp(this))
        {
            if (irItemRaceManager.Instance)
            {
                _dfItem.PickedupByPlayer(this);
            }
			//主题赛道
			else if(_dfItem is dfRoadBlockItem)
				((dfRoadBlockItem)_dfItem).PickedUpByNpc(this);
		}
    }


    ssNpcConfig NpcObjConfig
    {
        get
        {
            // Cached on first access and dropped by ClearObjConfig, so Reset forces a fresh
            // lookup.
            if (npcObjConfig == null)
            {
                npcObjConfig = this.GetConfig<ssNpcConfig>();
            }

            return npcObjConfig;
        }
    }

    protected override void ClearObjConfig()
    {
        base.ClearObjConfig();
        npcObjConfig = null;
    }
    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        // Reads an ssNpcConfig from the byte buffer starting at the given offset.
        this.RealInit<ssNpcConfig>(_data, ref _offset);
    }

    public virtual void OnCut()
    {
        // Plays a shake when this car is cut past while the player is in wing-fly status.
        if (ssPlayerVehicle.Instance.WingFlyStatus)
        {
            PlayAnimation("PlayerCar_CollsionShake");
        }
    }

    void ThrowDriver(bool _left)
    {
        // Needs both a driver and an animation node holding "BeachFlyLeft" or "BeachFlyRight". The
        // driver is moved under the mesh transform so it flies with the wreck, and the state is
        // kept for ResetDriver.
        if (driver && driverAnimNode)
        {
            string clip = "BeachFly" + (_left ? "Left" : "Right");
            if (driverAnimNode.GetClip(clip))
            {
                driver.parent = meshObjTransform;

                driverAnimState = driverAnimNode[clip];
                driverAnimState.time = 0.0f;
                driverAnimNode.Play(clip, PlayMode.StopAll);
            }
        }
    }

    void ResetDriver()
    {
        // Runs only after a throw left driverAnimState set. Sampling the clip at time 0 and
        // disabling it again puts the driver back in its seat pose under the animated mesh.
        if (driver && driverAnimNode && driverAnimState)
        {
            driver.parent = meshWithAnimTrans;
            driver.localPosition = Vector3.zero;
            driver.localRotation = Quaternion.identity;

            driverAnimState.enabled = true;
            driverAnimState.time = 0.0f;
            driverAnimNode.Sample();
            driverAnimState.enabled = false;
            driverAnimState = null;
        }
    }

    protected override GameObject TireTrackTemplate { get { return npcCfg.tireTrack; } }
    protected override GameObject HitByLightningEffTemplate { get { return npcCfg.hitByLightningEff; } }

    //=======================iaRace 
    //处理特效内容
    //黄金翅膀
    protected override void CreateGundamWing()
    {
        // The wing is cloned under the animated mesh at zero local offset, and its Animation
        // component is kept for the base class.
        if (npcCfg && npcCfg.gundamWing)
        {
            GameObject go = ssGameWorld.Clone(npcCfg.gundamWing, meshWithAnimTrans);
            if (go)
            {
                go.transform.localPosition = Vector3.zero;
                gundamWing = go.GetComponent<Animation>();
            }
        }
    }

    protected override void CreateGundamWingBeHitedEff()
    {
        if (npcCfg && npcCfg.gundamWing)
        {
            this.gundamWingBeHitedEff = ssGameWorld.Clone(npcCfg.gundamWingBeHitedEff, meshWithAnimTrans);
        }
    }

    protected override void CreateLightningBlot()
    {
        if (npcCfg && npcCfg.lightningBolt)
        {
            this.lightningBlot = ssGameWorld.Clone(npcCfg.lightningBolt, CachedTM);
        }
    }

    protected override void CreateLightningBlotThrow()
    {
        if (npcCfg && npcCfg.lightningBoltThrow)
        {
            this.lightningBlotThrow = ssGameWorld.Clone(npcCfg.lightningBoltThrow, CachedTM);
        }
    }

    protected override void CreateTriggerTester()
    {
        // The tester is added only once and tagged as sponsored by an NPC before the base set-up
        // runs.
        if (!triggerTester)
        {
            triggerTester = CachedGO.AddComponent<ssTriggerTester>();
            triggerTester.sponsor = ssTrigger.Sponsor.ES_Npc;
        }
        base.CreateTriggerTester();
    }

    protected override void irInit()
    {
        // Set-up for item races only: a weapon socket at a fixed offset above and ahead of the
        // car, which also serves as the display socket, plus a buffer manager, side-collision
        // effects and an Animation component.
        if (irItemRaceManager.Instance)
        {
            if (weaponSocket == null)
            {
                weaponSocket = new GameObject().transform;
                weaponSocket.parent = transform;
                weaponSocket.transform.localPosition = new Vector3(0.0f, 1.543046f, 2.18662f);
            }

            if (weaponShowSocket == null)
            {
                weaponShowSocket = weaponSocket;
            }

            gameObject.AddComponent<ssBufferMgr>();
            base.irInit();
            irInitSideCollisionEffect();
            gameObject.AddComponent<Animation>();
        }
    }
    protected virtual void irInitSideCollisionEffect()
    {
        // One hidden effect instance is shared by both sides and is moved to whichever socket is
        // hit; the two sockets mirror each other across x.
        irSideCollisionEffect = (GameObject)GameObject.Instantiate(irItemRaceManager.Instance.NpcSideCollisionEffect);
        irSideCollisionEffect.SetActiveRecursively(false);

        LeftCollisionSocket = new GameObject();
        LeftCollisionSocket.name = "LeftCollisionSocket";
        LeftCollisionSocket.transform.parent = transform;
        LeftCollisionSocket.transform.localPosition = new Vector3(0.0f - 1.5616710f, 0.99760340f, 0.0f);

        RightCollisionSocket = new GameObject();
        RightCollisionSocket.name = "RightCollisionSocket";
        RightCollisionSocket.transform.parent = transform;
        RightCollisionSocket.transform.localPosition = new Vector3(1.5616710f, 0.99760340f, 0.0f);
    }
    protected virtual bool irAISpecificMove(float targetPosX, bool TestThreaten)
    {
        // When TestThreaten is set, a target is refused if any lane from the current lane to the
        // target lane, both ends included, is threatened. Otherwise steering is the x gap over 8,
        // clamped: from x 0, a target at 5 gives 0.625 and one at 10 gives 1.
        float posX = transform.position.x;
        if (TestThreaten)
        {
            int roadIndex = irPos2RoadIndex(posX);
            int roadIndexDest = irPos2RoadIndex(targetPosX);
            if (roadIndex < roadIndexDest)
            {
                for (int i = roadIndex; i <= roadIndexDest; i++)
                {
                    if (irThreatenRoads[i])
                    {
                        return false;
                    }
                }
            }
            if (roadIndex > roadIndexDest)
            {
                for (int i = roadIndexDest; i <= roadIndex; i++)
                {
                    if (irThreatenRoads[i])
                    {
                        return false;
                    }
                }
            }
        }

        irDestAiSteerValue = Mathf.Clamp((targetPosX - posX) / 8.0f, -1f, 1f);
        return true;
    }
    protected virtual int irPos2RoadIndex(float posX)
    {
        // Lanes are 5 units wide and the cast truncates toward zero: x -7 gives -1.4, then -1,
        // then lane 1; x 4.9 gives lane 2; x 12 clamps to lane 4. The result always lies between 0
        // and 4.
        return (int)Mathf.Clamp(posX / 5.0f, -2, 2) + 2;
    }
    protected virtual float irRoadIndex2Pos(int index)
    {
        // Inverse of the lane mapping: lane 0 centres at -10 and lane 4 at 10.
        return (index - 2) * 5.0f;
    }
    protected virtual void irAIRandomMove()
    {
        // About 7% of AI ticks pick a random x between -10 and 10; if threats block that target,
        // the mirrored target is tried.
        if (Random.value < 0.07f)
        {
            float targetPosX = Random.Range(-10.0f, 10.0f);
            if (!irAISpecificMove(targetPosX, true))
                irAISpecificMove(-targetPosX, true);
        }
    }

    protected virtual void irAICheckRoadSituation(CollisionBehaviour.EColliderGroup checkGroup, ref bool[] resRoadArray)
    {
        Vector3 origin = transform.position;
        // Every collider of the given group within 150 units that lies ahead of the car in z marks
        // its lane; the array is cleared first so old flags do not linger.
        const float checkR = 150;
        CollisionBehaviour.EColliderGroup group = checkGroup;
        int overlapCount = CollisionEngine.OverlapTestSphere(ref origin, checkR, group);

        // reset the array.
        for (int i = 0; i < 5; i++)
            resRoadArray[i] = false;

        CollisionEngine.FHitObject[] objs = CollisionEngine.QueryResult;
        for (int i = 0; i < overlapCount; ++i)
        {
            // Results past the query buffer's length are skipped, so a larger overlap count cannot
            // index beyond it.
            if (i >= objs.Length)
                continue;
            CollisionEngine.FHitObject hitInfo = objs[i];
            CollisionBehaviour otherCollider = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hitInfo.Index);
            if (otherCollider)
            {
                Vector3 dest = otherCollider.transform.position;
                if (dest.z > origin.z)
                {
                    int roadIndex = irPos2RoadIndex(dest.x);
                    if (roadIndex < 5)
                    {
                        resRoadArray[roadIndex] = true;
                    }
                }

            }
        }
    }

    protected virtual bool irAIFollowMove()
    {
        // Steers into the nearest enemy ahead's lane only when it leads by more than 30 units and
        // the path is free of threats.
        ssVehicle head = this.irGetNearnestHeadEnemy(0.0f);
        if (head)
        {
            Vector3 posSelf = transform.position;
            Vector3 posHead = head.transform.position;
            if (posHead.z - posSelf.z > 30.0f)
            {
                return irAISpecificMove(posHead.x, true);
            }
        }
        return false;
    }
    protected virtual bool irAIAttackMove()
    {
        // With a missile the car lines up behind an enemy ahead; with a mine it lines up in front
        // of an enemy behind; other items give no attack move.
        Vector3 posSelf = transform.position;
        if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSLE)
        {
            ssVehicle head = irGetNearnestHeadEnemy(10.0f);
            if (head)
            {
                if (irAISpecificMove(head.transform.position.x, true))
                {
                    return true;
                }
            }
        }
        else if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MINE)
        {
            ssVehicle tail = irGetNearestTailEnemy(1);
            if (tail)
            {
                if (irAISpecificMove(tail.transform.position.x, true))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //irThreatenRoads
    //irPickupRoads
    protected virtual bool irAIArrayMove(ref bool[] Situation, bool BenefitOrThreaten)
    {
        // Searches lanes outward from the current one, at distance i first on the higher index and
        // then the lower. For pickups it steers to the first lane holding an item with a clear
        // path and gives up on a side once a path there is blocked. For threats it looks for a
        // free lane: when the current lane is free it centres there and returns false so
        // lower-priority moves still run; a free lane elsewhere returns true.
        bool leftAvaiable = true;
        bool rightAvaiable = true;

        Vector3 posSelf = transform.position;
        int roadIndex = irPos2RoadIndex(posSelf.x);

        for (int i = 0; i < 5; i++)
        {
            int testRoadIndex = 0;
            testRoadIndex = roadIndex + i;
            if (leftAvaiable && testRoadIndex < 5 && Situation[testRoadIndex] == BenefitOrThreaten)
            {
                float posX = irRoadIndex2Pos(testRoadIndex);
                if (BenefitOrThreaten)
                {
                    if (irAISpecificMove(posX, BenefitOrThreaten))
                    {
                        return true;
                    }
                    leftAvaiable = false;
                }
                else
                {
                    if (irAISpecificMove(posX, BenefitOrThreaten))
                    {
                        if (i == 0)
                            return false;
                        else
                            return true;

                    }
                }
            }

            testRoadIndex = roadIndex - i;
            if (rightAvaiable && testRoadIndex >= 0 && Situation[testRoadIndex] == BenefitOrThreaten)
            {
                float posX = irRoadIndex2Pos(testRoadIndex);
                if (BenefitOrThreaten)
                {
                    if (irAISpecificMove(posX, BenefitOrThreaten))
                    {
                        return true;
                    }
                    rightAvaiable = false;
                }
                else
                {
                    if (irAISpecificMove(posX, BenefitOrThreaten))
                    {
                        if (i == 0)
                            return false;
                        else
                            return true;
                    }
                }
            }

            if (!rightAvaiable && !leftAvaiable)
            {
                return false;
            }
        }

        return false;
    }
    protected virtual bool irAIPickupMove()
    {
        if (irAIArrayMove(ref irPickupRoads, true))
        {
            return true;
        }

        return false;
    }

    protected virtual bool irAIDodgeMove()
    {
        // A car locked by a missile swerves at random and counts that as its dodge.
        if (irIsLockByMissle)
        {
            irAIRandomMove();
            return true;
        }
        else
        {
            if (irAIArrayMove(ref irThreatenRoads, false))
            {
                return true;
            }
        }
        return false;
    }

    protected virtual void irUpdateMoveAI()
    {
        // At the full tier the car rebuilds its threat and pickup lanes, then tries dodge, attack,
        // pickup and follow in that order, falling back to random cruising.
        if (irAIStrength < 0.33f)
        {
            //level0  normal npc
        }
        else if (irAIStrength < 0.66f)
        {
            //level1  elite npc
            irAIRandomMove();
        }
        else
        {
            //start elite and boss ai
            irAICheckRoadSituation(MoveSweepGroupMask & (~(CollisionBehaviour.EColliderGroup.OtherPlayer)), ref irThreatenRoads);
            irAICheckRoadSituation(CollisionBehaviour.EColliderGroup.PickupItem, ref irPickupRoads);

            string debug = " irThreatenRoads: ";
            for (int i = 0; i < 5; i++)
            {
                debug += irThreatenRoads[i] + " ";
            }
            debug = " irPickupRoads: ";
            for (int i = 0; i < 5; i++)
            {
                debug += irPickupRoads[i] + " ";

            }
            if (irAIDodgeMove())//躲避
            {

            }
            else if (irAIAttackMove() ||
                        irAIPickupMove() ||
                        irAIFollowMove())//攻击  获得道具  跟随前车
            {
            }
            else
            {
                //巡航 
                irAIRandomMove();
            }
        }

        // Beyond x 9.5 either way, steering further outward is cancelled and an outward target is
        // mirrored back toward the road.
        if (transform.position.x < -9.5f)
        {
            irSteerValue = Mathf.Max(0, irSteerValue);
            if (irDestAiSteerValue < 0)
            {
                irDestAiSteerValue = -irDestAiSteerValue;
            }
        }
        if (transform.position.x > 9.5f)
        {
            irSteerValue = Mathf.Min(0, irSteerValue);
            if (irDestAiSteerValue > 0)
            {
                irDestAiSteerValue = -irDestAiSteerValue;

            }
        }
        //平滑速度到目标速度
        irSteerValue = Mathf.Lerp(irSteerValue, irDestAiSteerValue, 3 * Time.deltaTime);
    }

    protected virtual bool irUpdateItemAI()
    {
        // The weapon target follows the vehicle this car's missiles currently target, or is
        // cleared.
        if (irMissleTargetVehicle != null)
        {
            irSetWeaponsTarget(irMissleTargetVehicle.gameObject);
        }
        else
        {
            irSetWeaponsTarget(null);
        }

        if (irAIStrength < 0.33f)
        {
            //level0 normal npc
        }
        else if (irAIStrength < 0.66f)
        {
            //level1 elite npc
            if (Random.value < 0.01f)
            {
                irOnUseItem(IRItemType, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
            }
        }
        else
        {
            //level2 boss npc
            //道具AI
            Vector3 posSelf = transform.position;

            // At the full tier missiles, mines, restores and speed-ups are used at once; a throw
            // targets player index 0 unless that player has finished or is this car; shells are
            // held.
            if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_SHELL)
            {
            }
            else if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSLE || IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MINE)
            {
                irOnUseItem(IRItemType, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
                return true;
            }
            else if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_RESTORE)
            {
                irOnUseItem(IRItemType, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
                return true;
            }
            else if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_SPEEDUP)
            {
                irOnUseItem(IRItemType, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
                return true;
            }
            else if (IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_THROW)
            {
                if (irItemRaceManager.Instance)
                {
                    ssVehicle playerVehicle = irItemRaceManager.Instance.GetPlayerByPlayerInex(0);
                    if (!playerVehicle.irFinishedStatus && playerVehicle != this)
                    {
                        irOnUseItem(IRItemType, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM, playerVehicle);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    protected virtual void irUpdateSkillAI()
    {
        // Middle-tier cars fire a random skill about 0.2% of ticks. Full-tier cars wait while any
        // of their skill buffers is active, then try ready skills in order and stop after the
        // first success: lightning needs another racer within 25 units, copy depends on the last
        // item used, and others fire directly.
        if (irPlayerSkill.Length > 0)
        {
            if (irAIStrength < 0.33f)
            {
                //level0  normal npc
            }
            else if (irAIStrength < 0.66f)
            {
                //level1  elite npc
                if (Random.value < 0.002f)
                {
                    int rndIndex = Random.Range(0, irPlayerSkill.Length);
                    irOnUseSkill(irPlayerSkill[rndIndex]);
                }
            }
            else
            {
                //level2 boss npc
                //技能AI

                //如有上一次技能没有结束就不进入处理技能树
                foreach (IR_PLAYER_SKILL skillType in irPlayerSkill)
                {
                    EBufferType bufferType = irItemRaceManager.Instance.GetBufferTypeBySkillType(skillType);
                    if (irBufferMgr.IsBufferActive(bufferType))
                    {
                        return;
                    }
                }

                foreach (IR_PLAYER_SKILL skillType in irPlayerSkill)
                {
                    var mgr = irItemRaceManager.Instance;
                    EBufferType bufferType = irItemRaceManager.Instance.GetBufferTypeBySkillType(skillType);
                    irBaseSkillBuffer skillBuffer = irBufferMgr.GetBufferItem(bufferType) as irBaseSkillBuffer;
                    if (skillBuffer && skillBuffer.GetCDTimeRatio() <= 0.0f)
                    {
                        int playerNum = mgr.GetTotalPlayerNum();
                        if (bufferType == EBufferType.EBT_IR_SKILL_LIGHTNING)
                        {
                            for (int i = 0; i < playerNum; ++i)
                            {
                                ssVehicle vehitile = mgr.GetPlayerByPlayerInex(i);
                                if (vehitile && vehitile.gameObject != this.gameObject)
                                {
                                    var distance = (this.transform.position - vehitile.transform.position).magnitude;
                                    if (distance < 25f)
                                    {
                                        if (irOnUseSkill(skillType))
                                        {
                                            return;
                                        }
                                    }
                                }
                            }//for all enemy
                        }
                        else if (bufferType == EBufferType.EBT_IR_SKILL_COPY)
                        {
                            //focus takes the precedence of  followed item uses.
                            Vector3 posSelf = transform.position;
                            ssVehicle enemy = null;
                            if (IRLastItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSLE)
                            {
                                enemy = irGetNearnestHeadEnemy(10.0f);
                            }
                            else if (IRLastItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MINE)
                            {
                                enemy = irGetNearestTailEnemy(1);
                            }
                            else
                            {
                                //再用，不成功的话等下一个Item使用。
                                if (irOnUseSkill(skillType))
                                {
                                    return;
                                }
                            }
                            if (enemy)
                            {
                                // Copy is used only when the chosen enemy is within the missile
                                // lock width in x.
                                if (Mathf.Abs(posSelf.x - enemy.transform.position.x) < irItemRaceManager.Instance.MissleLockWidthRange)
                                {
                                    if (irOnUseSkill(skillType))
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (irOnUseSkill(skillType))
                            {
                                return;
                            }
                        }
                    }//end if 
                }
            }//end if level2
        }//end if pt size 
    }

    protected override void irUpdateAI()
    {
        // AI runs only in single-player item races while racing, and only after a grace period
        // following the last sync.
        if (!irItemRaceManager.Instance.SinglePlayerMode)
            return;
        if (irItemRaceManager.Instance.gameState != IR_GAME_STATE.IR_GAME_STATE_RACING)
        {
            return;
        }
        if ((Time.time - LastSyncTime) > irItemRaceManager.Instance.AISimulateTimeAfterSync) 
        {
            if ((Time.time - irLastUpdateTime) > irAIUpdateInterval)
            {
                irLastUpdateTime = Time.time;
                base.irUpdateAI();

                irUpdateMoveAI();

                bool fireRandom = false;
                // In debug mode 98% of ticks skip the item and skill AI.
                if (irItemRaceManager.Instance.IsDebugMode())
                {
                    fireRandom = Random.Range(0, 100) < 98;
                }

                if (!fireRandom)
                {
                    irUpdateItemAI();

                    irUpdateSkillAI();
                }
            }

            //平滑速度到目标速度
            irUpdateSteer2Velocity();
        }
    }

    public override Vector3 GetVelocity()
    {
        if (irItemRaceManager.Instance)
        {
            // In item races the extra velocity from the last sync is added on top; irUpdateSync
            // resets it when syncs stop.
            return base.GetVelocity() + SyncAdditionalVecl;
        }
        else
        {
            return base.GetVelocity();
        }
    }

    protected override void irUpdateModelAngle()
    {

        base.irUpdateModelAngle();
        if (!irVehiclePaused())
        {
            // Body tilt follows sideways speed as a fraction of MaxCrossSpeed, clamped to -1 to 1.
            float angle = Mathf.Clamp((GetVelocity().x / MaxCrossSpeed), -1.0f, 1.0f);
            irCalculateModelAngle(angle);
        }
    }

    protected override void irCalcVelocity()
    {
        base.irCalcVelocity();
    }

    protected virtual void irUpdateSync()
    {
        // The sync velocity is dropped once no sync has arrived for one expected interval: at 5
        // syncs per second, after 0.2 s.
        if ((Time.time - LastSyncTime) > (1.0f / irItemRaceManager.Instance.MinSyncNumPerSecond))
        {
            SyncAdditionalVecl = Vector3.zero;
        }
    }

    protected override void irUpdate()
    {
        if (irItemRaceManager.Instance)
        {
            base.irUpdate();

            //更新同步速度
            irUpdateSync();
        }
    }

    protected override bool ProcessCollision(RaycastHit HitInfo)
    {
        // Side effects are checked before the base resolves the collision.
        CheckSideCollisionEffect(HitInfo);
        return base.ProcessCollision(HitInfo);
    }

    protected override void CheckSideCollisionEffect(RaycastHit HitInfo)
    {
        base.CheckSideCollisionEffect(HitInfo);
        if (irItemRaceManager.Instance)
        {
            var dir = GetCollisionDir(HitInfo);
            if (dir == Direction.Left)
            {
                ActiveSideCollisionEffect(LeftCollisionSocket);
            }
            else if (dir == Direction.Right)
            {
                ActiveSideCollisionEffect(RightCollisionSocket);
            }
        }
    }
    protected override void ActiveSideCollisionEffect(GameObject socket)
    {
        // The shared effect is attached to the hit side only once until StopSideCollisionEffect
        // runs, which keeps repeated hits from restarting it.
        if (irItemRaceManager.Instance)
        {
            if (mBeStartSideCollisionEffect)
                return;
            base.ActiveSideCollisionEffect(socket);
            irSideCollisionEffect.transform.parent = socket.transform;
            irSideCollisionEffect.transform.localPosition = ssUtil.ZeroVect;
            irSideCollisionEffect.transform.localRotation = ssUtil.IdentityQuat;
            irSideCollisionEffect.SetActiveRecursively(true);

            mBeStartSideCollisionEffect = true;

            PlayAnimation("PlayerCar_ScratchShake", 1.0f, 1.0f);
        }
    }

    protected override void StopSideCollisionEffect(bool ForceStop = false)
    {
        // Detaches and hides the shared effect, stops the scratch shake and zeroes the mesh's
        // local pose that the shake moved.
        if (irItemRaceManager.Instance)
        {
            if (!mBeStartSideCollisionEffect)
                return;
            base.StopSideCollisionEffect();
            mBeStartSideCollisionEffect = false;
            irSideCollisionEffect.transform.parent = null;
            irSideCollisionEffect.SetActiveRecursively(false);
            StopAnimation("PlayerCar_ScratchShake");
            var meshTransform = MeshWithAnimObject.transform;
            meshTransform.localPosition = ssUtil.ZeroVect;
            meshTransform.localEulerAngles = ssUtil.ZeroVect;
        }
    }

    #region net_cmd
    /// <summary>
    /// Copies server physics values, most of them integers scaled by 0.001, so a dwMaxSpeed of
    /// 150000 becomes 150; HP is taken as is. It also writes the global vehicle id and the score
    /// factors.
    /// </summary>
    public override void Init(VehiclePhyParam param)
    {
        VehicleID = param.dwVehicleID;
        InitialSpeed = (float)param.dwInitialSpeed * 0.001f;
        Damping = (float)param.dwDamping * 0.001f;
        Bounciness = (float)param.dwBounciness * 0.001f;
        Mass = (float)param.dwMass * 0.001f;
        ChangeSubTrackMaxSpeed = (float)param.dwChangeSubTrackMaxSpeed * 0.001f;
        ChangeSubTrackMinSpeed = (float)param.dwChangeSubTrackMinSpeed * 0.001f;

        JumpSpeed = (float)param.dwJumpSpeed * 0.001f;
        JumpCD = (float)param.dwJumpCD * 0.001f;
        Gravity = (float)param.dwGravity * 0.001f;
        Name = StringUtility.UTF8BytesToString(ref ssPlayerProfile.Instance.GetVehicleParam(VehicleID).szName);
        AccelCoef = (float)param.dwAccelCoef * 0.001f;
        MaxSpeed = (float)param.dwMaxSpeed * 0.001f;
        HP = (int)param.dwLife;

        ssPlayerProfile ins = ssPlayerProfile.Instance;
        AccelerationCurve = ins.GetAccelCurve(param.bAccelerationCurveID);

        CollisionSpeed = (float)param.iCollisionSpeed * 0.001f;
        MaxCollisionStayTime = param.dwMaxCollisionStayTime * 0.001f;
        ScaleCha(new Vector3((float)param.wChaDistRatioX * 0.001f, (float)param.wChaDistRatioY * 0.001f, (float)param.wChaDistRatioZ * 0.001f), (float)param.dwRelayCrashBoxZ * 0.001f);

        CrashGasConsumeRate.Value = param.dwCrashGasConsume * 0.001f;

        GameDataStaticMgr.VehicleID = VehicleID;

        if (ssPlayerInfo.Instance.StartGameDataParam != null)
            scoreMgr.ScoreFactor = ssPlayerInfo.Instance.StartGameDataParam.wScoreRatio * 0.001f;

        scoreMgr.EnergyScoreFactor = (float)param.dwEnergyBombScoreRatio * 0.001f;
        scoreMgr.ShootScoreFactor = (float)param.dwShootScoreRatio * 0.001f;
    }
    #endregion

    public override void irRealApplyDamage(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        // Shows a hit talk bubble when the damage comes from the player's own vehicle.
        if(_killerOwner == ssPlayerVehicle.Instance.gameObject)
        {
            //对话气泡
            MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_HITED);
        }

        base.irRealApplyDamage(_damage, _damageTime, _killer, _killerOwner, _bType);
    }


    public bool IsCloneGhost
    {
        get
        {
            return _IsCloneGhost.Value;
        }
        set
        {
            _IsCloneGhost.Value = value;
        }
    }

    FloatCrypto CloneGhostBornTime = new FloatCrypto(0);
    BoolCrypto _IsCloneGhost = new BoolCrypto(false);


    /// <summary>
    /// Turns this car into a clone ghost: scales it, makes sure it has a buffer manager, stamps
    /// birth and check times, enables its collider and sends it to lane -1 for MY_CHANNEL_LEFT or
    /// lane 1 otherwise.
    /// </summary>
    public void InitCloneGhost(CloneGhostBuffer.CloneGhostAIParam AiParam, CloneGhostBuffer.CLONE_GHOST_AI_TYPE AiType)
    {
        CloneGhostAiParam = AiParam;
        CloneGhostAiType = AiType;

        transform.localScale = Vector3.one * AiParam.SizeScale;

        irBufferMgr = gameObject.GetComponent<ssBufferMgr>();
        if (irBufferMgr == null)
        {
            irBufferMgr = gameObject.AddComponent<ssBufferMgr>();
        }

        CloneGhostEnable = true;
        CloneGhostLastChaCheckTime = Time.time;
        CloneGhostBornTime.Value = Time.time;
        CloneGhostEffectActivated = false;
        IsCloneGhost = true;

        EnableCollider();

        NeedReSetChannelInStart = false;
        int toChannel = CloneGhostAiType == CloneGhostBuffer.CLONE_GHOST_AI_TYPE.MY_CHANNEL_LEFT ? -1 : 1;
        Turn2Channel(toChannel, CloneGhostAiParam.TurnSpeed);
    }

    void UpdateCloneGhost()
    {
        // On the first frame with a buffer manager the ghost buffer takes the clone's material and
        // effects and is restarted. Forward speed never drops below the player's speed plus
        // RelativeSpeed. Past its lifetime the ghost is destroyed; otherwise it periodically picks
        // a nearby car and turns to its lane.
        if (CloneGhostEnable)
        {
            if (CloneGhostAiParam != null)
            {
                if (!CloneGhostEffectActivated && irBufferMgr != null)
                {
                    GhostBuffer ghostBuffer = irBufferMgr.GetBufferItem(EBufferType.EBT_GHOST) as GhostBuffer;
                    if (ghostBuffer)
                    {
                        ghostBuffer.ghostMat = CloneGhostAiParam.CloneGhostMat;
                        ghostBuffer.EffectTemplates = CloneGhostAiParam.EffectTemplates;

                        if (irBufferMgr.IsBufferActive(EBufferType.EBT_GHOST))
                            irBufferMgr.DeActiveBuffer(EBufferType.EBT_GHOST);
                        irBufferMgr.ActiveBuffer(EBufferType.EBT_GHOST);
                        ghostBuffer.AddMeshAnimatonClip(CloneGhostAiParam.CloneGhostChaAnimClip);
                        CloneGhostEffectActivated = true;
                    }
                }

                float neededVelocityZ = ssPlayerVehicle.Instance.Velocity.z + CloneGhostAiParam.RelativeSpeed;
                Velocity.z = Mathf.Max(neededVelocityZ, this.Velocity.z);

                float aiCarLifeTime = Time.time - CloneGhostBornTime.Value;
                if (aiCarLifeTime > CloneGhostAiParam.LifeTime)
                {
                    DestroyCloneGhost(aiCarLifeTime);
                }
                else if (Time.time - CloneGhostLastChaCheckTime > CloneGhostAiParam.ChaCheckInterval)
                {
                    CloneGhostLastChaCheckTime = Time.time;
                    // Left clones pass an x window of -20 to 0 and right clones 0 to 20 to the
                    // nearest-car search.
                    float maxRelativeX = CloneGhostAiType == CloneGhostBuffer.CLONE_GHOST_AI_TYPE.MY_CHANNEL_LEFT ? -20.0f : 0;
                    float minRelativeX = CloneGhostAiType == CloneGhostBuffer.CLONE_GHOST_AI_TYPE.MY_CHANNEL_LEFT ? 0 : 20.0f;
                    ssNPCVehicle targetNpc = GetNearestNpc(CloneGhostAiParam.ChaCheck_MinRelativeZ, CloneGhostAiParam.ChaCheck_MaxRelativeZ, CloneGhostAiParam.ChaCheck_MaxRelativeX, maxRelativeX, minRelativeX);
                    if (targetNpc)
                    {
                        Turn2Channel(targetNpc.CurrentSubTrack, CloneGhostAiParam.TurnSpeed);
                    }
                }
            }
            else
            {
                // A ghost without AI parameters is destroyed straight away.
                DestroyCloneGhost(0);
            }
        }
    }

    void DestroyCloneGhost(float fAiCarLifeTime)
    {
        // Reports the ghost's lifetime to the global clone-ghost buffer, clears ghost state,
        // restores the "NPCVehicle" tag and recycles the car.
        CloneGhostBuffer cloneGhostBuffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_CLONE_GHOST) as CloneGhostBuffer;
        if (cloneGhostBuffer)
        {
            cloneGhostBuffer.OnCloneGhostDestroy(fAiCarLifeTime);
        }

        CloneGhostEnable = false;
        CloneGhostLastChaCheckTime = 0;

        CloneGhostBornTime.Value = 0;
        CloneGhostEffectActivated = false;
        gameObject.tag = "NPCVehicle";
        Recycle();
    }


    [HideInInspector]
    CloneGhostBuffer.CLONE_GHOST_AI_TYPE CloneGhostAiType;
    CloneGhostBuffer.CloneGhostAIParam CloneGhostAiParam;
    bool CloneGhostEnable = false;
    float CloneGhostLastChaCheckTime = 0;
    bool CloneGhostEffectActivated = false;
    //=====================End CloneGhost===========================


    public override void OnCutIn(Vector3 position, ChaLevelType eChaLevel = ChaLevelType.None)
    {
        // Only cars with a buffer manager, such as clone ghosts, react: a passing sound, a mini
        // boost scaled by the cut level, and a twinkle on the ghost effect.
        base.OnCutIn(position, eChaLevel);
        if (this.irBufferMgr)
        {
            //播放音效
            ssNPCVehicle.PlayPassingRandomSound();

            //获得NO2
            irBufferMgr.ActiveBuffer(EBufferType.EBT_MINIBOOST, this, position, true, false, -1f, false, (float)eChaLevel);

            //鬼车发光
            GhostBuffer gb = (GhostBuffer)this.irBufferMgr.GetBufferItem(EBufferType.EBT_GHOST);
            if (gb)
            {
                gb.OnTriggerTwinkle("CloneGhostCha");
            }
        }
    }

    //bufferitem
    public override BufferItem[] GetDynamicBufferItemArray()
    {
        // Returns null until the shared config is loaded.
        if (npcCfg)
        {
            return npcCfg.extraBufferItemArray;
        }

        return null;
    }
}
