/*
 * Singleton client-side store and request hub for gems. It lazily builds lookup tables from
 * bundled TextAsset config or a local profile cache, and it holds the player's owned gems,
 * experience materials and advance items. It sends the mount, take-off, punch, upgrade, advance,
 * attribute reset, bag-extend and sell requests. Each request reads shared selection state
 * (current car native id, notch type, selected gem instance, m_bagSelectedList) that UI code sets
 * before the call. Each response callback writes server results back into the owned-gem table,
 * ssItemData counts and player money, then refreshes the garage UI or raises m_eventNotifier.
 * SetOwnGemsData and InitResourceData must run before counts, bag size and advance checks mean
 * anything, and ClearAllGemsData drops the lazy tables so the next read reloads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GemsDataManager
{
    /// <summary>
    /// Created on the first Instance read; ClearAllGemsData only touches it once it exists.
    /// </summary>
    static GemsDataManager m_instance = null;
    /// <summary>
    /// Lazily creates the one shared instance on first read; every later read returns that same
    /// object.
    /// </summary>
    public static GemsDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GemsDataManager();
            }

            return m_instance;
        }
    }
    /// <summary>
    /// Result kinds passed to m_eventNotifier handlers after upgrade, advance and bag-extend
    /// responses.
    /// </summary>
    public enum EventNotifyType
    {
        GemUpgrade_Success,
        GemUpgrade_Fail,
        GemAdvance_Success,
        GemAdvance_Fail,
        GemExtendBag_Success,
        GemExtendBag_Fail,
        /// <summary>
        /// Alias with the same underlying value as GemUpgrade_Success, so a switch over this enum
        /// can list only one of the two names.
        /// </summary>
        GemUpgradeSuccess = GemUpgrade_Success,
    };

    /// <summary>
    /// Handlers receive only the result kind and must read any detail, such as the updated gem,
    /// back from this manager.
    /// </summary>
    public delegate void RespondEventNotify(EventNotifyType type);

    /// <summary>
    /// Backing fields for the lazy config tables. Each stays null until its property is first read,
    /// and ClearGemsData sets it back to null. This one is keyed by jewel id, then by level.
    /// </summary>
    private Dictionary<uint, Dictionary<byte, SSRes.JewelLevel>> _gemsLevelData;
    /// <summary>
    /// Keyed by jewel id, then by quality.
    /// </summary>
    private Dictionary<uint, Dictionary<byte, SSRes.JewelQualityParam>> _gemsQualityParamdData;
    /// <summary>
    /// Keyed by quality id.
    /// </summary>
    private Dictionary<byte, SSRes.JewelParam> _gemsParamData;
    /// <summary>
    /// Keyed by car rate; read by GetCarNotchFlag.
    /// </summary>
    private Dictionary<byte, SSRes.VehicleJewelParam> _gemsVehicleParamData;
    private Dictionary<byte, SSRes.VehicleJewelLevelLimit> _gemsVehicleLevelLimitData;
    /// <summary>
    /// Keyed by material id.
    /// </summary>
    private Dictionary<uint, SSRes.DropMaterial> _gemsResourceDropData;
    /// <summary>
    /// Keyed by extra attribute id.
    /// </summary>
    private Dictionary<byte, SSRes.JewelAddtionAttriInfo> _gemsExtraAttriData;

    /// <summary>
    /// On first read an empty table is created before any filling happens, because
    /// FillGemsLevelData clears the backing field and needs it non-null. The bundled asset is
    /// parsed only when LoadDataLocal for JewelLvel returns false.
    /// </summary>
    private Dictionary<uint, Dictionary<byte, SSRes.JewelLevel>> m_gemsLevelData
    {
        get
        {
            if (_gemsLevelData == null)
            {
                _gemsLevelData = new Dictionary<uint, Dictionary<byte, SSRes.JewelLevel>>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelLvel))
                {
                    LoadGemsLevelData();
                }
            }
            return _gemsLevelData;
        }
    }

    /// <summary>
    /// Same lazy pattern as the level table, using the JewelQualityparam table type and the quality
    /// asset.
    /// </summary>
    private Dictionary<uint, Dictionary<byte, SSRes.JewelQualityParam>> m_gemsQualityParamdData
    {
        get
        {
            if (_gemsQualityParamdData == null)
            {
                _gemsQualityParamdData = new Dictionary<uint, Dictionary<byte, SSRes.JewelQualityParam>>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelQualityparam))
                {
                    LoadGemsQualityParamData();
                }
            }

            return _gemsQualityParamdData;
        }
    }

    /// <summary>
    /// Same lazy pattern, using the JewelParam table type; read by advance checks and GetGemParam.
    /// </summary>
    private Dictionary<byte, SSRes.JewelParam> m_gemsParamData
    {
        get
        {
            if (_gemsParamData == null)
            {
                _gemsParamData = new Dictionary<byte, SSRes.JewelParam>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelParam))
                {
                    LoadGemsParamData();
                }
            }
            return _gemsParamData;
        }
    }

    /// <summary>
    /// Same lazy pattern, using the JewelVehicleJewel table type.
    /// </summary>
    private Dictionary<byte, SSRes.VehicleJewelParam> m_gemsVehicleParamData
    {
        get
        {
            if (_gemsVehicleParamData == null)
            {
                _gemsVehicleParamData = new Dictionary<byte, SSRes.VehicleJewelParam>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelVehicleJewel))
                {
                    LoadGemsVehicleParamData();
                }
            }
            return _gemsVehicleParamData;
        }
    }

    /// <summary>
    /// Lazy table keyed by the vehicle's native rate. The bundled asset is read only when
    /// LoadDataLocal returns false.
    /// </summary>
    private Dictionary<byte, SSRes.VehicleJewelLevelLimit> m_gemsVehicleLevelLimitData
    {
        get
        {
            if (_gemsVehicleLevelLimitData == null)
            {
                _gemsVehicleLevelLimitData = new Dictionary<byte, SSRes.VehicleJewelLevelLimit>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelVehicleJewelLvLimit))
                {
                    LoadGemsVehicleLevelLimitData();
                }
            }
            return _gemsVehicleLevelLimitData;
        }
    }

    /// <summary>
    /// Same lazy pattern, using the JewelDropMaterial table type; every resource lookup goes
    /// through it.
    /// </summary>
    private Dictionary<uint, SSRes.DropMaterial> m_gemsResourceDropData
    {
        get
        {
            if (_gemsResourceDropData == null)
            {
                _gemsResourceDropData = new Dictionary<uint, SSRes.DropMaterial>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelDropMaterial))
                {
                    LoadGemsResourceDropData();
                }
            }
            return _gemsResourceDropData;
        }
    }

    /// <summary>
    /// Same lazy pattern, using the JewelAdditonAttri table type.
    /// </summary>
    private Dictionary<byte, SSRes.JewelAddtionAttriInfo> m_gemsExtraAttriData
    {
        get
        {
            if (_gemsExtraAttriData == null)
            {
                _gemsExtraAttriData = new Dictionary<byte, SSRes.JewelAddtionAttriInfo>();
                if (!ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.JewelAdditonAttri))
                {
                    LoadGemsExtraAttriData();
                }
            }
            return _gemsExtraAttriData;
        }
    }

    /// <summary>
    /// Filled eagerly by LoadData rather than lazily, and ClearGemsData leaves it in place.
    /// GetGemDesc, IsRightGem and the per-notch gem count all read it, so it must be loaded before
    /// any of them.
    /// </summary>
    private Dictionary<uint, SSRes.JewelList> m_gemsDescData = new Dictionary<uint, SSRes.JewelList>();

    private ItemCarGem m_curSelectedCarItem = null;
    private uint m_curSelCarNativeID = 0;
    public ItemCarGem curSelectCar
    {
        set
        {
            // Caches the car's native id so requests can send it without touching the item again.
            // Clearing the car with null resets the id to 0.
            if (value != null)
            {
                m_curSelCarNativeID = value.m_nativeID;
            }
            else
            {
                m_curSelCarNativeID = 0;
            }
            m_curSelectedCarItem = value;
        }
        get => m_curSelectedCarItem;
    }

    public uint curSelCarNativeID => m_curSelCarNativeID;

    /// <summary>
    /// Sent as bJewelHoleType with punch, mount and take-off requests, and matched against bHoleFlg
    /// when picking the punch cost. It starts at 0xff until UI code sets it.
    /// </summary>
    public byte m_curSelNotchType = 0xff;
    /// <summary>
    /// Instance id of the gem being worked on; upgrade, advance, attribute reset and take-off act
    /// on it, and a successful take-off resets it to 0.
    /// </summary>
    public ulong m_curSelGemInstanceID = 0;
    public bool m_bNeedGuid = false;
    public ulong m_ullUpgradeExp = 0;
    public GameObject m_eventReceiver = null;
    /// <summary>
    /// Colour table indexed first by QualityColorPart, then by the quality bucket 0 to 4 that
    /// GetQualityColor derives. While it is null, GetQualityColor returns white.
    /// </summary>
    public Color[][] QualityColorConfig = null;
    public enum QualityColorPart { BACKGROUND, FRAMEWORK, MAX }

    /// <summary>
    /// Owned gems keyed by instance id. SetOwnGemsData replaces it wholesale, and each response
    /// callback patches or removes single entries.
    /// </summary>
    private GemsDataList m_ownGemsData = new GemsDataList();
    public GemsDataList OwnGemsData => m_ownGemsData;

    /// <summary>
    /// Experience materials stored as one entry per unit held, as built by InitResourceData. Its
    /// Count is therefore the unit total that GetBagCurSize adds to the gem count.
    /// </summary>
    private ResourceList m_upgradeResourceList = new ResourceList();
    public ResourceList upgradeResourceList => m_upgradeResourceList;

    /// <summary>
    /// Ids of held items whose ThingData type is ITEMUSETYPE_JEWELPROTECT. An id is removed when a
    /// response reports none of it remaining.
    /// </summary>
    private HashSet<uint> m_advanceResourceList = new HashSet<uint>();
    public HashSet<uint> advanceResourceList => m_advanceResourceList;

    public GemAndResourcePriceCfg gemsAndResourcePriceCfg => m_gemsAndResourcePriceCfg;
    /// <summary>
    /// Sell price config from the server. It stays null until UpdateSellPriceCfg runs, and
    /// SellRequest refuses to build a request while it is null.
    /// </summary>
    private GemAndResourcePriceCfg m_gemsAndResourcePriceCfg;
    public GemExtraAttributeCfg gemsExtraAttributeCfg => m_extraAttributeCfg;

    /// <summary>
    /// Extra attribute price and unlock-level config. It stays null until
    /// UpdateGemsAttriPriceCfgPara runs.
    /// </summary>
    private GemExtraAttributeCfg m_extraAttributeCfg;
    /// <summary>
    /// Server bag config: current and max size, extend tiers, punch-hole costs and the exp ratio
    /// for gems used as material. InitBagInfo and GetGemsBagInfoRespond fill it.
    /// </summary>
    private GemsBagInfoPara m_bagInfoPara = new GemsBagInfoPara();
    /// <summary>
    /// Reset mask of the last attribute reset request. It is set just before sending and cleared to
    /// 0 if the server rejects the request.
    /// </summary>
    public int MenuResetAttriFlag = 0;
    /// <summary>
    /// Attribute indices the player keeps. GemsAttriLockAndResetRequest turns them into a lock
    /// bitmask, and their count selects the lock price row.
    /// </summary>
    public List<byte> m_extraAttriLockList = new List<byte>();
    /// <summary>
    /// Current bag selection of gems and materials, read by upgrade, advance, sell, mount and
    /// attribute reset. Successful upgrade, advance, reset and sell responses clear it.
    /// </summary>
    public BagSelectList m_bagSelectedList = new BagSelectList();

    /// <summary>
    /// Reads and writes the jewel combat value held in the player's visible info.
    /// </summary>
    public uint CurrentCombatValue
    {
        get { return ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwJewelCombatValue; }
        set
        {
            // Equal values are skipped, so responses that leave the combat value unchanged do not
            // trigger the two refresh requests below.
            if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwJewelCombatValue != value)
            {
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwJewelCombatValue = value;
                // The station info refresh is requested only while the elite-level menu exists;
                // the vehicle combat info request is sent on every change.
                if (MenuComponent<MenuSelectEliteLevel>.HasInstance)
                {
                    MenuComponent<MenuSelectEliteLevel>.Instance.ReqGetStationInfo();
                }
                ssVehicleRelayData.ReqGetVehicleCombatInfo();
            }
        }
    }

    /// <summary>
    /// Raised from response callbacks. Every raise is guarded by a null check, so having no
    /// subscriber is allowed.
    /// </summary>
    public event RespondEventNotify m_eventNotifier;

    //initialization of the data manager
    public void LoadData()
    {
        // Only the description table loads eagerly here; every other table loads on first use
        // through its lazy property.
        LoadGemsDescData();
    }

    #region Init Data
    //save gem desc data
    public void LoadGemsDescData()
    {
        // Tries the current language's folder first, then the shared LocalConfig path. If neither
        // asset exists, textAsset stays null and reading its bytes throws.
        string excelPath = Localization.instance.currentLanguage + "/LocalConfig/JewelList";
        TextAsset textAsset = Resources.Load(excelPath) as TextAsset;
        if (textAsset == null)
        {
            textAsset = Resources.Load("LocalConfig/JewelList") as TextAsset;
        }
        // The asset is unloaded right after parsing, so the dictionary rows are the only copy
        // kept.
        FillGemsDescData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsDescData(byte[] data)
    {
        // Clearing first makes a refill replace the table instead of merging. Rows that share a
        // jewel id overwrite earlier ones.
        m_gemsDescData.Clear();
        SSRes.JewelList[] jewelLists = ResourceManager.GetTDRData<SSRes.JewelList>(data);
        foreach (SSRes.JewelList jewelList in jewelLists)
        {
            m_gemsDescData[jewelList.dwJewelID] = jewelList;
        }
    }

    //save gem upgrade level data
    public void LoadGemsLevelData()
    {
        // Same language-first, shared-path-second lookup as the description table.
        string excelPath = Localization.instance.currentLanguage + "/LocalConfig/JewelLevel";
        TextAsset textAsset = Resources.Load(excelPath) as TextAsset;
        if (textAsset == null)
        {
            textAsset = Resources.Load("LocalConfig/JewelLevel") as TextAsset;
        }
        FillGemsLevelData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsLevelData(byte[] data)
    {
        // Works on the backing field directly, so the lazy property must already have created the
        // dictionary; called earlier, Clear would hit a null.
        _gemsLevelData.Clear();
        SSRes.JewelLevel[] jewelLevels = ResourceManager.GetTDRData<SSRes.JewelLevel>(data);
        foreach (SSRes.JewelLevel jewelLevel in jewelLevels)
        {
            // Creates the inner level map the first time a jewel id appears. A repeated pair of
            // jewel id and level keeps the last row.
            if (!_gemsLevelData.ContainsKey(jewelLevel.dwJewelID))
            {
                _gemsLevelData[jewelLevel.dwJewelID] = new Dictionary<byte, SSRes.JewelLevel>();
            }
            _gemsLevelData[jewelLevel.dwJewelID][jewelLevel.bLevel] = jewelLevel;
        }
    }

    //Save gem attribute data
    public void LoadGemsQualityParamData()
    {
        string excelPath = Localization.instance.currentLanguage + "/LocalConfig/JewelQualityParam";
        TextAsset textAsset = Resources.Load(excelPath) as TextAsset;
        if (textAsset == null)
        {
            textAsset = Resources.Load("LocalConfig/JewelQualityParam") as TextAsset;
        }
        FillGemsQualityParamData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsQualityParamData(byte[] data)
    {
        // Clears the quality table in place; like the level fill, it needs the dictionary created
        // by the lazy property.
        _gemsQualityParamdData.Clear();
        SSRes.JewelQualityParam[] jewelQualityParams = ResourceManager.GetTDRData<SSRes.JewelQualityParam>(data);
        foreach (SSRes.JewelQualityParam jewelQualityParam in jewelQualityParams)
        {
            if (!_gemsQualityParamdData.ContainsKey(jewelQualityParam.dwJewelID))
            {
                _gemsQualityParamdData[jewelQualityParam.dwJewelID] = new Dictionary<byte, SSRes.JewelQualityParam>();
            }
            // Grouped per jewel id, then by quality. GetGemAttribute reads this to add a quality
            // bonus on top of the level value.
            _gemsQualityParamdData[jewelQualityParam.dwJewelID][jewelQualityParam.bQuality] = jewelQualityParam;
        }
    }

    //save gem upgrade quality data
    public void LoadGemsParamData()
    {
        string excelPath = Localization.instance.currentLanguage + "/LocalConfig/JewelParam";
        TextAsset textAsset = Resources.Load(excelPath) as TextAsset;
        if (textAsset == null)
        {
            textAsset = Resources.Load("LocalConfig/JewelParam") as TextAsset;
        }
        FillGemsParamData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsParamData(byte[] data)
    {
        // A later row with the same quality id replaces the earlier one.
        _gemsParamData.Clear();
        SSRes.JewelParam[] jewelParams = ResourceManager.GetTDRData<SSRes.JewelParam>(data);
        foreach (SSRes.JewelParam jewelParam in jewelParams)
        {
            _gemsParamData[jewelParam.bQualityID] = jewelParam;
        }
    }

    //save vehicle gem param data
    public void LoadGemsVehicleParamData()
    {
        // This asset has no per-language copy, so only the shared path is tried. A missing asset
        // makes textAsset null and the bytes read throws.
        TextAsset textAsset = Resources.Load("LocalConfig/VehicleJewelParam") as TextAsset;
        FillGemsVehicleParamData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsVehicleParamData(byte[] data)
    {
        _gemsVehicleParamData.Clear();
        SSRes.VehicleJewelParam[] vehicleJewelParams = ResourceManager.GetTDRData<SSRes.VehicleJewelParam>(data);
        foreach (SSRes.VehicleJewelParam vehicleJewelParam in vehicleJewelParams)
        {
            // Keyed by car rate; a repeated rate keeps the last row.
            _gemsVehicleParamData[vehicleJewelParam.bCarRate] = vehicleJewelParam;
        }
    }

    public void LoadGemsVehicleLevelLimitData()
    {
        // Shared path only, like the vehicle param asset.
        TextAsset textAsset = Resources.Load("LocalConfig/VehicleJewelLevelLimit") as TextAsset;
        FillGemsVehicleLevelLimitData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsVehicleLevelLimitData(byte[] data)
    {
        _gemsVehicleLevelLimitData.Clear();
        SSRes.VehicleJewelLevelLimit[] vehicleJewelParams = ResourceManager.GetTDRData<SSRes.VehicleJewelLevelLimit>(data);
        foreach (SSRes.VehicleJewelLevelLimit vehicleJewelParam in vehicleJewelParams)
        {
            // Keyed by car rate. GetGemVehicleLevelLimit indexes this table without a presence
            // check.
            _gemsVehicleLevelLimitData[vehicleJewelParam.bCarRate] = vehicleJewelParam;
        }
    }

    //save gem upgrade resource data
    public void LoadGemsResourceDropData()
    {
        TextAsset textAsset = Resources.Load("LocalConfig/DropMaterial") as TextAsset;
        FillGemsResourceDropData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsResourceDropData(byte[] data)
    {
        _gemsResourceDropData.Clear();
        SSRes.DropMaterial[] dropMaterials = ResourceManager.GetTDRData<SSRes.DropMaterial>(data);
        foreach (SSRes.DropMaterial dropMaterial in dropMaterials)
        {
            // Keyed by material id; the last row wins for a repeated id.
            _gemsResourceDropData[dropMaterial.dwMaterialID] = dropMaterial;
        }
    }

    //save gem extrax attribute data
    public void LoadGemsExtraAttriData()
    {
        // Language-first lookup with fallback to the shared path, as for the other jewel text
        // tables.
        string excelPath = Localization.instance.currentLanguage + "/LocalConfig/JewelAddtionAttriInfo";
        TextAsset textAsset = Resources.Load(excelPath) as TextAsset;
        if (textAsset == null)
        {
            textAsset = Resources.Load("LocalConfig/JewelAddtionAttriInfo") as TextAsset;
        }
        FillGemsExtraAttriData(textAsset.bytes);
        Resources.UnloadAsset(textAsset);
    }

    public void FillGemsExtraAttriData(byte[] data)
    {
        _gemsExtraAttriData.Clear();
        SSRes.JewelAddtionAttriInfo[] jewelAddtionAttriInfos = ResourceManager.GetTDRData<SSRes.JewelAddtionAttriInfo>(data);
        foreach (SSRes.JewelAddtionAttriInfo jewelAddtionAttriInfo in jewelAddtionAttriInfos)
        {
            // Keyed by attribute id; the last row wins for a repeated id.
            _gemsExtraAttriData[jewelAddtionAttriInfo.bAttriID] = jewelAddtionAttriInfo;
        }
    }
    #endregion

    #region Gem Base Info
    //get the gem description by instance identification
    public SSRes.JewelList GetGemDesc(ulong instanceID)
    {
        // Two-step lookup: instance id to owned gem, then that gem's jewel id to its description
        // row. An instance id of 0 returns null without a warning, matching the 0 that marks an
        // empty notch in IsEnableRedPoint.
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            return GetGemDescByGemId(m_ownGemsData[instanceID].gemServerInfo.dwJEWELID);
        }
        else
        {
            if (instanceID != 0)
            {
                ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in GetGemDesc", instanceID));
            }
        }

        return null;
    }

    public SSRes.JewelList GetGemDescByGemId(uint _gemId)
    {
        // Reads only m_gemsDescData. Until LoadData has run, every id misses and logs a warning.
        if (m_gemsDescData.ContainsKey(_gemId))
        {
            return m_gemsDescData[_gemId];
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (GemID:{0}) in GetGemDesc", _gemId));
        }

        return null;
    }

    //get the upgrade configure by identification and level
    public SSRes.JewelLevel GetGemLevelInfo(uint id, byte level)
    {
        // Both the jewel id and the level must exist, otherwise it returns null without logging.
        // The first call may trigger the lazy level table load.
        if (m_gemsLevelData.ContainsKey(id) && m_gemsLevelData[id].ContainsKey(level))
        {
            return m_gemsLevelData[id][level];
        }

        return null;
    }

    //get the gem level according to exp
    public byte GetGemLevel(uint id, ulong exp)
    {
        // Walks levels upward from 1 and keeps the last level whose cumulative ullTotalExp the exp
        // reaches, stopping at the first level it misses. Levels must be keyed 1 to Count with no
        // gaps, because each index is looked up directly. Example: totals 0, 100 and 250 for
        // levels 1 to 3 with exp 180 give level 2, and exp below level 1's total still gives 1. An
        // unknown jewel id returns 0.
        if (m_gemsLevelData.ContainsKey(id))
        {
            byte curlevel = 1;
            for (byte index = 1; index <= m_gemsLevelData[id].Count; index++)
            {
                if (exp >= m_gemsLevelData[id][index].ullTotalExp)
                {
                    curlevel = m_gemsLevelData[id][index].bLevel;
                }
                else
                {
                    break;
                }
            }
            return curlevel;
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem level info(ID:{0}) in GetGemLevel", id));
        }

        return 0;
    }

    //get the advance configure by gem quality
    public SSRes.JewelParam GetGemParam(byte quality)
    {
        // Maps a quality id to its advance config. It returns null with a warning when the quality
        // has no row, and CanAdvanceByCond relies on that null for the next quality.
        if (m_gemsParamData.ContainsKey(quality))
        {
            return m_gemsParamData[quality];
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem param (Quality:{0}) in GetGemParam", quality));
        }

        return null;
    }

    //get upgrade resource drop configure
    public SSRes.DropMaterial GetResourceDropParam(uint id)
    {
        // Returns the full drop material row, or null with a warning.
        if (m_gemsResourceDropData.ContainsKey(id))
        {
            return m_gemsResourceDropData[id];
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find resource (id:{0}) in GetResourceDropParam", id));
        }

        return null;
    }

    /// <summary>
    /// Returns 0 for an unknown material, which a caller cannot tell apart from a real bQuality of
    /// 0.
    /// </summary>
    public byte GetResourceQuality(uint id)
    {
        if (m_gemsResourceDropData.ContainsKey(id))
        {
            return m_gemsResourceDropData[id].bQuality;
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find resource (id:{0}) in GetResourceQuality", id));
        }

        return 0;
    }

    /// <summary>
    /// dwEXP widened to ulong; an unknown material gives 0 and a warning.
    /// </summary>
    public ulong GetResourceDropExp(uint id)
    {
        if (m_gemsResourceDropData.ContainsKey(id))
        {
            return m_gemsResourceDropData[id].dwEXP;
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find resource (id:{0}) in GetResourceDropExp", id));
        }

        return 0;
    }

    /// <summary>
    /// Counts only items in the advance set. The item list is indexed without a ContainsKey check,
    /// so any id in the set must also exist in ssItemData.m_ItemList.
    /// </summary>
    public int GetAdvanceResourceNum(uint id)
    {
        if (m_advanceResourceList.Contains(id))
        {
            return ssItemData.m_ItemList[id].Count;
        }

        return 0;
    }

    /// <summary>
    /// Notch indices are 0-based but are compared with bJewelType as type + 1, so notch 0 matches
    /// jewel type 1. With filterHasMount, gems on any vehicle (non-zero dwCurVehicleID) are left
    /// out. Gems without a description row never count.
    /// </summary>
    public int GetGemsNumByNothType(byte type, bool filterHasMount = true)
    {
        int num = 0;
        foreach (GemInfo gemInfo in m_ownGemsData.Values)
        {
            if (m_gemsDescData.ContainsKey(gemInfo.gemServerInfo.dwJEWELID)
                    && m_gemsDescData[gemInfo.gemServerInfo.dwJEWELID].bJewelType == (type + 1))
            {
                if (filterHasMount)
                {
                    if (gemInfo.gemServerInfo.dwCurVehicleID == 0)
                    {
                        num++;
                    }
                }
                else
                {
                    num++;
                }
            }
        }

        return num;

    }

    /// <summary>
    /// A miss here is logged as an error rather than a warning, and the caller gets null.
    /// </summary>
    public SSRes.JewelAddtionAttriInfo GetGemExtraAttributeData(byte id)
    {
        if (m_gemsExtraAttriData.ContainsKey(id))
        {
            return m_gemsExtraAttriData[id];
        }
        else
        {
            ssLogger.LogErrorFinalDistribution(string.Format("[GemsDebug] : Can't find extra attribute (id:{0}) in GetGemExtraAttributeData", id));
        }

        return null;
    }

    /// <summary>
    /// Maps how many extra attributes a gem owns to the lowest gem level that unlocks that count,
    /// using extraAttriLevelCfg. It returns 0 when the config has not arrived or the count has no
    /// row.
    /// </summary>
    public byte GetExtraAttributeUnLockLevel(byte num)
    {
        if (m_extraAttributeCfg != null)
        {
            if (m_extraAttributeCfg.extraAttriLevelCfg.ContainsKey(num))
            {
                return m_extraAttributeCfg.extraAttriLevelCfg[num].bJewelLowLvl;
            }
            else
            {
                ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find {0} attribute count in configure - GetExtraAttributeUnLockLevel", num));
                return 0;
            }
        }
        else
        {
            ssLogger.LogWarning("[GemsDebug] : Extra Attribute Config is null!");
            return 0;
        }

    }

    //select the first gems of the advance filter, up to num
    public uint AutoSelectGemsForAdvance(uint id, byte quality, byte num)
    {
        // Replaces the gem selection with the first num entries of OwnGemsData.sortedList after
        // applying the GemAdvance filter, and returns how many were taken. Example: five gems pass
        // and num is 3, so three are selected and 3 is returned; with only two passing, 2 is
        // returned. Selected materials are not touched.
        uint selectedNum = 0;
        m_bagSelectedList.m_gemsList.Clear();
        OwnGemsData.Filter(GemsBag.ApplyCondition.GemAdvance);
        for (; selectedNum < OwnGemsData.sortedList.Count; selectedNum++)
        {
            if (selectedNum >= num)
            {
                break;
            }
            m_bagSelectedList.m_gemsList.Add(OwnGemsData.sortedList[(int)selectedNum]);
        }
        return selectedNum;
    }
    #endregion

    #region Gem Bag Info
    public void InitBagInfo(uint curSize, uint maxSize)
    {
        // Seeds both sizes from the caller, then requests the full bag config. The response
        // overwrites both sizes when it reports an update.
        m_bagInfoPara.dwCurSize = curSize;
        m_bagInfoPara.dwMaxSize = maxSize;
        GetGemsBagInfoRequest();
    }

    private void RefreshBagExtendIndex()
    {
        // Picks the first extend tier larger than the current max size; -1 means no larger tier,
        // and ExtendGemsBag then shows the reached-max tip. Example: tiers of 50, 100 and 150 with
        // max 100 give index 2. The tier array must already be set by GetGemsBagInfoRespond.
        m_bagInfoPara.dwExtendIndex = -1;
        for (uint index = 0; index < m_bagInfoPara.astSTWareHouseOneLvlCfg.Length; index++)
        {
            if (m_bagInfoPara.astSTWareHouseOneLvlCfg[index].wWareHouseSize > m_bagInfoPara.dwMaxSize)
            {
                m_bagInfoPara.dwExtendIndex = (int)index;
                break;
            }
        }
    }

    public uint GetBagCurSize()
    {
        // Counts unmounted gems plus one slot per experience material unit, because
        // m_upgradeResourceList holds one entry per unit. Example: four unmounted gems and three
        // material units give 7. Mounted gems take no slot.
        int gemNum = 0;
        foreach (GemInfo gemInfo in m_ownGemsData.Values)
        {
            if (gemInfo.gemServerInfo.dwCurVehicleID == 0)
            {
                gemNum++;
            }
        }
        return (uint)(gemNum + m_upgradeResourceList.Count);
    }

    public float GetGem2UpgradeExp()
    {
        // Turns the server percentage into a factor; 80 becomes 0.8.
        return m_bagInfoPara.wJewelExpRatioAsExpMaterial / 100f;
    }

    public uint GetBagMaxSize()
    {
        // Last max size set by InitBagInfo, the bag info response or a successful extend.
        return m_bagInfoPara.dwMaxSize;
    }

    public int GetOwnGemsNum()
    {
        // Counts every owned gem, mounted or not, unlike GetBagCurSize.
        return m_ownGemsData.Count;
    }

    public uint GetPunchNotchConsume(byte notch)
    {
        // Returns the item amount from the first punch-hole row whose bHoleFlg equals the notch.
        // It returns 0 when the config has not arrived or no row matches.
        if (m_bagInfoPara.astPunchHoleCfg != null)
        {
            for (int index = 0; index < m_bagInfoPara.astPunchHoleCfg.Length; index++)
            {
                if (m_bagInfoPara.astPunchHoleCfg[index].bHoleFlg == notch)
                {
                    return m_bagInfoPara.astPunchHoleCfg[index].dwNeedItemValue;
                }
            }
        }

        return 0;
    }

    public uint GetPunchNotchToolNum(byte notch)
    {
        // Returns how many of the matching row's tool item the player holds in ssItemData. If that
        // item is absent, the scan goes on and ends at 0.
        if (m_bagInfoPara.astPunchHoleCfg != null)
        {
            for (int index = 0; index < m_bagInfoPara.astPunchHoleCfg.Length; index++)
            {
                if (m_bagInfoPara.astPunchHoleCfg[index].bHoleFlg == notch)
                {
                    if (ssItemData.m_ItemList.ContainsKey(m_bagInfoPara.astPunchHoleCfg[index].dwNeedItemID))
                    {
                        return (uint)ssItemData.m_ItemList[m_bagInfoPara.astPunchHoleCfg[index].dwNeedItemID].Count;
                    }
                }
            }
        }

        return 0;
    }
    #endregion

    #region Gem Data Manager

    public GemInfo GetOwnGemInfo(ulong instanceID)
    {
        // Returns the owned gem entry or null; as in GetGemDesc, id 0 misses without a warning.
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            return m_ownGemsData[instanceID];
        }
        else
        {
            if (instanceID != 0)
            {
                ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in GetOwnGemInfo", instanceID));
            }
        }

        return null;
    }

    public bool IsGemMounted(ulong instanceID)
    {
        // A gem counts as mounted when dwCurVehicleID is non-zero. Unknown ids return false.
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            return m_ownGemsData[instanceID].gemServerInfo.dwCurVehicleID != 0;
        }
        else
        {
            if (instanceID != 0)
            {
                ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in IsGemMounted", instanceID));
            }
        }
        return false;
    }

    public void ChangeGem(GameObject trigger)
    {
        // Needs at least one selected gem. If the first selected gem is the one already in the
        // current notch (m_curSelGemInstanceID), the press takes it off; any other selection is
        // mounted.
        if (m_bagSelectedList.m_gemsList.Count > 0)
        {
            if (m_curSelGemInstanceID == m_bagSelectedList.m_gemsList[0])
            {
                GemsTakeoffRequest();
            }
            else
            {
                GemsMountRequest();
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemChangeNoGemTips"));
        }
    }

    public void MountGem(GameObject trigger)
    {
        // Mounts the first selected gem, or shows a tip when nothing is selected.
        if (m_bagSelectedList.m_gemsList.Count > 0)
        {
            GemsMountRequest();
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemMountNoGemTips"));
        }
    }

    #endregion

    #region Gem GUI
    public ushort GetCarNotchFlag(byte carRate)
    {
        SSRes.VehicleJewelParam vehicleJewelParam = null;
        ushort notchInfo = 0;
        // Packs two per-rate bit masks into one ushort, with bOwnHoleFlag in the high byte and
        // bCanPunchFlag in the low byte. Example: 0x03 and 0x05 give 0x0305. An unknown rate
        // returns 0, so no notch bit is set.
        if (m_gemsVehicleParamData.TryGetValue(carRate, out vehicleJewelParam))
        {
            notchInfo = (ushort)((vehicleJewelParam.bOwnHoleFlag << 8) | vehicleJewelParam.bCanPunchFlag);
        }
        return notchInfo;
    }

    public byte GetGemVehicleLevelLimit(byte nativeRate, byte upgradedRate)
    {
        // upgradedRate 0 to 3 picks the C, B, A or S column of the native rate's row, and other
        // values log and return 0. The row is indexed directly, so a nativeRate missing from the
        // table throws KeyNotFoundException.
        switch (upgradedRate)
        {
            case 0:
                return m_gemsVehicleLevelLimitData[nativeRate].bRateCLvl;
            case 1:
                return m_gemsVehicleLevelLimitData[nativeRate].bRateBLvl;
            case 2:
                return m_gemsVehicleLevelLimitData[nativeRate].bRateALvl;
            case 3:
                return m_gemsVehicleLevelLimitData[nativeRate].bRateSLvl;
            default:
                {
                    ssLogger.LogWarning(string.Format("[GemsDebug] : Can't get Gem Vehicle Level Limit (Native Rate is {0})", nativeRate));
                    return 0;
                }
        }
    }

    public Color GetQualityColor(byte quality, QualityColorPart part)
    {
        // Without a colour table, every quality renders white.
        if (QualityColorConfig == null)
        {
            return new Color(1, 1, 1);
        }

        // Folds quality into five buckets: values above 10 become 0, 0 to 2 stay as they are, 3 to
        // 6 become 3 and 7 to 10 become 4. Example: quality 5 uses bucket 3, 9 uses bucket 4 and
        // 12 uses bucket 0. Each inner array therefore needs at least five colours.
        if (quality > 10)
        {
            quality = 0;
        }

        if (quality >= 3 && quality <= 6)
        {
            quality = 3;
        }

        if (quality >= 7 && quality <= 10)
        {
            quality = 4;
        }

        return QualityColorConfig[(byte)part][quality];
    }

    public string GetQualityExtraLevel(byte quality)
    {
        // Gives the step inside a colour bucket: 4 to 6 show +1 to +3, and 8 to 10 show +1 to +3.
        // Qualities 3, 7 and all others show nothing. Example: quality 5 and quality 9 both give
        // +2, on different bucket colours.
        if (quality >= 4 && quality <= 6)
        {
            return string.Format("+{0}", quality - 3);
        }

        if (quality >= 8 && quality <= 10)
        {
            return string.Format("+{0}", quality - 7);
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds display text for one gem stat by adding the level row's value to the quality row's
    /// value. Each row contributes only its first positive field in a fixed order, and that field's
    /// position gives the type code 1 to 15. Unit text comes only from the level row, so a gem
    /// without a level row gets no unit.
    /// </summary>
    public string GetGemAttribute(uint id, byte level, byte quality, bool needPrefix = true)
    {
        byte attributeTypeLevel = 0;
        byte attributeTypeQuality = 0;
        float attributeValueLevel = 0;
        float attributeValueQuality = 0;
        string unit = string.Empty;
        if (m_gemsLevelData.ContainsKey(id) && m_gemsLevelData[id].ContainsKey(level))
        {
            if (m_gemsLevelData[id][level].dwComboScore > 0)
            {
                // Most stats are stored per mille and shown as percent; a dwComboScore of 25
                // becomes 2.5%.
                attributeValueLevel = m_gemsLevelData[id][level].dwComboScore / 1000f * 100f;
                attributeTypeLevel = 1;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwMileageScore > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwMileageScore / 1000f * 100f;
                attributeTypeLevel = 2;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwCheckPointScore > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwCheckPointScore / 1000f * 100f;
                attributeTypeLevel = 3;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwDestroyScore > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwDestroyScore / 1000f * 100f;
                attributeTypeLevel = 4;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwAdditionGold > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwAdditionGold / 1000f * 100f;
                attributeTypeLevel = 5;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwComboGold > 0)
            {
                // Shown as a plain count, with no scaling.
                attributeValueLevel = m_gemsLevelData[id][level].dwComboGold;
                attributeTypeLevel = 6;
                unit = "个";
            }
            else if (m_gemsLevelData[id][level].dwMaxSpeed > 0)
            {
                // Divided by 1000 and multiplied by 3.6; 5000 becomes 18 Km/h.
                attributeValueLevel = m_gemsLevelData[id][level].dwMaxSpeed / 1000f * 3.6f;
                attributeTypeLevel = 7;
                unit = "Km/h";
            }
            else if (m_gemsLevelData[id][level].dwChangeSubTrackSpeed > 0)
            {
                // Divided by 200; 400 becomes 2 m/s.
                attributeValueLevel = m_gemsLevelData[id][level].dwChangeSubTrackSpeed / 200f;
                attributeTypeLevel = 8;
                unit = "m/s";
            }
            else if (m_gemsLevelData[id][level].dwAccelSpeed > 0)
            {
                // Divided by 1000 only; 1500 becomes 1.5 Km/s.
                attributeValueLevel = m_gemsLevelData[id][level].dwAccelSpeed / 1000f;
                attributeTypeLevel = 9;
                unit = "Km/s";
            }
            else if (m_gemsLevelData[id][level].dwCheckPointGas > 0)
            {
                // Stored per ten thousand, unlike the per-mille stats above; 150 becomes 1.5%. The
                // emergency gas, ghost, boost and double-pick stats below use the same scale.
                attributeValueLevel = m_gemsLevelData[id][level].dwCheckPointGas / 10000f * 100f;
                attributeTypeLevel = 10;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwExtraGas > 0)
            {
                // Extra gas uses the per-mille scale, so 15 becomes 1.5%.
                attributeValueLevel = m_gemsLevelData[id][level].dwExtraGas / 1000f * 100f;
                attributeTypeLevel = 11;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwEmergencyGas > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwEmergencyGas / 10000f * 100f;
                attributeTypeLevel = 12;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwComboTriggerGhost > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwComboTriggerGhost / 10000f * 100f;
                attributeTypeLevel = 13;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwHitTrunkTriggerBoost > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwHitTrunkTriggerBoost / 10000f * 100f;
                attributeTypeLevel = 14;
                unit = "%";
            }
            else if (m_gemsLevelData[id][level].dwDoublePickGold > 0)
            {
                attributeValueLevel = m_gemsLevelData[id][level].dwDoublePickGold / 10000f * 100f;
                attributeTypeLevel = 15;
                unit = "%";
            }
        }

        // The quality row uses the same order and scaling, so its value can be summed with the
        // level value. It sets no unit of its own.
        if (m_gemsQualityParamdData.ContainsKey(id) && m_gemsQualityParamdData[id].ContainsKey(quality))
        {
            if (m_gemsQualityParamdData[id][quality].dwComboScore > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwComboScore / 1000f * 100f;
                attributeTypeQuality = 1;
            }
            else if (m_gemsQualityParamdData[id][quality].dwMileageScore > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwMileageScore / 1000f * 100f;
                attributeTypeQuality = 2;
            }
            else if (m_gemsQualityParamdData[id][quality].dwCheckPointScore > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwCheckPointScore / 1000f * 100f;
                attributeTypeQuality = 3;
            }
            else if (m_gemsQualityParamdData[id][quality].dwDestroyScore > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwDestroyScore / 1000f * 100f;
                attributeTypeQuality = 4;
            }
            else if (m_gemsQualityParamdData[id][quality].dwAdditionGold > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwAdditionGold / 1000f * 100f;
                attributeTypeQuality = 5;
            }
            else if (m_gemsQualityParamdData[id][quality].dwComboGold > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwComboGold;
                attributeTypeQuality = 6;
            }
            else if (m_gemsQualityParamdData[id][quality].dwMaxSpeed > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwMaxSpeed / 1000f * 3.6f;
                attributeTypeQuality = 7;
            }
            else if (m_gemsQualityParamdData[id][quality].dwChangeSubTrackSpeed > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwChangeSubTrackSpeed / 200f;
                attributeTypeQuality = 8;
            }
            else if (m_gemsQualityParamdData[id][quality].dwAccelSpeed > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwAccelSpeed / 1000f;
                attributeTypeQuality = 9;
            }
            else if (m_gemsQualityParamdData[id][quality].dwCheckPointGas > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwCheckPointGas / 10000f * 100f;
                attributeTypeQuality = 10;
            }
            else if (m_gemsQualityParamdData[id][quality].dwExtraGas > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwExtraGas / 1000f * 100f;
                attributeTypeQuality = 11;
            }
            else if (m_gemsQualityParamdData[id][quality].dwEmergencyGas > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwEmergencyGas / 10000f * 100f;
                attributeTypeQuality = 12;
            }
            else if (m_gemsQualityParamdData[id][quality].dwComboTriggerGhost > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwComboTriggerGhost / 10000f * 100f;
                attributeTypeQuality = 13;
            }
            else if (m_gemsQualityParamdData[id][quality].dwHitTrunkTriggerBoost > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwHitTrunkTriggerBoost / 10000f * 100f;
                attributeTypeQuality = 14;
            }
            else if (m_gemsQualityParamdData[id][quality].dwDoublePickGold > 0)
            {
                attributeValueQuality = m_gemsQualityParamdData[id][quality].dwDoublePickGold / 10000f * 100f;
                attributeTypeQuality = 15;
            }
        }

        // Refuses to sum different stats. When the quality row's stat differs from the level
        // row's, including a missing level row (type 0), the result is empty text and an error
        // log. A missing quality row is accepted and shows the level value alone.
        if (attributeTypeQuality != 0 && attributeTypeLevel != attributeTypeQuality)
        {
            ssLogger.LogErrorFinalDistribution(string.Format(
                "[GemsDebug] : Level and Quality Attribute type ({3} , {4}) is different in GetGemAttribute (id = {0} , quality = {1} , level = {2})!"
                , id, quality, level, attributeTypeLevel, attributeTypeQuality));
            return string.Empty;
        }

        if (needPrefix)
        {
            // The 0.## format keeps at most two decimals; 2.5 + 1.25 shows +3.75. The prefix is
            // the localized text for GemAttributeType_ followed by the level type code.
            return string.Format("{0} +{1:0.##}{2}",
            Localization.instance.Get(string.Format("GemAttributeType_{0}", attributeTypeLevel)), attributeValueLevel + attributeValueQuality, unit);
        }
        else
        {
            return string.Format("+{0:0.##}{1}", attributeValueLevel + attributeValueQuality, unit);
        }
    }
    #endregion
    #region Advance Condition Check
    /// <summary>
    /// Returns true only when the gem's level has reached its quality's bLvlUpperLimit and a row
    /// for the next quality exists. Example: quality 2 with limit 20 and level 20 returns true if
    /// quality 3 has a row; at the top quality it stays false.
    /// </summary>
    public bool CanAdvanceByLevel(ulong instanceID)
    {
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            //check whether up to level limit
            byte curQuality = m_ownGemsData[instanceID].gemServerInfo.bStoneQuality;
            SSRes.JewelParam jewelParamNext = null;
            // TryGetValue leaves jewelParamNext null when no next quality exists; the byte cast
            // wraps quality 255 to 0.
            m_gemsParamData.TryGetValue((byte)(curQuality + 1), out jewelParamNext);
            if (m_gemsParamData.ContainsKey(curQuality))
            {
                return m_ownGemsData[instanceID].level >= m_gemsParamData[curQuality].bLvlUpperLimit && jewelParamNext != null;
            }
            else
            {
                ssLogger.LogErrorFinalDistribution(string.Format("[GemsDebug] : Can't find quality ({0}) for gem (InstanceID:{1})", curQuality, instanceID));
            }
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in CanAdvanceByLevel", instanceID));
        }
        return false;
    }

    public bool CanAdvanceByCond(ulong instanceID)
    {
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            // Material checks run only after CanAdvanceByLevel, which also guarantees the current
            // quality row exists, so curQualityParam is non-null below.
            if (CanAdvanceByLevel(instanceID))
            {
                //check whether need enough material
                SSRes.JewelParam curQualityParam = GetGemParam(m_ownGemsData[instanceID].gemServerInfo.bStoneQuality);
                SSRes.JewelParam nextQualityParam = GetGemParam((byte)(m_ownGemsData[instanceID].gemServerInfo.bStoneQuality + 1));
                if (nextQualityParam == null)
                {
                    return false;
                }

                // A positive bNeedJewelNum takes priority. It counts other unmounted gems of the
                // same jewel id within the configured quality range, and the item slots are then
                // ignored.
                if (curQualityParam.bNeedJewelNum > 0)
                {//priority
                    if (GetGemsNumByQualityFilterForAdvance(
                              instanceID,
                              curQualityParam.bJewelLowQuality,
                              curQualityParam.bJewelHighQuality) < curQualityParam.bNeedJewelNum)
                    {
                        return false;
                    }
                }
                else
                {
                    // Slots with a zero id or zero amount are skipped. A single short or missing
                    // item fails the whole check.
                    for (int index = 0; index < curQualityParam.NeedItemID.Length; index++)
                    {
                        if (curQualityParam.NeedItemID[index] > 0
                            && curQualityParam.szNeedItemValue[index] > 0)
                        {
                            // An item outside the advance set fails even if ssItemData holds it,
                            // so InitResourceData must rebuild the set after inventory changes.
                            if (advanceResourceList.Contains(curQualityParam.NeedItemID[index]))
                            {
                                if (ssItemData.m_ItemList.ContainsKey(curQualityParam.NeedItemID[index]))
                                {
                                    if (ssItemData.m_ItemList[curQualityParam.NeedItemID[index]].Count < curQualityParam.szNeedItemValue[index])
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    ssLogger.LogErrorFinalDistribution(string.Format("[GemsDebug] : Advance Resource is not identical (id = {0}).",
                                                 curQualityParam.NeedItemID[index]));
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in CanAdvanceByCond", instanceID));
            return false;
        }
        return true;
    }

    public uint GetGemsNumByQualityFilterForAdvance(ulong instanceID, byte low, byte high, bool bFilterHasMount = true)
    {
        // Counts owned gems other than the target that share its jewel id and have a quality
        // within low to high, inclusive. The target is read with the indexer inside the loop, so
        // instanceID must be owned whenever any gem exists. Example: three same-id gems of quality
        // 1, 2 and 3, with the quality 2 gem mounted, and range 1 to 2: the count is 1 with the
        // mount filter and 2 without it.
        uint num = 0;
        foreach (GemInfo gemInfo in m_ownGemsData.Values)
        {
            if (instanceID != gemInfo.gemServerInfo.ullInstanceID
                && gemInfo.gemServerInfo.bStoneQuality >= low
                && gemInfo.gemServerInfo.bStoneQuality <= high
                && gemInfo.gemServerInfo.dwJEWELID == m_ownGemsData[instanceID].gemServerInfo.dwJEWELID)
            {
                if (bFilterHasMount)
                {
                    if (gemInfo.gemServerInfo.dwCurVehicleID == 0)
                    {
                        num++;
                    }
                }
                else
                {
                    num++;
                }
            }
        }

        return num;
    }

    public bool CanUpgrade(ulong instanceID)
    {
        // A gem at its quality's level cap must advance first, so it cannot upgrade.
        if (CanAdvanceByLevel(instanceID))
        {
            return false;
        }

        if (m_ownGemsData.ContainsKey(instanceID))
        {
            // It can upgrade whenever a row exists for the next level of its jewel id. The byte
            // cast wraps level 255 to 0.
            SSRes.JewelLevel jewelLevel = GetGemLevelInfo(m_ownGemsData[instanceID].gemServerInfo.dwJEWELID, (byte)(m_ownGemsData[instanceID].level + 1));
            if (jewelLevel != null)
            {
                return true;
            }
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in CanUpgrade", instanceID));
        }
        return false;
    }

    public bool IsRightGem(ulong instanceID)
    {
        // Returns true when the owned gem's jewel id has a description row; an unknown instance
        // logs and returns false.
        if (m_ownGemsData.ContainsKey(instanceID))
        {
            if (m_gemsDescData.ContainsKey(m_ownGemsData[instanceID].gemServerInfo.dwJEWELID))
            {
                return true;
            }
        }
        else
        {
            ssLogger.LogWarning(string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in CanUpgrade", instanceID));
        }
        return false;
    }

    #endregion

    public bool IsEnableRedPoint()
    {
        // Scans every vehicle that has a VehicleParam row and turns the red point on when any
        // notch has an action. The checks run in this order per notch index. First, the notch can
        // be punched by the GetCarNotchFlag bit, is not turned on, and a punch tool is held.
        // Second, the notch is on and empty, and an unmounted gem of type index + 1 exists. Third,
        // the mounted gem passes CanAdvanceByCond.
        bool isEnable = false;
        ushort notchFlag = 0;
        SSRes.VehicleParam vehicleParam = null;
        foreach (ssVehicleInfo curCar in ssVehicleData.m_VehicleList.Values)
        {
            if (ssPlayerProfile.Instance.m_VehicleData.TryGetValue(curCar.ID, out vehicleParam))
            {
                notchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)vehicleParam.chRate);
                for (int index = 0; index < curCar.m_gemsInstanceIDs.Length; index++)
                {
                    // Worked bit test: with notch flag 0x0305 and index 2, 0x0305 >> 2 is 0xC1,
                    // whose low bit is 1, so the first condition's flag part holds for notch 2.
                    if (((byte)(notchFlag >> index) & 1) == 1
                        && ((byte)(curCar.m_gemsNotchTurnOnFlag >> index) & 1) == 0
                        && GemsDataManager.Instance.GetPunchNotchToolNum((byte)index) > 0)
                    {
                        // The break leaves only the notch loop. Remaining vehicles are still
                        // scanned, but the result is already true.
                        isEnable = true;
                        break;
                    }

                    if ((((byte)(curCar.m_gemsNotchTurnOnFlag >> index) & 1) == 1
                        && curCar.m_gemsInstanceIDs[index] == 0
                        && GemsDataManager.Instance.GetGemsNumByNothType((byte)index, true) > 0))//gems can be equiped
                    {
                        isEnable = true;
                        break;
                    }

                    if (curCar.m_gemsInstanceIDs[index] > 0
                        && GemsDataManager.Instance.CanAdvanceByCond(curCar.m_gemsInstanceIDs[index]))
                    {
                        isEnable = true;
                        break;
                    }
                }
            }
        }
        return isEnable;
    }

    #region Gem Event
    public static void CheckGemsFileUpdate(Protocol.PromptInfo promptInfo, ssPlayerProfile.NetTaskType type, Protocol.ENMCLIENTERRORCODE errcode)
    {
        MenuPopUp.DelegateOKCancelCallBack ok = null;
        // When the prompt carries the expected config-mismatch code, the popup's OK button is
        // wired to relogin. The last two prompt arguments are read as the new file version and
        // then the file name, and both go to CheckFileAndUpdate.
        if ((Protocol.ENMCLIENTERRORCODE)promptInfo.wID == errcode)
        {
            ok = ssPlayerInfo.Relogin;
            Protocol.ArgList args = promptInfo.stArgs;
            string fileName = string.Empty;
            uint fileVersion = 0;
            // With fewer than two arguments, version 0 and an empty name are passed.
            if (args.bNum >= 2)
            {
                fileVersion = args.astArgs[args.bNum - 2].stValue.dwUintValue;
                fileName = StringUtility.UTF8BytesToString(ref args.astArgs[args.bNum - 1].stValue.stStringValue.szValue);

            }
            ssPlayerProfile.CheckFileAndUpdate(type, fileVersion, fileName);
        }
        // The popup is shown in every case, without an OK callback when the code differs.
        MenuPopUp.Create(MenuPopUp.eStyle.Done, ok, null, ssUtil.GetTipsString(promptInfo));
    }

    private void ErrorHandler(CSMsgResult result, Protocol.PromptInfo promptInfo)
    {
        string tips = string.Empty;
        // Turns a failed response into one popup. promptInfo is read only in the NoError case,
        // which is why callers pass null with transport failures.
        switch (result)
        {
            case CSMsgResult.NoError:
                {
                    // The three table version mismatches go to CheckGemsFileUpdate with their
                    // table type and return, because that method shows its own popup.
                    if ((Protocol.ENMCLIENTERRORCODE)promptInfo.wID == Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWEL_DEF_DIR_VER_NOT_MATCH)
                    {
                        CheckGemsFileUpdate(promptInfo, ssPlayerProfile.NetTaskType.JewelLvel, Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWEL_DEF_DIR_VER_NOT_MATCH);
                        return;
                    }
                    else if ((Protocol.ENMCLIENTERRORCODE)promptInfo.wID == Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWELMATERIAL_DEF_DIR_VER_NOT_MATCH)
                    {
                        CheckGemsFileUpdate(promptInfo, ssPlayerProfile.NetTaskType.JewelDropMaterial, Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWELMATERIAL_DEF_DIR_VER_NOT_MATCH);
                        return;
                    }
                    else if ((Protocol.ENMCLIENTERRORCODE)promptInfo.wID == Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWEL_DEF_DIR_PARA_VER_NOT_MATCH)
                    {
                        CheckGemsFileUpdate(promptInfo, ssPlayerProfile.NetTaskType.JewelParam, Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_JEWEL_DEF_DIR_PARA_VER_NOT_MATCH);
                        return;
                    }
                    else if ((Protocol.ENMCLIENTERRORCODE)promptInfo.wID == Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_ADVANCE_JEWEL_INFO_EXPIRED)
                    {
                        // Re-requests bag info but does not return, so the server tip still
                        // appears below.
                        GetGemsBagInfoRequest();
                    }
                    else if ((ushort)promptInfo.wID == (ushort)Protocol.ENMCLIENTERRORCODE.ENM_CLIENTERRORCODE_ENLARGE_WAREHOUSE_CONFIG_EXPIRED)
                    {
                        // An expired enlarge config reopens the extend prompt with the server's
                        // formatted tip instead of a plain popup.
                        ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(promptInfo.wID));
                        return;
                    }
                    tips = ssUtil.GetTipsString(promptInfo);
                    break;
                }
            case CSMsgResult.MsgTimeOut:
                tips = Localization.instance.Get("MsgTimeOut");
                break;
            case CSMsgResult.NetworkError:
                tips = Localization.instance.Get("NetworkError");
                break;
            case CSMsgResult.InternalError:
                tips = Localization.instance.Get("InternalError");
                break;
        }

        // Result values not listed above leave tips empty, so an empty Done popup is shown.
        MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, tips);
    }

    private bool ConsumeCheck(uint gold, uint trophy)
    {
        // Gold is checked before trophy, so at most one shortfall popup appears. Each popup offers
        // the matching charge callback with both amounts as format arguments, and false tells the
        // caller to send nothing.
        if (gold > ssPlayerInfo.Gold)
        {
            object[] args = { gold, trophy };
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"), args);
            return false;
        }

        if (trophy > ssPlayerInfo.Trophy)
        {
            object[] args = { gold, trophy };
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"), args);
            return false;
        }
        return true;
    }

    public void GemsPunchRequest()
    {
        // Sends a punch for the selected car and notch, taking the item id and amount from the
        // first punch-hole row whose bHoleFlg equals the notch type. If the config is missing or
        // no row matches, nothing is sent and no tip appears. No loading overlay is created here,
        // and GemsPunchRespond releases none.
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_PUNCH);
        Protocol.CSReqPunchPara para = req.stMsgPara.stCSReqPunchPara;
        para.dwVehicleID = m_curSelCarNativeID;
        para.bJewelHoleType = m_curSelNotchType;
        if (m_bagInfoPara.astPunchHoleCfg != null)
        {
            for (int index = 0; index < m_bagInfoPara.astPunchHoleCfg.Length; index++)
            {
                if (m_curSelNotchType == m_bagInfoPara.astPunchHoleCfg[index].bHoleFlg)
                {
                    para.dwItemIDForPunch = m_bagInfoPara.astPunchHoleCfg[index].dwNeedItemID;
                    para.dwItemValueForPunch = m_bagInfoPara.astPunchHoleCfg[index].dwNeedItemValue;
                    Network.Instance.SendCSMsg(ref req, GemsPunchRespond);
                    break;
                }
            }
        }
    }

    private void GemsPunchRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        // On success the vehicle refit info is applied first, then each consumed item is
        // reconciled before the UI refreshes.
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResPunchPara para = msg.stMsgPara.stCSResPunchPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                ssVehicleData.UpdataVehicleRefitInfo(para.stCurVehicleRefitInfo);
                for (int index = 0; index < para.stItemUseInfoArray.bNum; index++)
                {
                    // Consumed instance items are gems, so they leave the owned table.
                    if (para.stItemUseInfoArray.astItemUseInfo[index].bIsInstanceItem > 0)
                    {
                        m_ownGemsData.Remove(para.stItemUseInfoArray.astItemUseInfo[index].ullInstanceID);
                    }
                    else
                    {
                        if (ssItemData.m_ItemList.ContainsKey(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID))
                        {
                            // Stackable items take the server's remaining count and lose one
                            // m_upgradeResourceList entry per used unit, keeping that list at one
                            // entry per unit. Example: with 5 held, dwUseValue 2 and dwRemainValue
                            // 3, the count becomes 3 and two entries are removed.
                            ssItemData.m_ItemList[para.stItemUseInfoArray.astItemUseInfo[index].dwItemID].Count = (int)para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue;
                            for (int jndex = 0; jndex < para.stItemUseInfoArray.astItemUseInfo[index].dwUseValue; jndex++)
                            {
                                m_upgradeResourceList.Remove(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID);
                            }
                        }
                        else
                        {
                            ssLogger.LogWarning(
                                string.Format("[GemsDebug] : Server respond a error itemID({0}) in GemsUpgradeRespond.",
                                para.stItemUseInfoArray.astItemUseInfo[index].dwItemID)
                            );
                        }
                    }
                }

                ViewGarage.Instance.RefreshCurrentUI();
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    private void GemsMountRequest()
    {
        // Mounts the first selected gem into the current car's selected notch. The jewel id comes
        // from the owned table, so a selected id that is not owned is logged and nothing is sent.
        if (m_bagSelectedList.m_gemsList.Count > 0)
        {
            if (m_ownGemsData.ContainsKey(m_bagSelectedList.m_gemsList[0]))
            {
                Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_UHTTPCLIENT_REQ_MOUNTJEWEL);
                Protocol.CSReqMountJewelPara para = req.stMsgPara.stCSReqMountJewelPara;
                para.ullInstanceID = m_bagSelectedList.m_gemsList[0];
                para.dwJewelID = m_ownGemsData[para.ullInstanceID].gemServerInfo.dwJEWELID;
                para.dwVehicleID = m_curSelCarNativeID;
                para.bJewelHoleType = m_curSelNotchType;
                Network.Instance.SendCSMsg(ref req, GemsMountRespond);
                // The loading overlay created here is released first thing in GemsMountRespond, on
                // every result.
                MenuLoading.Create(string.Empty);
                ssLogger.Log(string.Format("[GemsDebug] : GemsMountRequest({0},{1},{2},{3})", para.ullInstanceID, para.dwJewelID, para.dwVehicleID, para.bJewelHoleType));
            }
            else
            {
                ssLogger.LogErrorFinalDistribution(
                    string.Format("[GemsDebug] : Can't find gem (InstanceID:{0}) in GemsMountRequest", m_bagSelectedList.m_gemsList[0])
                    );
            }
        }
        else
        {
            ssLogger.LogWarning("[GemsDebug] : Need a gem for GemsMountRequest!");
        }
    }

    private void GemsMountRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResMountJewelPara para = msg.stMsgPara.stCSResMountJewelPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Each returned jewel record already in the owned table is rebuilt with its level
                // recomputed from exp; unknown ids are only logged.
                for (byte index = 0; index < para.bJewelNum; index++)
                {
                    if (m_ownGemsData.ContainsKey(para.astCurJewelInfo[index].ullInstanceID))
                    {
                        m_ownGemsData[para.astCurJewelInfo[index].ullInstanceID] = GemInfo.Create(para.astCurJewelInfo[index], GetGemLevel(para.astCurJewelInfo[index].dwJEWELID, para.astCurJewelInfo[index].ullExp));
                    }
                    ssLogger.Log(string.Format("[GemsDebug] : GemsMountRespond(Num={0}, InstanceID={1},VehicleID={2})",
                        para.bJewelNum, para.astCurJewelInfo[index].ullInstanceID, para.astCurJewelInfo[index].dwCurVehicleID));
                }
                ssVehicleData.UpdataVehicleRefitInfo(para.stCurVehicleInfo);
                // The combat value setter sends its own refresh requests when the value changed.
                CurrentCombatValue = para.dwCurCombatValue;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    public void GemsTakeoffRequest()
    {
        // Takes m_curSelGemInstanceID off the current car's selected notch. With no gem selected
        // (0), it only logs.
        if (m_curSelGemInstanceID > 0)
        {
            Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_TAKEOFFJEWEL);
            Protocol.CSReqTakeOffJewelPara para = req.stMsgPara.stCSReqTakeOffJewelPara;
            para.ullInstanceID = m_curSelGemInstanceID;
            para.dwVehicleID = m_curSelCarNativeID;
            para.bJewelHoleType = m_curSelNotchType;

            Network.Instance.SendCSMsg(ref req, GemsTakeoffRespond);
            MenuLoading.Create(string.Empty);
            ssLogger.Log(string.Format("[GemsDebug] : GemsTakeoffRequest({0},{1},{2})", m_curSelGemInstanceID, m_curSelCarNativeID, m_curSelNotchType));
        }
        else
        {
            ssLogger.Log("Need select a gem for GemsTakeoffRequest!");
        }
    }

    private void GemsTakeoffRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResTakeOffJewelPara para = msg.stMsgPara.stCSResTakeOffJewelPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (m_ownGemsData.ContainsKey(para.stCurJewelInfo.ullInstanceID))
                {
                    // Rebuilds the returned gem entry with its level recomputed, then clears the
                    // current gem selection so the notch reads as empty.
                    m_ownGemsData[para.stCurJewelInfo.ullInstanceID] = GemInfo.Create(para.stCurJewelInfo, GetGemLevel(para.stCurJewelInfo.dwJEWELID, para.stCurJewelInfo.ullExp));
                }
                ssVehicleData.UpdataVehicleRefitInfo(para.stCurVehicleInfo);
                GemsDataManager.Instance.m_curSelGemInstanceID = 0;
                CurrentCombatValue = para.dwCurCombatValue;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
                ssLogger.Log(string.Format("[GemsDebug] : UpdateAfterGemsTakeoff({0},{1})", para.stCurJewelInfo.ullInstanceID, para.stCurJewelInfo.dwCurVehicleID));
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    public void GemsUpgradeRequest()
    {

        // Feeds the selected gems and materials into the current gem. Nothing is sent unless the
        // selection is non-empty and the current gem is owned; an unowned current gem gives no
        // feedback.
        if (m_bagSelectedList.Count() > 0)
        {
            Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_UPGRADEJEWEL);
            Protocol.CSReqUpgradeJewelPara para = req.stMsgPara.stCSReqUpgradeJewelPara;
            if (m_ownGemsData.ContainsKey(m_curSelGemInstanceID))
            {
                para.ullInstanceID = m_curSelGemInstanceID;
                // Both counts are cast to byte and used to fill the protocol arrays, so the
                // selection must fit those arrays.
                para.bExpMaterialNum = (byte)m_bagSelectedList.m_resourceList.Count;
                para.bJewelNum = (byte)m_bagSelectedList.m_gemsList.Count;
                for (int index = 0; index < para.bJewelNum; index++)
                {
                    para.ExpJewelInstanceIDArray[index] = m_bagSelectedList.m_gemsList[index];
                }
                int resourceIndex = 0;
                // Materials are copied into consecutive slots in the dictionary's enumeration
                // order.
                foreach (Protocol.ItemValue material in m_bagSelectedList.m_resourceList.Values)
                {
                    para.astExpMaterialArray[resourceIndex++] = material;
                }
                // The local level and material table versions go with the request. The mismatch
                // codes handled in ErrorHandler map back to these same table types.
                para.dwExpMaterialVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.JewelDropMaterial);
                para.dwJewelLvlVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.JewelLvel);
                // The price comes from the row for the gem's current level, which must exist,
                // since its fields are read without a null check.
                SSRes.JewelLevel curUpgradeLevelInfo = GetGemLevelInfo(m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.dwJEWELID,
                                                                       m_ownGemsData[m_curSelGemInstanceID].level);

                para.dwPayGold = curUpgradeLevelInfo.dwUpgradeGold;
                para.dwPayTrophy = curUpgradeLevelInfo.dwUpgradeTrophy;
                para.dwJewelID = m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.dwJEWELID;
                // A failed ConsumeCheck stops here: nothing is sent and no loading overlay
                // appears.
                if (!ConsumeCheck(para.dwPayGold, para.dwPayTrophy))
                {
                    return;
                }

                Network.Instance.SendCSMsg(ref req, GemsUpgradeRespond);
                MenuLoading.Create(string.Empty);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemChooseMaterial"));
            ssLogger.Log("[GemsDebug] : Need select last one resource for GemsUpgradeRequest!");
        }
    }

    private void GemsUpgradeRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResUpgradeJewelPara para = msg.stMsgPara.stCSResUpgradeJewelPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (m_ownGemsData.ContainsKey(para.stCurJewelInfo.ullInstanceID))
                {
                    // Replaces the gem's server info and recomputes its level from the new exp
                    // before consumed items are reconciled.
                    m_ownGemsData[para.stCurJewelInfo.ullInstanceID].gemServerInfo = para.stCurJewelInfo;
                    m_ownGemsData[para.stCurJewelInfo.ullInstanceID].level = GetGemLevel(para.stCurJewelInfo.dwJEWELID, para.stCurJewelInfo.ullExp);
                    for (int index = 0; index < para.stItemUseInfoArray.bNum; index++)
                    {
                        if (para.stItemUseInfoArray.astItemUseInfo[index].bIsInstanceItem > 0)
                        {
                            m_ownGemsData.Remove(para.stItemUseInfoArray.astItemUseInfo[index].ullInstanceID);
                        }
                        else
                        {
                            if (ssItemData.m_ItemList.ContainsKey(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID))
                            {
                                ssItemData.m_ItemList[para.stItemUseInfoArray.astItemUseInfo[index].dwItemID].Count = (int)para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue;
                                for (int jndex = 0; jndex < para.stItemUseInfoArray.astItemUseInfo[index].dwUseValue; jndex++)
                                {
                                    m_upgradeResourceList.Remove(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID);
                                }
                            }
                            else
                            {
                                ssLogger.LogErrorFinalDistribution(
                                    string.Format("[GemsDebug] : Server respond a error itemID({0}) in GemsUpgradeRespond.",
                                    para.stItemUseInfoArray.astItemUseInfo[index].dwItemID)
                                );
                            }
                        }
                    }

                    // Money slot 0 is gold and slot 1 is trophy. Each is overwritten with the
                    // remaining value only when some of it was used.
                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                    {
                        ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;//update the gold after purchase
                    }

                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                    {
                        ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;//update the trophy after purchase
                    }

                    CurrentCombatValue = para.dwCurCombatValue;
                    // Listeners run before m_bagSelectedList.Clear, so they still see the consumed
                    // selection.
                    if (m_eventNotifier != null)
                    {
                        m_eventNotifier(EventNotifyType.GemUpgrade_Success);
                    }
                    m_bagSelectedList.Clear();
                }
                else
                {
                    // An unknown instance id only logs: no state changes and no event.
                    ssLogger.LogErrorFinalDistribution(
                          string.Format("[GemsDebug] : Server respond a error instanceID({0}) in GemsUpgradeRespond.",
                          para.stCurJewelInfo.ullInstanceID)
                    );
                }
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    public void GemsAdvanceRequest()
    {
        {
            Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_ADVANCEJEWEL);
            Protocol.CSReqAdvanceJewelPara para = req.stMsgPara.stCSReqAdvanceJewelPara;
            // Raises the current gem's quality, sending the selected gems and advance materials.
            // An unowned current gem sends nothing.
            if (m_ownGemsData.ContainsKey(m_curSelGemInstanceID))
            {
                para.ullInstanceID = m_curSelGemInstanceID;
                para.bAdvanceMaterialNum = (byte)m_bagSelectedList.m_resourceList.Count;
                para.bJewelNum = (byte)m_bagSelectedList.m_gemsList.Count;
                for (int index = 0; index < para.bJewelNum; index++)
                {
                    para.ExpJewelInstanceIDArray[index] = m_bagSelectedList.m_gemsList[index];
                }
                int resourceIndex = 0;
                foreach (Protocol.ItemValue material in m_bagSelectedList.m_resourceList.Values)
                {
                    para.astAdvanceMaterialArray[resourceIndex++] = material;
                    // The material copy stops after five entries.
                    if (resourceIndex >= 5)
                    {
                        break;
                    }
                }

                para.dwJewelParaVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.JewelParam);
                // The price comes from the current quality's JewelParam row, which must exist,
                // since its fields are read directly.
                SSRes.JewelParam curQualityParam = GetGemParam(m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.bStoneQuality);

                para.dwPayGold = curQualityParam.dwAdvanceGold;
                para.dwPayTrophy = curQualityParam.dwAdvanceTrophy;
                para.dwJewelID = m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.dwJEWELID;
                // A failed ConsumeCheck stops before sending, so no overlay is created.
                if (!ConsumeCheck(para.dwPayGold, para.dwPayTrophy))
                {
                    return;
                }

                Network.Instance.SendCSMsg(ref req, GemsAdvanceRespond);
                MenuLoading.Create(string.Empty);
            }
        }
    }

    private void GemsAdvanceRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResAdvanceJewelPara para = msg.stMsgPara.stCSResAdvanceJewelPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (m_ownGemsData.ContainsKey(para.ullInstanceID))
                {
                    // Only the quality field is patched; level and exp keep their cached values.
                    m_ownGemsData[para.ullInstanceID].gemServerInfo.bStoneQuality = para.bCurJewelQuality;
                    for (int index = 0; index < para.stItemUseInfoArray.bNum; index++)
                    {
                        if (para.stItemUseInfoArray.astItemUseInfo[index].bIsInstanceItem > 0)
                        {
                            m_ownGemsData.Remove(para.stItemUseInfoArray.astItemUseInfo[index].ullInstanceID);
                        }
                        else
                        {
                            if (ssItemData.m_ItemList.ContainsKey(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID))
                            {
                                ssItemData.m_ItemList[para.stItemUseInfoArray.astItemUseInfo[index].dwItemID].Count = (int)para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue;
                                // An advance item id leaves the set once none remain, which keeps
                                // CanAdvanceByCond from counting it.
                                if (para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue <= 0)
                                {
                                    m_advanceResourceList.Remove(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID);
                                }
                            }
                            else
                            {
                                ssLogger.LogErrorFinalDistribution(
                                    string.Format("[GemsDebug] : Server respond a error itemID({0}) in GemsAdvanceRespond.",
                                    para.stItemUseInfoArray.astItemUseInfo[index].dwItemID)
                                );
                            }
                        }
                    }

                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                    {
                        ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;//update the gold after purchase
                    }

                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                    {
                        ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;//update the trophy after purchase
                    }

                    // The selection is cleared before listeners run here, the opposite order to
                    // GemsUpgradeRespond.
                    m_bagSelectedList.Clear();
                    if (m_eventNotifier != null)
                    {
                        m_eventNotifier(EventNotifyType.GemAdvance_Success);
                    }
                    // Success returns early. Every other path, including an unknown instance or an
                    // error popup, falls through and raises GemAdvance_Fail.
                    return;
                }
                else
                {
                    ssLogger.LogErrorFinalDistribution(
                          string.Format("[GemsDebug] : Server respond a error instanceID({0}) in GemsAdvanceRespond.", para.ullInstanceID)
                    );
                }
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }

        if (m_eventNotifier != null)
        {
            m_eventNotifier(EventNotifyType.GemAdvance_Fail);
        }
    }

    public void UpdateGemsAttriPriceCfgPara(Protocol.CSResGetJewelAttriPriceCfgPara _para)
    {
        if (_para != null)
        {
            // Creates the config on first use, then overwrites version and price config.
            if (m_extraAttributeCfg == null)
            {
                m_extraAttributeCfg = new GemExtraAttributeCfg();
            }
            m_extraAttributeCfg.dwCurVersion = _para.dwCurVersion;
            m_extraAttributeCfg.extraAttriPriceCfg = _para.stJewelAttriPriceCfg;
            for (int index = 0; index < _para.bAttriNum; index++)
            {
                // Level rows are merged by bOwnAttriNum, so counts absent from a later payload
                // keep their old rows.
                m_extraAttributeCfg.extraAttriLevelCfg[_para.astJewelLvlWithAttriNumCfg[index].bOwnAttriNum] = _para.astJewelLvlWithAttriNumCfg[index];
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetJewelAttriPriceCfgPara is null");
        }
    }

    //Gem Attri Lock And Reset:validate the data and send request to server
    public void GemsAttriLockAndResetRequest()
    {
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_RESETLOCKJEWELATTRI);
        Protocol.CSReqResetAndLockJewelAttriPara para = req.stMsgPara.stCSReqResetAndLockJewelAttriPara;
        // Rerolls the current gem's extra attributes while keeping the locked ones.
        // m_extraAttributeCfg must already be loaded, because it is read without a null check.
        if (m_ownGemsData.ContainsKey(m_curSelGemInstanceID))
        {
            para.ullInstanceID = m_curSelGemInstanceID;
            para.dwJewelID = m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.dwJEWELID;
            para.dwVersion = m_extraAttributeCfg.dwCurVersion;
            int lockNum = m_extraAttriLockList.Count;
            // The price comes from the lock row whose bLockAttriNum equals the number of locked
            // attributes. When several rows match, the last wins; when none match, the cost fields
            // keep the values the message was built with.
            for (int index = 0; index < m_extraAttributeCfg.extraAttriPriceCfg.bLockJewelAttriCfgNum; index++)
            {
                if (m_extraAttributeCfg.extraAttriPriceCfg.astLockJewelAttriCfg[index].bLockAttriNum == lockNum)
                {
                    para.dwConsumeGold = m_extraAttributeCfg.extraAttriPriceCfg.astLockJewelAttriCfg[index].dwLockGold;
                    para.dwConsumeTrophy = m_extraAttributeCfg.extraAttriPriceCfg.astLockJewelAttriCfg[index].dwLockTrophy;
                }
            }
            // The first selected gem, if any, is sent as the consumed gem; 0 means none.
            para.ullConsumeJewelInsID = (m_bagSelectedList.m_gemsList.Count > 0 ? m_bagSelectedList.m_gemsList[0] : 0);

            // Every attribute index below bAttriNum lands in exactly one mask. Example: three
            // attributes with index 1 locked give a lock mask of 2 (binary 010) and a reset mask
            // of 5 (binary 101). Both masks are built with OR, so they rely on starting cleared.
            for (int index = 0; index < m_ownGemsData[m_curSelGemInstanceID].gemServerInfo.bAttriNum; index++)
            {
                if (m_extraAttriLockList.Contains((byte)index))
                {
                    para.bLockAttriFlag = (byte)(para.bLockAttriFlag | (1 << index));
                }
                else
                {
                    para.bResetAttriFlag = (byte)(para.bResetAttriFlag | (1 << index));
                }
            }
            if (ConsumeCheck(para.dwConsumeGold, para.dwConsumeTrophy))
            {
                // The reset mask is stored just before sending; a server rejection clears it
                // again.
                MenuResetAttriFlag = para.bResetAttriFlag;
                Network.Instance.SendCSMsg(ref req, GemsAttriLockAndResetRespond);
                MenuLoading.Create(string.Empty);
            }
        }
    }

    private void GemsAttriLockAndResetRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResResetAndLockJewelAttriPara para = msg.stMsgPara.stCSResResetAndLockJewelAttriPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (m_ownGemsData.ContainsKey(para.stCurJewelInfo.ullInstanceID))
                {
                    // On success the gem's server info is replaced wholesale and its cached level
                    // is not recomputed. Consumed items and money are then reconciled, the
                    // selection is cleared and the UI refreshed.
                    m_ownGemsData[para.stCurJewelInfo.ullInstanceID].gemServerInfo = para.stCurJewelInfo;
                    for (int index = 0; index < para.stItemUseInfoArray.bNum; index++)
                    {
                        if (para.stItemUseInfoArray.astItemUseInfo[index].bIsInstanceItem > 0)
                        {
                            m_ownGemsData.Remove(para.stItemUseInfoArray.astItemUseInfo[index].ullInstanceID);
                        }
                        else
                        {
                            if (ssItemData.m_ItemList.ContainsKey(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID))
                            {
                                ssItemData.m_ItemList[para.stItemUseInfoArray.astItemUseInfo[index].dwItemID].Count = (int)para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue;
                                if (para.stItemUseInfoArray.astItemUseInfo[index].dwRemainValue <= 0)
                                {
                                    m_advanceResourceList.Remove(para.stItemUseInfoArray.astItemUseInfo[index].dwItemID);
                                }
                            }
                            else
                            {
                                ssLogger.LogErrorFinalDistribution(
                                    string.Format("[GemsDebug] : Server respond a error itemID({0}) in GemsAttriLockAndResetRespond.",
                                    para.stItemUseInfoArray.astItemUseInfo[index].dwItemID)
                                );
                            }
                        }
                    }

                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                    {
                        ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;//update the gold after purchase
                    }

                    if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                    {
                        ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;//update the trophy after purchase
                    }

                    m_bagSelectedList.Clear();
                    ViewGarage.Instance.RefreshCurrentUI();
                }
                else
                {
                    ssLogger.LogErrorFinalDistribution(
                          string.Format("[GemsDebug] : Server respond a error instanceID({0}) in GemsAttriLockAndResetRespond.",
                          para.stCurJewelInfo.ullInstanceID)
                    );
                }
            }
            else
            {
                // A server rejection clears MenuResetAttriFlag; a transport failure leaves it set.
                MenuResetAttriFlag = 0;
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }

    }

    //get the gems bag data from server
    public void GetGemsBagInfoRequest()
    {
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_UHTTPCLIENT_REQ_WAREHOUSE_INFO);
        Protocol.CSReqGetWareHouseInfoPara para = req.stMsgPara.stReqGetWareHouseInfoPara;
        // Always sends version 0. The response's bNeedUpdate decides whether the cached bag config
        // is replaced.
        para.dwVersion = 0;
        Network.Instance.SendCSMsg(ref req, GetGemsBagInfoRespond);
        MenuLoading.Create(string.Empty);
    }

    private void GetGemsBagInfoRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResGetWareHouseInfoPara para = msg.stMsgPara.stResGetWareHouseInfoPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // With bNeedUpdate at 0, nothing changes, not even the sizes.
                if (para.bNeedUpdate > 0)
                {
                    if (m_bagInfoPara.astSTWareHouseOneLvlCfg != null)
                    {
                        m_bagInfoPara.astSTWareHouseOneLvlCfg = null;
                    }
                    // The tier array is rebuilt at the reported size, and the sizes are copied
                    // before RefreshBagExtendIndex compares tiers against the new max.
                    m_bagInfoPara.astSTWareHouseOneLvlCfg = new Protocol.STWareHouseOneLvlCfg[para.bWareHouseInfoNum];
                    m_bagInfoPara.dwCurVersion = para.dwCurVersion;
                    m_bagInfoPara.wJewelExpRatioAsExpMaterial = para.wJewelExpRatioAsExpMaterial;
                    for (int index = 0; index < para.bWareHouseInfoNum; index++)
                    {
                        m_bagInfoPara.astSTWareHouseOneLvlCfg[index] = para.astSTWareHouseOneLvlCfg[index];
                    }

                    m_bagInfoPara.dwCurSize = para.dwItemNumInWareHouse;
                    m_bagInfoPara.dwMaxSize = para.dwWareHouseSize;
                    RefreshBagExtendIndex();
                    if (para.bPunchHoleCfgNum > 0)
                    {
                        // The punch-hole array is allocated only on the first fill and is later
                        // overwritten slot by slot.
                        if (m_bagInfoPara.astPunchHoleCfg == null)
                        {
                            m_bagInfoPara.astPunchHoleCfg = new Protocol.STPunchHoleCfgCfg[para.bPunchHoleCfgNum];
                        }
                        for (int index = 0; index < para.bPunchHoleCfgNum; index++)
                        {
                            m_bagInfoPara.astPunchHoleCfg[index] = para.astPunchHoleCfg[index];
                        }
                    }
                    else
                    {
                        ssLogger.LogWarning("[GemsDebug] : PunchHoleCfgNum == 0 in GetGemsBagInfoRespond!");
                    }
                }
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    //Gem Bag extend
    public void ExtendGemsBag(string tips = null)
    {
        // Confirms buying the next tier chosen by RefreshBagExtendIndex. With no next tier (-1),
        // it only shows the reached-max tip.
        if (m_bagInfoPara.dwExtendIndex >= 0)
        {
            string cost = null;
            // The cost text uses gold when a gold price is set, otherwise trophy; with neither,
            // cost stays null.
            if (m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayGold > 0)
            {
                cost = string.Format(Localization.instance.Get("GemBagExtend_Gold"), m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayGold);
            }
            else if (m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayTrophy > 0)
            {
                cost = string.Format(Localization.instance.Get("GemBagExtend_Trophy"), m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayTrophy);
            }
            if (string.IsNullOrEmpty(tips))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ExtendGemsBagRequest, null,
                         Localization.instance.Get("GemsBagExtendConfirmTips"),
                         m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].wWareHouseSize, cost);
            }
            else
            {
                // A server-supplied tip is formatted with cost then size, the reverse of the
                // default tip's size then cost.
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ExtendGemsBagRequest, null,
                         tips, cost, m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].wWareHouseSize);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemsBagReachMaxTips"));
        }
    }

    private void ExtendGemsBagRequest()
    {
        // Runs from the confirm popup, so dwExtendIndex is the non-negative index already checked
        // in ExtendGemsBag. It sends the cached config version with that tier's size and prices.
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_UHTTPCLIENT_REQ_ENLARGEWAREHOUSE);
        Protocol.CSReqEnlargeWarehousePara para = req.stMsgPara.stCSReqEnlargeWarehousePara;
        para.dwVersion = m_bagInfoPara.dwCurVersion;
        para.stPriceAndWareHouseSize.wWareHouseSize = m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].wWareHouseSize;
        para.stPriceAndWareHouseSize.dwPayGold = m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayGold;
        para.stPriceAndWareHouseSize.dwPayTrophy = m_bagInfoPara.astSTWareHouseOneLvlCfg[m_bagInfoPara.dwExtendIndex].dwPayTrophy;
        if (!ConsumeCheck(para.stPriceAndWareHouseSize.dwPayGold, para.stPriceAndWareHouseSize.dwPayTrophy))
        {
            return;
        }

        Network.Instance.SendCSMsg(ref req, ExtendGemsBagRespond);
        MenuLoading.Create(string.Empty);
    }

    private void ExtendGemsBagRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResEnlargeWarehousePara para = msg.stMsgPara.stCSResEnlargeWarehousePara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Stores the new max size and money, then recomputes the extend index so the next
                // prompt offers the following tier.
                m_bagInfoPara.dwMaxSize = para.dwCurWareHouseSize;
                if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
                {
                    ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;//update the gold after purchase
                }
                if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
                {
                    ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;//update the trophy after purchase
                }
                RefreshBagExtendIndex();
                // The bag UI refreshes only while it is the current state; listeners and the top
                // navigation refresh in any state.
                if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEMS_BAG)
                {
                    ViewGarage.Instance.RefreshCurrentUI();
                }
                if (m_eventNotifier != null)
                {
                    m_eventNotifier(EventNotifyType.GemExtendBag_Success);
                }
                if (MenuComponent<MenuTopNav>.HasInstance)
                {
                    MenuComponent<MenuTopNav>.Refresh();
                }
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }
    #endregion

    #region Gem Sell

    public void UpdateSellPriceCfg(Protocol.CSResGetJewelMaterialPriceCfgPara _para)
    {
        if (_para != null)
        {
            // Creates the config on first use and copies the base price and per-level ratio.
            if (m_gemsAndResourcePriceCfg == null)
            {
                m_gemsAndResourcePriceCfg = new GemAndResourcePriceCfg();
            }
            m_gemsAndResourcePriceCfg.dwCfgVersion = _para.stJewelMaterialPriceCfg.dwCfgVersion;
            m_gemsAndResourcePriceCfg.dwJewelBasePrice = _para.stJewelMaterialPriceCfg.dwJewelBasePrice;
            m_gemsAndResourcePriceCfg.wJewelLevelRatio = _para.stJewelMaterialPriceCfg.wJewelLevelRatio;
            for (int index = 0; index < _para.stJewelMaterialPriceCfg.bMaterialNum; index++)
            {
                // Per-material sell prices merge by material id, so prices for materials absent
                // from a later payload remain.
                m_gemsAndResourcePriceCfg.resourcePriceList[_para.stJewelMaterialPriceCfg.astExperienceMaterialPrice[index].dwMaterialID]
                    = _para.stJewelMaterialPriceCfg.astExperienceMaterialPrice[index].dwSellPrice;
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetJewelMaterialPriceCfgPara is null");
        }
    }

    //send sell request
    public void SellRequest()
    {
        // Without price config, the player gets a tip and no request is sent.
        if (m_gemsAndResourcePriceCfg == null)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemPriceCfgError"));
            return;
        }

        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_UHTTPCLIENT_REQ_SELLJEWELANDMATERIAL);
        Protocol.CSReqSellJewelMaterialPara para = req.stMsgPara.stCSReqSellJewelMaterialPara;
        uint totalPrice = 0;
        // Gem and material counts are each capped at ten.
        para.bJewelNum = (m_bagSelectedList.m_gemsList.Count > 10) ? (byte)10 : (byte)m_bagSelectedList.m_gemsList.Count;
        for (int index = 0; index < para.bJewelNum; index++)
        {
            if (m_ownGemsData.ContainsKey(m_bagSelectedList.m_gemsList[index]))
            {
                para.astSellJewelInfo[index] = m_ownGemsData[m_bagSelectedList.m_gemsList[index]].gemServerInfo;
                // Each owned gem adds dwJewelBasePrice plus level times wJewelLevelRatio; base
                // 100, ratio 20 and level 3 give 160.
                totalPrice += (uint)(m_gemsAndResourcePriceCfg.dwJewelBasePrice + m_ownGemsData[m_bagSelectedList.m_gemsList[index]].level
                    * m_gemsAndResourcePriceCfg.wJewelLevelRatio);
            }
        }
        para.bMaterialNum = (m_bagSelectedList.m_resourceList.Count > 10) ? (byte)10 : (byte)m_bagSelectedList.m_resourceList.Count;
        int resourceIndex = 0;
        foreach (Protocol.ItemValue resource in m_bagSelectedList.m_resourceList.Values)
        {
            // Materials without a price row are logged and left out. Priced ones add sell price
            // times amount, so price 5 and amount 4 add 20.
            if (m_gemsAndResourcePriceCfg.resourcePriceList.ContainsKey(resource.dwItemID))
            {
                para.astItemArray[resourceIndex++] = resource;
                totalPrice += (uint)(m_gemsAndResourcePriceCfg.resourcePriceList[resource.dwItemID] * resource.iItemValue);
                // Stops once bMaterialNum priced materials have been placed.
                if (resourceIndex >= para.bMaterialNum)
                {
                    break;
                }
            }
            else
            {
                ssLogger.LogWarning(
                    string.Format("[GemsDebug] : Can't find price configure for {0}", resource.dwItemID)
                );
            }
        }
        // The total computed here is sent as dwTotalPrice.
        para.dwTotalPrice = totalPrice;
        Network.Instance.SendCSMsg(ref req, SellRespond);
        MenuLoading.Create(string.Empty);
    }

    private void SellRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResSellJewelMaterialPara para = msg.stMsgPara.stCSResSellJewelMaterialPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Removes sold gems, subtracts sold material amounts with the count clamped at 0,
                // and drops one resource list entry per sold unit.
                for (int index = 0; index < para.bSelledNum; index++)
                {
                    m_ownGemsData.Remove(para.astSelledJewelInfo[index].ullInstanceID);
                }

                for (int index = 0; index < para.bSelledMaterialNum; index++)
                {
                    if (ssItemData.m_ItemList.ContainsKey(para.astItemArray[index].dwItemID))
                    {
                        ssItemData.m_ItemList[para.astItemArray[index].dwItemID].Count -= para.astItemArray[index].iItemValue;
                        if (ssItemData.m_ItemList[para.astItemArray[index].dwItemID].Count <= 0)
                        {
                            ssItemData.m_ItemList[para.astItemArray[index].dwItemID].Count = 0;
                        }
                        for (int jndex = 0; jndex < para.astItemArray[index].iItemValue; jndex++)
                        {

                            m_upgradeResourceList.Remove(para.astItemArray[index].dwItemID);

                        }
                    }
                    else
                    {
                        ssLogger.LogErrorFinalDistribution(string.Format("[GemsDebug] : Server respond a error itemID({0}) in SellRespond.", para.astItemArray[index].dwItemID)
                        );
                    }
                }
                // Gold is set from the response's current total rather than from the computed
                // price.
                ssPlayerInfo.Gold = (int)para.dwCurGold;
                m_bagSelectedList.Clear();
                ViewGarage.Instance.RefreshCurrentUI();
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }
    #endregion

    #region Gem Data Protocol
    public void GemsDataRequest()
    {
        // Requests the full owned-gem list. The response replaces the table through
        // SetOwnGemsData.
        Protocol.CSMsg req = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_UHTTPCLIENT_REQ_GET_INSTANCE_JEWELINFO);
        Protocol.CSReqGetInstanceJewelInfo para = req.stMsgPara.stCSReqGetInstanceJewelInfo;
        Network.Instance.SendCSMsg(ref req, GemsDataRespond);
        MenuLoading.Create(string.Empty);
    }

    private void GemsDataRespond(CSMsgResult result, Protocol.CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.NoError)
        {
            Protocol.CSResGetInstanceJewelInfo para = msg.stMsgPara.stCSResGetInstanceJewelInfo;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                SetOwnGemsData(para.astJewelInfo, para.wJewelNum);
                // Each reported instance item should also appear among the jewels; any that does
                // not is only logged.
                for (int index = 0; index < para.wInstanceNum; index++)
                {
                    if (!m_ownGemsData.ContainsKey(para.astInstanceItemInfo[index].ullInstanceID))
                    {
                        ssLogger.LogWarning(string.Format("[GemsDebug] : data error (InstanceID = {0})", para.astInstanceItemInfo[index].ullInstanceID));
                    }
                }
            }
            else
            {
                ErrorHandler(result, para.stResultInfo);
            }
        }
        else
        {
            ErrorHandler(result, null);
        }
    }

    #endregion

    public void SetOwnGemsData(Protocol.JewelInfo[] gemsData, ushort num)
    {
        // Clears the table and rebuilds it from the first num records, keyed by instance id, with
        // level computed from exp. A repeated instance id keeps the last record, and reading
        // levels may trigger the lazy level table load.
        m_ownGemsData.Clear();
        for (int index = 0; index < num; index++)
        {
            m_ownGemsData[gemsData[index].ullInstanceID] = GemInfo.Create(gemsData[index], GetGemLevel(gemsData[index].dwJEWELID, gemsData[index].ullExp));
        }
    }

    public void InitResourceData()
    {
        // Rebuilds both resource lists from the current inventory. Items with ThingData type
        // ITEMUSETYPE_JEWELEXP are added once per unit held, so 3 units add three entries.
        // ITEMUSETYPE_JEWELPROTECT items are added once to the advance set, and items without
        // ThingData are logged and skipped.
        m_upgradeResourceList.Clear();
        m_advanceResourceList.Clear();
        foreach (uint itemId in ssItemData.m_ItemList.Keys)
        {
            if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(itemId))
            {
                if (ssPlayerProfile.Instance.m_ThingData[itemId].chType == (int)(Protocol.ITEMUSETYPE.ITEMUSETYPE_JEWELEXP))
                {
                    for (int index = 0; index < ssItemData.m_ItemList[itemId].Count; index++)
                    {
                        m_upgradeResourceList.Add(itemId);
                        ssLogger.Log(string.Format("Add Upgrade Resource id = {0}", itemId));
                    }
                }
                else if (ssPlayerProfile.Instance.m_ThingData[itemId].chType == (int)(Protocol.ITEMUSETYPE.ITEMUSETYPE_JEWELPROTECT))
                {
                    m_advanceResourceList.Add(itemId);
                }
            }
            else
            {
                ssLogger.LogErrorFinalDistribution(string.Format("[GemsDebug] : Can't Get id = {0} item's ThingData in InitResourceData!", itemId));
            }
        }
    }

    public static void ClearAllGemsData()
    {
        // Does nothing when the singleton was never created.
        if (m_instance != null)
        {
            m_instance.ClearGemsData();
        }
    }

    private void ClearGemsData()
    {
        // Nulls every lazily loaded table so the next read rebuilds it. The description table,
        // owned gems, resource lists and selections are kept.
        _gemsLevelData = null;
        _gemsResourceDropData = null;
        _gemsParamData = null;
        _gemsQualityParamdData = null;
        _gemsVehicleParamData = null;
        _gemsExtraAttriData = null;
        _gemsVehicleLevelLimitData = null;
    }
}
