using System;
using System.Collections.Generic;
using System.Collections;

using Tencent.iMSDK;

using Protocol;
using UnityEngine;
using Object=System.Object;

public class ssPlayerInfo
{
    // Data
    BoolCrypto _NoCrack = new BoolCrypto(true);
	public static PlayerBaseInfo m_SelfPlayerBaseInfo = null;
    public static uint ID;
    public static GENDER Gender;
    public static string NickName;
    public static string Portrait;
    public static int CameraID;
    /// <summary>
    /// Holds the friend invitation reply. It is null until fetched and is cleared on reset and
    /// logout.
    /// </summary>
    public Protocol.CSResFriendGetInvitationInfoPara m_stFriendInvitationInfo;
    public bool m_bRandItemActed = false;
    public uint m_LastPassPlayerID = 0;
    
    public int m_LastRank = 0;
    public float BuyInGameRatio = 1f;
    public uint FirstBuyGasTrophyPrice = 10;
    public uint FirstBuyGasGoldPrice = 2000;

	/// <summary>
	/// Seconds between automatic balance refreshes, which is 2 hours.
	/// </summary>
	const float RefreshBalanceInterval = 7200.0f;

    static IntCrypto _startGameRandSeed = new IntCrypto(0);
    public static int StartGameRandSeed
    {
        get
        {
            // A zero seed is replaced lazily with a random value in [1, 65535). The int overload
            // of Random.Range excludes the maximum, so the result is 1 to 65534.
            if (0 == _startGameRandSeed.Value)
            {
                ssLogger.LogWarning("Random seed is zero!!!");
                _startGameRandSeed.Value = UnityEngine.Random.Range(1, 65535);
            }

            return _startGameRandSeed.Value;
        }

        // Any assigned value is replaced by a fresh random seed. Assigning is a reseed request,
        // not a way to set a chosen value.
        set
        {
            _startGameRandSeed.Value = UnityEngine.Random.Range(1, 65535);
        }
    }    
    static IntCrypto _GameUseGasRandSeed = new IntCrypto(0);
    public static int GameUseGasRandSeed
    {
        get
        {
            if (0 == _GameUseGasRandSeed.Value)
            {
                ssLogger.LogWarning("Random seed is zero!!!");
                _GameUseGasRandSeed.Value = UnityEngine.Random.Range(1, 65535);
            }

            return _GameUseGasRandSeed.Value;
        }

        set
        {
            _GameUseGasRandSeed.Value = UnityEngine.Random.Range(1, 65535);
        }
    }

    static IntCrypto _GameBuyGasRandSeed = new IntCrypto(0);
    public static int GameBuyGasRandSeed
    {
        get
        {
            if (0 == _GameBuyGasRandSeed.Value)
            {
                ssLogger.LogWarning("Random seed is zero!!!");
                _GameBuyGasRandSeed.Value = UnityEngine.Random.Range(1, 65535);
            }

            return _GameBuyGasRandSeed.Value;
        }

        set
        {
            _GameBuyGasRandSeed.Value = UnityEngine.Random.Range(1, 65535);
        }
    }

    public static float NextRefreshBalanceTime = 0;

    public static ssPlayerInfo Instance
    {
        get
        {
            if (ssGame.Instance == null)
            {
                return null;
            }           
            return ssGame.Instance.m_PlayerInfo;
        }
    }

    private static PlayWorld m_currentPlayworld = PlayWorld.None;
    private static PlayWorld _playWorld = PlayWorld.None;
    public static PlayWorld playWorld
    {
        get{
            return _playWorld;
        }
        // Background music changes only when the world actually changes. Fog is applied on every
        // set, and it is off only in the drift world.
        set{
            _playWorld = value;
            if(m_currentPlayworld != _playWorld)
            {
                m_currentPlayworld = _playWorld;
                if(_playWorld == PlayWorld.DriftWorld)
                {
                    ssAudioManager.PlayBGM(BGStatus.BGS_DriftWorld_GARAGE);
                }
                else
                {
                    ssAudioManager.PlayBGM(BGStatus.BGS_GARAGE);
                }
            }
            if(_playWorld == PlayWorld.DriftWorld)
            {
                RenderSettings.fog = false;
            }
            else
            {
                RenderSettings.fog = true;
            }
        }
    }
    public static bool HasChangeWorld = false;

    public static GameMode m_RaceMode = GameMode.Challenge;
    public static LevelType m_LevelType = LevelType.LevelType_NULL;
    public static int QQVipLevel = 0;

    public static byte playerCountry = (byte)ENMCOUNTRY.ENMCOUNTRY_CN;

    static IntCrypto _CurVehicleID = new IntCrypto((int)BinTable.VehicleSet.PRIMARYKEY.ID_10040);
    public static uint CurVehicleID{
        get{
            return (uint)(_CurVehicleID.Value);
        }
        set{
            _CurVehicleID.Value = (int)value;
        }
    }
    // 存储PVP技能栏
    static IntCrypto _CurVehiclePVPSkillSlot = new IntCrypto(0);
    public static uint CurVehiclePVPSkillSlot{
        get {
            return (uint)(_CurVehiclePVPSkillSlot.Value);
        }
        set{
            _CurVehiclePVPSkillSlot.Value = (int)value;
        }
    }

    static IntCrypto _CurRacerID = new IntCrypto((int)BinTable.Racer.PRIMARYKEY.ID_20001);
    public static uint CurRacerID{
        get{
            return (uint)(_CurRacerID.Value);
        }
        set{
            _CurRacerID.Value = (int)value;
        }
    }

    static IntCrypto _NotInGameVehicleID = new IntCrypto((int)BinTable.VehicleSet.PRIMARYKEY.ID_10040);
    private static uint NotInGameVehicleID{
        get{
            return (uint)(_NotInGameVehicleID.Value);
        }
        set{
            _NotInGameVehicleID.Value = (int)value;
        }
    }

    static IntCrypto _NotInGameRacerID = new IntCrypto((int)BinTable.Racer.PRIMARYKEY.ID_20001);
    private static uint NotInGameRacerID{
        get{
            return (uint)(_NotInGameRacerID.Value);
        }
        set{
            _NotInGameRacerID.Value = (int)value;
        }
    }

    static IntCrypto _CurWeaponID = new IntCrypto(40001);
    public static uint CurWeaponID{
        get{
            return (uint)(_CurWeaponID.Value);
        }
        set{
            _CurWeaponID.Value = (int)value;
        }
    }

    public static void SaveNotInGameVehicleAndRacerID()
    {
        NotInGameVehicleID = CurVehicleID;
        NotInGameRacerID = CurRacerID;
    }

    public static void RecoverNotInGameVehicleAndRacerID()
    {
        CurVehicleID = NotInGameVehicleID;
        CurRacerID = NotInGameRacerID;
    }
    
    
    // 玩家数据
	
    static IntCrypto _Tire = new IntCrypto();
	static IntCrypto _dwPhysicalPoint = new IntCrypto();
	static IntCrypto _dwTodayPhysicalPointBuyNum = new IntCrypto();
	static IntCrypto _dwMaxPhysicalPoint = new IntCrypto(0);
	
	static IntCrypto _dwSilverCoin = new IntCrypto();
	static IntCrypto _dwDriftSweepTicket = new IntCrypto();
	static IntCrypto _dwRedTrophy = new IntCrypto();
	static LongCrypto _dwExp = new LongCrypto();
	static IntCrypto _dwCarTeamLv = new IntCrypto();
	
	static IntCrypto _Trophy = new IntCrypto();
	static IntCrypto _Gold = new IntCrypto();
	static IntCrypto _Energy = new IntCrypto();
	static IntCrypto _BuyEnergyRemainNum = new IntCrypto();
	static IntCrypto _RecvEnergyRemainNum = new IntCrypto();
    static IntCrypto _KeyNum = new IntCrypto();
    static IntCrypto _WorldSpeakerNum = new IntCrypto();
	

	static IntCrypto _StationTicket = new IntCrypto();
	static IntCrypto _PVPTicket = new IntCrypto();
	static IntCrypto _FireSeedExplorePoint = new IntCrypto();
	static IntCrypto _SweepTicket = new IntCrypto();
	static IntCrypto _Point = new IntCrypto();
	static LongCrypto _Exp = new LongCrypto();
	static IntCrypto _TodayTCarPartBuyNum = new IntCrypto();
	static IntCrypto _TodaySilverBuyNum = new IntCrypto();
	static IntCrypto _TodaySilverExchangeNumByGold = new IntCrypto();
	static IntCrypto _NewCoinFromCarDeposeNum = new IntCrypto();

    public static ulong UITutorialFlag = 0;
    
    public static List<Protocol.RacerInfo> m_astRacerInfo = new List<Protocol.RacerInfo>();
    
    public static Dictionary<uint, ssRacerInfo> m_RacerList = new Dictionary<uint, ssRacerInfo>();
        
    public static int Tire {
        get { return _Tire.Value; }
        set { _Tire.Value = value; }
    }
	
	public static int dwPhysicalPoint {
		get { return _dwPhysicalPoint.Value; }
		set { _dwPhysicalPoint.Value = value; }
	}
	
	public static int dwTodayPhysicalPointBuyNum {
		get { return _dwTodayPhysicalPointBuyNum.Value; }
		set { _dwTodayPhysicalPointBuyNum.Value = value; }
	}
	
	public static int dwMaxPhysicalPoint {
		get { return _dwMaxPhysicalPoint.Value; }
		set { _dwMaxPhysicalPoint.Value = value; }
	}
	
	public static int dwSilverCoin {
		get { return _dwSilverCoin.Value; }
		set { _dwSilverCoin.Value = value; }
	}
	
	public static int dwDriftSweepTicket {
		get { return _dwDriftSweepTicket.Value; }
		set { _dwDriftSweepTicket.Value = value; }
	}
	
	public static int dwRedTrophy {
		get { return _dwRedTrophy.Value; }
		set { _dwRedTrophy.Value = value; }
	}
	
	public static long dwExp {
		get { return _dwExp.Value; }
		set
		{
			_dwExp.Value = value;
			if(dwCarTeamGradeData.m_DriftExp != null && value >= 0)
			{
				// m_DriftExp is taken as sorted by ullMinExp ascending. A level is found when
				// value lies in [min of i, min of i+1). The last entry is handled below because it
				// has no upper bound. Example: mins 0, 100, 300 with value 150 gives the level of
				// the entry at 100.
				for(int i = 0; i < dwCarTeamGradeData.m_DriftExp.Count-1; i++)
				{				
					if(value >= (long)dwCarTeamGradeData.m_DriftExp[i].ullMinExp && (long)value < (long)dwCarTeamGradeData.m_DriftExp[i+1].ullMinExp)
					{
						dwCarTeamLv = dwCarTeamGradeData.m_DriftExp[i].iLevel;
						return;
					}
				}
				// Experience at or above the highest threshold gets the top level. With fewer than
				// two entries the level stays unchanged. Negative values also leave the level
				// unchanged.
				if(dwCarTeamGradeData.m_DriftExp.Count > 1 && value >= (long)dwCarTeamGradeData.m_DriftExp[dwCarTeamGradeData.m_DriftExp.Count-1].ullMinExp)
				{
					dwCarTeamLv = dwCarTeamGradeData.m_DriftExp[dwCarTeamGradeData.m_DriftExp.Count-1].iLevel;
				}
			}
		}
	}
	
	/// <summary>
	/// Setting the level also sets dwMaxPhysicalPoint from the matching entry. dwExp therefore
	/// updates both the level and the maximum, in that order.
	/// </summary>
	public static int dwCarTeamLv {
		get { return _dwCarTeamLv.Value; }
		set
		{
			_dwCarTeamLv.Value = value;
			if(dwCarTeamGradeData.m_DriftExp != null)
			{
				for(int i = 0; i < dwCarTeamGradeData.m_DriftExp.Count; i++)
				{
					if(value == dwCarTeamGradeData.m_DriftExp[i].iLevel)
					{
						dwMaxPhysicalPoint = (int)dwCarTeamGradeData.m_DriftExp[i].dwMaxPhysicalPoint;
					}
				}
			}
		}
	}
	
	public static int Trophy {
        get { return _Trophy.Value; }
        set { _Trophy.Value = value; }
    }

	public static int Gold {
        get { return _Gold.Value; }
        set { _Gold.Value = value; }
    }
    	
	public static int Energy {
        get { return _Energy.Value; }
        set { _Energy.Value = value; }
    }

    public static int BuyEnergyRemainNum {
        get { return _BuyEnergyRemainNum.Value; }
        set { _BuyEnergyRemainNum.Value = value; }
    }
    
    public static int RecvEnergyRemainNum {
        get { return _RecvEnergyRemainNum.Value; }
        set { _RecvEnergyRemainNum.Value = value; }
    }
    
    public static int KeyNum {
        get { return _KeyNum.Value; }
        set { _KeyNum.Value = value; }
    }
    
    public static int WorldSpeakerNum {
        get { return _WorldSpeakerNum.Value; }
        set {
            _WorldSpeakerNum.Value = value;
            ssChatData.SetSpeakerCnt(value);
        }
    }
    
	public static int StationTicket {
        get { return _StationTicket.Value; }
        set { _StationTicket.Value = value; }
    }

	public static int PVPTicket {
        get { return _PVPTicket.Value; }
        set { _PVPTicket.Value = value;}
    }

	public static int FireSeedExplorePoint {
        get { return _FireSeedExplorePoint.Value; }
        set { _FireSeedExplorePoint.Value = value; }
    }

	public static int SweepTicket {
        get { return _SweepTicket.Value; }
        set { _SweepTicket.Value = value; }
    }

	public static int Point {
        get { return _Point.Value; }
        set { _Point.Value = value; }
    }
    
	public static long Exp {
        get { return _Exp.Value; }
        set { _Exp.Value = value; }
    }
	
	public static int Level
	{
		get{ return ssPlayerProfile.Instance.CalcLevel(_Exp.Value); }
	}
	
	public static int TodayTCarPartBuyNum {
		get { return _TodayTCarPartBuyNum.Value; }
        set { _TodayTCarPartBuyNum.Value = value; }
	}
	
    public static int TodaySilverBuyNum
    {
    	get { return _TodaySilverBuyNum.Value; }
    	set { _TodaySilverBuyNum.Value = value; }
    }
    
    public static int TodaySilverExchangeNumByGold 
    {
        get{ return _TodaySilverExchangeNumByGold.Value; }
        set{ _TodaySilverExchangeNumByGold.Value = value; }
    }
    
    public static int NewCoinFromCarDeposeNum
    {
        get { return _NewCoinFromCarDeposeNum.Value; }
        set { _NewCoinFromCarDeposeNum.Value = value; }
    }

    // Network Data
	public static int feedbackCount = 0;
	
    public bool NoCrack {
        get { return _NoCrack.Value; }
        set { _NoCrack.Value = value; }
    }
    public VehiclePhyParam RemoteVehiclePhyParam { get; set; }
    public StartGameData StartGameDataParam { get; set; }
    public DFModeVisibleInfo FriendRelayDFModePara { get; set; }
    
    private Queue<SingleTask> mTaskQueue = new Queue<SingleTask>(10);
	private Queue<SingleTask> mADTaskQueue = new Queue<SingleTask>(2);
    public bool IsTaskRunning {
        get {
            // A task counts as running only while one is current and more are queued.
            return (mTaskQueue.Count > 0) && (mCurrentTask != SingleTask.None);
        }
    }
    
    static bool isFirstMonthLogin = true;
    static bool bInGameGetTrophy = false;

    public enum LevelType
    {
        LevelType_NULL = -1,
        LevelType_COMMON = 0,
        LevelType_ELITE = 1,
        LevelType_NORMAL = LevelType_COMMON,
    }

    public enum SingleTask {
        None    = 0,
        InputCode = 1,
        SetProfile = 2,
        WeekRank = 3,
        DailyReward = 4,
        TotalLogin = 5,
        ShowAd = 6,
        ShowWrodAD = 7,
		ShowMarketAd = 8,
        ShowNews = 9,
        FriendChallengeInfo = 10,
        FriendInvitationInfo = 11,
		GetMailHeart = 12,
		GetMailSys = 13,
		GetMailGuild = 14,
        GetMailDriftWorld = 15,
        GetMailCdkey = 16,
        GetTaskList = 17,
        GetMailEnergy = 18,
		GetStarModeCfg = 19,
        VehicleChanged = 20,
        FireSeedInfo = 21,
        BindAward   = 22,
        UITutorial = 23,
        GetGlobalConfig = 24,
    }
    
    private SingleTask mCurrentTask = SingleTask.None;
    private SingleTask m_CurrentADTask = SingleTask.None;
    
    public bool IsNeedShowWeekRank = false;

    private CSResGetContinuedLoginAwardPara continuedLoginTaskInfo;
    private Protocol.MonthAccLoginTaskInfo accLoginTaskInfo;
    private SendFriendHeartDelegate onSendFriendHeart;
    public static string ActivityAD = null;
    public static CSResGetFloatingLayerADPara AdPara = null;
    
    /// <summary>
    /// Reset outgame data,call this function when logout or something else.
    /// </summary>
    public void ReleaseOutGameData()
    {
        // This clears only the racer lists and the invitation info. Reset covers everything else.
        m_astRacerInfo.Clear();
        m_RacerList.Clear();
        m_stFriendInvitationInfo = null;
    }    
    
    public void Reset(bool bFromCtor = false)
    {
        // This clears both task queues along with the session data, so pending pop-ups do not run
        // after logout.
        mTaskQueue.Clear();
		mADTaskQueue.Clear();
        mCurrentTask = SingleTask.None;
        isFirstMonthLogin = true;
        AdPara = null;
        ssHeartData.EnableRefillTireTiming = false;
		dwPhysicalPointDate.EnableRefillPhysicalPointTiming = false;
        ssVehicleData.m_VehicleList.Clear();
        m_RacerList.Clear();
        ssItemData.m_ItemList.Clear();   
        ssFriendData.m_TimeToReflashFriendList = 0;
        ssFriendData.m_FriendList.Clear();
        ssFriendData.m_InGameFriendFlag.Clear();
        ssFriendData.m_SortedFriendList.Clear();
		ssLotteryData.m_LotteryVer = 0;
		ssLotteryData.m_ValidLotteryInfoPara = null;
        m_astRacerInfo.Clear();
		ssFriendFundData.m_FriendFundStatueList.Clear();
        ssFriendFundData.m_FriendFundGoldNumList.Clear();
        ssFriendFundData.m_wRemainFriendFundNum = 0;
        ssFriendFundData.m_wMaxFriendFundNum = 0;
        ssFriendFundData.m_dwMinFriendFundScore = 0;
        ssWeaponInfo.m_WeaponList.Clear();
        ssFriendRelayInfo.m_BindedFriendList.Clear();
        ssLevelCD.m_levelCD = 0f;
        ssLevelCD.lastRealTime = 0f;
        ssFriendData.m_HasGotFriendList = false;
        ssFriendData.m_PotraitURL.Clear();
        ssFriendData.m_TimeToNextGift.Clear();
        ssFriendData.m_FriendQQVipLevel.Clear();
        ssMailData.m_MailList.Clear();
        ssPvpData.m_FriendChallengeList.Clear();
        ssPvpData.lastRefreshChallengeListTime = -1f;
        ssTaskData.m_HasGotTaskList = false;
        ssTaskData.dwDriftResetTime = 0;
        ssTaskData.m_NormalTaskList.Clear();
        ssTaskData.m_NormalTaskIDList.Clear();
        ssTaskData.m_dwAccomplishList.Clear();
        ssTaskData.m_dwAccomplishIDList.Clear();
        ssTaskData.m_dwDailyTaskList.Clear();
        ssTaskData.m_dwDailyTaskIDList.Clear();
        ssNearPlayerData.m_NearPlayerList.Clear();
        // The friend list version starts over so the next request fetches the full list.
        ssFriendData.m_LocalFriendListVer = new DataVersion(); // There is no default value int protocol, so can not save the version here
        for(int i = 0; i < (int)ENMMAILDISPLAYTYPE.ENMMAILDISPLAYTYPE_MAX; ++i)
        {
            ssMailData.m_MailVersions[i] = new Protocol.DataVersion();
        }
        m_LastPassPlayerID = 0;
        m_LastRank = 0;
        m_stFriendInvitationInfo = null;
        ssTaskData.m_EndGameTaskList.Clear();
        ID = 0;
        Gender = GENDER.GENDER_INVALID;
        NickName = string.Empty;
        Portrait = string.Empty;
        Tire = 0;
        Trophy = 0;
        Gold = 0;
        Energy = 0;
        dwDriftSweepTicket = 0;
        dwSilverCoin = 0;
        dwRedTrophy = 0;
        dwPhysicalPoint = 0;
        dwMaxPhysicalPoint = 0;
        dwTodayPhysicalPointBuyNum = 0;
        dwCarTeamLv = 0;
        dwExp = 0;
		BuyEnergyRemainNum = 0;
        RecvEnergyRemainNum = 0;
        KeyNum = 0;
        WorldSpeakerNum = 0;
        SweepTicket = 0;
		Point = 0;
		Exp = 0;
		TodayTCarPartBuyNum = 0;
        TodaySilverBuyNum = 0;
        BuyInGameRatio = 0f;
        NewCoinFromCarDeposeNum = 0;
        m_SelfPlayerBaseInfo = null;
    	QQVipLevel = 0;
        CurRacerID = (uint)BinTable.Racer.PRIMARYKEY.ID_20001;
        // The playWorld setter also switches background music and fog, so this reset has side
        // effects on audio and rendering.
        playWorld = PlayWorld.None;
        m_currentPlayworld = PlayWorld.None;
        HasChangeWorld = false;
        CurVehicleID = (uint)BinTable.VehicleSet.PRIMARYKEY.ID_10402;
        IsNeedShowWeekRank = false;
        CurWeaponID = 40001;
        ssGameData.m_IsStartGame = false;
        NextRefreshBalanceTime = 0f;        
        NoCrack = true;
        m_LevelType = LevelType.LevelType_NULL;        
        StationTicket = 0;
        
        // The constructor path skips reloading the profile config, so Reset can run before
        // ssPlayerProfile exists.
        if(!bFromCtor && ssPlayerProfile.Instance != null)
        {
            ssPlayerProfile.Instance.LoadConfig();
        }
        
        ssVehicleRelayData.m_dwVersion = 0;
        ssVehicleRelayData.m_RelayModeCfg = new STRelayModeCfg();
        ssVehicleRelayData.m_carSlotStateList.Clear();
        ssVehicleRelayData.m_selectedSkillList.Clear();
        ssVehicleRelayData.m_LeaderCar = 0;
        ssVehicleRelayData.m_SlotIDSelected = 1;
        ssVehicleRelayData.m_carCombatInfoList.Clear();
        ssVehicleRelayData.m_bConfigReady = false;
        ssVehicleRelayData.m_IsTeamFinished = false;
        ssVehicleRelayData.m_NeedShowGuide = false;        
        
        ssVipData.m_NobleAccSaveValue = 0;
        ssVipData.m_NobleRefreshCDNum = 0;
        ssVipData.m_NobleVipLevel = 0;
        ssVipData.m_NobleCfg = null;
        ssVipData.m_DriftNobleVipLevel = 0;
        ssVipData.m_DriftNobleAccSaveValue = 0;
        ssVipData.m_DriftNobleCfg = null;

        CurVehiclePVPSkillSlot = 0;
        PVPTicket = 0;
        irPVPPlayerInfo.m_SelfMultiPVPInfo = null;
        irPVPPlayerInfo.m_SelfMultiPVPRecord = null;
        irPVPPlayerInfo.m_SkillSlotType = 0;
        irPVPSkillData.m_SelectedSkillID = 0;
        irPVPShopData.m_PVPShopInfoList.Clear();
        irPVPShopData.m_NeedRefreshData = false;
        irPVPConfigData.m_bHasGotConfig = false;
        irPVPConfigData.m_dwVersion = 0;
        
        ssGiftPackageCfg.Clear();
        ssVehicleFragmentData.Clear();
        // Setting this 60 seconds in the past allows the anniversary data to be requested right
        // away.
        ssAnniversaryData.LastRequestTime = -60f;
        ssMotorcadeData.Reset();
        ssActiveTransformCarCfg.Clear();

        ssFireSeedData.Reset();
        
        ssTCarInfo.m_TCarSkillLevel.Clear();
        dwPlayerDriftCarMgr.ClearPlayerDriftCarData();
        dwSkillPointData.ClearSkillPointData();
        ssWorldRankData.ResetWorldRank();
        ssWorldRankData.ResetAreaRank();
        
        ssFriendInviteData.Reset();
        ssChatData.Instance.Reset();
        
        MenuProfile.Reset();
    }
    
    public static ssItemInfo QueryItemInfo(uint ID)
    {
        if (ssItemData.m_ItemList.ContainsKey(ID))
        {
            return ssItemData.m_ItemList[ID];
        }
        else
        {
            return null;
        }
    }

    public ssRacerInfo QueryRacerInfo(uint ID)
    {
        if (m_RacerList.ContainsKey(ID))
        {
            return m_RacerList[ID];
        }
        else
        {
            return null;
        }
    }

    public RacerInfo GetRacerRTInfo(uint iRacerID)
    {
        for (int i = 0; i < m_astRacerInfo.Count; i++ )
        {
            if (m_astRacerInfo[i].dwID == iRacerID)
            { return m_astRacerInfo[i]; }
        }
        return null;
    }

    public void SetItemCount(uint id, int Count)
    {
        if (QueryItemInfo(id) == null)
        {
            // A missing item is created before its count is set, so this never fails on an unknown
            // ID.
            ssItemData.m_ItemList[id] = new ssItemInfo(id);
        }

        ssItemData.m_ItemList[id].Count = Count;
    }

    public bool UseItem(uint ID)
    {
        if(ssGame.Instance.InGameMode)
        {
            ssItemInfo itemInfo = QueryItemInfo(ID);
            // Items that can be used before buying are first granted one unit through the mail
            // data, and then that unit is used.
            if(ssPlayerProfile.Instance.GetItemParam(ID).bCanUseBeforeBuy != 0)
            {               
                if (null == itemInfo
                    || 0 == itemInfo.Count)
                {                   
                    ssMailData.AddItem(ID, 1);
                    itemInfo = QueryItemInfo(ID);
                }
            }
            if (null != itemInfo
                && itemInfo.Count > 0)
            {
                itemInfo.Count--;
                // Only items not used automatically count toward ConsumeCount.
                if (!itemInfo.bAutoUse)
                {
                    itemInfo.ConsumeCount++;
                }
                // The item ID is cast straight to a buffer type, so item IDs and EBufferType
                // values must match.
                ssBufferMgr.Instance.ActiveBuffer((EBufferType)(ID), true);
                return true;            
            }
            
        }
        return false;
    }

    public int GetItemCount(uint ID)
    {
        ssItemInfo itemInfo = QueryItemInfo(ID);
        if (null != itemInfo)
        {
            return itemInfo.Count;
        }
        return 0;
    }

    public bool HasItem(uint ID)
    {
        ssItemInfo itemInfo = QueryItemInfo(ID);
        return (null != itemInfo) && (itemInfo.Count > 0);
    }

    public static void ChargeHeart()
    {
        if (MenuShopGoldMod.Instance != null)
        {
            MenuShopGoldMod.Instance.BuyHeartView();
        }
        else
        {
            MenuShopGoldMod.Create().BuyHeartView();
        }
    }
    public static void ChargeGold()
    {
        if (MenuShopGoldMod.Instance != null)
        {
            MenuShopGoldMod.Instance.BuyCoinView();
        }
        else
        {
            MenuShopGoldMod.Create().BuyCoinView();
        }
    }

    public static void ChargeTrophy()
    {
        TransScr.ReportEvent("jump_diamond_shop");
        if (MenuShopGoldMod.Instance != null)
        {
            MenuShopGoldMod.Instance.BuyDiamondView();
        }
        else
        {
            MenuShopGoldMod.Create().BuyDiamondView();
        }
    }

    public static void ChargePoint()
    {
        MenuGetPoint.GotoGetPointMenu();
    }

    public static void BuyKey()
    {
    }

    public static VehicleSkill GetVehicleSkill(ushort vehicleSkillID)
    {
        // Only skill IDs from 1 to 800 are searched. Any other ID returns null without a lookup.
        if (vehicleSkillID > 0 && vehicleSkillID < 801)
        {
            ssPlayerInfo playerInfo = ssPlayerInfo.Instance;
            if (null != playerInfo && null != playerInfo.StartGameDataParam)
            {
                int vehicleSkillNumInCfgFile = Mathf.Min(playerInfo.StartGameDataParam.bVehicleSkillNum);
                for (int i = 0; i < vehicleSkillNumInCfgFile; ++i)
                {
                    if (playerInfo.StartGameDataParam.astVehicleSkill[i].wID == vehicleSkillID)
                    {
                        return playerInfo.StartGameDataParam.astVehicleSkill[i];
                    }
                }
            }
        }
        return null;
    }

    public static void GetScoreRatio(ScoreType scoreType, ref float scoreRatio, ref int deltaScore)
    {
        deltaScore = 0;
        scoreRatio = 1.0f;
        ssPlayerInfo playerInfo = ssPlayerInfo.Instance;
        
        if (null != playerInfo && null != playerInfo.StartGameDataParam)
        {
            if((int)scoreType >= 0 && (int)scoreType < (int)ScoreType.kScoreTypeCount)
            {
                VehiclePhyParam vehicleParam = playerInfo.StartGameDataParam.stVehicleParam;

                int scoreTypeNum = Mathf.Min((int)vehicleParam.bScoreTypeNum, (int)ScoreType.kScoreTypeCount);
                for (int i = 0; i < scoreTypeNum; ++i)
                {
                    if (scoreType == (ScoreType)i)
                    {
                        // The score ratio is sent in thousandths, so 1200 gives 1.2. The loop is
                        // capped at kScoreTypeCount so the arrays are not read past their known
                        // size.
                        scoreRatio = vehicleParam.ScoreRatio[i] / 1000.0f;
                        deltaScore = vehicleParam.ScoreDelta[i];
                        return;
                    }
                }
            }
        }
    }
    
    public static float GetExtraBaseScoreRatio(ScoreType scoreType)
    {
        float extraScoreRatio = 1.0f;
        ssPlayerInfo playerInfo = ssPlayerInfo.Instance;        
        if (null != playerInfo 
            && null != playerInfo.StartGameDataParam
            && 0 != playerInfo.StartGameDataParam.bHasSpecialGameInfo)
        {
            if((int)scoreType >= 0 && (int)scoreType < (int)ScoreType.kScoreTypeCount)
            {
                SpecialGameCfg pSpecialGameInfo = playerInfo.StartGameDataParam.stSpecialGameInfo;
                if(null != pSpecialGameInfo
                    && (int)scoreType < pSpecialGameInfo.dwScoreExtraNum)
                {
                    // This is also in thousandths. Types at or past dwScoreExtraNum keep the ratio
                    // of 1.0.
                    extraScoreRatio = (float)pSpecialGameInfo.ScoreExtraRatio[(int)scoreType] * 0.001f;
                }
            }                        
        }
        return extraScoreRatio;
    }    

    // Network Interface
    ///////////////////////////////////////////////////////////////////////////	
    public void RequestGetPlayerInfo()
    {
        ssLogger.Log("RequestGetPlayerInfo");
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO);
        CSReqPlayerInfoPara playerInfoPara = csMsg.stMsgPara.stReqPlayerInfoPara;
        playerInfoPara.dwClientTime = 0;
        Network.Instance.SendCSMsg(ref csMsg, ResponseGetPlayerInfo);

        // With an ID the player is already signed in, so the UI and refill timers are refreshed
        // right away. Without an ID a loading screen waits for the first reply.
        if (ID != 0)
        {
            Garage.Instance.Refresh();
            ViewGarage.Instance.RefreshCurrentUI();
            MenuComponent<MenuGarage>.Refresh();
            if (MenuComponent<MenuTopNav>.HasInstance)
            {
                MenuComponent<MenuTopNav>.Refresh();
            }

            if (MenuComponent<dwMenuTopNav>.HasInstance)
            {
                MenuComponent<dwMenuTopNav>.Refresh();
            }

            if(MenuComponent<MenuQuickStart>.HasInstance)
            {
                MenuComponent<MenuQuickStart>.Refresh();
                MenuComponent<MenuQuickStart>.Instance.UpdateSingleGameTask();
            }

            ssHeartData.StartRefillTireTiming();
            ssHeartData.RequestRefillTire();

            ssEnergyData.StartRefillEnergyTiming();
            ssEnergyData.RequestRefillEnergy();

			dwPhysicalPointDate.StartRefillPhysicalPointTiming();
            dwPhysicalPointDate.RequestRefillPhysicalPoint();
            
            dwSkillPointData.StartRefillSkillPointTiming();
            dwSkillPointData.ReqRefillTechnologyPoint();
		} 
        else
        {
            MenuLoading.Create("");
        }
    }

    public static void RefreshFeedbackCount() {
		if(ssUtil.CheckDisableFlag(ENMCLIENTDISABLETTYPE.ENMCLIENTDISABLETTYPE_FEEDBACK))
		{
			IMFeedback.Instance.GetNewMessageCount(GotFeedbackCount);
		}
    }

    private static void GotFeedbackCount(IMFeedbackResult result) {
		// A null result resets the count to 0 without refreshing red points.
		if(result != null)
		{
        	feedbackCount = result.Count;
		
			if(MenuComponent<MenuTopNav>.IsEnabled) {
				MenuComponent<MenuTopNav>.Instance.RefreshRedPoint();
			}
			if(MenuComponent<MenuLobby>.IsEnabled) {
				MenuComponent<MenuLobby>.Instance.RefreshSocialButtonRedPoint();
			}

			if(MenuComponent<MenuSetting>.IsEnabled) {
				MenuComponent<MenuSetting>.Instance.RefreshRedPoint();
			}
		}
		else
		{
			feedbackCount = 0;
		}
    }
	
    void ResponseGetPlayerInfo(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResponseGetPlayerInfo");
        // The loading screen was created only by the first request, when ID was still 0, so only
        // that reply removes it.
        if (ID == 0)
        {
            MenuLoading.ReleaseObject();
        }
		
        if (result == CSMsgResult.Success)
        {
            // The lists are cleared before they are filled again so items from an earlier load do
            // not remain.
            m_RacerList.Clear();
            m_astRacerInfo.Clear();
            ssVehicleData.m_VehicleList.Clear();
            ssItemData.m_ItemList.Clear();   

			CSResPlayerInfoPara playerInfoBack = msg.stMsgPara.stResPlayerInfoPara;
			
			for(int i = 0; i < playerInfoBack.wItemNum; ++i)
			{
				ssMailData.AddThing(playerInfoBack.astItemInfo[i]);
            }

            for (int i = 0; i < playerInfoBack.bWeaponInfoNum;++i )
            {
                ssWeaponInfo.UpdateWeaponInfo(playerInfoBack.astWeaponInfo[i].dwID
                                            , playerInfoBack.astWeaponInfo[i].bLevel);
            }

            //Vehicle refit info
            ssVehicleData.SetVehicleRefitInfo(playerInfoBack.stPlayerBaseInfo.stVisibleInfo.stVehicleRefitDisplayInfo);

            //Player drift car data
            dwPlayerDriftCarMgr.AddDriftCarInfo(playerInfoBack.stDriftCarInfoArray);
            dwPlayerDriftCarMgr.m_curCarExp = playerInfoBack.stPlayerBaseInfo.ullDriftCarPoolExp;
            dwPlayerDriftCarMgr.m_curCarSkillPoint = playerInfoBack.stPlayerBaseInfo.dwTechnologyPoint;
            dwSkillPointData.m_skillPointBuyNum = playerInfoBack.stPlayerBaseInfo.bTodayTechnologyPointBuyNum;

            //server achievement info
            for(int i = 0; i < playerInfoBack.stPlayerBaseInfo.stVisibleInfo.stAchievementArray.wNum; ++i)
            {
                ssAchievementData.m_AchievementList[(uint)playerInfoBack.stPlayerBaseInfo.stVisibleInfo.stAchievementArray.astInfo[i].wID] = playerInfoBack.stPlayerBaseInfo.stVisibleInfo.stAchievementArray.astInfo[i];                
            }

            for (int i = 0; i < playerInfoBack.bRacerInfoNum; ++i)
            {
                m_astRacerInfo.Add(playerInfoBack.astRacerInfo[i]);
            }
            
            for (int i = 0; i < playerInfoBack.wTCarSkillRefitNum; ++i)
            {
                TCarSkillRefit stTCarSkillRefit = playerInfoBack.astTCarSkillRefitArray[i];
                if ( !ssTCarInfo.m_TCarSkillLevel.ContainsKey(stTCarSkillRefit.dwVehicleID) )
                {
                    ssTCarInfo.m_TCarSkillLevel[stTCarSkillRefit.dwVehicleID] = new Dictionary<uint, uint>();
                }
                for( int j = 0; j < stTCarSkillRefit.stTCarSkillInfo.bSkillNum; ++j)
                {
                    TCarOneSkillInfo skillInfo = stTCarSkillRefit.stTCarSkillInfo.astTCarSkillInfo[j];
                    ssTCarInfo.m_TCarSkillLevel[stTCarSkillRefit.dwVehicleID][skillInfo.wSkillID] = skillInfo.bSkillLvl;
                }
            }
            
            ssMotorcadeData.m_AlreadyApplyList.Clear();
            for (int i = 0; i < playerInfoBack.stPlayerBaseInfo.stGuildApplyArray.bApplyNum; ++i)
            {
                ssMotorcadeData.m_AlreadyApplyList.Add(playerInfoBack.stPlayerBaseInfo.stGuildApplyArray.astApplyList[i].dwGuildID);                
            }
            
            m_SelfPlayerBaseInfo = playerInfoBack.stPlayerBaseInfo;
			QQVipLevel = playerInfoBack.bQQVipFlag;
			
            irPVPPlayerInfo.m_SelfMultiPVPInfo = playerInfoBack.stPlatBaseInfo.stMultiPVPInfo;
            irPVPPlayerInfo.m_SelfMultiPVPRecord = m_SelfPlayerBaseInfo.stVisibleInfo.stMultiPVPRecord;
            irPVPShopData.m_PVPShopInfoList.Clear();
            for (int i = 0; i < playerInfoBack.stPlatBaseInfo.stMultiPVPInfo.bPVPShopNum; ++i)
            {
                irPVPShopData.m_PVPShopInfoList.Add(playerInfoBack.stPlatBaseInfo.stMultiPVPInfo.astPVPShopInfo[i]);
            }

            

            ssLevelCD.InitLevelCD();
            
            // ID is set here, and later calls treat a nonzero ID as signed in.
            ID = m_SelfPlayerBaseInfo.stVisibleInfo.stID.dwUID;
            CurVehicleID = ssVehicleInfo.MappingID(m_SelfPlayerBaseInfo.stCurCar);
            CurWeaponID = m_SelfPlayerBaseInfo.stVisibleInfo.dwCurWeaponID;
            CurRacerID = m_SelfPlayerBaseInfo.stVisibleInfo.dwCurRacerID;
            NickName = StringUtility.UTF8BytesToString(ref m_SelfPlayerBaseInfo.stVisibleInfo.szName);
            Gender = (GENDER)m_SelfPlayerBaseInfo.stVisibleInfo.bGender;
            Portrait = StringUtility.UTF8BytesToString(ref m_SelfPlayerBaseInfo.stVisibleInfo.szPlayerPotraitURL);
            // The server sends the portrait URL with & escaped as &amp;.
            Portrait = Portrait.Replace("&amp;", "&");
			ssLogger.Log("Should Remove After Use, Portrait: " + Portrait);
            TodaySilverBuyNum = playerInfoBack.stPlatBaseInfo.bTodayExchangeSilverNum;
            TodaySilverExchangeNumByGold = playerInfoBack.stPlatBaseInfo.bTodayExchangeSilverByGoldNum;
            
            NewCoinFromCarDeposeNum = (int)playerInfoBack.stPlatBaseInfo.dwNewCoinFromCarDeposeNum;
           
            Tire = (int)m_SelfPlayerBaseInfo.dwTire;
            Gold = (int)m_SelfPlayerBaseInfo.dwGold;
            Point = (int)m_SelfPlayerBaseInfo.dwLuckPoint;
            Exp = (long)m_SelfPlayerBaseInfo.stVisibleInfo.ullExp;
            dwDriftSweepTicket = (int)m_SelfPlayerBaseInfo.dwDriftSweepTicket;
            dwSilverCoin = (int)m_SelfPlayerBaseInfo.dwSilverCoin;
            dwRedTrophy = (int)m_SelfPlayerBaseInfo.dwRedTrophy;
            dwPhysicalPoint = (int)m_SelfPlayerBaseInfo.dwPhysicalPoint;
            dwTodayPhysicalPointBuyNum = (int)m_SelfPlayerBaseInfo.bTodayPhysicalPointBuyNum;
            dwExp = (long)m_SelfPlayerBaseInfo.stVisibleInfo.ullDriftExp;
            
            TodayTCarPartBuyNum = m_SelfPlayerBaseInfo.bTodayTCarPartBuyNum;
            Energy = (int)m_SelfPlayerBaseInfo.dwEnergy;
            KeyNum = (int)m_SelfPlayerBaseInfo.dwStationKey;
            WorldSpeakerNum = (int)m_SelfPlayerBaseInfo.dwLoudSpeakerCount;
            SweepTicket = (int)m_SelfPlayerBaseInfo.dwSweepTicket;

            BuyEnergyRemainNum = (int)m_SelfPlayerBaseInfo.bBuyEnergyRemainNum;
            RecvEnergyRemainNum = (int)m_SelfPlayerBaseInfo.bRecvEnergyRemainNum;
            StationTicket = (int)m_SelfPlayerBaseInfo.dwStationTicket;
            PVPTicket = (int)m_SelfPlayerBaseInfo.dwPVPTicket;
            
            FireSeedExplorePoint = (int)m_SelfPlayerBaseInfo.dwFireExplorePoint;

            for (uint i = 0; i < playerInfoBack.wVehicleCombatNum; ++i )
            {
                uint carKey = ssVehicleInfo.MappingID(playerInfoBack.astVehicleCombatInfo[i].dwVehicleID, playerInfoBack.astVehicleCombatInfo[i].bRate);
                ssVehicleRelayData.SetCarCombat(carKey, playerInfoBack.astVehicleCombatInfo[i].dwCombatValue);
            }
            ssVipData.m_VipFreeItemID.Clear();
            for (int i = 0; i < playerInfoBack.bVipFreeItemNum;++i )
            {
                ssVipData.m_VipFreeItemID.Add(playerInfoBack.VipFreeItemID[i]);
            }
            ssVipData.m_VipLevel = playerInfoBack.stPlayerBaseInfo.stVisibleInfo.bVipLevel;
            ssVipData.m_VipDiscount = playerInfoBack.iVipDiscount;
            ssVipData.m_VipFreeItemNum = playerInfoBack.bVipFreeItemNum;
            ssVipData.m_VipEndTime = (int)playerInfoBack.dwVipEndTime;
            ssVipData.m_NobleVipLevel = m_SelfPlayerBaseInfo.stVisibleInfo.bNobleLevel;
            ssVipData.m_NobleRefreshCDNum = m_SelfPlayerBaseInfo.bNobleRefreshCDNum;
            ssVipData.m_NobleAccSaveValue = m_SelfPlayerBaseInfo.dwNobleAccSaveValue;
            ssVipData.m_DriftNobleVipLevel = m_SelfPlayerBaseInfo.stVisibleInfo.bDriftNobleLevel;
            ssVipData.m_DriftNobleAccSaveValue = m_SelfPlayerBaseInfo.dwDriftNobleAccSaveValue;

            // The player's own portrait is stored with the friends' portraits so it can be looked
            // up by ID.
            ssFriendData.m_PotraitURL[ID] = StringUtility.UTF8BytesToString(ref m_SelfPlayerBaseInfo.stVisibleInfo.szPlayerPotraitURL);
            for (int i = 0; i < m_SelfPlayerBaseInfo.stOwnGiftArray.wNum; ++i )
            {
                ssGiftPackageCfg.AddLimitNumItem(m_SelfPlayerBaseInfo.stOwnGiftArray.astInfo[i]);
            }
			
			ssVehicleFragmentData.UpdatePlayerExchangeInfo(m_SelfPlayerBaseInfo.stVehicleExchangeInfo);
            
			// update gem data
            GemsDataManager.Instance.SetOwnGemsData(playerInfoBack.astJewelInfo, playerInfoBack.wJewelNum);
            GemsDataManager.Instance.InitResourceData();
            GemsDataManager.Instance.InitBagInfo(playerInfoBack.dwItemNumInWareHouse, playerInfoBack.stPlayerBaseInfo.dwWareHouseSize);

            //load the shield list
            ssChatData.LoadShieldList();
            
            // A set option flag means that guide was already finished, so each guide is needed
            // only while its flag is clear.
            if(GetOptionFlag(OptionFlagType.GemGuid))
            {
                GemsDataManager.Instance.m_bNeedGuid = false;
            }
            else
            {
                GemsDataManager.Instance.m_bNeedGuid = true;                
            }
            
            if(GetOptionFlag(OptionFlagType.CarRelayGuid))
            {
                ssVehicleRelayData.m_NeedShowGuide = false;
            }
            else
            {
                ssVehicleRelayData.m_NeedShowGuide = true;
            }
            
            if(GetOptionFlag(OptionFlagType.ItemRaceGuide))
            {
                irItemRaceTutorialMgr.bInTutorialMode = false;
            }
            else
            {
                irItemRaceTutorialMgr.bInTutorialMode = true;
            }
            
            if (GetOptionFlag(OptionFlagType.AwardLevelGuide))
            {
                AwardLevelMgr.bNeedGuide = false;
            }
            else
            {
                AwardLevelMgr.bNeedGuide = true;
            }

            if(GetOptionFlag(OptionFlagType.DriftWorldStartTutorial))
            {
                ssGame.bNeedDriftWorldTutorial = false;
            }
            else
            {
                ssGame.bNeedDriftWorldTutorial = true;
            }

			ssLotteryData.InitLotteryInfo(playerInfoBack.stPlayerBaseInfo);
			
			// 初始赛车和车辆需要特殊处理
			if(!ssPlayerProfile.Instance.m_ThingData.ContainsKey(CurRacerID))
			{
				// A current racer or car missing from the config table falls back to a default.
				// The car falls back to the first owned vehicle, which needs at least one vehicle
				// in the list.
				CurRacerID = (uint)BinTable.Racer.PRIMARYKEY.ID_20001;
			}
			if(!ssPlayerProfile.Instance.m_ThingData.ContainsKey(CurVehicleID))
			{
				uint[] array = new uint[ssVehicleData.m_VehicleList.Count];
                // The first key in the dictionary's order is used.
                ssVehicleData.m_VehicleList.Keys.CopyTo(array, 0);
				CurVehicleID = array[0];
			}
			
            if (Garage.Instance)
            {
                Garage.Instance.Refresh();
                Garage.Instance.RefreshDriftCarGarage();
            }
        
            MenuComponent<MenuGarage>.Refresh();
            MenuComponent<MenuTopNav>.Refresh();
            MenuComponent<dwMenuTopNav>.Refresh();
            MenuComponent<MenuQuickStart>.Refresh();
            if (MenuComponent<MenuQuickStart>.HasInstance)
            {
                MenuComponent<MenuQuickStart>.Instance.UpdateSingleGameTask();
            }
            if (MenuComponent<MenuBuyVIPMod>.HasInstance)
            {
                MenuComponent<MenuBuyVIPMod>.Refresh();
            }           

            if (MenuComponent<MenuBuyVIPMod>.HasInstance)
            {
                MenuComponent<MenuBuyVIPMod>.Refresh();
            }

            if (MenuComponent<MenuSelectLevel>.HasInstance)
            {
                MenuComponent<MenuSelectLevel>.Refresh();
            }
            if (MenuComponent<MenuLevelInfo>.HasInstance)
            {
                MenuComponent<MenuLevelInfo>.Refresh();
            }

            if (MenuComponent<MenuLevelTopNav>.HasInstance)
            {
                MenuComponent<MenuLevelTopNav>.Refresh();
            }

            ssHeartData.StartRefillTireTiming();
            ssHeartData.RequestRefillTire();

            ssFriendData.RequestGetFriendList();

            ssEnergyData.StartRefillEnergyTiming();
            ssEnergyData.RequestRefillEnergy();

            dwPhysicalPointDate.StartRefillPhysicalPointTiming();
            dwPhysicalPointDate.RequestRefillPhysicalPoint();
            
            dwSkillPointData.StartRefillSkillPointTiming();
            dwSkillPointData.ReqRefillTechnologyPoint();
            ssPlayerExtraData.RequestCheckPlayerExtraData();
            if (m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID != 0 && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_MOTORCADE) )
            {
                ssMotorcadeData.ReqGetMyGuildInfo();
                ssMotorcadeData.ReqGetChatMsg(0);
                MenuMotorcadeHome.m_ReGetMyGuildInfoTimer = Time.realtimeSinceStartup;
            }

            ViewGarage.Instance.RefreshCurrentUI();

            // The paid-currency balance comes from a separate request and not from player info. It
            // is refreshed at most every RefreshBalanceInterval.
            if(Time.realtimeSinceStartup > NextRefreshBalanceTime)
            {
                RequestGetTrophy();
            }

            if(WGPlatform.Instance != null)
            {
                WGPlatform.Instance.ProcessPendingWakeup();
            }

            if(ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENUSELECTWORLD)
            {
                if(playWorld == PlayWorld.ClassicalWorld)
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                }
                else if(playWorld == PlayWorld.DriftWorld)
                {                    
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_HOME);
                }
            }
            MenuQuest.DelayShow();
            MenuTrainTask.DelayShow();
        }
        else if (ssGame.Instance != null && ssGame.Instance.InGameMode == false && ssGame.Instance.InDriftGame == false)
        {
            // 只有进游戏时的数据请求错误可以回上一步
            // 主界面上的数据请求，不应该回主界面
		    Network.Instance.DefaultErrorHandler(true);
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel
                    , new MenuPopUp.DelegateOKCancelCallBack(RequestGetPlayerInfo)
                    , new MenuPopUp.DelegateOKCancelCallBack(DoLogout)
                    , Localization.instance.Get(result.ToString()));
        }
    }

    public void ActionAfterGetFriendList()
    {
        // The order here sets the order of the login pop-ups, because tasks run one at a time in
        // FIFO order. The global config goes first because it fills in the login award data that
        // TotalLogin reads.
        AddSingleTask(SingleTask.GetGlobalConfig);
        IMWebViewLite.Instance.Initialize();
        AddSingleTask(SingleTask.ShowAd);
        AddSingleTask(SingleTask.ShowMarketAd);
        if(playWorld == PlayWorld.ClassicalWorld)
        {
            if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_ANNOUNCE))
            {
                AddSingleTask(SingleTask.ShowNews);
            }
            AddSingleTask(SingleTask.TotalLogin);
            if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_VEHICLE_FRAGMENT)
                && ssVehicleFragmentData.IsVehicleChanged() == true)
            {
                AddSingleTask(SingleTask.VehicleChanged);
            }
        }
        
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_FIREWORLD))
        {
            AddSingleTask(SingleTask.FireSeedInfo);
        }
        AddSingleTask(SingleTask.UITutorial);
        
        if(UserCodeExtractor.Code != null && UserCodeExtractor.Code.Length > 0)
        {
            AddSingleTask(SingleTask.InputCode);
        }
        
        AddSingleTask(SingleTask.FriendChallengeInfo);
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_FRIEND_INVITATION))
        {
            AddSingleTask(SingleTask.FriendInvitationInfo);
        }
        AddSingleTask(SingleTask.GetMailHeart);
        AddSingleTask(SingleTask.GetMailSys);
        AddSingleTask(SingleTask.GetMailDriftWorld);
        AddSingleTask(SingleTask.GetMailCdkey);
        AddSingleTask(SingleTask.GetTaskList);
        AddSingleTask(SingleTask.GetMailGuild);
        AddSingleTask(SingleTask.GetMailEnergy);
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_STARMODE))
        {
            AddSingleTask(SingleTask.GetStarModeCfg);
        }
    }

    public void RequestFriendGetInvitationInfo()
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_FRIEND_GET_INVITATION_INFO);
        CSReqFriendGetInvitationInfoPara pReqPara = csMsg.stMsgPara.stReqFriendGetInvitationInfoPara;
        pReqPara.bDuumyData = 0;
        Network.Instance.SendCSMsg(ref csMsg, ResponseFriendGetInvitationInfo);
        MenuLoading.Create(Localization.instance.Get("GetInvitationInfo"));
    }

    void ResponseFriendGetInvitationInfo(CSMsgResult result, CSMsg msg)
    {
        // This task is finished before the reply is checked, so a failed request does not stall
        // the login queue.
        FinishCurrentTask();
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResFriendGetInvitationInfoPara responsePara = msg.stMsgPara.stResFriendGetInvitationInfoPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                m_stFriendInvitationInfo = responsePara;
    
                if (responsePara.bInfoNum > 0)
                {
                    if (MenuComponent<MenuFriend>.HasInstance)
                    {
                        MenuComponent<MenuFriend>.Instance.RefreshButtonStateAndCount();
                        MenuComponent<MenuFriend>.Instance.RefreshSocialButtonRedPoint();
                    }

                    if (MenuComponent<MenuTopNav>.HasInstance)
                    {
                        MenuComponent<MenuTopNav>.Instance.RefreshRedPoint();
                    }

                    if (MenuComponent<MenuLobby>.HasInstance)
                    {
                        MenuComponent<MenuLobby>.Instance.RefreshSocialButtonRedPoint();
                    }
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    
    public static void RequestGetConLoginAward()
	{
		CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GET_CON_LOGIN_AWARD);	
		Network.Instance.SendCSMsg(ref csMsg, ResponseGetConLoginAward);
	}

    static void ResponseGetConLoginAward(CSMsgResult result, CSMsg msg)
	{
        if (result == CSMsgResult.Success)
		{
    	}		 
	}
    
    private void ShowTotalLoginAward()
    {
        // The cached award info is used once and then cleared. A second TotalLogin task in the
        // same session has nothing cached and only advances the queue.
        if(null != continuedLoginTaskInfo)
        {
            ShowTotalLoginAward(continuedLoginTaskInfo);
            continuedLoginTaskInfo = null;
            return;
        }
        
        // The same award handler serves both queues. HasChangeWorld picks which queue to advance,
        // so it must be set before the tasks run, or the wrong queue stalls.
        if (HasChangeWorld == true)
        {
            FinishCurrentADTask();            
        }
        else
        {
            FinishCurrentTask();
        }
    }
    
    private void ShowTotalLoginAward(CSResGetContinuedLoginAwardPara parameter)
    {
        if (null != parameter)
        {
             if (parameter.bAlreadyTakenAwardToday == 0)
             {
                MenuLoginTotal menuLoginTotal = MenuLoginTotal.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuLoginTotal", true);
                if(null != menuLoginTotal)
                {
                    menuLoginTotal.OnShowLoginAward(parameter);
                }                               
             }
             else
             {
                if(HasChangeWorld == true)
                {
                    FinishCurrentADTask();                    
                }
                else
                {
                    FinishCurrentTask();     
                }
                
             }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetContinuedLoginAwardPara is null");
            if(HasChangeWorld == true)
            {
                FinishCurrentADTask();                    
            }
            else
            {
               FinishCurrentTask();     
            } 
        }        
    }

    private void ShowDailyLoginAward()
    {
        if(null != accLoginTaskInfo)
        {
            ShowDailyLoginAward(accLoginTaskInfo);
            accLoginTaskInfo = null;
            return;
        }
        
        if(HasChangeWorld == true)
        {
            FinishCurrentADTask();            
        }
        else
        {
            FinishCurrentTask();
        }
    }
    
    private void ShowDailyLoginAward(Protocol.MonthAccLoginTaskInfo parameter)
    {            
        if (null != parameter)
        {

            // isFirstMonthLogin stays false until Reset, so the monthly award menu opens at most
            // once per login even if DailyReward is queued again.
            if (parameter.bAlreadyTakenAwardToday == 0 && isFirstMonthLogin == true)
            {
                isFirstMonthLogin = false;
                MenuLoginAward menuLoginAward = MenuLoginAward.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuLoginAward", true);
                if(null != menuLoginAward)
                {                   
                     menuLoginAward.OnShowLoginAward(parameter);                             
                }
            }
            else
            {
                if(HasChangeWorld == true)
                {
                    FinishCurrentADTask();
                }
                else
                {
                    FinishCurrentTask();     
                }
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetAccLoginTaskInfoPara is null");
            if(HasChangeWorld == true)
            {
                FinishCurrentADTask();
            }
            else
            {
                FinishCurrentTask();     
            } 
        }
    }

    public static void Relogin()
    {
        // The data is reset before the platform logout and the return to the entry scene. The
        // order of the flags reset afterwards does not matter.
        Instance.Reset();
        ssGame.Instance.CurrentWGPlatform.Logout();
        Network.Instance.Reset(0);
        LoginInfo.Instance.Reset();
        ssSceneLoader.LoadEntryScene();
        ssGame.LoginCountSinceApplicationBegin = 0;
        ssGame.bTutorial = false;
        ssGame.bTutorialShowTip = false;
        ssGame.showSwitchPlatformTip = false;
    }

    // Common functions
    ///////////////////////////////////////////////////////////////////////////	
    public bool RequestSendFriendTire(uint uid)
    {
        // The indexer on m_TimeToNextGift requires an entry for uid. No request is sent until the
        // cooldown time, measured on realtimeSinceStartup, has passed.
        if (Time.realtimeSinceStartup > ssFriendData.m_TimeToNextGift[uid])
        {
            CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SEND_FRIEND_TIRE_GIFT);
            CSReqSendFriendTireGiftPara csPara = csMsg.stMsgPara.stReqSendFriendTireGiftPara;
            csPara.dwFriendUID = uid;
            Network.Instance.SendCSMsg(ref csMsg, ResponseSendFriendTire);
            MenuLoading.Create("");
            return true;
        }
        return false;
    }

    // 送心
    public bool RequestSendFriendHeart(uint uid, string friendNickname, SendFriendHeartDelegate callback)
    {
        // The callback is stored even when no request is sent. Only the latest caller is notified
        // when a reply arrives.
        onSendFriendHeart = callback;
        if (Time.realtimeSinceStartup > ssFriendData.m_TimeToNextGift[uid])
        {
            CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SEND_FRIEND_TIRE_GIFT);
            CSReqSendFriendTireGiftPara csPara = csMsg.stMsgPara.stReqSendFriendTireGiftPara;
            csPara.dwFriendUID = uid;
            csPara.szNickName = StringUtility.StringToUTF8Bytes(friendNickname);
            Network.Instance.SendCSMsg(ref csMsg, ResponseSendFriendHeart);
            MenuLoading.Create("");
            return true;
        }
        return false;
    }
    

    public enum SendHeartResponseType
    {
        Success,
        Forbid,
        CoolDown
    }

    public void ResponseSendFriendHeart(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResSendFriendTireGiftPara responsePara = msg.stMsgPara.stResSendFriendTireGiftPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                // The server gives the cooldown in seconds, which becomes an absolute
                // realtimeSinceStartup deadline. Example: 3600 seconds at time 120 gives 3720.
                ssFriendData.m_TimeToNextGift[responsePara.dwFriendUID] = responsePara.wTimeToNextGift + Time.realtimeSinceStartup;
                if (null != onSendFriendHeart)
                {
                    onSendFriendHeart(SendHeartResponseType.Success);
                }
                
            }
            else
            {
                if (responsePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_SEND_GIFT_TIMELIMIT)
                {
                    ssFriendData.m_TimeToNextGift[responsePara.dwFriendUID] = responsePara.wTimeToNextGift + Time.realtimeSinceStartup;
                    if(null != onSendFriendHeart)
                    {
                        onSendFriendHeart(SendHeartResponseType.CoolDown);
                    }
                }
                else if(responsePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_PRIVACY_FLAG_NOT_ALLOW_THIS_OPER)
                {
                    if(ssFriendData.m_FriendList.ContainsKey(responsePara.dwFriendUID))
                    {
                        // The server refused because of the friend's privacy setting. The local
                        // copy of their flag is marked, so the UI stops offering gifts without
                        // asking the server again.
                        SetPrivacyFlag(ref ssFriendData.m_FriendList[responsePara.dwFriendUID].szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_RECV_GIFT_REQ, true);
                        if (null != onSendFriendHeart)
                        {
                            onSendFriendHeart(SendHeartResponseType.Forbid);
                        }
                    }
                }
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public void ResponseSendFriendTire(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if(MenuComponent<MenuFriend>.HasInstance)
        {
            MenuComponent<MenuFriend>.Instance.LockPlayerInfoOrGiftPass = false;   
        }
        if (result == CSMsgResult.Success)
        {
            CSResSendFriendTireGiftPara responsePara = msg.stMsgPara.stResSendFriendTireGiftPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                ssFriendData.m_TimeToNextGift[responsePara.dwFriendUID] = responsePara.wTimeToNextGift + Time.realtimeSinceStartup;
                if (MenuComponent<MenuFriend>.HasInstance)
                {
                    MenuComponent<MenuFriend>.Instance.ReflashItemState(responsePara.dwFriendUID);    
                }
                #region 排行榜增加送心刷新
                if (MenuComponent<MenuPlayerRank>.HasInstance)
                {
                    MenuComponent<MenuPlayerRank>.Instance.RefreshRankItem(responsePara.dwFriendUID);
                }
                #endregion
                
            }
            else
            {
                if (responsePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_SEND_GIFT_TIMELIMIT)
                {
                    ssFriendData.m_TimeToNextGift[responsePara.dwFriendUID] = responsePara.wTimeToNextGift + Time.realtimeSinceStartup;
                    if (MenuComponent<MenuFriend>.HasInstance)
                    {
                        MenuComponent<MenuFriend>.Instance.ReflashItemState(responsePara.dwFriendUID);
                    }
                }
                else if(responsePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_PRIVACY_FLAG_NOT_ALLOW_THIS_OPER)
                {
                    if(ssFriendData.m_FriendList.ContainsKey(responsePara.dwFriendUID))
                    {
                        SetPrivacyFlag(ref ssFriendData.m_FriendList[responsePara.dwFriendUID].szPrivacyFlag, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_RECV_GIFT_REQ, true);
                        if (MenuComponent<MenuFriend>.HasInstance)
                        {
                            MenuComponent<MenuFriend>.Instance.ReflashItemState(responsePara.dwFriendUID);
                        }
                    }
                }
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    
	/// <summary>
	/// Get the status of the flag
	/// </summary>
	/// <returns>status of the flag</returns>
	/// <param name="szFlags">Flag array</param>
	/// <param name="flag">The flag, referece to enum PLAYERPRIVACYFLAGIDX</param>
    public static int GetPrivacyFlag(ref byte[] szFlags, PLAYERPRIVACYFLAGIDX flag)
    {
        // Flags are packed 8 per byte, with the least significant bit first. Example: flag 10 is
        // byte 1, bit 2. An index past the array returns 0 instead of throwing.
        int index = (int)flag/8;
        if(szFlags.Length <= index)
        {
            ssLogger.LogWarning("flag is bigger than flag array!!!");
            return 0;
        }
        int offset = (int)flag%8;
        return ((szFlags[index] & (0x01 << offset)) >> offset);
    }
    
	/// <summary>
	/// Set the status od the flag
	/// </summary>
	/// <returns>none</returns>
	/// <param name="szFlags">Flag array</param>
	/// <param name="flag">The flag, referece to enum PLAYERPRIVACYFLAGIDX</param>
	/// <param name="tag">true or false, true is 1, false is 0</param>
    public static void SetPrivacyFlag(ref byte[] szFlags, PLAYERPRIVACYFLAGIDX flag, bool tag)
    {
        // This applies the same packing as GetPrivacyFlag. It changes only the local byte array,
        // and RequestSetPrivacyFlag must be called to reach the server.
        int index = (int)flag/8;
        if(szFlags.Length <= index)
        {
            ssLogger.LogWarning("flag is bigger than flag array!!!");
            return;
        }
        int offset = (int)flag%8;
        if(tag == true)
        {
            szFlags[index] = (byte)(szFlags[index] | ((byte)(0x01 << offset)));
        }
        else
        {
            szFlags[index] = (byte)(szFlags[index] & (~((byte)(0x01 << offset))));
        }
    }
    
    private SetPrivacyFlagDelegate onSetPrivacyFlagCallback;
    
    /// <summary>
    /// 请求修改隐私设置
    /// </summary>
    /// <param name="szFlags">Flag的内存</param>
    public void RequestSetPrivacyFlag(byte[] szFlags, CSMsgDelegate callback = null)
    {
        MenuLoading.Create("");
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SET_PRVACY_FLAG);
        CSReqSetPrivacyFlagPara pReqPara = csMsg.stMsgPara.stReqSetPrivacyFlagPara;
        // The length is sent as PLAYERPRIVACYFLAGIDX.Max whatever the length of szFlags.
        pReqPara.bPrivacyFlagLen = (byte)PLAYERPRIVACYFLAGIDX.Max;
        pReqPara.szPrivacyFlag = szFlags;

        if (null == callback)
        {
            Network.Instance.SendCSMsg(ref csMsg, ResponseSetPrivacyFlag);
        }
        else
        {
            Network.Instance.SendCSMsg(ref csMsg, callback);
        }
    }
    
    /// <summary>
    /// 请求修改隐私设置
    /// </summary>
    /// <param name="szFlags">Flag的内存</param>
    public void RequestSetPrivacyFlag(byte[] szFlags, SetPrivacyFlagDelegate callback)
    {
        onSetPrivacyFlagCallback = callback;
        MenuLoading.Create("");
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SET_PRVACY_FLAG);
        CSReqSetPrivacyFlagPara pReqPara = csMsg.stMsgPara.stReqSetPrivacyFlagPara;
        pReqPara.bPrivacyFlagLen = (byte)PLAYERPRIVACYFLAGIDX.Max;
        pReqPara.szPrivacyFlag = szFlags;

        Network.Instance.SendCSMsg(ref csMsg, ResponseSetPrivacyFlagWithCallback);
    }
    
    public void ResponseSetPrivacyFlagWithCallback(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResSetPrivacyFlagPara responsePara = msg.stMsgPara.stResSetPrivacyFlagPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                if(null != onSetPrivacyFlagCallback)
                {
                    onSetPrivacyFlagCallback(true);
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    
    public void ResponseSetPrivacyFlag(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (MenuComponent<MenuFriend>.HasInstance)
        {
            MenuComponent<MenuFriend>.Instance.LockPlayerInfoOrGiftPass = false;
        }
        if (result == CSMsgResult.Success)
        {
            CSResSetPrivacyFlagPara responsePara = msg.stMsgPara.stResSetPrivacyFlagPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {                
                if (MenuComponent<WorldPVPFriend>.HasInstance)
                {
                    MenuComponent<WorldPVPFriend>.Instance.RefreshSelfHeartOrPVP();
                }
                if (MenuComponent<MenuFriend>.HasInstance)
                {
                    MenuComponent<MenuFriend>.Instance.RefreshSelfHeartOrPVP();
                }

                #region 更新排行榜的送心刷新
                if (MenuComponent<MenuPlayerRank>.HasInstance)
                {
                    MenuComponent<MenuPlayerRank>.Instance.RefreshSelfHeartOrPVP();
                }
                #endregion
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public void RequestSwitchLanguage(ENMLANGUAGE language)
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SWITCH_LANGUAGE);
        CSReqSwitchLanguagePara csPara = csMsg.stMsgPara.stReqSwitchLanguagePara;
        csPara.bLanguage = (byte)language;
        csPara.dwCfgVersion = (uint)Localization.GetLanguageVersion(ssUtil.GetLanguageStr(language));
        csPara.dwBigFileCfgVersion = (uint)ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        Network.Instance.SendCSMsg(ref csMsg, OnResponseSwitchLanguage);
    }

    public void OnResponseSwitchLanguage(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResSwitchLanguagePara resPara = msg.stMsgPara.stResSwitchLanguagePara;

            Protocol.CSCDNFileInfo CDNInfo;

            // Config files are checked for both the language and the big file before the new
            // language is applied.
            if (resPara.bNeedUpdateCfg == 1)
            {
                CDNInfo = resPara.stCDNFileInfo;
                ssPlayerProfile.CheckFileAndUpdate(ssPlayerProfile.NetTaskType.languageCfg, CDNInfo.dwVersion, StringUtility.UTF8BytesToString(ref CDNInfo.szURL));
                ssPlayerProfile.CheckFileAndUpdate(ssPlayerProfile.NetTaskType.BigFile, CDNInfo.dwVersion, StringUtility.UTF8BytesToString(ref CDNInfo.szURL));
            }
            if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {
                Localization.instance.currentLanguage = ssUtil.GetLanguageStr((ENMLANGUAGE)resPara.bCurLanguage);
                ssPlayerProfile.Instance.LoadSwitchCommodity();
                ssGame.Instance.m_PlayerProfile.LoadData();
                if (MenuComponent<MenuSetting>.HasInstance)
                {
                    MenuSetting settingMenu = MenuComponent<MenuSetting>.Instance;
                    settingMenu.OnChangeLanguage(Localization.instance.currentLanguage);
                }
                // 切换语言后，重新拉取礼包任务的信息
                ssTaskData.RequestGetTaskList(true);
                ssGiftPackageCfg.Clear();
                LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeCommon).ReqGetStationCfg();
                LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeElite).ReqGetStationCfg();
            }
            else
            {                
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(msg.stMsgPara.stResSwitchLanguagePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public void RequestGetFloatingLayerAD(bool isLogin = true)
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GET_FLOATING_LAYER_AD);
        CSReqGetFloatingLayerADPara pReqPara = csMsg.stMsgPara.stReqGetFloatingLayerADPara;
        
        if(playWorld == PlayWorld.ClassicalWorld)
        {
            pReqPara.bWorldType = (byte)WORLDTYPEID.WORLDTYPE_CLASSICAL;
        }
        else if(playWorld == PlayWorld.DriftWorld)
        {
            pReqPara.bWorldType = (byte)WORLDTYPEID.WORLDTYPE_DRIFT;
        }
        
        if(isLogin == true)
        {
            Network.Instance.SendCSMsg(ref csMsg, ResponseFloatingLayerADLogin);
        }
        else
        {
            Network.Instance.SendCSMsg(ref csMsg, ResponseFloatingLayerADNotLogin);
        }
        MenuLoading.Create("");
    }

    private string ConvertToValidUrl(string url)
    {
        string[] kvPairs = null;
        if(ssADManager.SplitTextWithLanguage(url,out kvPairs))
        {
            if(kvPairs.Length == 4)
            {
                // A URL is kept only when it splits into exactly 4 parts and part 1 equals the
                // current language, compared without case. Any other shape returns null, which
                // skips that URL.
                if(kvPairs[1].ToLower().CompareTo(Localization.instance.currentLanguage.ToLower()) == 0)
                {
                    return kvPairs[2];
                }
                return null;
            }
            return null;
        }
        return null;
    }
    
    void ResponseFloatingLayerADNotLogin(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if(MenuComponent<dwMenuDriftWorld>.HasInstance && MenuComponent<dwMenuDriftWorld>.Instance.HasTutorial() && playWorld == PlayWorld.DriftWorld)
        {
            FinishCurrentADTask();
            return;
        }

        if (result == CSMsgResult.Success)
        {
            CSResGetFloatingLayerADPara responsePara = msg.stMsgPara.stResGetFloatingLayerADPara;
            AdPara = msg.stMsgPara.stResGetFloatingLayerADPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {   
                if(responsePara.bURLNum > 0)
                {
                    bool showAds = true;
                    for(int i = 0; i < (int)responsePara.bURLNum; ++i)
                    {                        
                        string strURL = StringUtility.UTF8BytesToString(ref responsePara.astStURL[i].szStrURL);
                        strURL = ConvertToValidUrl(strURL);  
       
                        if(!string.IsNullOrEmpty(strURL))                                                                 
                        {
                            ActivityAD = strURL;
                            if(playWorld == PlayWorld.ClassicalWorld)
                            {
                                MenuWebView.Instance.ShowURL(strURL, true, false, true);
                                showAds = false;
                            }
                            else if (playWorld == PlayWorld.DriftWorld)
                            {
                                dwMenuWebView.Instance.ShowURL(strURL, true, false, true);
                                showAds = false;
                            }
                        }

                    }
                                     
                    // The AD task finishes here only when no URL was shown. When a web view opens,
                    // that view must finish the task later.
                    if(true == showAds)
                    {
                        FinishCurrentADTask();                        
                    }
                }
                else
                {
                    FinishCurrentADTask();
                }   
            }
            else
            {
                FinishCurrentADTask();
            }
        }
        else
        {
            FinishCurrentADTask();
            Network.Instance.DefaultErrorHandler(true);
        }

        if(ssGame.showSwitchPlatformTip)
        {
            ssGame.showSwitchPlatformTip = false;
            MenuAnnouncement.Create(Localization.instance.Get("Announcement"), Localization.instance.Get("SwitchPlatform2AndroidTip"), Localization.instance.Get("switchAdditionMsg"));
        }
    }

    void ResponseFloatingLayerADLogin(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        // This handler serves the login task queue, so the early exit during the drift world
        // tutorial advances with FinishCurrentTask. Either way the queue keeps moving even though
        // no ad is shown.
        if(MenuComponent<dwMenuDriftWorld>.HasInstance && MenuComponent<dwMenuDriftWorld>.Instance.HasTutorial() && playWorld== PlayWorld.DriftWorld)
        {
            FinishCurrentTask();
            return;
        }

        if (result == CSMsgResult.Success)
        {
            CSResGetFloatingLayerADPara responsePara = msg.stMsgPara.stResGetFloatingLayerADPara;
            AdPara = msg.stMsgPara.stResGetFloatingLayerADPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {   
                if(responsePara.bURLNum > 0)
                {
                    bool showAds = true;
                    for(int i = 0; i < (int)responsePara.bURLNum; ++i)
                    {                        
                        string strURL = StringUtility.UTF8BytesToString(ref responsePara.astStURL[i].szStrURL);
                        strURL = ConvertToValidUrl(strURL);  
       
                        if(!string.IsNullOrEmpty(strURL))                                                                 
                        {
                            ActivityAD = strURL;
                            if(playWorld == PlayWorld.ClassicalWorld)
                            {
                                MenuWebView.Instance.ShowURL(strURL, true, true, false);
                                showAds = false;
                            }
                            else if (playWorld == PlayWorld.DriftWorld)
                            {
                                dwMenuWebView.Instance.ShowURL(strURL, true, true, false);
                                showAds = false;
                            }
                        }

                    }
                                     
                    // This uses the same rule as the AD version. An open web view keeps the login
                    // task current until it finishes the task.
                    if(true == showAds)
                    {
                        FinishCurrentTask();
                    }
                }
                else
                {
                    FinishCurrentTask();
                }   
            }
            else
            {
                FinishCurrentTask();
            }
        }
        else
        {
            FinishCurrentTask();
            Network.Instance.DefaultErrorHandler(true);
        }

        if(ssGame.showSwitchPlatformTip)
        {
            ssGame.showSwitchPlatformTip = false;
            MenuAnnouncement.Create(Localization.instance.Get("Announcement"), Localization.instance.Get("SwitchPlatform2AndroidTip"), Localization.instance.Get("switchAdditionMsg"));
        }
    }
    
    private void ShowWordAdvertisement(bool isLogin = true)
    {
        if(isLogin == true)
        {
            FinishCurrentTask();
        }
        else
        {
            FinishCurrentADTask();            
        }
    }

    private void ShowMarketAdvertisement()
    {
        if(playWorld == PlayWorld.DriftWorld)
        {
            // Market ads are skipped in the drift world, and the task only advances.
            FinishCurrentTask();
            return;
        }

        if(null != ssPlayerInfo.AdPara)
        {
            if(ssPlayerInfo.AdPara.bActivityQualifyNum > 0)
            {
                string title = StringUtility.UTF8BytesToString(ref AdPara.stActivityQualifyInfo.szTitle);
			    string contend = StringUtility.UTF8BytesToString(ref AdPara.stActivityQualifyInfo.szContend);
                string param = StringUtility.UTF8BytesToString(ref AdPara.stActivityQualifyInfo.szDiscountType);
                string url = (AdPara.stActivityQualifyInfo.iNeedShowActPage > 0)?StringUtility.UTF8BytesToString(ref AdPara.stActivityQualifyInfo.szDiscountURL):null;

                // The task advances right after the pay screen opens and does not wait for its
                // result.
                WGPlatform.Instance.LaunchAndroidMPPay(AdPara.stActivityQualifyInfo.bPayChannel, AdPara.stActivityQualifyInfo.dwSaveValue.ToString(), param, url);
                FinishCurrentTask();
                return;
            }
        }
        FinishCurrentTask();
    }

    // Functions
    ///////////////////////////////////////////////////////////////////////////	
    public static void RequestGetTrophy(bool bGetPayResult = false)
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GET_BALANCE);
        if (bGetPayResult)
        {
            Network.Instance.SendCSMsg(ref csMsg, ResponseGetPayResult);
        }
        else
        {
            Network.Instance.SendCSMsg(ref csMsg, ResponseGetTrophy);
        }

        // The loading overlay is shown only outside a race, and the flag tells the response
        // whether to remove it. A second request can overwrite the flag before the first reply
        // arrives.
        bInGameGetTrophy = ssGame.Instance.InGameMode;
        if(false == bInGameGetTrophy)
        {
            MenuLoading.Create("");
        }
    }

    static void ResponseGetTrophy(CSMsgResult result, CSMsg msg)
    {
        ssLogger.LogWarning("Start ResponseGetTrophy");
        if(false==bInGameGetTrophy)
        {
            MenuLoading.ReleaseObject();
        }

        if (result == CSMsgResult.Success)
        {
            CSResGetBalancePara responsePara = msg.stMsgPara.stResGetBalancePara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                Trophy = responsePara.iBalance;
                NGUIDebug.Log("zs:" + Trophy);
                if (null != MenuShopGold.Instance)
                {
                    MenuShopGold.Instance.RefreshGoldTrophyHeart();
                }
                if (null != MenuShopGoldMod.Instance)
                {
                    MenuShopGoldMod.Instance.RefreshGoldTrophyHeart();
                }
                if (null != dwMenuShopGold.Instance)
                {
                    dwMenuShopGold.Instance.Refresh();
                }
                MenuComponent<MenuTopNav>.Refresh();

                MenuComponent<dwMenuTopNav>.Refresh();
                if (MenuComponent<MenuLevelTopNav>.HasInstance)
                {
                    MenuComponent<MenuLevelTopNav>.Refresh();
                }

                // The balance is fetched again only when player info is loaded after this time,
                // 7200 seconds or 2 hours later.
                NextRefreshBalanceTime = Time.realtimeSinceStartup + RefreshBalanceInterval;
            }
            else
            {
                if(msg.stMsgPara.stResGetBalancePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_GET_BALANCE_API_FAILED)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.gameObject, "RefreshToken", null,
                                Localization.instance.Get("WGPayLoginExpiry"));
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(msg.stMsgPara.stResGetBalancePara.stResultInfo));
                }
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    static void ResponseGetPayResult(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Success)
        {
            CSResGetBalancePara responsePara = msg.stMsgPara.stResGetBalancePara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                Trophy = responsePara.iBalance;
                if (null != MenuShopGold.Instance)
                {
                    MenuShopGold.Instance.RefreshGoldTrophyHeart();
                }
                if (null != MenuShopGoldMod.Instance)
                {
                    MenuShopGoldMod.Instance.RefreshGoldTrophyHeart();
                }
                if (null != dwMenuShopGold.Instance)
                {
                    dwMenuShopGold.Instance.Refresh();
                }

                MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
                NextRefreshBalanceTime = Time.realtimeSinceStartup + RefreshBalanceInterval;

                ssVipData.ReqGetNobleLevelInfo();
            }
            else
            {
                if(msg.stMsgPara.stResGetBalancePara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_GET_BALANCE_API_FAILED)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.gameObject, "RefreshToken", null,
                                Localization.instance.Get("WGPayLoginExpiry"));
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(msg.stMsgPara.stResGetBalancePara.stResultInfo));
                }
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.BuyOver();
        }
    }

    public bool ReqUpgradeRacerSkill(uint racerID)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_UPGRADE_RACER_SKILL);
        CSReqUpgradeRacerSkillPara reqUpgradeRacerSkillPara = msg.stMsgPara.stReqUpgradeRacerSkillPara;
        reqUpgradeRacerSkillPara.dwRacerID = racerID;
        Network.Instance.SendCSMsg(ref msg, ResponseUpgradeRacerSkill);
        MenuLoading.Create("");
        return true;
    }
    /// <summary>
    /// Only the ID, the level and the skill entries are copied.
    /// </summary>
    private void _CopyRacerInfo(ref Protocol.RacerInfo dest, ref Protocol.RacerInfo src)
    {
        dest.dwID = src.dwID;
        dest.bLevel = src.bLevel;
        dest.bSkillInfoNum = src.bSkillInfoNum;
        dest.astRacerSkillInfo = new Protocol.RacerSkillInfo[src.bSkillInfoNum];
        for (int i = 0; i < src.bSkillInfoNum; ++i)
        {
            dest.astRacerSkillInfo[i] = new Protocol.RacerSkillInfo();
            Protocol.RacerSkillInfo destSkillInfo = dest.astRacerSkillInfo[i];
            Protocol.RacerSkillInfo srcSkillInfo = src.astRacerSkillInfo[i];
            destSkillInfo.bID = srcSkillInfo.bID;
            destSkillInfo.bLevel = srcSkillInfo.bLevel;
            destSkillInfo.iPara1 = srcSkillInfo.iPara1;
        }
    }
    public void ResponseUpgradeRacerSkill(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResUpgradeRacerSkillPara responsePara = msg.stMsgPara.stResUpgradeRacerSkillPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                RacerInfo pRInfo = GetRacerRTInfo(responsePara.stRacerInfo.dwID);
                if (null != pRInfo)
                {
                    _CopyRacerInfo(ref pRInfo, ref responsePara.stRacerInfo);
                }
                else
                {
                    Protocol.RacerInfo racerInfo = new Protocol.RacerInfo();
                    // The racer's skill array is deep-copied, so later replies do not share arrays
                    // with cached entries.
                    _CopyRacerInfo(ref racerInfo, ref responsePara.stRacerInfo);
                    m_astRacerInfo.Add(racerInfo);
                }

                Gold = (int)responsePara.dwCurGold;
                MenuComponent<MenuPowerUp>.Refresh();
                MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public void RequestGetRandomItem()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GET_RANDOMITEM);
        CSReqGetRandomItemPara reqGetRandomItemPara = msg.stMsgPara.stReqGetRandomItemPara;
        reqGetRandomItemPara.bDummyData = 1;
        Network.Instance.SendCSMsg(ref msg, ResponseGetRandomItem);
        MenuLoading.Create("");
    }
    public void ResponseGetRandomItem(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResGetRandomItemPara responsePara = msg.stMsgPara.stResGetRandomItemPara;
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                uint wRandItemID = 0;
                int iPara = 0;
                GetPlayerRandItem(ref wRandItemID, ref iPara);
                // An earlier random item means this is a repeated purchase, which the shop checks
                // before the new item replaces it.
                if (wRandItemID > 0)
                {
                    MenuComponent<MenuShop>.Instance.Check1stOverBuyRandom();
                }

                SetPlayerRandItem(responsePara.dwGetItemID, responsePara.iPara1);
                if (MenuComponent<MenuShop>.HasInstance && MenuComponent<MenuShop>.Instance.gameObject.active)
                {
                    MenuComponent<MenuShop>.Instance.OnBuyRandItemOK();
                }
                Gold = (int)responsePara.dwCurGold;
                MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
                RedPoint.Touch("RandomItem", false);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    public void SetPlayerRandItem(uint uiRandItemID, int iPara)
    {
        m_SelfPlayerBaseInfo.dwRandItemID = uiRandItemID;
        m_SelfPlayerBaseInfo.iRandItemPara1 = iPara;
    }

    public void GetPlayerRandItem(ref uint uiRandItemID, ref int iPara)
    {
        uiRandItemID = 0;
        iPara = 0;
        // Without loaded player info both outputs stay 0.
        if (null != m_SelfPlayerBaseInfo)
        {
            uiRandItemID = m_SelfPlayerBaseInfo.dwRandItemID;
            iPara = m_SelfPlayerBaseInfo.iRandItemPara1;
        }
    }

    public void ClearPlayerRandItem()
    {
        if (null != m_SelfPlayerBaseInfo)
        {
            m_SelfPlayerBaseInfo.dwRandItemID = 0;
            m_SelfPlayerBaseInfo.iRandItemPara1 = 0;
        }
    }

    private void DoLogout()
    {
        ssGame.Instance.SetPause(false);
        Logout();
    }

    void LogoutCallback()
    {
        MenuLoading.ReleaseObject();
        Network.Instance.Reset(0);
        LoginInfo.Instance.Reset();
        ssSceneLoader.LoadEntryScene();
        ssGame.LoginCountSinceApplicationBegin = 0;
        ssGame.bTutorial = false;
        ssGame.bTutorialShowTip = false;
        ssGame.showSwitchPlatformTip = false;
        WGPlatform.LastSelectedPlat = WGPlatform.ePlat.UNKNOWNPLATID;

        if(ViewBroadcast.Instance != null)
        {
            ViewBroadcast.Instance.ClearMsg();
        }
        if(MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.ClearBroadcastMsg();
        }
        if (MenuComponent<dwMenuLottery>.HasInstance)
        {
            MenuComponent<dwMenuLottery>.Instance.ClearBroadCast();
        }       
    }

    public void Logout()
    {
        // Reset clears all session data before the SDK logout, so nothing reads stale player state
        // during the callback.
        Reset();
        IMLogin.Instance.SetPlayingReportChannel("Lanmeza");
        IMLogin.Instance.DeactivatePlayingReport();
        // The platform SDK logout runs only when this is not a reconnect relogin. It logs out on
        // the channel last chosen, and an unknown platform uses the SDK's current channel.
        if(ssGame.ConnectRelogin == false)
        {
            switch(WGPlatform.LastSelectedPlat)
            {
            case WGPlatform.ePlat.WeChat:
                IMLogin.Instance.SetChannel(IMChannel.WeChat);
                break;
            case WGPlatform.ePlat.Lanmeza:
                IMLogin.Instance.SetChannel(IMChannel.Lanmeza);
                break;
            case WGPlatform.ePlat.Zalo:
                IMLogin.Instance.SetChannel(IMChannel.Zalo);
                break;
            case WGPlatform.ePlat.Facebook:
                IMLogin.Instance.SetChannel(IMChannel.Facebook);
                break;
            case WGPlatform.ePlat.Guest:
                IMLogin.Instance.SetChannel(IMChannel.Guest);
                break;
            default:
                break;
            }
            IMLogin.Instance.Logout();
        }
        // The scene reset happens in LogoutCallback after the platform logout completes. The
        // loading overlay stays until then.
        ssGame.Instance.CurrentWGPlatform.Logout(LogoutCallback);
        MenuLoading.Create("");
    }

    public bool CanOpenShareLogic()
    {
        return true;
    }

    public void RequestStartTutorial()
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_START_GAME);
        CSReqStartGamePara csPara = csMsg.stMsgPara.stReqStartGamePara;
        csPara.bGameMode = (byte)GameMode.Tutorial;
        csPara.dwClientTime = (uint)ssUtil.GetNowSecondsSinc1970();
        Network.Instance.SendCSMsg(ref csMsg, ResponseStartTutorial);
        MenuLoading.Create("");
    }

    void ResponseStartTutorial(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResStartGamePara responsePara = msg.stMsgPara.stResStartGamePara;
            ssGameData.SetCommonStartPara(responsePara);
            for (int i = 0; i < responsePara.bChangedGameItemNum; ++i)
            {
                GameItemChangeInfo changeInfo = responsePara.astGameItemChangeInfo[i];
                if (ssItemData.m_ItemList.ContainsKey(changeInfo.dwItemID))
                {
                    // The count restores current plus used units, so items used during the
                    // tutorial start are counted again.
                    ssItemData.m_ItemList[changeInfo.dwItemID].Count = (int)(changeInfo.dwCurNum + changeInfo.dwUsedNum);
                }
            }
            if (ssUtil.IsSuccessfulResponse(responsePara.stResultInfo))
            {
                // The menu car and racer are saved before the tutorial overwrites CurVehicleID and
                // CurRacerID, so RecoverNotInGameVehicleAndRacerID can restore them.
                SaveNotInGameVehicleAndRacerID();
                ssHeartData.StopRefillTireTiming();
                ssEnergyData.StopRefillEnergyTiming();
                dwPhysicalPointDate.StopRefillPhysicalPointTiming();
                dwSkillPointData.StopRefillSkillPointTiming();

                m_LastPassPlayerID = 0;
                ssGame.bTutorial = true;
                // The tutorial runs on a new, empty PlayerBaseInfo. Only the racer and car fields
                // are filled from the start data.
                m_SelfPlayerBaseInfo = new PlayerBaseInfo();
                CurRacerID = responsePara.stStartGameData.stRacerInfo.dwID;
                m_SelfPlayerBaseInfo.stVisibleInfo.dwCurRacerID = responsePara.stStartGameData.stRacerInfo.dwID;

                RemoteVehiclePhyParam = responsePara.stStartGameData.stVehicleParam;
                CurVehicleID = RemoteVehiclePhyParam.dwVehicleID;

                StartGameDataParam = responsePara.stStartGameData;

                m_SelfPlayerBaseInfo.stCurCar.dwVehicleID = RemoteVehiclePhyParam.dwVehicleID;
                // Ratios come from the server in thousandths. Example: 1500 gives 1.5.
                BuyInGameRatio = responsePara.stStartGameData.wBuyInGameRatio * 0.001f;
                ssNetTextureMgr.Instance.ReleaseAllTextures();
                ssGameData.m_SingleEndGameResult = null;

                AwardLevelMgr.InitAwardLevel(false, null);

                VehicleSkillBuffer.Clear();
                ssSceneLoader.LoadTutorialScene();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel
                    , new MenuPopUp.DelegateOKCancelCallBack(RequestStartTutorial)
                    , new MenuPopUp.DelegateOKCancelCallBack(Logout)
                    , ssUtil.GetTipsString(responsePara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel
                    , new MenuPopUp.DelegateOKCancelCallBack(RequestStartTutorial)
                    , new MenuPopUp.DelegateOKCancelCallBack(Logout)
                    , Localization.instance.Get(result.ToString()));
        }
    }
	
	public void RequestGetVehicleChangePowerCfg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GET_VEHICLECHANGEPOWERCFG);
        CSReqGetVehicleChangePowerCfgPara reqPara = msg.stMsgPara.stCSReqGetVehicleChangePowerCfgPara;
        if(null == MenuVChangePower.ms_vChangePowerCfg)
        {
        	reqPara.dwVersion = 0;
	        reqPara.stClientVersion.dwMajor = 0;
	        reqPara.stClientVersion.dwMinor = 0;
        }
        else
        {
	        reqPara.dwVersion = MenuVChangePower.ms_vChangePowerCfg.stVehicleChangePowerArray.dwVersion;
	        VehicleChangePowerCfgCopyer.CopyCfg3(ref reqPara.stClientVersion, ref MenuVChangePower.ms_vChangePowerCfg.stVehicleChangePowerArray.stClientVersion);
        }
        Network.Instance.SendCSMsg(ref msg, OnResponseGetVehicleChangePowerCfg);
        MenuLoading.Create("");
    }
    
    public void OnResponseGetVehicleChangePowerCfg(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResGetVehicleChangePowerCfgPara resPara = msg.stMsgPara.stCSResGetVehicleChangePowerCfgPara;
            if(ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {   
                MenuVChangePower.OnResponseGetVehicleChangePowerCfg(resPara);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(resPara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }   
    
    public void RequestChangePower(uint dwVehicleID, byte bChangePowerMode, uint dwPaidGold, uint dwPaidTrophy)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_CHANGEPOWER);
        CSReqChangePowerPara reqPara = msg.stMsgPara.stCSReqChangePowerPara;
        reqPara.dwVersion = MenuVChangePower.ms_vChangePowerCfg.stVehicleChangePowerArray.dwVersion;
        VehicleChangePowerCfgCopyer.CopyCfg3(ref reqPara.stClientVersion, ref MenuVChangePower.ms_vChangePowerCfg.stVehicleChangePowerArray.stClientVersion);
        reqPara.dwVehicleID = dwVehicleID;
        reqPara.bChangePowerMode = bChangePowerMode;
        reqPara.dwPaidGold = dwPaidGold;
        reqPara.dwPaidTrophy = dwPaidTrophy;
        Network.Instance.SendCSMsg(ref msg, OnResponseChangePower);
        MenuLoading.Create("");
    }
    
    public void OnResponseChangePower(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResChangePowerPara resPara = msg.stMsgPara.stCSResChangePowerPara;
            if(ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {   
                ssVehicleInfo vInfo = ssVehicleData.QueryVehicleInfo(resPara.dwVehicleID, false);
                if(resPara.dwPowerStartTime > 0)
                {
                    ssUtil.RefreshServerTime(resPara.dwPowerStartTime);
                }
                if((byte)CHANGEPOWERMODE.CHANGEPOWERMODE_PAYER == resPara.bChangePowerMode)
                {
                    if(MenuComponent<MenuVChangePower>.HasInstance == true && MenuComponent<MenuVChangePower>.Instance.gameObject.active)
                    {
                        MenuVChangePower menuInstance = MenuComponent<MenuVChangePower>.Instance;
                        menuInstance.SetProcingPanelState(MenuVChangePower.eProcingState.EPS_LvUpEffing);
                        menuInstance.RefreshProcingPanel();
                        menuInstance.PlayEffAndRebuild();
                    }
                    // vInfo comes from QueryVehicleInfo and must exist for the vehicle in the
                    // reply.
                    vInfo.dwPowerStartTime = resPara.dwPowerStartTime;
		            vInfo.bPowerLvl = resPara.bPowerLevel;		            
                }
                else
                {
                    vInfo.dwPowerStartTime = resPara.dwPowerStartTime;
		            vInfo.bPowerLvl = resPara.bPowerLevel;	
		            MenuComponent<MenuVChangePower>.Refresh();	            
                }

                Gold = (int)resPara.dwCurGold;
                // Trophy changes only when trophies were spent. Gold always takes the server's
                // value.
                if(resPara.dwConsumedTrophy > 0)
                {
                    Trophy = (int)resPara.dwCurTrophy;
                }
                
                MenuComponent<MenuTopNav>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else if(resPara.stResultInfo.wID == (ushort)ENMERRORIDS.ENMERRORID_VEHICLECHANGEPOWERCFG_VERSION_MISMATCH)
            {
                // A config version mismatch asks the player to fetch the config again, and only
                // while the change power menu is open.
                if(MenuComponent<MenuVChangePower>.HasInstance)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.YesNo, MenuComponent<MenuVChangePower>.Instance.gameObject, "OkUpdate", string.Empty,
				                	Localization.instance.Get("VChangePower_Repull"));
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                    ssUtil.GetTipsString(resPara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    
    public void AddADTask()
    {
        // ShowAd and ShowWrodAD always start the AD sequence. Classical-world extras follow, and
        // FinishCurrentADTask then runs the first one.
        mADTaskQueue.Enqueue(SingleTask.ShowAd);
		mADTaskQueue.Enqueue(SingleTask.ShowWrodAD);
        if(playWorld == PlayWorld.ClassicalWorld)
        {
            if ( IsNeedShowWeekRank ) mADTaskQueue.Enqueue(SingleTask.WeekRank);
            if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_ANNOUNCE))
            {
                mADTaskQueue.Enqueue(SingleTask.ShowNews);
            }
            mADTaskQueue.Enqueue(SingleTask.TotalLogin);
            if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_VEHICLE_FRAGMENT)
                && ssVehicleFragmentData.IsVehicleChanged() == true)
            {
                mADTaskQueue.Enqueue(SingleTask.VehicleChanged);
            }
        }
        FinishCurrentADTask();
    }
    
    public void AddSingleTask(SingleTask task)
    {
        // A task runs at once only while no login task is current. Otherwise it waits in FIFO
        // order until FinishCurrentTask dequeues it. Each task's handler must end by calling
        // FinishCurrentTask, or every later task stays queued.
        if (SingleTask.None == mCurrentTask)
        {
            ExecuteEvent(task);
        }
        else
        {
            mTaskQueue.Enqueue(task);
        }
    }

    void ExecuteEvent(SingleTask task)
    {
        mCurrentTask = task;
        switch (task)
        {
            case SingleTask.GetGlobalConfig:
                ReqGetGlobalCfgPara();
                break;
            
            case SingleTask.InputCode:
                FlexibleMenu<MenuInputCode>.Create("UI/Ieod/MenuInputCode", null, Vector3.one, new Vector3(0.0f, 0.0f, -10.0f), Quaternion.identity);
                break;
            
			case SingleTask.WeekRank:
				ViewGarage.Instance.ShowWeekResultRelay( ssFriendData.m_SelfLastWeekRankRelay );
				break;

            case SingleTask.ShowAd:
                RequestGetFloatingLayerAD();
                break;
				
			case SingleTask.ShowWrodAD:
				ShowWordAdvertisement();
				break;
				
			case SingleTask.ShowMarketAd:
				ShowMarketAdvertisement();
				break;

            case SingleTask.ShowNews:
                MenuNews.Create();
                FinishCurrentTask();
                break;

            case SingleTask.TotalLogin:
				ShowTotalLoginAward();
                break;

            case SingleTask.DailyReward:
				ShowDailyLoginAward();
                break;
                
            case SingleTask.FriendChallengeInfo:
                ssPvpData.RequestGetFriendChallengeInfo();
                break;
                
            case SingleTask.FriendInvitationInfo:
                Instance.RequestFriendGetInvitationInfo();
                break;

			case SingleTask.GetMailHeart:
				ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_FRIEND_TIRE);
				break;

			case SingleTask.GetMailSys:
				ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_SYS);
                break;
            
			case SingleTask.GetMailGuild:
				ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_GUILD);
                break;

            case SingleTask.GetMailCdkey:
                ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_CDKEY);
                break;
            
            case SingleTask.GetMailDriftWorld:
                ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_DRIFTWORLD);
                break;
            
            case SingleTask.GetTaskList:
                 ssTaskData.RequestGetTaskList(true);
                break;
			
			case SingleTask.GetMailEnergy:
                ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_ENERGY);
                break;

			case SingleTask.GetStarModeCfg:
                ssStarModeData.ReqGetStarModeCfg();
				break;
                
            case SingleTask.VehicleChanged:
                MenuVehicleChanged.Create();
                break;

            case SingleTask.FireSeedInfo:
                ssFireSeedData.ReqGetFireInfo(false, true);
                break;
                
            case SingleTask.BindAward:
                GameObject obj = Resources.Load("UI/Normal/BindFBView") as GameObject;
                Vector3 pos = new Vector3(-8,-100,0);
                GameObject go = UnityEngine.Object.Instantiate(obj, pos, Quaternion.identity) as GameObject;
                break;

            case SingleTask.UITutorial:
                if(MenuComponent<MenuLobby>.IsEnabled)
                {
                    MenuComponent<MenuLobby>.Instance.setUILobbyTutor();
                }
                FinishCurrentTask();
                break;
        }
        
    }

    System.Collections.IEnumerator reqUItutorChange()
    {
        yield return new WaitForSeconds(2.0f);
    }

    public void FinishCurrentTask()
    {
        // This chains the login tasks: finishing one starts the next. mCurrentTask becomes None
        // only when the queue is empty, which lets the next AddSingleTask run at once.
        if (mTaskQueue.Count > 0)
        {
            SingleTask task = mTaskQueue.Dequeue();
            ExecuteEvent(task);
        }
        else
        {
            mCurrentTask = SingleTask.None;
        }
    }

    public void FinishCurrentADTask()
    {
        // This advances the AD queue, which is separate from the login queue. It runs the next AD
        // task through ExecuteADEvent, so the shared handlers must finish through
        // FinishCurrentADTask when they serve this queue.
        if (mADTaskQueue.Count > 0)
        {
            SingleTask task = mADTaskQueue.Dequeue();
            ExecuteADEvent(task);
        }
        else
        {
            m_CurrentADTask = SingleTask.None;
        }
    }
    
    public void ExecuteADEvent(SingleTask task)
    {
        m_CurrentADTask = task;
        switch (task)
        {
            case SingleTask.ShowAd:
                RequestGetFloatingLayerAD(false);
                break;
				
			case SingleTask.ShowWrodAD:
				ShowWordAdvertisement(false);
				break;

            case SingleTask.ShowNews:
                MenuNews.Create();
                FinishCurrentADTask();
                break;

            case SingleTask.TotalLogin:
				ShowTotalLoginAward();
                break;

            case SingleTask.DailyReward:
				ShowDailyLoginAward();
                break;
            
            case SingleTask.VehicleChanged:
                MenuVehicleChanged.Create();
                break;

			case SingleTask.WeekRank:
				// The week rank is cleared before it is shown, so it appears once per AD sequence.
				IsNeedShowWeekRank = false;
				ViewGarage.Instance.ShowWeekResultRelay( ssFriendData.m_SelfLastWeekRankRelay );
				break;
        }
    }
    
	public void SetFireSeedExplorePoint(uint dwFireExplorePoint)
	{
        // The copy in player info is updated only when it is loaded. The crypto field is always
        // updated.
        if (null != m_SelfPlayerBaseInfo)
        {
			m_SelfPlayerBaseInfo.dwFireExplorePoint = dwFireExplorePoint;
		}
		FireSeedExplorePoint = (int)dwFireExplorePoint;
	}
	
    public bool GetOptionFlag(OptionFlagType type)
    {
        type = ProcessOptionFlagForIOS(type);
        // Flags past the server's length, bOptionFlagLen bytes times 8 bits, read as false. With a
        // length of 2 bytes, GemGuid (bit 0) through bit 15 are valid and bit 16 or higher returns
        // false. m_SelfPlayerBaseInfo must already be loaded.
        if ((byte)type >= m_SelfPlayerBaseInfo.bOptionFlagLen * 8)
        {
            return false;
        }
        // Example: DriftWorldStartTutorial is 12, which gives byte 1 and bit 4.
        byte index = (byte)((int)type / 8);
        byte offset = (byte)((int)type % 8);
        return ((m_SelfPlayerBaseInfo.szOptionFlag[index] >> offset) & 1) == 1;
    }
    
    public void SetOptionFlag(OptionFlagType type, bool flag)
    {
        type = ProcessOptionFlagForIOS(type);
        // Out-of-range flags are ignored and no request is sent. An in-range change sends the
        // whole flag array to the server at once.
        if ((byte)type >= m_SelfPlayerBaseInfo.bOptionFlagLen * 8)
        {
            return;
        }
        byte index = (byte)((int)type / 8);
        byte offset = (byte)((int)type % 8);
        if (flag == true)
        {
            m_SelfPlayerBaseInfo.szOptionFlag[index] |= (byte)(1 << offset);
        }
        else
        {
            m_SelfPlayerBaseInfo.szOptionFlag[index] &= (byte)(~(1 << offset));
        }
        RequestSetOptionFlag();
        ssLogger.LogWarning(string.Format("set op-flag {0} to {1}",type,flag ));
    }
    
    public enum OptionFlagType
    {
        None = -1,
        GemGuid,
        CarRelayGuid,
        ItemRaceGuide,
		Anniversary,
        AwardLevelGuide,
        DriftWorldPartRemakeGuide,
        DriftWorldCarLevelUpGuide,
        DriftWorldCarEvolutionGuide,
        DriftWorldCarPartsLevelUpGuide,
        DriftWorldLotteryGuide,
        DriftWorldSilverExpCopyGuide,
        DriftWorldCarPartCopyGuide,
        DriftWorldStartTutorial,
        DriftWorldTaskTutorial,
        DriftWorldLevelEntry,
        DriftWorldUseFirstCar,
        DriftWorldDailyRoutines,
        DriftWorldUseSecondCar,
        DriftWorldUseThirdCar,
        DriftWorldUseForthCar,
        DriftWorldUseFifthCar,
        DriftWorlDeliteDifficulty,
        DriftWorldCarDepose,
        DriftWorldGetFirstCar,
        DriftWorldGetFirstCar_IOS,
        DriftWorldUseSecondCar_IOS,
        DriftWorldUseThirdCar_IOS,
        DriftWorldUseForthCar_IOS,
        DriftWorldUseFifthCar_IOS,
        Max
    }
    
    private OptionFlagType ProcessOptionFlagForIOS(OptionFlagType _type)
    {
        return _type;
    }

    private void RequestSetOptionFlag()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SET_OPTIONFLAG);
        CSReqSetOptionFlagPara reqPara = msg.stMsgPara.stReqSetOptionFlagPara;
        reqPara.bOptionFlagLen = m_SelfPlayerBaseInfo.bOptionFlagLen;
        reqPara.szOptionFlag = m_SelfPlayerBaseInfo.szOptionFlag;
        Network.Instance.SendCSMsg(ref msg, RespondSetOptionFlag);
    }
    
    private void RespondSetOptionFlag(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResSetOptionFlagPara resPara = msg.stMsgPara.stResSetOptionFlagPara;
            if(ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(resPara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
    
    public void UpdateMoneyInfo(MoneyUseInfoArray stMoneyUseInfoArray)
    {
        if (stMoneyUseInfoArray != null)
        {
            // Slots are fixed: 0 gold, 1 trophy, 2 point, 3 silver coin, 4 red trophy. A balance
            // is updated only when that money was spent, and the array must hold at least 5
            // entries.
            if(stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
            {
    			Gold = (int)stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;
            }
            if(stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
            {
    			Trophy = (int)stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
            }
            if(stMoneyUseInfoArray.astMoneyUseInfo[2].dwUseValue > 0)
            {
    			Point = (int)stMoneyUseInfoArray.astMoneyUseInfo[2].dwRemainValue;
            }
            if(stMoneyUseInfoArray.astMoneyUseInfo[3].dwUseValue > 0)
            {
    			dwSilverCoin = (int)stMoneyUseInfoArray.astMoneyUseInfo[3].dwRemainValue;
            }
            if(stMoneyUseInfoArray.astMoneyUseInfo[4].dwUseValue > 0)
            {
    			dwRedTrophy = (int)stMoneyUseInfoArray.astMoneyUseInfo[4].dwRemainValue;
            }
        }
    }
    
    private void ReqGetGlobalCfgPara()
    {
        ssPlayerProfile playerProfile = ssPlayerProfile.Instance;
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_GETGLOBALCFG);
        CSReqGetGlobalCfgPara reqPara = msg.stMsgPara.stCSReqGetGlobalCfgPara;
        // Each section sent with its version sets its bit in ullFlag, and the server replies with
        // bNeedUpdate flags only for requested sections. A version of 0 means no cached config
        // yet.
        reqPara.ullFlag = (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_GUIDESTATUS;
        
        reqPara.dwVersionPVP = irPVPConfigData.m_dwVersion;
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_PVP;
        
        reqPara.dwVersionJewelMaterial = 0;
        if(null != GemsDataManager.Instance.gemsAndResourcePriceCfg)
        {
            reqPara.dwVersionJewelMaterialPrice = GemsDataManager.Instance.gemsAndResourcePriceCfg.dwCfgVersion;
        }
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAGENMREQGLOBALCFGFLAG_GEM_MATERIAL_PRICE;
        
        reqPara.dwVersionJewelAttriPrice = 0;

        if(null != GemsDataManager.Instance.gemsExtraAttributeCfg)
        {
            reqPara.dwVersionJewelAttriPrice = GemsDataManager.Instance.gemsExtraAttributeCfg.dwCurVersion;
        }
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_VERSION_JEWEL_ATTRI;
        
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_CONTINUE_LOGAWRD;
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAGENMREQGLOBALCFGFLAG_MONTH_ACC_LOG_TASK_INFO;
        
        reqPara.dwVersionVehicleDefSkill = 0;
        
        if(null != playerProfile && null !=playerProfile.m_VehicleDefSkillInfoPara)
        {
            reqPara.dwVersionVehicleDefSkill = playerProfile.m_VehicleDefSkillInfoPara.stVehicleSkillInfoArray.dwVersion;
            reqPara.stClientVersionVehicleDefSkill = playerProfile.m_VehicleDefSkillInfoPara.stVehicleSkillInfoArray.stClientVersion;
        }
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_DFMODE))
        {
            reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_DF_MODE_RACERSKILL;
            reqPara.dwVersionRacerDFSkill = 0;
            
            if(null != playerProfile && null != playerProfile.m_DFModeRacerSkillInfo)
            {
                reqPara.dwVersionRacerDFSkill = playerProfile.m_DFModeRacerSkillInfo.stRacerDFSkillArray.dwVersion;
                reqPara.stClientVersionRacerDFSkill = playerProfile.m_DFModeRacerSkillInfo.stRacerDFSkillArray.stClientVersion;
            }
        }
        
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_GAME_MODE;
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_VEHICLE_ACTIVITY;
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_NOBLE))
        {
            reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_NOBLE;
            reqPara.dwVersionNoble = 0;
            if(null != ssVipData.m_NobleCfg)
            {
                reqPara.dwVersionNoble = ssVipData.m_NobleCfg.dwCfgVersion;
            }
        }
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_RELAY_MODE_CFG;
        reqPara.dwVersionRelayMode = ssVehicleRelayData.m_dwVersion;
        
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_SWEEPCFG))
        {
            reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_SWEEP;
            reqPara.dwVersionSweep = 0;
            if(null != playerProfile && null != playerProfile.m_StationSweepInfo)
            {
                reqPara.dwVersionSweep = playerProfile.m_StationSweepInfo.stSweepTicketCfg.dwVersion;
            }
        }
        
        if(!ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_VEHICLE_FRAGMENT))
        {
            reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_VEHICLE_FRAGMENT;
            reqPara.dwVersionVehicleExchange = ssVehicleFragmentData.m_dwVersion;
        }
        
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_GUILD;
        reqPara.dwVersionGuild = ssMotorcadeData.m_dwVersion;

        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_F1SPECIALCARFLAG;
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_VERSION_T_CAR_PART;
        reqPara.dwVersionTCarPart = ssTCarInfo.GetCarPartCfgVersion();
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_FIRE_COM_CFG;
        reqPara.dwVersionFireCom = ssFireSeedData.GetFireComCfgVersion();
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_FIRE_BOX_CFG;
        // This sends the T car part version for the fire box config.
        reqPara.dwVersionFireBox = ssTCarInfo.GetCarPartCfgVersion();
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_PHYSICALPOINT;
        reqPara.dwVersionPhysicalPointCfg = dwPhysicalPointDate.GetPhysicalPointCfgVersion();
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_DRIFTWORLD_STATIONCFG;
        reqPara.dwVersionDriftWorldCfg = dwStationCfg.m_DWCfg.dwVersion;
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_DRIFTNOBLE;
        reqPara.dwVersionDriftNoble = 0;
        if(null != ssVipData.m_DriftNobleCfg)
        {
            reqPara.dwVersionDriftNoble = ssVipData.m_DriftNobleCfg.dwCfgVersion;
        }
        reqPara.ullFlag |= (ulong)ENMREQGLOBALCFGFLAG.ENMREQGLOBALCFGFLAG_DRIFTCAR_COMMON_CFG;
        reqPara.dwVersionDriftCarCommonCfg = dwSkillPointData.m_skillPointCfgVersion;
        Network.Instance.SendCSMsg(ref msg, ResGetGlobalCfgPara);
        MenuLoading.Create("");
    }

    private void ResGetGlobalCfgPara(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResGetGlobalCfgPara resPara = msg.stMsgPara.stCSResGetGlobalCfgPara;
            if(ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
            {
                ulong newFlag = resPara.ullGuideStatusOfUI;
                // oldFlag is read per account from PlayerPrefs under the key "UITutorial" plus the
                // open id. Only the server value newFlag is stored in UITutorialFlag.
                ulong oldFlag = (ulong)PlayerPrefs.GetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id);
                UITutorialFlag = newFlag;
                
                if(resPara.bNeedUpdatePVP == 1)
                {
                    irPVPConfigData.UpdatePvpCfg(resPara.stPVPCfg);
                }
                if(resPara.bNeedUpdateJewelMaterial == 1)
                {
                    CSResGetJewelMaterialPriceCfgPara tmp = new CSResGetJewelMaterialPriceCfgPara();
                    tmp.stJewelMaterialPriceCfg = resPara.stJewelMaterialPriceCfg;
                    GemsDataManager.Instance.UpdateSellPriceCfg(tmp);
                }
                if(resPara.bNeedUpdateJewelAttriPriceCfg == 1)
                {
                    CSResGetJewelAttriPriceCfgPara tmp = new CSResGetJewelAttriPriceCfgPara();
                    tmp.bNeedUpdate = resPara.stJewelAttriPriceCfg.bNeedUpdate;
                    tmp.dwCurVersion = resPara.stJewelAttriPriceCfg.dwCurVersion;
                    tmp.stJewelAttriPriceCfg = resPara.stJewelAttriPriceCfg.stJewelAttriPriceCfg;
                    tmp.bAttriNum = resPara.stJewelAttriPriceCfg.bAttriNum;
                    tmp.astJewelLvlWithAttriNumCfg = resPara.stJewelAttriPriceCfg.astJewelLvlWithAttriNumCfg;
                    GemsDataManager.Instance.UpdateGemsAttriPriceCfgPara(tmp);
                }
                if(resPara.bNeedUpdateMonthAccLoginTaskInfo == 1)
                {
                    MonthAccLoginTaskInfo tmp = new MonthAccLoginTaskInfo();
                    tmp.bAlreadyTakenAwardToday = resPara.stMonthAccLoginTaskInfo.bAlreadyTakenAwardToday;
                    tmp.astAwardInfo = resPara.stMonthAccLoginTaskInfo.astAwardInfo;
                    tmp.bCurAwardIdx = resPara.stMonthAccLoginTaskInfo.bCurAwardIdx;
                    tmp.bDayNum = resPara.stMonthAccLoginTaskInfo.bDayNum;
                    accLoginTaskInfo = tmp;
					ssLoginAwardData.SetLoginAwardCfg(tmp);
                }
                if(resPara.bNeedUpdateContinuedLoginAwardInfo == 1)
                {
                    CSResGetContinuedLoginAwardPara tmp = new CSResGetContinuedLoginAwardPara();
                    tmp.bAlreadyTakenAwardToday = resPara.stContinuedLoginAwardInfo.bAlreadyTakenAwardToday;  
                    tmp.bDayNum =  resPara.stContinuedLoginAwardInfo.bDayNum;
                    
                    tmp.astAwardInfo = resPara.stContinuedLoginAwardInfo.astAwardInfo;
                    tmp.bCurAwardIdx = resPara.stContinuedLoginAwardInfo.bCurAwardIdx;
                    continuedLoginTaskInfo = tmp;

                }
                if(resPara.bNeedUpdateVehicleDefSkill == 1)
                {
                    CSResGetVehicleDefSkillInfoPara tmp = new CSResGetVehicleDefSkillInfoPara();
                    tmp.stVehicleSkillInfoArray =resPara.stVehicleSkillInfoArray;
                    tmp.bNeedUpdate = 1;
                    ssPlayerProfile.Instance.SaveVehicleSkillPara(tmp);
                }
                if(resPara.bNeedUpdateDFSkill == 1)
                {
                    CSResGetDFModeRacerSkillPara tmp = new CSResGetDFModeRacerSkillPara();
                    tmp.stRacerDFSkillArray = resPara.stRacerDFSkillArray;
                    ssPlayerProfile.Instance.SaveDFModeRacerSkillInfo(tmp);
                }
                if(resPara.bNeedUpdateGameModeInfo == 1)
                {
                    ssGameData.UpdateGameModeInfo(new CSResGetGameModeInfoPara(){bGameModeNum= resPara.stGameModeInfo.bGameModeNum, astGameModeArray = resPara.stGameModeInfo.astGameModeArray});  
                }
                if(resPara.bNeedUpdateVehicleActivityInfo == 1)
                {
                    ssVehicleActivityData.UpdateVehicleActivity(new CSResGetVehicleActivityInfoPara(){ bActivityNum=resPara.stVehicleActivityInfo.bActivityNum,astActivityInfo=resPara.stVehicleActivityInfo.astActivityInfo});
                }
                if(resPara.bNeedUpdateNoble == 1)
                {
                    ssVipData.UpdateNobleCfg(resPara.stNobleCfg);
                }
                if(resPara.bNeedUpdateRelayModeCfgInfo == 1)
                {
                    ssVehicleRelayData.UpdateRelayModeCfg(new CSResGetRelayModeCfgPara(){dwCurVersion=resPara.stRelayModeCfgInfo.dwCurVersion, bNeedUpdate=resPara.stRelayModeCfgInfo.bNeedUpdate, stRelayModeCfg=resPara.stRelayModeCfgInfo.stRelayModeCfg});
                }
                if(resPara.bNeedUpdateSweep == 1)
                {
                    CSResGetSweepTicketCfgPara tmp = new CSResGetSweepTicketCfgPara();
                    tmp.stSweepTicketCfg = resPara.stSweepTicketCfg;
                    ssPlayerProfile.Instance.SaveStationSweepInfo(tmp);
                }
                if(resPara.bNeedUpdateVehicleExchangeInfo == 1)
                {
                    ssVehicleFragmentData.UpdateConfig(resPara.stVehicleExchangeInfo);
                }
                if(resPara.bNeedUpdateGuildCfg == 1)
                {
                    ssMotorcadeData.m_GuildCfg = resPara.stGuildCfg;
                    ssMotorcadeData.m_dwVersion = resPara.stGuildCfg.dwVersion;
                }
                if(resPara.bNeedUpdateVisibleFlagCfg == 1)
                {
                    ssUtil.ClientHotFlag = resPara.stVisibleFlagCfg.dwHotFlag;
                    ssUtil.ClientNewFlag= resPara.stVisibleFlagCfg.dwNewFlag; 
                }

                // The next login task starts here, after the first group of configs is stored. The
                // configs assigned below are set only after that task has already begun, so a task
                // that reads them synchronously would still see the old values.
                Instance.FinishCurrentTask();

                if(resPara.bNeedUpdateTCarPartCfg == 1)
                {
                    ssTCarInfo.m_STTCarPartCfg = resPara.stTCarPartCfg;
                }
                if(resPara.bNeedUpdateFireComCfg == 1)
                {
                    ssFireSeedData.FireComCfgPara = resPara.stFireComCfg;
                }
                if(resPara.bNeedUpdateFireBoxCfg == 1)
                {
                    ssFireSeedData.FireBoxCfgPara = resPara.stFireBoxCfg;
                }
                if(resPara.bNeedUpdatePhysicalPointBuyCfg == 1)
                {
                    dwPhysicalPointDate.PhysicalPointBuyCfgPara = resPara.stPhysicalPointBuyCfg;
                }               
                if(resPara.bNeedUpdateDriftWorldCfg == 1)
                {
                    dwStationCfg.m_DWCfg = resPara.stDriftWorldCfg;
                }
                if(resPara.bNeedUpdateDriftNoble == 1)
                {
                    ssVipData.UpdateDriftNobleCfg(resPara.stDriftNobleCfg);
                }
                if(resPara.bNeedUpdateDriftCarCommonCfg == 1)
                {
                    UpdateDriftCarCommonCfg(resPara.stDriftCarCommonCfgForClient);
                }
                ssExchangeCodeData.RequestCodeConfig();
                // These flags from the server decide what the client enables, and the feedback
                // count depends on ullDisableFlag.
                ssUtil.ullValidLanguageType = resPara.ullValidLanguageType;
                ssUtil.ullDisableFlag = resPara.ullDisableFlag;
                ssUtil.ullValidAreaWithThirdPartyPayment = resPara.ullValidAreaWithThirdPartyPayment;
                RefreshFeedbackCount();
                PayManager.InitPurchase();
            }
            else
            {
                // A failed config request offers a retry. The login task stays current and the
                // queue waits until ReqGetGlobalCfgPara succeeds.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ReqGetGlobalCfgPara), null, Localization.instance.Get("ReqGlobalConfigFailed"));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ReqGetGlobalCfgPara), null, Localization.instance.Get("ReqGlobalConfigFailed"));
        }
    }
    
    public void UpdateDriftCarCommonCfg(DriftCarCommonCfgForClient cfg)
    {
        // A null config leaves every value unchanged.
        if(null != cfg)
        {
            dwSkillPointData.UpdateSkillPointCfg(cfg.dwCfgVersion, cfg.stTechPointCfg);
            ssSilverInfo.m_ExchangeSilverCoinCfg = cfg.stExchangeSilverCoinCfg;
            dwDriftSweepData.dwSweepTicketPrice = cfg.dwSweepTicketPrice;
            dwDriftSweepData.dwSweepTicketAddNum = cfg.dwSweepTicketAddNum;
            ssTaskData.dwDriftResetTime = cfg.dwDriftResetTime;
            ssBagCapacityMgr.UpdateCapacityHoldCfg(cfg.stCapacityHoldCfg);
        }
    }

    public void RequestSwitchCountry(ENMCOUNTRY country)
    {
        CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REQ_SWITCHCOUNTRY);
        CSReqSwitchCountryPara csPara = csMsg.stMsgPara.stReqSwitchCountryPara;
        csPara.bCountry = (byte)country;
        Network.Instance.SendCSMsg(ref csMsg, OnResponseSwitchCountry);
    }

    public void OnResponseSwitchCountry(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            if (ssUtil.IsSuccessfulResponse(msg.stMsgPara.stResSwitchCountryPara.stResultInfo))
            {
                // The country is updated only after the server accepts the change.
                playerCountry = msg.stMsgPara.stResSwitchCountryPara.bCurCountry;
                if(MenuComponent<MenuSetting>.HasInstance == true)
                {
                    MenuSetting menu = MenuComponent<MenuSetting>.Instance;
                    menu.OnChangeCountry();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "",
                	ssUtil.GetTipsString(msg.stMsgPara.stResSwitchCountryPara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
}
