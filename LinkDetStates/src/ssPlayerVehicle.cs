/*
 * Holds the state of the player-controlled vehicle: fuel, accumulated energy, mileage, combo and
 * jump counters, input flags, and boss, award-level and relay flags, with most numeric values held
 * in FloatCrypto, IntCrypto or BoolCrypto wrappers and read or written through their Value
 * property. Config objects and the camera target are created or looked up lazily on first access
 * and cached. Setting the fuel level while the world is in ASK_GAS revives the car when the level
 * goes from empty to positive. The energy-shield path runs CanUseEnergyProtected, then
 * UseEnergyEnergyProtected, which spends energy, breaks the shield visual and schedules a check
 * one second later. UpdateWinAccelStatus is called per NPC and switches the EBT_WINDACCEL buffer
 * on or off from the relative lane and distance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家车辆
/// </summary>
public partial class ssPlayerVehicle : ssVehicle
{
    #region const values

    /// <summary>
    /// Public constant; nothing in this class reads it.
    /// </summary>
    public const int maxAccumulateEnergy = 1000;
    public const float ChangeCompassThreshold = 9000;
    private const float scoreUpdateInterval = 0.1f;      //积分显示的刷新间隔
    private const float InputAccelTurnThresholdA = 0.2f;
    private const float InputAccelTurnThresholdB = 0.35f;
    /// <summary>
    /// Static, so one value is shared by every instance of the class.
    /// </summary>
    public static bool StartCutTest = false;

    #endregion

    #region cfgPara

    GameObject _playerCfg;
    /// <summary>
    /// Created on first access by cloning playerCfgTemplate and parenting the clone under
    /// selfTransform, so the template must be assigned before any config value is read. Unity's
    /// overloaded bool test also treats a destroyed clone as missing, so a new one is made after
    /// destruction.
    /// </summary>
    private GameObject playerCfg
    {
        get
        {
            if (!_playerCfg)
            {
                _playerCfg = Object.Instantiate(playerCfgTemplate) as GameObject;
                _playerCfg.transform.parent = selfTransform;
            }
            return _playerCfg;
        }
    }

    /// <summary>
    /// Prefab cloned by playerCfg; it is never used directly.
    /// </summary>
    public GameObject playerCfgTemplate;   //车辆属性配置信息

    BaseVehicleCfg _playerBaseCfg;

    /// <summary>
    /// Reading this first builds playerCfg if needed, then caches its BaseVehicleCfg. If the
    /// component is absent the cache stays null and GetComponent runs again on every access.
    /// </summary>
    protected BaseVehicleCfg playerBaseCfg
    {
        get
        {
            if (!_playerBaseCfg)
            {
                _playerBaseCfg = playerCfg.GetComponent<BaseVehicleCfg>();
            }

            return _playerBaseCfg;
        }
    }

    #region cfgValues

    /// <summary>
    /// Each cfg value below keeps its default in a FloatCrypto, and its property reads and writes
    /// only through Value.
    /// </summary>
    private FloatCrypto _GasConsumeSpeed = new FloatCrypto(0.3f);
    /// <summary>
    /// 消耗加速度
    /// </summary>

    public float GasConsumeSpeed
    {
        get { return _GasConsumeSpeed.Value; }
        set { _GasConsumeSpeed.Value = value; }
    }

    /// <summary>
    /// CurGasRate divides by this, so a capacity of 0 makes the rate infinite or NaN. With the
    /// default 12, a GasLiter of 6 gives a rate of 0.5.
    /// </summary>
    private FloatCrypto _MaxFuelTankCapacity = new FloatCrypto(12);
    /// <summary>
    /// 油箱最大容量
    /// </summary>
    public float MaxFuelTankCapacity
    {
        get { return _MaxFuelTankCapacity.Value; }
        set { _MaxFuelTankCapacity.Value = value; }
    }

    private FloatCrypto _GasStationAddGasRate = new FloatCrypto(0.4f);
    /// <summary>
    /// 加油站的补充物品系数
    /// </summary>
    public float GasStationAddGasRate
    {
        get { return _GasStationAddGasRate.Value; }
        set { _GasStationAddGasRate.Value = value; }
    }

    private FloatCrypto _EmergentGasAddGasRate = new FloatCrypto(0.4f);
    /// <summary>
    /// extra recharge
    /// </summary>
    public float EmergentGasAddGasRate
    {
        get { return _EmergentGasAddGasRate.Value; }
        set { _EmergentGasAddGasRate.Value = value; }
    }

    private FloatCrypto _comboOilAddRate = new FloatCrypto(0.1f);
    /// <summary>
    /// 一次冲撞NPC加油系数
    /// </summary>
    public float ComboOilAddRate
    {
        get { return _comboOilAddRate.Value; }
        set { _comboOilAddRate.Value = value; }
    }
    #endregion cfgValues
    #endregion

    #region 速度特效车辆引用
    /// <summary>
    /// Overridden to return true unconditionally, so callers holding an ssVehicle can tell the
    /// player car apart.
    /// </summary>
    public override bool bPlayerVehicle
    {
        get
        {
            return true;
        }
    }
    // 速度特效表现 
    public EnergyBarUVPan energyBar;
    public SpeedEffect speedEffect;
    #endregion

    #region 抖动表现

    //与加速度有关
    public float MaxWindAccelForbidTime = 0.2f;
    /// <summary>
    /// Greatest forward gap, in world z units, at which UpdateWinAccelStatus turns wind
    /// acceleration on. The test is strict, so exactly 130 does not count.
    /// </summary>
    public int PlayerWindAccelerationDistance = 130;


    /// <summary>
    /// Only a setter is exposed; the default is 1.
    /// </summary>
    FloatCrypto mWinAccelCoef = new FloatCrypto(1.0f);

    public float WinAccelCoef
    {
        set { mWinAccelCoef.Value = value; }
    }

    /// <summary>
    /// Set and cleared together with mWindAccelNPCIndex in UpdateWinAccelStatus. An index of -1
    /// means no NPC is being followed.
    /// </summary>
    bool mBWindAccelStatus = false;
    int mWindAccelNPCIndex = -1;
    public AnimationCurve WindAccelCurve;

    public bool WinAccelStatus
    {
        get { return mBWindAccelStatus; }
    }

    /// <summary>
    /// Returns -1 whenever wind acceleration is off, even if a stale index is stored.
    /// </summary>
    public int NPCIndex
    {
        get
        {
            if (mBWindAccelStatus)
            {
                return mWindAccelNPCIndex;
            }
            return -1;
        }
    }

    float AdditionalAccel = 0.0f;

    // 被yoyo绳影响 关于mass的参数;
    [HideInInspector]
    public float NativeMass;
    [HideInInspector]
    public int MassBufferCount;
    // 玩家可否摆动摄像机 
    public float DragFactor = 10f;

    public bool EnableUseSkill = true;

    #endregion

    #region input

    //触摸屏点击键
    bool bLeftBtnPressed;
    bool bRightBtnPressed;

    bool bJumpBtnDown;              // input

    DragDirection dragDirection;    // input 

    /// <summary>
    /// The stored flag is combined with the live touch count, so it reads false once no finger is
    /// on the screen, even if it was never cleared.
    /// </summary>
    public bool LeftBtnPressed
    {
        get { return bLeftBtnPressed && Input.touchCount > 0; }
        set { bLeftBtnPressed = value; }
    }

    public bool RightBtnPressed
    {
        get { return bRightBtnPressed && Input.touchCount > 0; }
        set { bRightBtnPressed = value; }
    }

    /// <summary>
    /// Setting true also latches bAwardInclineJumpBtnPress to true. Setting false clears only this
    /// flag and leaves the latch set.
    /// </summary>
    public bool JumpBtnDown
    {
        get { return bJumpBtnDown; }
        set
        {
            bJumpBtnDown = value;
            if (bJumpBtnDown)
            {
                bAwardInclineJumpBtnPress.Value = true;
            }
        }
    }

    // 磁铁相关
    BoolCrypto mBeInMagneticMode = new BoolCrypto();

    public bool MagneticMode
    {
        get { return mBeInMagneticMode.Value; }
        set { mBeInMagneticMode.Value = value; }
    }

    /// <summary>
    /// Works as a reference count, not a plain flag. true increments and false decrements, and the
    /// feature is on while the count is above 0. The count starts at 1, so one false disables it;
    /// two falls bring it to -1, and after that one true still leaves it off. Enable and disable
    /// calls must therefore be paired. CutTesterRB must exist whenever this is set.
    /// </summary>
    public bool EnableCha
    {
        get { return mEnabledCha.Value > 0; }
        set
        {
            if (value)
            {
                mEnabledCha.Value++;
            }
            else
            {
                mEnabledCha.Value--;
            }

            // The collider and the whole CutTesterRB object tree are switched together so they
            // cannot disagree.
            CutTesterRB.collider.enabled = (mEnabledCha.Value > 0);
            CutTesterRB.gameObject.SetActiveRecursively(mEnabledCha.Value > 0);
        }
    }

    /// <summary>
    /// Starting count for EnableCha; 1 means it starts enabled.
    /// </summary>
    IntCrypto mEnabledCha = new IntCrypto(1);

    #endregion

    #region 燃油相关资源

    //当前GasLit
    public bool EnableInheritEnergyBar = false;
    /// <summary>
    /// Fuel starts at 0 for each new vehicle.
    /// </summary>
    FloatCrypto _GasLiter = new FloatCrypto(0.0f);
    //临界点油补充的冲力系数
    public float maxSideEffectDelayTime = 0.3f;

    /// <summary>
    /// Nothing in this class writes it, so it stays 0 unless another part of the partial class
    /// changes it.
    /// </summary>
    private int mPassedGasStationCount;

    public int PassedGasStationCount
    {
        get { return mPassedGasStationCount; }
    }

    private float GasLiter
    {
        get
        {
            return _GasLiter.Value;
        }
        // Every fuel write, including those made through Gas, passes through this check before the
        // value is stored.
        set
        {
            //用于唤醒时候重新出发地图
            if (ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.ASK_GAS)
            {
                // Revives only when the tank was at or below 0 and the new value is positive. For
                // example 0 → 3 revives, but -1 → 0 does not. Revive runs before the assignment,
                // so during Revive GasLiter still returns the old, empty value.
                if (_GasLiter.Value <= 0.0f && value > _GasLiter.Value && value > 0.0f)
                {
                    Revive();
                }
            }
            _GasLiter.Value = value;
        }
    }

    /// <summary>
    /// Public access to GasLiter. Writes go through its setter, so the ASK_GAS revive check applies
    /// to them too.
    /// </summary>
    public float Gas
    {
        get
        {
            return GasLiter;
        }
        set
        {
            GasLiter = value;
        }
    }

    public float CurGasRate
    {
        get { return GasLiter / MaxFuelTankCapacity; }
    }

    public override bool HasGas
    {
        get
        {
            // A death in boss battle always makes this false. Otherwise gas counts as present in
            // an award level, while sGasConsumeRefCount is positive, or when the base class
            // reports gas, even with an empty tank.
            return !HasDieInBossBattle && (AwardLevelMgr.bInAwardLevelState || InAwardLevelStatus || sGasConsumeRefCount > 0 || base.HasGas);
        }
    }
    #endregion

    #region 漂移相关资源
    protected float Driftratio;
    IntCrypto _comboPassCount = new IntCrypto(0);

    /// <summary>
    /// The length of the current pass chain. ComboPassCount, by contrast, exposes the session-wide
    /// best kept in GameDataStaticMgr.
    /// </summary>
    private int mComboPassCount
    {
        get { return _comboPassCount.Value; }
        set { _comboPassCount.Value = value; }
    }

    public int ComboPassCount
    {
        get { return GameDataStaticMgr.MaxComboPassCount; }
        set { GameDataStaticMgr.MaxComboPassCount = value; }
    }

    /// <summary>
    /// Extends the chain and raises the stored best if the chain now exceeds it. It then scores
    /// using forward speed, the lane gap and the best count. For example, Channel 2 passing a car
    /// in lane -1 gives a lane gap of 3.
    /// </summary>
    public void IncComboPass(Vector3 eventPos, int targetChannel, bool bPlayerNPC = false)
    {
        mComboPassCount++;
        if (GameDataStaticMgr.MaxComboPassCount < mComboPassCount)
        {
            GameDataStaticMgr.MaxComboPassCount = mComboPassCount;
        }
        ssScoreMgr.Instance.AddScore(Protocol.ScoreType.ComboPass, Velocity.z, eventPos, Mathf.Abs(Channel - targetChannel), ComboPassCount, bPlayerNPC, true, ChaLevelType.None, AWARDLEVELSCORETYPE.None, ThemeTrackCoinType.None);
    }

    public void TryToJumpPass()
    {
        // Counts at most one jump per window: the flag is cleared here, so repeated calls during
        // the same jump add nothing until bCanAddJumpCount is set true again.
        if (bInitiativeJumping && IsJumping && bCanAddJumpCount)
        {
            GameDataStaticMgr.JumpCount++;
            bCanAddJumpCount = false;
        }
    }

    FloatCrypto _totalMileage = new FloatCrypto(0);  // 统计玩家本局走过的实际里程
    private float TotalMileage
    {
        get { return _totalMileage.Value; }
        set { _totalMileage.Value = value; }
    }

    FloatCrypto _BossMileage = new FloatCrypto(0);  // boss模式中将一写计算为里程scroll
    private float BossMileage
    {
        get { return _BossMileage.Value; }
        set { _BossMileage.Value = value; }
    }

    FloatCrypto _AwardMileage = new FloatCrypto(0);  // 奖励关卡中将一写计算为里程scroll
    public float AwardMileage
    {
        get { return _AwardMileage.Value; }
        set { _AwardMileage.Value = value; }
    }

    FloatCrypto _MaxMileage = new FloatCrypto(0);   // 最大路程
    private float MaxMileage
    {
        get { return _MaxMileage.Value; }
        set { _MaxMileage.Value = value; }
    }

    /// <summary>
    /// Starts far in the past, so any elapsed-time test against it passes at game start.
    /// </summary>
    FloatCrypto _ComboTriggerGhostTime = new FloatCrypto(-1000);
    public float ComboTriggerGhostTime
    {
        get { return _ComboTriggerGhostTime.Value; }
        set { _ComboTriggerGhostTime.Value = value; }
    }
    #endregion // 漂移相关资源

    #region 步骤记录

    private bool HNoJumpFinished = true;
    private bool HGetMissileFinished = true;

    /// <summary>
    /// GiftGas and GemGas are plain counters whose properties read and write their IntCrypto
    /// values.
    /// </summary>
    IntCrypto _GiftGas = new IntCrypto();
    public int GiftGas
    {
        get { return _GiftGas.Value; }
        set { _GiftGas.Value = value; }
    }
    IntCrypto _GemGas = new IntCrypto();
    public int GemGas
    {
        get { return _GemGas.Value; }
        set { _GemGas.Value = value; }
    }

    FloatCrypto _CurrentDriftLenth = new FloatCrypto(0.0f);
    public float CurrentDriftLenth
    {
        get { return _CurrentDriftLenth.Value; }
        set { _CurrentDriftLenth.Value = value; }
    }

    /// <summary>
    /// 当前是否可用能量护盾，若可用则不会被拉起
    /// </summary>
    /// <returns></returns>
    public override bool CanDefendNegativeAttack()
    {
        // A negative attack is blocked if the base class can defend it, or if enough energy is
        // stored for the shield.
        return base.CanDefendNegativeAttack() || CanUseEnergyProtected();
    }

    #endregion

    #region 积分相关

    protected Dictionary<GameObject, bool> ActivityTable = new Dictionary<GameObject, bool>();
    #endregion

    #region 能量相关资源
    /// <summary>
    /// Defaults: no energy stored, a shield needs 300, each shield use costs 300, and the oil-free
    /// threshold is 600.
    /// </summary>
    FloatCrypto _accumulateEnergy = new FloatCrypto(0.0f);
    FloatCrypto _minDestroyEnergy = new FloatCrypto(300);
    FloatCrypto _protectedCostEnergy = new FloatCrypto(300);
    FloatCrypto _minOilFreeEnergy = new FloatCrypto(600);

    //分数特效
    public UnityEngine.GameObject frontbackCollisionTemplate;
    private UnityEngine.ParticleSystem frontBackColParticle;
    /// <summary>
    /// 前后碰撞的坐标偏移
    /// </summary>
    public Vector3 frontBackCollisionEffectPos = new Vector3(0.0f, 0.0f, 3.0f);
    //侧面碰撞后产生特效
    public UnityEngine.GameObject SideCollisionEffectTemplate;
    private UnityEngine.GameObject SideCollisionEffect;
    private GameObject irCollisionEffectWithEnemy;
    private GameObject irCollisionEffectWithEnemyLeft;
    private GameObject irCollisionEffectWithEnemyRight;
    GameObject energyProtectEffect;
    GameObject energyProtectEffectBreak;
    public GameObject speedLineTemplate;
    private GameObject speedLine;
    private bool enabledSpeedLine;
    public float minSpeedLineVelocity = 50;
    /// <summary>
    /// 是否可用能量护盾，若可用则不会被拉起
    /// </summary>
    /// <returns></returns>
    public bool CanUseEnergyProtected()
    {
        // True only while stored energy is at least minDestroyEnergy and the static
        // ForbidEnergyAdd is off. With the defaults, 450 qualifies and 299 does not.
        return AccumulateEnergy >= minDestroyEnergy && !ForbidEnergyAdd;
    } 
    /// <summary>
    /// 使用能量用于消耗角色
    /// </summary>
    public void UseEnergyEnergyProtected()
    {
        // Does nothing unless the shield effect object exists. Callers are expected to have
        // checked CanUseEnergyProtected, because energy is deducted here without a floor. With the
        // defaults, 450 drops to 150.
        if (energyProtectEffect != null)
        {
            AccumulateEnergy -= consumePowerValueCrashCar;
            // The MINIBOOST buffer item must exist and be a MiniBoostBuffer, since buff is used
            // below without a null check.
            MiniBoostBuffer buff = BufferMgr.GetBufferItem(EBufferType.EBT_MINIBOOST) as MiniBoostBuffer;

            ComboChaCollision = true;

            GameDataStaticMgr.TriggerEnergyBuffer(Protocol.ConsumePowerEventID.CarCollision, consumePowerValueCrashCar);
            GameDataStaticMgr.RealComboCount += 1;

            // Set before PlayEffects so that the effect reads this level.
            buff.ComboLevel = 3;//使用默认星显示
            buff.PlayEffects(this, selfTransform.position, SpecialEnergyBoostBufferLength, EBufferTriggerType.Normal);

            BreakEnergyProtectEffect();
            GameDataStaticMgr.DestroyedCarNum++;
            // One second later ShowEnergyDestroyEffect re-checks the remaining energy and shows
            // the shield again only if it still qualifies. The method is found by name, so
            // renaming it breaks this call.
            Invoke("ShowEnergyDestroyEffect", 1f);
        }
    }

    /// <summary>
    /// 关闭并停止能量积累
    /// </summary>
    public void DisableAndStopEnergyAccum()
    {
        // Both this method and EnableAndResumeEnergyAccum do nothing unless combo energy mode is
        // on.
        if (!ssGameWorld.EnableComboEnergyMode)
            return;

        HideEnergyDestroyEffect();
        ShowEnergyBar(false);

    }
    /// <summary>
    /// 打开并恢复能量积累
    /// </summary>
    public void EnableAndResumeEnergyAccum()
    {
        if (!ssGameWorld.EnableComboEnergyMode)
            return;

        // Shows the bar, refreshes it at once with UpdateEnergyBar(true), and hides any leftover
        // break effect.
        ShowEnergyBar(true);
        UpdateEnergyBar(true);
        HideEnergyProtectBreakEffect();
    }

    public void HideEnergyDestroyEffect()
    {
        if (energyProtectEffect != null)
        {
            energyProtectEffect.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 碎裂能量特效，该功能只是特效
    /// </summary>
    public void BreakEnergyProtectEffect()
    {
        // Purely visual. The intact shield is hidden and the break effect is shown for one second,
        // then removed by a by-name Invoke.
        HideEnergyDestroyEffect();
        if (energyProtectEffectBreak != null)
        {
            energyProtectEffectBreak.SetActiveRecursively(true);
            Invoke("HideEnergyProtectBreakEffect", 1f);
        }
    }

    private void HideEnergyProtectBreakEffect()
    {
        if (energyProtectEffectBreak != null)
        {
            energyProtectEffectBreak.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// 显示粉碎能量护盾
    /// </summary>
    private void ShowEnergyDestroyEffect()
    {
        // Not shown at all outside combo energy mode or during a boss battle.
        if (!ssGameWorld.EnableComboEnergyMode)
        {
            return;
        }
        if (InBossBattle)
        {
            return;
        }
        if (energyProtectEffect != null)
        {
            // Visible only when energy is in the range from minDestroyEnergy up to, but not
            // including, BossBattleHpRatio, and no gas-consume reference is held. With the
            // defaults, 300 to 999 shows it and 1000 hides it.
            energyProtectEffect.SetActiveRecursively(AccumulateEnergy >= minDestroyEnergy && AccumulateEnergy < BossBattleHpRatio && !(sGasConsumeRefCount > 0));
        }
    }
    public float AccumulateEnergy
    {
        get
        {
            return _accumulateEnergy.Value;
        }
        set
        {
            _accumulateEnergy.Value = value;
        }
    }
    public float minDestroyEnergy
    {
        get
        {
            return _minDestroyEnergy.Value;
        }
        protected set
        {
            _minDestroyEnergy.Value = value;
        }
    }
    public float consumePowerValueCrashCar
    {
        get
        {
            return _protectedCostEnergy.Value;
        }
        protected set
        {
            _protectedCostEnergy.Value = value;
        }
    }
    public float minOilFreeEnergy
    {
        get
        {
            return _minOilFreeEnergy.Value;
        }
        protected set
        {
            _minOilFreeEnergy.Value = value;
        }
    }

    /// <summary>
    /// Static, so one value is shared by every instance and kept across vehicle instances.
    /// </summary>
    static BoolCrypto energyFull = new BoolCrypto(false);

    /// <summary>
    /// 能量满了
    /// </summary>
    static public bool EnergyFull
    {
        get
        {
            return energyFull.Value;
        }
        // Stored first, then pushed to the current player's energyBar if both exist. With no
        // player present the value is only stored.
        set
        {
            energyFull.Value = value;
            ssPlayerVehicle pVehile = ssPlayerVehicle.Instance;

            if (pVehile != null && pVehile.energyBar != null)
            {
                pVehile.energyBar.EnergyFull = value;
            }
        }
    }

    /// <summary>
    /// Static flag shared by all instances. While it is true, CanUseEnergyProtected returns false
    /// whatever the stored energy.
    /// </summary>
    static BoolCrypto forbidEnergyAdd = new BoolCrypto(false);
    /// <summary>
    /// 是否禁用能量积累
    /// </summary>
    static public bool ForbidEnergyAdd
    {
        get
        {
            return forbidEnergyAdd.Value;
        }
        set
        {
            forbidEnergyAdd.Value = value;
        }
    }
    #endregion

    #region 影响opponents是否夺走本玩家进度
    static FloatCrypto _PossessStartTime = new FloatCrypto(0.0f);
    #endregion

    /// <summary>
    /// Lanes a command steers the car to: lanes run from -TrackWidth to TrackWidth, 0 is the centre.
    /// </summary>
    public static class CommandAction
    {
        public const int Straight = 0;
    }

    #region 玩家基本属性
    IntCrypto _racerID = new IntCrypto();     // 玩家自己的id
    /// <summary>
    /// Stored as an int by cast. In C#'s default unchecked context, values above int.MaxValue
    /// become negative inside the store and come back unchanged when cast back to uint.
    /// </summary>
    public uint RacerID
    {
        get { return (uint)_racerID.Value; }

        set
        {
            _racerID.Value = (int)value;
        }
    }

    #region for Editor

    /// <summary>
    /// Serialized so it can be set in the Unity inspector; nothing here links it to RacerID.
    /// </summary>
    [SerializeField]
    private int editorRacerID = 0;

    public int EditorRacerID
    {
        get
        {
            return editorRacerID;
        }
        set
        {
            editorRacerID = value;
        }
    }

    #endregion
    #endregion

    #region bufferManager
    private ssBufferMgr _bufferMgr;
    protected ssBufferMgr BufferMgr
    {
        get
        {
            // Re-fetched whenever the cache differs from ssBufferMgr.Instance, so a replaced
            // singleton is picked up automatically. It returns null if no instance exists.
            if (_bufferMgr == null || _bufferMgr != ssBufferMgr.Instance)
            {
                _bufferMgr = ssBufferMgr.Instance;
            }

            return _bufferMgr;
        }
    }
    #endregion

    #region GAME WORLD

    ssTrackManager trackMgr;

    public PlayerPossess PossessData;


    #endregion

    #region 自动行车等级相关数据
    #region 车辆各属性等级
    public int AccelLvl;
    public int MaxSpeedLvl;
    public int GasConsumeSpeedLvl;
    public int HPLvl;
    #endregion
    #endregion

    #region statics
    /// <summary>
    /// Hides the base Instance. It returns the game world's player vehicle, or null when no
    /// ssGameWorld exists.
    /// </summary>
    public static new ssPlayerVehicle Instance
    {
        get
        {
            if (ssGameWorld.Instance == null)
            {
                return null;
            }

            return ssGameWorld.Instance.PlayerVehicle;
        }
    }

    #endregion

    #region accelerate related

    protected bool bHasStarted = false;
    bool realStartGame = false;

    protected Vector3 LastInputAccel = Vector3.zero;
    protected byte LastTurnDir;

    protected GameObject burnoutEffectL;
    protected GameObject burnoutEffectR;

    GameObject startEffect;

    /// <summary>
    /// Latched true by the JumpBtnDown setter. Nothing in this class resets it.
    /// </summary>
    public BoolCrypto bAwardInclineJumpBtnPress = new BoolCrypto(false);
    #endregion

    #region 起步阶段
    public float StartAccelCoef = 0.15f;
    private BoolCrypto _bBeginAccel = new BoolCrypto(false);
    #endregion

    #region 进氮气

    public IntCrypto CarryNo2Num = new IntCrypto(0);

    #endregion

    #region 变形相关资源

    private FloatCrypto _TransformEnergy = new FloatCrypto(0.0f);
    private BoolCrypto _bFullTransformEnergy = new BoolCrypto(false);

    public BoolCrypto bInSpecialEvent = new BoolCrypto(false);
    public BoolCrypto bTransformInSpecialEvent = new BoolCrypto(false);

    /// <summary>
    /// Duration passed to the mini-boost PlayEffects call when the energy shield is used.
    /// </summary>
    FloatCrypto SpecialEnergyBoostBufferLength = new FloatCrypto(0.5f);     // 常规能量runTime时间

    //撞击能量消耗系数
    public float HitGasLoss = 1.0f;
    public bool ReduceSpeedInsteadOfGas = true;
    //撞击速度丢失系数
    public float HitVelocityLoss = 0.5f;
    #endregion


    #region 油耗相关资源
    IntCrypto _sGasConsumeRefCount = new IntCrypto(0);
    #endregion

    #region 奖励关卡相关资源
    static BoolCrypto _InAwardLevelStatus = new BoolCrypto(false);
    static BoolCrypto _InRockFallMode = new BoolCrypto(false);
    static BoolCrypto _InNormalBossMode = new BoolCrypto(false);

    /// <summary>
    /// The -1 values mark that the player has not entered or left an award level yet.
    /// </summary>
    float lastEnterAwardLevelMileage = -1f;

    long lastAwardLevelScore = -1;
    float lastAwardLevelDissapearTime = -1f;
    #endregion //奖励关卡相关资源

    #region 磁铁收集物品时候的特效参数等

    float StopSideEffectTime;
    bool bInDelayStopSideEffectState = false;
    #endregion

    #region 表现相关

    bool bCanAddJumpCount = false;   //是否可以增加跳跃次数
    #region 镜头跟随角色抖动表现

    Transform mCameraTarget;

    public Transform CameraTarget
    {
        get
        {
            // Looked up by child name under meshObjTransform. If no such child exists, the lookup
            // is repeated on every access and returns null.
            if (!mCameraTarget)
            {
                mCameraTarget = meshObjTransform.Find("CameraTarget");
            }
            return mCameraTarget;
        }
    }

    #endregion

    #region boss战相关参数

    private BoolCrypto _bInBossModeSuperStartJet = new BoolCrypto(false);
    FloatCrypto NormalMaxSpeed = new FloatCrypto(0);

    private BoolCrypto canPauseInSkipGasAnim = new BoolCrypto(false);
    #endregion

    #region 升空背景资源改变
    private Material skyMat;
    #endregion

    float highSpeedLastTime = 0;

    #region busHint for Customer Agent

    BusHint busHins;

    #endregion

    #region 目标点

    public Transform CapturePoint;

    #endregion

    #region OldGhostRan

    protected GameObject OldCorps;
    #endregion


    #region BOSS战相关资源

    public int BossBattleSpeed = 75;

    private const int ReviveInvincibleTime = 3;
    private BoolCrypto m_InBossBattle = new BoolCrypto(false);
    private BoolCrypto bossBattleexploded = new BoolCrypto(false);
    private BoolCrypto hasDieInBossBattle = new BoolCrypto(false);
    /// <summary>
    /// Also used as the upper bound on energy for showing the shield effect.
    /// </summary>
    private const float BossBattleHpRatio = 1000;

    private BoolCrypto isReviveInvincible = new BoolCrypto(false);

    #endregion

    #region 判断两车是否超车
    bool ReachCapturePoint = false;
    #endregion

    #region 最高速
    bool beMaxSpeed = false;

    GameObject bossBattleDestroyEffect;
    GameObject CarRelayEffect;

    GameObject bossBattleReviveShield;

    #endregion

    #region 幻影车相关资源
    public uint sStarLevel;               // 多人模式下的星级
    #endregion

    #region 是否在跨过加油站的动画状态中

    bool IsInSkipGastionAnim = false;

    #endregion

    #region 两车合流相关资源
    private BoolCrypto startingFriendRelay = new BoolCrypto(false);
    private BoolCrypto hasUsedFriendRelay = new BoolCrypto(false);
    private FloatCrypto friendRelayTime = new FloatCrypto(0.0f);
    private FloatCrypto totalRelayTime = new FloatCrypto(0.0f);

    private List<Protocol.ENMVEHICLESKILL> _vehicleSkillList = new List<Protocol.ENMVEHICLESKILL>();

    ssPlayerVehicle friendVehicle;
    ssPlayerVehicle ownerVehicle;

    GameObject breakUpEffectNormal;
    GameObject breakUpEffectBoss;
    AudioClip relayAudio;
    Protocol.VehiclePhyParam friendVehiclePhyParam;
    #endregion

    #region 警告指示
    GameObject alarmLamp;
    #endregion

    #region NoOilComsumeEffect
    private FloatCrypto passionDodge = new FloatCrypto(0.0f); //热情闪避 （全程无消耗）增加无油耗时间
    #endregion

    #region 点加油站/Combo/召唤大卡车增加无油耗时间
    public FloatCrypto _LowGasAddScore_GasRate = new FloatCrypto(0.0f);
    public FloatCrypto _LowGasAddScore_ScoreRate = new FloatCrypto(0.0f);
    FloatCrypto _passGasStation_ComboTime = new FloatCrypto(0.0f);
    FloatCrypto _passGasStation_ComboScoreRate = new FloatCrypto(0.0f);
    FloatCrypto _summonTruckTime = new FloatCrypto(0.0f);
    #endregion 点加油站/Combo/召唤大卡车增加无油耗时间


    FloatCrypto _pickGoldExtraScore = new FloatCrypto(0.0f);
    FloatCrypto _furyGallop_ComboTime = new FloatCrypto(0.0f);
    FloatCrypto _furyGallop_ComboScoreRate = new FloatCrypto(0.0f);
    FloatCrypto _superRush_Duration = new FloatCrypto(0.0f);
    FloatCrypto _overtakeWarrior = new FloatCrypto(0.0f);
    FloatCrypto _angryShieldTime = new FloatCrypto(0.0f);

    static FloatCrypto noGasWarningRatio = new FloatCrypto(0.0f);
    static FloatCrypto noGasWarningValue = new FloatCrypto(0.0f);
    static FloatCrypto noGasWarningTimer = new FloatCrypto(0.0f);
    private const float noOilWarningFrequency = 1.2f;

    #region TCar Connect during the gasStation

    /// <summary>
    /// Equals 1 / BossBattleHpRatio.
    /// </summary>
    private const float BossBattleHpRatioInOne = 0.001f;//for Identify Boss Will Die
    public EnergyBarUVPanTCar energyBarTCar;
    #endregion

    #region VehicleTransform

    private ssTransformVehicle _pTransformInstance;

    #endregion

    #region Power collide 

    public GameObject ClearEffectTemplate;
    private GameObject ClearEffectInst;
    private Transform ClearSocket;
    private float ClearRadius;

    #endregion

    #region Onward Score Update

    IntCrypto _comboCritInterval = new IntCrypto(5);
    IntCrypto _comboCritScoreIndex = new IntCrypto(0);

    FloatCrypto _TCarComboScoreIncrease = new FloatCrypto(0.3f);

    /// <summary>
    /// Indexed as [2, 3], with the first index covering the two transform cases named in the
    /// trailing comment.
    /// </summary>
    ComboCritScoreCfg[,] ComboCritScoreCfgArray =
        new ComboCritScoreCfg[2, 3];//TYPENUM,TYPENUM = PlayerTransformed NPCTransformed

    IntCrypto _BigBoostSpecialDamage = new IntCrypto(100);

    #endregion

    #region Score Types

    #region NPCTOPANNY

    IntCrypto _CrazyPassMultipleScore = new IntCrypto(1000);
    IntCrypto _CrazyPassNumEnergy = new IntCrypto(10);
    IntCrypto _CrazyPassNumContinuousCombo = new IntCrypto(2);

    IntCrypto _NpcToPannyBaseScore = new IntCrypto(1000);	//原顽皮车道具收集分数
    public NPCTOPANNYTYPE PannyType = NPCTOPANNYTYPE.ScoreItemSmall;

    #endregion

    #region IceRain

    IntCrypto _IceRainNumCombo = new IntCrypto(5);
    IntCrypto _IceRainBaseScore = new IntCrypto(500);

    #endregion

    #region AccuEnergy

    IntCrypto _AccuEnergyNumCombo = new IntCrypto(5);
    IntCrypto _AccuEnergyVehicleType = new IntCrypto(0);

    AccEnergScoreCfg[,] AccEmergScoreCfgArray =
        new AccEnergScoreCfg[2, 3];//TYPENUM,TYPENUM = PlayerTransformed NPCTransformed


    #endregion

    #endregion

    #region Ghost Rider Result Page PreViewVehicle

    private const float GhostRiderLaneChangeTurningAngle = 30f;

    FloatCrypto ghostRiderMaxSpeed = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderMaxSpeedBossBattle = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderAcceleration = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderAccelerationBossBattle = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderTime = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderTimer = new FloatCrypto(0.0f);
    FloatCrypto ghostRiderInitSpeed = new FloatCrypto(60.0f);
    private BoolCrypto startingGhostRider = new BoolCrypto(false);
    private BoolCrypto hasUsedGhostRider = new BoolCrypto(false);

    GameObject ghostRiderGo;
    GameObject ghostRiderCarDestroyEffect;
    ssPlayerVehicle ghostRiderVehicle;
    ssPlayerVehicle ghostRiderOwnerVehicle;

    #endregion

    #region TrafficCollision Effect

    private GameObject[] trafficCollisionEffect;
    #endregion
    #region 减速相关

    protected FloatCrypto horizontalAccConfig = new FloatCrypto(20f);
    private BoolCrypto hasTakeDamage = new BoolCrypto(false);

    private BoolCrypto isOnTrain = new BoolCrypto(false);
    #endregion

    #region 在海域模式中
    private BoolCrypto isInSeaMode = new BoolCrypto(false);
    private const float seaModeCutTestRatio = 2.5f;
    #endregion

    #region 悬浮车相关资源

    private bool isHoverShip;
    GameObject hoverShip;

    #endregion
    /// <summary>
    /// Shared scratch vector; its contents are meaningful only during the call that fills it.
    /// </summary>
    private Vector3 CheckBoxSizeTemp = new Vector3(0f, 0f, 0f);
    protected CryptVector GreatCheckBoxSize = new CryptVector();
    protected CryptVector PerfectCheckBoxSize = new CryptVector();

    private float lerpFactor = 5.0f;//变形值

    private float irKeyBoardSteerValue;

    private float lastMileageScoreUpdateTime = 0f;

    #region onCollidetest
    public OnCollide onCollide;
    private float BeforeCollisionSpeed = 0;
    #endregion

    #region FakeVehicle

    protected GameObject FakeVehicle;
    #endregion

    private PerfectDodgeChecker mDodgeChecker; // Yuri特有性能，高速情况下增加几率对触碰到的NPC型道具成功避开
    public PerfectDodgeChecker DodgeChecker
    {
        get { return mDodgeChecker; }
    }

    private WeaponSystem mWeaponSystem;        // Dirk特有性能，触碰NPC型道具直接破坏道具


    private float mCameraShakeTime;

    /// <summary>
    /// Any positive count makes HasGas true and hides the energy shield in ShowEnergyDestroyEffect.
    /// </summary>
    private int sGasConsumeRefCount;
    private float sStoredGasConsumeSpeed;
    private bool isInOilComsumeReduce;
    private float beforeReduceGasSpeed;

    #region Enter Leave Award Level Effect

    GameObject enterLeaveEffect = null;
    GameObject _enterEffect = null;
    GameObject _leaveEffect = null;
    Vector3 leaveEffectPos;
    float leaveTime;

    #endregion

    long BeforeEnterAwardLevelScore = 0;
    float lastAwardMileage = 0;
    float lastLeaveTime = 0;

    #region Function For other object and VehicleSkill

    private GameObject cachedGenericEventHandler = null;

    #endregion
    #endregion

    /// <summary>
    /// The player car is never an NPC.
    /// </summary>
    public override bool IsNPC()
    {
        return false;
    }

    /// <summary>
    /// Called for one NPC at a time, updating the shared wind-acceleration state for that NPC.
    /// Passing bTestStopWinAccel forces the stop branch.
    /// </summary>
    public void UpdateWinAccelStatus(ssNPCVehicle npc, int npcIndex, bool bTestStopWinAccel = false)
    {
        // While a collision-stay time remains, ordinary calls change nothing. Stop requests still
        // go through.
        if (!bTestStopWinAccel && RestCollisionStayTime > 0f)
        {
            return;
        }

        Vector3 playerPos = Position;
        Vector3 npcPos = npc.Position;
        int playerChannel = Channel;
        int npcChannel = npc.Channel;
        // A positive distanceZ means the NPC is ahead of the player.
        float distanceZ = npcPos.z - playerPos.z;
        float distanceY = npcPos.y - playerPos.y;

        // When stopping, with no gas, or when the world ends by station condition, state is
        // cleared only if this NPC is in the player's lane and acceleration is active. The method
        // then returns without any chance of activation.
        if (bTestStopWinAccel || !HasGas || ssGameWorld.Instance.EndByStationCondition)
        {
            if (playerChannel == npcChannel && mBWindAccelStatus)
            {
                mBWindAccelStatus = false;
                mWindAccelNPCIndex = -1;
                BufferMgr.DeActiveBuffer(EBufferType.EBT_WINDACCEL);
            }
            return;
        }

        // Activates for an NPC in the same lane, strictly between 0 and
        // PlayerWindAccelerationDistance ahead, and less than 1 unit apart vertically. With 130,
        // an NPC 50 ahead and 0.5 higher qualifies, but one 130 ahead does not.
        if (playerChannel == npcChannel && distanceZ < PlayerWindAccelerationDistance && distanceZ > 0f && Mathf.Abs(distanceY) < 1f)
        {
            // When an irItemRaceManager instance exists, activation is skipped and the current
            // state is left as it is.
            if (!irItemRaceManager.Instance)
            {
                mBWindAccelStatus = true;
                mWindAccelNPCIndex = npcIndex;
                // Issued on every qualifying call, not only on the change from inactive to active.
                BufferMgr.ActiveBuffer(EBufferType.EBT_WINDACCEL, this, npc.selfTransform.position, true, false, -1f, false, 0f, EBufferTriggerType.Normal);
            }
        }
        else if (mBWindAccelStatus)
        {
            mBWindAccelStatus = false;
            mWindAccelNPCIndex = -1;
            BufferMgr.DeActiveBuffer(EBufferType.EBT_WINDACCEL);
        }
    }

    /// <summary>
    /// Adds nothing of its own and passes straight to the base reset.
    /// </summary>
    public override void Reset(Transform resetTransform)
    {
        base.Reset(resetTransform);
    }

}
