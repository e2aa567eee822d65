/*
 * define the base class of configs(network,server)
 * */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using UnityEngine;
using Protocol;

/// <summary>
/// Plain data holder for one server configuration, with separate address and port pairs for the two
/// endpoint kinds it lists; nothing shown here reads or fills it.
/// </summary>
public class ServerConfig 
{
    public int ID;
    public string ConfigName;
    public string QSURL;
    public int QSPort;
    public string WXSURL;
    public int WXSPort;
    public int FallBackID;
}

/// <summary>
/// Get local named Url(ip) from protocol.
/// </summary>
public class UrlPort
{
    public string name;
	public string url;
	public int port;
	public int pingDelay;
    public UrlPort ()
    {
        name = string.Empty;
        url = string.Empty;
        port = 0;
        pingDelay = -1;
    }
    public UrlPort(string _name, string _url, int _port)
    {
        name = _name;
        url = _url;
        port = _port;
        pingDelay = -1;
    }
    public UrlPort(Protocol.IPAddrInfo ipAddrInfo)
    {
        name = string.Empty;
        url = new IPAddress(ipAddrInfo.dwIP).ToString();
        // The port arrives in network byte order and is cast to short before swapping. The
        // swapped value is read as unsigned, so ports above 32767 stay positive.
        port = (ushort)IPAddress.NetworkToHostOrder((short)ipAddrInfo.wPort);
        pingDelay = -1;
    }
    public void StartPing ()
    {
    }
    public bool CheckPing (byte svrType)
    {
		return false;
    }
    public void StopPing()
    {
    }

    /// <summary>
    /// Resetting only the delay keeps name, url and port, so the same entry can be measured again.
    /// </summary>
    public void Clear ()
    {
        pingDelay = -1;
    }
}

/// <summary>
/// Orders ping results fastest first, with unreachable entries last. Example: delays [-1, 30, 12]
/// sort to [12, 30, -1]. x is tested before y, so when both are negative the comparer reports x as
/// greater rather than equal.
/// </summary>
public class SortPing : IComparer<UrlPort>
{
    public int Compare(UrlPort x, UrlPort y)
    {
        //can not ping
        if (x.pingDelay < 0)
        {
            return 1;
        }
        if (y.pingDelay < 0)
        {
            return -1;
        }
        if (x.pingDelay < y.pingDelay)
        {
            return -1;
        }
        else if (x.pingDelay > y.pingDelay)
        {
            return 1;
        }
        return 0;
    }
}

/// <summary>
/// Holds the candidate addresses picked for one player id type and tracks a single timing window
/// over them, which starts at the most recent AddTask. CheckPingResult must be polled regularly to
/// close that window.
/// </summary>
public class SvrPingTask
{
	public byte svrType;
    public List<UrlPort> UrlPortList = new List<UrlPort>();
    float PingStartTime;

    bool bTimeOut;

    public SvrPingTask(byte _svrType)
    {
        svrType = _svrType;
    }
    /// <summary>
    /// Returns the fastest entry only when the window is still open, the first sorted entry has a
    /// delay above zero, and more than one second has passed since the last AddTask. Otherwise it
    /// returns null. Example: with the last AddTask at t=10, a read at t=10.5 gives null and a read
    /// at t=11.2 gives the fastest entry. Once timed out, it returns a random entry instead.
    /// </summary>
    public UrlPort fastSvr
    {
        get
        {
            if (!bTimeOut)
            {
                // Sorting happens in place, so reading this property reorders UrlPortList.
                UrlPortList.Sort(new SortPing());
                if (UrlPortList.Count>0 && UrlPortList[0].pingDelay > 0 && Time.realtimeSinceStartup - PingStartTime > 1)
                {
                    return UrlPortList[0];
                }
                return null;
            }
            return RandomSvr;
        }
    }

    public UrlPort RandomSvr
    {
        get
        {
            if (UrlPortList.Count > 0)
            {
                // The int overload of Random.Range excludes its upper bound, so the index falls in
                // [0, Count).
                return UrlPortList[UnityEngine.Random.Range(0, UrlPortList.Count)];
            }
            return null;
        }
    }

    public bool TimeOut
    {
        get
        {
            return bTimeOut;
        }
    }

    /// <summary>
    /// Resets each entry before dropping it, then reopens the window, so the next AddTask starts a
    /// fresh timing period.
    /// </summary>
    public void Clear()
    {
        for (int i = 0;i<UrlPortList.Count;i++)
        {
            UrlPortList[i].Clear();
        }
        UrlPortList.Clear();
        bTimeOut = false;
        PingStartTime = 0;
    }

	public void AddTask(Protocol.IPAddrInfo ipAddr)
    {
        // Each added address restarts the window. Both the 1-second wait in fastSvr and the
        // 5-second limit below are therefore counted from the last address added.
        PingStartTime = Time.realtimeSinceStartup;
        bTimeOut = false;
        UrlPort url = new UrlPort(ipAddr);
		url.StartPing ();
        UrlPortList.Add(url);
    }

    /// <summary>
    /// While the window is open, each call polls every entry. The first call at or after 5 seconds
    /// marks the task timed out and stops every entry. Later calls return at the top, so StopPing
    /// runs once per window. Example: with the last AddTask at t=10, calls before t=15 poll and the
    /// call at t=15 or later stops.
    /// </summary>
    public void CheckPingResult ()
    {
        if (bTimeOut)
        {
            return;
        }
        int count = UrlPortList.Count;
        if (count > 0)
        { 
			if (Time.realtimeSinceStartup - PingStartTime < 5)
            {
                for (int i = 0; i < count; i++)
                {
				UrlPortList[i].CheckPing (svrType);
                }
            }
            else
            {
                bTimeOut = true;
            }
            if (bTimeOut)
            {
                for (int i = 0; i < count; i++)
                {
                    UrlPortList[i].StopPing();
                }
            }
        }
    }


}

/// <summary>
/// Collects the world's server addresses per player id type and per network type. SetWordSvr picks
/// one address from each network group into that type's ping task, and Update drives the ping
/// tasks. The fast properties then read each task's best or random choice.
/// </summary>
public class WorldSvr
{
    /// <summary>
    /// Address list for one network-type group, keyed in the dictionaries below by its index in the
    /// incoming network array.
    /// </summary>
    public class IPConfig
    {
        public List<Protocol.IPAddrInfo> ipList = new List<Protocol.IPAddrInfo>();
        public void Clear()
        {
            ipList.Clear();
        }
    }

    public string wordName;
    
    public SvrPingTask QQSvrPingTask = new SvrPingTask(0);
    public SvrPingTask WXSvrPingTask = new SvrPingTask(1); 
	public SvrPingTask GuestSvrPingTask = new SvrPingTask (2);
    public SvrPingTask FastSvr = new SvrPingTask(3);
    public SvrPingTask FBSvrPingTask = new SvrPingTask(4);
    public SvrPingTask GooglePingTask = new SvrPingTask(5);
    public SvrPingTask ZaloPingTask = new SvrPingTask(5);
    public SvrPingTask LanmezaPingTask = new SvrPingTask(5);

	/// <summary>
	/// Each dictionary maps a network-type index to its address group. Groups are created in AddSvr
	/// together with an address.
	/// </summary>
	public Dictionary<byte,IPConfig> QQIPList = new Dictionary<byte, IPConfig>();
	public Dictionary<byte,IPConfig> WXIPList = new Dictionary<byte, IPConfig>();
	public Dictionary<byte,IPConfig> GuestIPList = new Dictionary<byte, IPConfig>();
    public Dictionary<byte, IPConfig> FBIPList = new Dictionary<byte, IPConfig>();
    public Dictionary<byte, IPConfig> ZALOIPList = new Dictionary<byte, IPConfig>();
    public Dictionary<byte, IPConfig> LanmezaIPList = new Dictionary<byte, IPConfig>();

	public UrlPort fastQQSvr 
    {
        get { return QQSvrPingTask.fastSvr; }
    }
	public UrlPort fastWXSvr
    {
        get { return WXSvrPingTask.fastSvr; }
    }

	/// <summary>
	/// Reads a random candidate rather than the ping-ordered one, so it does not wait for the
	/// timing window.
	/// </summary>
	public UrlPort fastGuestSvr
	{
		get { return GuestSvrPingTask.RandomSvr; }
	}

    public UrlPort getFastSvr
    {
       get { return FastSvr.RandomSvr; }
    }
    public UrlPort FastFBSvr
    {
        get { return FBSvrPingTask.fastSvr; }
    }

	public UrlPort FastZaloSvr
	{
		get { return ZaloPingTask.fastSvr; }
	}

	public UrlPort FastLanmezaSvr
    {
		get { return LanmezaPingTask.fastSvr; }
    }
	public UrlPort fastGoogleSvr
	{
		get { return GooglePingTask.fastSvr; }
	}

	public void Clear ()
    {
		QQSvrPingTask.Clear ();
		WXSvrPingTask.Clear ();
		GuestSvrPingTask.Clear ();
        FBSvrPingTask.Clear();
		ZaloPingTask.Clear ();
        LanmezaPingTask.Clear();
    }

	//set the worldSvr 
	public void SetWordSvr(Protocol.WorldIPListInfo worldInfo){
		for (int i = 0; i < worldInfo.bIDTypeNum; i++) 
        {
			Protocol.WorldIDTypeIPListInfo info = worldInfo.astWorldIDTypeIPListInfo[i];
			SelectIPList(info, info.bIDType);
		}
		RandomSelectSvr (Protocol.PLAYERIDTYPE.PLAYERIDTYPE_QQ);
		RandomSelectSvr (Protocol.PLAYERIDTYPE.PLAYERIDTYPE_WX);
        RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_GUEST);
		RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK);
        RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_ZALO);
        RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA);
    }

	//add a server from protocol
    private void AddSvr(Protocol.IPAddrInfo ipAddr,  byte type, byte netType)
    {
        if (type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_WX)
        {
			if (!WXIPList.ContainsKey (netType)) {
				WXIPList [netType] = new IPConfig ();
			}
			WXIPList [netType].ipList.Add (ipAddr);
        }
		else if (type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_QQ)
        {
			if (!QQIPList.ContainsKey (netType)) {
				QQIPList [netType] = new IPConfig ();
			}
			QQIPList [netType].ipList.Add (ipAddr);
        }
		else if (type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_GUEST)
        {
			if (!GuestIPList.ContainsKey (netType)) {
				GuestIPList [netType] = new IPConfig ();
			}
			GuestIPList[netType].ipList.Add (ipAddr);
        }
        else if(type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK)
        {
            if (!FBIPList.ContainsKey(netType))
            {
                FBIPList[netType] = new IPConfig();
            }
            FBIPList[netType].ipList.Add(ipAddr);
        }
        else if (type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_ZALO)
        {
            if (!ZALOIPList.ContainsKey(netType))
            {
                ZALOIPList[netType] = new IPConfig();
            }
            ZALOIPList[netType].ipList.Add(ipAddr);
        }
        else if (type == (byte)Protocol.PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA)
        {
            if (!LanmezaIPList.ContainsKey(netType))
            {
                LanmezaIPList[netType] = new IPConfig();
            }
            LanmezaIPList[netType].ipList.Add(ipAddr);
        }

    }

	//add the servers of one player id type, grouped by network type
	private void SelectIPList(Protocol.WorldIDTypeIPListInfo iplist, byte type)
    {
        // The position i in astNetworkIPArray becomes the network-type key, so only the first
        // bNetworkTypeNum groups are read.
        for(int i = 0; i < iplist.bNetworkTypeNum; i++)
        {
            Protocol.IPAddrArray ipaddList = iplist.astNetworkIPArray[i];
            for (int j = 0; j < ipaddList.bNum; j++)
            {
                AddSvr(ipaddList.astAddrInfo[j], type, (byte)i);
            }
        }
    }

	//random choose one server for each network type
    public void RandomSelectSvr(Protocol.PLAYERIDTYPE type)
    {
		Dictionary<byte,IPConfig> ipList = null;
		SvrPingTask pingTask = null;

		if (type == Protocol.PLAYERIDTYPE.PLAYERIDTYPE_WX) {
			ipList = WXIPList;
			pingTask = WXSvrPingTask;
		} 
		else if (type == Protocol.PLAYERIDTYPE.PLAYERIDTYPE_QQ) {
			ipList = QQIPList;
			pingTask = QQSvrPingTask;
		}
        else if (type == Protocol.PLAYERIDTYPE.PLAYERIDTYPE_GUEST) {
			ipList = GuestIPList;
			pingTask = GuestSvrPingTask;
		}
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK)
        {
            ipList = FBIPList;
            pingTask = FBSvrPingTask;
        }
        else if(type == PLAYERIDTYPE.PLAYERIDTYPE_ZALO)
        {
            ipList = ZALOIPList;
            pingTask = ZaloPingTask;
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA)
        {
            ipList = LanmezaIPList;
            pingTask = LanmezaPingTask;
        }

        if (pingTask == null || ipList == null)
        {
            return;
        }
        // Clearing first leaves the task holding only this round's picks and restarts its timeout
        // state.
        pingTask.Clear();
        if (ipList.Count > 0)
        {
			foreach(IPConfig config in ipList.Values)
            {
                // One address is drawn per network-type group. Example: with two groups of 3 and 1
                // addresses, the task receives two candidates, one of them the single address.
                int index = UnityEngine.Random.Range(0, config.ipList.Count);
                Protocol.IPAddrInfo addrInfo = config.ipList[index];
				pingTask.AddTask(addrInfo);
            }
        }
    }

    /// <summary>
    /// Re-draws candidates for the given type. A type without a matching branch in RandomSelectSvr
    /// leaves all tasks unchanged.
    /// </summary>
    public void RePing(Protocol.PLAYERIDTYPE type)
    {
        if(type == PLAYERIDTYPE.PLAYERIDTYPE_WX)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_WX);
        }
        else if(type == PLAYERIDTYPE.PLAYERIDTYPE_QQ)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_QQ);
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_GUEST)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_GUEST);
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_GOOGLE)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_GOOGLE);
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_FACEBOOK);
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_ZALO)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_ZALO);
        }
        else if (type == PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA)
        {
            RandomSelectSvr(PLAYERIDTYPE.PLAYERIDTYPE_LANMEZA);
        }
    }
    
    /// <summary>
    /// Meant to be called repeatedly, so that each polled task can move from measuring to timed out
    /// after 5 seconds.
    /// </summary>
    public void Update()
    {
		WXSvrPingTask.CheckPingResult ();
		QQSvrPingTask.CheckPingResult ();
		GuestSvrPingTask.CheckPingResult ();
        FBSvrPingTask.CheckPingResult();
		ZaloPingTask.CheckPingResult ();
        LanmezaPingTask.CheckPingResult();
    }
    

}
