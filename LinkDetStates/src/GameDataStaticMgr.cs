using System.Collections.Generic;
using UnityEngine;
using Protocol;
/// <summary>
/// 游戏结算静态数据管理器
/// </summary>
public class GameDataStaticMgr : CommonMethodInterface
{
    /// <summary>
    /// Starting value for every "minimum" tracker in this class (iSpeedDebuffMin, iRaceFCMin, the
    /// boss and player attack minimums, RockModeMinDistance, the power event minimums). Because it
    /// is large, the first real sample always compares smaller and replaces it through Mathf.Min or
    /// a less-than test.
    /// </summary>
    public const int MinValue = 10000000;

    //每关统计
    public List<CheckPointStatData> m_CheckPointStatData = new List<CheckPointStatData>();
    public CheckPointStatData CurCheckPointData;

    /// <summary>
    /// Incremented by IncDriftTimes; as a byte it wraps back to 0 after 255.
    /// </summary>
    public byte bDriftCount;

    // 关卡开始前倒计时结束的时间(转换成关卡开始时间).
    private uint _RealCoundDownEndTime;
    // 关卡开始后倒计时结束的时间(转换成关卡结束时间).
    private uint _CoundDownEndTime;
    /// <summary>
    /// Sum of the positive hits that FillCollisionCarDamage records. ClearCurBossData zeroes it,
    /// and UpdateGameData copies it into the checkpoint's collision statistics.
    /// </summary>
    public uint TotalCollisionCarDamage;

    //速度断面采样
    public List<byte> astSpeedSamples = new List<byte>();
    /// <summary>
    /// Keyed by buffer type. AddItemEffectInfo creates an entry the first time a type reports and
    /// updates it on later reports.
    /// </summary>
    public Dictionary<EBufferType, ItemEffectInfo> astItemEffectInfo = new Dictionary<EBufferType, ItemEffectInfo>();
    /// <summary>
    /// AddGasEvent appends one entry per refuel. Only ClearData empties the list.
    /// </summary>
    public List<GameAddGasEvent> astGameAddGasEvent = new List<GameAddGasEvent>();
    /// <summary>
    /// Per-run gain counters; AddGain adds to the field that matches the gain type.
    /// </summary>
    public BufferGain mGainThisGame = new BufferGain();

    /// <summary>
    /// Single-flight best values written by SetFlyInformation; the maximum time is stored in
    /// milliseconds and the mileage values are whole units.
    /// </summary>
    public IntCrypto m_FlyModeMaxTimeOnce = new IntCrypto();
    public IntCrypto m_FlyModeMaxMilageOnce = new IntCrypto();
    public IntCrypto m_FlyModeMinMilageOnce = new IntCrypto();
    public IntCrypto m_FlyModeMaxGoldOnce = new IntCrypto();
    public IntCrypto m_FlyModeMaxScoreOnce = new IntCrypto();

    /// <summary>
    /// Set by Awake, and set to null by Destroy and Clear. Every static accessor that needs
    /// instance data checks this first.
    /// </summary>
    private static GameDataStaticMgr instance;
    public static GameDataStaticMgr Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Drops the static reference only. The component's lists and the static counters keep their
    /// values until ClearData runs.
    /// </summary>
    public static void Destroy()
    {
        if (instance != null)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Accumulated time kept in a FloatCrypto wrapper and reached only through its Value property.
    /// </summary>
    public float wAccHijackTruckTime
    {
        get { return _wAccHijackTruckTime.Value; }
        set { _wAccHijackTruckTime.Value = value; }
    }
    /// <summary>
    /// The getter casts the stored int to ushort, so a stored value above 65535 comes back wrapped.
    /// </summary>
    public ushort wMaxHijackTruckTime
    {
        get { return (ushort) _wMaxHijackTruckTime.Value; }
        set { _wMaxHijackTruckTime.Value = value; }
    }
    /// <summary>
    /// Read by UpdateGameData and compared with lastDefeatedFriendNum to get how many friends were
    /// passed in each checkpoint.
    /// </summary>
    public ushort wDefeatFriendNum
    {
        get { return (ushort) _wDefeatFriendNum.Value; }
        set { _wDefeatFriendNum.Value = value; }
    }
    private FloatCrypto _wAccHijackTruckTime = new FloatCrypto(0f);
    private IntCrypto _wMaxHijackTruckTime = new IntCrypto(0);
    private IntCrypto _wDefeatFriendNum = new IntCrypto(0);

    /// <summary>
    /// Runs once when the component is created, and must run before any helper that uses `instance`
    /// or CurCheckPointData.
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Time.time is scaled game time in seconds. SinceLevelStartMilliSeconds subtracts this
        // start value and multiplies by 1000.
        LevelStartMilliseconds = Time.time;
        // The start value for SinceLevelStartRealMilliSeconds, taken from the unscaled clock so it
        // keeps running when the time scale changes.
        realLevelStartMiliseconds = Time.realtimeSinceStartup;

        // Seeds keys 0 to 2000 with zero. AddPickRandomBox uses `++` on this dictionary, which
        // needs the key to exist already; any buffer type outside this range throws
        // KeyNotFoundException there.
        for (int i = 0; i < 2001; i++)
        {
            totalTriggerCounts[(EBufferType) i] = 0;
        }

        StartGameData data = ssPlayerInfo.Instance.StartGameDataParam;

        //过关模式和狂暴赛车不用管
        if (data != null && ssPlayerInfo.m_RaceMode != GameMode.GM_RELAY)
        {
            // Adds one empty, constructed record for each skipped stage and counts it as passed.
            // For example, dwSkipStageNum = 3 gives three placeholders, PassedCheckPointNum = 3,
            // and the first live checkpoint lands at index 3.
            for (int i = 0; i < data.stSkipStageInfo.dwSkipStageNum; ++i)
            {
                CurCheckPointData = new CheckPointStatData();
                CurCheckPointData.construct();
                m_CheckPointStatData.Add(CurCheckPointData);
                PassedCheckPointNum++;
            }

            // Cleared so that no placeholder stays current; OnLevelUp below sets the live record.
            CurCheckPointData = null;
        }
        // Passes false because there is no earlier live checkpoint to close, so UpdateGameData is
        // skipped and only a fresh record is opened and appended.
        OnLevelUp(false);
    }

	/// <summary>
	/// Resets every static counter to its starting value: "min" trackers go back to MinValue and
	/// the others go to zero. Instance lists and boss data are cleared only when an instance
	/// exists. Dictionaries of per-buff scores keep their keys and have their values set to zero.
	/// </summary>
	public static void ClearData()
	{
		if (instance != null)
		{
			instance.astItemEffectInfo.Clear();
            instance.astGameAddGasEvent.Clear();
            instance.astSpeedSamples.Clear();
		}

		// Static table, so it is cleared whether or not an instance exists.
		ItemPickUpInfoTable.Clear();

        iRaceLeftCount = 0;
        iRaceRightCount = 0;
        fJumpUpTotalTime = 0f;

        // These snapshots are what UpdateGameData subtracts to get per-checkpoint left, right and
        // jump counts. Zeroing them together with the totals keeps the first difference of the
        // next run measured from zero.
        LastCheckPointRaceLeftCount.Value = 0;
        LastCheckPointRaceRightCount.Value = 0;
        LastCheckPointJumpCount.Value = 0;

        fTotalMaxSpeed = 0f;
        iSpeedDebuffMax = 0;
        // Minimum trackers go back to MinValue rather than 0, so the next Mathf.Min or less-than
        // test takes the first real sample.
        iSpeedDebuffMin = MinValue;
        iRaceSpeedUpMax = 0;
        iRaceSpeedUpTime = 0;

        iRaceFCMin = MinValue;

        iSecSR_MinRange = MinValue;
        iSecSR_MinTime = MinValue;
        iSecSR_MaxRange = 0;
        iSecSR_Score = 0;
        iSecSR_Count1 = 0;
        iSecSR_Count2 = 0;

        iSecBOSS_MinRange = MinValue;
        iSecBOSS_MaxRange = 0;
        iSecBOSS_Count1 = 0;
        iSecBOSS_Count2 = 0;

        fTotalAwardStageTime = 0f;
        fTotalHelicopterTime = 0f;
        fTotalNormalZeroGasConsumeTime = 0f;
        fTotalSpecialZeroGasConsumeTime = 0f;

        // The lastStage* snapshots are zeroed together with the totals they are subtracted from.
        // If they kept their old values, the next checkpoint's differences would go negative
        // before the unsigned casts in UpdateGameData.
        lastStageMileage = 0f;
        lastBossDistance = 0f;
        lastStageAwardMileage = 0f;

        lastStageGenerateItemNum = 0;

        lastStageTowTruckNum = 0;
        lastStagePastRealTime = 0;
        lastStageDriftLength = 0;
        lastStageCollisionCount = 0;
        lastStageHelicopterTime = 0f;
        lastStageAwardTime = 0f;
        totalJumpCount = 0;

        lastDefeatedFriendNum = 0;
        lastDriftTime = 0f;

        MaxSingleRockTime = 0f;
        RockModeMinDistance = MinValue;
        FlyModePickGoldNum = 0; 
        FlyModePickRubyNum = 0;
        m_FlyModePickGoldOnce = 0;                                       
        RockModeMaxDodgeCountOnce = 0;
        RockModeMaxHitCountOnce = 0;
		DestroyedCarNum = 0;
		DestroyedCarNumInTruck = 0;
		DestroyedCarNumInTruckMaxOnce = 0;
        DestroyedCarNumInCurTruck = 0;
        CollectedDiamondNum = 0;
        CollisionCount = 0;
        JumpCount = 0;
        No2DestroyRecord = 0;
        TotalChaCount = 0;
        PassedCheckPointNum = 0;
        Score = 0;
        GemBoxCount = 0;
        VehicleFragCount = 0;
        HijackTrunkTriggerBoostCount = 0;
        PickupGoldDoubleCount = 0;
        ComboTriggerGhostCount = 0;
        ComboCoinCount = 0;
        TotalCoinCount = 0;
        GenerateBigGoldTimes = 0;
        TotalDriftLength = 0f;

        MaxComboChaCount = 0;
        MaxComboChaCountTime = 0;
        ShootCarNum = 0;
        DestroyedHelicopterNum = 0;
        PassedCheckPointScore = 0;
        TotalChaScore = 0;
        MaxComboPassCount = 0;

        GenerateTowTruckNum = 0;
        GenerateItemNum = 0;
        DestroyedHelicopterScore = 0;

        AwardMileage = 0f;
		TotalMileage = 0f;
        RealComboCount = 0;
		MaxComboDistance = 0f;
        TotalAddPower = 0f;
        TotalConsumeEnergy = 0f;
        TotalLargerTransBufferTime = 0f;
        TotalFreeOilBufferTime = 0f;
        RCarDeadBoostNum = 0;
        RCarDeadBoostTime = 0;

		// ClearCurBossData acts only on instance fields, while MeetBossList is static and is
		// cleared on the next line regardless.
		ClearCurBossData();
		MeetBossList.Clear();

		iBossChestNum = 0;
		iLastUseNuclearTime = 0;
		iBossAttackCount = 0;
		iBossAttackValueMin = MinValue;
		iBossAttackValueMax = 0;
		iPlayerAttackCount = 0;
		iPlayerAttackValueMin = MinValue;
		iPlayerAttackValueMax = 0;
		fPlayerHpLossMin = 0f;
		fPlayerHpLossMax = 0f;
		iPlayerAttackDeltaMin = MinValue;
		iPlayerAttackDeltaMax = 0;
        dfEnemyBoss.bossAttackLastTime = 0;

        NpcBattleDestroyCarNum = 0;
        NpcBattleHitedByCarNum = 0;
        PlayerHitedNum = 0;
        HitedByMissileNum = 0;
        HitedByLaserTime = 0f;
        HitedByMobBullet = 0;
        HitedByBossBullet = 0;
        IntactTime = 0f;
        KillOilCanNum = 0;
        KillArmedLocomotiveNum = 0;
        HitedByOilCanNum = 0;
        HitedByArmedLocomotiveNum = 0;

        // These public wrappers are reset through Value rather than replaced with new objects, so
        // any other code holding the same references sees the reset.
        ghostRiderTime.Value = 0;
        RedRubyNum.Value = 0;
        TotalRedRubyNum.Value = 0;
        RoadBlockNum.Value = 0;
        LoseRedRubyNumInStation.Value = 0;
        LoseNo2NumInStation.Value = 0;
        TotalPickUpNo2Num.Value = 0;
        TotalGenerateNo2Num.Value = 0;
        No2LostInfo.Clear();
        LowGasAddScoreBufferAddScore.Value = 0;
        GhostFirstTime.Value = 0;
        FrontCollisionCount.Value = 0;
        LastCheckPointFrontCollisionCount.Value = 0;
        FrontCollisionIntervalMax.Value = 0;
        LastFrontCollisionTime.Value = 0;
        FrontCollisionTimeInfo.Clear();
        // Both calls keep the buff keys and set each stored score to zero.
        ResetExtraComboScoreWhenUsingBuff();
        ResetOriginComboScoreWhenUsingBuff();
        TotalGoldNumNeedRCarAddition = 0;
        TotalScoreRCarAddition = 0;

        RCarAngryShieldCount = 0;
        RCarAngryShieldAccumTime = 0f;
        RCarAngryShieldMaxTime = 0f;
        RCarAngryShieldMaxComboCount = 0;
        RCarAngryShieldTotalComboCount = 0;
        
        // Running streak that AddAngryShieldComboInfo compares with the recorded maximum;
        // resetting it starts a new streak.
        _CalculateAngryShieldComboCount.Value = 0;
        ClearComboScoreCritInfo();

        // Each helper resets one mode-specific group of statistics. ClearTransformEnergyData
        // replaces its objects with new ones, while the others set Value on the existing ones.
        ClearBigBoostSpecialInfo();

        ClearCrazyPassInfo();

        ClearAccEnergyInfo();

        ClearMonsterTrunkDate();

        ClearNpcToPannyInfo();

        ClearTransformEnergyData();

        ClearTCarSwordStormInfo();
        ClearTCarComboScoreInfo();
        ClearTCarAntiGraBeamInfo();
        ClearTCarSkillBoomerangInfo();
        ClearTCarWingFlyInfo();
        ClearTCarIceRainInfo();
        ClearTCarCloneBeastInfo();
    }

    //统计数据的容器
    public static uint VehicleID = 0;
    public static byte bSceneID = 0;

    /// <summary>
    /// Returns 0 while no instance exists, and ignores writes made before Awake or after Clear,
    /// because the value lives on the instance.
    /// </summary>
    public static uint RealCountDownEndTime
    {
        get {
            return instance == null ? 0 : instance._RealCoundDownEndTime;
        }
        set {
            if (instance != null)
                instance._RealCoundDownEndTime = value;
        }
    }
    /// <summary>
    /// Subtracted from SinceLevelStartMilliSeconds by TotalGameTime, so it must be written on the
    /// same millisecond-since-level-start scale.
    /// </summary>
    public static uint CountDownEndTime
    {
        get
        {
            return instance == null ? 0 : instance._CoundDownEndTime;
        }
        set
        {
            if (instance != null)
                instance._CoundDownEndTime = value;
        }
    }
   
    /// <summary>
    /// Order matters here. The checkpoint list is emptied while the instance is still reachable,
    /// then `instance` is set to null, so the ClearData call that follows resets only the static
    /// values and skips all of its instance branches.
    /// </summary>
    public static void Clear()
    {
        if (instance != null)
        {
            instance.m_CheckPointStatData.Clear();
            instance.CurCheckPointData = null;
        }

        VehicleID = 0;
        bSceneID = 0;
        instance = null;

        ClearData();
	}

    /// <summary>
    /// Scaled game time since Awake, in milliseconds, truncated to uint; 0 without an instance. For
    /// example, a start at 12.0 s and Time.time = 15.25 s gives 3250. Because Time.time follows the
    /// time scale, time with the scale at zero is not counted.
    /// </summary>
    public static uint SinceLevelStartMilliSeconds
    {
        get
        {
            return instance == null ? 0 : (uint)((Time.time - instance.LevelStartMilliseconds) * 1000);
        }
    }

    /// <summary>
    /// Playing time after the countdown: for example now = 8000 and countdown end = 3000 gives
    /// 5000. Before the countdown ends (now = 2000) it returns 0 instead of letting the unsigned
    /// subtraction wrap.
    /// </summary>
    public static uint TotalGameTime
    {
        get
        {
            uint now = SinceLevelStartMilliSeconds;
            uint countDownEnd = CountDownEndTime;
            return now > countDownEnd ? now - countDownEnd : 0;
        }
    }

    /// <summary>
    /// Unscaled counterpart of SinceLevelStartMilliSeconds. UpdateGameData uses it for each
    /// checkpoint's dwPastRealTime.
    /// </summary>
    public static uint SinceLevelStartRealMilliSeconds
    {
        get
        {
            return instance == null ? 0 : (uint)((Time.realtimeSinceStartup - instance.realLevelStartMiliseconds) * 1000);
        }
    }

    //## 公共成员变量
    public static int iRaceLeftCount { get { return _iRaceLeftCount.Value; } set { _iRaceLeftCount.Value = value; } }
    /// <summary>
    /// Running left and right totals for the run; UpdateGameData reports only the part added since
    /// the last checkpoint.
    /// </summary>
    public static int iRaceRightCount { get { return _iRaceRightCount.Value; } set { _iRaceRightCount.Value = value; } }
    private static IntCrypto _iRaceLeftCount = new IntCrypto(0);
	private static IntCrypto _iRaceRightCount = new IntCrypto(0);
	/// <summary>
	/// Values of the left, right and jump totals at the last checkpoint close. UpdateGameData
	/// subtracts them and then moves them forward.
	/// </summary>
	private static IntCrypto LastCheckPointRaceLeftCount = new IntCrypto(0);
	private static IntCrypto LastCheckPointRaceRightCount = new IntCrypto(0);
    private static IntCrypto LastCheckPointJumpCount = new IntCrypto(0);


    /// <summary>
    /// Update adds Time.deltaTime * 1000 to this each frame the player is jumping outside award
    /// levels, so it holds milliseconds.
    /// </summary>
    public static float fJumpUpTotalTime {
		get{
			return _fJumpUpTotalTime.Value;
		}
		set {
			_fJumpUpTotalTime.Value = value;
		}
	}
    private static FloatCrypto _fJumpUpTotalTime = new FloatCrypto(0f);

	/// <summary>
	/// Highest player.Velocity.z seen in Update, in raw velocity units and not converted to km/h as
	/// the per-checkpoint record is.
	/// </summary>
	public static float fTotalMaxSpeed {
		get {
			return _fTotalMaxSpeed.Value;
		}
		set {
			_fTotalMaxSpeed.Value = value;
		}
	}
    private static FloatCrypto _fTotalMaxSpeed = new FloatCrypto(0f);
	public static int iSpeedDebuffMax {
		get {
			return _iSpeedDebuffMax.Value;
		}
		set {
			_iSpeedDebuffMax.Value = value;
		}
	}
    private static IntCrypto _iSpeedDebuffMax = new IntCrypto(0);
    /// <summary>
    /// Starts at MinValue so the first debuff value that is compared against it replaces it.
    /// </summary>
    public static int iSpeedDebuffMin {
		get {
			return _iSpeedDebuffMin.Value;
		}
		set {
			_iSpeedDebuffMin.Value = value;
		}
	}
    private static IntCrypto _iSpeedDebuffMin = new IntCrypto(MinValue);
    public static int iRaceSpeedUpMax {
		get {
			return _iRaceSpeedUpMax.Value;
		}
		set {
			_iRaceSpeedUpMax.Value = value;
		}
	}
     private static IntCrypto _iRaceSpeedUpMax = new IntCrypto(0); 
    public static int iRaceSpeedUpTime {
		get {
			return _iRaceSpeedUpTime.Value;
		}
		set {
			_iRaceSpeedUpTime.Value = value;
		}
	}
    private static IntCrypto _iRaceSpeedUpTime = new IntCrypto(0);
    /// <summary>
    /// Lowest fuel consumption rate, times 1000, that Update sees outside the countdown, outside
    /// possession, outside award levels and when BossMgr does not exclude the mileage.
    /// </summary>
    public static int iRaceFCMin {
		get {
			return _iRaceFCMin.Value;
		}
		set {
			_iRaceFCMin.Value = value;
		}
	}
    private static IntCrypto _iRaceFCMin = new IntCrypto(MinValue);

    /// <summary>
    /// Range trackers for this group; the minimum starts at MinValue and the maximum at 0, and
    /// ClearData restores the same pair.
    /// </summary>
    public static int iSecSR_MinRange {
		get {
			return _iSecSR_MinRange.Value;
		}
		set {
			_iSecSR_MinRange.Value = value;
		}
	}
    public static int iSecSR_MaxRange {
		get {
			return _iSecSR_MaxRange.Value;
		}
		set {
			_iSecSR_MaxRange.Value = value;
		}
	}
    public static long iSecSR_Score {
		get {
			return _iSecSR_Score.Value;
		}
		set {
			_iSecSR_Score.Value = value;
		}
	}
    public static int iSecSR_Count1 {
		get {
			return _iSecSR_Count1.Value;
		}
		set {
			_iSecSR_Count1.Value = value;
		}
	}
	public static int iSecSR_Count2 {
		get {
			return _iSecSR_Count2.Value;
		}
		set {
			_iSecSR_Count2.Value = value;
		}
	}
    private static IntCrypto _iSecSR_MinRange = new IntCrypto(MinValue);
	/// <summary>
	/// Kept as a plain int field, unlike its wrapped neighbours; ClearData also resets it to
	/// MinValue.
	/// </summary>
	public static int iSecSR_MinTime = MinValue;
	private static IntCrypto _iSecSR_MaxRange = new IntCrypto(0);
	private static LongCrypto _iSecSR_Score = new LongCrypto(0);
	private static IntCrypto _iSecSR_Count1 = new IntCrypto(0);
	private static IntCrypto _iSecSR_Count2 = new IntCrypto(0);

	
    /// <summary>
    /// Plain int field; ClearData resets it to MinValue like the wrapped minimums.
    /// </summary>
    public static int iSecBOSS_MinRange = MinValue;
    public static int iSecBOSS_MaxRange {
		get {
			return _iSecBOSS_MaxRange.Value;
		}
		set {
			_iSecBOSS_MaxRange.Value = value;
		}
	}
	private static IntCrypto _iSecBOSS_MaxRange = new IntCrypto(0);
	public static int iSecBOSS_Count1 {
		get {
			return _iSecBOSS_Count1.Value;
		}
		set {
			_iSecBOSS_Count1.Value = value;
		}
	}
	private static IntCrypto _iSecBOSS_Count1 = new IntCrypto(0);
	public static int iSecBOSS_Count2 {
		get {
			return _iSecBOSS_Count2.Value;
		}
		set {
			_iSecBOSS_Count2.Value = value;
		}
	}
	private static IntCrypto _iSecBOSS_Count2 = new IntCrypto(0);

    
    /// <summary>
    /// Run-wide time totals. UpdateGameData reads fTotalHelicopterTime and fTotalAwardStageTime and
    /// copies them into the lastStage* snapshots.
    /// </summary>
    public static float fTotalAwardStageTime {
		get {
			return _fTotalAwardStageTime.Value;
		}
		set {
			_fTotalAwardStageTime.Value = value;
		}
	}
	private static FloatCrypto _fTotalAwardStageTime = new FloatCrypto(0f);
    
    public static float fTotalHelicopterTime {
		get {
			return _fTotalHelicopterTime.Value;
		}
		set {
			_fTotalHelicopterTime.Value = value;
		}
	}
	private static FloatCrypto _fTotalHelicopterTime = new FloatCrypto(0f);
    
    public static float fTotalNormalZeroGasConsumeTime {
		get {
			return _fTotalNormalZeroGasConsumeTime.Value;
		}
		set {
			_fTotalNormalZeroGasConsumeTime.Value = value;
		}
	}
	private static FloatCrypto _fTotalNormalZeroGasConsumeTime = new FloatCrypto(0f);
    
    public static float fTotalSpecialZeroGasConsumeTime {
		get {
			return _fTotalSpecialZeroGasConsumeTime.Value;
		}
		set {
			_fTotalSpecialZeroGasConsumeTime.Value = value;
		}
	}
	private static FloatCrypto _fTotalSpecialZeroGasConsumeTime = new FloatCrypto(0f);
    
    /// <summary>
    /// Snapshot of TotalMileage at the last checkpoint close. For example, TotalMileage = 5200 with
    /// this at 3000 gives dwMileage = 2200, and then this becomes 5200.
    /// </summary>
    public static float lastStageMileage {
		get {
			return _lastStageMileage.Value;
		}
		set {
			_lastStageMileage.Value = value;
		}
	}
	private static FloatCrypto _lastStageMileage = new FloatCrypto(0f);
    
    /// <summary>
    /// Used in place of lastStageMileage while in DF boss mode. It is stored after casting the
    /// distance to uint, so it holds whole units.
    /// </summary>
    public static float lastBossDistance {
		get {
			return _lastBossDistance.Value;
		}
		set {
			_lastBossDistance.Value = value;
		}
	}
	private static FloatCrypto _lastBossDistance = new FloatCrypto(0f);
    
    /// <summary>
    /// UpdateGameData stores AwardMileage here after casting it to ushort, so the fraction is
    /// dropped and values wrap above 65535.
    /// </summary>
    public static float lastStageAwardMileage {
		get {
			return _lastStageAwardMileage.Value;
		}
		set {
			_lastStageAwardMileage.Value = value;
		}
	}
	private static FloatCrypto _lastStageAwardMileage = new FloatCrypto(0f);
    
    public static int lastStageGenerateItemNum {
		get {
			return _lastStageGenerateItemNum.Value;
		}
		set {
			_lastStageGenerateItemNum.Value = value;
		}
	}
	private static IntCrypto _lastStageGenerateItemNum = new IntCrypto(0);

	
    /// <summary>
    /// Exposed as uint but stored in an int wrapper. In the default unchecked context the two casts
    /// give back the same bits, so large values come back unchanged.
    /// </summary>
    public static uint lastStageTowTruckNum {
		get {
			return (uint) _lastStageTowTruckNum.Value;
		}
		set {
			_lastStageTowTruckNum.Value = (int) value;
		}
	}
	private static IntCrypto _lastStageTowTruckNum = new IntCrypto(0);
    /// <summary>
    /// Real milliseconds since level start at the last checkpoint close; subtracted from the
    /// current real time to get dwPastRealTime.
    /// </summary>
    public static uint lastStagePastRealTime {
		get {
			return (uint) _lastStagePastRealTime.Value;
		}
		set {
			_lastStagePastRealTime.Value = (int) value;
		}
	}
	private static IntCrypto _lastStagePastRealTime = new IntCrypto(0);
    /// <summary>
    /// Holds TotalDriftLength truncated to uint at the last close, so the drift reported per
    /// checkpoint is a whole-number difference.
    /// </summary>
    public static uint lastStageDriftLength {
		get {
			return (uint) _lastStageDriftLength.Value;
		}
		set {
			_lastStageDriftLength.Value = (int) value;
		}
	}
	private static IntCrypto _lastStageDriftLength = new IntCrypto(0);
    public static int lastStageCollisionCount {
		get {
			return _lastStageCollisionCount.Value;
		}
		set {
			_lastStageCollisionCount.Value = value;
		}
	}
	private static IntCrypto _lastStageCollisionCount = new IntCrypto(0);
    public static float lastStageHelicopterTime {
		get {
			return _lastStageHelicopterTime.Value;
		}
		set {
			_lastStageHelicopterTime.Value = value;
		}
	}
	private static FloatCrypto _lastStageHelicopterTime = new FloatCrypto(0f);
    public static float lastStageAwardTime {
		get {
			return _lastStageAwardTime.Value;
		}
		set {
			_lastStageAwardTime.Value = value;
		}
	}
	private static FloatCrypto _lastStageAwardTime = new FloatCrypto(0f);
    /// <summary>
    /// Run jump total; UpdateGameData reports it per checkpoint through LastCheckPointJumpCount.
    /// </summary>
    public static int totalJumpCount {
		get {
			return _totalJumpCount.Value;
		}
		set {
			_totalJumpCount.Value = value;
		}
	}
	private static IntCrypto _totalJumpCount = new IntCrypto(0);
    public static int lastDefeatedFriendNum {
		get {
			return _lastDefeatedFriendNum.Value;
		}
		set {
			_lastDefeatedFriendNum.Value = value;
		}
	}
	private static IntCrypto _lastDefeatedFriendNum = new IntCrypto(0);
    /// <summary>
    /// Compared with Time.time in Update: the per-checkpoint top speed is recorded only when more
    /// than 2 seconds have passed since this value, so it must be set in Time.time seconds.
    /// </summary>
    public static float lastDriftTime {
		get {
			return _lastDriftTime.Value;
		}
		set {
			_lastDriftTime.Value = value;
		}
	}
	private static FloatCrypto _lastDriftTime = new FloatCrypto(0f);

	/// <summary>
	/// GenerateTowTruckNum as it stood at the last UpdateGameData, which sets it at the end of
	/// every call; bGenerateTruckNum is the difference from it.
	/// </summary>
	protected int GenerateTruckCountThisLevel {
		get {
			return _GenerateTruckCountThisLevel.Value;
		}
		set {
			_GenerateTruckCountThisLevel.Value = value;
		}
	}
	private IntCrypto _GenerateTruckCountThisLevel = new IntCrypto(0);

	//## 私有成员变量
	private FloatCrypto _LevelStartMilliseconds = new FloatCrypto(0f);
	private FloatCrypto _realLevelStartMiliseconds = new FloatCrypto(0f);

	private float LevelStartMilliseconds {
		get { return _LevelStartMilliseconds.Value; }
		set { _LevelStartMilliseconds.Value = value; }
	}
	private float realLevelStartMiliseconds {
		get { return _realLevelStartMiliseconds.Value; }
		set { _realLevelStartMiliseconds.Value = value; }
	}

	/// <summary>
	/// Together with LastPauseTime, lets Pause add one pause span to the checkpoint when play
	/// resumes.
	/// </summary>
	private BoolCrypto _Paused = new BoolCrypto(false);
	private bool Paused {
		get {
			return _Paused.Value;
		}
		set {
			_Paused.Value = value;
		}
	}

	private FloatCrypto _LastPauseTime = new FloatCrypto(0f);
	private float LastPauseTime {
		get {
			return _LastPauseTime.Value;
		}
		set {
			_LastPauseTime.Value = value;
		}
	}

	/// <summary>
	/// Gold picked while flying (but not during a target jump), added by PickGold.
	/// SetFlyInformation copies it into the checkpoint as a ushort.
	/// </summary>
	public static int FlyModePickGoldNum {
		get {
			return m_FlyModePickGoldNum.Value;
		}
		set {
			m_FlyModePickGoldNum.Value = value;
		}
	}
    private static IntCrypto m_FlyModePickGoldNum = new IntCrypto(0);
	public static int FlyModePickRubyNum {
		get {
			return m_FlyModePickRubyNum.Value;
		}
		set {
			m_FlyModePickRubyNum.Value = value;
		}
	}
    private static IntCrypto m_FlyModePickRubyNum = new IntCrypto(0);
	public static float MaxSingleRockTime {
		get {
			return _MaxSingleRockTime.Value;
		}
		set {
			_MaxSingleRockTime.Value = value;
		}
	}
	private static FloatCrypto _MaxSingleRockTime = new FloatCrypto(0f);
	/// <summary>
	/// Starts at MinValue so the first distance that is compared against it replaces it.
	/// </summary>
	public static int RockModeMinDistance 
    {
		get {
			return _RockModeMinDistance.Value;
		}
		set {
			_RockModeMinDistance.Value = value;
		}
	}
    private static IntCrypto _RockModeMinDistance = new IntCrypto(MinValue);
	public static int RockModeMaxDodgeCountOnce {
		get {
			return _RockModeMaxDodgeCountOnce.Value;
		}
		set {
			_RockModeMaxDodgeCountOnce.Value = value;
		}
	}
	private static IntCrypto _RockModeMaxDodgeCountOnce = new IntCrypto(0);

	public static int RockModeMaxHitCountOnce {
		get {
			return _RockModeMaxHitCountOnce.Value;
		}
		set {
			_RockModeMaxHitCountOnce.Value = value;
		}
	}
	private static IntCrypto _RockModeMaxHitCountOnce = new IntCrypto(0);

	// 里程碑之间钻石个数
	public static int CollectedDiamondNum {
		get {
			return _CollectedDiamondNum.Value;
		}
		set {
			_CollectedDiamondNum.Value = value;
		}
	}
	/// <summary>
	/// Built with the parameterless constructor; ClearData sets it to 0.
	/// </summary>
	private static IntCrypto _CollectedDiamondNum = new IntCrypto();

	//过关模式历史记录
	public static int No2DestroyRecord {
		get {
			return _No2DestroyRecord.Value;
		}
		set {
			_No2DestroyRecord.Value = value;
		}
	}
	private static IntCrypto _No2DestroyRecord = new IntCrypto(0);

	// 成功干倒了多少辆车
	public static int DestroyedCarNum {
		get {
			return _DestroyedCarNum.Value;
		}
		set {
			_DestroyedCarNum.Value = value;
		}
	}
	private static IntCrypto _DestroyedCarNum = new IntCrypto(0);

	// 拖车释放前总的成功干倒了多少辆车
	public static int DestroyedCarNumInTruck {
		get {
			return _DestroyedCarNumInTruck.Value;
		}
		set {
			_DestroyedCarNumInTruck.Value = value;
		}
	}
	private static IntCrypto _DestroyedCarNumInTruck = new IntCrypto(0);

	// 单次掉落干翻最大车数量记录
	public static int DestroyedCarNumInTruckMaxOnce {
		get {
			return _DestroyedCarNumInTruckMaxOnce.Value;
		}
		set {
			_DestroyedCarNumInTruckMaxOnce.Value = value;
		}
	}
	private static IntCrypto _DestroyedCarNumInTruckMaxOnce = new IntCrypto(0);

	public static int DestroyedCarNumInCurTruck {
		get {
			return _DestroyedCarNumInCurTruck.Value;
		}
		set {
			_DestroyedCarNumInCurTruck.Value = value;
		}
	}
	private static IntCrypto _DestroyedCarNumInCurTruck = new IntCrypto(0);

	//#统计一次拖车掉落干翻车总数
	public static void AddDestroyedCarNumInTruck() 
    {
		DestroyedCarNumInTruck++;
		DestroyedCarNumInCurTruck++;
		if (DestroyedCarNumInCurTruck > DestroyedCarNumInTruckMaxOnce) DestroyedCarNumInTruckMaxOnce = DestroyedCarNumInCurTruck;
	}

	public static int CollisionCount {
		get {
			return _CollisionCount.Value;
		}
		set {
			_CollisionCount.Value = value;
		}
	}
	private static IntCrypto _CollisionCount = new IntCrypto(0);

	public static int JumpCount {
		get {
			return _JumpCount.Value;
		}
		set {
			_JumpCount.Value = value;
		}
	}
	private static IntCrypto _JumpCount = new IntCrypto(0);

	public static int TotalChaCount {
		get {
			return _TotalChaCount.Value;
		}
		set {
			_TotalChaCount.Value = value;
		}
	}
	private static IntCrypto _TotalChaCount = new IntCrypto(0);

	/// <summary>
	/// Placeholders added by Awake for skipped stages also count here.
	/// </summary>
	public static int PassedCheckPointNum {
		get {
			return _PassedCheckPointNum.Value;
		}
		set {
			_PassedCheckPointNum.Value = value;
		}
	}
	private static IntCrypto _PassedCheckPointNum = new IntCrypto();

	/// <summary>
	/// Long total that AddScore and AddLowGasAddScoreBufferScore add to.
	/// </summary>
	public static long Score {
		get {
			return _Score.Value;
		}
		set {
			_Score.Value = value;
		}
	}
	private static LongCrypto _Score = new LongCrypto(0);

	public static int GemBoxCount {
		get {
			return _GemBoxCount.Value;
		}
		set {
			_GemBoxCount.Value = value;
		}
	}
	private static IntCrypto _GemBoxCount = new IntCrypto(0);

	public static int VehicleFragCount {
		get {
			return _VehicleFragCount.Value;
		}
		set {
			_VehicleFragCount.Value = value;
		}
	}
	private static IntCrypto _VehicleFragCount = new IntCrypto(0);

	public static int HijackTrunkTriggerBoostCount {
		get {
			return _HijackTrunkTriggerBoostCount.Value;
		}
		set {
			_HijackTrunkTriggerBoostCount.Value = value;
		}
	}	
    private static IntCrypto _HijackTrunkTriggerBoostCount = new IntCrypto(0);

	public static int PickupGoldDoubleCount {
		get {
			return _PickupGoldDoubleCount.Value;
		}
		set {
			_PickupGoldDoubleCount.Value = value;
		}
	}
    private static IntCrypto _PickupGoldDoubleCount = new IntCrypto(0);

	public static int ComboTriggerGhostCount {
		get {
			return _ComboTriggerGhostCount.Value;
		}
		set {
			_ComboTriggerGhostCount.Value = value;
		}
	}
	private static IntCrypto _ComboTriggerGhostCount = new IntCrypto(0);

	public static int ComboCoinCount {
		get {
			return _ComboCoinCount.Value;
		}
		set {
			_ComboCoinCount.Value = value;
		}
	}
	private static IntCrypto _ComboCoinCount = new IntCrypto(0);

	/// <summary>
	/// Public wrapper objects used directly by other code. The front-collision group is kept by
	/// AddFrontCollisionEvent and read per checkpoint in UpdateGameData.
	/// </summary>
	public static IntCrypto GhostFirstTime = new IntCrypto(0);
	public static IntCrypto FrontCollisionCount = new IntCrypto(0);
	public static IntCrypto LastCheckPointFrontCollisionCount = new IntCrypto(0);
	public static IntCrypto FrontCollisionIntervalMax = new IntCrypto(0);
	public static IntCrypto LastFrontCollisionTime = new IntCrypto(0);
	/// <summary>
	/// Holds the timestamps, in level milliseconds, of at most the first 20 front collisions.
	/// </summary>
	public static List<uint> FrontCollisionTimeInfo = new List<uint>();

	/// <summary>
	/// Increments the checkpoint's wJewelDoubleGoldTriggerNum. The static PickupGoldDoubleCount
	/// that FillGemData reports is not changed here.
	/// </summary>
	public static void IncPickupGoldDoubleCount()
	{
		if (instance != null)
			instance.CurCheckPointData.wJewelDoubleGoldTriggerNum++;
	}

	/// <summary>
	/// Writes to the current checkpoint only; ComboCoinCount is a separate static that FillGemData
	/// reads.
	/// </summary>
	public static void IncComboCoinCount()
	{
		if (instance != null)
			instance.CurCheckPointData.wJewelComboAddGoldNum++;
	}

	/// <summary>
	/// Sum of gold values picked up; PickGold adds the full value of each pickup.
	/// </summary>
	public static int TotalCoinCount {
		get {
			return _TotalCoinCount.Value;
		}
		set {
			_TotalCoinCount.Value = value;
		}
	}
	private static IntCrypto _TotalCoinCount = new IntCrypto(0);

	public static int GenerateBigGoldTimes {
		get {
			return _GenerateBigGoldTimes.Value;
		}
		set {
			_GenerateBigGoldTimes.Value = value;
		}
	}
	private static IntCrypto _GenerateBigGoldTimes = new IntCrypto(0);

	/// <summary>
	/// Float total; each checkpoint's wDriftMilage is the difference from lastStageDriftLength,
	/// cast to ushort.
	/// </summary>
	public static float TotalDriftLength {
		get {
			return _TotalDriftLenth.Value;
		}
		set {
			_TotalDriftLenth.Value = value;
		}
	}
	private static FloatCrypto _TotalDriftLenth = new FloatCrypto(0f);
	
	public static int ShootCarNum {
		get {
			return _ShootCarNum.Value;
		}
		set {
			_ShootCarNum.Value = value;
		}
	}
	private static IntCrypto _ShootCarNum = new IntCrypto();

	public static int DestroyedHelicopterNum 
    {
		get {
			return _DestroyedHelicopterNum.Value;
		}
		set {
			_DestroyedHelicopterNum.Value = value;
		}
	}
	private static IntCrypto _DestroyedHelicopterNum = new IntCrypto();
	/// <summary>
	/// The setter is protected, so outside this class it changes only through AddCha.
	/// </summary>
	public static int MaxComboChaCount {
		get {
			return _MaxComboChaCount.Value;
		}
		protected set {
			_MaxComboChaCount.Value = value;
		}
	}
	private static IntCrypto _MaxComboChaCount = new IntCrypto(0);

	public static int MaxComboChaCountTime {
		get {
			return _MaxComboChaCountTime.Value;
		}
		protected set {
			_MaxComboChaCountTime.Value = value;
		}
	}
	private static IntCrypto _MaxComboChaCountTime = new IntCrypto(0);

	public static int PassedCheckPointScore {
		get {
			return _PassedCheckPointScore.Value;
		}
		set {
			_PassedCheckPointScore.Value = value;
		}
	}
	private static IntCrypto _PassedCheckPointScore = new IntCrypto();

	public static long TotalChaScore {
		get {
			return _TotalChaScore.Value;
		}
		set {
			_TotalChaScore.Value = value;
		}
	}
	private static LongCrypto _TotalChaScore = new LongCrypto(0);

	public static int MaxComboPassCount {
		get {
			return _MaxComboPassCount.Value;
		}
		set {
			_MaxComboPassCount.Value = value;
		}
	}
	private static IntCrypto _MaxComboPassCount = new IntCrypto(0);

	public static int GenerateTowTruckNum {
		get {
			return _GenerateTowTruckNum.Value;
		}
		set {
			_GenerateTowTruckNum.Value = value;
		}
	}
	private static IntCrypto _GenerateTowTruckNum = new IntCrypto(0);

	public static int GenerateItemNum {
		get {
			return _GenerateItemNum.Value;
		}
		set {
			_GenerateItemNum.Value = value;
		}
	}
	private static IntCrypto _GenerateItemNum = new IntCrypto(0);

	public static int DestroyedHelicopterScore {
		get {
			return _DestroyedHelicopterScore.Value;
		}
		set {
			_DestroyedHelicopterScore.Value = value;
		}
	}
	private static IntCrypto _DestroyedHelicopterScore = new IntCrypto();

	public static float AwardMileage {
		get {
			return _awardMileage.Value;
		}
		set {
			_awardMileage.Value = value;
		}
	}
	private static FloatCrypto _awardMileage = new FloatCrypto(0f);

	/// <summary>
	/// Times arrive in seconds and are stored in milliseconds (for example 2.5 → 2500). The
	/// single-flight mileages are only truncated, but the checkpoint mileage is multiplied by 1000.
	/// It writes into CurCheckPointData without checking it for null.
	/// </summary>
	public static void SetFlyInformation(float flyModeTime, float flyModeMileage, float flyMaxTime, float flyMaxMilage, float flyMinMilage, int flyPickGoldOnce, int flyScoreOnce)
	{
		if (instance != null)
		{
			instance.m_FlyModeMaxTimeOnce.Value = (int) (flyMaxTime * 1000);
			instance.m_FlyModeMaxMilageOnce.Value = (int) flyMaxMilage;
			instance.m_FlyModeMinMilageOnce.Value = (int) flyMinMilage;
			instance.m_FlyModeMaxGoldOnce.Value = flyPickGoldOnce;
			instance.m_FlyModeMaxScoreOnce.Value = flyScoreOnce;

            instance.CurCheckPointData.dwFlyModeTime = (uint)(flyModeTime * 1000);
			instance.CurCheckPointData.dwFlyModeMilage = (uint) (flyModeMileage * 1000);
			instance.CurCheckPointData.wFlyModePickGoldNum = (ushort) GameDataStaticMgr.FlyModePickGoldNum;
			instance.CurCheckPointData.wFlyModePickRubyNum = (ushort) GameDataStaticMgr.FlyModePickRubyNum;
		}
	}

	// 总计里程
	public static float TotalMileage {
		get {
			return _TotalMileage.Value;
		}
		set {
			_TotalMileage.Value = value;
		}
	}
	private static FloatCrypto _TotalMileage = new FloatCrypto(0f);

	public static float MaxComboDistance {
		get {
			return _MaxComboDistance.Value;
		}
		set {
			_MaxComboDistance.Value = value;
		}
	}
	private static FloatCrypto _MaxComboDistance = new FloatCrypto(0f);

	public static int RealComboCount {
		get {
			return _RealComboCountt.Value;
		}
		set {
			_RealComboCountt.Value = value;
		}
	}
	private static IntCrypto _RealComboCountt = new IntCrypto(0);

    /// <summary>
    /// Sets the skill button fill to the remainder of the combo count within one charge cycle. For
    /// example, with AccuEnergyNumCombo = 20 and NumCombo = 47 the fill is 7/20 = 0.35; at NumCombo
    /// = 40 the fill is 0 and the skill fires. A zero combo skips everything, and
    /// AccuEnergyNumCombo must not be zero because the int remainder would throw
    /// DivideByZeroException.
    /// </summary>
    public static void CalculateAccCombo(int NumCombo)
    {
        if(NumCombo !=0 && ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasSkill(ENMVEHICLESKILL.ENM_VEHICLE_CHARGE_SKILL))
        {
            int allValue = ssPlayerVehicle.Instance.AccuEnergyNumCombo;
            float value = ((float)(NumCombo % allValue)) / allValue;  

            MenuComponent<MenuInGame>.Instance.RefreshVehicleSkillButtonFillment(value);

            if(NumCombo % allValue == 0)
            {
                NGUIDebug.Log("Perform Combo_Accumulate buffer!!");
                VehicleSkillBuffer.PerformSkill(EBufferType.EBT_COMBO_ACCUMULATE);
            }
        }
    }
    
    #region 带卡skill伴随着加分的统计
    /// <summary>
    /// Returns 0 for a buffer type that has never been added, so callers do not need to check for
    /// the key.
    /// </summary>
    public static int GetExtraComboScoreWhenUsingBuff(EBufferType _bufferType)
    {
        IntCrypto _value = null;
        if (_ExtraComboScoreWhenUsingBuffDict.TryGetValue(_bufferType, out _value))
        {
            return _value.Value;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Ignores EBT_NONE and lower, creates the wrapper on first use, and adds the value to it. For
    /// example, calls with 30 and then 45 leave 75 until the next reset.
    /// </summary>
    public static void AddExtraComboScoreWhenUsingBuff(EBufferType _bufferType, int _value)
    {
        if (_bufferType <= EBufferType.EBT_NONE)
            return;

        IntCrypto _original = null;
        if (!_ExtraComboScoreWhenUsingBuffDict.TryGetValue(_bufferType, out _original))
        {
            _original = new IntCrypto(0);
            _ExtraComboScoreWhenUsingBuffDict.Add(_bufferType, _original);
        }
        _original.Value += _value;
    }

    /// <summary>
    /// Sets every stored score to zero and keeps the keys. OnLevelUp calls it after UpdateGameData
    /// has read the totals, so each checkpoint reports only its own extra score.
    /// </summary>
    public static void ResetExtraComboScoreWhenUsingBuff()
    {
        foreach ( IntCrypto _v in _ExtraComboScoreWhenUsingBuffDict.Values)
        {
            _v.Value = 0;
        }
    }

    public static int GetOriginComboScoreWhenUsingBuff(EBufferType _bufferType)
    {
        IntCrypto _value = null;
        if (_OriginComboScoreWhenUsingBuffDict.TryGetValue(_bufferType, out _value))
        {
            return _value.Value;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Same rules as the extra-score version: types at or below EBT_NONE are skipped and unseen
    /// types start at zero.
    /// </summary>
    public static void AddOriginComboScoreWhenUsingBuff(EBufferType _bufferType, int _value)
    {
        if (_bufferType <= EBufferType.EBT_NONE)
            return;

        IntCrypto _original = null;
        if (!_OriginComboScoreWhenUsingBuffDict.TryGetValue(_bufferType, out _original))
        {
            _original = new IntCrypto(0);
            _OriginComboScoreWhenUsingBuffDict.Add(_bufferType, _original);
        }
        _original.Value += _value;
    }

    public static void ResetOriginComboScoreWhenUsingBuff()
    {
        foreach (IntCrypto _v in _OriginComboScoreWhenUsingBuffDict.Values)
        {
            _v.Value = 0;
        }
    }

    /// <summary>
    /// Keyed by buffer type and filled lazily. Resets set the values to zero but never remove keys.
    /// </summary>
    private static Dictionary<EBufferType, IntCrypto> _ExtraComboScoreWhenUsingBuffDict = new Dictionary<EBufferType, IntCrypto>();
    
    private static Dictionary<EBufferType, IntCrypto> _OriginComboScoreWhenUsingBuffDict = new Dictionary<EBufferType, IntCrypto>();
    #endregion

    public static int TotalGoldNumNeedRCarAddition
    {
        get
        {
            return _TotalGoldNumNeedRCarAddition.Value;
        }
        set
        {
            _TotalGoldNumNeedRCarAddition.Value = value;
        }
    }
    private static IntCrypto _TotalGoldNumNeedRCarAddition = new IntCrypto(0);

    /// <summary>
    /// AddScore adds to this for ST_DISTANCE_RCAR_ADD and leaves that type out of the checkpoint's
    /// per-type breakdown.
    /// </summary>
    public static int TotalScoreRCarAddition
    {
        get
        {
            return _TotalScoreRCarAddition.Value;
        }
        set
        {
            _TotalScoreRCarAddition.Value = value;
        }
    }
    private static IntCrypto _TotalScoreRCarAddition = new IntCrypto(0);

    /// <summary>
    /// NPC battle and hit counters; ClearData resets this group to zero.
    /// </summary>
    public static int NpcBattleDestroyCarNum
    {
        get
        {
            return _npcBattleDestroyCarNum.Value;
        }
        set
        {
            _npcBattleDestroyCarNum.Value = value;
        }
    }
    private static IntCrypto _npcBattleDestroyCarNum = new IntCrypto(0);
    public static int NpcBattleHitedByCarNum
    {
        get
        {
            return _npcBattleHitedByCarNum.Value;
        }
        set
        {
            _npcBattleHitedByCarNum.Value = value;
        }
    }
    private static IntCrypto _npcBattleHitedByCarNum = new IntCrypto(0);
    public static int PlayerHitedNum
    {
        get
        {
            return _playerHitedNum.Value;
        }
        set
        {
            _playerHitedNum.Value = value;
        }
    }
    private static IntCrypto _playerHitedNum = new IntCrypto(0);
    public static int HitedByMissileNum
    {
        get
        {
            return _hitedByMissileNum.Value;
        }
        set
        {
            _hitedByMissileNum.Value = value;
        }
    }
    private static IntCrypto _hitedByMissileNum = new IntCrypto(0);
    /// <summary>
    /// Time total stored as a float; ClearData resets it to 0.
    /// </summary>
    public static float HitedByLaserTime
    {
        get
        {
            return _hitedByLaserNum.Value;
        }
        set
        {
            _hitedByLaserNum.Value = value;
        }
    }
    private static FloatCrypto _hitedByLaserNum = new FloatCrypto(0f);
    public static int HitedByBossBullet
    {
        get
        {
            return _hitedByBossBulletNum.Value;
        }
        set
        {
            _hitedByBossBulletNum.Value = value;
        }
    }
    private static IntCrypto _hitedByBossBulletNum = new IntCrypto(0);
    public static int HitedByMobBullet
    {
        get
        {
            return _hitedByMobBulletNum.Value;
        }
        set
        {
            _hitedByMobBulletNum.Value = value;
        }
    }
    private static IntCrypto _hitedByMobBulletNum = new IntCrypto(0);
    public static float IntactTime
    {
        get
        {
            return _intactTime.Value;
        }
        set
        {
            _intactTime.Value = value;
        }
    }
    private static FloatCrypto _intactTime = new FloatCrypto(0f);
    public static int KillOilCanNum
    {
        get
        {
            return _killOilCanNum.Value;
        }
        set
        {
            _killOilCanNum.Value = value;
        }
    }
    private static IntCrypto _killOilCanNum = new IntCrypto(0);
    public static int KillArmedLocomotiveNum
    {
        get
        {
            return _killArmedLocomotiveNum.Value;
        }
        set
        {
            _killArmedLocomotiveNum.Value = value;
        }
    }
    private static IntCrypto _killArmedLocomotiveNum = new IntCrypto(0);
    public static int HitedByOilCanNum
    {
        get
        {
            return _hitedByOilCanNum.Value;
        }
        set
        {
            _hitedByOilCanNum.Value = value;
        }
    }
    private static IntCrypto _hitedByOilCanNum = new IntCrypto(0);
    public static int HitedByArmedLocomotiveNum
    {
        get
        {
            return _hitedByArmedLocomotiveNum.Value;
        }
        set
        {
            _hitedByArmedLocomotiveNum.Value = value;
        }
    }
    private static IntCrypto _hitedByArmedLocomotiveNum = new IntCrypto(0);

    // 死亡复活统计
    public static void AddDeadBoostInfo(float accumTime, int iRCarTrigerStation)
    {
        RCarDeadBoostNum++;
        RCarTrigerStation = iRCarTrigerStation;
        RCarDeadBoostTime += (int)(accumTime * 1000);
    }

    // 复活次数
    public static int RCarDeadBoostNum
    {
        get 
        {
            return _RCarDeadBoostNum.Value;
        }
        set
        {
            _RCarDeadBoostNum.Value = value;
        }
    }
    private static IntCrypto _RCarDeadBoostNum = new IntCrypto(0);

    // 触发复活站号
    public static int RCarTrigerStation
    {
        get
        {
            return _RCarTrigerStation.Value;
        }
        set
        {
            _RCarTrigerStation.Value = value;
        }
    }
    private static IntCrypto _RCarTrigerStation = new IntCrypto(0);

    // 复活总时长
    public static int RCarDeadBoostTime
    {
        get 
        {
            return _RCarDeadBoostTime.Value;
        }
        set
        {
            _RCarDeadBoostTime.Value = value;
        }
    }
    private static IntCrypto _RCarDeadBoostTime = new IntCrypto(0);

	/// <summary>
	/// AddItemEffectInfo adds buff time here in milliseconds, whether or not an instance exists.
	/// </summary>
	public static float TotalLargerTransBufferTime {
		get {
			return totalLargeTransBufferTime.Value;
		}
		protected set {
			totalLargeTransBufferTime.Value = value;
		}
	}
	private static FloatCrypto totalLargeTransBufferTime = new FloatCrypto(0f);

	public static float TotalFreeOilBufferTime {
		get {
			return totalFreeOilBufferTime.Value;
		}
		protected set {
			totalFreeOilBufferTime.Value = value;
		}
	}
	private static FloatCrypto totalFreeOilBufferTime = new FloatCrypto(0f);

	public static float TotalAddPower {
		get {
			return totalAddPower.Value;
		}
		protected set {
			totalAddPower.Value = value;
		}
	}
	private static FloatCrypto totalAddPower = new FloatCrypto(0f);

	/// <summary>
	/// Multiplies the energy by 1000 before updating both the run total and the checkpoint.
	/// Per-type counts are kept only when dataCollect is true and the type is 0, 1 or 2, matching
	/// the three slots OnLevelUp creates when EnableComboEnergyMode is on. For example, energy 0.35
	/// becomes 350, and the first event lowers the slot minimum from MinValue to 350.
	/// </summary>
	public static void AddEnergy(Protocol.AddPowerEventID energyType, float energy, bool dataCollect = true)
	{
		if (instance != null)
		{
			energy *= 1000f;
			TotalAddPower += energy;

			if(dataCollect)
			{
				if ((int) energyType < 3 &&  (int)energyType >= 0)
				{
					Protocol.AddPowerEventCount[] adds = instance.CurCheckPointData.astAddPowerEventCount;
					adds[(int) energyType].dwAddPowerEventNum++;
					adds[(int) energyType].dwAddPowerValue += (uint) energy;
					if (energy < adds[(int) energyType].dwAddPowerMinValue) {
						adds[(int) energyType].dwAddPowerMinValue = (uint) energy;
					}
					if (energy > adds[(int) energyType].dwAddPowerMaxValue) {
						adds[(int) energyType].dwAddPowerMaxValue = (uint) energy;
					}
				}
			}
		}
	}

	public static float TotalConsumeEnergy {
		get {
			return totalConsumeEnergy.Value;
		}
		protected set {
			totalConsumeEnergy.Value = value;
		}
	}
	private static FloatCrypto totalConsumeEnergy = new FloatCrypto(0f);

    /// <summary>
    /// Mirrors AddEnergy for consumed energy, with the same scaling and the same 0 to 2 type range,
    /// but it always records per-type data.
    /// </summary>
    public static void TriggerEnergyBuffer(Protocol.ConsumePowerEventID bufferType, float consumeEnergyCount)
    {
		if (instance != null) {
			consumeEnergyCount *= 1000f;
			TotalConsumeEnergy += consumeEnergyCount;

			if ((int) bufferType < 3 && (int) bufferType >= 0) {
				Protocol.ConsumePowerEventCount[] consumes = instance.CurCheckPointData.astConsumePowerEventCount;
				consumes[(int) bufferType].dwConsumePowerEventNum++;
				consumes[(int) bufferType].dwConsumePowerValue += (uint) consumeEnergyCount;
				if (consumes[(int) bufferType].dwConsumePowerMinValue > consumeEnergyCount) {
					consumes[(int) bufferType].dwConsumePowerMinValue = (uint) consumeEnergyCount;
				}
				if (consumes[(int) bufferType].dwConsumePowerMaxValue < consumeEnergyCount) {
					consumes[(int) bufferType].dwConsumePowerMaxValue = (uint) consumeEnergyCount;
				}
			}
		}
	}

	/// <summary>
	/// Pickup counts keyed by item id; ClearData empties the table.
	/// </summary>
	public static Dictionary<int, ItemPickUpInfo> ItemPickUpInfoTable = new Dictionary<int, ItemPickUpInfo>();

	/// <summary>
	/// The first pickup of an id creates an entry with Num = 1, and later pickups increment it.
	/// </summary>
	public static void AddPickUpItem(int id)
	{
		if(ItemPickUpInfoTable.ContainsKey(id))
		{
			ItemPickUpInfoTable[id].Num++;
		}
		else
		{
			ItemPickUpInfoTable[id] = new ItemPickUpInfo(id , 1);
		}
	}

	public static List<DefeatBossInfo> MeetBossList = new List<DefeatBossInfo>();
    /// <summary>
    /// Adds `value` to the gain field that matches the type; types without a case are ignored.
    /// PickGold passes the gold value for magnetic pickups, and other callers get the default of 1.
    /// </summary>
    public static void AddGain(BufferGainType type, int value = 1)
    {
        if (instance == null)
            return;
        switch (type)
        {
            case BufferGainType.BGT_ENERGYBOMB_DESTROY_CAR:
                instance.mGainThisGame.EnergyBombDestroyCarNum += value;
                break;
            case BufferGainType.BGT_GHOST_PASS:
                instance.mGainThisGame.GhostPassCarNum += value;
                break;
            case BufferGainType.BGT_MACHINEGUN_DESTROY_CAR:
                instance.mGainThisGame.MachineGunDestroyCarNum += value;
                break;
            case BufferGainType.BGT_MAGNETIC_GOLD:
                instance.mGainThisGame.MagneticGoldNum += value;
                break;
            case BufferGainType.BGT_NO2_DESTROY_CAR:
                instance.mGainThisGame.No2DestroyCarNum += value;
                break;
            case BufferGainType.BGT_LARGER_TRANS_DESTROY_CAR:
                instance.mGainThisGame.LargerTransDestroyCarNum += value;
                break;
            case BufferGainType.BGT_CRAZYRUSH_DESTROY_CAR:
                instance.mGainThisGame.CrazyRushDestroyCarNum += value;
                break;
            default:
                return;
        }
    }
    //保存buff收益信息
	public static void AddItemEffectInfo(EBufferType type, float accumTime, int reward, int param2 = 0, int extraParam1 = 0)
	{
		// 有时候会在场景过度到stationStyle的时候获取到一些bufferevent,
		// 比如磁场在幸运符结束的时候会立即消失.
        // accumTime是buff结束时记录，不会有负数，如果有负数则是退出游戏时强制结束buff，所以不记录
        if (accumTime < 0 || ssGameWorld.Instance.bIsInSkipGasStationAnim || type <= EBufferType.EBT_NONE)
            return;

		// These two time totals are updated in milliseconds even when no instance exists or the
		// reward is negative.
		if (type == EBufferType.EBT_LARGER_TRANS) {
			TotalLargerTransBufferTime += accumTime * 1000f;
		} else if (type == EBufferType.EBT_OILFREE) {
			TotalFreeOilBufferTime += accumTime * 1000f;
		}
		// A negative reward skips the per-type record. A new record gets the buffer type as its
		// item id.
		if (instance != null && reward >= 0) {
			if (!instance.astItemEffectInfo.ContainsKey(type)) {
				instance.astItemEffectInfo[type] = new ItemEffectInfo();
				instance.astItemEffectInfo[type].dwItemID = (uint) type;
			}

			instance.astItemEffectInfo[type].wTriggerCount++;
			// Both sides are in milliseconds, so the longest single activation is kept.
			if (instance.astItemEffectInfo[type].dwMaxTime < (accumTime * 1000)) {
				instance.astItemEffectInfo[type].dwMaxTime = (uint) (accumTime * 1000);
			}
			instance.astItemEffectInfo[type].dwTotalTime += (uint) (accumTime * 1000);
			instance.astItemEffectInfo[type].dwAccStatValue += (uint) reward;
			if(instance.astItemEffectInfo[type].dwMaxStatValueOneTime	< reward)
			{
				instance.astItemEffectInfo[type].dwMaxStatValueOneTime = (uint) reward;
			}
			if(instance.astItemEffectInfo[type].dwMaxStatValueOneTime2 < param2)
			{
				instance.astItemEffectInfo[type].dwMaxStatValueOneTime2 = (uint) param2;
			}
			// Zero counts as "not set yet", so a recorded 0 is replaced by the next value. For
			// example, param2 values 0, 4 and 2 leave the minimum at 0, then 4, then 2.
			if(instance.astItemEffectInfo[type].dwMinStatValueOneTime2 == 0 || instance.astItemEffectInfo[type].dwMinStatValueOneTime2 > param2)
			{
				instance.astItemEffectInfo[type].dwMinStatValueOneTime2 = (uint) param2;
			}
		}
	}

    //保存加油事件
    public static void AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE type, float addValue, uint CustomTime = 0)
    {
        if (instance != null)
        {
            GameAddGasEvent gasEvent = new GameAddGasEvent();
            gasEvent.dwEventID = (uint)type;
            if (CustomTime != 0)
                gasEvent.dwGameTime = CustomTime;
            else
                gasEvent.dwGameTime = SinceLevelStartMilliSeconds;
            gasEvent.wAddOilValue = (ushort)(addValue * 1000);
            instance.astGameAddGasEvent.Add(gasEvent);

            if (ssGameWorld.Instance.IsInDFBossMode && ssGameWorld.Instance.EventManager.IsInBossEvent())
            {
                Instance.stBossBaseStatistics.dwBossEventTotalAddGasValue += (uint)(addValue * 1000);
                ssLogger.Log("BossEventAddGasValue = " + Instance.stBossBaseStatistics.dwBossEventTotalAddGasValue);
            }
        }
    }

	/// <summary>
	/// Relay figures kept in public wrappers; ClearData does not reset these four.
	/// </summary>
	public static LongCrypto friendRelayMilage = new LongCrypto(0);
	public static LongCrypto friendRelayBeginTime = new LongCrypto(0);
	public static LongCrypto friendRelayEndTime = new LongCrypto(0);
	public static IntCrypto friendRelayMaxSpeed = new IntCrypto(0);
	public static IntCrypto ghostRiderTime = new IntCrypto(0);
	public static IntCrypto RedRubyNum = new IntCrypto(0);
	public static IntCrypto RoadBlockNum = new IntCrypto(0);
	/// <summary>
	/// Lost counts keyed by a uint id; ClearData empties it.
	/// </summary>
	public static Dictionary<uint, IntCrypto> No2LostInfo = new Dictionary<uint, IntCrypto>();
	public static IntCrypto LowGasAddScoreBufferAddScore = new IntCrypto(0);
	public static IntCrypto LoseRedRubyNumInStation = new IntCrypto(0);
	public static IntCrypto LoseNo2NumInStation = new IntCrypto(0);
	public static IntCrypto TotalPickUpNo2Num = new IntCrypto(0);
	public static IntCrypto TotalGenerateNo2Num = new IntCrypto(0);
	public static IntCrypto TotalRedRubyNum = new IntCrypto(0);

	/// <summary>
	/// The first front collision only records its time. Each later one measures the gap since the
	/// previous one and keeps the largest gap. For example, collisions at 4000 and 6500 ms give a
	/// gap of 2500. A stored time of 0 means "none yet", so a collision at exactly 0 ms is treated
	/// as a first one.
	/// </summary>
	public static void AddFrontCollisionEvent()
	{
		FrontCollisionCount.Value++;
		if (LastFrontCollisionTime.Value == 0)
        {
			LastFrontCollisionTime.Value = (int) SinceLevelStartMilliSeconds;
		}
		else
		{
			int interval = (int) (SinceLevelStartMilliSeconds - LastFrontCollisionTime.Value);
			if (interval > FrontCollisionIntervalMax.Value) FrontCollisionIntervalMax.Value = interval;
			LastFrontCollisionTime.Value = (int) SinceLevelStartMilliSeconds;
		}
        if (FrontCollisionTimeInfo.Count < 20)
		    FrontCollisionTimeInfo.Add(SinceLevelStartMilliSeconds);
    }
	
    // 狂暴赛车模式统计
	public static int RCarAngryShieldCount
	{
		get
		{
			return _RCarAngryShieldCount.Value;
		}
		set
		{
			_RCarAngryShieldCount.Value = value;
		}
	}
	private static IntCrypto _RCarAngryShieldCount = new IntCrypto(0);

	public static float RCarAngryShieldAccumTime
	{
		get
		{
			return _RCarAngryShieldAccumTime.Value;
		}
		set
		{
			_RCarAngryShieldAccumTime.Value = value;
		}
	}
	private static FloatCrypto _RCarAngryShieldAccumTime = new FloatCrypto(0f);
	
	public static float RCarAngryShieldMaxTime
	{
		get
		{
			return _RCarAngryShieldMaxTime.Value;
		}
		set
		{
			_RCarAngryShieldMaxTime.Value = value;
		}
	}
	private static FloatCrypto _RCarAngryShieldMaxTime = new FloatCrypto(0f);

	public static int RCarAngryShieldMaxComboCount
	{
		get
		{
			return _RCarAngryShieldMaxComboCount.Value;
		}
		set
		{
			_RCarAngryShieldMaxComboCount.Value = value;
		}
	}
	private static IntCrypto _RCarAngryShieldMaxComboCount = new IntCrypto(0);

	public static int RCarAngryShieldTotalComboCount
	{
		get
		{
			return _RCarAngryShieldTotalComboCount.Value;
		}
		set
		{
			_RCarAngryShieldTotalComboCount.Value = value;
		}
	}
	private static IntCrypto _RCarAngryShieldTotalComboCount = new IntCrypto(0);

	private static IntCrypto _CalculateAngryShieldComboCount = new IntCrypto(0);

	/// <summary>
	/// Counts one activation and converts the duration to milliseconds for both the total and the
	/// longest activation (3.2 s → 3200).
	/// </summary>
	public static void AddAngryShieldInfo(float accumTime)
	{
		RCarAngryShieldCount++;
		RCarAngryShieldAccumTime += accumTime * 1000;
		if(RCarAngryShieldMaxTime < accumTime * 1000)
		{
			RCarAngryShieldMaxTime = accumTime * 1000;
		}
        ssLogger.Log("RCarAngryShieldCount" + RCarAngryShieldCount);
        ssLogger.Log("RCarAngryShieldAccumTime" + RCarAngryShieldAccumTime);
        ssLogger.Log("RCarAngryShieldMaxTime" + RCarAngryShieldMaxTime);
	}

	/// <summary>
	/// Adds to the run total and to the current streak, and raises the maximum when the streak
	/// passes it. InitCalculateAngryShieldComboCount starts a new streak.
	/// </summary>
	public static void AddAngryShieldComboInfo()
	{
		RCarAngryShieldTotalComboCount++;
		_CalculateAngryShieldComboCount.Value++;
		if(RCarAngryShieldMaxComboCount < _CalculateAngryShieldComboCount.Value)
		{
			RCarAngryShieldMaxComboCount = _CalculateAngryShieldComboCount.Value;
		}
        ssLogger.Log("RCarAngryShieldTotalComboCount" + RCarAngryShieldTotalComboCount);
        ssLogger.Log("RCarAngryShieldMaxComboCount" + RCarAngryShieldMaxComboCount);
	}

	public static void InitCalculateAngryShieldComboCount()
	{
		_CalculateAngryShieldComboCount.Value = 0;
	}

	// 怒气连击积分暴击统计
	public static int RCarComboScoreCritCount
	{
		get
		{
			return _RCarComboScoreCritCount.Value;
		}
		set
		{
			_RCarComboScoreCritCount.Value = value;
		}
	}
	private static IntCrypto _RCarComboScoreCritCount = new IntCrypto(0);

	private static void ClearComboScoreCritInfo()
	{
		RCarComboScoreCritCount = 0;
	}

	/// <summary>
	/// Checks only CurCheckPointData, so it needs a live instance and throws NullReferenceException
	/// if there is none.
	/// </summary>
	public static void AddComboCritScore(int originalScore, int critScore)
	{
		if(instance.CurCheckPointData != null)
		{
			instance.CurCheckPointData.dwRCarScoreWithoutComboCrit += (uint)originalScore;
			instance.CurCheckPointData.dwRCarComboCritScore += (uint)critScore;
            ssLogger.Log("RCarScoreWithoutComboCrit" + instance.CurCheckPointData.dwRCarScoreWithoutComboCrit);
            ssLogger.Log("RCarComboCritScore" + instance.CurCheckPointData.dwRCarComboCritScore);
		}
	}

	// 巨怪基座连打统计
	public static int RacerMonstTrunkMaxComboCount
	{
		get
		{
			return _RacerMonstTrunkMaxComboCount.Value;
		}
		set
		{
			_RacerMonstTrunkMaxComboCount.Value = value;
		}
	}
	private static IntCrypto _RacerMonstTrunkMaxComboCount = new IntCrypto(0);
	public static int RacerMonstTrunkTotalComboCount
	{
		get
		{
			return _RacerMonstTrunkTotalComboCount.Value;
		}
		set
		{
			_RacerMonstTrunkTotalComboCount.Value = value;
		}
	}
	private static IntCrypto _RacerMonstTrunkTotalComboCount = new IntCrypto(0);
	
    private static IntCrypto _CalculateMonsterTrunkComboCount = new IntCrypto(0);

	/// <summary>
	/// Same streak pattern as the angry-shield combo: a total, a streak that
	/// InitCalculateMonsterTrunkComboCount resets, and the best streak.
	/// </summary>
	public static void AddMonsterTrunkComboInfo()
	{
		RacerMonstTrunkTotalComboCount++;
		_CalculateMonsterTrunkComboCount.Value++;
		if(RacerMonstTrunkMaxComboCount < _CalculateMonsterTrunkComboCount.Value)
		{
			RacerMonstTrunkMaxComboCount = _CalculateMonsterTrunkComboCount.Value;
		}
	}
	
    public static void InitCalculateMonsterTrunkComboCount()
	{
		_CalculateMonsterTrunkComboCount.Value = 0;
	}

	public static void AddMonsterTrunkCheckPointDate()
	{
		if(instance.CurCheckPointData != null)
		{
        }
	}

    private static void ClearMonsterTrunkDate()
    {
        RacerMonstTrunkMaxComboCount = 0;
        RacerMonstTrunkTotalComboCount = 0;
    }

	/// <summary>
	/// Adds the score without the skill and the score with it into the current checkpoint; it needs
	/// a live instance.
	/// </summary>
	public static void AddOilComsumeReduceScore(int scrScore, int additionScore)
	{
		if(instance.CurCheckPointData != null)
		{
			instance.CurCheckPointData.dwScoreWithoutRacerSkill += (uint)scrScore;
			instance.CurCheckPointData.dwScoreWithRacerSkill += (uint)additionScore;
		}
	}

	// 狂暴运输模式大招统计
	public static int RCarBigBoostSpecialCount
	{
		get
		{
			return _RCarBigBoostSpecialCount.Value;
		}
		set
		{
			_RCarBigBoostSpecialCount.Value = value;
		}
	}
	private static IntCrypto _RCarBigBoostSpecialCount = new IntCrypto(0);
	
	public static float RCarBigBoostSpecialAccumTime
	{
		get
		{
			return _RCarBigBoostSpecialAccumTime.Value;
		}
		set
		{
			_RCarBigBoostSpecialAccumTime.Value = value;
		}
	}
	private static FloatCrypto _RCarBigBoostSpecialAccumTime = new FloatCrypto(0f);

	public static float RCarBigBoostSpecialMaxTime
	{
		get
		{
			return _RCarBigBoostSpecialMaxTime.Value;
		}
		set
		{
			_RCarBigBoostSpecialMaxTime.Value = value;
		}
	}
	private static FloatCrypto _RCarBigBoostSpecialMaxTime = new FloatCrypto(0f);
	
	public static float RCarBigBoostSpecialMinTime
	{
		get
		{
			return _RCarBigBoostSpecialMinTime.Value;
		}
		set
		{
			_RCarBigBoostSpecialMinTime.Value = value;
		}
	}
	private static FloatCrypto _RCarBigBoostSpecialMinTime = new FloatCrypto(0f);


	public static int RCarBigBoostSpecialOriginalScore
	{
		get
		{
			return _RCarBigBoostSpecialOriginalScore.Value;
		}
		set
		{
			_RCarBigBoostSpecialOriginalScore.Value = value;
		}
	}
	private static IntCrypto _RCarBigBoostSpecialOriginalScore = new IntCrypto(0);

	public static int RCarBigBoostSpecialDamageScore
	{
		get
		{
			return _RCarBigBoostSpecialDamageScore.Value;
		}
		set
		{
			_RCarBigBoostSpecialDamageScore.Value = value;
		}
	}
	private static IntCrypto _RCarBigBoostSpecialDamageScore = new IntCrypto(0);
	
	public static int RCarBigBoostSpecialNo2DestroyCarNum
	{
		get
		{
			return _RCarBigBoostSpecialNo2DestroyCarNum.Value;
		}
		set
		{
			_RCarBigBoostSpecialNo2DestroyCarNum.Value = value;
		}
	}
	private static IntCrypto _RCarBigBoostSpecialNo2DestroyCarNum = new IntCrypto(0);
	
	public static int RCarBigBoostSpecialTotalScore
	{
		get
		{
			return _RCarBigBoostSpecialTotalScore.Value;
		}
		set
		{
			_RCarBigBoostSpecialTotalScore.Value = value;
		}
	}
	private static IntCrypto _RCarBigBoostSpecialTotalScore = new IntCrypto(0);
	
	private static void ClearBigBoostSpecialInfo()
	{
		RCarBigBoostSpecialCount = 0;
		RCarBigBoostSpecialAccumTime = 0f;
		RCarBigBoostSpecialMaxTime = 0f;
		RCarBigBoostSpecialMinTime = 0f;
		RCarBigBoostSpecialOriginalScore = 0;
		RCarBigBoostSpecialDamageScore = 0;
		RCarBigBoostSpecialNo2DestroyCarNum = 0;
		RCarBigBoostSpecialTotalScore = 0;
	}

	/// <summary>
	/// Durations are stored in milliseconds, and a stored minimum of 0 means "not set yet". For
	/// example, 1.5 s and then 0.8 s give a maximum of 1500, a minimum of 800 and a total of 2300.
	/// The checkpoint trigger count is updated only when a record is open.
	/// </summary>
	public static void AddBigBoostSpecialInfo(float accumTime, int No2DestroyCarNum)
	{
		RCarBigBoostSpecialCount++;
		RCarBigBoostSpecialAccumTime += accumTime * 1000;
		if(RCarBigBoostSpecialMaxTime < accumTime * 1000)
		{
			RCarBigBoostSpecialMaxTime = accumTime * 1000;
		}
		if(RCarBigBoostSpecialMinTime == 0)
		{
			RCarBigBoostSpecialMinTime = accumTime * 1000;
		}
		else if(RCarBigBoostSpecialMinTime > accumTime * 1000)
		{
			RCarBigBoostSpecialMinTime = accumTime * 1000;
		}
		RCarBigBoostSpecialNo2DestroyCarNum += No2DestroyCarNum;
		if (instance.CurCheckPointData != null) instance.CurCheckPointData.dwRCarBigBoostTriggerTimeEachCPoint++;
        ssLogger.Log("RCarBigBoostSpecialCount" + RCarBigBoostSpecialCount);
        ssLogger.Log("RCarBigBoostSpecialAccumTime" + RCarBigBoostSpecialAccumTime);
        ssLogger.Log("RCarBigBoostSpecialMaxTime" + RCarBigBoostSpecialMaxTime);
        ssLogger.Log("RCarBigBoostSpecialMinTime" + RCarBigBoostSpecialMinTime);
        ssLogger.Log("RCarBigBoostSpecialNo2DestroyCarNum" + RCarBigBoostSpecialNo2DestroyCarNum);
	}

	/// <summary>
	/// Adds both scores to the run totals only, not to the checkpoint.
	/// </summary>
	public static void AddBigBoostDamageScore(int originalScore, int damageScore)
	{
		RCarBigBoostSpecialOriginalScore += originalScore;
		RCarBigBoostSpecialDamageScore += damageScore;
        ssLogger.Log("RCarBigBoostSpecialOriginalScore" + RCarBigBoostSpecialOriginalScore);
        ssLogger.Log("RCarBigBoostSpecialDamageScore" + RCarBigBoostSpecialDamageScore);
	}
	
    // 狂暴赛车模式Crazy pass skill统计
	public static bool RCarHasCrazyPass
	{
		get
		{
			return _RCarHasCrazyPass.Value;
		}
		set
		{
			_RCarHasCrazyPass.Value = value;
		}
	}
	
	public static int RCarCrazyPassCurEnergy
	{
		get
		{
			return _RCarCrazyPassCurEnergy.Value;
		}
		set
		{
			_RCarCrazyPassCurEnergy.Value = value;
		}
	}
	public static int RCarCrazyPassTotalEnergy
	{
		get
		{
			return _RCarCrazyPassTotalEnergy.Value;
		}
		set
		{
			_RCarCrazyPassTotalEnergy.Value = value;
		}
	}
	
	public static int RCarCrazuPassCount
	{
		get
		{
			return _RCarCrazuPassCount.Value;
		}
		set
		{
			_RCarCrazuPassCount.Value = value;
		}
	}
	
	public static float RCarCrazyPassAccumTime
	{
		get
		{
			return _RCarCrazyPassAccumTime.Value;
		}
		set
		{
			_RCarCrazyPassAccumTime.Value = value;
		}
	}
	
	public static float RCarCrazyPassMaxTime
	{
		get
		{
			return _RCarCrazyPassMaxTime.Value;
		}
		set
		{
			_RCarCrazyPassMaxTime.Value = value;
		}
	}
	
    private static BoolCrypto _RCarHasCrazyPass = new BoolCrypto(false);

	private static IntCrypto _RCarCrazyPassCurEnergy = new IntCrypto(0);
	
	private static IntCrypto _RCarCrazyPassTotalEnergy = new IntCrypto(0);
	
	private static IntCrypto _RCarCrazuPassCount = new IntCrypto(0);
	
	private static FloatCrypto _RCarCrazyPassAccumTime = new FloatCrypto(0f);
    
    private static FloatCrypto _RCarCrazyPassMaxTime = new FloatCrypto(0f);

	private static void ClearCrazyPassInfo()
	{
		RCarHasCrazyPass = false;
		RCarCrazyPassCurEnergy = 0;
		RCarCrazyPassTotalEnergy = 0;
		RCarCrazuPassCount = 0;
		RCarCrazyPassAccumTime = 0f;
		RCarCrazyPassMaxTime = 0f;
	}

	/// <summary>
	/// Unlike the angry-shield and big-boost totals, durations here stay in the seconds they are
	/// given.
	/// </summary>
	public static void AddCrazyPassInfo(float accumTime)
	{
		RCarCrazuPassCount++;
		RCarCrazyPassAccumTime += accumTime;
		if(RCarCrazyPassMaxTime < accumTime)
		{
			RCarCrazyPassMaxTime = accumTime;
		}
	}

	/// <summary>
	/// Needs a live instance. It adds the scores without and with the skill to the open checkpoint.
	/// </summary>
	public static void AddCrazyPassScore(int scrScore, int additionScore)
	{
		if((instance.CurCheckPointData != null))
		{
			instance.CurCheckPointData.dwRCarScoreWithoutCrazyPassSkill += (uint)scrScore;
			instance.CurCheckPointData.dwRCarScoreWithCrazyPassSkill += (uint)additionScore;
		}
	}

	//## 怒气狂欢怒气积蓄统计
	public static bool RCarHasAccEnergy
	{
		get
		{
			return _RCarHasAccEnergy.Value;
		}
		set
		{
			_RCarHasAccEnergy.Value = value;
		}
	}
	
	public static float RCarComboAccCurEnergy
	{
		get
		{
			return _RCarComboAccCurEnergy.Value;
		}
		set
		{
			_RCarComboAccCurEnergy.Value = value;
		}
	}

	public static int RCarAccEnergyCount
	{
		get
		{
			return _RCarAccEnergyCount.Value;
		}
		set
		{
			_RCarAccEnergyCount.Value = value;
		}
	}
	
	public static float RCarAccEnergyAccumTime
	{
		get
		{
			return _RCarAccEnergyAccumTime.Value;
		}
		set
		{
			_RCarAccEnergyAccumTime.Value = value;
		}
	}
	
	public static float RCarAccEnergyMaxTime
	{
		get
		{
			return _RCarAccEnergyMaxTime.Value;
		}
		set
		{
			_RCarAccEnergyMaxTime.Value = value;
		}
	}
	
    private static BoolCrypto _RCarHasAccEnergy = new BoolCrypto(false);

	private static FloatCrypto _RCarComboAccCurEnergy = new FloatCrypto(0f);
	
	private static IntCrypto _RCarAccEnergyCount = new IntCrypto(0);
	
	private static FloatCrypto _RCarAccEnergyAccumTime = new FloatCrypto(0f);
    
	private static FloatCrypto _RCarAccEnergyMaxTime = new FloatCrypto(0f);

	private static void ClearAccEnergyInfo()
	{
		RCarHasAccEnergy = false;
		RCarAccEnergyCount = 0;
		RCarAccEnergyAccumTime = 0f;
		RCarAccEnergyMaxTime = 0f;
		RCarComboAccCurEnergy = 0f;
	}

	public static void AddAccEnergyScore(int scrScore, int additionScore)
	{
		if((instance.CurCheckPointData != null))
		{
			instance.CurCheckPointData.stRCarAccEnergyScoreInfo.dwRCarScoreWithoutAccEnergy += (uint)scrScore;
			instance.CurCheckPointData.stRCarAccEnergyScoreInfo.dwRCarScoreWithAccEnergy += (uint)additionScore;
		}
	}

	/// <summary>
	/// Durations are kept in seconds, as given, for both the total and the maximum.
	/// </summary>
	public static void AddAccEnergyInfo(float accumTime)
	{
		RCarAccEnergyCount++;
		RCarAccEnergyAccumTime += accumTime;
		if(RCarAccEnergyMaxTime < accumTime)
		{
			RCarAccEnergyMaxTime = accumTime;
		}
	}

	//## NPC转潘尼统计
	public static bool RCarHasNpcToPanny
	{
		get
		{
			return _RCarHasNpcToPanny.Value;
		}
		set
		{
			_RCarHasNpcToPanny.Value = value;
		}
	}
	
	public static int RCarNpcToPannyNum 
	{
		get
		{
			return _RCarNpcToPannyNum.Value;
		}
		set
		{
			_RCarNpcToPannyNum.Value = value;
		}
	}
	
	public static float RCarNpcToPannyAccumTime 
	{
		get
		{
			return _RCarNpcToPannyAccumTime.Value;
		}
		set
		{
			_RCarNpcToPannyAccumTime.Value = value;
		}
	}
	
	public static float RCarNpcToPannyMaxTime 
	{
		get
		{
			return _RCarNpcToPannyMaxTime.Value;
		}
		set
		{
			_RCarNpcToPannyMaxTime.Value = value;
		}
	}
	
	public static int RCarNpcToPannyMaxPannyNum
	{
		get
		{
			return _RCarNpcToPannyMaxPannyNum.Value;
		}
		set
		{
			_RCarNpcToPannyMaxPannyNum.Value = value;
		}
	}
	
	public static int RCarNpcToPannyComboNum
	{
		get
		{
			return _RCarNpcToPannyComboNum.Value;
		}
		set
		{
			_RCarNpcToPannyComboNum.Value = value;
		}
	}

    private static BoolCrypto _RCarHasNpcToPanny = new BoolCrypto(false);

	private static IntCrypto _RCarNpcToPannyNum = new IntCrypto(0);

	private static FloatCrypto _RCarNpcToPannyAccumTime = new FloatCrypto(0f);
	
    private static FloatCrypto _RCarNpcToPannyMaxTime = new FloatCrypto(0f);
    
    private static IntCrypto _RCarNpcToPannyMaxPannyNum = new IntCrypto(0);
    
    private static IntCrypto _RCarNpcToPannyComboNum = new IntCrypto(0);

	private static void ClearNpcToPannyInfo()
	{
		RCarHasNpcToPanny = false;
		RCarNpcToPannyComboNum = 0;
		RCarNpcToPannyMaxPannyNum = 0;
		RCarNpcToPannyMaxTime = 0f;
		RCarNpcToPannyNum = 0;
		RCarNpcToPannyAccumTime = 0f;
	}

	/// <summary>
	/// Run totals are updated first; then, if a checkpoint is open, it adds the NPC count and the
	/// score. dwRCarDurationTimeScore keeps the largest single score passed in.
	/// </summary>
	public static void AddNpcToPannyInfo(float acctime, int pannyNum, int ComboNum, int scrScore)
	{
		RCarNpcToPannyNum++;
		RCarNpcToPannyAccumTime += acctime;
		if(RCarNpcToPannyMaxTime < acctime)
		{
			RCarNpcToPannyMaxTime = acctime;
		}
		if(RCarNpcToPannyMaxPannyNum < pannyNum)
		{
			RCarNpcToPannyMaxPannyNum = pannyNum;
		}

		RCarNpcToPannyComboNum += ComboNum;

		if(instance.CurCheckPointData != null)
		{
			instance.CurCheckPointData.stRCarNpcToPennyScoreInfo.dwRCarGetNpcNum += (uint)pannyNum;
			instance.CurCheckPointData.stRCarNpcToPennyScoreInfo.dwRCarToatlScoreEachCheckPoint += (uint)scrScore;
			if(instance.CurCheckPointData.stRCarNpcToPennyScoreInfo.dwRCarDurationTimeScore < (uint)scrScore)
			{
				instance.CurCheckPointData.stRCarNpcToPennyScoreInfo.dwRCarDurationTimeScore = (uint)scrScore;
			}
		}
	}

	//transrom带来的能量转换统计
    public static FloatCrypto[] TransformEnergyAddEvent;
	/// <summary>
	/// Statistics for the transform energy events. ClearTransformEnergyData replaces the array and
	/// the first five of these, while the max/min and count fields below keep their objects.
	/// </summary>
	public static FloatCrypto fConsumeEnergy = new FloatCrypto(0f);
	public static IntCrypto iTransfromNum = new IntCrypto(0);
	public static FloatCrypto fTransformTotalTime = new FloatCrypto(0f);
	public static FloatCrypto fTransformRealTime = new FloatCrypto(0f);
	public static FloatCrypto fTransformNoConsumeTime = new FloatCrypto(0f);
	public static FloatCrypto MaxTransformTime = new FloatCrypto(0f);
	public static FloatCrypto MinTransformTime = new FloatCrypto(0f);
	public static IntCrypto AddTransformEnergyCnt = new IntCrypto(0);
	public static FloatCrypto MaxAddTransformEnergy = new FloatCrypto(0f);
	public static FloatCrypto MinAddTransformEnergy = new FloatCrypto(0f);
	public static IntCrypto TransformConeringCount = new IntCrypto(0);

	/// <summary>
	/// Allocates eight slots, each with a zero wrapper. Because it creates new objects, any
	/// reference taken to the old ones keeps its old value.
	/// </summary>
	private static void ClearTransformEnergyData()
	{
		TransformEnergyAddEvent = new FloatCrypto[8];
		for (int i = 0; i < 8; i++)
		{
			TransformEnergyAddEvent[i] = new FloatCrypto(0f);
		}
		fConsumeEnergy = new FloatCrypto(0f);
		iTransfromNum = new IntCrypto(0);
		fTransformTotalTime = new FloatCrypto(0f);
		fTransformRealTime = new FloatCrypto(0f);
		fTransformNoConsumeTime = new FloatCrypto(0f);
	}

	/// <summary>
	/// Allocates the array and the slot if they are missing, so it works before ClearData runs; the
	/// event value must be between 0 and 7. Reduction events and non-positive values are left out
	/// of the count and the extremes, and a minimum of 0 means "not set yet". For example, values
	/// 5, 2 and 8 give a count of 3, a maximum of 8 and a minimum of 2.
	/// </summary>
	public static void AddTransformEnergyEvent(ENMTRANSFORMENERGYEVENT eEvent , float fValue)
	{
		if (TransformEnergyAddEvent == null)
		{
			TransformEnergyAddEvent = new FloatCrypto[8];
		}

		if(TransformEnergyAddEvent[(int)eEvent] == null)
		{
			TransformEnergyAddEvent[(int)eEvent] = new FloatCrypto(0f);
		}

		TransformEnergyAddEvent[(int)eEvent].Value += fValue;

		if(eEvent != ENMTRANSFORMENERGYEVENT.ENM_TRANSF_BOUT_REDUCE && fValue > 0)
		{
			AddTransformEnergyCnt.Value++;
			if(fValue > MaxAddTransformEnergy.Value)
			{
				MaxAddTransformEnergy.Value = fValue;
			}
			if(MinAddTransformEnergy.Value == 0 || fValue < MinAddTransformEnergy.Value)
			{
				MinAddTransformEnergy.Value = fValue;
			}
		}
	}

	public static void ConsumeTransformEnergy(float fEnergyValue)
	{
		fConsumeEnergy.Value += fEnergyValue;
	}

	public static void AddTransformNum()
	{
		iTransfromNum.Value++;
	}

	public static void AddTransformRealTime(float fDetalTime)
	{
		fTransformRealTime.Value += fDetalTime;
	}

	public static void AddTransformNoConsumeTime(float fDetalTime)
	{
		fTransformNoConsumeTime.Value += fDetalTime;
	}

	public static void AddTransformTotalTime(float fDetalTime)
	{
		fTransformTotalTime.Value += fDetalTime;
	}	

	/// <summary>
	/// bEnergyNum is the highest slot index with a positive total plus one: positive slots 0 and 3
	/// give 4, and no positive slot gives 1. Times are converted from seconds to milliseconds. The
	/// array must already exist, which ClearData or AddTransformEnergyEvent ensures.
	/// </summary>
	public static void FillTransformEnergyData(ref TCarStatInfo stTCarStatInfo)
	{
		int nBonusNum = 0;
		for (int i = 0; i < 8; i++)
		{
            if(TransformEnergyAddEvent[i] == null) continue;

			stTCarStatInfo.EnergyValue[i] = (uint) (TransformEnergyAddEvent[i].Value);
			if (TransformEnergyAddEvent[i].Value > 0)  nBonusNum = i;
		}
		stTCarStatInfo.bEnergyNum = (byte) (nBonusNum + 1);
		stTCarStatInfo.dwConsumeEnergy = (uint) fConsumeEnergy.Value;
		stTCarStatInfo.wTransfromNum = (ushort) iTransfromNum.Value;
		stTCarStatInfo.dwTotalTransTime = (uint) (fTransformTotalTime.Value * 1000);
		stTCarStatInfo.dwDecEnergyTransTime = (uint) (fTransformRealTime.Value * 1000);
		stTCarStatInfo.dwKeepEnergyTransTime = (uint) (fTransformNoConsumeTime.Value * 1000);
		stTCarStatInfo.dwMaxTransformTime = (uint) (MaxTransformTime.Value * 1000);
		stTCarStatInfo.dwMinTransformTime = (uint) (MinTransformTime.Value * 1000);
		stTCarStatInfo.dwAddTransformEnergyCnt = (uint) (AddTransformEnergyCnt.Value);
		stTCarStatInfo.dwMaxAddTransformEnergy = (uint) (MaxAddTransformEnergy.Value * 1000);
		stTCarStatInfo.dwMinAddTransformEnergy = (uint) (MinAddTransformEnergy.Value * 1000);
		stTCarStatInfo.dwTransformConeringCount = (uint) (TransformConeringCount.Value);
		
	}

	/// <summary>
	/// Keeps the longest and shortest robot-form times, treating a stored minimum of 0 as "not set
	/// yet".
	/// </summary>
	public static void RecordRobotFormTime(float fRobotTime)
	{
		if(MaxTransformTime.Value < fRobotTime)
		{
			MaxTransformTime.Value = fRobotTime;
		}
		if(MinTransformTime.Value > fRobotTime || MinTransformTime.Value == 0)
		{
			MinTransformTime.Value = fRobotTime;
		}
	}
	// 车辆技能统计
	//T车技能SwordStorm统计
	private static IntCrypto _TCarSwordStormCount = new IntCrypto(0);
	private static FloatCrypto _TCarSwordStormAccumTime = new FloatCrypto(0f);
	private static IntCrypto _TCarSwordStormDestroyNpcTotalCount = new IntCrypto(0);
	private static IntCrypto _TCarSwordStormDestroyNpcMaxCount = new IntCrypto(0);
	private static IntCrypto _TCarSwordStormDestroyNpcMinCount = new IntCrypto(0);
	private static IntCrypto _TCarSwordStormDestroyScore = new IntCrypto(0);
	
	/// <summary>
	/// Counts one use and adds the time, NPC count and score. The minimum uses 0 as "not set yet",
	/// so counts of 3 and then 1 give a minimum of 3 and then 1.
	/// </summary>
	public static void AddTCarSwordStormInfo(float accumTime, int destroyNpcCount, int destroyScore)
	{
		_TCarSwordStormCount.Value++;
		_TCarSwordStormAccumTime.Value += accumTime;
		_TCarSwordStormDestroyNpcTotalCount.Value += destroyNpcCount;
		_TCarSwordStormDestroyScore.Value += destroyScore;
        if(destroyNpcCount > _TCarSwordStormDestroyNpcMaxCount.Value)
        {
            _TCarSwordStormDestroyNpcMaxCount.Value = destroyNpcCount;
        }
        _TCarSwordStormDestroyNpcMinCount.Value = _TCarSwordStormDestroyNpcMinCount.Value == 0 ? destroyNpcCount : Mathf.Min( destroyNpcCount , _TCarSwordStormDestroyNpcMinCount.Value);
        
        ssLogger.Log("TCarSwordStormCount "+ _TCarSwordStormCount.Value);
        ssLogger.Log("TCarSwordStormAccumTime "+ _TCarSwordStormAccumTime.Value);
        ssLogger.Log("TCarSwordStormDestroyNpcTotalCount "+ _TCarSwordStormDestroyNpcTotalCount.Value);
        ssLogger.Log("TCarSwordStormDestroyNpcMaxCount "+ _TCarSwordStormDestroyNpcMaxCount.Value);
        ssLogger.Log("TCarSwordStormDestroyNpcMinCount "+ _TCarSwordStormDestroyNpcMinCount.Value);
        ssLogger.Log("TCarSwordStormDestroyScore "+ _TCarSwordStormDestroyScore.Value);
	}
	
    private static void ClearTCarSwordStormInfo()
	{
		_TCarSwordStormCount.Value = 0;
		_TCarSwordStormAccumTime.Value = 0f;
		_TCarSwordStormDestroyNpcTotalCount.Value = 0;
		_TCarSwordStormDestroyNpcMaxCount.Value = 0;
		_TCarSwordStormDestroyNpcMinCount.Value = 0;
		_TCarSwordStormDestroyScore.Value = 0;
	}

    //T车secondSkill 加分统计
	public static int TCarComboScoreTriggerCount
	{
		get
		{
			return _TCarComboScoreTriggerCount.Value;
		}
		set
		{
			_TCarComboScoreTriggerCount.Value = value;
		}
	}
    private static IntCrypto _TCarComboScoreTriggerCount = new IntCrypto(0);

	public static int TCarComboCount
	{
		get
		{
			return _TCarComboCount.Value;
		}
		set
		{
			_TCarComboCount.Value = value;
		}
	}
    private static IntCrypto _TCarComboCount = new IntCrypto(0);

	public static int TCarExtraComboScore
	{
		get
		{
			return _TCarExtraComboScore.Value;
		}
		set
		{
			_TCarExtraComboScore.Value = value;
		}
	}
    private static IntCrypto _TCarExtraComboScore = new IntCrypto(0);
    
	/// <summary>
	/// Each call adds one to both the trigger count and the combo count and adds the extra score.
	/// </summary>
	public static void AddTCarComboScoreInfo(int extraScore)
	{
		TCarComboScoreTriggerCount++;
		TCarComboCount++;
		TCarExtraComboScore += extraScore;

        ssLogger.Log("TCarComboScoreTriggerCount " + TCarComboScoreTriggerCount);
        ssLogger.Log("TCarComboCount " + TCarComboCount);
        ssLogger.Log("TCarExtraComboScore " + TCarExtraComboScore);
	}
	
    private static void ClearTCarComboScoreInfo()
	{
		TCarComboScoreTriggerCount = 0;
		TCarComboCount = 0;
		TCarExtraComboScore = 0;
	}
	
	//T车 antiGraBeam
	private static IntCrypto _TCarAntiGraBeamCount = new IntCrypto(0);
	private static FloatCrypto _TCarAntiGraBeamAccumTime = new FloatCrypto(0f);
	private static IntCrypto _TCarAntiGraBeamDestroyNpcCount = new IntCrypto(0);
    private static IntCrypto _TCarAntiGraBeamDestroyNpcMax = new IntCrypto(0);
    /// <summary>
    /// Starts at int.MaxValue rather than 0, so Mathf.Min takes the first count. If no use is
    /// recorded, FillTCarSkillData reports int.MaxValue cast to uint.
    /// </summary>
    private static IntCrypto _TCarAntiGraBeamDestroyNpcMin = new IntCrypto(int.MaxValue);
	private static IntCrypto _TCarAntiGraBeamDestroyScore = new IntCrypto(0);
	
	public static void AddTCarAntiGraBeamInfo(float accumTime, int destroyNpcNum, int destroyScore)
	{
		_TCarAntiGraBeamCount.Value++;
		_TCarAntiGraBeamAccumTime.Value += accumTime;
        _TCarAntiGraBeamDestroyNpcCount.Value += destroyNpcNum;
        _TCarAntiGraBeamDestroyNpcMax.Value = Mathf.Max(_TCarAntiGraBeamDestroyNpcMax.Value, destroyNpcNum);
        _TCarAntiGraBeamDestroyNpcMin.Value = Mathf.Min(_TCarAntiGraBeamDestroyNpcMin.Value, destroyNpcNum);
        _TCarAntiGraBeamDestroyScore.Value += destroyScore;

        ssLogger.Log("TCarAntiGraBeamCount " + _TCarAntiGraBeamCount.Value);
        ssLogger.Log("TCarAntiGraBeamAccumTime " + _TCarAntiGraBeamAccumTime.Value);
        ssLogger.Log("TCarAntiGraBeamDestroyNpcCount " + _TCarAntiGraBeamDestroyNpcCount.Value);
        ssLogger.Log("TCarAntiGraBeamDestroyNpcMax " + _TCarAntiGraBeamDestroyNpcMax.Value);
        ssLogger.Log("TCarAntiGraBeamDestroyNpcMin " + _TCarAntiGraBeamDestroyNpcMin.Value);
        ssLogger.Log("TCarAntiGraBeamDestroyScore " + _TCarAntiGraBeamDestroyScore.Value);
	}
	
    private static void ClearTCarAntiGraBeamInfo()
	{
		_TCarAntiGraBeamCount.Value = 0;
		_TCarAntiGraBeamAccumTime.Value = 0f;
		_TCarAntiGraBeamDestroyNpcCount.Value = 0;
		_TCarAntiGraBeamDestroyNpcMax.Value = 0;
		_TCarAntiGraBeamDestroyNpcMin.Value = int.MaxValue;
        _TCarAntiGraBeamDestroyScore.Value = 0;
	}

	//T车 Boomerang
	public static int TCarBoomerangCurEnergy
	{
		get
		{
			return _TCarBoomerangCurEnergy.Value;
		}
		set
		{
			_TCarBoomerangCurEnergy.Value = value;
		}
	}
    private static readonly IntCrypto _TCarBoomerangCurEnergy = new IntCrypto(0);
    
	private static IntCrypto _TCarBoomerangCount = new IntCrypto(0);
	private static FloatCrypto _TCarBoomerangAccumTime = new FloatCrypto(0f);
	private static IntCrypto _TCarBoomerangDestroyNpcTotalCount = new IntCrypto(0);
	private static IntCrypto _TCarBoomerangDesrtoyNpcCount = new IntCrypto(0);
	private static IntCrypto _TCarBoomerangUseComboCount = new IntCrypto(0);
	
	/// <summary>
	/// Time is stored in milliseconds. Both the per-use NPC count and the combo cost keep only
	/// their highest value.
	/// </summary>
	public static void AddTCarSkillBoomerangInfo(float accumTime, int destroyNum, int costComb)
	{
		_TCarBoomerangCount.Value++;
		_TCarBoomerangAccumTime.Value += accumTime * 1000;
		_TCarBoomerangDesrtoyNpcCount.Value = Mathf.Max(_TCarBoomerangDesrtoyNpcCount.Value , destroyNum);
		_TCarBoomerangDestroyNpcTotalCount.Value += destroyNum;
		_TCarBoomerangUseComboCount.Value = Mathf.Max(_TCarBoomerangUseComboCount.Value , costComb);
	}
    
    public static void ClearTCarSkillBoomerangInfo()
	{
		_TCarBoomerangCount.Value = 0;
		_TCarBoomerangAccumTime.Value = 0f;
		_TCarBoomerangDesrtoyNpcCount.Value = 0;
		_TCarBoomerangDestroyNpcTotalCount.Value = 0;
		_TCarBoomerangUseComboCount.Value = 0;
        _TCarBoomerangCurEnergy.Value = 0;
	}

	//T车 skill3 wingFly
    public static readonly IntCrypto _TCarSkillWingFlyCutTesterCount = new IntCrypto();
	private static IntCrypto _TCarWingFlyCount = new IntCrypto();
	private static FloatCrypto _TCarWingFlyAccumTime = new FloatCrypto();
	private static IntCrypto _TCarWingFlyComboCount = new IntCrypto();
	private static FloatCrypto _TCarWingFlyMaxTime = new FloatCrypto();
	private static IntCrypto _TCarWingFlyComboTotalCount = new IntCrypto();
	static public void AddTCarWingFlyInfo(float accumTime)
	{
		_TCarWingFlyAccumTime.Value += accumTime * 1000;
		_TCarWingFlyMaxTime.Value = Mathf.Max(_TCarWingFlyMaxTime.Value , accumTime * 1000);
		_TCarWingFlyCount.Value++;
		_TCarWingFlyComboCount.Value = Mathf.Max(_TCarSkillWingFlyCutTesterCount.Value, _TCarWingFlyComboCount.Value);
		_TCarWingFlyComboTotalCount.Value += _TCarSkillWingFlyCutTesterCount.Value;
		_TCarSkillWingFlyCutTesterCount.Value = 0;
	}
    
    public static void ClearTCarWingFlyInfo()
	{
		_TCarWingFlyAccumTime.Value = 0f;
		_TCarWingFlyMaxTime.Value = 0f;
		_TCarWingFlyCount.Value = 0;
		_TCarWingFlyComboCount.Value = 0;
		_TCarWingFlyComboTotalCount.Value = 0;
		_TCarSkillWingFlyCutTesterCount.Value = 0;
	}

	//T车 skill3 cloneBeast
	private static IntCrypto _TCarCloneBeastCount = new IntCrypto(0);
	private static FloatCrypto _TCarCloneBeastAccumTime = new FloatCrypto(0f);
	private static IntCrypto _TCarCloneBeastSucCount = new IntCrypto(0);
	private static IntCrypto _TCarCloneBeastMaxCombo = new IntCrypto(0);
	private static IntCrypto _TCarCloneBeastAccumCombo = new IntCrypto(0);
	private static FloatCrypto _TCarCloneBeastMaxTime = new FloatCrypto(0f);
	
	/// <summary>
	/// Time stays in seconds. The longest single use is kept separately from the total.
	/// </summary>
	public static void AddTCarCloneBeastInfo(float accumTime)
	{
		_TCarCloneBeastCount.Value++;
		_TCarCloneBeastAccumTime.Value += accumTime;
		if(_TCarCloneBeastMaxTime.Value < accumTime)
		{
			_TCarCloneBeastMaxTime.Value = accumTime;
		}
	}

	/// <summary>
	/// Counts one successful clone and keeps the total and the best NPC count; destroyScore is not
	/// stored.
	/// </summary>
	public static void AddTCarCloneBeastCombo(int destroyNpcCount, int destroyScore)
	{
		_TCarCloneBeastSucCount.Value++;
		_TCarCloneBeastAccumCombo.Value += destroyNpcCount;
		if(destroyNpcCount > _TCarCloneBeastMaxCombo.Value)
		{
			_TCarCloneBeastMaxCombo.Value = destroyNpcCount;
		}
	}
	
    private static void ClearTCarCloneBeastInfo()
	{
		_TCarCloneBeastCount.Value = 0;
		_TCarCloneBeastAccumTime.Value = 0f;
		_TCarCloneBeastSucCount.Value = 0;
		_TCarCloneBeastMaxCombo.Value = 0;
		_TCarCloneBeastAccumCombo.Value = 0;
		_TCarCloneBeastMaxTime.Value = 0f;
	}

	//T车iceStrom
	public static int TCarIceRainCurEnergy
	{
		get
		{
			return _TCarIceRainCurEnergy.Value;
		}
		set
		{
			_TCarIceRainCurEnergy.Value = value;
		}
	}
    private static readonly IntCrypto _TCarIceRainCurEnergy = new IntCrypto(0);
	
	private static IntCrypto _TCarIceRainCount = new IntCrypto(0);
	private static FloatCrypto _TCarIceRainAccumTime = new FloatCrypto(0f);
	private static IntCrypto _TCarIceRainMaxCombo = new IntCrypto(0);
	private static IntCrypto _TCarIceRainAccumCombo = new IntCrypto(0);
	private static IntCrypto _TCarIceRainNeedCombo = new IntCrypto(0);
	
	/// <summary>
	/// Time stays in seconds; the NPC total and the best single count are both kept.
	/// </summary>
	public static void AddTCarIceRainInfo(float accumTime, int destroyNpcCount)
	{
		_TCarIceRainCount.Value++;
		_TCarIceRainAccumTime.Value += accumTime;
		_TCarIceRainAccumCombo.Value += destroyNpcCount;
		if(destroyNpcCount > _TCarIceRainMaxCombo.Value)
		{
			_TCarIceRainMaxCombo.Value = destroyNpcCount;
		}
	}
	
    private static void ClearTCarIceRainInfo()
	{
		_TCarIceRainCount.Value = 0;
		_TCarIceRainAccumTime.Value = 0f;
		_TCarIceRainMaxCombo.Value = 0;
		_TCarIceRainAccumCombo.Value = 0;
		_TCarIceRainCurEnergy.Value = 0;
		TCarIceRainCurEnergy = 0;
	}

	/// <summary>
	/// Overwrites the value, so only the latest required combo is reported.
	/// </summary>
	public static void AddTcarIceRainComboInfo(int needCombo)
	{
		_TCarIceRainNeedCombo.Value = needCombo;
	}

	/// <summary>
	/// Clears the skill count and then offers each T-car skill in a fixed order. Only skills the
	/// vehicle has get a slot; slots are filled one after another and stop when the array is full.
	/// The meaning of param1 to param4, and whether the time is in seconds or milliseconds, differs
	/// between skills, as the argument lists show.
	/// </summary>
	public static void FillTCarSkillData(ref Protocol.TCarStatInfo stTCarStatInfo)
	{
		stTCarStatInfo.bSkillNum = 0;
		//EBT_TCarSwordStorm
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarSwordStorm,
		                  (ushort)_TCarSwordStormCount.Value,
		                  (uint)_TCarSwordStormAccumTime.Value,
		                  (uint)_TCarSwordStormDestroyNpcTotalCount.Value,
		                  (uint)_TCarSwordStormDestroyScore.Value,
		                  (uint)_TCarSwordStormDestroyNpcMaxCount.Value,
		                  (uint)_TCarSwordStormDestroyNpcMinCount.Value);
		//EBT_TCarPassiveSkillComboScoreIncrease
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarPassiveSkillComboScoreIncrease,
		                  (ushort)TCarComboScoreTriggerCount, 0,
		                  (uint)TCarComboCount,
		                  (uint)TCarExtraComboScore, 0, 0);
		//EBT_TCarAntiGravityBeam
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarAntiGravityBeam,
		                  (ushort)_TCarAntiGraBeamCount.Value,
		                  (uint)_TCarAntiGraBeamAccumTime.Value,
		                  (uint)_TCarAntiGraBeamDestroyNpcCount.Value,
		                  (uint)_TCarAntiGraBeamDestroyScore.Value,
		                  (uint)_TCarAntiGraBeamDestroyNpcMax.Value,
		                  (uint)_TCarAntiGraBeamDestroyNpcMin.Value);
		//EBT_TCar_Sword_Storm_DW
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarSwordStormDw,
		                  (ushort)_TCarSwordStormCount.Value,
		                  (uint)_TCarSwordStormAccumTime.Value,
		                  (uint)_TCarSwordStormDestroyNpcTotalCount.Value,
		                  (uint)_TCarSwordStormDestroyScore.Value,
		                  (uint)_TCarSwordStormDestroyNpcMaxCount.Value,
		                  (uint)_TCarSwordStormDestroyNpcMinCount.Value);
		//EBT_TCar_Clone Beast
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarCloneBeast,
		                  (ushort)_TCarCloneBeastCount.Value,
		                  (uint)_TCarCloneBeastAccumTime.Value,
		                  (uint)_TCarCloneBeastSucCount.Value,
		                  (uint)_TCarCloneBeastMaxCombo.Value,
		                  (uint)_TCarCloneBeastAccumCombo.Value,
		                  (uint)_TCarCloneBeastMaxTime.Value);
		//EBT_TCar_IceRain
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarIceRain,
		                  (ushort)_TCarIceRainCount.Value,
		                  (uint)_TCarIceRainAccumTime.Value,
		                  (uint)_TCarIceRainMaxCombo.Value,
		                  (uint)_TCarIceRainAccumCombo.Value,
		                  (uint)_TCarIceRainNeedCombo.Value,
                          0);
		//EBT_TCar_WingFly
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarWingFly,
		                  (ushort)_TCarWingFlyCount.Value,
		                  (uint)_TCarWingFlyAccumTime.Value,
		                  (uint)_TCarWingFlyComboCount.Value,
		                  (uint)_TCarWingFlyComboTotalCount.Value,
		                  (uint)_TCarWingFlyMaxTime.Value,
		                  0);
		//EBT_TCarBoomerang
		FillTCarSkillData(stTCarStatInfo, EBufferType.EBT_TCarBoomerang,
		                  (ushort)_TCarBoomerangCount.Value,
		                  (uint)_TCarBoomerangAccumTime.Value,
		                  (uint)_TCarBoomerangDesrtoyNpcCount.Value,
		                  (uint)_TCarBoomerangDestroyNpcTotalCount.Value,
		                  (uint)_TCarBoomerangUseComboCount.Value,
		                  0) ;
	}
	/// <summary>
	/// Writes one skill entry at index bSkillNum and then advances it, but only when the vehicle
	/// has the skill and a free slot remains.
	/// </summary>
	static private void FillTCarSkillData(Protocol.TCarStatInfo stTCarStatInfo,
						          EBufferType bufferType,
						          ushort usedCount,
						          uint skillTime,
						          uint param1,
						          uint param2,
						          uint param3,
						          uint param4)
	{
		if (VehicleSkillBuffer.HasSkill(bufferType)&&
		    stTCarStatInfo.bSkillNum < stTCarStatInfo.astTCarSkillStatInfo.Length)
		{
			Protocol.TCarSkillStatInfo skillStat = stTCarStatInfo.astTCarSkillStatInfo[stTCarStatInfo.bSkillNum];
			skillStat.wSkillID = (ushort) bufferType;
			skillStat.wUsedCount = usedCount;
			skillStat.dwSkillTime = skillTime;
			skillStat.dwParam1 = param1;
			skillStat.dwParam2 = param2;
			skillStat.dwParam3 = param3;
			skillStat.dwParam4 = param4;
			++stTCarStatInfo.bSkillNum;
		}
	}
    /// <summary>
    /// Acts only when the paused state changes: going into pause stores the real time, and coming
    /// out of pause adds the real milliseconds since then to the checkpoint. For example, pausing
    /// at 100.0 s and resuming at 103.5 s adds 3500. Repeated calls with the same state change
    /// nothing.
    /// </summary>
    public static void Pause(bool bPause)
    {
        if (instance != null)
        {
            if (bPause && !instance.Paused)
            {
                instance.LastPauseTime = Time.realtimeSinceStartup;
            }
            else if (!bPause && instance.Paused)
            {
                instance.CurCheckPointData.dwPauseRealTime += (uint)((Time.realtimeSinceStartup - instance.LastPauseTime) * 1000);
            }

            instance.Paused = bPause;
        }
    }

    //Bossbattle相关统计
    public void AddBossBonusItem(uint Score)
    {
        // Counted only during the award phase of a boss event; it keeps the number of pickups, the
        // best single score and the total.
        if (instance != null && ssGameWorld.Instance.EventManager.IsInBossEvent() &&
            ssGameWorld.Instance.EventManager.GetCurBossEventState() == dfBossEvent.BossBattleState.AwardBattle)
        {
            instance.stBossBaseStatistics.stBonusAcc.dwDropItemPickNum++;
            if (Score > instance.stBossBaseStatistics.stBonusAcc.dwEachDropItemMaxScore)
                instance.stBossBaseStatistics.stBonusAcc.dwEachDropItemMaxScore = Score;
            instance.stBossBaseStatistics.stBonusAcc.dwDropItemTotalScore += Score;
        }
    }

    /// <summary>
    /// Nothing is counted while the skip-station animation plays. An NO2 score during the big-boost
    /// special goes only to Score and the big-boost total, and skips the per-type checkpoint slot
    /// and the car counters. Any other score goes into the checkpoint slot for its type (except the
    /// distance addition type), into Score, and into the counters its case names.
    /// </summary>
    public static void AddScore(ScoreType type, int subScore)
    {
        if (ssGameWorld.Instance.bIsInSkipGasStationAnim)
            return;

        if (type == ScoreType.ST_NO2 && ssBufferMgr.Instance != null && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST_SPECIAL))
        {
            Score += subScore;
            RCarBigBoostSpecialTotalScore += subScore;
        }
        else
        {
            // Indexes the checkpoint's per-type array by the ScoreType value, which UpdateGameData
            // declares as 35 entries long.
            if (instance != null && type != ScoreType.ST_DISTANCE_RCAR_ADD)
                instance.CurCheckPointData.ScoreType[(int)type] += (uint)subScore;

            Score += subScore;

            switch (type)
            {
                case ScoreType.ST_HELI_GUNNER:
                    DestroyedCarNum++;
                    ShootCarNum++;
                    break;
                case ScoreType.ST_NO2:
                    DestroyedCarNum++;
                    No2DestroyRecord++;
                    break;
                case ScoreType.ST_COLLISION:
                case ScoreType.ST_MISSILE:
                case ScoreType.ST_MACHINEGUN:
                case ScoreType.ST_ENERGY:
				case ScoreType.ST_DESTROY_COLLAR:
				case ScoreType.ST_RCAR_CTRASH:
                    DestroyedCarNum++;
                    break;
                case ScoreType.ST_DIAMOND:
                    CollectedDiamondNum++;
                    break;
                case ScoreType.ST_COMBO_SUB_SCORE:
				case ScoreType.ST_RCAR_COMBO_SUB_SCORE:
				case ScoreType.ST_RCAR_COMBO_CRIT_ADD:
				case ScoreType.ST_LASER_COMBO_SCORE:
                    TotalChaCount++;
                    TotalChaScore += subScore;

                    // With combo levels enabled, every combo score type except the plain one is
                    // also recorded as an item effect. ST_RCAR_COMBO_SUB_SCORE keeps the zero
                    // effect type.
                    if (ssGameWorld.EnableComboLevel && type != ScoreType.ST_COMBO_SUB_SCORE)
                    {
                        ENMRMITEMEFFECTINFO _itemType = (ENMRMITEMEFFECTINFO)0;
						if (type == ScoreType.ST_RCAR_COMBO_CRIT_ADD)
						{
							_itemType = ENMRMITEMEFFECTINFO.ENM_RM_ITEM_EFFECT_RCAR_COMBO_SCORE_CRIT;
						}
						else if (type == ScoreType.ST_LASER_COMBO_SCORE)
						{
							_itemType = ENMRMITEMEFFECTINFO.ENM_RM_ITEM_EFFECT_LASER;
						}
                        RelayModeManager.RecordVehicleItemEffectInfo(_itemType, 0f, subScore, 0);
                    }
                    break;
                case ScoreType.ST_HELI_GUNNER_END:
                    DestroyedHelicopterScore += subScore;
                    break;
                case ScoreType.ST_KILL_HELI_LOCKON:
                    DestroyedHelicopterScore += subScore;
                    DestroyedHelicopterNum++;
                    break;
                case ScoreType.ST_NORMAL_CHECK_POINT:
                    PassedCheckPointScore += subScore;
                    break;
                case ScoreType.ST_DISTANCE_RCAR_ADD:
                    TotalScoreRCarAddition += subScore;
                    break;
            }
        }
    }

	/// <summary>
	/// Only the extra part goes into Score; the original part goes to its own total.
	/// </summary>
	public static void AddLowGasAddScoreBufferScore(int ScoreOrigin, int ScoreAddExtra)
	{
		Score += ScoreAddExtra;
		LowGasAddScoreBufferAddScore.Value += ScoreOrigin;
	}

	// 每关的得到的随机道具
	public Dictionary<EBufferType, ItemPickInfo> levelPickRandomBox = new Dictionary<EBufferType, Protocol.ItemPickInfo>();

	/// <summary>
	/// Creates the per-checkpoint entry on first pickup with the type as its id. The run-wide count
	/// uses `++` and so depends on the keys Awake seeded.
	/// </summary>
	public static void AddPickRandomBox(EBufferType type)
	{
		if (instance != null) {
			if (!instance.levelPickRandomBox.ContainsKey(type)) {
				instance.levelPickRandomBox[type] = new ItemPickInfo();
				instance.levelPickRandomBox[type].dwItemID = (uint) type;
			}
			instance.levelPickRandomBox[type].wPickNum++;
			instance.totalTriggerCounts[type]++;
		}
	}

	private Dictionary<EBufferType, int> totalTriggerCounts = new Dictionary<EBufferType, int>();

	// bossBattle进入前和进入后的油量，结束后会上传给服务器
	private IntCrypto _iBeginBossGas = new IntCrypto(0);
	private IntCrypto _iWonBossGas = new IntCrypto(0);
	private IntCrypto _iUseNuclearBoomNum = new IntCrypto(0);

	public int iBeginBossGas {
		get {
			return _iBeginBossGas.Value;
		}
		set {
			_iBeginBossGas.Value = value;
		}
	}
	public int iWonBossGas {
		get {
			return _iWonBossGas.Value;
		}
		set {
			_iWonBossGas.Value = value;
		}
	}
	public int iUseNuclearBoomNum {
		get {
			return _iUseNuclearBoomNum.Value;
		}
		set {
			_iUseNuclearBoomNum.Value = value;
		}
	}
	/// <summary>
	/// Per-weapon damage keyed by a ushort id. UpdateGameData copies the values into arrays at each
	/// checkpoint close, and ClearCurBossData then empties the dictionaries.
	/// </summary>
	public Dictionary<ushort, BossDamageStatistics> BossDamageList = new Dictionary<ushort, BossDamageStatistics>();
	public Dictionary<ushort, PlayerDamageStatistics> PlayerDamageList = new Dictionary<ushort, PlayerDamageStatistics>();
	public BossBaseStatistics stBossBaseStatistics = new BossBaseStatistics();
    public Dictionary<uint, SpecialCollisionCarInfo> CollisionCarInfoList = new Dictionary<uint, SpecialCollisionCarInfo>();
	IntCrypto _iBossMinionBeginTime = new IntCrypto(0);
	IntCrypto _iBossStageBeginTime = new IntCrypto(0);
	IntCrypto _iDefeatBossTime = new IntCrypto(0);

	public int iBossMinionBeginTime {
		get {
			return _iBossMinionBeginTime.Value;
		}
		set {
			_iBossMinionBeginTime.Value = value;
		}
	}
	public int iBossStageBeginTime {
		get {
			return _iBossStageBeginTime.Value;
		}
		set {
			_iBossStageBeginTime.Value = value;
		}
	}
	public int iDefeatBossTime {
		get {
			return _iDefeatBossTime.Value;
		}
		set {
			_iDefeatBossTime.Value = value;
		}
	}
	public static int iLastUseNuclearTime {
		get {
			return _iLastUseNuclearTime.Value;
		}
		set {
			_iLastUseNuclearTime.Value = value;
		}
	}
	private static IntCrypto _iLastUseNuclearTime = new IntCrypto(0);
	public static int iBossChestNum {
		get {
			return _iBossChestNum.Value;
		}
		set {
			_iBossChestNum.Value = value;
		}
	}
	private static IntCrypto _iBossChestNum = new IntCrypto(0); 
	public static int iBossAttackValueMax {
		get {
			return _iBossAttackValueMax.Value;
		}
		set {
			_iBossAttackValueMax.Value = value;
		}
	}
	private static IntCrypto _iBossAttackValueMax = new IntCrypto(0);

	public static int iBossAttackValueMin {
		get {
			return _iBossAttackValueMin.Value;
		}
		set {
			_iBossAttackValueMin.Value = value;
		}
	}
    private static IntCrypto _iBossAttackValueMin = new IntCrypto(MinValue);

	public static int iBossAttackCount {
		get {
			return _iBossAttackCount.Value;
		}
		set {
			_iBossAttackCount.Value = value;
		}
	}
    private static IntCrypto _iBossAttackCount = new IntCrypto(0);

	public static int iBossAttackDeltaMax {
		get {
			return _iBossAttackDeltaMax.Value;
		}
		set {
			_iBossAttackDeltaMax.Value = value;
		}
	}
	private static IntCrypto _iBossAttackDeltaMax = new IntCrypto(0);

	public static int iPlayerAttackValueMin {
		get {
			return _iPlayerAttackValueMin.Value;
		}
		set {
			_iPlayerAttackValueMin.Value = value;
		}
	}
    private static IntCrypto _iPlayerAttackValueMin = new IntCrypto(MinValue);

	public static int iPlayerAttackValueMax {
		get {
			return _iPlayerAttackValueMax.Value;
		}
		set {
			_iPlayerAttackValueMax.Value = value;
		}
	}
	private static IntCrypto _iPlayerAttackValueMax = new IntCrypto(0);

	public static int iPlayerAttackCount {
		get {
			return _iPlayerAttackCount.Value;
		}
		set {
			_iPlayerAttackCount.Value = value;
		}
	}
	private static IntCrypto _iPlayerAttackCount = new IntCrypto(0);

	public static int iPlayerAttackDeltaMin {
		get {
			return _iPlayerAttackDeltaMin.Value;
		}
		set {
			_iPlayerAttackDeltaMin.Value = value;
		}
	}
    private static IntCrypto _iPlayerAttackDeltaMin = new IntCrypto(MinValue);

	public static int iPlayerAttackDeltaMax {
		get {
			return _iPlayerAttackDeltaMax.Value;
		}
		set {
			_iPlayerAttackDeltaMax.Value = value;
		}
	}
    private static IntCrypto _iPlayerAttackDeltaMax = new IntCrypto(0);

	public static float fPlayerHpLossMin {
		get {
			return _fPlayerHpLossMin.Value;
		}
		set {
			_fPlayerHpLossMin.Value = value;
		}
	}
	private static FloatCrypto _fPlayerHpLossMin = new FloatCrypto(0f);

	public static float fPlayerHpLossMax {
		get {
			return _fPlayerHpLossMax.Value;
		}
		set {
			_fPlayerHpLossMax.Value = value;
		}
	}
	private static FloatCrypto _fPlayerHpLossMax = new FloatCrypto(0f);

	/// <summary>
	/// The weapon id is truncated to ushort, so ids that differ by a multiple of 65536 share one
	/// entry. Damage is summed per weapon and into the total player injury, and the single-hit
	/// extremes are tracked across all weapons.
	/// </summary>
	public static void FillBossDamageData(uint _weaponId, uint _staticValue, uint _damageValue)
	{
		if (null != instance) {
			ushort _id = (ushort) _weaponId;
			if (!instance.BossDamageList.ContainsKey(_id)) {
				instance.BossDamageList.Add(_id, new BossDamageStatistics());
			}

            BossDamageStatistics data = instance.BossDamageList[_id];
			data.wWeaponID = _id;
            data.dwStaticValue += _staticValue;
            data.dwDamageValue += _damageValue;
			instance.stBossBaseStatistics.dwTotalPlayerInjury += _damageValue;
            iBossAttackValueMin = Mathf.Min(iBossAttackValueMin, (int)_damageValue);
            iBossAttackValueMax = Mathf.Max(iBossAttackValueMax, (int)_damageValue);
		}
	}

	/// <summary>
	/// Same per-weapon summing as the boss version, and it also counts each player attack.
	/// </summary>
	public static void FillPlayerDamageData(uint _weaponId, uint _staticValue, uint _damageValue)
	{
		if (null != instance) {
			ushort _id = (ushort) _weaponId;
			if (!instance.PlayerDamageList.ContainsKey(_id)) {
				instance.PlayerDamageList.Add(_id, new PlayerDamageStatistics());
			}

            PlayerDamageStatistics data = instance.PlayerDamageList[_id];
            data.wWeaponID = _id;
            data.dwStaticValue += _staticValue;
            data.dwDamageValue += _damageValue;
			iPlayerAttackValueMin = Mathf.Min(iPlayerAttackValueMin, (int)_damageValue);
			iPlayerAttackValueMax = Mathf.Max(iPlayerAttackValueMax, (int)_damageValue);
			iPlayerAttackCount++;
		}
	}

	/// <summary>
	/// Keeps the shortest and longest cooldown seen; the minimum starts from MinValue.
	/// </summary>
	public static void FillPlayerAttackCDTimeData(int CDTime)
	{
		if (null != instance) {
			iPlayerAttackDeltaMin = Mathf.Min(iPlayerAttackDeltaMin, CDTime);
			iPlayerAttackDeltaMax = Mathf.Max(iPlayerAttackDeltaMax, CDTime);
		}		
	}
    
    /// <summary>
    /// Creates the entry for a car id on its first appearance and counts each time that car
    /// appears.
    /// </summary>
    public static void AddCollisionCarGenerateNum(uint CarID)
    {
        if (null != instance)
        {
            if (!instance.CollisionCarInfoList.ContainsKey(CarID))
                instance.CollisionCarInfoList.Add(CarID, new SpecialCollisionCarInfo());

            SpecialCollisionCarInfo data = instance.CollisionCarInfoList[CarID];
            data.dwTotalGenNum++;
        }
    }
    /// <summary>
    /// Ignores car ids that AddCollisionCarGenerateNum has not registered. A positive hit adds
    /// damage and counts as valid; a zero hit counts as invalid; both count as hits. For example,
    /// hits of 0 and 120 give one invalid hit, one valid hit, two hits and 120 damage.
    /// </summary>
    public static void FillCollisionCarDamage(uint CarID, uint Damage)
    {
        if (null != instance && instance.CollisionCarInfoList.ContainsKey(CarID))
        {
            SpecialCollisionCarInfo data = instance.CollisionCarInfoList[CarID];
            if (Damage > 0)
            {
                instance.TotalCollisionCarDamage += Damage;
                data.dwValidHitNum++;
                data.dwTotalHitDamange += Damage;
                if (Damage < data.dwEachHitMinDamange)
                    data.dwEachHitMinDamange = Damage;
            }
            else
            {
                data.dwInvalidHitNum++;
            }
            data.dwTotalHitNum++;
        }
    }

    /// <summary>
    /// OnLevelUp calls this after UpdateGameData, so boss data covers one checkpoint. A new
    /// BossBaseStatistics object is created rather than reset, so the object already given to the
    /// closed checkpoint keeps its values.
    /// </summary>
    public static void ClearCurBossData()
    {
        if (instance != null)
        {
            instance.iBeginBossGas = 0;
            instance.iWonBossGas = 0;
            instance.iUseNuclearBoomNum = 0;
            instance.isPlayerJumping.Reset();
            instance.curJumpOverTime.Value = 0f;
            instance.stBossBaseStatistics = new BossBaseStatistics();
            instance.stBossBaseStatistics.stBossMinionInfo = new BossMinionInfo();
            instance.stBossBaseStatistics.stBonusAcc = new BonusAccInfo();
            instance.BossDamageList.Clear();
            instance.PlayerDamageList.Clear();
            instance.CollisionCarInfoList.Clear();
            instance.TotalCollisionCarDamage = 0;
            instance.iBossMinionBeginTime = 0;
            instance.iBossStageBeginTime = 0;
            instance.iDefeatBossTime = 0;
        }
    }
    /// <summary>
    /// Records the player's fuel in thousandths and the boss stage start time in level
    /// milliseconds.
    /// </summary>
    public static void BossGenerateInfo()
	{
		if (instance != null) {
            instance.iBeginBossGas = (int)(ssPlayerVehicle.Instance.Gas * 1000);
			instance.iBossStageBeginTime = (int) SinceLevelStartMilliSeconds;
		}
	}

    /// <summary>
    /// Index of the next speed sample. lastMileage starts at -1 so the threshold at 0 is passed by
    /// the first frame with positive mileage.
    /// </summary>
    private int speedSampleIndex;
    private float lastMileage = -1f;

	/// <summary>
	/// Runs every frame except during the skip-station animation.
	/// </summary>
	private void Update()
    {
        if (ssGameWorld.Instance.bIsInSkipGasStationAnim)
            return;

        float speed = player.Velocity.z;
        // Multiplying by 3.6 converts metres per second to km/h for the per-checkpoint record.
        float kmh = speed * 3.6f;

		// Top speed is recorded only while not drifting, outside award levels, and more than 2
		// seconds after lastDriftTime.
		if (CurCheckPointData != null && CurCheckPointData.wMaxSpeedRecord < kmh
		    && !player.DriftStatus && !ssPlayerVehicle.InAwardLevelStatus
		    && (Time.time - lastDriftTime) > 2f) {
			CurCheckPointData.wMaxSpeedRecord = (ushort) kmh;
		}

        if (fTotalMaxSpeed < speed)
            fTotalMaxSpeed = speed;

        if (player.IsJumping && !ssPlayerVehicle.InAwardLevelStatus)
            fJumpUpTotalTime += Time.deltaTime * 1000;

		if (GameWorld.m_GameTimeLineState != ssGameWorld.GameTimelineState.COUNT_DOWN
		    && !player.PossessData.bPossessNPC && !ssPlayerVehicle.InAwardLevelStatus
		    && !BossMgr.ExcludeMileage()) {
			// Fuel rate times 1000, kept as an int so it can be compared with iRaceFCMin.
			int gas = (int) (player.GasConsumeSpeed * 1000);

            if (iRaceFCMin > gas)
                iRaceFCMin = gas;
        }

        float curMileage = player.GetRunMileage();

		// Takes one sample when the mileage passes the next multiple of 2000 between two frames.
		// For example, at index 3 a move from 5950 to 6010 records a sample. Indices 0 to 19 give
		// at most 20 samples.
		if (speedSampleIndex <= 19 && curMileage > 2000 * speedSampleIndex && lastMileage < 2000 * speedSampleIndex) {
			astSpeedSamples.Add((byte) speed); speedSampleIndex++;
		}

        lastMileage = curMileage;
		//Boss统计
        if (ssGameWorld.Instance.IsInBossMode)
        {
            if (ssGameWorld.Instance.EventManager.IsInBossBattle())
            {
                // The player counts as jumping whenever its height differs from the track height;
                // the jump time is added both in milliseconds and in seconds.
                isPlayerJumping.Value = player.CachedTM.position.y != ssGameWorld.Instance.TrackHeight;
                if (isPlayerJumping.Value)
                {
                    stBossBaseStatistics.dwAccJumpOverTime += (uint)(Time.deltaTime * 1000);
                    curJumpOverTime.Value += Time.deltaTime;
                }
                // At the start or end of a jump, the time of the jump in progress is saved as a
                // possible new longest jump.
                if (isPlayerJumping.IsCurFrameStart)
                    StorePlayerMaxJumpOverTime();
                if (isPlayerJumping.IsCurFrameStop)
                    StorePlayerMaxJumpOverTime();
            }
            else if (curJumpOverTime.Value > 0)
            {
                StorePlayerMaxJumpOverTime();
            }
        }
	}

    /// <summary>
    /// Converts the current jump to milliseconds, keeps it if it is the longest, and always resets
    /// the counter (0.85 s gives 850).
    /// </summary>
    private void StorePlayerMaxJumpOverTime()
    {
        if (curJumpOverTime.Value > 0)
            stBossBaseStatistics.dwMaxOneJumpOverTime = (uint)Mathf.Max((int)stBossBaseStatistics.dwMaxOneJumpOverTime, (int)(curJumpOverTime.Value * 1000));
        curJumpOverTime.Value = 0;
    }

    private ContinuousBool isPlayerJumping = new ContinuousBool();
    private FloatCrypto curJumpOverTime = new FloatCrypto(0);
    //## 公共static函数
	public static void OnLevelUp(bool bNeedUpdateGameData = true)
	{
		if (instance != null) {
            if (bNeedUpdateGameData)
                UpdateGameData();

			CheckPointStatData newInfo = instance.CurCheckPointData = new CheckPointStatData();
            instance.CurCheckPointData.construct();

            if(ssGameWorld.EnableComboEnergyMode)
            {
                // Three add slots and three consume slots, matching the 0 to 2 type checks in
                // AddEnergy and TriggerEnergyBuffer. Minimums start at MinValue and maximums at 0.
                newInfo.dwAddPowerNum = 3;
                newInfo.astAddPowerEventCount = new Protocol.AddPowerEventCount[newInfo.dwAddPowerNum];
                for (int i = 0; i < 3; ++i) 
                {
                    if (newInfo.astAddPowerEventCount[i] == null) 
                    {
                        newInfo.astAddPowerEventCount[i] = new Protocol.AddPowerEventCount();
                    }
                    newInfo.astAddPowerEventCount[i].dwAddPowerEventNum = 0;
                    newInfo.astAddPowerEventCount[i].dwAddPowerValue = 0;
                    newInfo.astAddPowerEventCount[i].dwAddPowerMinValue = MinValue;
                    newInfo.astAddPowerEventCount[i].dwAddPowerMaxValue = 0;
                }

                newInfo.dwConsumePowerNum = 3;
                newInfo.astConsumePowerEventCount = new Protocol.ConsumePowerEventCount[newInfo.dwConsumePowerNum];
                for (int i = 0; i < 3; ++i) 
                {
                    if (newInfo.astConsumePowerEventCount[i] == null) 
                    {
                        newInfo.astConsumePowerEventCount[i] = new Protocol.ConsumePowerEventCount();
                    }
                    newInfo.astConsumePowerEventCount[i].dwConsumePowerEventNum = 0;
                    newInfo.astConsumePowerEventCount[i].dwConsumePowerValue = 0;
                    newInfo.astConsumePowerEventCount[i].dwConsumePowerMinValue = MinValue;
                    newInfo.astConsumePowerEventCount[i].dwConsumePowerMaxValue = 0;
                }
            }
            else
            {
                newInfo.dwAddPowerNum = 0;
                newInfo.dwConsumePowerNum = 0;
            }

			// Fuel is scaled by 1000 into a ushort; for example, 0.42 becomes 420.
			newInfo.wStageBeginGas = (ushort) (ssPlayerVehicle.Instance.Gas * 1000);

			ResetExtraComboScoreWhenUsingBuff();
			ResetOriginComboScoreWhenUsingBuff();

            ClearCurBossData();

			instance.m_CheckPointStatData.Add(instance.CurCheckPointData);
		}
	}
	
    /// <summary>
    /// Only checkpoints followed by another entry are measured, so the open last checkpoint returns
    /// 0. Mileage times 1000 is divided by the segment's milliseconds. For example, end times 30000
    /// and 75000 with a mileage of 900 give 900*1000/45000 = 20. It needs a live instance, and a
    /// zero segment time gives Infinity from the float division.
    /// </summary>
    public static float GetStationAverageSpeed(int level)
    {
        float avgSpeed = 0;
        if (level >= 0 && level < instance.m_CheckPointStatData.Count - 1)
        {
            uint segTime = 0;
            uint segMilage = 0;
            if (level == 0)
            {
                segTime = instance.m_CheckPointStatData[0].dwEndTime;
            }
            else
            {
                segTime = instance.m_CheckPointStatData[level].dwEndTime - instance.m_CheckPointStatData[level - 1].dwEndTime;
            }
            segMilage = instance.m_CheckPointStatData[level].dwMileage;

            avgSpeed = (float)segMilage * 1000 / (float)segTime;
        }
        return avgSpeed;
    }
    /// <summary>
    /// 将一些时间处理成UI上显示的格式
    /// </summary>
    private static void UpdateGameData(bool bGameOver = false)
    {
        if (instance == null)
            return;

        // Works on the record being closed; the code inside this block runs only when one is open.
        CheckPointStatData pcheckPointStatData = instance.CurCheckPointData;

        if (pcheckPointStatData != null)
        {
            // Level milliseconds at the close; GetStationAverageSpeed subtracts consecutive end
            // times.
            pcheckPointStatData.dwEndTime = SinceLevelStartMilliSeconds;

            pcheckPointStatData.bItemPickInfoNum = (byte)instance.levelPickRandomBox.Count;
            // Logs a warning above six kinds but still copies every entry into astItemPickInfo by
            // position.
            if (pcheckPointStatData.bItemPickInfoNum > 6)
            {
                ssLogger.LogWarning("Can't Pick More Than 6 kinds RandomItem!!");
            }
            int j = 0;
            foreach (var item in instance.levelPickRandomBox)
            {
                Protocol.ItemPickInfo _itemInfo = pcheckPointStatData.astItemPickInfo[j++];
                _itemInfo.dwItemID = item.Value.dwItemID;
                _itemInfo.wPickNum = item.Value.wPickNum;
            }
            instance.levelPickRandomBox.Clear();

            // Each figure below is the current total minus its lastStage* snapshot, and the
            // snapshots are moved forward afterwards.
            uint curTime = SinceLevelStartRealMilliSeconds;
            pcheckPointStatData.dwPastRealTime = curTime - lastStagePastRealTime;
            pcheckPointStatData.wDriftMilage = (ushort)(TotalDriftLength - lastStageDriftLength);
            if (ssGameWorld.Instance.IsInDFBossMode)
            {
                // In DF boss mode, mileage comes from the world distance instead of TotalMileage.
                pcheckPointStatData.dwMileage = (uint)(ssGameWorld.Instance.fCurDistance - lastBossDistance);
                lastBossDistance = (uint)ssGameWorld.Instance.fCurDistance;
            }
            else
                pcheckPointStatData.dwMileage = (uint)(TotalMileage - lastStageMileage);

            pcheckPointStatData.wGenerateItemNum = (ushort)(GenerateItemNum - lastStageGenerateItemNum);
            pcheckPointStatData.wCollisionCount = (ushort)(CollisionCount - lastStageCollisionCount);
            pcheckPointStatData.bGenerateTruckNum = (byte)(GenerateTowTruckNum - lastStageTowTruckNum);
            pcheckPointStatData.dwHelicopterTime = (uint)(fTotalHelicopterTime - lastStageHelicopterTime);
            // Fixed lengths declared for the arrays in the record; the combo-level array is
            // declared only when combo levels are enabled.
            pcheckPointStatData.bChaCountsLen = 15;
            pcheckPointStatData.bRelayChaStatLen = (byte)(ssGameWorld.EnableComboLevel ? 10 : 0);
            pcheckPointStatData.bPickGoldNumLen = 4;
            pcheckPointStatData.bScoreTypeLen = 35;
            pcheckPointStatData.wPassedFriendNum = (byte)(instance.wDefeatFriendNum - lastDefeatedFriendNum);

            // The snapshots move forward here, after every difference above has been computed.
            lastStageDriftLength = (uint)TotalDriftLength;
            lastStagePastRealTime = curTime;
            lastStageMileage = TotalMileage;
            lastStageAwardMileage = (ushort)AwardMileage;
            lastStageGenerateItemNum = GenerateItemNum;
            lastStageCollisionCount = CollisionCount;
            lastStageHelicopterTime = fTotalHelicopterTime;
            lastStageAwardTime = fTotalAwardStageTime;
            lastStageTowTruckNum = (uint)GenerateTowTruckNum;
            lastDefeatedFriendNum = instance.wDefeatFriendNum;
            
            // Recomputes the truck count from GenerateTruckCountThisLevel, which was also set to
            // GenerateTowTruckNum at the previous close.
            pcheckPointStatData.bGenerateTruckNum = (byte)(GenerateTowTruckNum - (long)instance.GenerateTruckCountThisLevel);

            // bossBattle进入前和进入后的油量，结束后会上传给服务器
            pcheckPointStatData.wBeginBossGas = (ushort)instance.iBeginBossGas;
            pcheckPointStatData.wWonBossGas = (ushort)instance.iWonBossGas;
            pcheckPointStatData.bBossWeaponNum = (byte)instance.BossDamageList.Count;
            // Copies the per-weapon values into the record by position, in dictionary order.
            BossDamageStatistics[] bossDamageStatisticsArray = new BossDamageStatistics[instance.BossDamageList.Values.Count];
            instance.BossDamageList.Values.CopyTo(bossDamageStatisticsArray, 0);
            for (int i = 0; i < bossDamageStatisticsArray.Length; i++)
            {
                pcheckPointStatData.astBossDamageStatistics[i] = bossDamageStatisticsArray[i];
            }
            
            // Assigns the object itself. ClearCurBossData later replaces
            // instance.stBossBaseStatistics with a new object rather than changing this one.
            pcheckPointStatData.stBossBaseStatistics = instance.stBossBaseStatistics;
            
            pcheckPointStatData.bPlayerWeaponNum = (byte)instance.PlayerDamageList.Count;
            PlayerDamageStatistics[] playerDamageStatisticsArray = new PlayerDamageStatistics[instance.PlayerDamageList.Values.Count];
            instance.PlayerDamageList.Values.CopyTo(playerDamageStatisticsArray, 0);
            for (int i = 0; i < playerDamageStatisticsArray.Length; i++)
            {
                pcheckPointStatData.astPlayerDamageStatistics[i] = playerDamageStatisticsArray[i];
            }
            
            pcheckPointStatData.wUseNuclearBoomNum = (ushort)instance.iUseNuclearBoomNum;
            pcheckPointStatData.wBossRefuelGas = (ushort)(ssPlayerVehicle.Instance.Gas * 1000);
            pcheckPointStatData.dwBossMinionBeginTime = (uint)instance.iBossMinionBeginTime;
            pcheckPointStatData.dwBossStageBeginTime = (uint)instance.iBossStageBeginTime;
            pcheckPointStatData.dwDefeatBossTime = (uint)instance.iDefeatBossTime;

            pcheckPointStatData.stCollisionCarStatistics.dwCollisionCarNum = (uint)instance.CollisionCarInfoList.Values.Count;
            SpecialCollisionCarInfo[] specialCollisonCarInfoArray = new SpecialCollisionCarInfo[instance.CollisionCarInfoList.Values.Count];
            instance.CollisionCarInfoList.Values.CopyTo(specialCollisonCarInfoArray, 0);
            for (int i = 0; i < specialCollisonCarInfoArray.Length; i++)
            {
                pcheckPointStatData.stCollisionCarStatistics.astSpecialCollisionCarInfo[i] = specialCollisonCarInfoArray[i];
            }
            pcheckPointStatData.stCollisionCarStatistics.dwTotalDamange = instance.TotalCollisionCarDamage;

            //count from last checkpoint
            pcheckPointStatData.dwFrontCollisionCount = (uint)(FrontCollisionCount.Value - LastCheckPointFrontCollisionCount.Value);
            LastCheckPointFrontCollisionCount.Value = FrontCollisionCount.Value;

            pcheckPointStatData.iCPRaceLeftCount = iRaceLeftCount - LastCheckPointRaceLeftCount.Value;
            pcheckPointStatData.iCPRaceRightCount = iRaceRightCount - LastCheckPointRaceRightCount.Value;
            pcheckPointStatData.iCPRaceJumpCount = totalJumpCount - LastCheckPointJumpCount.Value;
            LastCheckPointRaceLeftCount.Value = iRaceLeftCount;
            LastCheckPointRaceRightCount.Value = iRaceRightCount;
            LastCheckPointJumpCount.Value = totalJumpCount;

            if ((bool)ssPlayerVehicle.Instance)
            {
                pcheckPointStatData.bHasMotorRleayState = ssPlayerVehicle.Instance.IsGhostRider ? (byte)1 : (byte)0;
            }
            else
            {
                pcheckPointStatData.bHasMotorRleayState = 0;
            }

            //狂暴赛车模式特有道具增加的积分统计
            pcheckPointStatData.dwRCarCPExtraComboScore += (uint)GetExtraComboScoreWhenUsingBuff(EBufferType.EBT_GASSTATION_COMBOSCORE);
            pcheckPointStatData.dwRCarAngryExtraComboScore += (uint)GetExtraComboScoreWhenUsingBuff(EBufferType.EBT_FURY_GALLOP);
            pcheckPointStatData.dwRCarGhostExtraComboScore += (uint)GetExtraComboScoreWhenUsingBuff(EBufferType.EBT_GHOST_COMBO_SCORE);
            pcheckPointStatData.bRCarHasAccEnergyScoreSkill = (byte)(VehicleSkillBuffer.HasSkill(EBufferType.EBT_COMBO_ACCUMULATE) ? 1 : 0);
            pcheckPointStatData.bRCarHasNpcToPennyScoreSkill = (byte)(VehicleSkillBuffer.HasSkill(EBufferType.EBT_NPC_TO_PANNY) ? 1 : 0);

        }

        // Runs even when no record is open, so the truck baseline still moves forward.
        instance.GenerateTruckCountThisLevel = GenerateTowTruckNum;
    }

    /// <summary>
    /// 放到所有的GameData统计都已经统计到了CheckPointStatData对象的时候才调用这个方法
    /// </summary>
    public static void OnGameFinish()
    {
        // Closes the last record without opening a new one.
        UpdateGameData(true);
    }

    /// <summary>
    /// TotalGameTime at the most recent combo of 1, used to time how long it took to reach a new
    /// best combo.
    /// </summary>
    private static IntCrypto Cha1StartTime = new IntCrypto(0);

    /// <summary>
    /// A combo of 1 records the start time. A new best combo also records how long it took, in
    /// TotalGameTime milliseconds: for example, a combo of 1 at 10000 and a new best of 6 at 14500
    /// gives 4500. Counts by level are capped at 10 and the plain counts at 15. The combo must be
    /// at least 1, or the index would be -1.
    /// </summary>
    public static void AddCha(int combo ,ChaLevelType eChaLevelType = ChaLevelType.Normal)
    {
		if (instance != null) 
        {
            //过关相关数据统计
            RelayModeManager.CheckChaMaxPerfectCount(combo, eChaLevelType);

            if (combo == 1)
            {
                Cha1StartTime.Value = (int) TotalGameTime;
            }

            if (combo > MaxComboChaCount)
            {
                MaxComboChaCount = combo;
                MaxComboChaCountTime = (int) TotalGameTime - Cha1StartTime.Value;
            }

            if(ssGameWorld.EnableComboLevel)
            {
                int _realLevel = combo;
                if(_realLevel > 10)
                    _realLevel = 10;

                switch (eChaLevelType)
                {
                    case ChaLevelType.Good:
                        instance.CurCheckPointData.astRelayChaStatInfoArray[_realLevel - 1].bGoodChaNum++;
                        break;
                    case ChaLevelType.Great:
                        instance.CurCheckPointData.astRelayChaStatInfoArray[_realLevel - 1].bGreatChaNum++;
                        break;
                    case ChaLevelType.Perfect:
                        instance.CurCheckPointData.astRelayChaStatInfoArray[_realLevel - 1].bPerfectChaNum++;
                        break;
                }
            }

            //正常的怒气积分统计
            // 最高15连
            if (combo > 15)
            {
                combo = 15;
            }
            instance.CurCheckPointData.ChaCounts[combo - 1]++;
        }
    }

	/// <summary>
	/// This and the following one-line counters write into the open record; they check `instance`
	/// but not CurCheckPointData.
	/// </summary>
	public static void IncStageCarCount()
	{
		if (instance != null)
			instance.CurCheckPointData.wTotalCarCount++;
	}

	public static void IncPassedCarNumNear()
	{
        if (instance != null)
            instance.CurCheckPointData.wPassedCarNumNear++;
	}
	
    public static void IncPassedCarNumFar()
	{
        if (instance != null)
            instance.CurCheckPointData.wPassedCarNumFar++;
	}

	/// <summary>
	/// Every ruby goes to the checkpoint, and it is also counted as a flying pickup when the player
	/// is flying.
	/// </summary>
	public static void AddRuby()
	{
		if (instance != null)
		{
		    instance.CurCheckPointData.wCollectRubyNum++;
		    if (instance.player.FlyStatus)
		    {
		        FlyModePickRubyNum++;
		    }
		}
	}
	
    /// <summary>
    /// deltaTime is in seconds: gaps of 5 or more are counted, and the largest gap is kept in
    /// milliseconds. For example, 6.2 adds one to the count and raises the maximum to 6200.
    /// </summary>
    public static void AddComboInterval(float deltaTime)
    {
        if (instance != null)
        {
            if (deltaTime >= 5)
                instance.CurCheckPointData.wLargeComboIntervalCount++;
            if (instance.CurCheckPointData.dwMaxComboInterval < deltaTime * 1000)
                instance.CurCheckPointData.dwMaxComboInterval = (uint)(deltaTime * 1000);
        }
    }

    //私有统计方法
    static IntCrypto flyPickGoldOnce = new IntCrypto(0);
    //记录当次飞行模式下的
    public static int m_FlyModePickGoldOnce {
        get {
            return flyPickGoldOnce.Value;
        }
        set {
            flyPickGoldOnce.Value = value;
        }
    }

	/// <summary>
	/// Run totals and the UI update happen even without an instance. With one, the pickup is also
	/// counted under its type: 1, 10 and 20 have their own types, and any other value counts as a
	/// magnet pickup (for example, 5).
	/// </summary>
	public static void PickGold(int GoldValue)
    {
        TotalCoinCount += GoldValue;
        if (MenuComponent<MenuInGame>.HasInstance)
            MenuComponent<MenuInGame>.Instance.goldAddOil.AddGold(GoldValue);
        VehicleSkillBuffer.PerformSkill(EBufferType.EBT_EATGOLDADDOIL);

        if (instance != null)
        {
            if (instance.player.MagneticMode)
                AddGain(BufferGainType.BGT_MAGNETIC_GOLD, GoldValue);

            if (instance.player.FlyStatus && !instance.player.bTargetJumping)
            {
                FlyModePickGoldNum += GoldValue;
                m_FlyModePickGoldOnce += GoldValue;
            }

            ENM_GAME_GOLD_TYPE eGoldType = ENM_GAME_GOLD_TYPE.ENM_GAME_GOLD_SINGLE;
            if (GoldValue == 1)
                eGoldType = ENM_GAME_GOLD_TYPE.ENM_GAME_GOLD_SINGLE;
            else if (GoldValue == 10)
                eGoldType = ENM_GAME_GOLD_TYPE.ENM_GAME_GOLD_STACK10;
            else if (GoldValue == 20)
                eGoldType = ENM_GAME_GOLD_TYPE.ENM_GAME_GOLD_STACK20;
            else
                eGoldType = ENM_GAME_GOLD_TYPE.ENM_GAME_GOLD_MAGNET;
            instance.CurCheckPointData.PickGoldNum[(byte)eGoldType]++;
        }
    }

    public static void IncAwardLevelTimes()
    {
    }
    
    /// <summary>
    /// Updates the byte counter on the component, not the checkpoint record.
    /// </summary>
    public static void IncDriftTimes()
	{
        if (instance != null)
            instance.bDriftCount++;
	}
	
    public static void IncHelicopterTimes()
	{
        if (instance != null)
            instance.CurCheckPointData.bHelicopterNum++;
	}
    
    public static void IncDestroyHelicopterTimes()
	{
        if (instance != null)
            instance.CurCheckPointData.bDestroyedHelicopterNum++;
	}
    
    public static void IncPerfectDogeNum()
	{
        if (instance != null)
            instance.CurCheckPointData.bPerfectDodgeNum++;
	}
    
    public static void IncProvCarNum()
	{
        if (instance != null)
            instance.CurCheckPointData.bNPCCarNum++;
	}
    
    public static void IncDefeatProvCarNum()
	{
        if (instance != null)
            instance.CurCheckPointData.bDefeatNPCCarNum++;
	}

    public static void IncHijackTruckNum()
	{
        if (instance != null)
            instance.CurCheckPointData.bHijackTruckNum++;
	}

    public static void IncRockModeCount()
	{
        if (instance != null)
            instance.CurCheckPointData.bRockModeCount++;
	}
    
    /// <summary>
    /// Time and mileage are converted to thousandths. The rock counts are added as ushort, so
    /// totals above 65535 wrap.
    /// </summary>
    public static void AddRockInformation(float deltaRockModeTime, float deltaRockModeMileage, int deltaTotalRockNum, int deltaHitRockNum, int deltaDodgeRockNum)
	{
        if (instance != null)
        {
            instance.CurCheckPointData.dwRockModeTime += (uint) (deltaRockModeTime * 1000);
            instance.CurCheckPointData.dwRockModeMilage += (uint) (deltaRockModeMileage * 1000);
            instance.CurCheckPointData.wTotalRockNum += (ushort) deltaTotalRockNum;//添加陨石的数量
            instance.CurCheckPointData.wHitRockNum += (ushort) deltaHitRockNum;//撞上陨石的数量
            instance.CurCheckPointData.wDodgeRockNum += (ushort) deltaDodgeRockNum;//躲过的陨石数
        }
	}

    public static void IncFlyModeCount()
	{
        if (instance != null)
            instance.CurCheckPointData.bFlyModeCount++;
	}

	/// <summary>
	/// Reports one entry for each equipped gem skill among the four known ids, in dictionary order,
	/// and skips other ids. Entries are filled one after another and the number filled is stored at
	/// the end.
	/// </summary>
	public static void FillGemData(ref Protocol.EndGameData endGameData)
	{
		int index = 0;
		foreach (ushort skillID in ssGameData.m_GemSkills.Keys) {
			if (skillID == (ushort) StoneSkillID.KCRUSH) {
				endGameData.astStoneSkillStat[index].wSkillID = (ushort) StoneSkillID.KCRUSH;
				endGameData.astStoneSkillStat[index].dwStatPara1 = (uint) ComboTriggerGhostCount;
				index++;
			} else if (skillID == (ushort) StoneSkillID.KKNOCK) {
				endGameData.astStoneSkillStat[index].wSkillID = (ushort) StoneSkillID.KKNOCK;
				endGameData.astStoneSkillStat[index].dwStatPara1 = (uint) HijackTrunkTriggerBoostCount;
				index++;
			} else if (skillID == (ushort) StoneSkillID.KERUSH) {
				endGameData.astStoneSkillStat[index].wSkillID = (ushort) StoneSkillID.KERUSH;
				endGameData.astStoneSkillStat[index].dwStatPara1 = (uint) PickupGoldDoubleCount;
				index++;
			} else if (skillID == (ushort) StoneSkillID.KGOLD) {
				endGameData.astStoneSkillStat[index].wSkillID = (ushort) StoneSkillID.KGOLD;
				endGameData.astStoneSkillStat[index].dwStatPara1 = (uint) ComboCoinCount;
				index++;
			}
		}
		endGameData.bStoneSkillStatNum = (byte) index;
	}
}
