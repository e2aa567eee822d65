/*
 * Chooses the game server address the client connects to for each login type. At construction it
 * reads an optional forced address, then a server list and a domain list. Each list comes from the
 * /Config copy written by the Save methods or, failing that, from a built-in resource. It then
 * builds the world name list and a WorldSvr for the current world index. The address getters try
 * the forced address first, then a random domain from the domain list, then the selected WorldSvr.
 * Per-login-type counters turn the domain path off after repeated failures, and changing the world
 * index rebuilds the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using tsf4g_tdr_csharp;
using System;
using Protocol;
using System.Linq;

public class WorldSvrManager
{
    public const float TimeOut = 5.0f;
    static WorldSvrManager _Instance = null;
    /// <summary>
    /// Names shown for selection: the forced address name first when one exists and is not
    /// excluded, then each world's name in list order. RandomSelectIP rebuilds it.
    /// </summary>
    List<string> _IPList = new List<string>();
    /// <summary>
    /// Index into the world arrays of stIPListInfo. RandomSelectIP resets it to 0 when it falls
    /// outside 0..bWorldNum-1.
    /// </summary>
    int _CurWordSetIndex = 0;
    const string saveWordSetIndex = "CurWordSetIndex";
    const string relativePath = "/Config";
    const string LocalSvrIPList = "LocalConfig/SvrIPListDistrubution_Final";//内置版本
    const string SvrIPList = "SvrIPListDistrubution_Final.bytes";//最新版本
    const string LocalDomainSvrIPListName = "LocalConfig/DomainSvrIPListDistribution_Final";//内置版本
    const string domainSvrIPListName = "DomainSvrIPListDistribution_Final.bytes";//最新版本
    /// <summary>
    /// WorldSvr built for the current world. It is replaced on every RandomSelectIP that runs with
    /// a loaded list.
    /// </summary>
    WorldSvr SelectedWorldSvr = null;
    Protocol.IPListInfo stIPListInfo = null;
    UrlPort qqUrlPort;
    /// <summary>
    /// Real-time stamps of the last cached domain pick for each login type. GetDomainSvr compares
    /// them against a 2 second window.
    /// </summary>
    float lastSelectqqUrlPortTime;
    UrlPort wxUrlPort;
    float lastSelectwxUrlPortTime;
    UrlPort fbUrlPort;
    float lastSelectfbUrlPortTime;
    UrlPort zaloUrlPort;
    float lastSelectzaloUrlPortTime;
    UrlPort viberoUrlPort;
    float lastSelectviberUrlPortTime;
    public DomainListInfoHolder DomainHolder = null;

    /// <summary>
    /// Domain retry counters, one per login type. Each starts at 3 and stays within 0..4, and the
    /// domain path is used while it is above 0.
    /// </summary>
    int tryFBDNSSvrTime = 3;
    int tryGoogleDNSSvrTime = 3;
    int tryQQDNSSvrTime = 3;
    int tryZaloDNSSvrTime = 3;
    int tryLanmezaDNSSvrTime = 3;
    int tryWXDNSSvrTime = 3;
    /// <summary>
    /// Setting true adds 1, capped at 4. Setting false subtracts 1, and only when it would drop
    /// below 0 does it stay at 0 and ask the WorldSvr to re-ping. Trace: 3 → three false sets give
    /// 0 and the getter turns false; a fourth false set triggers RePing. With no DomainHolder the
    /// getter is false whatever the count.
    /// </summary>
    public bool bUsingFBDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryFBDNSSvrTime > 0;
        }
        set
        {
            if (value)
            {
                tryFBDNSSvrTime += 1;
                if (tryFBDNSSvrTime > 4)
                    tryFBDNSSvrTime = 4;
            }
            else
            {
                tryFBDNSSvrTime -= 1;
                if (tryFBDNSSvrTime < 0)
                {
                    tryFBDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK);
                }
            }
        }
    }
    /// <summary>
    /// Same counter rules as bUsingFBDNSSvr, for its own login type and counter.
    /// </summary>
    public bool bUsingGoogleDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryGoogleDNSSvrTime > 0;
        }
        set
        {
            if (value)
            {
                tryGoogleDNSSvrTime += 1;
                if (tryGoogleDNSSvrTime > 4)
                    tryGoogleDNSSvrTime = 4;
            }
            else
            {
                tryGoogleDNSSvrTime -= 1;
                if (tryGoogleDNSSvrTime < 0)
                {
                    tryGoogleDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_GOOGLE);
                }
            }
        }
    }
    /// <summary>
    /// Same counter rules as bUsingFBDNSSvr, for its own login type and counter.
    /// </summary>
    public bool bUsingQQDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryQQDNSSvrTime > 0;
        }
        set
        {
            if (value)
            {
                tryQQDNSSvrTime += 1;
                if (tryQQDNSSvrTime > 4)
                    tryQQDNSSvrTime = 4;
            }
            else
            {
                tryQQDNSSvrTime -= 1;
                if (tryQQDNSSvrTime < 0)
                {
                    tryQQDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_QQ);
                }
            }
        }
    }
    /// <summary>
    /// Same counter rules as bUsingFBDNSSvr, for its own login type and counter.
    /// </summary>
    public bool bUsingZaloDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryZaloDNSSvrTime > 0;
        }
        set
        {
            if (value)
            {
                tryZaloDNSSvrTime += 1;
                if (tryZaloDNSSvrTime > 4)
                    tryZaloDNSSvrTime = 4;
            }
            else
            {
                tryZaloDNSSvrTime -= 1;
                if (tryZaloDNSSvrTime < 0)
                {
                    tryZaloDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_ZALO);
                }
            }
        }
    }
    /// <summary>
    /// Same counter rules as bUsingFBDNSSvr, for its own login type and counter.
    /// </summary>
    public bool bUsingLanmezaDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryLanmezaDNSSvrTime > 0;
        }
        set
        {
            if (value)
            {
                tryLanmezaDNSSvrTime += 1;
                if (tryLanmezaDNSSvrTime > 4)
                    tryLanmezaDNSSvrTime = 4;
            }
            else
            {
                tryLanmezaDNSSvrTime -= 1;
                if (tryLanmezaDNSSvrTime < 0)
                {
                    tryLanmezaDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA);
                }
            }
        }
    }

    public PLAYERIDTYPE CurLoginType { get; set; }

    /// <summary>
    /// Same counter rules as bUsingFBDNSSvr, for its own login type and counter.
    /// </summary>
    public bool bUsingWXDNSSvr
    {
        get
        {
            if (DomainHolder == null) return false;
            return tryWXDNSSvrTime > 0;
        }
        set
        {
            if(value)
            {
                tryWXDNSSvrTime += 1;
                if (tryWXDNSSvrTime > 4)
                    tryWXDNSSvrTime = 4;
            }
            else
            {
                tryWXDNSSvrTime -= 1;
                if (tryWXDNSSvrTime < 0)
                {
                    tryWXDNSSvrTime = 0;
                    if (SelectedWorldSvr != null)
                        SelectedWorldSvr.RePing(PLAYERIDTYPE.PLAYERIDTYPE_WX);
                }                
            }
        }
    }

    /// <summary>
    /// Lazily creates the single instance. The first access runs the constructor, which reads files
    /// and resources and selects a world.
    /// </summary>
    static public WorldSvrManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new WorldSvrManager();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Forced address read at construction. Once set it is kept for the instance's lifetime.
    /// UseForceAssignedSvrCfg decides whether the getters return forceSvr.
    /// </summary>
    ServerConfig forceAssignedSvrCfg = null;
    UrlPort forceSvr = null;
    bool UseForceAssignedSvrCfg = false;

    /// <summary>
    /// Version of the loaded server list, or 0 when none is loaded.
    /// </summary>
    public uint Version
    {
        get
        {
            if (stIPListInfo != null)
            {
                return stIPListInfo.dwVersion;
            }
            return 0;
        }
    }

    public List<string> IPList
    {
        get
        {
            return _IPList;
        }
    }

    /// <summary>
    /// Order matters: the forced address is read first so its name is known when RandomSelectIP
    /// later rebuilds _IPList. Each list prefers the saved copy and falls back to the built-in
    /// resource only when the saved one cannot be read or unpacked.
    /// </summary>
    private WorldSvrManager()
    {
        _CurWordSetIndex = 0;

        ReadForcePointedSvr();
        if (!ReadNetSvrIPList())
        {
            ReadLocalSvrIPList(LocalSvrIPList);
        }

        if (!ReadNetDomainIPList())
        {
            ReadLocalDomainIPList(LocalDomainSvrIPListName);
        }
        RandomSelectIP(false);
    }

    /// <summary>
    /// Turns off the forced address and reloads both lists in the same order as the constructor.
    /// Passing true leaves the forced name out of the rebuilt _IPList.
    /// </summary>
    public void ReReadSvrIPList(bool exludeCustomFile = false)
    {
        UseForceAssignedSvrCfg = false;
        if (!ReadNetSvrIPList())
        {
            ReadLocalSvrIPList(LocalSvrIPList);
        }
        if (!ReadNetDomainIPList())
        {
            ReadLocalDomainIPList(LocalDomainSvrIPListName);
        }
        RandomSelectIP(exludeCustomFile);
    }

    /// <summary>
    /// Maps the world index to a name in _IPList, allowing for the forced name that may occupy slot
    /// 0.
    /// </summary>
    public string CurWordSvr
    {
        get
        {
            if (forceAssignedSvrCfg != null)
            {
                // Written to the field directly, so the reset is not saved to PlayerPrefs and does
                // not trigger reselection.
                if (CurWordSetIndex >= IPList.Count)
                {
                    _CurWordSetIndex = 0;
                }
                if (stIPListInfo == null)
                    return IPList[CurWordSetIndex];
                // When the forced name was left out of IPList, world index N is read at N.
                if (IPList.Count == stIPListInfo.bWorldNum)
                    return IPList[CurWordSetIndex];
                if (IPList.Count == 1)
                    return IPList[0];
                // The forced name sits in slot 0, so world N is at N+1. Example: forced name plus
                // 3 worlds and index 1 gives IPList[2], the second world's name.
                return IPList[CurWordSetIndex + 1];
            }
            return IPList[CurWordSetIndex];
        }
    }
    public int CurWordSetIndex
    {
        get
        {
            return _CurWordSetIndex;
        }
        // Acts only when the value changes. It saves the index to PlayerPrefs, clears the old
        // WorldSvr and rebuilds through RandomSelectIP, which may still reset an out-of-range
        // value to 0.
        set
        {
            if (value != _CurWordSetIndex)
            {
                PlayerPrefs.SetInt(saveWordSetIndex, value);

                _CurWordSetIndex = value;
                if (SelectedWorldSvr != null)
                {
                    SelectedWorldSvr.Clear();
                }
                RandomSelectIP(false);
            }
        }
    }

    /// <summary>
    /// With a forced address present the name is ignored and every getter switches to forceSvr.
    /// Otherwise it needs stIPListInfo loaded.
    /// </summary>
    public void SelectSvr(string svrName)
    {
        if (forceAssignedSvrCfg != null)
        {
            UseForceAssignedSvrCfg = true;
        }
        else
        {
            UseForceAssignedSvrCfg = false;
            // Every world is compared, so with duplicate names the last match wins. With no match
            // the index is left unchanged.
            for (int i = 0; i < stIPListInfo.bWorldNum; ++i)
            {
                if (svrName == StringUtility.UTF8BytesToString(ref stIPListInfo.astWorldIPListInfo[i].szName))
                {
                    CurWordSetIndex = i;
                }
            }
        }
    }
    /// <summary>
    /// Only WX, Facebook, Zalo and Lanmeza picks are cached, each for 2 seconds of real time, so
    /// repeated calls in that window reuse one domain. QQ, Google and guest get a fresh random pick
    /// on every call. DomainHolder must not be null here; callers check it first.
    /// </summary>
    UrlPort GetDomainSvr(PLAYERIDTYPE loginType)
    {
        if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_WX)
        {
            if ((UnityEngine.Time.realtimeSinceStartup - lastSelectwxUrlPortTime) < 2f && wxUrlPort != null)
            {
                return wxUrlPort;
            }
        }
        else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK)
        {
            if ((UnityEngine.Time.realtimeSinceStartup - lastSelectfbUrlPortTime) < 2f && fbUrlPort != null)
            {
                return fbUrlPort;
            }
        }
        else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_ZALO)
        {
            if ((UnityEngine.Time.realtimeSinceStartup - lastSelectzaloUrlPortTime) < 2f && zaloUrlPort != null)
            {
                return zaloUrlPort;
            }
        }
        else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA)
        {
            if ((UnityEngine.Time.realtimeSinceStartup - lastSelectviberUrlPortTime) < 2f && viberoUrlPort != null)
            {
                return viberoUrlPort;
            }
        }
        // A world index beyond the domain list falls back to entry 0. Example: index 5 with
        // bWorldNum 3 reads world entry 0.
        WorldDomainListInfo ServerInfoInstance = DomainHolder.stDomainListInfo.astWorldDomainListInfo[(CurWordSetIndex < DomainHolder.stDomainListInfo.bWorldNum) ? CurWordSetIndex : 0];
        for (int i = 0; i < ServerInfoInstance.bIDTypeNum; i++)
        {
            WorldIDTypeDomainListInfo IDTypeInfoInstance = ServerInfoInstance.astWorldIDTypeDomainListInfo[i];
            if (IDTypeInfoInstance.bIDType == (byte)loginType)
            {
                // Picks one domain uniformly from the first bDomainNum entries, since the integer
                // Random.Range excludes its upper bound.
                SvrDomainInfo DomainInfoInstance = IDTypeInfoInstance.astDomainInfo[UnityEngine.Random.Range(0, IDTypeInfoInstance.bDomainNum)];
                // The UrlPort's name is the world ID as text, not the world name.
                var urlPort = new UrlPort(IDTypeInfoInstance.bWorldID.ToString(), StringUtility.UTF8BytesToString(ref DomainInfoInstance.szURL), DomainInfoInstance.wPort);
                if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_WX)
                {
                    lastSelectwxUrlPortTime = UnityEngine.Time.realtimeSinceStartup;
                    wxUrlPort = urlPort;
                }
                else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK)
                {
                    lastSelectfbUrlPortTime = UnityEngine.Time.realtimeSinceStartup;
                    fbUrlPort = urlPort;
                }
                else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_ZALO)
                {
                    lastSelectzaloUrlPortTime = UnityEngine.Time.realtimeSinceStartup;
                    zaloUrlPort = urlPort;
                }
                else if (loginType == PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA)
                {
                    lastSelectviberUrlPortTime = UnityEngine.Time.realtimeSinceStartup;
                    viberoUrlPort = urlPort;
                }
                return urlPort;
            }
        }
        // Null when the current world has no domain entry for this login type.
        return null;
    }
    /// <summary>
    /// Returns the forced address regardless of UseForceAssignedSvrCfg, and null when none was
    /// read.
    /// </summary>
    public UrlPort FastSvr
    {
        get
        {
            return forceSvr;
        }
    }
    /// <summary>
    /// Order: forced address, then a domain pick while the retry counter allows it, then the
    /// selected world's own address, otherwise null.
    /// </summary>
    public UrlPort FastQQSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (bUsingQQDNSSvr)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_QQ);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.fastQQSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// Same order as FastQQSvr, using the WX counter and the world's WX address.
    /// </summary>
    public UrlPort FastWXSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (bUsingWXDNSSvr)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_WX);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.fastWXSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// Guest, Facebook, Zalo, Lanmeza and Google check only that DomainHolder exists. Their retry
    /// counters are not read here.
    /// </summary>
    public UrlPort FastGuestSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (DomainHolder != null)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_GUEST);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.fastGuestSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// facebook服务器地址
    /// </summary>
    public UrlPort FastFBSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (DomainHolder != null)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.FastFBSvr;
            }
            return null;
        }
    }
    /// <summary>
    /// Zalo服务器地址
    /// </summary>
    public UrlPort FastZaloSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (DomainHolder != null)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_ZALO);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.FastZaloSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// Viber服务器地址
    /// </summary>
    public UrlPort FastLanmezaSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (DomainHolder != null)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.FastLanmezaSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// Google服务器地址
    /// </summary>
    public UrlPort FastGoogleSvr
    {
        get
        {
            if (UseForceAssignedSvrCfg)
            {
                return forceSvr;
            }
            if (DomainHolder != null)
            {
                return GetDomainSvr(PLAYERIDTYPE.PLAYERIDTYPE_GOOGLE);
            }
            if (SelectedWorldSvr != null)
            {
                return SelectedWorldSvr.fastGoogleSvr;
            }
            return null;
        }
    }

    /// <summary>
    /// Builds the forced config from a fixed string in the same way that ReadForcePointedSvr builds
    /// it from a file, and appends its name to _IPList.
    /// </summary>
    void AddCuntomServiceIP()
    {
        string serviceIp = "10.238.18.242:8081";
        string customAddress = serviceIp.Trim();
        string[] customIpInfo = customAddress.Split(new char[] { ':' });
        forceAssignedSvrCfg = new ServerConfig();
        forceAssignedSvrCfg.ConfigName = customAddress;
        forceAssignedSvrCfg.FallBackID = -1;
        forceAssignedSvrCfg.WXSURL = forceAssignedSvrCfg.QSURL = customIpInfo[0];
        forceAssignedSvrCfg.WXSPort = forceAssignedSvrCfg.QSPort = int.Parse(customIpInfo[1]);
        forceSvr = new UrlPort(forceAssignedSvrCfg.ConfigName, forceAssignedSvrCfg.WXSURL, forceAssignedSvrCfg.WXSPort);
        _IPList.Add(forceAssignedSvrCfg.ConfigName);
    }

    /// <summary>
    /// Reads CustomConfig.txt as a forced address. Any exception from reading or parsing is
    /// swallowed, so construction continues even when the file is absent or unreadable.
    /// </summary>
    void ReadForcePointedSvr()
    {
        try
        {
            byte[] ipcache = Utility.ReadFile(string.Empty, "CustomConfig.txt");
            if (null != ipcache)
            {
                string customAddress = StringUtility.UTF8BytesToString(ref ipcache);
                ssLogger.LogWarning("The service ip is: " + customAddress);
                customAddress = customAddress.Trim();
                // Expects text of the form host:port. Part 0 becomes the host and part 1 the port
                // for both field pairs of the config.
                string[] customIpInfo = customAddress.Split(new char[] { ':' });
                forceAssignedSvrCfg = new ServerConfig();
                forceAssignedSvrCfg.ConfigName = customAddress;
                forceAssignedSvrCfg.FallBackID = -1;
                forceAssignedSvrCfg.WXSURL = forceAssignedSvrCfg.QSURL = customIpInfo[0];
                forceAssignedSvrCfg.WXSPort = forceAssignedSvrCfg.QSPort = int.Parse(customIpInfo[1]);
                forceSvr = new UrlPort(forceAssignedSvrCfg.ConfigName, forceAssignedSvrCfg.WXSURL, forceAssignedSvrCfg.WXSPort);
                _IPList.Add(forceAssignedSvrCfg.ConfigName);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Replaces stIPListInfo with a new object before unpacking. A failed unpack returns false but
    /// leaves that new object in place rather than the previous list. A null buffer changes
    /// nothing.
    /// </summary>
    bool ConverBytes2SvrIPList(ref byte[] bufferArray)
    {
        if (null != bufferArray)
        {
            stIPListInfo = new Protocol.IPListInfo();
            stIPListInfo.construct();

            TdrReadBuf srcBuf = new TdrReadBuf();
            srcBuf.disableEndian();
            srcBuf.set(ref bufferArray, bufferArray.Length);

            TdrError.ErrorType errorCode = stIPListInfo.unpack(ref srcBuf, 0);
            if (errorCode != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// 读取本地资源
    /// </summary>
    bool ReadLocalSvrIPList(string svrAddress)
    {
        // Loads a built-in TextAsset by resource path and converts its bytes before unloading the
        // asset. A missing resource returns false.
        TextAsset file = Resources.Load(svrAddress) as TextAsset;
        bool loadResult = false;
        if (file != null)
        {
            byte[] ipcache = file.bytes;
            loadResult = ConverBytes2SvrIPList(ref ipcache);
            Resources.UnloadAsset(file);
        }
        return loadResult;
    }

    /// <summary>
    /// 通知设置使用SvrIPList资源, 并重新锁定服务器
    /// </summary>
    public void SetAndReSelectSpecifiedSvrIPList(Protocol.IPListInfo IPListInfo, int Index)
    {
        // Zeroing these counters and clearing DomainHolder makes the address getters skip the
        // domain path and use the given list. Zalo, Lanmeza and Google counters stay as they are,
        // but with no DomainHolder their flags read false anyway.
        tryQQDNSSvrTime = 0;
        // Only a ReReadSvrIPList or SaveDomainIPList brings DomainHolder back. These counters stay
        // at 0 until a true set raises them, so the domain path stays off for these types until
        // then.
        tryFBDNSSvrTime = 0;
        tryWXDNSSvrTime = 0;
        UseForceAssignedSvrCfg = false;
        stIPListInfo = IPListInfo;
        _CurWordSetIndex = Index;
        DomainHolder = null;
        RandomSelectIP(true);
    }

    /// <summary>
    /// Built-in fallback for the domain list, with the same load-then-unload pattern as
    /// ReadLocalSvrIPList.
    /// </summary>
    bool ReadLocalDomainIPList(string svrAddress)
    {
        TextAsset file = Resources.Load(svrAddress) as TextAsset;
        bool loadResult = false;
        if (file != null)
        {
            byte[] ipcache = file.bytes;
            loadResult = ConverBytes2DomainIPList(ref ipcache);
            Resources.UnloadAsset(file);
        }
        return loadResult;
    }

    bool ConverBytes2DomainIPList(ref byte[] bufferArray)
    {
        if (null != bufferArray)
        {
            // DomainHolder becomes non-null here even if unpacking then fails, and a non-null
            // holder is what sends most getters to the domain path.
            DomainHolder = new Protocol.DomainListInfoHolder();
            DomainHolder.construct();

            TdrReadBuf srcBuf = new TdrReadBuf();
            srcBuf.disableEndian();
            srcBuf.set(ref bufferArray, bufferArray.Length);

            TdrError.ErrorType errorCode = DomainHolder.unpack(ref srcBuf, 0);
            if (errorCode != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the saved domain list from /Config. A null result from ReadFile makes the conversion
    /// return false without touching DomainHolder.
    /// </summary>
    bool ReadNetDomainIPList()
    {
        byte[] ipcache = Utility.ReadFile(relativePath, domainSvrIPListName);
        return ConverBytes2DomainIPList(ref ipcache);
    }

    /// <summary>
    /// Replaces the in-memory domain list first, then saves its packed form to /Config for the next
    /// ReadNetDomainIPList. A pack or write failure leaves the new list in use for this run only.
    /// </summary>
    public void SaveDomainIPList(Protocol.DomainListInfo _domainListInfo)
    {
        DomainHolder = new Protocol.DomainListInfoHolder();
        DomainHolder.construct();
        DomainHolder.stDomainListInfo = _domainListInfo;

        // The packing buffer is fixed at 1024 bytes. The file is written only when packing reports
        // no error.
        byte[] bufferArray = new byte[1024 * 1];
        TdrWriteBuf dstBuf = new TdrWriteBuf(ref bufferArray, 1024 * 1);

        TdrError.ErrorType errorCode = DomainHolder.pack(ref dstBuf, 0);
        if (errorCode == TdrError.ErrorType.TDR_NO_ERROR)
        {
            if (!Utility.SaveFile(relativePath, domainSvrIPListName, dstBuf.getBeginPtr()))
            {
                ssLogger.LogWarning("Write DomainSvrIPListDistribution_Final.bytes!!");
            }
        }
    }

    /// <summary>
    /// Reads the saved server list from /Config, the copy written by SaveSvrIPList.
    /// </summary>
    bool ReadNetSvrIPList()
    {
        byte[] ipcache = Utility.ReadFile(relativePath, SvrIPList);
        return ConverBytes2SvrIPList(ref ipcache);
    }
    /// <summary>
    /// Uses and saves the new list, then clears the current WorldSvr. _IPList and the world
    /// selection are not rebuilt until RandomSelectIP runs.
    /// </summary>
    public void SaveSvrIPList(Protocol.IPListInfo IPListInfo)
    {
        stIPListInfo = IPListInfo;

        byte[] bufferArray = new byte[1024 * 1];
        TdrWriteBuf dstBuf = new TdrWriteBuf(ref bufferArray, 1024 * 1);

        TdrError.ErrorType errorCode = stIPListInfo.pack(ref dstBuf, 0);
        if (errorCode == TdrError.ErrorType.TDR_NO_ERROR)
        {
            if (!Utility.SaveFile(relativePath, SvrIPList, dstBuf.getBeginPtr()))
            {
                ssLogger.LogWarning("Write SvrIPListDistrubution_Final.bytes!!");
            }
        }

        if (SelectedWorldSvr != null)
        {
            SelectedWorldSvr.Clear();
        }
    }

    /// <summary>
    /// With no server list loaded it only refreshes the menu. Otherwise it clamps the index,
    /// rebuilds _IPList and creates a fresh WorldSvr for the current world.
    /// </summary>
    public void RandomSelectIP(bool exludeCustomFile)
    {
        if (stIPListInfo != null)
        {
            if (SelectedWorldSvr != null)
            {
                SelectedWorldSvr.Clear();
            }

            if (CurWordSetIndex >= stIPListInfo.bWorldNum || CurWordSetIndex < 0)
            {
                _CurWordSetIndex = 0;
            }

            _IPList.Clear();

            // The forced name goes first, which is the slot-0 layout that CurWordSvr expects.
            if (forceAssignedSvrCfg != null && !exludeCustomFile)
            {
                _IPList.Add(forceAssignedSvrCfg.ConfigName);
            }
            for (int i = 0; i < stIPListInfo.bWorldNum; ++i)
            {
                _IPList.Add(StringUtility.UTF8BytesToString(ref stIPListInfo.astWorldIPListInfo[i].szName));
            }
            SelectedWorldSvr = new WorldSvr();

            // Safe to index here because the index was clamped to 0..bWorldNum-1 above.
            SelectedWorldSvr.SetWordSvr(stIPListInfo.astWorldIPListInfo[CurWordSetIndex]);
        }

        // Refreshes the server menu when one exists, whether or not a list was loaded.
        if (ChooseServerPopMenu.instance != null)
        {
            ChooseServerPopMenu.instance.UpdateSvrList();
        }
    }

    /// <summary>
    /// Per-frame hook for the selected WorldSvr. It skips that update only while both the QQ and WX
    /// domain flags are true.
    /// </summary>
    public void Update()
    {
        if (SelectedWorldSvr != null)
        {
            if (!bUsingQQDNSSvr || !bUsingWXDNSSvr)
            {
                SelectedWorldSvr.Update();
            }
        }
    }
}

/// <summary>
/// Exception carrying the sizes and positions of a full socket buffer.
/// </summary>
class BufferFullExcpetion : Exception
{
    private object[] mObjArray = null;
    string formatString = "CSocket buffer is full: buffer size = {0},used start = {1} used end = {2}";

    public BufferFullExcpetion(int bufferStart, int bufferEnd, int bufferSize)
    {
        // Stored as size, start, end so the array order matches placeholders {0}, {1} and {2} of
        // formatString. Only ToString uses them.
        mObjArray = new object[3];
        mObjArray[0] = bufferSize;
        mObjArray[1] = bufferStart;
        mObjArray[2] = bufferEnd;
    }

    public override string ToString()
    {
        return string.Format(formatString, mObjArray);
    }
}
