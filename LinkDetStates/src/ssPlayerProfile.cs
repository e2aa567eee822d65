/*
 * Holds the client's game configuration tables in memory and picks where each one is read from: a
 * downloaded copy under Config/<language>, otherwise an asset bundled under Resources, with a
 * language-specific asset tried before the generic one. LoadData runs the startup sequence. It
 * checks the app version and deletes the cache when the version changes, reads the update list,
 * loads the tables kept from the start, and loads the version map of any downloaded bundle. Many
 * other tables load lazily on the first read of their property, and ReleaseOutGameConfig nulls
 * them so they load again on the next read. A server-announced bundle is queued as a net task,
 * fetched one at a time from Update, unpacked into the cache and recorded in PlayerPrefs; the
 * class also keeps red-point notice state and lookup helpers over the tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SSRes;
using ResData = SSRes;
using UnityEngine;
using Protocol;

public class ssPlayerProfile
{
	////CheckFileAndUpdate用到，不能修改目录结构
    public enum NetTaskType
    {
		none = -1,
        accelCurves = 0,		//	AccelCurve.bytes
        expData,				//	Exp.bytes
        vehicleParam,			//	VehicleParam.bytes
        racerParam,				//	RacerParam.bytes
        itemParam,				//	ItemParam.bytes
        commodity,				//	commodity.bytes
        thing,					//	Thing.bytes
        tips,					//	TipsFormat.bytes
        achievementCfg,			//	Achievement.bytes
        shareData,              //  ShareDataConfig.bytes
		racerLevel,				//	RacerLevel.bytes
		androidadaptcfg,		//	AndroidAdaptCfg
		languageCfg,
		redpointcfg,

		RCarLevel,
		FlightModeWeaponLevel,	//	FlightModeWeaponLevel.bytes
		FlightModeWeaponList,	//	FlightModeWeaponList.bytes
		FlightModeWeaponNpc,	//	FlightModeWeaponNpc.bytes
		FlightModeEvent,		//	FlightModeEvent.bytes
		FlightModeBoss,			//	FlightModeBoss.bytes
		FlightModeMecha,		//	FlightModeMecha.bytes
		FlightModePickItem,		//	FlightModePickItem.bytes
		StationFormation,		//	StationFormation.bytes
		StationBaseFormation,		//	StationBaseFormation.bytes		
		Talks,					//	Talks.bytes		
		JewelLvel,				//	GemsLevel
		JewelDropMaterial,		//	GemsResourceDrop
		JewelParam,				//  GemsParam
		JewelQualityparam,		//  GemsQualityParam
		JewelCombatValueCfg,	//  CombatValue
		ADBoardsCfg,			//  ADBoardsCfg
		JewelVehicleJewel,		//  VehicleJewel
		JewelAdditonAttri,		//	JewelAdditonAttri
		JewelVehicleJewelLvLimit,// VehicleJewelLvLimit
		PVPSkillParam,			//	PVP购买的技能
		PVPSkillLevel, 			//	PVP购买的技能的属性
		ThemeTrackConfig,
		TCarLevel,
		TCarSkill,
		TCarTrans,

		FireSeedLevel,			//	火种天赋配置
		FireSeedShape,			//  火种星形配置
		FireSeedUnLock,			//  火种解锁配置
		FireSeedPlace,			//  火种star配置

		//DriftMode  Start
		DriftCarBase,		    //  SSRes.DriftCarBase        
		DriftCarLevel,		    //  SSRes.DriftCarLevel
		DriftCarPartsLevel,	    //  SSRes.DriftCarPartsLevel
		DriftCarPartsQuality,    //  SSRes.DriftPartsQuality
		DriftCarPartsQualityMaterial,  // SSRes.DriftMaterialPQCost
		DriftCarQuality,		// SSRes.DriftCarQuality
		DriftCarSkillValue,		// SSRes.DriftCarSkillValue
		DriftConsumablesExchange,// SSRes.DriftItemExchangeItem
		DriftExp,				// SSRes.DriftExp

		DriftNpcGroupConfig,//ssRes.FlightModeMobFormation
		DriftNpcMapConfig,//ssRes.DriftNpcMapConfig
		DriftNpcDiffcultCfg,//ssRes.DriftNpcDifficult
		DriftCarMaterialDesc, //SSRes.DriftMaterialDes

		DrifRaceCarParams,  //SSRes.DriftCarRaceParams
		DriftModeLevelSpecialsCfg, //SSRes.DriftModeLevelSpecials
		// DriftMode End
		SocialPlatform,     //SSRes.SocialPlatform

		ChatChannelConf,	//聊天广播信道
		ChatCommonConf,		//聊天设置

		BigFile,			//大配置包
        /// <summary>
        /// Used only as the loop bound in GetNetTaskType; new members belong above it so they can
        /// be found by name.
        /// </summary>
        count,
    };

	private const uint FLIGHT_MODE_LEVEL_NUM = 6;
	private const int majorOffset = 1;
	private const int minorOffset = 2;
	private const int pointOffset = 2;
	/// <summary>
	/// Added to the fourth, build, part of the app version string when LoadVersion builds Ver.
	/// </summary>
	private const int buildOffset = 50331;

    /// <summary>
    /// Backing field for m_VehicleData; null means not loaded yet, and the getter uses that as its
    /// cue to load.
    /// </summary>
    private Dictionary<uint, ResData.VehicleParam> _VehicleData = null;
    /// <summary>
    /// Keyed by car id, then by level; GetRCarMaxLevel and the RCar skill counters index levels
    /// 0..n-1 directly, so each car's levels are expected to run from 0 without gaps.
    /// </summary>
    private Dictionary<uint, Dictionary<uint, ResData.RCarLevelCfg> > _RCarLevelData = null;
	/// <summary>
	/// Car id, then skill id, then level. The middle map is a SortedDictionary, so enumerating a
	/// car's skills runs in ascending skill id.
	/// </summary>
	private Dictionary<uint, SortedDictionary<uint, Dictionary<uint, ResData.TCarSkill>>> _TCarSkillData = null;
	/// <summary>
	/// Rows per car in file order; GetTCarTransData walks them expecting ascending levels.
	/// </summary>
	private Dictionary<uint, List<ResData.TCarTrans>> _TCarTransData = null;
	private Dictionary<uint, List<ResData.TCarLevel>> _TCarLevelData = null;
	/// <summary>
	/// Highest level per car counting breach rows, alongside _TCarMaxLevelData, which counts only
	/// rows with bBreachValue 0; FillTCarLevelData fills both in one pass.
	/// </summary>
	private Dictionary<uint, uint> _TCarMaxLevelDataWithBreach = null;
	private Dictionary<uint, uint> _TCarMaxLevelData = null;
	/// <summary>
	/// Loaded at startup by LoadVehicleParamDeathMode rather than lazily, keyed by iVehicleID.
	/// </summary>
	public Dictionary<uint, ResData.VehicleParamDeathMode > m_VehicleDeathModeData = new Dictionary<uint, VehicleParamDeathMode > ();
    private List<ResData.RacerLevel> _RacerLevelData = null;
	public Dictionary<uint, Dictionary<uint , ResData.FlightModeWeaponLevel > > _FlightModeWeaponLevel = null;
	private List<ResData.FlightModeWeaponList> _FlightModeWeaponList = null;
    private Dictionary<uint, ResData.Commodity> _CommodityData = null;
	private Dictionary<uint, ResData.SocialPlatform> socialPlatform = null;

	/// <summary>
	/// Red-point configuration by name, with the matching on/off state in _RedPointState; both are
	/// created together by InitRedPointCfgAndState.
	/// </summary>
	private Dictionary<string, RedPointCfg> _RedPointCfg = null;
	private Dictionary<string, bool> _RedPointState = null;
	/// <summary>
	/// Either accessor triggers InitRedPointCfgAndState, so the first touch of any red-point API
	/// loads the configuration.
	/// </summary>
	private Dictionary<string, RedPointCfg> mRedPointCfg
	{
		get
		{
			if (_RedPointCfg == null)
				InitRedPointCfgAndState();
			return _RedPointCfg;
		}
	}
	private Dictionary<string, bool> mRedPointState
	{
		get
		{
			if(_RedPointState == null)
				InitRedPointCfgAndState();
			return _RedPointState;
		}
	}

	/// <summary>
	/// Both dictionaries must exist before the load, because FillRedPointCfg clears them and
	/// UpdateRedPointState then reads them back through the accessors; creating them first also
	/// keeps those accessors from calling back in here.
	/// </summary>
	private void InitRedPointCfgAndState()
	{
		if (_RedPointCfg == null)
			_RedPointCfg = new Dictionary<string, RedPointCfg>();
		if (_RedPointState == null)
			_RedPointState = new Dictionary<string, bool>();
		if (!LoadDataLocal(NetTaskType.redpointcfg))
			LoadRedPointCfg();
	}

	/// <summary>
	/// Server-provided parameter blocks; the Save methods write them to the Config folder and
	/// LoadData reads them back at startup, leaving null when the file is absent or fails to
	/// unpack.
	/// </summary>
	public Protocol.CSResGetVehicleDefSkillInfoPara m_VehicleDefSkillInfoPara;
	public Protocol.CSResGetDFModeRacerSkillPara m_DFModeRacerSkillInfo;
	public Protocol.CSResGetSweepTicketCfgPara m_StationSweepInfo;

	private List<ResData.FlightModeEvent> _FlightModeEvent = null;
	private List<ResData.FlightModeMecha> _FlightModeMechaCfg = null;       
	//接分运算
	public IntCrypto[]          m_FlightModeMechaScoreCfg = null ;                  //飞机模式MechaScore
	/// <summary>
	/// Keyed by dwBossID; ReplaceBossCfgBySeverData edits these shared rows in place with server
	/// values.
	/// </summary>
	private Dictionary<uint, ResData.FlightModeBoss> _FlightModeBossCfg = null;
	public Dictionary<uint, ResData.FlightModePickItem> _FlightModePickItemCfg = null;
	/// <summary>
	/// Grouped by dwStationFormID, rows kept in file order; ReleaseStationFormationCfg drops it so
	/// it reloads on the next read.
	/// </summary>
	private Dictionary<uint, List<ResData.StationFormation>> _StationFormation = null;
	
	private Dictionary<uint, Dictionary<uint, ResData.ADBoardsCfg>> _ADBoardsCfg = null;
	
	private List<ResData.Talks> _TalksCfg = null;
	
	private List<ResData.CombatValueCfg> _CombatValueCfg = null;
	/// <summary>
	/// Weapon id, then bullet show level, to the row whose szPrefab GetFlightModeWeaponBulletShow
	/// returns.
	/// </summary>
	public Dictionary<uint, Dictionary<uint, FlightModeWeaponBulletShow>> m_FlightModeWeaponBulletShow = new Dictionary<uint, Dictionary<uint, FlightModeWeaponBulletShow>>();       //飞机模式飞机子弹显示配置
	//存储飞机宠物配置
	public List<FlightModeMechaPetList> m_FlightModeMechaPetList = new List<FlightModeMechaPetList>();

    
    //玩家经验配置
    private long[] mExpData = null;
	/// <summary>
	/// Racers listed in display order, highest priority first, rebuilt by InitRacerParam.
	/// </summary>
	public List<RacerPriority > m_RacerPriority = new List<RacerPriority>();      	//选手显示优先级
	
	/// <summary>
	/// Rows of BigFileVesionInfo.bytes from the cache; GetBytesNameByBigFileVesion maps a table's
	/// plain file name to a version-specific file name through them. When no bundle info was read
	/// the list is empty and names pass through unchanged.
	/// </summary>
	private List<BigFileVesionInfo> m_bigFileVesionInfo = new List<BigFileVesionInfo>();
	
	//网络下载相关
	private bool bNetTaskInProgress = false;	
	/// <summary>
	/// Set on a download failure; Update issues nothing more until RetryDownloading or
	/// CancelFailedNetTask clears it.
	/// </summary>
	private bool bDisableProcessNetTask = false;
	/// <summary>
	/// URL of the task that failed last, which CancelFailedNetTask removes from netTasks.
	/// </summary>
	private string FailedNetTask = null;
	/// <summary>
	/// App version with the fixed offsets applied, filled by LoadVersion and compared against the
	/// version ranges in the bundle info.
	/// </summary>
	public Version Ver = new Version();
	
	//配置表名字列表
	private Dictionary<string, NetTask> netTasks = new Dictionary<string, NetTask>();
	
	//安卓适配
	private Dictionary<string, AndroidAdaptCfg> mAndroidAdaptCfg = null;
	
	/// <summary>
	/// Four-part version that ToVer0, ToVer1 and Create convert to and from two 32-bit words.
	/// </summary>
	public class Version
	{
		public byte Major;
		public byte Minor;
		public ushort Point;
		public uint Build;
		public Version()
		{
		}

		/// <summary>
		/// Packs Major into bits 24-31, Minor into 16-23 and Point into 0-15; for 1.2.3 this gives
		/// 0x01020003. Build travels separately as ToVer1.
		/// </summary>
		public uint ToVer0()
		{
			return (uint)Major << 24 | (uint)Minor << 16 | (uint)Point;
		}

		public uint ToVer1()
		{
			return (uint)Build;
		}

		public override string ToString()
		{
			return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Point, Build);
		}
		
		/// <summary>
		/// Inverse of ToVer0 and ToVer1: the byte casts keep only the low 8 bits of each shift, so
		/// 0x01020003 yields Major 1, Minor 2 and Point 3.
		/// </summary>
		public static Version Create(uint Ver0, uint Ver1)
		{
			return new Version{
				Major = (byte)((Ver0) >> 24),
				Minor = (byte)((Ver0) >> 16),
				Point = (ushort)(Ver0),
				Build = (uint)Ver1
				};
		}

		public static int CompareTo(Version x, Version y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				else
					return -1;
			}
			else
			{
				if (y == null)
					return 1;
			}
			if (x.Major != y.Major)
				return x.Major - y.Major;
			if (x.Minor != y.Minor)
				return x.Minor - y.Minor;
			if (x.Point != y.Point)
				return x.Point - y.Point;
			// Build is unsigned; the difference is taken in uint and cast to int, so the sign
			// comes out right while the two builds differ by less than 2^31.
			if (x.Build != y.Build)
				return (int)(x.Build - y.Build);

			return 0;
		}

		/// <summary>
		/// Returns -1 when the other version is null and otherwise defers to the static comparison.
		/// </summary>
		public int CompareTo(Version _other)
		{
			if (_other == null)
			{
				return -1;
			}
			return Version.CompareTo(this, _other);		
		}
	};
	
	/// <summary>
	/// Recomputed by RefreshPrixButtonInsideRedPoin; it becomes false once every listed match has
	/// its red point off, which lets RefreshPrixButtonRedPoint clear PrixButton.
	/// </summary>
	private bool isPrixButtonInside = true;
	
	/// <summary>
	/// LoadAccelCurves splits curves by asset name: names containing AccelCurve go here, all others
	/// into the wind map. Keys are the full asset names.
	/// </summary>
	private Dictionary<string , AnimationCurve> mVehicleAccelCurves = new Dictionary<string , AnimationCurve>();
	private Dictionary<string , AnimationCurve> mWindAccelCurves = new Dictionary<string , AnimationCurve>();
	
	/// <summary>
	/// Characters of LocalConfig/FlyModeCoin appended in reading order, with line breaks removed.
	/// </summary>
	public List<char> m_FlyModeCoinData = new List<char>();
	/// <summary>
	/// Numbers from LocalConfig/DeathModeArray in reading order, with empty comma fields stored as
	/// 0.
	/// </summary>
	public List<uint> m_DeathModeArray = new List<uint>();
	/// <summary>
	/// Outer index is form id minus one; each inner list is sorted by dwDistance after loading.
	/// </summary>
	public List<List<ResData.FlightModeTrackCtrl > > m_FlightModeTrackCtrl = new List<List<ResData.FlightModeTrackCtrl > >(); 		//飞机模式赛道控制
	/// <summary>
	/// Keyed by dwItemID; ReplaceAllBossCfgInStartGame overwrites fields of these shared rows with
	/// server values.
	/// </summary>
	public Dictionary<uint, ResData.FlightModeAttackItem> m_FlightModeAttackItemCfg = new Dictionary<uint, ResData.FlightModeAttackItem>();
	
	// 配置文件更新信息
	public class DownloadCfg
	{
		public uint             curVersion; // 本地配置文件版本
		public string				url;
		public NetTaskType type;
		
		/// <summary>
		/// Reads the version stored in PlayerPrefs under the type name, which is 0 when none was
		/// stored.
		/// </summary>
		public DownloadCfg(string _url, NetTaskType _type)
		{
			url = _url;
			type = _type;
			
			curVersion = GetFileVersion(type);
		}

		/// <summary>
		/// Takes the version from the caller; UpdateConfigUrlAndVersion uses this for a type the
		/// update list did not name.
		/// </summary>
		public DownloadCfg(string _url, NetTaskType _type , uint version)
		{
			url = _url;
			type = _type;
			
			curVersion = version;
		}
	};

	public class NetTask
	{
		/// <summary>
		/// Identifies what a queued download is for, so OnDownloadSucess can tell a bundle from
		/// other files.
		/// </summary>
		public NetTaskType type;
		/// <summary>
		/// The version that gets recorded for the type once the download has been unpacked.
		/// </summary>
		public uint version;

		public NetTask(NetTaskType _type, uint _version)
		{
			type = _type;
			version = _version;
		}
	}
	
	/// <summary>
	/// Racer id paired with its sort priority for the display order.
	/// </summary>
	public class RacerPriority
	{
		public RacerPriority(int _id, int _priority)
		{
			id = _id;
			priority = _priority;
		}
		public int id;
		public int priority;
	}
	/// <summary>
	/// Sorts by descending priority. Equal priorities compare as 0, and List.Sort is not stable, so
	/// racers with the same priority have no fixed relative order.
	/// </summary>
	public class RacerPriorityCompare: IComparer<RacerPriority>
	{
		public int Compare(RacerPriority x, RacerPriority y)
		{
			if(x.priority > y.priority)
			{
				return -1;
			}
			else if(x.priority < y.priority)
			{
				return +1;
			}
			return 0;
		}
	}
	
	//配置文件更新队列
	private Dictionary<string, DownloadCfg> mDownloadConfigs = new Dictionary<string, DownloadCfg>();
	/// <summary>
	/// Item parameters loaded at startup and keyed by iItemID; FillData can also replace them from
	/// cached bytes.
	/// </summary>
	public Dictionary<uint, ItemParam> m_ItemData = new Dictionary<uint, ItemParam>();
	public Dictionary<uint , ShareDataConfig> m_ShareData = new Dictionary<uint , ShareDataConfig>();
	public Dictionary<uint , Thing> m_ThingData = new Dictionary<uint, Thing>();
	private Dictionary<uint , Tip> mTips = new Dictionary<uint, Tip>();
	private Dictionary<uint , ResData.AchievementCfg> mAchievementCfg = new Dictionary<uint, AchievementCfg>();
	// CommonTrackList public
	public Dictionary<uint, Dictionary<uint,List<ResData.CommonTrackList>>> m_CommonTrackList
		= new Dictionary<uint, Dictionary<uint,List<ResData.CommonTrackList>>>();	
	//远程客服QTE排序列表
	public Dictionary<uint, Dictionary<uint, List<ResData.MW_QTEList>>> m_mwQTEList
		= new Dictionary<uint, Dictionary<uint, List<ResData.MW_QTEList>>>();	

	private List<ResData.FireSeedLevel> _FireSeedLevel = null;
	private List<ResData.FireSeedShape> _FireSeedShape = null;
	private List<ResData.FireSeedUnLock> _FireSeedUnLock = null;
	public List<ResData.FireSeedPlace> _FireSeedPlace = null;
	/// <summary>
	/// Highest wLevel seen for each fire-seed id. RefreshFireSeedMaxLevel only raises or adds
	/// entries and never removes them.
	/// </summary>
	public Dictionary<uint, uint> m_FireSeedMaxLevel = new Dictionary<uint, uint>();

    public ssPlayerProfile()
    {
    }
	private static readonly string VehiclePrefabPath_Game = "Player/Game/";
	private static readonly string VehiclePrefabPath_Show = "Player/Show/";
	private static readonly string DriftCarPrefabPath_Show = "DriftMode/Car/Show/";
	/// <summary>
	/// The profile is owned by ssGame; this returns null with a warning when ssGame does not exist
	/// yet, and the static helpers check for that.
	/// </summary>
	public static ssPlayerProfile Instance
	{
		get
		{
			if(ssGame.Instance != null)
			{
				return ssGame.Instance.m_PlayerProfile;
			}
			ssLogger.LogWarning("ssPlayerProfile is null");
			return null;
		}
	}

    /// <summary>
    /// Lazy-load pattern shared by most table properties below: allocate the backing collection
    /// first, because the fill methods clear it and write into it; try the cached download through
    /// LoadDataLocal; fall back to the bundled Resources copy only when no cached file was read.
    /// </summary>
    public Dictionary<uint, ResData.VehicleParam> m_VehicleData
    {
        get 
        {
            if (_VehicleData == null)
            {
                _VehicleData = new Dictionary<uint, ResData.VehicleParam>();
                if (!LoadDataLocal(NetTaskType.vehicleParam))
                    LoadVehicleParam();
            }
            return _VehicleData;
        }
    }

    public Dictionary<uint, Dictionary<uint ,ResData.RCarLevelCfg> > m_RCarLevelData
    {
        get
        {
            if (_RCarLevelData == null)
            {
                _RCarLevelData = new Dictionary<uint, Dictionary<uint, ResData.RCarLevelCfg>>();
                if (!LoadDataLocal(NetTaskType.RCarLevel))
                    LoadRCarLevelData();
            }
            return _RCarLevelData;
        }
    }

	/// <summary>
	/// No Resources fallback here: without a cached TCarSkill file an error is logged and the empty
	/// dictionary is kept. Since the field is now non-null, loading is not tried again until
	/// ReleaseOutGameConfig nulls it.
	/// </summary>
	public Dictionary<uint, SortedDictionary<uint, Dictionary<uint, ResData.TCarSkill>>> m_TCarSkillData
	{
		get
		{
			if (_TCarSkillData == null)
			{
				_TCarSkillData = new Dictionary<uint, SortedDictionary<uint, Dictionary<uint, ResData.TCarSkill>>>();
				if (!LoadDataLocal(NetTaskType.TCarSkill))
					ssLogger.LogError("cant find TCarSkill.bytes");
			}
			return _TCarSkillData;
		}
	}
	/// <summary>
	/// Same cache-only loading as m_TCarSkillData, for the per-car transform rows.
	/// </summary>
	public Dictionary<uint, List<ResData.TCarTrans>> m_TCarTransData
	{
		get
		{
			if(_TCarTransData == null)
			{
				_TCarTransData = new Dictionary<uint, List<ResData.TCarTrans>>();
				if(!LoadDataLocal(NetTaskType.TCarTrans))
					ssLogger.LogError("cant find TCarTrans.bytes");
			}
			return _TCarTransData;
		}
	}

	/// <summary>
	/// The three TCar level properties share InitTCarLevelData, so reading any one of them fills
	/// all three from a single file.
	/// </summary>
	public Dictionary<uint ,List<ResData.TCarLevel> > m_TCarLevelData
	{
		get
		{
			if(_TCarLevelData == null)
				InitTCarLevelData();
			return _TCarLevelData;
		}
	}
	public Dictionary<uint, uint> m_TCarMaxLevelDataWithBreach
	{
		get
		{
			if (_TCarMaxLevelDataWithBreach == null)
				InitTCarLevelData();
			return _TCarMaxLevelDataWithBreach;
		}
	}
	public Dictionary<uint, uint> m_TCarMaxLevelData
	{
		get
		{
			if(_TCarMaxLevelData == null)
				InitTCarLevelData();
			return _TCarMaxLevelData;
		}
	}

	/// <summary>
	/// Creates only the dictionaries that are missing and then loads; FillTCarLevelData clears all
	/// three, so every one must exist before the load.
	/// </summary>
	private void InitTCarLevelData()
	{
		if (_TCarLevelData == null)
			_TCarLevelData = new Dictionary<uint, List<ResData.TCarLevel>>();
		if (_TCarMaxLevelDataWithBreach == null)
			_TCarMaxLevelDataWithBreach = new Dictionary<uint, uint>();
		if (_TCarMaxLevelData == null)
			_TCarMaxLevelData = new Dictionary<uint, uint>();
		if (!LoadDataLocal(NetTaskType.TCarLevel))
			ssLogger.LogError("cant find TCarLevel.bytes");
	}

    public List<ResData.RacerLevel> m_RacerLevelData
    {
        get 
        {
            if (_RacerLevelData == null)
            {
                _RacerLevelData = new List<ResData.RacerLevel>();
                if (!LoadDataLocal(NetTaskType.racerLevel))
                    LoadRacerLevel();
            }
            return _RacerLevelData;
        }
    }

	
	/// <summary>
	/// Two files fill this one dictionary, weapon levels first and NPC weapons second, so an NPC
	/// row with the same weapon id and level replaces the earlier row.
	/// </summary>
	public Dictionary<uint, Dictionary<uint ,ResData.FlightModeWeaponLevel> > m_FlightModeWeaponLevel
	{
		get
		{
			if(_FlightModeWeaponLevel == null)
			{
				_FlightModeWeaponLevel = new Dictionary<uint, Dictionary<uint, ResData.FlightModeWeaponLevel> >();
				if(!LoadDataLocal(NetTaskType.FlightModeWeaponLevel))
					LoadFlightModeWeaponLevel();
				if(!LoadDataLocal(NetTaskType.FlightModeWeaponNpc))
					LoadFlightModeWeaponNpc();
			}
			return _FlightModeWeaponLevel;
		}
	}

	/// <summary>
	/// Weapon rows in file order; GetFlightModeWeapon scans them linearly by dwWeaponID.
	/// </summary>
	public List<ResData.FlightModeWeaponList> m_FlightModeWeaponList
	{
		get
		{
			if(_FlightModeWeaponList == null)
			{
				_FlightModeWeaponList = new List<ResData.FlightModeWeaponList>();
				if(!LoadDataLocal(NetTaskType.FlightModeWeaponList))
					LoadFlightModeWeaponList();
			}
			return _FlightModeWeaponList;
		}
	}
	
    /// <summary>
    /// Cache first, then Resources through LoadCommodity; GetCommodity reads through here and so
    /// triggers the load.
    /// </summary>
    public Dictionary<uint, ResData.Commodity> m_CommodityData
    {
        get
        {
            if (_CommodityData == null)
            {
                _CommodityData = new Dictionary<uint, ResData.Commodity>();
                if (!LoadDataLocal(NetTaskType.commodity))
                    LoadCommodity();
            }
            return _CommodityData;
        }
    }
	/// <summary>
	/// Social platform rows keyed by dwID, loaded lazily with the same cache-then-Resources order.
	/// </summary>
	public Dictionary<uint, ResData.SocialPlatform> m_SocialPlatform
	{
		get
		{
			if(socialPlatform == null)
			{
				socialPlatform = new Dictionary<uint, ResData.SocialPlatform>();
				if(!LoadDataLocal(NetTaskType.SocialPlatform))
					LoadSocialPlatform();
			}
			return socialPlatform;
		}
	}
	/// <summary>
	/// Events sorted by dwEventID once filled; GetNextFlightLevelEvent indexes this list by server
	/// event id minus one.
	/// </summary>
	public List<ResData.FlightModeEvent> m_FlightModeEvent
	{
		get
		{
			if(_FlightModeEvent == null)
			{
				_FlightModeEvent = new List<ResData.FlightModeEvent>();
				if(!LoadDataLocal(NetTaskType.FlightModeEvent))
					LoadFlightModeEvent();
			}
			return _FlightModeEvent;
		}
	}
	
	/// <summary>
	/// Reading this also rebuilds m_FlightModeMechaScoreCfg, because the mecha fill creates both
	/// together.
	/// </summary>
	public List<ResData.FlightModeMecha> m_FlightModeMechaCfg
	{
		get
		{
			if(_FlightModeMechaCfg == null)
			{
				_FlightModeMechaCfg = new List<ResData.FlightModeMecha>();
				if(!LoadDataLocal(NetTaskType.FlightModeMecha))
					LoadFlightModeMechaCfg();
			}
			return _FlightModeMechaCfg;
		}
	}
	
	public Dictionary<uint, ResData.FlightModeBoss> m_FlightModeBossCfg
	{
		get
		{
			if(_FlightModeBossCfg == null)
			{
				_FlightModeBossCfg = new Dictionary<uint, ResData.FlightModeBoss>();
				if(!LoadDataLocal(NetTaskType.FlightModeBoss))
					LoadFlightBossCfg();
			}
			return _FlightModeBossCfg;
		}
	} 
	
	public Dictionary<uint, ResData.FlightModePickItem> m_FlightModePickItemCfg
	{
		get
		{
			if(_FlightModePickItemCfg == null)
			{
				_FlightModePickItemCfg = new Dictionary<uint, ResData.FlightModePickItem>();
				if(!LoadDataLocal(NetTaskType.FlightModePickItem))
					LoadFlightModePickItemCfg();
			}
			return _FlightModePickItemCfg;
		}
	}
	
	/// <summary>
	/// Loaded on first read; ReleaseStationFormationCfg nulls the field so the next read loads it
	/// again.
	/// </summary>
	public Dictionary<uint, List<ResData.StationFormation>> m_StationFormation
	{
		get
		{
			if(_StationFormation == null)
			{
				_StationFormation = new Dictionary<uint, List<ResData.StationFormation>>();
				if(!LoadDataLocal(NetTaskType.StationFormation))
					LoadStationFormation();
			}
			return _StationFormation;
		}
	}
	/// <summary>
	/// Dropping the reference makes the next read of m_StationFormation load from the cache or
	/// Resources again.
	/// </summary>
	public void ReleaseStationFormationCfg()
	{
		_StationFormation = null;
	}
	/// <summary>
	/// Game mode, then dwAdditionPara, to the board row.
	/// </summary>
	public Dictionary<uint, Dictionary<uint, ResData.ADBoardsCfg>> m_ADBoardsCfg
	{
		get
		{
			if(_ADBoardsCfg == null)
			{
				_ADBoardsCfg = new Dictionary<uint, Dictionary<uint, ResData.ADBoardsCfg>>();
				if(!LoadDataLocal(NetTaskType.ADBoardsCfg))
					LoadADBoardCfg();
			}
			return _ADBoardsCfg;
		}
	}
	
	public List<ResData.Talks> m_TalksCfg
	{
		get
		{
			if(_TalksCfg == null)
			{
				_TalksCfg = new List<ResData.Talks>();
				if(!LoadDataLocal(NetTaskType.Talks))
					LoadTalks();
			}
			return _TalksCfg;
		}
	}
	
	/// <summary>
	/// Rows in file order; the combat value lookups below treat them as sorted by dwCombatValueLow.
	/// </summary>
	public List<ResData.CombatValueCfg> m_CombatValueCfg
	{
		get
		{
			if(_CombatValueCfg == null)
			{
				_CombatValueCfg = new List<ResData.CombatValueCfg>();
				if(!LoadDataLocal(NetTaskType.JewelCombatValueCfg))
					LoadJewelCombatValueCfg();
			}
			return _CombatValueCfg;
		}
	}
	
	
	/// <summary>
	/// True while any download is queued, including one that failed and is waiting for a retry.
	/// </summary>
	public bool HasNetTask
	{
		get { return netTasks.Count > 0; }
	}
	
	/// <summary>
	/// Order matters here. LoadVersion may delete the cache, so it runs before anything reads it;
	/// InitConfigFileList must fill mDownloadConfigs before LoadConfig walks it; LoadConfig loads
	/// the bundle version map that later cache reads use to pick file names; and LoadThing must run
	/// before InitRacerParam, which reads m_ThingData.
	/// </summary>
	public void LoadData()
	{
		LoadVersion();
		LoadFlyModeCoinData();
		LoadDeathModeArray();
		
		InitConfigFileList();
		LoadAccelCurves();
		
		LoadExpData();
		LoadItemParam();
		LoadThing();
		LoadTips();
		LoadAchievementCfg();
		LoadShareDataConfig();	
		LoadVehicleParamDeathMode();	
		
		LoadVehicleSkillPara();
		LoadDFModeRacerSkillInfo();
		LoadStationSweepInfo();
		LoadFlightModeTrackCtrl();
		LoadFlightModeAttackItemCfg();
		LoadFlightModeWeaponBulletShow();
		_LoadCommonTrackList();
		
		LoadConfig();
		InitRacerParam();
		
		ssBaseLevelData normalLevelData = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeCommon);
		normalLevelData.LoadLevelConfigInfo();
		
		ssBaseLevelData eliteData = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeElite);
		eliteData.LoadLevelConfigInfo();
	}
	
	private void LoadVersion()
	{
		string versionStr = ssUtil.Version;
		// Four dot-separated parts are indexed; a part that does not parse counts as 0.
		string[] sarray = versionStr.Split('.');
		int major = parseInt(sarray[0]) + 1;
		int minor = parseInt(sarray[1]) + 2;
		int Point = parseInt(sarray[2]) + 2;
		int Build = parseInt(sarray[3]) + buildOffset;
		
		Ver.Major = (byte)major;
		Ver.Minor = (byte)minor;
		Ver.Point = (ushort)Point;
		Ver.Build = (uint)Build;
		
		Version vn = new Version();
		//清空配置文件
		vn.Major = (byte)PlayerPrefs.GetInt("VersionMajor");
		vn.Minor = (byte)PlayerPrefs.GetInt("VersionMinor");
		vn.Point = (ushort)PlayerPrefs.GetInt("VersionPoint");
		vn.Build = (uint)PlayerPrefs.GetInt("VersionBuild");
		
		if (vn.Major != Ver.Major || vn.Minor != Ver.Minor || vn.Point != Ver.Point || vn.Build != Ver.Build)
		{
			Utility.DeleteDirectory("Config");
			
			PlayerPrefs.SetInt("VersionMajor", Ver.Major);
			PlayerPrefs.SetInt("VersionMinor", Ver.Minor);
			PlayerPrefs.SetInt("VersionPoint", Ver.Point);
			PlayerPrefs.SetInt("VersionBuild", (int)Ver.Build);
		}		
	}

	/// <summary>
	/// Gives the parsed value, or 0 when parsing fails, because TryParse sets its out value to 0 on
	/// failure.
	/// </summary>
	private int parseInt(string s, int f = 0)
	{
		int ret = f;
		Int32.TryParse(s, out ret);
		return ret;
	}
	/// <summary>
	/// Mode key into m_CommonTrackList: 2 while an irItemRaceManager instance exists, tested
	/// through Unity's object truthiness, and 0 otherwise.
	/// </summary>
	public uint GetCommonTrackMode()
	{
		if (irItemRaceManager.Instance)
		{
			return 2;
		}
		return 0;
	}
	/// <summary>
	/// Rebuilds the racer display order from every thing whose chType is 2, highest priority first.
	/// It runs again after a bundle download because m_ThingData may have changed.
	/// </summary>
	public void InitRacerParam()
	{
		m_RacerPriority.Clear();
		
		Localization loc = Localization.instance;
		foreach (KeyValuePair<uint,ResData.Thing> pThingKV in m_ThingData)
		{
			ResData.Thing pThing = pThingKV.Value;
			if(pThing.chType == 2)
			{
				m_RacerPriority.Add(new RacerPriority(pThing.iID, ssUtil.GetRacerSortPriority(pThing.iID)));
			}
		}
		m_RacerPriority.Sort(new RacerPriorityCompare());
	}
	
	/// <summary>
	/// Reads only from Resources, never from the cache, trying the language copy and then the
	/// generic one; the generic LocalConfig/Thing asset must exist, because its bytes are read
	/// without a null check.
	/// </summary>
	protected void LoadThing()
	{
		//	优先级：本语言LocalConfig/Thing > LocalConfig/Thing
		//		找不到时使用默认的emptyString
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/Thing";
		TextAsset thingFile = Resources.Load(strFilePath) as TextAsset;
		if (thingFile == null)
			thingFile = Resources.Load("LocalConfig/Thing") as TextAsset;		
		
		m_ThingData.Clear();
		ResData.Thing[] tData = ResourceManager.GetTDRData<ResData.Thing>(thingFile.bytes);
		foreach (ResData.Thing t in tData)
		{
			m_ThingData[(uint)t.iID] = t;
		}
		Resources.UnloadAsset(thingFile);
	}
	
	/// <summary>
	/// Public entry that reloads commodities into the existing dictionary; m_CommodityData must
	/// have been read once before, since LoadCommodity clears that field.
	/// </summary>
	public void LoadSwitchCommodity()
	{		
		LoadCommodity();
	}
	
    /// <summary>
    /// Needs _CommodityData allocated, which the m_CommodityData getter does before calling here.
    /// One source is used: cached bytes when the read returns data, otherwise a Resources asset,
    /// which is unloaded afterwards.
    /// </summary>
    protected void LoadCommodity()
    {
		//	优先级：Config/[Language]/commodity.bytes > LocalConfig/[language]/commodity.bytes >  LocalConfig/commodity.bytes
		//		找不到时使用默认的emptyString
		
		byte[] fileData = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, "commodity.bytes");
		TextAsset commoditys = null;
		
		if(fileData == null)
		{
			string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/commodity";
			commoditys = Resources.Load(strFilePath) as TextAsset;
			if(commoditys == null)
			{
				ssLogger.Log("commodity use default localConfig !");
				commoditys = Resources.Load("LocalConfig/commodity") as TextAsset;
			}
		}
		
		_CommodityData.Clear();
		// commoditys is set only when the cache read gave null, so this takes the asset bytes in
		// that case and the cached bytes otherwise.
		ResData.Commodity[] cData = ResourceManager.GetTDRData<ResData.Commodity>(commoditys!=null?commoditys.bytes:fileData);
		foreach (ResData.Commodity t in cData)
		{
			_CommodityData[(uint)t.iID] = t;
		}
		if(commoditys)
		{
			Resources.UnloadAsset(commoditys);
		}
    }

	/// <summary>
	/// Same source order as LoadCommodity, except that the cached copy is looked for under
	/// LocalConfig rather than Config/&lt;language&gt;.
	/// </summary>
	protected void LoadSocialPlatform()
	{
		byte[] fileData = Utility.ReadFile("LocalConfig","SocialPlatform.bytes");
		TextAsset SocialPlatform = null;

		if(fileData == null)
		{
			string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/SocialPlatform";
			SocialPlatform = Resources.Load(strFilePath) as TextAsset;
			if(SocialPlatform == null)
			{
				ssLogger.Log("commodity use default localConfig !");
				SocialPlatform = Resources.Load("LocalConfig/SocialPlatform") as TextAsset;
			}
		}

		socialPlatform.Clear();
		ResData.SocialPlatform[] tData = ResourceManager.GetTDRData<ResData.SocialPlatform>(SocialPlatform!=null?SocialPlatform.bytes:fileData);
		foreach (ResData.SocialPlatform t in tData)
		{	
			socialPlatform[t.dwID] = t;
		}
		if(SocialPlatform)
		{
			Resources.UnloadAsset(SocialPlatform);
		}
	}
	
	/// <summary>
	/// Replaces the list's contents with the parsed rows in file order; used when racer levels come
	/// from the cache.
	/// </summary>
	private void FillRacerLevelData(ref List<ResData.RacerLevel> list, byte[] data)
	{
		list.Clear();
		ResData.RacerLevel[] rData = ResourceManager.GetTDRData<ResData.RacerLevel>(data);
		foreach (ResData.RacerLevel r in rData)
		{
			list.Add(r);
		}
	}

	/// <summary>
	/// Rebuilds car id to level to row from cached bytes; a later row with the same car and level
	/// replaces the earlier one.
	/// </summary>
	private void FillRCarLevelData(byte[] data)
	{
		foreach (uint carId in _RCarLevelData.Keys)
		{
			_RCarLevelData[carId].Clear();
		}
		_RCarLevelData.Clear();
		ResData.RCarLevelCfg[] rCarLvCfgDatas = ResourceManager.GetTDRData<ResData.RCarLevelCfg>(data);
		foreach (ResData.RCarLevelCfg rCarLvCfg in rCarLvCfgDatas)
		{
			if (!_RCarLevelData.ContainsKey(rCarLvCfg.dwCarID))
			{
				_RCarLevelData[rCarLvCfg.dwCarID] = new Dictionary<uint, ResData.RCarLevelCfg>();
			}
			_RCarLevelData[rCarLvCfg.dwCarID][rCarLvCfg.bLevel] = rCarLvCfg;
		}
	}

	/// <summary>
	/// Null data leaves all three tables as they were. Rows are appended per car in file order,
	/// which GetTCarLevel scans. Each row's level is compared with the car's current non-breach
	/// maximum: a non-breach row above it raises that maximum, and any row above it raises the
	/// with-breach maximum. Levels 0-10 with bBreachValue 0 followed by breach levels 11-12 give 10
	/// and 12.
	/// </summary>
	private void FillTCarLevelData(byte[] _data)
	{
		if (_data != null)
		{
			foreach (uint carId in _TCarLevelData.Keys)
			{
				_TCarLevelData[carId].Clear();
			}
			_TCarLevelData.Clear();
			_TCarMaxLevelData.Clear();
			_TCarMaxLevelDataWithBreach.Clear();
			ResData.TCarLevel[] tCarLvCfgDatas = ResourceManager.GetTDRData<ResData.TCarLevel>(_data);
			foreach (ResData.TCarLevel tCarLvCfg in tCarLvCfgDatas)
			{
				if(!_TCarLevelData.ContainsKey(tCarLvCfg.dwCarID))
				{
					_TCarLevelData[tCarLvCfg.dwCarID] = new List<TCarLevel>();
				}
				if (!_TCarMaxLevelData.ContainsKey(tCarLvCfg.dwCarID))
				{
					_TCarMaxLevelData[tCarLvCfg.dwCarID] = 0;
				}
				if (!_TCarMaxLevelDataWithBreach.ContainsKey(tCarLvCfg.dwCarID))
				{
					_TCarMaxLevelDataWithBreach[tCarLvCfg.dwCarID] = 0;
				}

				_TCarLevelData[tCarLvCfg.dwCarID].Add(tCarLvCfg);
				uint lastMaxLevelWithBreach = _TCarMaxLevelData[tCarLvCfg.dwCarID];
				if (tCarLvCfg.bBreachValue == 0 && lastMaxLevelWithBreach < tCarLvCfg.bLevel)
				{
					_TCarMaxLevelData[tCarLvCfg.dwCarID] = tCarLvCfg.bLevel;
				}		
				if (lastMaxLevelWithBreach < tCarLvCfg.bLevel)
				{
					_TCarMaxLevelDataWithBreach[tCarLvCfg.dwCarID] = tCarLvCfg.bLevel;
				}	
			}
		}
	}
	/// <summary>
	/// Linear scan of the car's rows for an exact level; null for an unknown car or level.
	/// </summary>
	public TCarLevel GetTCarLevel(uint dwCarID, uint dwLevel)
	{
		if (m_TCarLevelData.ContainsKey(dwCarID))
		{
			var list = m_TCarLevelData[dwCarID];
			if (list != null)
			{
				foreach (var v in list)
				{
					if (v != null && v.bLevel == dwLevel)
						return v;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Highest non-breach level, or 0 when the car has no rows.
	/// </summary>
	public uint GetTCarMaxLevel(uint dwCarID)
	{
		uint dwLevel = 0;
		if (m_TCarMaxLevelData.TryGetValue(dwCarID, out dwLevel))
		{
			return dwLevel;
		}
		return 0;
	}
	public uint GetTCarMaxLevelWithBreach(uint dwCarID)
	{
		uint dwLevel = 0;
		if (m_TCarMaxLevelDataWithBreach.TryGetValue(dwCarID, out dwLevel))
		{
			return dwLevel;
		}
		return 0;
	}
	/// <summary>
	/// True only when the car has breach levels, shown by the with-breach maximum lying above the
	/// plain one, and the current level has reached the with-breach maximum. With maxima 10 and 12,
	/// level 12 gives true and level 11 false; without breach rows both maxima are equal and the
	/// result is false.
	/// </summary>
	public bool IsCarBreached(uint dwCarID, uint dwCurLvl)
	{
		uint curMaxLvl = Instance.GetTCarMaxLevel(dwCarID);
		uint maxLvlHistory = Instance.GetTCarMaxLevelWithBreach(dwCarID);
		bool breached = dwCurLvl >= maxLvlHistory;
		return breached && curMaxLvl < maxLvlHistory;
	}
	/// <summary>
	/// Walks levels 1..Count-1, comparing each with the level before it, and returns the level
	/// before the first step where the chosen stat improves; Gas counts as improving when it goes
	/// down. uint.MaxValue means no improvement or an unknown car. Levels 0..Count-1 must all
	/// exist, since a gap leaves GetTCarLevel returning null. MaxSpeed 100, 100, 110 gives 1.
	/// </summary>
	public uint GetTCarSkillUnLockLevel(uint dwCarID, ssTCarInfo.ENUM_TCAR_REFIT_TYPE enmTCARInfoType)
	{
		uint dwLevel = uint.MaxValue;
		if (m_TCarLevelData.ContainsKey(dwCarID) && m_TCarLevelData[dwCarID].Count > 0)
		{
			int count = m_TCarLevelData[dwCarID].Count - 1;
			ResData.TCarLevel cfg = null;
			ResData.TCarLevel lastcfg = GetTCarLevel(dwCarID, 0);
			// The loop also stops as soon as dwLevel leaves uint.MaxValue, so only the first
			// improvement counts.
			for (uint idx = 1; idx <= count && dwLevel == uint.MaxValue; idx++)
			{
				cfg = GetTCarLevel(dwCarID, idx);
				switch (enmTCARInfoType)
				{
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.MaxSpeed:
						if (cfg.fMaxSpeed > lastcfg.fMaxSpeed)
						{
							dwLevel = idx - 1;
						}
						break;
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Acclerate:
						if (cfg.fAcclerate > lastcfg.fAcclerate)
						{
							dwLevel = idx - 1;
						}
						break;
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Weight:
						if (cfg.fWeight > lastcfg.fWeight)
						{
							dwLevel = idx - 1;
						}
						break;
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.Gas:
						if (cfg.fGas < lastcfg.fGas)
						{
							dwLevel = idx - 1;
						}
						break;
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.EnergySpeed:
						if (cfg.fEnergySpeed > lastcfg.fEnergySpeed)
						{
							dwLevel = idx - 1;
						}
						break;
					case ssTCarInfo.ENUM_TCAR_REFIT_TYPE.LastTime:
						if (cfg.fLastTime > lastcfg.fLastTime)
						{
							dwLevel = idx - 1;
						}
						break;
					default:
						break;
				}
				lastcfg = cfg;
			}
		}
		return dwLevel;
	}

	/// <summary>
	/// Empties every nested map and then rebuilds car id to skill id to level from the bytes; a
	/// duplicate car, skill and level replaces the earlier row.
	/// </summary>
	private void FillTCarSkillData(byte[] _data)
	{
		foreach (uint carId in _TCarSkillData.Keys)
		{
			foreach (uint tcarSkillId in _TCarSkillData[carId].Keys)
			{
				_TCarSkillData[carId][tcarSkillId].Clear();
			}
			_TCarSkillData[carId].Clear();
		}
		_TCarSkillData.Clear();
		ResData.TCarSkill[] RCarLvCfgDatas = ResourceManager.GetTDRData<ResData.TCarSkill>(_data);
		foreach (ResData.TCarSkill RCarLvCfg in RCarLvCfgDatas)
		{
			if (!_TCarSkillData.ContainsKey(RCarLvCfg.dwCarID))
			{
				_TCarSkillData[RCarLvCfg.dwCarID] = new SortedDictionary<uint, Dictionary<uint, ResData.TCarSkill>>();
			}
			if (!_TCarSkillData[RCarLvCfg.dwCarID].ContainsKey(RCarLvCfg.wSkillID))
				_TCarSkillData[RCarLvCfg.dwCarID].Add(RCarLvCfg.wSkillID, new Dictionary<uint, TCarSkill>());

			_TCarSkillData[RCarLvCfg.dwCarID][RCarLvCfg.wSkillID][RCarLvCfg.bLevel] = RCarLvCfg;
		}
	}

	/// <summary>
	/// Returns the exact level match if there is one, otherwise the row before the first higher
	/// level, with the first row used when even that is higher, and the last row when the level is
	/// above every row. For levels 1, 5 and 10: a request for 7 gives the level-5 row, 0 gives the
	/// level-1 row and 12 gives the level-10 row.
	/// </summary>
	public ResData.TCarTrans GetTCarTransData(uint carID, int level)
	{
		if(!m_TCarTransData.ContainsKey(carID))
		{
			return null;
		}
		for(int i=0;i<m_TCarTransData[carID].Count;i++)
		{
			if(level == m_TCarTransData[carID][i].bLevel)
			{
				return m_TCarTransData[carID][i];
			}
			else if(level < m_TCarTransData[carID][i].bLevel)
			{
				return i>0?m_TCarTransData[carID][i-1]:m_TCarTransData[carID][i];
			}
		}
		if(m_TCarTransData[carID].Count > 0)
			return m_TCarTransData[carID][m_TCarTransData[carID].Count-1];
		return null;
	}
	/// <summary>
	/// Groups rows per car in file order, which GetTCarTransData expects to ascend by level.
	/// </summary>
	private void FillTCarTransData(byte[] _data)
	{
		foreach (uint carId in _TCarTransData.Keys)
		{
			_TCarTransData[carId].Clear();
		}
		_TCarTransData.Clear();
		ResData.TCarTrans[] RCarTransDatas = ResourceManager.GetTDRData<ResData.TCarTrans>(_data);
		foreach (ResData.TCarTrans RCarTrans in RCarTransDatas)
		{
			if (!_TCarTransData.ContainsKey(RCarTrans.dwCarID))
			{
				_TCarTransData[RCarTrans.dwCarID] = new List<TCarTrans>();
			}
			_TCarTransData[RCarTrans.dwCarID].Add(RCarTrans);
		}
	}

	/// <summary>
	/// Does not clear first, so rows add to or replace existing entries; this is what lets the NPC
	/// table merge into the same dictionary afterwards.
	/// </summary>
	private void FillFlightModeWeaponLevel(byte[] data)
	{
		if(data != null)
		{
			ResData.FlightModeWeaponLevel[] fmwlss = ResourceManager.GetTDRData<ResData.FlightModeWeaponLevel>(data);
			if(fmwlss != null)
			{
				foreach(ResData.FlightModeWeaponLevel fmwls in fmwlss)
				{
					if (!_FlightModeWeaponLevel.ContainsKey (fmwls.dwWeaponID)) {
						//若字典_FlightModeWeaponLevel没有武器ID为fmwls.dwWeaponID的数据
						_FlightModeWeaponLevel [fmwls.dwWeaponID] = new Dictionary<uint, FlightModeWeaponLevel> ();
					} 
					//填充字典
					_FlightModeWeaponLevel [fmwls.dwWeaponID] [fmwls.dwLevel] = fmwls;

				}
			}
		}
	}

	/// <summary>
	/// Copies the NPC row's fields into a new FlightModeWeaponLevel, so player and NPC weapons are
	/// read through one lookup.
	/// </summary>
	private void FillFlightModeWeaponNpc(byte[] data)
	{
		if(data != null)
		{
			ResData.FlightModeWeaponNpc[] fmwls = ResourceManager.GetTDRData<ResData.FlightModeWeaponNpc>(data);
			if(fmwls != null)
			{
				foreach(ResData.FlightModeWeaponNpc fmwl in fmwls)
				{
					if(!_FlightModeWeaponLevel.ContainsKey(fmwl.dwWeaponID))
					{
						_FlightModeWeaponLevel[fmwl.dwWeaponID] = new Dictionary<uint , FlightModeWeaponLevel >();
					} 
					ResData.FlightModeWeaponLevel item = new ResData.FlightModeWeaponLevel();
					item.dwBulletShowLevel = fmwl.dwBulletShowLevel;
					item.dwLevel = fmwl.dwLevel;
					item.dwWeaponID = fmwl.dwWeaponID;
					item.fDamage = fmwl.fDamage;
					item.fFireRate = fmwl.fFireRate;
					item.iBulletNum = fmwl.iBulletNum;
					_FlightModeWeaponLevel[fmwl.dwWeaponID][fmwl.dwLevel] = item;
				}
			}
		}
	}

	/// <summary>
	/// Null data keeps the current list; otherwise the list is replaced with the rows in file
	/// order.
	/// </summary>
	private void FillFlightModeWeaponList(byte[] data)
	{
		if(data != null)
		{
			_FlightModeWeaponList.Clear();
			ResData.FlightModeWeaponList[] fmwlss = ResourceManager.GetTDRData<ResData.FlightModeWeaponList>(data);
			if(fmwlss != null)
			{
				foreach(ResData.FlightModeWeaponList fmwls in fmwlss)
				{
					_FlightModeWeaponList.Add(fmwls);
				}
			}
		}
	}
	
	private void FillFlightModeMechaPetList(byte[] data)
	{
		if(data != null)
		{
			m_FlightModeMechaPetList.Clear();
			ResData.FlightModeMechaPetList[] fmlists = ResourceManager.GetTDRData<ResData.FlightModeMechaPetList>(data);
			if(fmlists != null)
			{
				foreach(ResData.FlightModeMechaPetList fmlist in fmlists)
				{
					m_FlightModeMechaPetList.Add(fmlist);
				}
			}
		}
	}

	/// <summary>
	/// Empties the nested maps and rebuilds weapon id to bullet show level; the bytes are parsed
	/// without a null check.
	/// </summary>
	private void FillFlightModeWeaponBulletShow(byte[] _data)
	{
		foreach (uint dwWeaponID in m_FlightModeWeaponBulletShow.Keys)
		{
			m_FlightModeWeaponBulletShow[dwWeaponID].Clear();
		}
		m_FlightModeWeaponBulletShow.Clear();

		ResData.FlightModeWeaponBulletShow[] datas = ResourceManager.GetTDRData<ResData.FlightModeWeaponBulletShow>(_data);
		foreach (ResData.FlightModeWeaponBulletShow data in datas)
		{
			if (!m_FlightModeWeaponBulletShow.ContainsKey(data.dwWeaponID))
			{
				m_FlightModeWeaponBulletShow[data.dwWeaponID] = new Dictionary <uint, FlightModeWeaponBulletShow>();
			}
			m_FlightModeWeaponBulletShow[data.dwWeaponID][data.dwBulletShowLevel] = data;
		}
	}

	/// <summary>
	/// Reloads vehicle parameters into the existing _VehicleData, so m_VehicleData must have been
	/// read first; both load paths clear that field.
	/// </summary>
	public void LoadVehicleParams()
	{
		if(!LoadDataLocal(NetTaskType.vehicleParam))
			LoadVehicleParam();
	}
	
	public void LoadCommodities()
	{
		if(!LoadDataLocal(NetTaskType.commodity))
			LoadCommodity();
	}	
	
	/// <summary>
	/// Reads Resources only, language copy first, and keys rows by iVehicleID; a duplicate id
	/// replaces the earlier row.
	/// </summary>
	protected void LoadVehicleParam()
	{
		//	优先级：本语言LocalConfig/VehicleParam > LocalConfig/VehicleParam
		//		找不到时使用默认的emptyString
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/VehicleParam";
		TextAsset vehicles = Resources.Load(strFilePath) as TextAsset;
		if (vehicles == null)
			vehicles = Resources.Load("LocalConfig/VehicleParam") as TextAsset;		
		
		_VehicleData.Clear();
		ResData.VehicleParam[] vData = ResourceManager.GetTDRData<ResData.VehicleParam>(vehicles.bytes);
		foreach (ResData.VehicleParam v in vData)
		{
			_VehicleData[(uint)v.iVehicleID] = v;		
		}
		Resources.UnloadAsset(vehicles);
	}

	/// <summary>
	/// Same lookup order as LoadVehicleParam, filling the startup-loaded death mode table.
	/// </summary>
	protected void LoadVehicleParamDeathMode()
	{
		//	优先级：本语言LocalConfig/VehicleParamDeathMode > LocalConfig/VehicleParamDeathMode
		//		找不到时使用默认的emptyString
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/VehicleParamDeathMode";
		TextAsset vehicles = Resources.Load(strFilePath) as TextAsset;
		if (vehicles == null)
			vehicles = Resources.Load("LocalConfig/VehicleParamDeathMode") as TextAsset;		
		
		m_VehicleDeathModeData.Clear();
		ResData.VehicleParamDeathMode[] vData = ResourceManager.GetTDRData<ResData.VehicleParamDeathMode>(vehicles.bytes);
		foreach (ResData.VehicleParamDeathMode v in vData)
		{
			m_VehicleDeathModeData[(uint)v.iVehicleID] = v;		
		}
		Resources.UnloadAsset(vehicles);		
	}

	/// <summary>
	/// Public and callable before m_TalksCfg has been read, so it allocates the list itself when
	/// needed.
	/// </summary>
	public void LoadTalks()
	{
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/Talks";
		TextAsset tf = Resources.Load(strFilePath) as TextAsset;
		if (tf == null)
			tf = Resources.Load("LocalConfig/Talks") as TextAsset;		
		
		if(_TalksCfg == null)
		{
			_TalksCfg = new List<ResData.Talks>();
		}
		_TalksCfg.Clear();
		ResData.Talks[] vData = new ResData.Talks[300];
		vData =  ResourceManager.GetTDRData<ResData.Talks>(tf.bytes);
		foreach (ResData.Talks v in vData)
		{
			_TalksCfg.Add(v);	
		}
		Resources.UnloadAsset(tf);
	}
	
	/// <summary>
	/// Goes through m_TalksCfg, which loads the list first if it is still null, and then replaces
	/// the contents with the given bytes.
	/// </summary>
	protected void FillTalks(byte[] data)
	{
		m_TalksCfg.Clear();
		ResData.Talks[] vData =  ResourceManager.GetTDRData<ResData.Talks>(data);
		foreach (ResData.Talks v in vData)
		{
			m_TalksCfg.Add(v);	
		}
	}	
	
	/// <summary>
	/// Language copy first, then the generic asset, handed to FillJewelCombatValueCfg.
	/// </summary>
	protected void LoadJewelCombatValueCfg()
	{
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/JewelCombatValueCfg";
		TextAsset tf = Resources.Load(strFilePath) as TextAsset;
		if (tf == null)
		tf = Resources.Load("LocalConfig/JewelCombatValueCfg") as TextAsset;		
		
		FillJewelCombatValueCfg(tf.bytes);
		Resources.UnloadAsset(tf);	
	}
	protected void FillJewelCombatValueCfg(byte[] _data)
	{
		_CombatValueCfg.Clear();
		ResData.CombatValueCfg[] cData = ResourceManager.GetTDRData<ResData.CombatValueCfg>(_data);
		foreach (ResData.CombatValueCfg t in cData)
		{
			_CombatValueCfg.Add(t);	
		}
	}
	/// <summary>
	/// Returns the two rows that bracket the value: the last row whose dwCombatValueLow is at most
	/// the value, and the first row above it. With lows 0, 100 and 200, a value of 150 gives the
	/// 100 and 200 rows; 250 is at or above the top low and gives the 200 row twice; a value below
	/// the first low gives null and that first row. Null when the table is empty.
	/// </summary>
	public SSRes.CombatValueCfg[] GetJewelCombatValueCfgByCombatValue(uint _combatValue)
	{
		if(m_CombatValueCfg.Count > 0)
		{
			SSRes.CombatValueCfg[] temp = new SSRes.CombatValueCfg[2];

			if(_combatValue >= GetJeweMaxCombatValue())
			{
				temp[0] = m_CombatValueCfg[m_CombatValueCfg.Count - 1];	
				temp[1] = temp[0];		
				return temp;		
			}

			SSRes.CombatValueCfg last = null;
			int i = 0;
			for(int count = m_CombatValueCfg.Count; i < count ;i++)
			{
				SSRes.CombatValueCfg now = m_CombatValueCfg[i];
				if(now != null)
				{
					if(now.dwCombatValueLow > _combatValue)
					{
						temp[0] = last;
						temp[1] = now;
						break;
					}
					else
					{
						last = now;
					}
				}
			}
			return temp;			
		}
		return null;
	}
	
	/// <summary>
	/// The dwCombatValueLow of the last row, treated as the top of the scale; 0 when the table is
	/// empty.
	/// </summary>
	public uint GetJeweMaxCombatValue()
	{
		if(m_CombatValueCfg.Count>0)
		{
			SSRes.CombatValueCfg cfg = m_CombatValueCfg[m_CombatValueCfg.Count - 1];
			if(cfg!=null)
			{
				return cfg.dwCombatValueLow;
			}
		}
		return 0;
	}	
	
	
    /// <summary>
    /// Resources fallback for m_RCarLevelData, with the same grouping as FillRCarLevelData.
    /// </summary>
    protected void LoadRCarLevelData()
    {
        TextAsset RCarLvCfgTf = Resources.Load("LocalConfig/RCarLevel") as TextAsset;
        foreach (uint carId in _RCarLevelData.Keys)
        {
            _RCarLevelData[carId].Clear();
        }
        _RCarLevelData.Clear();
        ResData.RCarLevelCfg[] RCarLvCfgDatas = ResourceManager.GetTDRData<ResData.RCarLevelCfg>(RCarLvCfgTf.bytes);
        foreach (ResData.RCarLevelCfg RCarLvCfg in RCarLvCfgDatas)
        {
            if (!_RCarLevelData.ContainsKey(RCarLvCfg.dwCarID))
            {
                _RCarLevelData[RCarLvCfg.dwCarID] = new Dictionary<uint, ResData.RCarLevelCfg>();
            }
            _RCarLevelData[RCarLvCfg.dwCarID][RCarLvCfg.bLevel] = RCarLvCfg;
        }
        Resources.UnloadAsset(RCarLvCfgTf);
    }
	
	/// <summary>
	/// A missing asset is skipped and the dictionary keeps whatever it already holds.
	/// </summary>
	protected void LoadFlightModeWeaponLevel()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeWeaponLevel") as TextAsset;

		if(Tf)
		{
			FillFlightModeWeaponLevel(Tf.bytes);
		}

		Resources.UnloadAsset(Tf);
	}
	 protected void LoadFlightModeWeaponNpc()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeWeaponNpc") as TextAsset;
		
		if(Tf)
		{
			FillFlightModeWeaponNpc(Tf.bytes);
		}
		
		Resources.UnloadAsset(Tf);
	}

	protected void LoadFlightModeWeaponList()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeWeaponList") as TextAsset;
		
		if(Tf)
		{
			FillFlightModeWeaponList(Tf.bytes);
		}
		
		Resources.UnloadAsset(Tf);
	}
	
	protected void LoadFlightModeMechaPetList()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeMechaPetList") as TextAsset;
		
		if(Tf)
		{
			FillFlightModeMechaPetList(Tf.bytes);
		}
		
		Resources.UnloadAsset(Tf);
	}
	protected void LoadFlightModeWeaponBulletShow()
    {
        TextAsset Tf = Resources.Load("LocalConfig/FlightModeWeaponBulletShow") as TextAsset;

        FillFlightModeWeaponBulletShow(Tf.bytes);
        Resources.UnloadAsset(Tf);
    }

	/// <summary>
	/// Form ids must arrive in order without gaps. Each row can add at most one group, and a row
	/// whose id is still beyond the number of groups is skipped; a row with id 3 while only one
	/// group exists adds the second group and is then dropped.
	/// </summary>
	protected void LoadFlightModeTrackCtrl()
	{
		m_FlightModeTrackCtrl.Clear();
		bool ret = false;
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeTrackCtrl") as TextAsset;
		ResData.FlightModeTrackCtrl[] fmtlss = ResourceManager.GetTDRData<ResData.FlightModeTrackCtrl>(Tf.bytes);
		foreach(ResData.FlightModeTrackCtrl fmtls in fmtlss)
		{
			//formID 从1起
			if((uint)m_FlightModeTrackCtrl.Count < fmtls.dwFormID)
			{
				List<ResData.FlightModeTrackCtrl> fmtlList = new List<FlightModeTrackCtrl>();
				m_FlightModeTrackCtrl.Add(fmtlList);
				ret = true;
			}
			if((uint)m_FlightModeTrackCtrl.Count < fmtls.dwFormID) continue;
			m_FlightModeTrackCtrl[(int)fmtls.dwFormID - 1].Add(fmtls);
		}
		for (int i = 0; i < m_FlightModeTrackCtrl.Count; ++i)
		{
			m_FlightModeTrackCtrl[i].Sort(_SortFlightModeTrackCtrl);
		}
		Resources.UnloadAsset(Tf);
	}

	/// <summary>
	/// Ascending dwDistance, the order track control rows are read in along a form.
	/// </summary>
	int _SortFlightModeTrackCtrl(ResData.FlightModeTrackCtrl first,ResData.FlightModeTrackCtrl second)
	{
		return first.dwDistance.CompareTo(second.dwDistance);
	}
	
	protected void LoadFlightModeEvent()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeEvent") as TextAsset;
		FillFlightModeEvent(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Sorting by event id makes list index id minus one match the server's event ids when the ids
	/// run 1..n. An empty table is logged as an error.
	/// </summary>
	protected void FillFlightModeEvent(byte[] data)
	{
		_FlightModeEvent.Clear();
		bool ret = false;
		ResData.FlightModeEvent[] fmees = ResourceManager.GetTDRData<ResData.FlightModeEvent>(data);
		foreach(ResData.FlightModeEvent fme in fmees)
		{
			_FlightModeEvent.Add(fme);
			ret = true;
		}
		_FlightModeEvent.Sort(_SortFlightModeEvent);
		if(!ret)
		{
			ssLogger.LogErrorFinalDistribution("FillFlightMode Event Error!!! <<m_FlightModeEvent.Count == 0>>");
		}
	}

	int _SortFlightModeEvent(ResData.FlightModeEvent first,ResData.FlightModeEvent second)
	{
		return first.dwEventID.CompareTo(second.dwEventID);
	}
	
	protected void LoadFlightModeMechaCfg()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeMecha") as TextAsset;
		FillFlightModeMechaCfg(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Also rebuilds the protected score array at the same indexes, so mecha scores are read back
	/// through IntCrypto.
	/// </summary>
	protected void FillFlightModeMechaCfg(byte[] data)
	{
		_FlightModeMechaCfg.Clear();
		ResData.FlightModeMecha[] fmmecs = ResourceManager.GetTDRData<ResData.FlightModeMecha>(data);
		 foreach(ResData.FlightModeMecha fmmec in fmmecs)
		{
			_FlightModeMechaCfg.Add(fmmec);
		}
		m_FlightModeMechaScoreCfg = new IntCrypto[_FlightModeMechaCfg.Count];
		for(int index = 0 ; index < _FlightModeMechaCfg.Count; ++index)
		{
			m_FlightModeMechaScoreCfg[index] = new IntCrypto(0);
			m_FlightModeMechaScoreCfg[index].Value = _FlightModeMechaCfg[index].iScore;
		}
	}

	protected void LoadFlightBossCfg()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeBoss") as TextAsset;
		FillFlightBossCfg(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Replaces the boss table, keyed by dwBossID; a duplicate id keeps the last row.
	/// </summary>
	protected void FillFlightBossCfg(byte[] data)
	{
		_FlightModeBossCfg.Clear();
		 ResData.FlightModeBoss[] fmbss = ResourceManager.GetTDRData<ResData.FlightModeBoss>(data);
		foreach(ResData.FlightModeBoss fmbs in fmbss)
		{
			_FlightModeBossCfg[fmbs.dwBossID] = fmbs;
		}
	}
	
	/// <summary>
	/// Resets dfEnemyMobFormation and refills it. Each row contributes its five column values in
	/// order, and its 1-based line number is passed 0-based.
	/// </summary>
	protected void LoadFlightModeMobFormationCfg()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeMobFormation") as TextAsset;
		ResData.FlightModeMobFormation[] fmmfs = ResourceManager.GetTDRData<ResData.FlightModeMobFormation>(Tf.bytes);
		
		dfEnemyMobFormation.Clear();
		
		foreach(ResData.FlightModeMobFormation fmmf in fmmfs)
		{
			List<int> list = new List<int>(5);
			list.Add((int)fmmf.dwColumn1);
			list.Add((int)fmmf.dwColumn2);
			list.Add((int)fmmf.dwColumn3);
			list.Add((int)fmmf.dwColumn4);
			list.Add((int)fmmf.dwColumn5);
			dfEnemyMobFormation.AddData(fmmf.dwFormationGroup, fmmf.dwFormationId, (int)fmmf.dwLine - 1, list);
		}
		
		Resources.UnloadAsset(Tf);
	}
	
	public void LoadStationBaseFormation()
	{
		TextAsset Tf = Resources.Load("LocalConfig/StationBaseFormation") as TextAsset;
		FillStationBaseFormation(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Reloads the plain mob formation table first, so the station base rows are added on top of a
	/// fresh copy and do not pile up over repeated fills.
	/// </summary>
	protected void FillStationBaseFormation(byte[] data)
	{
		LoadFlightModeMobFormationCfg();
		ResData.FlightModeMobFormation[] bases = ResourceManager.GetTDRData<ResData.FlightModeMobFormation>(data);
		foreach(ResData.FlightModeMobFormation b in bases)
		{
			List<int> list = new List<int>(5);
			list.Add((int)b.dwColumn1);
			list.Add((int)b.dwColumn2);
			list.Add((int)b.dwColumn3);
			list.Add((int)b.dwColumn4);
			list.Add((int)b.dwColumn5);
			dfEnemyMobFormation.AddData(b.dwFormationGroup, b.dwFormationId, (int)b.dwLine - 1, list);
		}
	}
	
	protected void LoadFlightModePickItemCfg()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FlightModePickItem") as TextAsset;
		FillFlightModePickItemCfg(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Replaces the pick item table keyed by dwItemID; ReplaceAllBossCfgInStartGame later edits
	/// these rows with server values.
	/// </summary>
	protected void FillFlightModePickItemCfg(byte[] data)
	{
		_FlightModePickItemCfg.Clear();
		ResData.FlightModePickItem[] fmpks = ResourceManager.GetTDRData<ResData.FlightModePickItem>(data);
		foreach(ResData.FlightModePickItem fmpk in fmpks)
		{
			_FlightModePickItemCfg[fmpk.dwItemID] = fmpk;
		}
	}

	protected void LoadStationFormation()
	{
		TextAsset Tf = Resources.Load("LocalConfig/StationFormation") as TextAsset;
		FillStationFormation(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Groups rows by station form id in file order.
	/// </summary>
	protected void FillStationFormation(byte[] data)
	{
		_StationFormation.Clear();
		ResData.StationFormation[] sss = ResourceManager.GetTDRData<ResData.StationFormation>(data);
		foreach(ResData.StationFormation ss in sss)
		{
			if( !_StationFormation.ContainsKey(ss.dwStationFormID) )
			{
				_StationFormation[ss.dwStationFormID] = new List<ResData.StationFormation>();	
			}
			_StationFormation[ss.dwStationFormID].Add(ss);
		}
	}
	/// <summary>
	/// Loaded at startup; items with dwAddHP or dwDamage set are overwritten with server values at
	/// game start.
	/// </summary>
	protected void LoadFlightModeAttackItemCfg()
	{
		m_FlightModeAttackItemCfg.Clear();
		TextAsset Tf = Resources.Load("LocalConfig/FlightModeAttackItem") as TextAsset;

		ResData.FlightModeAttackItem[] fmais = ResourceManager.GetTDRData<ResData.FlightModeAttackItem>(Tf.bytes);
		foreach(ResData.FlightModeAttackItem fmai in fmais)
		{
			m_FlightModeAttackItemCfg[fmai.dwItemID] = fmai;
		}
		Resources.UnloadAsset(Tf);
	}
	protected void LoadADBoardCfg()
	{
		TextAsset Tf = Resources.Load("LocalConfig/ADBoardsCfg") as TextAsset;
		FillADBoardCfg(Tf.bytes);
		Resources.UnloadAsset(Tf);
	}
	
	/// <summary>
	/// Empties the nested maps and rebuilds game mode to dwAdditionPara; a duplicate pair keeps the
	/// last row.
	/// </summary>
	protected void FillADBoardCfg(byte[] data)
	{
		foreach (uint gameMode in _ADBoardsCfg.Keys)
		{
			_ADBoardsCfg[gameMode].Clear();
		}
		_ADBoardsCfg.Clear();
		ResData.ADBoardsCfg[] fossites = ResourceManager.GetTDRData<ResData.ADBoardsCfg>(data);
		foreach(ResData.ADBoardsCfg cfg in fossites)
		{
			if( !_ADBoardsCfg.ContainsKey((uint)cfg.bGameMode) )
			{
				_ADBoardsCfg[(uint)cfg.bGameMode] = new Dictionary<uint,ADBoardsCfg >();	
			}
			_ADBoardsCfg[(uint)cfg.bGameMode][cfg.dwAdditionPara] = cfg;
		}
	}

	public FlightModePickItem GetFlightModePickItemCfg(uint dwItemID)
	{
		if(m_FlightModePickItemCfg.ContainsKey(dwItemID))
		{
			return m_FlightModePickItemCfg[dwItemID];
		}
		return null;
	}

	public FlightModeAttackItem GetFlightModeAttackItemCfg(uint dwItemID)
	{
		if(m_FlightModeAttackItemCfg.ContainsKey(dwItemID))
		{
			return m_FlightModeAttackItemCfg[dwItemID];
		}
		return null;
	}

	/// <summary>
	/// Rolls 1..randMax, where randMax is the probability on the first row of the last form, and
	/// returns the first form whose first-row probability is at least the roll, so the values act
	/// as cumulative thresholds. With 30, 70 and 100, a roll of 50 gives form 2. Each form needs at
	/// least one row.
	/// </summary>
	public int RandomFlightModeTrackFormID()
	{
		uint mode = GetCommonTrackMode();
		uint randMax = 0;
		for(int i = 0 ; i < m_FlightModeTrackCtrl.Count ; ++i)
		{
			randMax = m_FlightModeTrackCtrl[i][0].dwProbability; 
		}
		int choice = UnityEngine.Random.Range(1 , (int)randMax + 1);
		for(int i = 0 ; i < m_FlightModeTrackCtrl.Count ; ++i)
		{
			if(choice <= m_FlightModeTrackCtrl[i][0].dwProbability)
			{
				//formID 从1起
				return i + 1;
			}
		}
		return 1;
	}
	
	/// <summary>
	/// A form id outside 1..count falls back to the first form's list, so at least one form must be
	/// loaded.
	/// </summary>
	public List<ResData.FlightModeTrackCtrl> GetFlightModeTrackCtrlList(int FormId)
	{
		uint mode = GetCommonTrackMode();
		if(FormId >0 && FormId <= m_FlightModeTrackCtrl.Count)
		{
			return m_FlightModeTrackCtrl[FormId - 1];
		}
		else
		{
			return m_FlightModeTrackCtrl[0];
		}
	}
	
	/// <summary>
	/// Advances the distance one event per step and collects events of type 3 until BossNum are
	/// found; after more than 300 steps it logs and returns whatever it has. Steps that return null
	/// still count toward that limit.
	/// </summary>
	public List<ResData.FlightModeEvent> GetNextBossEventInfo(uint uCurDistance , int BossNum)
	{
		List<ResData.FlightModeEvent> list = new List<ResData.FlightModeEvent>();
		int SafeCount = 0;
		while(list.Count < BossNum)
		{
			ResData.FlightModeEvent evt = GetNextFlightLevelEvent(ref uCurDistance);
			if(evt != null && evt.bEvenType == 3)
			{
				list.Add(evt);
			}
			
			if(SafeCount > 300)
			{
				ssLogger.LogErrorFinalDistribution("Can Not Find <"+BossNum.ToString()+"> Boss events In Next 300 events!!!!");
				break;
			}
			SafeCount ++;
		}
		return list;
	}
	
	/// <summary>
	/// Returns the distance of the first type 3 event within 300 steps, or 0 after logging when
	/// none is found.
	/// </summary>
	public uint GetNextBossEventDistance(uint uCurDistance)
	{
		for(int i = 0 ; i < 300 ; ++i)
		{
			ResData.FlightModeEvent evt = GetNextFlightLevelEvent(ref uCurDistance);
			if(evt!=null)
			{
				if(evt.bEvenType == 3)
				{
					return uCurDistance;
				}
			}
		}
		
		ssLogger.LogErrorFinalDistribution("Can Not Find Next Boss Event!!!!");
		return 0;
	}
	
	/// <summary>
	/// Finds the first server map event past the given distance, writes its real distance back
	/// through dwCurEventDis and returns the shared client event row. Past the last event the map
	/// repeats the stretch between dwBeginLoopDistance and the last event distance.
	/// </summary>
	public ResData.FlightModeEvent GetNextFlightLevelEvent(ref uint dwCurEventDis)
	{
		//1)取得赛道Form
		uint mode = GetCommonTrackMode();
		
		//2)然后根据事件更新到的距离作为计算的当前距离,取得下一个事件
		
		//2.1 如果当前跑道上的里程数已跑完,从0开始计数,重复利用当前跑道
		//2.2 从SortList找到第一个当前跑动里程小于轨道列表中跑动里程的进行事件缓存
		//2.3 缓存的唯一字段为:FlightModeTrackCtrl
		
		if(  m_FlightModeEvent.Count == 0)
		{
			ssLogger.LogErrorFinalDistribution("No Event Config in Client!!!");
			return null;
		}
		
		float dwCurDistance = dwCurEventDis ;  	//事件计算距离
		
		Protocol.DFModeMapEvent stMapEvent = null;
		
		
		// Events come only from the server's start-game map data; without DF mode info the method
		// logs and returns null.
		if(ssPlayerInfo.Instance.StartGameDataParam != null && ssPlayerInfo.Instance.StartGameDataParam.bHasDFModeInfo > 0)
		{
			stMapEvent = ssPlayerInfo.Instance.StartGameDataParam.stDFModeInfo.stDFModeMapEvent;
			uint MapBlockNum = stMapEvent.dwMapBlockNum;
			if(MapBlockNum == 0  || stMapEvent.astMapBlockEvent.Length == 0)
			{
				ssLogger.LogErrorFinalDistribution("No Event Config in Sever!!!");
				return null;
			}
			uint  uMaxEventDistance = stMapEvent.astMapBlockEvent[MapBlockNum-1].dwDistance;		//转圈事件的最后一个事件轨程
			uint  uBeginLoopDistance = stMapEvent.dwBeginLoopDistance;	//转圈开始轨程(第一个事件离以地图开始的距离,客户端和服务端要统一)	
			uint  uLoopDistance = uMaxEventDistance - uBeginLoopDistance;   //转圈显示,在此轨程内转圈
			float  uEnterLoopDistance = dwCurEventDis - uMaxEventDistance;    //进入展圈的轨程,一旦超过最大，开始转圈
			
			int LoopCount = 0;  //计数转过的次数
			// Folds a distance past the last event back into the looping stretch. With last event
			// 1000 and loop start 200 the loop is 800 long; a distance of 2500 is 1500 past the
			// end, which is 1 whole loop plus 700, so the search runs from 900.
			if(dwCurEventDis >= uMaxEventDistance)
			{
				LoopCount = Mathf.FloorToInt(uEnterLoopDistance/uLoopDistance);	 
				float Temp = uEnterLoopDistance - (float)uLoopDistance*LoopCount;	
				dwCurDistance = Temp + (float)uBeginLoopDistance;  							
			}
			for(int i = 0 ; i < (int)MapBlockNum ; ++i)
			{ 
				uint evtDis = stMapEvent.astMapBlockEvent[i].dwDistance;
				if( evtDis >  dwCurDistance )
				{
					//在此之前已经有一次转圈，过滤掉
					uint evtId = stMapEvent.astMapBlockEvent[i].dwEventID; 
					int evtType = stMapEvent.astMapBlockEvent[i].wEventType; 
					uint bossId = stMapEvent.astMapBlockEvent[i].dwBossID;
					// The server's event id indexes the sorted client list at id minus one; ids
					// outside 1..count are skipped and the search goes on.
					if(0 < evtId && evtId <= m_FlightModeEvent.Count)
					{
						//2)找一个比当前轨程大的事件
						ResData.FlightModeEvent retEvent = m_FlightModeEvent[(int)evtId - 1];
						// A type that differs between client and server aborts the lookup with an
						// error and null.
						if( retEvent.bEvenType!= evtType)
						{
							ssLogger.LogErrorFinalDistribution("<<<EventType Error>>>>The Client EventType and Sever EventType are different!!! EventID:"+retEvent.dwEventID +" ,Distance=" +dwCurEventDis+ ",ClientType="+retEvent.bEvenType+",SeverType="+evtType);
							return null;
						}
						// Writes the server's boss id into MechaID[0] of the shared event row, so
						// the row keeps that id for later readers.
						if(retEvent.bEvenType == 3)
						{
							retEvent.MechaID[0]	= bossId;
						}
						
						uint retMDistance = retEvent.dwDistance;
						// Turns the folded distance back into a real one. Continuing the example,
						// an event at 950 becomes 950 - 200 + 800 + 1000 = 2550, just past 2500.
						if(dwCurEventDis >= uMaxEventDistance)
						{
							retMDistance =  retEvent.dwDistance - uBeginLoopDistance + (uint)(uLoopDistance*LoopCount) + uMaxEventDistance;
						}
						//将算出的实际的距离返回
						dwCurEventDis = retMDistance;
						
						return retEvent;
					}
				}
			}
			ssLogger.LogErrorFinalDistribution("Can not find next Event! dwCurEventDis="+dwCurEventDis+" ,EnterLoopDistance="+uEnterLoopDistance+" ,uBeginLoopDistance="+uBeginLoopDistance+" ,uMaxEventDistance"+uMaxEventDistance);
		}
		ssLogger.LogErrorFinalDistribution("Can not find next Event after Distance:"+dwCurEventDis);
	
		return null;
	}

    /// <summary>
    /// Language copy first, then the generic asset, for the Resources fallback of m_RacerLevelData.
    /// </summary>
    protected void LoadRacerLevel()
    {
		//	优先级：本语言LocalConfig/RacerLevel > LocalConfig/RacerLevel
		//		找不到时使用默认的emptyString
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/RacerLevel";
		TextAsset vehicles = Resources.Load(strFilePath) as TextAsset;
		if (vehicles == null)
			vehicles = Resources.Load("LocalConfig/RacerLevel") as TextAsset;		
		
		_RacerLevelData.Clear();
		ResData.RacerLevel[] vData = ResourceManager.GetTDRData<ResData.RacerLevel>(vehicles.bytes);
		foreach (ResData.RacerLevel v in vData)
		{
			_RacerLevelData.Add(v);
		}
		Resources.UnloadAsset(vehicles);
    }
	
	/// <summary>
	/// Loaded at startup with the same lookup order as the other language-aware tables, keyed by
	/// iItemID.
	/// </summary>
	protected void LoadItemParam()
	{
		//	优先级：本语言LocalConfig/ItemParam > LocalConfig/ItemParam
		//		找不到时使用默认的emptyString
		string strFilePath = Localization.instance.currentLanguage + "/LocalConfig/ItemParam";
		TextAsset vehicles = Resources.Load(strFilePath) as TextAsset;
		if (vehicles == null)
			vehicles = Resources.Load("LocalConfig/ItemParam") as TextAsset;		
		
		m_ItemData.Clear();
		ResData.ItemParam[] vData = ResourceManager.GetTDRData<ResData.ItemParam>(vehicles.bytes);
		foreach (ResData.ItemParam v in vData)
		{
			m_ItemData[(uint)v.iItemID] = v;
		}
		Resources.UnloadAsset(vehicles);
	}
	
	/// <summary>
	/// Every asset under Resources/Curves must be a GameObject carrying SpeedUpCfg, because the
	/// component is read before the name is checked.
	/// </summary>
	protected void LoadAccelCurves()
	{
		UnityEngine.Object[] objs = Resources.LoadAll("Curves");                 //Resources下需新建Curves目录存放所以变速文件
		foreach(UnityEngine.Object obj in objs)
		{
            AnimationCurve tempAnimationCurve = (obj as UnityEngine.GameObject).GetComponent<SpeedUpCfg>().speedUpCurves;
			if(obj.name.Contains("AccelCurve"))
			{
                mVehicleAccelCurves[obj.name] = tempAnimationCurve;
			}
			else
			{
                mWindAccelCurves[obj.name] = tempAnimationCurve;
			}
		}	
	}
	
	/// <summary>
	/// Replaces the tips table keyed by iID, read from Resources only.
	/// </summary>
	protected void LoadTips()
	{
		TextAsset tipsTf = Resources.Load("LocalConfig/TipsFormat") as TextAsset;
		mTips.Clear();
		ResData.Tip[] tData = ResourceManager.GetTDRData<ResData.Tip>(tipsTf.bytes);
		foreach (ResData.Tip t in tData)
		{
			mTips[(uint)t.iID] = t;
		}
		Resources.UnloadAsset(tipsTf);			
	}

	/// <summary>
	/// The cached copy is looked for under LocalConfig, and the Resources asset is used only when
	/// that read gives null. mAndroidAdaptCfg must already exist, so this only works from inside
	/// GetAndroidAdaptCfg.
	/// </summary>
	protected void LoadAndroidAdaptCfg()
	{
		//	优先级：Config/AndroidAdaptCfg.bytes > LocalConfig/AndroidAdaptCfg.bytes
		//		找不到时使用默认的emptyString
		byte[] fileData = Utility.ReadFile("LocalConfig","AndroidAdaptCfg.bytes");
		TextAsset redpointcfg = null;
		if(fileData == null)
		{
		redpointcfg= Resources.Load("LocalConfig/AndroidAdaptCfg") as TextAsset;
		}
		FillAndroidAdaptCfg(redpointcfg!=null?redpointcfg.bytes:fileData);
		if(redpointcfg)
		{
			Resources.UnloadAsset(redpointcfg);
		}
	}

	/// <summary>
	/// Keys each row by its decoded szName, sets every state off, and then lets UpdateRedPointState
	/// switch on the points that are due.
	/// </summary>
	private void FillRedPointCfg(byte[] data)
	{
		ResData.RedPointCfg[] redpoints = ResourceManager.GetTDRData<ResData.RedPointCfg>(data);
		_RedPointCfg.Clear();
		_RedPointState.Clear();
		foreach (ResData.RedPointCfg r in redpoints)
		{
			string key = StringUtility.UTF8BytesToString(ref r.szName);
			_RedPointCfg[key] = r;
			_RedPointState[key] = false;
		}
		UpdateRedPointState();
	}

	/// <summary>
	/// The cached LocalConfig copy wins; the Resources asset is loaded only when it is absent.
	/// </summary>
	protected void LoadRedPointCfg()
	{
		byte[] fileData = Utility.ReadFile("LocalConfig" , "RedPointCfg.bytes");
		TextAsset redpoints = null;
		if(fileData == null)
		{
			redpoints = Resources.Load("LocalConfig/RedPointCfg") as TextAsset;
		}
		FillRedPointCfg(redpoints!=null?redpoints.bytes:fileData);
		if(redpoints)
		{
			Resources.UnloadAsset(redpoints);
		}
	}
	
	/// <summary>
	/// Recomputes every state from scratch: all off, then each point whose stored version is below
	/// its configured iVersion is switched on together with its parent chain. With iVersion 3 and a
	/// stored 2 the point is on; once TouchRedPoint stores 3 it is off. The refreshes at the end
	/// may clear aggregate points, which calls back into this method.
	/// </summary>
	private void UpdateRedPointState()
	{
		foreach(var pair in mRedPointCfg)
		{
			mRedPointState[StringUtility.UTF8BytesToString(ref pair.Value.szName)] = false;
		}
		
		foreach(var pair in mRedPointCfg)
		{
			string Name = StringUtility.UTF8BytesToString(ref pair.Value.szName);
			int Ver = GetRedPointVersion(Name);
			if(Ver < pair.Value.iVersion)
			{
				EnableRedPoint(Name);
			}		
		}
		RefreshPrixButtonRedPoint();
		RefresModeLevelButtonRedPoint();
	}
	/// <summary>
	/// May call TouchRedPoint, which reruns UpdateRedPointState. The recursion ends because a
	/// touched point stores its configured version and is not switched on again, and TouchRedPoint
	/// does nothing for a point that is already off.
	/// </summary>
	void RefreshPrixButtonRedPoint()
	{
		RefreshPrixButtonInsideRedPoin();
		if(!IsRedPointEnable("PVPButton") && !isPrixButtonInside && !IsRedPointEnable("PVPWorldButton"))
		{
			TouchRedPoint("PrixButton");
		}
	}
	/// <summary>
	/// Clears ModeLevelButton once EliteLevelButton is off.
	/// </summary>
	void RefresModeLevelButtonRedPoint()
	{
		if(!IsRedPointEnable("EliteLevelButton"))
		{
			TouchRedPoint("ModeLevelButton");
		}
	}
	
	/// <summary>
	/// Counts the matches in ssPrixData's sort list whose "Match" + id point is off. When all are
	/// off and there is at least one match, PrixButtonInside is cleared and the flag is set to
	/// false.
	/// </summary>
	void RefreshPrixButtonInsideRedPoin()
	{
		int i = 0;
		isPrixButtonInside = true;
		for(int j = 0; j < ssPrixData.m_MatchSortList.Count;j++)
		{
			Protocol.MatchDetailInfo match = ssPrixData.m_MatchList[ssPrixData.m_MatchSortList[j]] ;
			string  stringId = "Match"+ match.stMatchInfo.dwID.ToString();
			if(!IsRedPointEnable(stringId))
				i++;
		}
		if(i == ssPrixData.m_MatchSortList.Count&&ssPrixData.m_MatchSortList.Count != 0)
		{
			TouchRedPoint("PrixButtonInside");
			isPrixButtonInside = false;
		}
	}
	
	/// <summary>
	/// Switches the point on and walks up the szParentName chain until a parent is the literal text
	/// null or a name missing from the configuration. The state is set even for unknown names, and
	/// parent links must not form a cycle.
	/// </summary>
	private void EnableRedPoint(string Name)
	{
		mRedPointState[Name] = true;
		if(mRedPointCfg.ContainsKey(Name))
		{
			string parentname = StringUtility.UTF8BytesToString(ref mRedPointCfg[Name].szParentName);

			if(parentname != "null")
			{
				EnableRedPoint(parentname);
			}
		}
	}
	
	/// <summary>
	/// PlayerPrefs key "RedPoint_" plus the name, defaulting to 0, so a point configured with an
	/// iVersion above 0 starts out on.
	/// </summary>
	private int GetRedPointVersion(string Name)
	{
		return PlayerPrefs.GetInt("RedPoint_" + Name , 0);
	}
	
	/// <summary>
	/// A negative version stores the configured iVersion, which marks the point seen. Names missing
	/// from the configuration are ignored, and each write is saved at once.
	/// </summary>
	private void SetRedPointVersion(string Name , int Ver = -1)
	{
		if(mRedPointCfg.ContainsKey(Name))
		{
			PlayerPrefs.SetInt("RedPoint_" + Name , Ver < 0 ? mRedPointCfg[Name].iVersion : Ver );
			PlayerPrefs.Save();
		}
	}
	
	public bool IsRedPointEnable(string Name)
	{
		if(mRedPointState.ContainsKey(Name))
		{
			return mRedPointState[Name];
		}
		return false;
	}
	
	/// <summary>
	/// Acts only on a point that is currently on: it records the point as seen and recomputes every
	/// state.
	/// </summary>
	public void TouchRedPoint(string Name)
	{
		if(IsRedPointEnable(Name))
		{
			SetRedPointVersion(Name , -1);
			UpdateRedPointState();
		}
	}
	
	/// <summary>
	/// Stores 0 for every point, so each one configured with an iVersion above 0 comes back on.
	/// </summary>
	public void UntouchAllRedPoint()
	{
		foreach(var pair in mRedPointCfg)
		{
			SetRedPointVersion(StringUtility.UTF8BytesToString(ref pair.Value.szName) , 0);
		}	
		UpdateRedPointState();
	}
	
	/// <summary>
	/// Builds the model map afresh on every call and discards it before returning. Keys are
	/// lowercased and matched with a case-sensitive Contains, so the model string needs to be
	/// lowercase to match; when several keys match, dictionary enumeration order decides.
	/// </summary>
	public AndroidAdaptCfg GetAndroidAdaptCfg(string model)
	{
		//	选择时机全部加载 + 全选
		mAndroidAdaptCfg = new Dictionary<string, AndroidAdaptCfg>();
		if(!LoadDataLocal(NetTaskType.androidadaptcfg))
			LoadAndroidAdaptCfg();
		
		AndroidAdaptCfg resultCfg = null;
		foreach(var adaptModel in mAndroidAdaptCfg.Keys)
		{
			if(model.Contains(adaptModel))
			{
				resultCfg = mAndroidAdaptCfg[adaptModel];
				break;
			}
		}
		mAndroidAdaptCfg = null;
		return resultCfg;
	}
	
	/// <summary>
	/// Replaces the achievement table keyed by wID, from Resources only.
	/// </summary>
	protected void LoadAchievementCfg()
	{
		TextAsset carParamTf = Resources.Load("LocalConfig/AchievementCfg") as TextAsset;
		mAchievementCfg.Clear();
		ResData.AchievementCfg[] cData = ResourceManager.GetTDRData<ResData.AchievementCfg>(carParamTf.bytes);
		foreach (ResData.AchievementCfg t in cData)
		{
			mAchievementCfg[(uint)t.wID] = t;
		}
		Resources.UnloadAsset(carParamTf);
	}
	
	/// <summary>
	/// Copies each row's ullMinExp into mExpData and sorts it, so file order does not matter.
	/// </summary>
	protected void LoadExpData()
	{
		TextAsset expTf = Resources.Load("LocalConfig/Exp") as TextAsset;
		ResData.Exp[] eData = ResourceManager.GetTDRData<ResData.Exp>(expTf.bytes);
        int max = eData.Length;
        mExpData = new long[max];
        for (int i = 0; i < max; ++i)
        {
            mExpData[i] = (long)eData[i].ullMinExp;
        }
        Array.Sort<long>(mExpData);
		Resources.UnloadAsset(expTf);
	}
    
	/// <summary>
	/// Replaces the share text table keyed by iID, from Resources only.
	/// </summary>
	protected void LoadShareDataConfig()
    {
        TextAsset shareTf = Resources.Load("LocalConfig/ShareDataConfig") as TextAsset;
        m_ShareData.Clear();
        SSRes.ShareDataConfig[] cData = ResourceManager.GetTDRData<SSRes.ShareDataConfig>(shareTf.bytes);
        foreach (SSRes.ShareDataConfig t in cData)
        {
            m_ShareData[(uint)t.iID] = t;
        }
        Resources.UnloadAsset(shareTf);
    }
		
	/// <summary>
	/// Splits on newline, strips carriage returns and appends every remaining character, so the
	/// list holds all lines run together with no separators.
	/// </summary>
	private void LoadFlyModeCoinData()
	{
		TextAsset FlyModeCoinDataTf = Resources.Load("LocalConfig/FlyModeCoin") as TextAsset;
		string[] lst = FlyModeCoinDataTf.text.Split("\n"[0]);
		foreach(string st in lst)
		{
			char[] chars = st.Replace("\r",string.Empty).ToCharArray();
			for(int i = 0 ; i < chars.Length ; ++i)
			{
				m_FlyModeCoinData.Add(chars[i]);
			}
		}
	}
	
	/// <summary>
	/// Goes through m_CommodityData, which loads the table on first use; null for an unknown id.
	/// </summary>
	public ResData.Commodity GetCommodity(uint commodityID)
    {
        if (m_CommodityData.ContainsKey(commodityID))
        {
            return m_CommodityData[commodityID];
        }
        return null;
    }
    
	public ResData.VehicleParam GetVehicleParam(uint vehicleID)
	{
		if (m_VehicleData.ContainsKey(vehicleID))
		{
			return m_VehicleData[vehicleID];
		}
        return null;
	}
    
	/// <summary>
	/// The name decoded from szName, or an empty string when the vehicle is unknown.
	/// </summary>
	public string GetVehicleName(uint vehicleID)
	{
        ResData.VehicleParam pVehicleParam = GetVehicleParam(vehicleID);
        if (pVehicleParam != null)
        {
            return StringUtility.UTF8BytesToString(ref pVehicleParam.szName);
        }
        return string.Empty;        
	}
	
	/// <summary>
	/// Blank lines are skipped and empty fields become 0, so the line "3,,5" adds 3, 0 and 5. Other
	/// fields go through UInt32.Parse, which throws on text that is not a number.
	/// </summary>
	private void LoadDeathModeArray()
	{
		TextAsset DeathModeArrayTf = Resources.Load("LocalConfig/DeathModeArray") as TextAsset;
		string[] lst = DeathModeArrayTf.text.Split("\n"[0]);
		foreach(string st in lst)
		{
			string subSt = st.Replace("\r",string.Empty);
			if(subSt.Length == 0)continue;
			string[] array = subSt.Split(","[0]);
			foreach(string id in array)
			{
				if(id != string.Empty)
				{
					m_DeathModeArray.Add(UInt32.Parse(id));
				}
				else
				{
					m_DeathModeArray.Add(0);
				}
			}
		}
	}
	
	public ResData.VehicleParamDeathMode GetVehicleDeathModeParam(uint vehicleID)
	{
		if (m_VehicleDeathModeData.ContainsKey(vehicleID))
		{
			return m_VehicleDeathModeData[vehicleID];
		}
        return null;
	}
    
	/// <summary>
	/// Falls back to Car_Default when the vehicle is unknown or its prefab path does not load;
	/// forGame picks the game folder over the show folder.
	/// </summary>
	public GameObject GetVehiclePrefab(uint vehicleID, bool forGame = false)
    {
		ResData.VehicleParam param = GetVehicleParam(vehicleID);
        if (param == null)
            return GetDefaultVehiclePrefab(forGame);

        string strPath = (forGame ? VehiclePrefabPath_Game : VehiclePrefabPath_Show) + StringUtility.UTF8BytesToString(ref param.szResName);
        GameObject car = Resources.Load(strPath) as GameObject;
        if (car != null)
            return car;
        return GetDefaultVehiclePrefab(forGame);
    }
    public GameObject GetDefaultVehiclePrefab(bool forGame)
    {
        if (forGame)
            return Resources.Load("Player/Game/Car_Default") as GameObject;
        return Resources.Load("Player/Show/Car_Default") as GameObject;
    }
    
	/// <summary>
	/// Key is "AccelCurve_" plus the id, matched against asset names; a missing key throws
	/// KeyNotFoundException from the dictionary indexer.
	/// </summary>
	public AnimationCurve GetAccelCurve(int CurveID)
	{
		return mVehicleAccelCurves["AccelCurve_" + CurveID];
	}
    
	/// <summary>
	/// Same lookup on the wind map with the "WindDragCurve_" prefix.
	/// </summary>
	public AnimationCurve GetWinAccelCurve (int CurveID)
	{
		return mWindAccelCurves["WindDragCurve_" + CurveID];
	}

	/// <summary>
	/// Logs when the weapon id is unknown or its entry is null. An unknown level under a known
	/// weapon returns null without a log.
	/// </summary>
	public ResData.FlightModeWeaponLevel GetFlightModeWeaponLevel(uint dwWeaponID , uint dwLevel)
	{
		if(m_FlightModeWeaponLevel.ContainsKey(dwWeaponID))
		{
			if(m_FlightModeWeaponLevel[dwWeaponID].ContainsKey(dwLevel))
			{
				ResData.FlightModeWeaponLevel item = m_FlightModeWeaponLevel[dwWeaponID][dwLevel];
				if (item == null)
				{
					ssLogger.LogErrorFinalDistribution("WeaponLevel of WeaponID "+dwWeaponID+" , Level "+dwLevel+" , not config");
				}
				return item;
			}
		}
		else
		{
			ssLogger.LogErrorFinalDistribution("WeaponLevel of WeaponID "+dwWeaponID+" , Level "+dwLevel+" , not config");
		}
		return null;
	}

	/// <summary>
	/// Largest dwLevel among the weapon's entries, NPC rows included; 0 for an unknown weapon.
	/// </summary>
	public uint GetFlightModeWeaponMaxLevel(uint dwWeaponID)
	{
		uint dwMaxLevel = 0;
		if(m_FlightModeWeaponLevel.ContainsKey(dwWeaponID))
		{
			var list = m_FlightModeWeaponLevel[dwWeaponID];
			foreach(var level in list.Values)
			{
				if(level.dwLevel > dwMaxLevel)
				{
					dwMaxLevel = level.dwLevel;
				}
			}
		}
		return dwMaxLevel;
	}

	/// <summary>
	/// Linear scan by dwWeaponID that logs and returns null when nothing matches.
	/// </summary>
	public ResData.FlightModeWeaponList GetFlightModeWeapon(uint dwWeaponID)
	{
		foreach(ResData.FlightModeWeaponList item in m_FlightModeWeaponList)
		{
			if(item.dwWeaponID == dwWeaponID)
			{
				return  item;
			}
		}
		ssLogger.LogErrorFinalDistribution("WeaponList of WeaponID "+dwWeaponID+" not config");
		return null;
	}
	
	public ResData.FlightModeMechaPetList GetFlightModeMechaPet(uint dwMechaPetID)
	{
		foreach(ResData.FlightModeMechaPetList item in m_FlightModeMechaPetList)
		{
			if(item.dwPetID == dwMechaPetID)
			{
				return  item;
			}
		}
		ssLogger.LogErrorFinalDistribution("WeaponList of WeaponID "+dwMechaPetID+" not config");
		return null;
	}

    /// <summary>
    /// The prefab bytes for a weapon and bullet show level, or null when either key is missing.
    /// </summary>
    public byte[] GetFlightModeWeaponBulletShow(uint dwWeaponID, uint dwBulletShowLevel)
    {
        if (m_FlightModeWeaponBulletShow.ContainsKey(dwWeaponID) && m_FlightModeWeaponBulletShow[dwWeaponID].ContainsKey(dwBulletShowLevel))
        {
            return m_FlightModeWeaponBulletShow[dwWeaponID][dwBulletShowLevel].szPrefab;
        }
        return null;
    }

    /// <summary>
    /// Row count minus one, which takes levels to run 0..n-1; 0 for an unknown car or one without
    /// rows.
    /// </summary>
    public uint GetRCarMaxLevel(uint dwCarID)
    {
        uint dwLevel = 0;
        if (m_RCarLevelData.ContainsKey(dwCarID))
        {
            if (m_RCarLevelData[dwCarID].Count > 0)
            {
                dwLevel = (uint)(m_RCarLevelData[dwCarID].Count - 1);
            }
        }
        return dwLevel;
    }

    public ResData.RCarLevelCfg GetRCarLevelInfo(uint dwCarID, uint dwLevel)
    {
        if (m_RCarLevelData.ContainsKey(dwCarID))
        {
            if (m_RCarLevelData[dwCarID].ContainsKey(dwLevel))
            {
                return m_RCarLevelData[dwCarID][dwLevel];
            }
        }
        return null;
    }

	/// <summary>
	/// Counts the level steps up to the requested level at which the chosen display stat rises.
	/// Speeds 10, 10, 12, 15 with dwLevel 3 give 2.
	/// </summary>
	public uint CalcRCarSkillPowerUpNum(uint dwCarID, MenuRefitting.SPERCARSKILLREADTYPE enmRCARInfoType, uint dwLevel)
	{
		uint dwPowerUpNum = 0;
		if (m_RCarLevelData.ContainsKey(dwCarID))
		{
			if (m_RCarLevelData[dwCarID].Count > 0)
			{
				ResData.RCarLevelCfg curCfg;
				ResData.RCarLevelCfg lastcfg = m_RCarLevelData[dwCarID][0];

				// Caps the walk at the car's top level: with five rows, levels 0-4, and dwLevel 9
				// the steps 1 to 4 are checked.
				uint dwMaxLevel = (m_RCarLevelData[dwCarID].Count - 1) < dwLevel ? (uint)m_RCarLevelData[dwCarID].Count-1 : dwLevel;
				for (uint i = 1; i <= dwMaxLevel; i++)
				{
					curCfg = m_RCarLevelData[dwCarID][i];
					lastcfg = m_RCarLevelData[dwCarID][i - 1];
					switch (enmRCARInfoType)
					{
						case MenuRefitting.SPERCARSKILLREADTYPE.SPEED:
							if (curCfg.fSpeedShow > lastcfg.fSpeedShow)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.ACCEL:
							if (curCfg.fAcclerateShow > lastcfg.fAcclerateShow)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.GAS:
							if (curCfg.fGasShow > lastcfg.fGasShow)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.WEIGHT:
							if (curCfg.fWeightShow > lastcfg.fWeightShow)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.CHANGEROADSPEED:
							if (curCfg.fChangeRoadSpeedShow > lastcfg.fChangeRoadSpeedShow)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:
							if (curCfg.dwExtraGoldRatio > lastcfg.dwExtraGoldRatio)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
							if (curCfg.dwMilegeExtraScore > lastcfg.dwMilegeExtraScore)
							{
								dwPowerUpNum++;
							}
							break;
						case MenuRefitting.SPERCARSKILLREADTYPE.SPECIALSKILL:
							// Counts only steps where the previous level already had a nonzero
							// parameter, so the step that first grants the special skill is not
							// counted.
							if (curCfg.dwSkillPara1 > lastcfg.dwSkillPara1 && lastcfg.dwSkillPara1 != 0)
							{
								dwPowerUpNum++;
							}
							break;
					}
				}
			}
		}
		return dwPowerUpNum;
	}
	/// <summary>
	/// Same count as CalcRCarSkillPowerUpNum, keyed by the MenuRefittingMod enum.
	/// </summary>
	public uint CalcRCarSkillPowerUpNumMod(uint dwCarID, MenuRefittingMod.SPERCARSKILLREADTYPE enmRCARInfoType, uint dwLevel)
	{
		uint dwPowerUpNum = 0;
		if (m_RCarLevelData.ContainsKey(dwCarID))
		{
			if (m_RCarLevelData[dwCarID].Count > 0)
			{
				ResData.RCarLevelCfg curCfg;
				ResData.RCarLevelCfg lastcfg = m_RCarLevelData[dwCarID][0];
				
				uint dwMaxLevel = (m_RCarLevelData[dwCarID].Count - 1) < dwLevel ? (uint)m_RCarLevelData[dwCarID].Count-1 : dwLevel;
				for (uint i = 1; i <= dwMaxLevel; i++)
				{
					curCfg = m_RCarLevelData[dwCarID][i];
					lastcfg = m_RCarLevelData[dwCarID][i - 1];
					switch (enmRCARInfoType)
					{
					case MenuRefittingMod.SPERCARSKILLREADTYPE.SPEED:
						if (curCfg.fSpeedShow > lastcfg.fSpeedShow)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.ACCEL:
						if (curCfg.fAcclerateShow > lastcfg.fAcclerateShow)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.GAS:
						if (curCfg.fGasShow > lastcfg.fGasShow)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.WEIGHT:
						if (curCfg.fWeightShow > lastcfg.fWeightShow)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.CHANGEROADSPEED:
						if (curCfg.fChangeRoadSpeedShow > lastcfg.fChangeRoadSpeedShow)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:
						if (curCfg.dwExtraGoldRatio > lastcfg.dwExtraGoldRatio)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
						if (curCfg.dwMilegeExtraScore > lastcfg.dwMilegeExtraScore)
						{
							dwPowerUpNum++;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.SPECIALSKILL:
						if (curCfg.dwSkillPara1 > lastcfg.dwSkillPara1 && lastcfg.dwSkillPara1 != 0)
						{
							dwPowerUpNum++;
						}
						break;
					}
				}
			}
		}
		return dwPowerUpNum;
	}

    /// <summary>
    /// For Speed, Accel and Gas the answer is always 0. For the other stats it is the level before
    /// the first rising step; Weight 5, 5, 7 gives 1.
    /// </summary>
    public uint GetRCarSkillUnLockLevel(uint dwCarID, MenuRefitting.SPERCARSKILLREADTYPE enmRCARInfoType)
    {
        uint dwLevel = 0;
        if (m_RCarLevelData.ContainsKey(dwCarID))
        {
            if (m_RCarLevelData[dwCarID].Count > 0)
            {
                int count = m_RCarLevelData[dwCarID].Count-1;
                ResData.RCarLevelCfg curCfg;
                ResData.RCarLevelCfg lastcfg = m_RCarLevelData[dwCarID][0];
                for (uint idx = 1; idx <= count; idx++)
                {
                    curCfg = m_RCarLevelData[dwCarID][idx];
                    lastcfg = m_RCarLevelData[dwCarID][idx-1];
                    switch (enmRCARInfoType)
                    {
                        case MenuRefitting.SPERCARSKILLREADTYPE.SPEED:
                            dwLevel = 0;
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.ACCEL:
                            dwLevel = 0;
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.GAS:
                            dwLevel = 0;
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.WEIGHT:
                            // 0 doubles as not found, so a rise at step 1, which yields 0, leaves
                            // the search open and a later rise can still replace it.
                            if (curCfg.fWeightShow > lastcfg.fWeightShow && dwLevel == 0)
                            {
                                dwLevel = idx - 1;
                            }
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.CHANGEROADSPEED:
                            if (curCfg.fChangeRoadSpeedShow > lastcfg.fChangeRoadSpeedShow && dwLevel == 0)
                            {
                                dwLevel = idx - 1;
                            }
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:
                            if (curCfg.dwExtraGoldRatio > lastcfg.dwExtraGoldRatio && dwLevel == 0)
                            {
                                dwLevel = idx - 1;
                            }
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
                            if (curCfg.dwMilegeExtraScore > lastcfg.dwMilegeExtraScore && dwLevel == 0)
                            {
                                dwLevel = idx - 1;
                            }
                            break;
                        case MenuRefitting.SPERCARSKILLREADTYPE.SPECIALSKILL:
							// The special skill reports the level where the parameter rises, idx
							// itself, not the level before it.
							if (curCfg.dwSkillPara1 > lastcfg.dwSkillPara1 && dwLevel == 0)
							{
								dwLevel = idx;
							}
							break;
                    }
                }
            }
        }
        return dwLevel;
    }
	
	/// <summary>
	/// Same search as GetRCarSkillUnLockLevel, keyed by the MenuRefittingMod enum.
	/// </summary>
	public uint GetRCarSkillUnLockLevelMod(uint dwCarID, MenuRefittingMod.SPERCARSKILLREADTYPE enmRCARInfoType)
	{
		uint dwLevel = 0;
		if (m_RCarLevelData.ContainsKey(dwCarID))
		{
			if (m_RCarLevelData[dwCarID].Count > 0)
			{
				int count = m_RCarLevelData[dwCarID].Count-1;
				ResData.RCarLevelCfg curCfg;
				ResData.RCarLevelCfg lastcfg = m_RCarLevelData[dwCarID][0];
				for (uint idx = 1; idx <= count; idx++)
				{
					curCfg = m_RCarLevelData[dwCarID][idx];
					lastcfg = m_RCarLevelData[dwCarID][idx-1];
					switch (enmRCARInfoType)
					{
					case MenuRefittingMod.SPERCARSKILLREADTYPE.SPEED:
						dwLevel = 0;
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.ACCEL:
						dwLevel = 0;
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.GAS:
						dwLevel = 0;
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.WEIGHT:
						if (curCfg.fWeightShow > lastcfg.fWeightShow && dwLevel == 0)
						{
							dwLevel = idx - 1;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.CHANGEROADSPEED:
						if (curCfg.fChangeRoadSpeedShow > lastcfg.fChangeRoadSpeedShow && dwLevel == 0)
						{
							dwLevel = idx - 1;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:
						if (curCfg.dwExtraGoldRatio > lastcfg.dwExtraGoldRatio && dwLevel == 0)
						{
							dwLevel = idx - 1;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
						if (curCfg.dwMilegeExtraScore > lastcfg.dwMilegeExtraScore && dwLevel == 0)
						{
							dwLevel = idx - 1;
						}
						break;
					case MenuRefittingMod.SPERCARSKILLREADTYPE.SPECIALSKILL:
						if (curCfg.dwSkillPara1 > lastcfg.dwSkillPara1 && dwLevel == 0)
						{
							dwLevel = idx;
						}
						break;
					}
				}
			}
		}
		return dwLevel;
	}

    /// <summary>
    /// The skill id on the car's level 0 row; a known car without a level 0 row makes the indexer
    /// throw.
    /// </summary>
    public uint GetRCarSpecialSkillId(uint dwCarID)
    {
        uint id = 0;
        if (m_RCarLevelData.ContainsKey(dwCarID))
        {
            id = m_RCarLevelData[dwCarID][0].bSkillID;
        }
        return id;
    }

    /// <summary>
    /// Adds up the chosen column over every row for this racer, so levels giving 5, 10 and 15
    /// return 30; an unknown skill type adds 0.
    /// </summary>
    public int CalcRacerLevelMaxVal(uint dwRacerID, int iSkillType)
    {
        int val = 0;
        for (int i = 0; i < m_RacerLevelData.Count; ++i)
        {
            ResData.RacerLevel racerlv = m_RacerLevelData[i];
            if (dwRacerID == racerlv.dwRacerID)
            {
                int tbsVal = 0;
                switch (iSkillType)
                {
                    case (int)RacerSkillType.RST_ADD_ENERGYBOMB_SCORE:
                        tbsVal = racerlv.iAddEnergyBombBonusScoreRatio;
                        break;
                    case (int)RacerSkillType.RST_ADD_EXP:
                        tbsVal = racerlv.iAddExpBonusRatio;
                        break;
                    case (int)RacerSkillType.RST_ADD_ITEM_EFFECT_TIME:
                        tbsVal = racerlv.iAddInvisibleExtraTime;
                        break;
                    case (int)RacerSkillType.RST_ADD_MAGNET_EFFECT_TIME:
                        tbsVal = racerlv.iAddMagnetExtraTime;
                        break;
                    case (int)RacerSkillType.RST_ADD_SCORE:
                        tbsVal = racerlv.iAddScoreBonusRatio;
                        break;
                    case (int)RacerSkillType.RST_ADD_SHOOT_SCORE:
                        tbsVal = racerlv.iAddShootBonusScoreRatio;
                        break;
                    case (int)RacerSkillType.RST_ADD_SPEEDUP_TIME:
                        tbsVal = racerlv.iAddSuperJetExtraTime;
                        break;
                    default:
                        break;
                }
                val += tbsVal;
            }
        }
        return val;
    }

    public ResData.RacerLevel GetRacerLevelInfo(uint dwRacerID, byte bLevel)
    {
        for (int i = 0; i < m_RacerLevelData.Count; ++i)
        {
            ResData.RacerLevel racerlv = m_RacerLevelData[i];
            if (dwRacerID == racerlv.dwRacerID && bLevel == racerlv.bLevel)
            {
                return racerlv;
            }
        }
        return null;
    }

    /// <summary>
    /// Highest bLevel among the racer's rows, or -1 when the racer has none.
    /// </summary>
    public int GetRacerMaxLevel(uint dwRacerID)
    { 
        int ret = -1;
        for (int i = 0; i < m_RacerLevelData.Count; ++i)
        {
            ResData.RacerLevel racerlv = m_RacerLevelData[i];
            if (dwRacerID == racerlv.dwRacerID && racerlv.bLevel > ret)
            {
                ret = racerlv.bLevel;
            }
        }
        return ret;
    }

	public ResData.ItemParam GetItemParam(uint itemID)
	{
		if (m_ItemData.ContainsKey(itemID))
		{
			return m_ItemData[itemID];
		}
		return null;		
	}
	public ResData.Thing GetThing(uint ID)
	{
		if (m_ThingData.ContainsKey(ID))
		{
			return m_ThingData[ID];
		}
		return null;		
	}
	
	public ResData.Tip GetTip(uint ID)
	{
		if (mTips.ContainsKey(ID))
		{
			return mTips[ID];
		}
		return null;
	}
	
	public ResData.AchievementCfg GetAchievement(uint ID)
	{
		if (mAchievementCfg.ContainsKey(ID))
		{
			return mAchievementCfg[ID];
		}
		return null;		
	}	
	
	/// <summary>
	/// True when the tip exists and its chSuccess is positive.
	/// </summary>
	public bool IsSuccessfulTip(uint ID)
	{
		if (mTips.ContainsKey(ID))
		{
			return mTips[ID].chSuccess > 0;
		}
		return false;
	}
	
	/// <summary>
	/// Looks up "TipsFormat_" plus the id in the localization table, or returns an empty string
	/// when that key is not valid.
	/// </summary>
	public string GetTipFormat(uint ID)
	{
		string key = "TipsFormat_" + ID;
		if (Localization.instance.IsKeyValid(key))
		{
			return Localization.instance.Get(key);
		}	
		return string.Empty;	
	}
	
    /// <summary>
    /// Searches for Exp + 1 and returns the index found, or the insertion point when it is absent,
    /// which equals the number of thresholds at or below Exp. With thresholds 0, 100 and 300, Exp
    /// 99 finds 100 at index 1 and gives 1; Exp 150 inserts at 2 and gives 2.
    /// </summary>
    public int CalcLevel(long Exp)
    {
        int b = Array.BinarySearch(mExpData, Exp + 1);
        if (b < 0)
        {
            b = ~b;
        }
        return b;
    }
    
	/// <summary>
	/// Minimum experience for a level; level 1 reads index 0. Levels outside 1..count return -1.
	/// </summary>
	public long GetExp(int Level)
    {
        if (Level > 0 && Level <= mExpData.Length)
        {
            return mExpData[Level - 1];
        }
        return -1;
    }
    
	public string GetShareDataTitle(uint ID)
    {
        if (m_ShareData.ContainsKey(ID))
        {
            return StringUtility.UTF8BytesToString(ref m_ShareData[ID].szTitle);
        }
        return string.Empty;
    }
	
	public string GetShareDataContent(uint ID)
    {
        if (m_ShareData.ContainsKey(ID))
        {
            return StringUtility.UTF8BytesToString(ref m_ShareData[ID].szContent);
        }
        return string.Empty;
    }
    
    public SSRes.ShareDataConfig GetShareDataConfig(uint ID)
    {
        SSRes.ShareDataConfig data = null;
        if (m_ShareData.TryGetValue(ID, out data))
        {
            return data;
        }
        return null;
    }
    
	/// <summary>
	/// Matches the text against every member name from 0 up to count; none when nothing matches.
	/// </summary>
	private NetTaskType GetNetTaskType(string str)
	{
		for (int i = 0; i < (int)NetTaskType.count; ++i)
		{
			if (str == ((NetTaskType)i).ToString())
				return (NetTaskType)i;
		}		
		return NetTaskType.none;
	}
	
	/// <summary>
	/// A new type gets an entry with the given version, while an existing entry changes only its
	/// url and keeps its recorded version.
	/// </summary>
	private void UpdateConfigUrlAndVersion(NetTaskType type, string url, uint version)
	{
		string typename = type.ToString ();
		if (!mDownloadConfigs.ContainsKey(typename))
		{
			mDownloadConfigs[typename] = new DownloadCfg(url, type , version);
		}else
		{
			mDownloadConfigs[typename].url = url;
		}
		
	}
	/// <summary>
	/// Each non-comment line of LocalConfig/UpdateList is split on tabs into a type name and a url;
	/// an unknown name becomes type none, and a later line for the same name replaces the earlier
	/// one.
	/// </summary>
	public void InitConfigFileList()
	{
		// 加载需要更新列表
		TextAsset updateListFile = Resources.Load("LocalConfig/UpdateList") as TextAsset;
		string[] lines = updateListFile.text.Split('\n');
		
		Resources.UnloadAsset(updateListFile);
		int nTmp = lines.Length;
		for (int i = 0; i < nTmp; i ++)
		{		
			if(lines[i].StartsWith("//"))continue;
			string[] strTmp = lines[i].Split('\t');
			int iTmp = strTmp.Length;
			
			// A blank line or one with a single field fails this test and is logged and skipped.
			if((!string.IsNullOrEmpty(strTmp[0])) && iTmp >= 2)
			{
				NetTaskType _type = GetNetTaskType(strTmp[0]);
				mDownloadConfigs[strTmp[0]] = new DownloadCfg(strTmp[1], _type);
			}else
			{
				ssLogger.LogError ("UpdateList的配置有错误" + lines[i]);
			}
		}		
	}
	
	/* 
	 * 根据新的服务器传过来的list,来判断配置是否需要从CDN下载
	 * 开始配置表读取顺序:  resource文件夹  对应语言LocalConfig  默认LocalConfig
	 * 【不能使用异步读取】
	 */
	public static void CheckUpdateFile(byte fileNum, Protocol.CDNFileInfo[] cdnFileInfos)
	{
		for(int i = 0; i < fileNum; ++i)
		{
			Protocol.CDNFileInfo info = cdnFileInfos[i];
			NetTaskType type = NetTaskType.none;
			switch(info.bType)
			{
			case 0:
				type = NetTaskType.commodity;
				break;
			case 1:
				type = NetTaskType.vehicleParam;
				break;
			case 2:
				type = NetTaskType.androidadaptcfg;
				break;
			case 3:
				type = NetTaskType.languageCfg;
				break;
			case 4:
				type = NetTaskType.racerLevel;
				break;
			case 5:
				type = NetTaskType.redpointcfg;
				break;
			case 6:
				type = NetTaskType.RCarLevel;
				break;
			case 7:
				type = NetTaskType.FlightModeWeaponLevel;
				break;
			case 8:
				type = NetTaskType.FlightModeWeaponList;
				break;
			case 9:
				type = NetTaskType.FlightModeWeaponNpc;
				break;
			case 10:
				type = NetTaskType.FlightModeEvent;
				break;
			case 11:
				type = NetTaskType.FlightModeBoss;
				break;
			case 12:
				type = NetTaskType.FlightModeMecha;
				break;
			case 13:
				type = NetTaskType.FlightModePickItem;
				break;
			case 14:
				type = NetTaskType.StationFormation;
				break;
			case 15:
				type = NetTaskType.StationBaseFormation;
				break;
			case 16:
				type = NetTaskType.Talks;
				break;
			case 17:
				type = NetTaskType.JewelLvel;
				break;
			case 18:
				type = NetTaskType.JewelDropMaterial;
				break;
			case 19:
				type = NetTaskType.JewelParam;
				break;
			case 20:
				type = NetTaskType.JewelQualityparam;
				break;
			case 21:
				type = NetTaskType.JewelCombatValueCfg;
				break;
			case 22:
				type = NetTaskType.ADBoardsCfg;
				break;
			case 23:
				type = NetTaskType.JewelVehicleJewel;
				break;
			case 24:
				type = NetTaskType.JewelAdditonAttri;
				break;
			case 25:
				type = NetTaskType.JewelVehicleJewelLvLimit;
				break;
			case 28:
				type = NetTaskType.PVPSkillParam;
				break;
			case 29:
				type = NetTaskType.PVPSkillLevel;
				break;
			case 30:
			{
				type = NetTaskType.BigFile;
				//只需要判断大包
				CheckFileAndUpdate(type, info.dwVersion, StringUtility.UTF8BytesToString(ref info.szURL));
			}
				break;
			}
		}
	}
	
	/// <summary>
	/// Reads the count and the file list from the login response.
	/// </summary>
	public static void CheckUpdateFile(Protocol.CSResLoginPara loginRes)
	{
		CheckUpdateFile(loginRes.bNeedUpdateCDNFileNum, loginRes.astCDNFileInfo);
	}

	// type 作为下载配置表的标识
	public static void CheckFileAndUpdate(NetTaskType type, uint dwCurVersion, string url)
	{
		ssPlayerProfile profile = ssPlayerProfile.Instance;
		if (profile != null)
		{
			profile.UpdateConfigUrlAndVersion(type, url, dwCurVersion);
			DownloadCfg cfg = profile.mDownloadConfigs[type.ToString()];
			profile.RequestDownConfig(cfg.url, cfg.type, dwCurVersion);		
		}
	}

	//配置文件需要升级的话会写入新的version
	public static void setFileVersion(NetTaskType type, uint dwCurVersion)
	{
		SetFileVersion(type.ToString(), (int)dwCurVersion);
		Debug.Log("SetBigFileVersion:"  +(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.commodity.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.vehicleParam.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.androidadaptcfg.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.racerLevel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.redpointcfg.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.RCarLevel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.TCarSkill.ToString(), (int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeWeaponLevel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeWeaponList.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeWeaponNpc.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeEvent.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeBoss.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModeMecha.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FlightModePickItem.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.StationFormation.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.StationBaseFormation.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.Talks.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelCombatValueCfg.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.ADBoardsCfg.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelLvel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelDropMaterial.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelParam.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelQualityparam.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelVehicleJewel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelAdditonAttri.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.JewelVehicleJewelLvLimit.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.PVPSkillParam.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.PVPSkillLevel.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.ThemeTrackConfig.ToString(),(int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FireSeedLevel.ToString(), (int)dwCurVersion);
		SetFileVersion(ssPlayerProfile.NetTaskType.FireSeedUnLock.ToString(), (int)dwCurVersion);
		PlayerPrefs.SetInt(Localization.instance.currentLanguage, (int)dwCurVersion);
	}

	//取得某资源的配置信息版本号
	public static uint GetFileVersion(NetTaskType type)
	{
		return (uint)GetFileVersion(type.ToString());
	}
	
	//设置资源的版本号
	public static void SetFileVersion(string _fileName, int _version)
	{
		PlayerPrefs.SetInt(_fileName , _version);
	}
	
	//取得资源版本号
	public static int GetFileVersion(string _fileName)
	{
		return PlayerPrefs.GetInt(_fileName, 0);
	}
	
	//判断文件是否需要更新
	public bool isFileNeedUpdate(NetTaskType type, uint dwCurVersion)
	{
		string key = type.ToString();
		if(mDownloadConfigs.ContainsKey(key) && mDownloadConfigs[key].curVersion != dwCurVersion)
		{
			return true;
		}				
		return false;
	}
	
	/// <summary>
	/// Picks the id field by the full runtime type name; any other row type gets 0, which makes all
	/// such rows share one key.
	/// </summary>
	private uint GetRealID(SSRes.tsf4g_csharp_interface item)
	{
		uint id = 0;
		switch(item.GetType().ToString())
		{
		 case "SSRes.Thing":
			  id = (uint)(item as SSRes.Thing).iID;
			  break;
		 case "SSRes.Commodity":
			  id = (uint)(item as SSRes.Commodity).iID;
			  break;
		 case "SSRes.VehicleParam":
			  id = (uint)(item as SSRes.VehicleParam).iVehicleID;
			  break;
		 case "SSRes.ItemParam":
			  id = (uint)(item as SSRes.ItemParam).iItemID;
			  break;
		 case "SSRes.Tip":
			  id = (uint)(item as SSRes.Tip).iID;
			  break;
		 case "SSRes.AchievementCfg":
			  id = (uint)(item as SSRes.AchievementCfg).wID;
			  break;
		 case "SSRes.ShareDataConfig":
			  id = (uint)(item as SSRes.ShareDataConfig).iID;
		 	  break;
		 case "SSRes.SocialPlatform":
			  id = (uint)(item as SSRes.SocialPlatform).dwID;
			  break;
		 default:
			  id = 0;
			  break;
		}
		return id;
	}
	//填充数据到字典
	private void FillData<T>(ref Dictionary<uint, T> list, ref byte[] data) where T : SSRes.tsf4g_csharp_interface, new()
	{
		list.Clear();
		T[] datas = ResourceManager.GetTDRData<T>(data);
		foreach(T m in datas)
		{
			list[this.GetRealID(m)] = m;
		}		
	}
	
	/// <summary>
	/// Keys rows by lowercased szModel; a later duplicate replaces the earlier one.
	/// </summary>
	private void FillAndroidAdaptCfg(byte[] data)
	{
		AndroidAdaptCfg[] cfgDatas = ResourceManager.GetTDRData<AndroidAdaptCfg>(data);
		mAndroidAdaptCfg.Clear();
		foreach (AndroidAdaptCfg cfg in cfgDatas)
		{
			mAndroidAdaptCfg[StringUtility.UTF8BytesToString(ref cfg.szModel).ToLower()] = cfg;
		}
	}
	
	/// <summary>
	/// Routes one table's bytes to its filler. accelCurves and expData do nothing, and types with
	/// no case, such as BigFile and languageCfg, are ignored, yet LoadDataLocal still reports them
	/// loaded when the file existed.
	/// </summary>
	private void FillData(ref byte[] data, NetTaskType type)
	{
		switch(type)
		{
		case NetTaskType.accelCurves:
			break;
		case NetTaskType.achievementCfg:
			this.FillData<AchievementCfg>(ref mAchievementCfg, ref data);
			break;
		case NetTaskType.commodity:
			this.FillData<Commodity>(ref _CommodityData, ref data);
			break;
		case NetTaskType.expData:
			break;
		case NetTaskType.itemParam:
			this.FillData<ItemParam>(ref m_ItemData, ref data);
			break;
		case NetTaskType.racerLevel:
			FillRacerLevelData(ref _RacerLevelData, data);
			break;
		case NetTaskType.shareData:
			this.FillData<ShareDataConfig>(ref m_ShareData, ref data);
			break;
		case NetTaskType.thing:
			this.FillData<Thing>(ref m_ThingData, ref  data);
			break;
		case NetTaskType.tips:
			this.FillData<Tip>(ref mTips, ref data);
			break;
		case NetTaskType.vehicleParam:
			// The backing field must already be allocated, since the generic filler clears it; the
			// lazy getters allocate before calling LoadDataLocal.
			this.FillData<VehicleParam>(ref _VehicleData, ref data);
			break;
		case NetTaskType.androidadaptcfg:
			FillAndroidAdaptCfg(data);
			break;
		case NetTaskType.redpointcfg:
			FillRedPointCfg(data);
			break;
		case NetTaskType.RCarLevel:
			FillRCarLevelData(data);
			break;
		case NetTaskType.TCarLevel:
			FillTCarLevelData(data);
			break;
		case NetTaskType.TCarSkill:
			FillTCarSkillData(data);
			break;
		case NetTaskType.TCarTrans:
			FillTCarTransData(data);
			break;
		case NetTaskType.FlightModeWeaponLevel:
			FillFlightModeWeaponLevel(data);
			break;
		case NetTaskType.FlightModeWeaponList:
			FillFlightModeWeaponList(data);
			break;
		case NetTaskType.FlightModeWeaponNpc:
			FillFlightModeWeaponNpc(data);
			break;
		case NetTaskType.FlightModeEvent:
			FillFlightModeEvent(data);
			break;
		case NetTaskType.FlightModeBoss:
			FillFlightBossCfg(data);
			break;
		case NetTaskType.FlightModeMecha:
			FillFlightModeMechaCfg(data);
			break;
		case NetTaskType.FlightModePickItem:
			FillFlightModePickItemCfg(data);
			break;
		case NetTaskType.StationFormation:
			FillStationFormation(data);
			break;
		case NetTaskType.StationBaseFormation:
			FillStationBaseFormation(data);
			break;
		case NetTaskType.Talks:
			FillTalks(data);
			break;
		case NetTaskType.JewelCombatValueCfg:
			FillJewelCombatValueCfg(data);
			break;
		case NetTaskType.ADBoardsCfg:
			FillADBoardCfg(data);
			break;
		// Gem, PVP skill, chat and drift-mode tables are handed to their own managers, which hold
		// the data outside this class.
		case NetTaskType.JewelLvel:
			GemsDataManager.Instance.FillGemsLevelData(data);
			break;
		case NetTaskType.JewelDropMaterial:
			GemsDataManager.Instance.FillGemsResourceDropData(data);
			break;
		case NetTaskType.JewelParam:
			GemsDataManager.Instance.FillGemsParamData(data);
			break;
		case NetTaskType.JewelQualityparam:
			GemsDataManager.Instance.FillGemsQualityParamData(data);
			break;
		case NetTaskType.JewelVehicleJewel:
			GemsDataManager.Instance.FillGemsVehicleParamData(data);
			break;
		case NetTaskType.JewelAdditonAttri:
			GemsDataManager.Instance.FillGemsExtraAttriData(data);
			break;
		case NetTaskType.JewelVehicleJewelLvLimit:
			GemsDataManager.Instance.FillGemsVehicleLevelLimitData(data);
			break;
		case NetTaskType.PVPSkillParam:
			irPVPSkillData.FillPVPSkillData(data);
			break;
		case NetTaskType.PVPSkillLevel:
			irPVPSkillLevelData.FillPVPSkillLevelData(data);
			break;
		case NetTaskType.FireSeedLevel:
			FillFireSeedLevel(data);
			break;
		case NetTaskType.FireSeedShape:
			FillFireSeedShape(data);
			break;
		case NetTaskType.FireSeedUnLock:
			FillFireSeedUnLock(data);
			break;
		case NetTaskType.FireSeedPlace:
			FillFireSeedPlace(data);
			break;
		case NetTaskType.DriftCarBase:
			dwDriftCarCfg.FillDriftCarData(data);
			break;
		case NetTaskType.DriftCarLevel:
			dwDriftCarLevelCfg.FillDriftCarLevelData(data);
			break;
		case NetTaskType.DriftCarPartsLevel:
			dwDriftCarPartsLevelCfg.FillDriftCarPartsLevelData(data);
			break;
		case NetTaskType.DriftCarPartsQuality:
			dwDriftCarPartsQualityCfg.FillDriftCarPartsQualityData(data);
			break;
		case NetTaskType.DriftCarPartsQualityMaterial:
			dwDriftCarPartsQualityMaterialCfg.FillDriftCarPartsQualityMaterialData(data);
			break;
		case NetTaskType.DriftCarQuality:
			dwDriftCarQualityCfg.FillDriftCarQualityData(data);
			break;
		case NetTaskType.DriftCarSkillValue:
			dwDriftCarSkillValueCfg.FillDriftCarSkillValueData(data);
			break;
		case NetTaskType.DriftConsumablesExchange:
			dwDriftConsumablesExchangeCfg.FillDriftConsumablesExchangeData(data);
			break;
		case NetTaskType.DriftExp:
			dwCarTeamGradeData.FillDriftExpData(data);
			break;
		case NetTaskType.DriftNpcGroupConfig:
			dwDriftNpcGroupCfg.FillNpcGroupConfigData(data);
			break;
		case NetTaskType.DriftNpcMapConfig:
			dwNpcMapCfg.FillNpcMapConfigData(data);
			break;
		case NetTaskType.DriftNpcDiffcultCfg:
			dwDriftNpcDiffcultCfg.FillDriftNpcDiffcultCfgData(data);
			break;
		case NetTaskType.DriftCarMaterialDesc:
			dwDriftCarMaterialDescCfg.FillDriftCarMaterialDescData(data);
			break;
		case NetTaskType.SocialPlatform:
			this.FillData<SocialPlatform>(ref socialPlatform, ref data);
			break;
		case NetTaskType.ChatChannelConf:
			ssChatData.FillChannelConfig(data);
			break;
		case NetTaskType.ChatCommonConf:
			ssChatData.FillCommonConfig(data);
			break;
		}
	}
	
	/// <summary>
	/// After a bundle unpacks, the language data is reloaded, the version recorded, the garage
	/// notified and the racer order rebuilt. Whatever happens, the handle is released, the
	/// in-progress flag cleared and the loading window closed.
	/// </summary>
	private void OnDownloadSucess(WWWRequestHandle handler)
	{
		byte[] data = handler.RetainAsBytes();
		// A body of one byte or less leaves the task queued, so Update requests it again once the
		// in-progress flag is cleared below.
		if(data.Length > 1 && netTasks.ContainsKey(handler.url))
		{
			NetTask task = netTasks[handler.url];
			//如果下载成功,写入反序列化结构体,写入文件	
			if(task.type == NetTaskType.BigFile)
			{
				NGUIDebug.Log("OnDownloadSucess_task.version: " + task.version.ToString());
				ssLogger.Log ("OnDownloadSucess_task.version: " + task.version.ToString());
				// WriteCacheFile is passed as the writer for the unpacked entries.
				if(ssBigFile.UnPack(data, WriteCacheFile, true, true))
				{
					// Forces a collection to free the downloaded bundle bytes before the cached
					// files are read back.
					System.GC.Collect();//强制回收内存
					ReadCachesFileOneByOne((int)task.version);

					// The BigFile entry exists here because CheckFileAndUpdate created or
					// refreshed it before queueing the task.
					mDownloadConfigs[task.type.ToString()].curVersion = task.version;
					setFileVersion(task.type, task.version);
					if(ViewGarage.Instance != null)
					{
						ViewGarage.Instance.SendMessage("ConfigUpdate", task.type, SendMessageOptions.DontRequireReceiver);
					}
					
					InitRacerParam();
				}else
				{
					// Storing 0 marks the bundle as not present after a failed unpack.
					setFileVersion(NetTaskType.BigFile, 0);
				}
			}
			netTasks.Remove(handler.url);
		}		
		handler.Release();
		bNetTaskInProgress = false;
		MenuLoading.ReleaseObject();
	}
	
	/// <summary>
	/// Writes one unpacked entry under Config/&lt;language&gt;, refusing names that fail
	/// IsRelativeEntryName.
	/// </summary>
	private bool WriteCacheFile(string _fileName, byte[] _fileContent, uint _fileContentLength)
	{
		if (!IsRelativeEntryName(_fileName))
		{
			ssLogger.LogWarning("Invalid config entry name: " + _fileName);
			return false;
		}
		return  Utility.WriteFile("Config/" + Localization.instance.currentLanguage, _fileName, _fileContent, true, _fileContentLength);
	}

	/// <summary>
	/// Rejects empty names, rooted paths, any colon and any ".." segment split on either slash, so
	/// "a/b.bytes" passes while "../x.bytes" and "C:x" do not.
	/// </summary>
	private static bool IsRelativeEntryName(string name)
	{
		if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name) || name.IndexOf(':') >= 0)
			return false;
		foreach (string part in name.Split('/', '\\'))
		{
			if (part == "..")
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Hands the new version to Localization for the current language.
	/// </summary>
	private void ReadCachesFileOneByOne (int version)
	{
		Localization.SaveAndLoadLanguage(Localization.instance.currentLanguage , version);
	}
	
	/// <summary>
	/// Leaves the task queued; clearing the flag lets Update issue it again on its next call.
	/// </summary>
	private void RetryDownloading()
	{
		bDisableProcessNetTask = false;
		FailedNetTask = null;
	}
	
	/// <summary>
	/// Removes the failed URL from the queue and re-enables processing.
	/// </summary>
	private void CancelFailedNetTask()
	{
		bDisableProcessNetTask = false;
		netTasks.Remove(FailedNetTask);
		FailedNetTask = null;
	}
	/// <summary>
	/// When a popup is already showing, the retry happens at once instead of stacking a second
	/// popup.
	/// </summary>
	private void OnDownloadFailed(WWWRequestHandle handler)
	{
		bDisableProcessNetTask = true;
		bNetTaskInProgress = false;
		FailedNetTask = handler.url;

		MenuLoading.ReleaseObject();

		if (!MenuPopUp.IsShow)
		{	
			NetTask task = netTasks[handler.url];
			MenuPopUp.OverrideBtnKey(MenuPopUp.Key.Retry.ToString(), null);
			MenuPopUp.Create(MenuPopUp.eStyle.Done, RetryDownloading, null, Localization.instance.Get("DownloadingCfgErr"),
				Localization.instance.Get(task.type.ToString()), handler.error);
			MenuPopUp.OverrideBtnKey(null, null);
		}else
		{
			RetryDownloading();
		}
		handler.Release();
	}
	
	//游戏配置文件检查
	public void LoadConfig()
	{
		//检测有无大包，有的话解析，没有的话拉取
		//不管有没有大包，需要检测文件是否齐全，否则重新下载
		bool ret = false;
		if(!LoadBifFileInfo())
		{
			ret = true;
		}
		
	     foreach (DownloadCfg cfg in mDownloadConfigs.Values)
        {
			if(cfg.type == NetTaskType.languageCfg || cfg.type == NetTaskType.BigFile)continue;
			
			ret |= !IsLocalDataThere(cfg);
		}
		if(ret)
		{
			//这个版本号，表示配置文件是hardcode的
			setFileVersion(NetTaskType.BigFile, 0);
		}
	}
	
	/// <summary>
	/// True when BigFileVesionInfo.bytes was read from the cache; only then is the version list
	/// replaced.
	/// </summary>
	private bool LoadBifFileInfo()
	{
		string bigFileVesionInfoName = "BigFileVesionInfo.bytes";
		byte[] bigFileData = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, bigFileVesionInfoName);
		if(bigFileData != null)
		{
			m_bigFileVesionInfo.Clear();
			BigFileVesionInfo[] tData = ResourceManager.GetTDRData<BigFileVesionInfo>(bigFileData);
			foreach (BigFileVesionInfo t in tData)
			{
				m_bigFileVesionInfo.Add(t);
			}	
			return true;
		}
		return false;
	}
	
	//主要是在设置里面
	private bool LoadDataLocal(DownloadCfg cfg)
	{
		return LoadDataLocal(cfg.type);
	}
	
	//替换字段名原本的开头字段
	public bool LoadDataLocal(NetTaskType _type)
	{
		string _fileName = _type.ToString() + ".bytes";
		string bigFileName = GetBytesNameByBigFileVesion(_fileName);
		byte[] data = null;
		
		data = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, bigFileName);
		//读取数据
		if (data != null)
		{
			FillData(ref data, _type);
		}
		return data != null;
	}
	
	/// <summary>
	/// Same name mapping as LoadDataLocal, but checks only that the file exists.
	/// </summary>
	private bool IsLocalDataThere(DownloadCfg cfg)
	{
		if(cfg != null)
		{
			string _fileName = cfg.type.ToString() + ".bytes";
			string bigFileName = GetBytesNameByBigFileVesion(_fileName);
			return Utility.Exist("Config/" + Localization.instance.currentLanguage, bigFileName);
		}
		return false;
	}

	//判断字段名原本的开头字段
	private string GetBytesNameByBigFileVesion (string fileName)
	{
		for(int i = 0 ; i < m_bigFileVesionInfo.Count ; i++)
		{
			if(fileName == StringUtility.UTF8BytesToString(ref m_bigFileVesionInfo[i].szConfig))
			{	
				Version regionHead = GetVesionByString(StringUtility.UTF8BytesToString(ref m_bigFileVesionInfo[i].szRegionHead));
				Version regionEnd = GetVesionByString(StringUtility.UTF8BytesToString(ref m_bigFileVesionInfo[i].szRegionEnd));
				if(regionHead != null && regionEnd != null)
				{
					if(Ver != null && Version.CompareTo(Ver , regionHead) >= 0 && Version.CompareTo(Ver , regionEnd) < 0)
					{
						fileName = StringUtility.UTF8BytesToString(ref m_bigFileVesionInfo[i].szConfigName);
						break;
					}
				}
				else if(regionHead != null && regionEnd == null)
				{
					if(Ver != null && Version.CompareTo(Ver , regionHead) >= 0)
					{
						fileName = StringUtility.UTF8BytesToString(ref m_bigFileVesionInfo[i].szConfigName);
						break;
					}
				}
				else
				{
					ssLogger.LogError("BigFileVesionInfo.bytes is Error!");
					continue;
				}
			}
		}
		return fileName;
	}
	
	private Version GetVesionByString (string vesionString)
	{
		Version ver = new Version();
		if(vesionString == "0")
		{
			ver.Major = 0;
			ver.Minor = 0;
			ver.Point = 0;
			ver.Build = 0;
			return ver;
		}
		string[] stringArray = vesionString.Split('_');
		if( stringArray.Length >= 4)
		{
			Byte.TryParse(stringArray[0] , out ver.Major);
			Byte.TryParse(stringArray[1] , out ver.Minor);
			UInt16.TryParse(stringArray[2] , out ver.Point);
			UInt32.TryParse(stringArray[3] , out ver.Build);
			return ver;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Runs every frame. At most one request is issued, for the first URL in enumeration order, and
	/// only when nothing is in flight, processing is enabled and a UI camera exists.
	/// </summary>
	public void Update()
	{
		if (HasNetTask)
		{	
			if (!bNetTaskInProgress && !bDisableProcessNetTask && ssGame.UICamera != null)
			{
				foreach (string url in netTasks.Keys)
				{
					ResourceManager.Instance.RequestWWW(url, OnDownloadSucess, OnDownloadFailed, UnityEngine.ThreadPriority.Normal, -1);
					NetTask task = netTasks[url];
					bNetTaskInProgress = true;
                    MenuLoading.Create(ssUtil.EmptyName, Localization.instance.Get("DownloadingCfg"), Localization.instance.Get(task.type.ToString()));
					break;
				}
			}
			//防止网络请求异常，切换场景，LoadingWindow被释放。
			//重进来onDestroy的LoadingWindow.Instance就没了，无法在下载的时候提示用户loading画面
			else if(bNetTaskInProgress && ssGame.UICamera != null && !MenuLoading.HasInstance())
			{
                // Reached when a request is in flight but the loading window is gone; it recreates
                // the window for the first queued task without issuing another request.
                foreach (string url in netTasks.Keys)
                {
                    NetTask task = netTasks[url];
                    MenuLoading.Create(ssUtil.EmptyName, Localization.instance.Get("DownloadingCfg"), Localization.instance.Get(task.type.ToString()));
                    break;
                }
			}
		}
	}
	
	//请求下载配置文件
	protected void RequestDownConfig(string commodityurl, NetTaskType type, uint version)
	{
		netTasks[commodityurl] = new NetTask(type, version);		
	}

	/// <summary>
	/// Keeps the new value in memory even when packing fails. Packing uses a 1024-byte buffer, and
	/// the file is written only on success.
	/// </summary>
	public void SaveStationSweepInfo(Protocol.CSResGetSweepTicketCfgPara para)
	{
		m_StationSweepInfo = para;

		byte[] buffer = new byte[1024];
		tsf4g_tdr_csharp.TdrWriteBuf szBuff = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, 1024);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = m_StationSweepInfo.pack(ref szBuff, 0);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			//写StationSweepTicket.bytes文件
			if (!Utility.SaveFile("Config", "StationSweepTicket.bytes", szBuff.getBeginPtr()))
			{
				ssLogger.LogWarning("Write StationSweepTicket.bytes Failed!!!");
			}
		}
	}

	//从Config/StationSweepTicket.bytes 读取扫荡卷配置
	private void LoadStationSweepInfo()
	{
		m_StationSweepInfo = null;
		byte[] szBuff = Utility.ReadFile("Config", "StationSweepTicket.bytes");
		if (szBuff != null)
		{
			m_StationSweepInfo = new Protocol.CSResGetSweepTicketCfgPara();
			m_StationSweepInfo.construct();

			tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf();
			readBuf.disableEndian();
			readBuf.set(ref szBuff, szBuff.Length);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = m_StationSweepInfo.unpack(ref readBuf, 0);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				ssLogger.LogWarning("StationSweepTicket Failed!!!");
				m_StationSweepInfo = null;
			}
		}
	}

	/// <summary>
	/// Same pack-and-save steps as SaveStationSweepInfo, written to DFRacerSkill.bytes.
	/// </summary>
	public void SaveDFModeRacerSkillInfo(Protocol.CSResGetDFModeRacerSkillPara para)
	{
		m_DFModeRacerSkillInfo = para;
		
		byte[] buffer = new byte[1024];
		tsf4g_tdr_csharp.TdrWriteBuf szBuff = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, 1024);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = m_DFModeRacerSkillInfo.pack(ref szBuff , 0);
		if(ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			//写DFRacerSkill.bytes文件
			if(!Utility.SaveFile("Config", "DFRacerSkill.bytes",szBuff.getBeginPtr()))
			{
				ssLogger.LogWarning("Write DFRacerSkill.bytes Failed!!!");
			}
		}
	}
	
	//从Config/DFRacerSkill.bytes 读取手气卡
	private void LoadDFModeRacerSkillInfo()
	{
		m_DFModeRacerSkillInfo = null;
		byte[] szBuff = Utility.ReadFile("Config", "DFRacerSkill.bytes");
		if (szBuff != null)
		{
			m_DFModeRacerSkillInfo = new Protocol.CSResGetDFModeRacerSkillPara();
			m_DFModeRacerSkillInfo.construct();
			
			tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf();
			readBuf.disableEndian();
			readBuf.set(ref szBuff, szBuff.Length);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = m_DFModeRacerSkillInfo.unpack(ref readBuf , 0);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				ssLogger.LogWarning("DFRacerSkill Failed!!!");
				m_DFModeRacerSkillInfo = null;
			}
		}
	}
	
	/// <summary>
	/// Same pack-and-save steps as SaveStationSweepInfo, written to VehicleSkill.bytes.
	/// </summary>
	public void SaveVehicleSkillPara(Protocol.CSResGetVehicleDefSkillInfoPara para)
	{
		m_VehicleDefSkillInfoPara = para;
		
		byte[] buffer = new byte[1024];
		tsf4g_tdr_csharp.TdrWriteBuf szBuff = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, 1024);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = m_VehicleDefSkillInfoPara.pack(ref szBuff , 0);
		if(ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			//写VehicleSkill.bytes文件
			if(!Utility.SaveFile("Config", "VehicleSkill.bytes",szBuff.getBeginPtr()))
			{
				ssLogger.LogWarning("Write VehicleSkill.bytes Failed!!!");
			}
		}
	}
	
	//从Config/VehicleSkill.bytes 读取车辆技能
	public bool LoadVehicleSkillPara()
	{
		m_VehicleDefSkillInfoPara = null;
		byte[] szBuff = Utility.ReadFile("Config", "VehicleSkill.bytes");
		bool ret = false;
		if (szBuff != null)
		{
			m_VehicleDefSkillInfoPara = new Protocol.CSResGetVehicleDefSkillInfoPara();
			m_VehicleDefSkillInfoPara.construct();
			
			tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf();
			readBuf.disableEndian();
			readBuf.set(ref szBuff, szBuff.Length);
			tsf4g_tdr_csharp.TdrError.ErrorType errorCode = m_VehicleDefSkillInfoPara.unpack(ref readBuf , 0);
			if(errorCode != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				ssLogger.LogWarning("VehicleSkill Failed!!!");
				m_VehicleDefSkillInfoPara = null;
				ret =  false;
			}
			else
			{
				ret =  true;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Scans the first wNum entries of the saved skill array for the vehicle; null when there is no
	/// profile, no saved data or no match.
	/// </summary>
	public static Protocol.ActivityVehicleSkillInfo GetVehicleSkillInfo(uint vehicleID)
	{
		ssPlayerProfile profile = ssPlayerProfile.Instance;
		if(profile != null && profile.m_VehicleDefSkillInfoPara != null)
		{
			Protocol.VehicleSkillInfoArray array = profile.m_VehicleDefSkillInfoPara.stVehicleSkillInfoArray;
			for(int i = 0 ; i < array.wNum ; i++)
			{
				Protocol.ActivityVehicleSkillInfo temp = array.astVehicleSkillInfo[i];
				if(temp.dwVehicleID == vehicleID)
					return temp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Icon keys come from localization for ids 1 to 800, otherwise the default icon name.
	/// Parameters are scaled before formatting: 1500 times 0.001 gives "1.50", 25 divided by 10
	/// gives "2.5", and for id 114 a value of 10000 gives 10000 times 0.001 times 3.6, "36.0".
	/// </summary>
	public static void GetVehicleSkillDesc(Protocol.VehicleSkill skill, ref string skillDesc, ref string skillIconName)
	{
		skillIconName = "VehicleSkillDefault";
		Localization loca = Localization.instance;
		if(skill.wID > 0 && skill.wID < 801)
		{
			skillIconName = loca.Get("VehicleSkill" + skill.wID.ToString());
		}
		switch(skill.wID)
		{
		case 8:
		case 10:
			string skillStr8 = loca.Get("VehicleSkill_" + skill.wID.ToString());
			string paraStr1 = (skill.iPara1 * 0.001f).ToString("f2");
			string paraStr2 = (skill.iPara2 * 0.001f).ToString("f2");
			skillDesc = string.Format(skillStr8, paraStr1, paraStr2);
			break;
		case 4:
		case 7:
		case 9:
		case 26:
		case 27:
			string skillStr3 = loca.Get("VehicleSkill_" + skill.wID.ToString());
			string paraStr4 = (skill.iPara1 * 0.001f).ToString("f2");
			skillDesc = string.Format(skillStr3, paraStr4);
			break;
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
		case 106:
		case 107:
		case 111:
		case 112:
		case 113:
			string skillStr4_1 = loca.Get("VehicleSkill_" + skill.wID.ToString());
			string paraStr4_1 = (skill.iPara1 / 10.0f).ToString("f1");
			skillDesc = string.Format(skillStr4_1, paraStr4_1);
			break;
		case 108:
		case 109:
		case 110:
		case 115:
			string skillStr5 = loca.Get("VehicleSkill_" + skill.wID.ToString());
			string paraStr5 = (skill.iPara1 * 0.001f).ToString("f1");
			skillDesc = string.Format(skillStr5, paraStr5);
			break;
		case 114:
			string skillStr6 = loca.Get("VehicleSkill_" + skill.wID.ToString());
			string paraStr6 = (skill.iPara1 * 0.001f * 3.6f).ToString("f1");
			skillDesc = string.Format(skillStr6, paraStr6);
			break;
		default:
			skillDesc = string.Format(loca.Get("VehicleSkill_" + skill.wID.ToString()), ((float)skill.iPara1 / 10.0f).ToString("f1"));
			break;
		}
	}
	
	/// <summary>
	/// Boss row by id from the lazily loaded table, or null.
	/// </summary>
	public ResData.FlightModeBoss GetBossConfig(uint bossID)
	{
		if(m_FlightModeBossCfg.ContainsKey(bossID))
		{
			return m_FlightModeBossCfg[bossID];
		}
		return null;
	}
	
	/// <summary>
	/// Overwrites shared config rows with values from the server's start data, so the changes stay
	/// in memory until those tables are loaded again.
	/// </summary>
	public void ReplaceAllBossCfgInStartGame(Protocol.StartGameData StartGameDataParam)
	{
		if(StartGameDataParam != null && StartGameDataParam.bHasDFModeInfo > 0 && StartGameDataParam.stDFModeInfo != null)
		{
			//0.Replace BossCfg
			if(StartGameDataParam.stDFModeInfo.dwBossNum > 0)
			{
				foreach (Protocol.STBossInfo info in StartGameDataParam.stDFModeInfo.astBossInfo)
				{
					if(m_FlightModeBossCfg.ContainsKey(info.dwBossID))
						ReplaceBossCfgBySeverData(m_FlightModeBossCfg[info.dwBossID] , info);
				}
			}
			
			//1.Replace AttackItemCfg
			System.Collections.Generic.Dictionary<uint, ResData.FlightModeAttackItem>.Enumerator it = m_FlightModeAttackItemCfg.GetEnumerator();
			while(it.MoveNext())
			{
				if(it.Current.Value.dwAddHP > 0)
				{
					it.Current.Value.dwAddHP = StartGameDataParam.stDFModeInfo.dwHPRecoveryRatio;
					it.Current.Value.dwMaxNumber = StartGameDataParam.stDFModeInfo.bMaxHPRecoveryGenNum;
				}
				if(it.Current.Value.dwDamage > 0)
				{
					it.Current.Value.dwDamage = StartGameDataParam.stDFModeInfo.dwOneMissileDamage;
					it.Current.Value.dwMaxNumber = StartGameDataParam.stDFModeInfo.bMaxMissileGenNum;
				}
			}

			//2.Replace MechaCfg
			if(StartGameDataParam.stDFModeInfo.dwBossMechaNum > 0)
			{
				foreach (Protocol.BossMechaInfo info in StartGameDataParam.stDFModeInfo.astBossMechaInfo)
				{
					//召唤Mecha不在Boss里面!
					if(0 < info.dwMechaID && info.dwMechaID <= m_FlightModeMechaCfg.Count)
					{
						ResData.FlightModeMecha mecha = ssPlayerProfile.Instance.m_FlightModeMechaCfg[(int)info.dwMechaID - 1];
						ReplaceMechaCfgBySeverData(mecha , info);
					}
				}
			}
			
			//3.Replace PickItemCfg
			if(StartGameDataParam.stDFModeInfo.dwDropItemNum > 0)
			{
				foreach (Protocol.DropItemInfo info in StartGameDataParam.stDFModeInfo.astDropItemInfo)
				{
					if(m_FlightModePickItemCfg.ContainsKey(info.dwDropItemID))
					{
						ResData.FlightModePickItem dropItem = GetFlightModePickItemCfg(info.dwDropItemID);
						ReplaceDropItemInfoBySeverData(dropItem , info);
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the server's boss values into the shared row. The weapon list is resized to the
	/// server's count, and both minion row fields take the server's wMinionRowNum.
	/// </summary>
	private void ReplaceBossCfgBySeverData(ResData.FlightModeBoss ClientBossCfg , Protocol.STBossInfo SeverBossInfo)
	{
		if(ClientBossCfg != null && SeverBossInfo != null)
		{
			ClientBossCfg.dwHP = SeverBossInfo.dwHP;
			ClientBossCfg.Score[0] = (int)SeverBossInfo.dwScore;
			ClientBossCfg.Score[1] = (int)SeverBossInfo.dwScore2;
			ClientBossCfg.Score[2] = (int)SeverBossInfo.dwScore3;
			
			ClientBossCfg.Weapon = new int[SeverBossInfo.dwWeaponNum];
			for(uint i = 0; i < SeverBossInfo.dwWeaponNum; ++i)
			{
				ClientBossCfg.Weapon[i] = (int)SeverBossInfo.astWeaponParam[i].dwWeaponID;
			}
			
			ClientBossCfg.dwBounsID = SeverBossInfo.dwBonusID;
			ClientBossCfg.dwBounsNum = SeverBossInfo.dwBonusNum;
			ClientBossCfg.dwDropItemID = SeverBossInfo.dwDropItemID;
			ClientBossCfg.dwDropItemNumber = SeverBossInfo.dwItemNum;
			ClientBossCfg.dwDropItemProbability = SeverBossInfo.dwProbability;
			ClientBossCfg.AssessTime[0] = (uint)SeverBossInfo.AssessTime[0];
			ClientBossCfg.AssessTime[1] = (uint)SeverBossInfo.AssessTime[1];
			
			ClientBossCfg.wMinionRowNum = SeverBossInfo.wMinionRowNum;
			ClientBossCfg.wStationMinionRowNum = SeverBossInfo.wMinionRowNum;
			ClientBossCfg.dwBossRunAwayTime = SeverBossInfo.dwBossRunAwayTime;

			if(SeverBossInfo.bBossBattleItemNum > 0 )
			{
				int iCount = SeverBossInfo.bBossBattleItemNum;
				// The battle item arrays are rebuilt at the server's length; the probability array
				// is not, so a warning is logged when its length differs.
				ClientBossCfg.BossBattleItem = new uint[iCount];
				//++服务器在做了
				ClientBossCfg.BossBattleItemFlushTime = new uint[iCount];
				ClientBossCfg.BossBattleItemMaxCount = new uint[iCount];
				for (int i = 0; i < iCount; ++i )
				{
					ClientBossCfg.BossBattleItem[i] = SeverBossInfo.astBossBattleItem[i].dwBossBattleItemID;
					ClientBossCfg.BossBattleItemFlushTime[i] = SeverBossInfo.astBossBattleItem[i].dwFlushCDTime;
					ClientBossCfg.BossBattleItemMaxCount[i] = SeverBossInfo.astBossBattleItem[i].wMaxCount;
				}
				if(ClientBossCfg.BossBattleItemProbability.Length != ClientBossCfg.BossBattleItem.Length)
				{
					ssLogger.LogWarning("AttackBossItemCfg Failed!!!");
				}
			}
			
		}
	}
	
	/// <summary>
	/// Applies only when the row's id matches the server's id, which holds when table ids run 1..n
	/// in index order.
	/// </summary>
	private void ReplaceMechaCfgBySeverData(ResData.FlightModeMecha ClientMechaCfg , Protocol.BossMechaInfo SeverMechaInfo)
	{
		if(ClientMechaCfg != null && SeverMechaInfo != null && ClientMechaCfg.dwMechaID == SeverMechaInfo.dwMechaID)
		{
			ClientMechaCfg.dwHP = SeverMechaInfo.dwMechaHP;
			ClientMechaCfg.dwHitDamage = SeverMechaInfo.dwHitDamage;
			ClientMechaCfg.iSpeed = SeverMechaInfo.iSpeed;
			ClientMechaCfg.iAcceleration = SeverMechaInfo.iAcceleration;
			ClientMechaCfg.iWeapon = SeverMechaInfo.iWeapon;
			
			ClientMechaCfg.iScore = SeverMechaInfo.iScore;
			ClientMechaCfg.dwDropItemID = SeverMechaInfo.dwDropItemID;
			ClientMechaCfg.dwDropItemNumber = SeverMechaInfo.dwDropItemNumber;
			ClientMechaCfg.dwDropItemProbability = SeverMechaInfo.dwDropItemProbability;
			ClientMechaCfg.iShootStateTime = SeverMechaInfo.iShootStateTime;
			ClientMechaCfg.iShootTime = SeverMechaInfo.iShootTime;
			ClientMechaCfg.iMaxDelayTime = SeverMechaInfo.iMaxDelayTime;
			
			//接分反作弊
			if(0 < ClientMechaCfg.dwMechaID && ClientMechaCfg.dwMechaID <= m_FlightModeMechaScoreCfg.Length)
			{
				m_FlightModeMechaScoreCfg[ClientMechaCfg.dwMechaID - 1].Value = SeverMechaInfo.iScore;
			}
		}
	}
	
	/// <summary>
	/// Applies only to the matching item id, updating score and treasure chest.
	/// </summary>
	private void ReplaceDropItemInfoBySeverData(ResData.FlightModePickItem ClientDropItemInfo , Protocol.DropItemInfo SeverDropItemInfo)
	{
		if(ClientDropItemInfo != null && SeverDropItemInfo != null && ClientDropItemInfo.dwItemID == SeverDropItemInfo.dwDropItemID)
		{
			ClientDropItemInfo.dwScore = SeverDropItemInfo.dwScore;
			ClientDropItemInfo.dwTreasureChest = SeverDropItemInfo.dwTreasureChest;
		}
	}
	
	/// <summary>
	/// Null data keeps the current table; otherwise every nested list is emptied and the table
	/// rebuilt as mode to form id to rows in file order.
	/// </summary>
	private void _FillCommonTrackList(byte[] data)
	{
		ssLogger.Log("_FillCommonTrackList");
		if( data != null)
			ssLogger.Log("data.len :" + data.Length);
		if(data != null)
		{
			foreach (Dictionary<uint, List<ResData.CommonTrackList> > mCTLv in m_CommonTrackList.Values)
			{
				foreach (List<ResData.CommonTrackList> ctlv in mCTLv.Values)
				{
					ctlv.Clear();
				}
				mCTLv.Clear();
			}
			m_CommonTrackList.Clear();
			
			ResData.CommonTrackList[] allData = ResourceManager.GetTDRData<ResData.CommonTrackList>(data);
			foreach(ResData.CommonTrackList item in allData)
			{
				ssLogger.Log("mode: " + item.dwMode +" res:" + StringUtility.UTF8BytesToString(ref item.szTrackName));
				if (!m_CommonTrackList.ContainsKey(item.dwMode))
				{
					m_CommonTrackList.Add(item.dwMode, new Dictionary<uint, List<ResData.CommonTrackList> >());
				}
                Dictionary<uint, List<ResData.CommonTrackList> > _ItemList = m_CommonTrackList[item.dwMode];
				if (!_ItemList.ContainsKey(item.dwFormID))
				{
					_ItemList.Add(item.dwFormID, new List<ResData.CommonTrackList>());
				}
                List<ResData.CommonTrackList> _itemList = _ItemList[item.dwFormID];
				_itemList.Add(item);
			}
		}
	}
	
	/// <summary>
	/// Looks up the current mode's forms, logging and returning null when the mode is not
	/// configured.
	/// </summary>
	private Dictionary<uint, List<ResData.CommonTrackList> > _GetCommonTrackListDict()
	{
		uint mode = GetCommonTrackMode();
		if (m_CommonTrackList.ContainsKey(mode))
		{
			return m_CommonTrackList[mode];			
		}
		ssLogger.LogErrorFinalDistribution("CommonTrackList of mode " + mode + " not config");
		return null;
	}
	
	/// <summary>
	/// Expects the mode to be configured, since a null dictionary from _GetCommonTrackListDict is
	/// used without a check.
	/// </summary>
	public List<ResData.CommonTrackList> _GetCommonTrackList(uint dwFromID)
	{
        Dictionary<uint, List<ResData.CommonTrackList> > _ItemList = _GetCommonTrackListDict();
		if (_ItemList.ContainsKey(dwFromID))
		{
			return _ItemList[dwFromID];
		}
		ssLogger.LogErrorFinalDistribution("CommonTrackList of dwFromID " + dwFromID + " not config");
		return null;
	}
	
	/// <summary>
	/// Picks a form id by truncating a random float from 0 up to the number of forms, so form ids
	/// are expected to start at 0 and run without gaps.
	/// </summary>
	public List<ResData.CommonTrackList> _GetCommonTrackListRandomFrom()
	{
		Dictionary<uint, List<ResData.CommonTrackList> > _ItemList = _GetCommonTrackListDict();
		uint count = (uint)_ItemList.Values.Count;
		uint randomid = (uint)UnityEngine.Random.Range(0f, count) ;
		return _GetCommonTrackList(randomid);
	}

	/// <summary>
	/// A missing asset is skipped and the table kept.
	/// </summary>
	protected void _LoadCommonTrackList()
	{
		TextAsset CTLTf = Resources.Load("LocalConfig/CommonTrackList") as TextAsset;
		if(CTLTf)
		{
			_FillCommonTrackList(CTLTf.bytes);
		}
		Resources.UnloadAsset(CTLTf);
	}
	
	
	//远程客服QTE排序列表
	private void mwFillQTEList(byte[] data)
	{
		if(data != null)
		{
			//Fill前先清掉之前存储的数据 
			foreach (Dictionary<uint, List<ResData.MW_QTEList> > mCTLv in m_mwQTEList.Values)
			{
				foreach (List<ResData.MW_QTEList> ctlv in mCTLv.Values)
				{
					ctlv.Clear();
				}
				mCTLv.Clear();
			}
			m_mwQTEList.Clear();

			ResData.MW_QTEList[] allData = ResourceManager.GetTDRData<ResData.MW_QTEList>(data);
			foreach(ResData.MW_QTEList item in allData)
			{
				if (!m_mwQTEList.ContainsKey(item.dwTriggerType))
				{
					m_mwQTEList.Add(item.dwTriggerType, new Dictionary<uint, List<ResData.MW_QTEList> >());
				}
				Dictionary<uint, List<ResData.MW_QTEList> > _ItemList = m_mwQTEList[item.dwTriggerType];
				if (!_ItemList.ContainsKey(item.dwFormID))
				{
					_ItemList.Add(item.dwFormID, new List<ResData.MW_QTEList>());
				}
				List<ResData.MW_QTEList> _itemList = _ItemList[item.dwFormID];
				_itemList.Add(item);
			}
		}
	}
	
	public List<ResData.MW_QTEList> mwGetQTEList(uint TriggerType, uint dwFromID)
	{
		if (m_mwQTEList.ContainsKey(TriggerType)&& m_mwQTEList[TriggerType].ContainsKey(dwFromID))
		{
			return m_mwQTEList[TriggerType][dwFromID];
		}
		ssLogger.LogErrorFinalDistribution("mwQTEList of TriggerType " + TriggerType + "dwFromID" + dwFromID + " not config");
		return null;
	}
	
	/// <summary>
	/// Number of forms for the trigger type, or 0 with a log when the type is unknown.
	/// </summary>
	public uint mwGetQTEFormNum(uint TriggerType)
	{
		if (m_mwQTEList.ContainsKey(TriggerType))
		{
			return (uint)m_mwQTEList[TriggerType].Values.Count;
		}
		ssLogger.LogErrorFinalDistribution("mwQTEList of TriggerType " + TriggerType + "not config");
		return 0;
	}
	
	/// <summary>
	/// Random.Range with ints excludes the maximum, so ids run 0..count-1; with no forms the id is
	/// 0 and the lookup logs and returns null.
	/// </summary>
	public List<ResData.MW_QTEList> mwGetQTEListByRandomForm(uint TriggerType)
	{
		uint count = mwGetQTEFormNum(TriggerType);
		uint randomid = (uint)UnityEngine.Random.Range(0, (int)count) ;
		return mwGetQTEList(TriggerType, randomid);
	}
	
	protected void mwLoadQTEList()
	{
		TextAsset MW_QTELTf = Resources.Load("LocalConfig/MW_QTEList") as TextAsset;
		if(MW_QTELTf)
		{
			mwFillQTEList(MW_QTELTf.bytes);
		}
		Resources.UnloadAsset(MW_QTELTf);
	}

	public List<ResData.FireSeedLevel> m_FireSeedLevel
	{
		get
		{
			if (_FireSeedLevel == null)
			{
				_FireSeedLevel = new List<ResData.FireSeedLevel>();
				if(!LoadDataLocal(NetTaskType.FireSeedLevel))
					LoadFireSeedLevel();
			}
			return _FireSeedLevel;
		}
	}

	protected void LoadFireSeedLevel()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FireSeedLevel") as TextAsset;

		if(Tf)
		{
			FillFireSeedLevel(Tf.bytes);
		}

		Resources.UnloadAsset(Tf);
	}

	/// <summary>
	/// After filling, the per-seed maxima are raised; RefreshFireSeedMaxLevel reads through the
	/// property, but the backing field is already set, so no second load starts.
	/// </summary>
	private void FillFireSeedLevel(byte[] data)
	{
		if (data != null)
		{
			_FireSeedLevel.Clear();
			ResData.FireSeedLevel[] series = ResourceManager.GetTDRData<ResData.FireSeedLevel>(data);
			if (series != null)
			{
				foreach (ResData.FireSeedLevel item in series)
				{
					_FireSeedLevel.Add(item);
				}
				RefreshFireSeedMaxLevel();
			}
		}
	}
	/// <summary>
	/// Keeps the highest wLevel per seed id, adding ids it has not seen yet.
	/// </summary>
	private void RefreshFireSeedMaxLevel()
	{
		foreach (ResData.FireSeedLevel item in m_FireSeedLevel)
		{
			uint curFireSeedMax = 0;
			if (m_FireSeedMaxLevel.TryGetValue(item.dwFireSeedID, out curFireSeedMax))
			{
				curFireSeedMax = (uint)Mathf.Max(curFireSeedMax, item.wLevel);
				m_FireSeedMaxLevel[item.dwFireSeedID] = curFireSeedMax;
			}
			else
			{
				m_FireSeedMaxLevel.Add(item.dwFireSeedID, item.wLevel);
			}
		}
	}
	public uint GetFireSeedMaxLevel(uint dwID)
	{
		uint dwLevel = 0;
		if (m_FireSeedMaxLevel.TryGetValue(dwID, out dwLevel))
		{
			return dwLevel;
		}
		return 0;
	}

	/// <summary>
	/// Exact match on seed id and level; a miss is logged only when the level is below that seed's
	/// maximum.
	/// </summary>
	public ResData.FireSeedLevel GetFireSeedLevel(uint dwID, uint dwLevel)
	{
		foreach (ResData.FireSeedLevel item in m_FireSeedLevel)
		{
			if (item.dwFireSeedID == dwID && item.wLevel == dwLevel )
			{
				return item;
			}
		}
		if (dwLevel < GetFireSeedMaxLevel(dwID))
		{
			ssLogger.LogWarning("FireSeedLevel of ID: " + dwID + " dwLevel: " + dwLevel + " not config");
		}
		return null;
	}
	public List<ResData.FireSeedShape> m_FireSeedShape
	{
		get
		{
			if (_FireSeedShape == null)
			{
				_FireSeedShape = new List<ResData.FireSeedShape>();
				if (!LoadDataLocal(NetTaskType.FireSeedShape))
					LoadFireSeedShape();
			}
			return _FireSeedShape;
		}
	}

	protected void LoadFireSeedShape()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FireSeedShape") as TextAsset;

		if (Tf)
		{
			FillFireSeedShape(Tf.bytes);
		}

		Resources.UnloadAsset(Tf);
	}

	private void FillFireSeedShape(byte[] data)
	{
		if (data != null)
		{
			_FireSeedShape.Clear();
			ResData.FireSeedShape[] series = ResourceManager.GetTDRData<ResData.FireSeedShape>(data);
			if (series != null)
			{
				foreach (ResData.FireSeedShape item in series)
				{
					_FireSeedShape.Add(item);
				}
			}
		}
	}
	/// <summary>
	/// Chooses, among the seed's rows whose required level is at most curLevel, the one with the
	/// highest requirement, with a later row winning a tie. With requirements 0, 5 and 10 and level
	/// 7, the 5 row is returned.
	/// </summary>
	public ResData.FireSeedShape GetFireSeedShape(uint dwID, uint curLevel)
	{
		uint dwMaxLv = 0;
		ResData.FireSeedShape _seedShape = null;
		foreach (ResData.FireSeedShape item in m_FireSeedShape)
		{
			if (item.dwFireSeedID == dwID && curLevel >= item.dwLevelReqire && dwMaxLv <= item.dwLevelReqire)
			{
				dwMaxLv = item.dwLevelReqire;
				_seedShape = item;
			}
		}
		if (_seedShape != null)
		{
			return _seedShape;
		}
		ssLogger.LogWarning("FireSeedShape of ID " + dwID + " not config");
		return null;
	}

	public List<ResData.FireSeedUnLock> m_FireSeedUnLock
	{
		get
		{
			if (_FireSeedUnLock == null)
			{
				_FireSeedUnLock = new List<ResData.FireSeedUnLock>();
				if (!LoadDataLocal(NetTaskType.FireSeedUnLock))
					LoadFireSeedUnLock();
			}
			return _FireSeedUnLock;
		}
	}

	protected void LoadFireSeedUnLock()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FireSeedUnLock") as TextAsset;

		if (Tf)
		{
			FillFireSeedUnLock(Tf.bytes);
		}

		Resources.UnloadAsset(Tf);
	}

	private void FillFireSeedUnLock(byte[] data)
	{
		if (data != null)
		{
			_FireSeedUnLock.Clear();
			ResData.FireSeedUnLock[] series = ResourceManager.GetTDRData<ResData.FireSeedUnLock>(data);
			if (series != null)
			{
				foreach (ResData.FireSeedUnLock item in series)
				{
					_FireSeedUnLock.Add(item);
				}
			}
		}
	}
	/// <summary>
	/// First row with the seed id, or null with a warning.
	/// </summary>
	public ResData.FireSeedUnLock GetFireSeedUnLock(uint dwID)
	{
		foreach (ResData.FireSeedUnLock item in m_FireSeedUnLock)
		{
			if (item.dwFireSeedID == dwID)
			{
				return item;
			}
		}
		ssLogger.LogWarning("FireSeedUnLock of ID " + dwID + " not config");
		return null;
	}

	public List<ResData.FireSeedPlace> m_FireSeedPlace
	{
		get
		{
			if (_FireSeedPlace == null)
			{
				_FireSeedPlace = new List<ResData.FireSeedPlace>();
				if (!LoadDataLocal(NetTaskType.FireSeedPlace))
					LoadFireSeedPlace();
			}
			return _FireSeedPlace;
		}
	}

	protected void LoadFireSeedPlace()
	{
		TextAsset Tf = Resources.Load("LocalConfig/FireSeedPlace") as TextAsset;

		if (Tf)
		{
			FillFireSeedPlace(Tf.bytes);
		}

		Resources.UnloadAsset(Tf);
	}

	private void FillFireSeedPlace(byte[] data)
	{
		if (data != null)
		{
			_FireSeedPlace.Clear();
			ResData.FireSeedPlace[] series = ResourceManager.GetTDRData<ResData.FireSeedPlace>(data);
			if (series != null)
			{
				foreach (ResData.FireSeedPlace item in series)
				{
					_FireSeedPlace.Add(item);
				}
			}
		}
	}
	/// <summary>
	/// Matches on bPlaceID, returning the first match or null with a warning.
	/// </summary>
	public ResData.FireSeedPlace GetFireSeedPlace(uint dwID)
	{
		foreach (ResData.FireSeedPlace item in m_FireSeedPlace)
		{
			if (item.bPlaceID == dwID )
			{
				return item;
			}
		}
		ssLogger.LogWarning("FireSeedPlace of ID " + dwID + " not config");
		return null;
	}
	
	/// <summary>
	/// Releases the in-game mob formation data held by dfEnemyMobFormation.
	/// </summary>
	public void ReleaseInGameConfig()
	{
		dfEnemyMobFormation.Release();
	}
	
	/// <summary>
	/// Nulling the backing fields makes each lazy property load again on its next read; the gem,
	/// PVP and drift-mode managers are cleared directly.
	/// </summary>
	public void ReleaseOutGameConfig()
	{
		_CommodityData = null;
		_RacerLevelData = null;
		_RCarLevelData = null;
		_TCarTransData = null;
		_TCarSkillData = null;
		_TCarLevelData = null;
		_TCarMaxLevelData = null;
		_TCarMaxLevelDataWithBreach = null;
		_CombatValueCfg = null;
		
		irPVPSkillData.ClearPVPSkillList();
		irPVPSkillLevelData.ClearPVPSkillLevelList();
		GemsDataManager.ClearAllGemsData();
		_FireSeedLevel = null;
		_FireSeedShape = null;
		_FireSeedUnLock = null;
		_FireSeedPlace = null;
		//DriftMode Start
		dwDriftCarCfg.Clear();
		dwDriftCarLevelCfg.Clear();
		dwDriftCarPartsLevelCfg.Clear();
		dwDriftCarPartsQualityCfg.Clear();
		dwDriftCarPartsQualityMaterialCfg.Clear();
		dwDriftCarQualityCfg.Clear();
		dwDriftCarSkillValueCfg.Clear();
		dwDriftConsumablesExchangeCfg.Clear();
		dwCarTeamGradeData.Clear();
		//DriftMode Npc
		dwDriftNpcGroupCfg.Clear();
		dwNpcMapCfg.Clear();
		dwDriftNpcDiffcultCfg.Clear();
		dwDriftCarMaterialDescCfg.Clear();
		//DriftMode End
	}
	//获取对应的ItemID的飘移车预制体
	public GameObject GetDriftCarPrefab(uint _itemID)
	{
		ResData.DriftCarBase param = dwDriftCarCfg.GetDriftCarBase(_itemID);
		if (param == null)
			return GetDefaultDriftCarPrefab();

		string strPath = DriftCarPrefabPath_Show + StringUtility.UTF8BytesToString(ref param.szPath);
		GameObject driftCar = Resources.Load(strPath) as GameObject;
		if (null != driftCar)
			return driftCar;
		return GetDefaultDriftCarPrefab();
	}
	//获取默认的飘移车预制体
	public GameObject GetDefaultDriftCarPrefab()
	{
		return Resources.Load("DriftMode/Car/Show/Car_Default") as GameObject;
	}
}
