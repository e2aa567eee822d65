/*
 * Keeps the network state for one multiplayer race: the game-server TCP and UDP links and one
 * connection record per other player. It sends each race packet to a peer directly over UDP, over
 * UDP through the server, or over TCP through the server. InitServerConnection resolves and
 * connects the server links and sets m_bInited, which every send path checks. InitP2PConnection
 * then builds m_Players and picks each peer's first route. Outgoing packets carry, for each
 * target, the newest header time received from that target, and OnReceiveMsg reads back the slot
 * addressed to the local player; BoardcastCSMsg runs UpdateConnectionMode before each send, which
 * moves a peer to a slower route when those echoes stop arriving in time. Update sends TCP hellos
 * while a race runs and watches the local TCP link, ending the session through OnPlayerOffLline
 * and Reset when it drops.
 */
using Protocol;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using tsf4g_tdr_csharp;
using UnityEngine;

public class irNetworkManager : MonoBehaviour
{

    /// <summary>
    /// Connection record for one other player in the race; all time fields are milliseconds,
    /// m_LastClientTime on the peer's clock and the rest on the local clock from
    /// GetRealtimeSinceStartup.
    /// </summary>
    public class irPlayerConnectInfo
    {
        public uint m_GUID;
        /// <summary>
        /// Peer's UDP address, used for direct sends and to match incoming sources; null unless
        /// both sides reported UDP when InitP2PConnection ran.
        /// </summary>
        public IPEndPoint m_IPEndPoint;
        /// <summary>
        /// Header dwClientTime of the newest message accepted directly from this peer;
        /// FillTargetsInfo echoes it back to the peer, and only a larger value replaces it.
        /// </summary>
        public uint m_LastClientTime;
        /// <summary>
        /// Highest of our own timestamps the peer has echoed back; seeded with the send time on the
        /// first direct send so the P2P timeout has a starting point.
        /// </summary>
        public uint m_LastClientResClientTime;
        /// <summary>
        /// Local time of the latest direct UDP send to this peer; while it equals
        /// m_LastClientResClientTime the P2P timeout check is skipped.
        /// </summary>
        public uint m_LastClientSendTime;
        /// <summary>
        /// Local time at which a newer message last arrived straight from this peer;
        /// UpdateConnectionMode gives a peer silent for longer than the P2P timeout the extra
        /// UDP_P2P_TimeOutDelay.
        /// </summary>
        public uint m_LastClientReceiveTime;
        /// <summary>
        /// Route for outgoing packets; after InitP2PConnection it changes only from P2P to UDP_CS,
        /// from UDP_CS to TCP_CS, or to OFFLINE.
        /// </summary>
        public IR_CONNECT_MODE m_SendMode;
        /// <summary>
        /// Route the latest message from this peer arrived by, as derived in OnReceiveMsg.
        /// </summary>
        public IR_CONNECT_MODE m_RecevMode;
        /// <summary>
        /// Set on the first direct send so later sends do not move the echo baseline again.
        /// </summary>
        public bool m_Send;
    }
    
    private static irNetworkManager _Instance;
    public bool m_bInited;
    /// <summary>
    /// UDP endpoint of the game server, set by InitServerConnection; it is both the target of
    /// server UDP sends and what incoming UDP sources are matched against.
    /// </summary>
    public IPEndPoint m_ServerIPEndPoint;
    /// <summary>
    /// Highest dwUdpServerTime seen in UDP messages from the server; FillServerTimeInfo sends it
    /// back on server-bound messages.
    /// </summary>
    public uint m_LastServerTime;
    /// <summary>
    /// Highest dwClientUdpTime the server has echoed back, compared against m_LastServerSendTime in
    /// UpdateConnectionMode.
    /// </summary>
    public uint m_LastServerResClientTime;
    public uint m_LastServerSendTime;
    /// <summary>
    /// Local time of the last sequenced TCP send; UpdateMulTCPHello sends a hello once
    /// TCPHelloInterval passes without one.
    /// </summary>
    public uint m_LastServerRequestTime;
    /// <summary>
    /// Whether the server echo baseline is running; cleared on each route downgrade so the next
    /// server UDP send restarts m_LastServerResClientTime from that moment.
    /// </summary>
    public bool m_ServerSend;
    /// <summary>
    /// Records for the other players only; InitP2PConnection sizes it to the player count minus one
    /// and skips the local player.
    /// </summary>
    public irPlayerConnectInfo[] m_Players = new irPlayerConnectInfo[0];
    /// <summary>
    /// Timeouts and intervals are in milliseconds; InitParam overwrites all of them except
    /// UDPHelloInterval from the room parameters.
    /// </summary>
    public uint m_dwP2PChangeUDPTimeout = 3000u;
    public uint m_dwUDPChangeTCPTimeout = 3000u;
    public uint UDPHelloInterval = 3000u;
    public uint TCPHelloInterval = 3000u;
    public uint UDP_P2P_TimeOutDelay = 2000u;
    public uint m_CryptFlag;
    /// <summary>
    /// Online state seen by the previous UpdateOnlineState call, so the offline handling fires only
    /// on an online-to-offline change.
    /// </summary>
    private bool m_bLastOnlineState;
    /// <summary>
    /// Empty list handed to FillTargetsInfo when a message gets no targets.
    /// </summary>
    private uint[] DummyTargetList = new uint[0];

    public static bool HasInstance
    {
        get
        {
            return (_Instance != null);
        }
    }

    /// <summary>
    /// Finds the scene object named irNetworkManager or creates one, caches its component and marks
    /// the object to survive scene loads; later calls return the cached component.
    /// </summary>
    public static irNetworkManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject managerObject = GameObject.Find("irNetworkManager");
                if (managerObject)
                {
                    _Instance = managerObject.GetComponent<irNetworkManager>();
                }
                else
                {
                    managerObject = new GameObject("irNetworkManager");
                    _Instance = managerObject.AddComponent<irNetworkManager>();
                }
                DontDestroyOnLoad(managerObject);
            }
            return _Instance;
        }
    }


    /// <summary>
    /// A null parameter block leaves the current values in place.
    /// </summary>
    public virtual void InitParam(CSResMulEnterRoomPara para)
    {
        if (para != null)
        {
            m_dwP2PChangeUDPTimeout = para.dwP2PChangeUDPTimeout;
            m_dwUDPChangeTCPTimeout = para.dwUDPChangeTCPTimeout;
            TCPHelloInterval = para.dwTCPHelloInterval;
            UDP_P2P_TimeOutDelay = para.dwClientP2PDelayTimeout;
        }
    }

    /// <summary>
    /// Coroutine that, when resumed, optionally flags the race result for checking and then runs
    /// the local-player offline handling of OnPlayerOffLline.
    /// </summary>
    public IEnumerator NotifyTimeOutHandler(float delayTime,bool record)
    {
        yield return delayTime + 5f;
        if (record)
        {
            irItemRaceInfo.bNeedCheckItemRaceResult = true;
        }
        if (Instance)
        {
            Instance.OnPlayerOffLline(ssPlayerInfo.ID);
        }
        ssLogger.LogWarning("NotifyTimeOutHandler");


    }

    /// <summary>
    /// Linear search by GUID over m_Players that skips null slots; returns null for unknown IDs and
    /// for the local player, who has no record.
    /// </summary>
    public irPlayerConnectInfo GetPlayerInfo(uint guid)
    {
        foreach (irPlayerConnectInfo info in m_Players)
        {
            if ((info != null) && (info.m_GUID == guid))
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Empties the target list of a message by filling it with zero targets.
    /// </summary>
    private void FillTargetsInfo(ref CSMsg msg)
    {
        this.FillTargetsInfo(ref msg, 0, ref this.DummyTargetList);
    }

    /// <summary>
    /// Writes the target UIDs into a transfer message and rewrites its payload so slot j carries
    /// the newest header time received from target j; that echo is how each peer learns whether its
    /// packets arrive. Only holder messages with a transfer block are touched. For example, with
    /// targets {7, 9}, player 7's m_LastClientTime goes into LastReceivedTimeArray[0] and player
    /// 9's into slot 1.
    /// </summary>
    private void FillTargetsInfo(ref CSMsg msg, int targetNum, ref uint[] targetList)
    {
        if (msg.stMsgPara.stCSMulMsgHolderPara != null)
        {
            CSNtyServerMulTransferPara stCSNtyServerMulTransferPara = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyServerMulTransferPara;
            if (stCSNtyServerMulTransferPara != null)
            {
                // The count is stored as a byte, so targetNum must lie in 0 to 255, and targetList
                // must hold at least targetNum entries.
                stCSNtyServerMulTransferPara.bPlayerNum = (byte)targetNum;
                if (stCSNtyServerMulTransferPara.UID == null)
                {
                    stCSNtyServerMulTransferPara.UID = new uint[0];
                }
                // Resizing to targetNum drops entries left from an earlier fill, so the UID array
                // matches the count.
                System.Array.Resize<uint>(ref stCSNtyServerMulTransferPara.UID, targetNum);
                for (int i = 0; i < stCSNtyServerMulTransferPara.bPlayerNum; i++)
                {
                    stCSNtyServerMulTransferPara.UID[i] = targetList[i];
                }
                irTransferPackage package = new irTransferPackage();
                // The payload is unpacked at its current length, edited and packed back into the
                // same buffer; wDataLen changes only when packing succeeds, and a failed unpack
                // leaves the payload untouched.
                TdrReadBuf srcBuf = new TdrReadBuf(ref stCSNtyServerMulTransferPara.szTransData, (int)stCSNtyServerMulTransferPara.wDataLen);
                TdrError.ErrorType type = package.unpack(ref srcBuf, 0);
                if (type == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    package.bPlayersNum = stCSNtyServerMulTransferPara.bPlayerNum;
                    for (int j = 0; j < stCSNtyServerMulTransferPara.bPlayerNum; j++)
                    {
                        // Targets without a record keep whatever time was unpacked in their slot.
                        irPlayerConnectInfo playerInfo = GetPlayerInfo(targetList[j]);
                        if (playerInfo != null)
                        {
                            package.LastReceivedTimeArray[j] = playerInfo.m_LastClientTime;
                        }
                    }
                    TdrWriteBuf destBuf = new TdrWriteBuf(ref stCSNtyServerMulTransferPara.szTransData, stCSNtyServerMulTransferPara.szTransData.Length);
                    TdrError.ErrorType packResult = package.pack(ref destBuf, 0);
                    if (packResult == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        stCSNtyServerMulTransferPara.wDataLen = (ushort)destBuf.getUsedSize();
                    }
                    else
                    {
                        ssLogger.LogErrorFinalDistribution("tdrerror:" + packResult);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Server-bound messages return the newest server timestamp seen; peer-bound messages get zero.
    /// </summary>
    private void FillServerTimeInfo(ref CSMsg msg, bool toServer)
    {
        if (msg.stMsgPara.stCSMulMsgHolderPara != null)
        {
            msg.stMsgPara.stCSMulMsgHolderPara.dwUdpServerTime = toServer ? this.m_LastServerTime : 0;
        }
    }


    /// <summary>
    /// Sends a TCP hello once more than TCPHelloInterval ms have passed since the last sequenced
    /// TCP send; e.g. with the last request at 10000 and the default 3000, any check after 13000
    /// sends. The timer moves only in SendTCPMsg2Server.
    /// </summary>
    private void UpdateMulTCPHello()
    {
        uint now = this.GetRealtimeSinceStartup();
        if (now > (this.m_LastServerRequestTime + this.TCPHelloInterval))
        {
            irItemRaceInfo.RequestMulTCPHello();
        }
    }

    /// <summary>
    /// Hellos run only while a race manager exists, its game is not over and TCP is connected; the
    /// online check runs every frame regardless.
    /// </summary>
    private void Update()
    {
        if (irItemRaceManager.Instance && (irItemRaceManager.Instance.gameState != IR_GAME_STATE.IR_GAME_STATE_OVER) && Network.GetInstanceTCP().IsConnected)
        {
            this.UpdateMulTCPHello();
        }
        this.UpdateOnlineState();
    }

    /// <summary>
    /// Returns false only when a race manager exists in single-player mode, which turns both server
    /// send methods into no-ops.
    /// </summary>
    private bool IsItemRaceNetworkEnable()
    {
        return !(irItemRaceManager.Instance && irItemRaceManager.Instance.SinglePlayerMode);
    }

    public virtual void SendTCPMsg2Server(ref CSMsg msg, CSMsgDelegate callback)
    {
        if (this.m_bInited)
        {
            if (this.IsItemRaceNetworkEnable())
            {
                // Messages with sequence 0 do not reset the hello timer; sequences from
                // ssProtocolUtility are never 0.
                if ((msg != null) && (msg.stHead.wMsgSeq != 0))
                {
                    this.m_LastServerRequestTime = this.GetRealtimeSinceStartup();
                }
                this.FillServerTimeInfo(ref msg, true);
                Network.SendCSMsgTCP(ref msg, callback);
            }
        }
    }

    /// <summary>
    /// Sends to the server UDP endpoint and stamps the send time; the first send after m_ServerSend
    /// was cleared also sets the echo baseline, so the UDP-to-TCP timeout starts fresh from this
    /// send.
    /// </summary>
    public virtual void SendUDPMsg2Server(ref CSMsg msg, CSMsgDelegate callback)
    {
        if (this.m_bInited && this.IsItemRaceNetworkEnable())
        {
            this.FillServerTimeInfo(ref msg, true);
            Network.SendCSMsgUDP(this.m_ServerIPEndPoint, ref msg, callback);
            uint realtimeSinceStartup = this.GetRealtimeSinceStartup();
            this.m_LastServerSendTime = realtimeSinceStartup;
            if (!this.m_ServerSend)
            {
                this.m_ServerSend = true;
                this.m_LastServerResClientTime = realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// Direct UDP send to a peer's endpoint with the server-time field zeroed; an unknown UID sends
    /// nothing and updates no times.
    /// </summary>
    public virtual void SendUDPMsg2Client(uint dwDestUID, ref CSMsg msg, CSMsgDelegate callback)
    {
        if (this.m_bInited)
        {
            this.FillServerTimeInfo(ref msg, false);
            irPlayerConnectInfo playerInfo = this.GetPlayerInfo(dwDestUID);
            if (playerInfo != null)
            {
                Network.SendCSMsgUDP(playerInfo.m_IPEndPoint, ref msg, callback);
                uint realtimeSinceStartup = this.GetRealtimeSinceStartup();
                playerInfo.m_LastClientSendTime = realtimeSinceStartup;
                if (!playerInfo.m_Send)
                {
                    playerInfo.m_Send = true;
                    playerInfo.m_LastClientResClientTime = realtimeSinceStartup;
                }
            }
        }
    }

    /// <summary>
    /// Sends one race package to every other player along each one's current route. P2P peers each
    /// get their own single-target message sent directly; UDP_CS and TCP_CS peers are gathered into
    /// one message per route listing all their UIDs, sent through the server. Peers in any other
    /// mode, such as OFFLINE, get nothing. For example, with A on P2P, B and C on UDP_CS and D on
    /// TCP_CS, this sends one direct message to A, one server UDP message targeting B and C, and
    /// one TCP message targeting D.
    /// </summary>
    public virtual void BoardcastCSMsg(ref irTransferPackage package, CSMsgDelegate callback)
    {
        if (this.m_bInited)
        {
            // The target arrays are sized for every player and only their first count entries are
            // used; FillTargetsInfo copies just that prefix.
            uint[] targetList = new uint[1];
            uint[] udpTargets = new uint[this.m_Players.Length];
            int udpTargetCount = 0;
            uint[] tcpTargets = new uint[this.m_Players.Length];
            int tcpTargetCount = 0;
            foreach (irPlayerConnectInfo info in this.m_Players)
            {
                if (info.m_GUID != ssPlayerInfo.ID)
                {
                    // The route is refreshed before it is read, so a peer that just timed out is
                    // already sent through the server in this same call.
                    this.UpdateConnectionMode(info.m_GUID);
                    if (info.m_SendMode == IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_P2P)
                    {
                        targetList[0] = info.m_GUID;
                        // A fresh message is built for each send because FillTargetsInfo rewrites
                        // its targets and payload.
                        CSMsg msg = irItemRaceInfo.BuildNtyServerMulTransferMsg(ref package);
                        this.FillTargetsInfo(ref msg, 1, ref targetList);
                        this.SendUDPMsg2Client(info.m_GUID, ref msg, callback);
                        continue;
                    }
                    if (info.m_SendMode == IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_CS)
                    {
                        udpTargets[udpTargetCount++] = info.m_GUID;
                        continue;
                    }
                    if (info.m_SendMode == IR_CONNECT_MODE.IR_CONNECT_MODE_TCP_CS)
                    {
                        tcpTargets[tcpTargetCount++] = info.m_GUID;
                    }
                }
            }
            if (udpTargetCount > 0)
            {
                CSMsg udpMsg = irItemRaceInfo.BuildNtyServerMulTransferMsg(ref package);
                this.FillTargetsInfo(ref udpMsg, udpTargetCount, ref udpTargets);
                this.SendUDPMsg2Server(ref udpMsg, callback);
            }
            if (tcpTargetCount > 0)
            {
                CSMsg tcpMsg = irItemRaceInfo.BuildNtyServerMulTransferMsg(ref package);
                this.FillTargetsInfo(ref tcpMsg, tcpTargetCount, ref tcpTargets);
                this.SendTCPMsg2Server(ref tcpMsg, callback);
            }
        }
    }

    /// <summary>
    /// A source counts as the server when its port and address family match the server endpoint.
    /// </summary>
    private bool IsUDPFromServer(IPEndPoint udpSourcePoint)
    {
        return ((udpSourcePoint != null) && (udpSourcePoint.Port == this.m_ServerIPEndPoint.Port)) && (udpSourcePoint.AddressFamily == this.m_ServerIPEndPoint.AddressFamily);
    }

    /// <summary>
    /// Same port-and-family match against the peer's recorded endpoint; false when the peer is
    /// unknown or has no endpoint.
    /// </summary>
    private bool IsUDPFromClient(uint uid, IPEndPoint udpSourcePoint)
    {
        irPlayerConnectInfo playerInfo = this.GetPlayerInfo(uid);
        return (((udpSourcePoint != null) && (playerInfo != null)) && (playerInfo.m_IPEndPoint != null)) && ((udpSourcePoint.Port == playerInfo.m_IPEndPoint.Port) && (udpSourcePoint.AddressFamily == playerInfo.m_IPEndPoint.AddressFamily));
    }

    /// <summary>
    /// Updates timing and route state from an incoming holder message, and does nothing while the
    /// TCP link is down. The server time is raised only from server UDP, the server's echo of our
    /// time from server UDP or TCP, a peer's header time only from a matching direct UDP source,
    /// and the peer's echo of our time from the target slot that holds the local player's ID.
    /// </summary>
    public virtual void OnReceiveMsg(Network instance, ref CSMsg msg, IPEndPoint udpSourcePoint)
    {
        if (Network.HasInstanceTCP() && Network.GetInstanceTCP().IsConnected)
        {
            uint realtimeSinceStartup = this.GetRealtimeSinceStartup();
            CSMulMsgHolderPara stCSMulMsgHolderPara = msg.stMsgPara.stCSMulMsgHolderPara;
            if (stCSMulMsgHolderPara != null)
            {
                NetworkID networkID = instance.GetNetworkID();
                bool fromServer = false;
                if (networkID == NetworkID.ENetworkID_IR_UDP)
                {
                    if (udpSourcePoint == null)
                    {
                        ssLogger.LogWarning("udpSourcePoint is null");
                        return;
                    }
                    fromServer = this.IsUDPFromServer(udpSourcePoint);
                    if (fromServer)
                    {
                        uint dwUdpServerTime = stCSMulMsgHolderPara.dwUdpServerTime;
                        // Keeping the maximum stops a late, reordered datagram from moving the
                        // server time back.
                        this.m_LastServerTime = (dwUdpServerTime > this.m_LastServerTime) ? dwUdpServerTime : this.m_LastServerTime;
                    }
                }
                if (fromServer || (networkID == NetworkID.ENetworkID_IR_TCP))
                {
                    uint dwClientUdpTime = stCSMulMsgHolderPara.dwClientUdpTime;
                    this.m_LastServerResClientTime = (dwClientUdpTime > this.m_LastServerResClientTime) ? dwClientUdpTime : this.m_LastServerResClientTime;
                }
                bool fromPeer = false;
                CSNtyServerMulTransferPara stCSNtyServerMulTransferPara = stCSMulMsgHolderPara.stMsgPara.stCSNtyServerMulTransferPara;
                if (stCSNtyServerMulTransferPara != null)
                {
                    for (int i = 0; i < this.m_Players.Length; i++)
                    {
                        irPlayerConnectInfo info = this.m_Players[i];
                        // Only the record of the sending player is updated.
                        if (info.m_GUID == stCSNtyServerMulTransferPara.dwSrcUID)
                        {
                            if (info == null)
                            {
                                ssLogger.LogErrorFinalDistribution("info == null    transferPara.dwSrcUID:" + stCSNtyServerMulTransferPara.dwSrcUID);
                                break;
                            }
                            // Peers without an endpoint, such as those that started on TCP_CS,
                            // stop here, so their receive mode and echo times are not updated.
                            if (info.m_IPEndPoint == null)
                            {
                                break;
                            }
                            fromPeer = this.IsUDPFromClient(stCSNtyServerMulTransferPara.dwSrcUID, udpSourcePoint);
                            if (fromPeer)
                            {
                                // The header time is accepted only if newer, e.g. 5200 after 5000,
                                // so duplicates and reordered packets neither move it back nor
                                // refresh the receive time.
                                uint dwClientTime = msg.stHead.dwClientTime;
                                if (dwClientTime > info.m_LastClientTime)
                                {
                                    info.m_LastClientReceiveTime = this.GetRealtimeSinceStartup();
                                    info.m_LastClientTime = dwClientTime;
                                }
                            }
                            // The receive route is TCP_CS for TCP, P2P or UDP_CS for UDP depending
                            // on the source, and OFFLINE for a UDP source that matches neither.
                            IR_CONNECT_MODE ir_connect_mode = IR_CONNECT_MODE.IR_CONNECT_MODE_OFFLINE;
                            if (networkID == NetworkID.ENetworkID_IR_TCP)
                            {
                                ir_connect_mode = IR_CONNECT_MODE.IR_CONNECT_MODE_TCP_CS;
                            }
                            else if (networkID == NetworkID.ENetworkID_IR_UDP)
                            {
                                if (fromPeer)
                                {
                                    ir_connect_mode = IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_P2P;
                                }
                                else if (fromServer)
                                {
                                    ir_connect_mode = IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_CS;
                                }
                            }
                            if (info.m_RecevMode != ir_connect_mode)
                            {
                                // A switch to P2P is applied without a warning.
                                if (ir_connect_mode != IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_P2P)
                                {
                                    NGUIDebug.Log("Warning<<<<<<:   UID:" + info.m_GUID + "  recevMode switch to " + ir_connect_mode);
                                    ssLogger.LogWarning("Warning<<<<<<:   UID:" + info.m_GUID + "  recevMode switch to " + ir_connect_mode);
                                }
                                info.m_RecevMode = ir_connect_mode;
                            }
                            irTransferPackage transferPackage = new irTransferPackage();
                            TdrReadBuf srcBuf = new TdrReadBuf(ref stCSNtyServerMulTransferPara.szTransData, (int)stCSNtyServerMulTransferPara.wDataLen);
                            TdrError.ErrorType type = transferPackage.unpack(ref srcBuf, 0);
                            if (type == TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                // Bounds on both the UID list and the package's time array keep a
                                // short or malformed payload from being indexed past its end.
                                int uidCount = (stCSNtyServerMulTransferPara.UID != null) ? stCSNtyServerMulTransferPara.UID.Length : 0;
                                for (int j = 0; (j < stCSNtyServerMulTransferPara.bPlayerNum) && (j < uidCount); j++)
                                {
                                    if (stCSNtyServerMulTransferPara.UID[j] == ssPlayerInfo.ID)
                                    {
                                        if ((j >= transferPackage.bPlayersNum) || (transferPackage.LastReceivedTimeArray == null) || (j >= transferPackage.LastReceivedTimeArray.Length))
                                        {
                                            ssLogger.LogWarning("j >= package.bPlayersNum");
                                            break;
                                        }
                                        uint echoedTime = transferPackage.LastReceivedTimeArray[j];
                                        // Only a larger echo replaces the stored one, so older
                                        // echoes arriving late are ignored.
                                        info.m_LastClientResClientTime = (echoedTime > info.m_LastClientResClientTime) ? echoedTime : info.m_LastClientResClientTime;
                                    }
                                }
                            }
                            this.m_Players[i] = info;
                        }
                    }
                }
                // UDP from neither the server nor a known peer endpoint is only logged; a UDP
                // message without a transfer block from a peer also lands here, since fromPeer
                // stays false.
                if ((!fromPeer && !fromServer) && (networkID == NetworkID.ENetworkID_IR_UDP))
                {
                    ssLogger.LogWarning("OnReceiveMsg : unknown udpSourcePoint");
                    if (udpSourcePoint != null)
                    {
                        ssLogger.LogWarning("   Adress:" + udpSourcePoint.Address + "   Port:" + udpSourcePoint.Port);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Milliseconds since startup, truncated; e.g. 12.3456 s gives 12345. All timing fields and the
    /// header dwClientTime use this scale.
    /// </summary>
    public uint GetRealtimeSinceStartup()
    {
        return (uint)(Time.realtimeSinceStartup * 1000f);
    }

    /// <summary>
    /// Downgrades the send route of one peer when its echoes stop keeping up: P2P falls back to
    /// UDP_CS, UDP_CS falls back to TCP_CS, and TCP_CS is left alone. A check runs only after
    /// something has been sent on that route, and only while the newest echo differs from the
    /// newest send time.
    /// </summary>
    public virtual void UpdateConnectionMode(uint dwDestUin)
    {
        uint realtimeSinceStartup = this.GetRealtimeSinceStartup();
        for (int i = 0; i < this.m_Players.Length; i++)
        {
            irPlayerConnectInfo info = this.m_Players[i];
            if ((info.m_GUID == dwDestUin) && (info.m_SendMode != IR_CONNECT_MODE.IR_CONNECT_MODE_TCP_CS))
            {
                if (info.m_SendMode == IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_P2P)
                {
                    if ((info.m_LastClientResClientTime != info.m_LastClientSendTime) && info.m_Send)
                    {
                        bool timedOut = false;
                        // A peer heard from within the P2P timeout gets no extra grace: with the
                        // default 3000, last echo 8000, last receive 10000 and now 12000, the else
                        // branch fires because 12000 > 11000. A peer silent for longer gets
                        // UDP_P2P_TimeOutDelay more, so with the last receive at 9000 and now
                        // 12500 it waits until after 13000.
                        if (realtimeSinceStartup > (info.m_LastClientReceiveTime + this.m_dwP2PChangeUDPTimeout))
                        {
                            if (realtimeSinceStartup > ((info.m_LastClientResClientTime + this.m_dwP2PChangeUDPTimeout) + UDP_P2P_TimeOutDelay))
                            {
                                timedOut = true;
                                ssLogger.LogWarning("time out with UDP_P2P_TimeOutDelay: "+UDP_P2P_TimeOutDelay);
                            }
                        }
                        else if (realtimeSinceStartup > (info.m_LastClientResClientTime + this.m_dwP2PChangeUDPTimeout))
                        { 
                            timedOut = true;
                        }
                        if (timedOut)
                        {
                            info.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_CS;
                            // Clearing m_ServerSend makes the next server UDP send restart the
                            // server echo baseline, so the UDP_CS timeout counts from that send
                            // rather than from older traffic.
                            this.m_ServerSend = false;
                            NGUIDebug.Log("Warning>>>>>>:    UID:" + info.m_GUID + "SendMode switch to EBOARDCAST_MODE_UDP_CS");
                            ssLogger.LogWarning("Warning>>>>>>:    UID:" + info.m_GUID + "SendMode switch to EBOARDCAST_MODE_UDP_CS");
                        }
                    }
                }
                else if (((info.m_SendMode == IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_CS) && (this.m_LastServerResClientTime != this.m_LastServerSendTime)) && (this.m_ServerSend && (realtimeSinceStartup > (this.m_LastServerResClientTime + this.m_dwUDPChangeTCPTimeout))))
                {
                    // Reached when the server's newest echo trails the last server send and more
                    // than m_dwUDPChangeTCPTimeout ms have passed since that echo; e.g. with an
                    // echo at 20000 and the default 3000, any check after 23000 switches.
                    info.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_TCP_CS;
                    this.m_ServerSend = false;
                    NGUIDebug.Log("Warning>>>>>>:    UID:" + info.m_GUID + "SendMode switch to EBOARDCAST_MODE_TCP_CS");
                    ssLogger.LogWarning("Warning>>>>>>:    UID:" + info.m_GUID + "SendMode switch to EBOARDCAST_MODE_TCP_CS");
                }
            }
        }
    }

    /// <summary>
    /// Resolves a host string to one address: a literal IP is parsed directly, otherwise the first
    /// DNS result is taken. A SocketException shows a popup that returns to the home screen and
    /// yields null; an empty DNS result also yields null and is logged as an error. The log reports
    /// the lookup time in seconds.
    /// </summary>
    public virtual IPAddress ParseNDS(string ndsServer)
    {
        float realtimeSinceStartup = Time.realtimeSinceStartup;
       
        IPAddress hostAddress = null;
        try
        {
            if (!IPAddress.TryParse(ndsServer, out hostAddress))          //类型无法解析，直接当域名解析
            {
                IPAddress[] addressArray = Dns.GetHostAddresses(ndsServer);
                foreach (IPAddress address in addressArray)
                {
                    hostAddress = address;
                    break;
                }
            }
        }
        catch (SocketException ex)
        {
            ssLogger.LogWarning("SocketException:" + ex);
            MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(irItemRaceInfo.BackToHome), null, Localization.instance.Get("IR_NDS_Parse_Failed"), new object[0]);
            return null;
        }
        if (hostAddress == null)
        {
            ssLogger.LogErrorFinalDistribution("ServerAddress = null");
        }
        else
        {
            ssLogger.Log("ndsServer:" + ndsServer + " Parsed to " + hostAddress + "    NDSParseTime : " + (Time.realtimeSinceStartup - realtimeSinceStartup));
        }
        return hostAddress;
    }

    /// <summary>
    /// Needs a matching result. It resolves the TCP host and starts the TCP connection, then
    /// resolves the UDP host and stores m_ServerIPEndPoint. m_bInited turns true only after both
    /// resolve; if the UDP lookup fails, the TCP connection has already been started and false is
    /// returned. With no matching result, the previous m_bInited is returned unchanged.
    /// </summary>
    public virtual bool InitServerConnection()
    {
        ssLogger.Log("InitServerConnection()");
       
        CSResGetMulMatchingResultPara para = irPVPMatchData.MatchingResult;
        if (para != null)
        {
            string inAddr = StringUtility.UTF8BytesToString(ref para.szPvpGamesvrIP);
            IPAddress ip = ParseNDS(inAddr);
            if (ip == null)
            {
                return false;
            }

            int tcpPort = para.wTcpPort;
            UrlPort gameServer = new UrlPort("", ip.ToString(), tcpPort);
         
            Network.GetInstanceTCP().ConnectGameServer(null, gameServer, true);
           
            string udpAddr = StringUtility.UTF8BytesToString(ref para.szPvpGamesvrUDPIP);
            IPAddress udpIp = ParseNDS(udpAddr);
            if (udpIp == null)
            {
                return false;
            }

            int udpPort = para.wUdpPort;
            m_ServerIPEndPoint = new IPEndPoint(udpIp, udpPort);
            Network.GetInstanceUDP().ConnectGameServer(null, null, false);
            m_bInited = true;
        }
        return m_bInited;
    }

    /// <summary>
    /// Builds m_Players from the login-ready list and picks each peer's first route. A peer not on
    /// TCP is marked offline. A peer gets direct P2P to its reported address when both sides report
    /// UDP, or UDP_CS when its IP string equals the local player's. Any other TCP-connected peer
    /// gets TCP_CS with no endpoint.
    /// </summary>
    public virtual void InitP2PConnection(CSNtyMulLoginReadyPara para)
    {
        ssLogger.Log("InitP2PConnection()");
        if (para != null)
        {
            PlayerUDPInfo myInfo = null;
            string myIp = string.Empty;
            for (int j = 0; j < para.bPlayerNum; j++)
            {
                if (para.astPlayerUDPInfo[j].dwUID == ssPlayerInfo.ID)
                {
                    myInfo = para.astPlayerUDPInfo[j];
                    myIp = StringUtility.UTF8BytesToString(ref myInfo.szIp);
                    break;
                }
            }
            // Sizing to one less than the list assumes the local player appears exactly once; a
            // null entry leaves its slot null, which GetPlayerInfo skips.
            System.Array.Resize<irPlayerConnectInfo>(ref this.m_Players, para.bPlayerNum - 1);
            int index = 0;
            PlayerUDPInfo myselfInfo = null;
            for (int i = 0; i < para.bPlayerNum; i++)
            {
                PlayerUDPInfo playerUdpInfo = para.astPlayerUDPInfo[i];
                if (playerUdpInfo.dwUID == ssPlayerInfo.ID)
                {
                    myselfInfo = playerUdpInfo;
                    break;
                }
            }
            for (int i = 0; i < para.bPlayerNum; i++)
            {
                PlayerUDPInfo playerUdpInfo = para.astPlayerUDPInfo[i];
                if (playerUdpInfo != null)
                {
                    if (playerUdpInfo.dwUID == ssPlayerInfo.ID)
                    {
                        continue;
                    }
                    this.m_Players[index] = new irPlayerConnectInfo();
                    irPlayerConnectInfo connectInfo = this.m_Players[index++];
                    connectInfo.m_GUID = playerUdpInfo.dwUID;
                    connectInfo.m_LastClientResClientTime = 0;
                    connectInfo.m_LastClientTime = 0;
                    // Echo state starts cleared so the first direct send sets the P2P baseline.
                    connectInfo.m_Send = false;
                    if (playerUdpInfo.bTcpConnected != 0)
                    {
                        if ((playerUdpInfo.bUdpConneted != 0) && (myselfInfo.bUdpConneted != 0))
                        {
                            string inAddr = StringUtility.UTF8BytesToString(ref playerUdpInfo.szIp);
                            UrlPort port = new UrlPort("", inAddr, (int)playerUdpInfo.wPort);
                            IPAddress address = IPAddress.Parse(port.url);
                            connectInfo.m_IPEndPoint = new IPEndPoint(address, port.port);
                            connectInfo.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_P2P;
                            if (myInfo != null && myIp == inAddr)
                            {
                                connectInfo.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_UDP_CS;
                                ssLogger.LogWarning("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (same public network)");
                                NGUIDebug.Log("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (same public network)");
                            }
                            CSResGetMulMatchingResultPara matchingPara = irPVPMatchData.MatchingResult;
                            if (matchingPara != null)
                            {
                                if (matchingPara.stMyPVPGameData.bClientNetworkType != 2)
                                {
                                    ssLogger.LogWarning("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (local network is not WIFI)");
                                    NGUIDebug.Log("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (local network is not WIFI)");
                                }
                                for (int q = 0; q < matchingPara.dwRivalNum; q++)
                                {
                                    STPVPPlayerGameData playerGameData = matchingPara.astSTPVPPlayerGameData[q];
                                    if (playerGameData.dwPlayerUID == playerUdpInfo.dwUID && playerGameData.bClientNetworkType != 2)
                                    {
                                        ssLogger.LogWarning("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (remote network is not WIFI)");
                                        NGUIDebug.Log("Warning>>>>>>:   UID:" + connectInfo.m_GUID + "  sendMode switch to " + connectInfo.m_SendMode + " (remote network is not WIFI)");
                                        break;
                                    }
                                }
                            }

                        }
                        else
                        {
                            connectInfo.m_IPEndPoint = null;
                            connectInfo.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_TCP_CS;
                            ssLogger.LogWarning("UID: " + connectInfo.m_GUID + " sendMode switch to " + connectInfo.m_SendMode + "( info.bUdpConneted:" + playerUdpInfo.bUdpConneted + " myInfo.bUdpConneted: " + myselfInfo.bUdpConneted + " )");
                        }
                    }
                    else
                    {
                        // Offline marking goes through OnPlayerOffLline, which does nothing unless
                        // InitServerConnection has already set m_bInited.
                        this.OnPlayerOffLline(connectInfo.m_GUID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Edge detector on the local player's TCP link: the offline handling fires once when the link
    /// goes from connected to disconnected, not on every frame while it stays down.
    /// </summary>
    public void UpdateOnlineState()
    {
        bool isOnline = this.IsPlayerOnline(ssPlayerInfo.ID);
        if (this.m_bLastOnlineState && !isOnline)
        {
            this.OnPlayerOffLline(ssPlayerInfo.ID);
        }
        this.m_bLastOnlineState = isOnline;
    }

    /// <summary>
    /// Ignored before initialisation, and the event is reported on every other call. A peer is
    /// marked OFFLINE, which drops it from BoardcastCSMsg. For the local player it flags the result
    /// check, resets both links, closes the loading screen and shows the timeout popup. Because
    /// Reset clears m_bInited, later calls do nothing until the connection is set up again.
    /// </summary>
    public void OnPlayerOffLline(uint uid)
    {
        if (m_bInited)
        {
            irPlayerConnectInfo playerInfo = this.GetPlayerInfo(uid);
            TransScr.ReportEvent ("pvp_match_sucess_enter_game_fail", true);
            if (playerInfo != null)
            {
                playerInfo.m_SendMode = IR_CONNECT_MODE.IR_CONNECT_MODE_OFFLINE;
                ssLogger.LogWarning("UID:" + uid + " OffLline!!!");
            }
            if (uid == ssPlayerInfo.ID)
            {
                irItemRaceInfo.bNeedCheckItemRaceResult = true;
                Reset();
                MenuLoading.ReleaseObject();
       
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(irItemRaceInfo.BackToHome), null, Localization.instance.Get(CSMsgResult.MsgTimeOut.ToString()), new object[0]);
                ssLogger.LogWarning("UID:" + uid + "  HostOffLline!!!");
            }
        }
    }

    /// <summary>
    /// The local player counts as online while TCP is connected, a peer while its send mode is not
    /// OFFLINE, and an unknown ID never.
    /// </summary>
    public bool IsPlayerOnline(uint uid)
    {
        if (ssPlayerInfo.ID == uid)
        {
            return Network.GetInstanceTCP().IsConnected;
        }
        irPlayerConnectInfo playerInfo = this.GetPlayerInfo(uid);
        if (playerInfo != null)
        {
            return (playerInfo.m_SendMode != IR_CONNECT_MODE.IR_CONNECT_MODE_OFFLINE);
        }
        return false;
    }

    public void Reset()
    {
        this.m_bInited = false;
        Network.GetInstanceTCP().Reset();
        Network.GetInstanceUDP().Reset();
        // Clearing this stops UpdateOnlineState firing again until the link has been seen
        // connected once more.
        this.m_bLastOnlineState = false;
    }

    /// <summary>
    /// Keys are refreshed only when encryption is being turned on.
    /// </summary>
    public void EnableCryptUDP(bool bEnable, uint key1, uint key2, string keyString)
    {
        Network.GetInstanceUDP().bCryptProtocol = bEnable;
        if (bEnable)
        {
            Network.GetInstanceUDP().RefreshCryptKey(key1, key2, keyString);
        }
    }

    public void EnableCryptTCP(bool bEnable, uint key1, uint key2, string keyString)
    {
        Network.GetInstanceTCP().bCryptProtocol = bEnable;
        if (bEnable)
        {
            Network.GetInstanceTCP().RefreshCryptKey(key1, key2, keyString);
        }
    }
}
