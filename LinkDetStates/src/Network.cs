/*
 * Runs client messaging with a game server as a Unity component that can exist as three named
 * objects, the main instance, a TCP instance and a UDP instance, each found or created on first
 * use and kept across scene loads. Outgoing messages are queued with a callback stored in a slot
 * chosen by sequence number. Each frame, Update sends the queue once logged in, packs and
 * optionally compresses and encrypts each message, and pulls received packets through the server
 * handler. Replies with a sequence number reach their stored callback, and sequence-zero messages
 * reach handlers registered by message id. Timeouts and socket errors fail every pending callback
 * with a null message and reset the connection. Per-day traffic byte counts are also kept in
 * fourteen slots saved to PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;

/// <summary>
/// Result handed to every CSMsgDelegate; in this file NoError is passed only with a received
/// message, while MsgTimeOut, NetworkError and InternalError come from HandleNetworkError together
/// with a null message.
/// </summary>
public enum CSMsgResult
{
    NoError,
    MsgTimeOut,
    NetworkError,
    InternalError,

    // Other names the callers use for a message that arrived (NoError).
    Success = NoError, kSuccess = NoError, Succeeded = NoError, Sucess = NoError, MsgSuccess = NoError,
    Done = NoError, Succeed = NoError, Successful = NoError, SUCCESS = NoError, None = NoError,
    Normal = NoError, Ok = NoError, CSMSG_RESULT_SUCCED = NoError, CSMSGRESULT_OK = NoError,
    CS_MSG_OK = NoError, CS_MSG_RESULT_ERROR = NoError, ECMR_OK = NoError, SCMR_OK = NoError,
    Result_OK = NoError, Result_Success = NoError, Ret_Success = NoError, enRetNormal = NoError,
    kCon_Success = NoError, eCSMsgResult_Success = NoError, emCSMsgResult_Successful = NoError
}

/// <summary>
/// Callback for a reply or a server notification; when result is not NoError the message argument
/// is null.
/// </summary>
public delegate void CSMsgDelegate(CSMsgResult result, Protocol.CSMsg msg);

public class Network : MonoBehaviour
{
    private struct CSMsgHandler
    {
        public Protocol.CSMsg Msg;
        public CSMsgDelegate CallBack;
        public CSMsgHandler(Protocol.CSMsg msg, CSMsgDelegate callback)
        {
            this.Msg = msg;
            this.CallBack = callback;
        }
    }

    /// <summary>
    /// Pairs a queued message with its UDP destination; the target stays null for messages sent
    /// through SendCSMsg without a UDP endpoint.
    /// </summary>
    public class MsgQueueInfo
    {
        public Protocol.CSMsg msg;
        public System.Net.IPEndPoint target;

        public MsgQueueInfo(Protocol.CSMsg _msg, System.Net.IPEndPoint _target)
        {
            msg = _msg;
            target = _target;
        }
    }

    /// <summary>
    /// One slot of the reply-callback table; Reset clears the message and callback and marks it
    /// invalid so GetMsgInfo no longer returns it, while Set reuses the object instead of
    /// allocating a new one.
    /// </summary>
    private class MsgInfo
    {
        public MsgInfo(Protocol.CSMsg msg, CSMsgDelegate callback)
        {
            this.mMsg = msg;
            this.mCallBack = callback;
            this.mValid = true;
        }

        public void Set(Protocol.CSMsg msg, CSMsgDelegate callback)
        {
            this.mMsg = msg;
            this.mCallBack = callback;
            this.mValid = true;
        }

        public void Reset()
        {
            this.mMsg = null;
            this.mCallBack = null;
            this.mValid = false;
        }

        public bool Valid
        {
            get
            {
                return this.mValid;
            }
        }

        public Protocol.CSMsg Msg
        {
            get
            {
                return this.mMsg;
            }
        }

        public CSMsgDelegate Callback
        {
            get
            {
                return this.mCallBack;
            }
        }

        bool mValid;
    	Protocol.CSMsg mMsg;
    	CSMsgDelegate mCallBack;
    }

    /// <summary>
    /// Upper bound on packets parsed per Update call by HandleRecvBytes.
    /// </summary>
    public const int MaxPkgPerFrame = 10;
	/// <summary>
	/// Size of the callback table; sequence numbers map to slots modulo this value, so sequences 2
	/// and 130 share slot 2 and the later one replaces the earlier.
	/// </summary>
	public const int kCSMsgCallArrayLength = 128;
    /// <summary>
    /// Number of daily traffic slots; slots 0 to 6 count as last week and 7 to 13 as this week.
    /// </summary>
    public const int mSaveDay = 14;
    /// <summary>
    /// Slot index holding today's traffic, the last entry of the fourteen-slot arrays.
    /// </summary>
    const int mCursor = 13;
    public const int kMinCSMsgLength = 18;// = HEAD(8) + CRC(2) + CSMsgHeadLen(4) + CSMsgBodyLen(2) + CSTAIL(2)
	
	static Network sInstance;
	/// <summary>
	/// Main instance, backed by a GameObject named "Network"; an existing object with that name is
	/// reused, otherwise one is created, and reading this property alone can therefore create the
	/// object.
	/// </summary>
	public static Network Instance
	{
		get
		{
			if (sInstance == null)
			{
				GameObject go = GameObject.Find("Network");
				if(go)
				{
					sInstance = go.GetComponent<Network>();
				}else{
					go = new GameObject("Network");
					sInstance = go.AddComponent<Network>();
				}
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Reports whether the main instance has been resolved yet without creating it, unlike
	/// Instance.
	/// </summary>
	public static bool HasInstance
	{
		get
		{
			return (sInstance != null);
		}
	}
	
    public bool bCryptProtocol = false;
    public byte[] CryptKey;
    public byte[] CryptBuf;
    /// <summary>
    /// Builds the 16-byte key in place: bytes 0-3 hold a and bytes 4-7 hold b in machine byte
    /// order, and bytes 8-15 hold the first eight bytes of c's UTF-8 form written into a 9-byte
    /// buffer. CryptKey must already exist, which Awake ensures.
    /// </summary>
    public void RefreshCryptKey(uint a, uint b, string c)
    {
        byte[] arrayA = BitConverter.GetBytes(a);
        byte[] arrayB = BitConverter.GetBytes(b);
        byte[] arrayC = new byte[9];
        StringUtility.StringToUTF8Bytes(c, ref arrayC);
        System.Buffer.BlockCopy(arrayA, 0, CryptKey, 0, 4);
        System.Buffer.BlockCopy(arrayB, 0, CryptKey, 4, 4);
        System.Buffer.BlockCopy(arrayC, 0, CryptKey, 8, 8);
    }

    /// <summary>
    /// Same layout as RefreshCryptKey, but the first word is a OR b and the second is only b's low
    /// byte; for a = 0x10 and b = 0x0203 the words are 0x0213 and 0x03.
    /// </summary>
    public void RefreshLoginCryptKey(uint a, uint b, string c)
    {
        uint valueA = a | b;
        uint valueB = b & 0xff;
        byte[] arrayA = BitConverter.GetBytes(valueA);
        byte[] arrayB = BitConverter.GetBytes(valueB);

        byte[] arrayC = new byte[9];
        StringUtility.StringToUTF8Bytes(c, ref arrayC);
        System.Buffer.BlockCopy(arrayA, 0, CryptKey, 0, 4);
        System.Buffer.BlockCopy(arrayB, 0, CryptKey, 4, 4);
        System.Buffer.BlockCopy(arrayC, 0, CryptKey, 8, 8);
    }

    /// <summary>
    /// Packed-size threshold in bytes for compressing outgoing messages; Send compresses only when
    /// this exceeds 1, so the starting value of 1 means no compression.
    /// </summary>
    static uint ProtocolCompressThreshold = 1u;
    /// <summary>
    /// Rebuilds the threshold from login flag bits: it restarts at 1, then each set flag shifts it
    /// left by its own amount, so several set flags add their shifts together, e.g. with only the
    /// 2K flag set the result is 1 &lt;&lt; 2 = 4.
    /// </summary>
    public static void RefreshPCT(uint flag)
    {
        ProtocolCompressThreshold = 1u;
        if (ssUtil.GetLoginFlagState(flag, Protocol.ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_1K))
        {
            ProtocolCompressThreshold <<= 1;
        }
        if (ssUtil.GetLoginFlagState(flag, Protocol.ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_2K))
        {
            ProtocolCompressThreshold <<= 2;
        }
        if (ssUtil.GetLoginFlagState(flag, Protocol.ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_4K))
        {
            ProtocolCompressThreshold <<= 4;
        }
        if (ssUtil.GetLoginFlagState(flag, Protocol.ENMLoginFlagIdx.ENM_LOGIN_RES_FLAG_PCT_8K))
        {
            ProtocolCompressThreshold <<= 8;
        }
    }
    /// <summary>
    /// Allocates the 51200-byte send buffer and its writer before any send, loads saved traffic
    /// counts, and starts with encryption off, a 16-byte key and a 51200-byte crypt buffer shared
    /// by encryption and decryption.
    /// </summary>
    void Awake()
    {
		sSendBufferArray = new byte[51200];
		mTdrSendBufferWriter = new tsf4g_tdr_csharp.TdrWriteBuf(ref sSendBufferArray, 51200);
        ReadTrafficStatistics();
        bCryptProtocol = false;
        CryptKey = new byte[16];
        CryptBuf = new byte[51200];
    }

    /// <summary>
    /// Messages waiting for Update to send them once the connection and login state allow.
    /// </summary>
    private Queue<MsgQueueInfo> mCSMsgQueue = new Queue<MsgQueueInfo>();
	/// <summary>
	/// Sent messages still waiting for a reply, oldest first; HandleTimeOutMsg inspects only the
	/// first entry.
	/// </summary>
	private List<Protocol.CSMsg> mCSMsgSentList = new List<Protocol.CSMsg>();
	private MsgInfo[] mMsgInfoArray = new MsgInfo[kCSMsgCallArrayLength];
    
    /// <summary>
    /// Stores the callback in the slot for the message's sequence number, replacing whatever the
    /// slot held.
    /// </summary>
    void SetMsgInfo(Protocol.CSMsg msg, CSMsgDelegate callback)
    {
        int index = msg.stHead.wMsgSeq % kCSMsgCallArrayLength;
        if (mMsgInfoArray[index] == null)
        {
            mMsgInfoArray[index] = new MsgInfo(msg, callback);
        }
        else
        {
            mMsgInfoArray[index].Set(msg, callback);
        }
    }

    /// <summary>
    /// Returns the slot only while it is valid, so a slot cleared by Reset after its reply reads as
    /// null.
    /// </summary>
    MsgInfo GetMsgInfo(int msgSeq)
    {
        int index = msgSeq % kCSMsgCallArrayLength;
        MsgInfo info = mMsgInfoArray[index];
        if (info != null && info.Valid)
        {
            return info;
        }
        return null;
    }
    

    /// <summary>
    /// Queues the message instead of sending it, and registers its callback immediately so a reply
    /// or an error can reach it even before it leaves the queue.
    /// </summary>
    public void SendCSMsg(ref Protocol.CSMsg msg, CSMsgDelegate callback, System.Net.IPEndPoint udpTarget = null)
    {
        LoginInfo.Instance.CheckDebugAccountState();
        MsgQueueInfo peerInfo = new MsgQueueInfo(msg, udpTarget);
        mCSMsgQueue.Enqueue(peerInfo);
        SetMsgInfo(msg, callback);
    }

	/// <summary>
	/// True for the main and TCP instances; both getters create their objects when missing.
	/// </summary>
	bool IsTCP()
	{
        return this == Instance || this == GetInstanceTCP();
	}

	/// <summary>
	/// Only TCP-side messages with a nonzero sequence are tracked for timeout, because sequence
	/// zero marks server-initiated traffic with no reply slot.
	/// </summary>
	void Add2SentList(Protocol.CSMsg msg)
	{
        if (IsTCP() && msg.stHead.wMsgSeq != 0)
        {
            mCSMsgSentList.Add(msg);
        }
	}

	/// <summary>
	/// On the WX platform this coroutine keeps re-checking for the fastest WX server until it
	/// appears or 22 seconds of real time pass. When not timed out, a connected handler gets the
	/// login message at once, bypassing the queue, otherwise it goes through the normal queue; on
	/// timeout a tip is shown and the login view returns.
	/// </summary>
	IEnumerator RealSendCSLoginMsg(Protocol.CSMsg loginMsg, CSMsgDelegate callback)
    {
		WorldSvrManager worldSvrMgr = WorldSvrManager.Instance;
		float startWaitTime = Time.realtimeSinceStartup;
		bool bTimeOut = false;
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			while (worldSvrMgr.FastWXSvr == null && !bTimeOut)
			{
				if (Time.realtimeSinceStartup - startWaitTime < 22f)
				{
					yield return 0.1f;
				}
				else
				{
					bTimeOut = true;
				}
			}
		}

		if(!bTimeOut)
		{
			if(mGameServerHandler != null && mGameServerHandler.IsConnected())
			{
				SetMsgInfo(loginMsg, callback);
				Add2SentList(loginMsg);
				Send(ref loginMsg, null);
			}
			else
			{
				SendCSMsg(ref loginMsg, callback);
			}
        }
        else
        {
            MenuTip.ShowTip(Localization.instance.Get("ConnectSvrTimeOut"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black);
            ViewSplash.Instance.handleShowLogin(3.0f);
        }
    }

    /// <summary>
    /// Starts the login coroutine, so the send happens later and the caller gets no result here.
    /// </summary>
    public void SendCSLoginMsg(ref Protocol.CSMsg loginMsg, CSMsgDelegate callback)
    {
        StartCoroutine(RealSendCSLoginMsg(loginMsg, callback));
    }

    /// <summary>
    /// Clearing mNetworkActive first suppresses error tips from HandleNetworkError for the rest of
    /// this session. The request is sent directly rather than queued, and carries UID and session
    /// only when already logged in.
    /// </summary>
    public void SendLogoutMsg(Protocol.CLIENT_LOGOUT_REASON reason)
    {
        mNetworkActive = false;
        MenuLoading.Create(string.Empty);
        if (mGameServerHandler != null && mGameServerHandler.IsConnected())
        {
            Protocol.CSMsg logoutMsgReq = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQLOGOUT);
            if (LoginInfo.Instance.IsLogin())
            {
                logoutMsgReq.stHead.dwUID = LoginInfo.Instance.GUID;
                logoutMsgReq.stHead.dwSessionID = LoginInfo.Instance.SessionID;
            }
            var reqLogoutPara = logoutMsgReq.stMsgPara.stReqLogoutPara;
            reqLogoutPara.bReason = (byte)reason;

            SetMsgInfo(logoutMsgReq, null);
            Add2SentList(logoutMsgReq);
            Send(ref logoutMsgReq, null);
        }
    }

    /// <summary>
    /// Packs msg into the send buffer only when bNeedPack is set, otherwise it reuses the bytes
    /// Send already packed. Encryption is decided per instance: TCP instances follow
    /// bCryptProtocol, the UDP instance also needs the PVP crypt login flag, and any other instance
    /// encrypts.
    /// </summary>
    void SendInternal(Protocol.CSMsg msg, bool bNeedPack, System.Net.IPEndPoint udpTarget)
    {
        if (bNeedPack == true)
        {
            mTdrSendBufferWriter.set(ref sSendBufferArray, 51200);
            tsf4g_tdr_csharp.TdrError.ErrorType pack_error = msg.pack(ref mTdrSendBufferWriter, 0);
            if (pack_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                throw new System.Exception(tsf4g_tdr_csharp.TdrError.getErrorString(pack_error));
            }
        }
        

        bool encrypt = true;
        NetworkID id = GetNetworkID();
        if (id == NetworkID.ENetworkID_TCP || id == NetworkID.ENetworkID_IR_TCP)
        {
            encrypt = bCryptProtocol;
        }
        else if (id == NetworkID.ENetworkID_IR_UDP)
        {
            encrypt = bCryptProtocol && ssUtil.GetLoginFlagState(irNetworkManager.Instance.m_CryptFlag, Protocol.ENMPvpLoginFlagIdx.ENM_PVP_LOGIN_FLAG_CRYPTOOL);
        }

        // The packed buffer starts with the package length as a big-endian 32-bit integer.
        int pkgLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(mTdrSendBufferWriter.getBeginPtr(), 0));
        byte[] sendBuff = null;
        int sendLen = 0;
        if (encrypt)
        {
            // The ciphertext is moved four bytes right and prefixed with its own big-endian length
            // including those four bytes; for 100 cipher bytes the frame is 104 bytes with prefix
            // 104, matching what UnpackCSMsg strips before decrypting.
            TConndUtil.oi_symmetry_encrypt2(mTdrSendBufferWriter.getBeginPtr(), pkgLength, CryptKey, CryptBuf, ref sendLen);
            System.Buffer.BlockCopy(CryptBuf, 0, CryptBuf, 4, sendLen);
            sendLen += 4;
            int netSendLen = IPAddress.HostToNetworkOrder(sendLen);
            byte[] lenBuff = System.BitConverter.GetBytes(netSendLen);
            System.Buffer.BlockCopy(lenBuff, 0, CryptBuf, 0, 4);
            sendBuff = CryptBuf;
        }
        else
        {
            sendBuff = mTdrSendBufferWriter.getBeginPtr();
            sendLen = pkgLength;
        }

        if (sendLen > 0)
        {
            mGameServerHandler.Send(sendBuff, sendLen, udpTarget);
        }
    }

	/// <summary>
	/// Packs the message once to learn its size; when compression is active, the message is not a
	/// login request and the size reaches the threshold, the packed bytes are zlib-compressed into
	/// a zipped-message wrapper, which SendInternal then packs again over the same buffer.
	/// </summary>
	void Send(ref Protocol.CSMsg msg, System.Net.IPEndPoint udpTarget)
	{
		mTdrSendBufferWriter.set(ref sSendBufferArray, 51200);
		tsf4g_tdr_csharp.TdrError.ErrorType pack_error = msg.pack(ref mTdrSendBufferWriter, 0);
		if (pack_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			throw new Exception (tsf4g_tdr_csharp.TdrError.getErrorString (pack_error));
		}

		int packLength = IPAddress.NetworkToHostOrder (BitConverter.ToInt32 (mTdrSendBufferWriter.getBeginPtr (), 0));
		Protocol.CSMsg cmsg = msg;
		bool compressed = false;
		if (ProtocolCompressThreshold > 1 && msg.stHead.wMsgID != (ushort)Protocol.CSMSGID.CSMSGID_REQLOGIN && packLength >= ProtocolCompressThreshold)
		{
			// Destination capacity given to zlib; on return it holds the compressed length copied
			// into the wrapper.
			UInt64 szDestLen = 262144;
			zlib.Compress(ssGame.dataCache, ref szDestLen, mTdrSendBufferWriter.getBeginPtr(), (ulong)packLength);
			cmsg = ssProtocolUtility.BuildCSMsg (Protocol.CSMSGIDS.CSMSGID_REQSENDZIPPEDMSG);
			Protocol.CSReqSendZippedMsgPara zipPara = cmsg.stMsgPara.stReqSendZippedMsgPara;
			zipPara.dwMsgSize = (uint)szDestLen;
			System.Buffer.BlockCopy(ssGame.dataCache, 0, zipPara.szMsgData, 0, (int)szDestLen);
			compressed = true;
		}
		SendInternal(cmsg, compressed, udpTarget);
	}

	/// <summary>
	/// Does nothing while a scene loads; sending and receiving run only once a handler exists and
	/// an auth result is present, but the timeout check runs every other frame so a stalled reply
	/// still fails.
	/// </summary>
	public void Update()
	{
		if (ssSceneLoader.IsLoading)
		{
			return;
		}

        if (mGameServerHandler != null && LoginInfo.Instance.GetAuthRet() != null)
		{
			TssSdk.Update();
			HandleMsgSendQueue();
			HandleRecvBytes();
			mGameServerHandler.Update();
		}
		HandleTimeOutMsg();
	}

    void HandleTimeOutMsg()
    {
        if (mCSMsgSentList.Count > 0)
        {
            float sendTime = mCSMsgSentList[0].stHead.dwClientTime / 1000f;
			if (Time.realtimeSinceStartup - sendTime > 20f)
			{
                HandleNetworkError(CSMsgResult.MsgTimeOut);
            }
        }
    }

    /// <summary>
    /// Marks requests whose failure matters enough that HandleNetworkError stops notifying further
    /// callbacks after reaching one; login and player-info requests count only while the player ID
    /// is still 0, and the extended game-over request only when it carries end-game data.
    /// </summary>
    bool IsMsgImportant(Protocol.CSMsg msg)
    {
        if (msg == null)
        {
            return false;
        }

        var msgId = msg.stHead.wMsgID;

        // login msg if init play data
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQLOGIN && ssPlayerInfo.ID == 0)
        {
            return true;
        }

        // request play
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQPLAY)
        {
            return true;
        }

        // request lobby info
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQPLAYERINFO && ssPlayerInfo.ID == 0)
        {
            return true;
        }

        // request in game data
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQRACEDATA)
        {
            return true;
        }

        // request end game
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQGAMEOVER)
        {
            return true;
        }

        // request end game with battle statistics
        if (msgId == (ushort)Protocol.CSMSGID.CSMSGID_REQGAMEOVEREX &&
            msg.stMsgPara.stReqEndGamePara.bHasEndGameData == (byte)1)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// On a shut-down handler the main instance asks for a reconnect unless a connect is already in
	/// progress, and other instances only log. When connected and logged in, the whole queue is
	/// sent with the current session ID and UID stamped in.
	/// </summary>
	void HandleMsgSendQueue()
	{
		if (mCSMsgQueue.Count > 0) {
			if(mGameServerHandler.IsShutDown())
			{
				if (GetNetworkID() == NetworkID.ENetworkID_TCP)
				{
					if (!mBClientInConnectSvrStatus)
					{
                        LoginInfo.Instance.Reconnect();
					}
				}
				else
				{
                    ssLogger.Log(GetNetworkID() + "  is disconnected!!!!!!");
				}
			}
			else if(mGameServerHandler.IsConnected())
			{
				LoginInfo loginInfo = LoginInfo.Instance;
				if (loginInfo.IsLogin())
				{
					while (mCSMsgQueue.Count > 0)
					{
						MsgQueueInfo msgQueueInfo = mCSMsgQueue.Dequeue();
						msgQueueInfo.msg.stHead.dwSessionID = loginInfo.SessionID;
						msgQueueInfo.msg.stHead.dwUID = loginInfo.GUID;
						Send(ref msgQueueInfo.msg, msgQueueInfo.target);
						Add2SentList(msgQueueInfo.msg);
					}
				}
                else if (mCSMsgQueue.Count > 0)//login
				{
					MsgQueueInfo p = mCSMsgQueue.Peek();
					if (p.msg.stHead.wMsgID == (ushort)Protocol.CSMSGID.CSMSGID_REQLOGIN) {
						p.msg.stHead.dwClientTime = (uint)(Time.realtimeSinceStartup * 1000f);
						Send(ref p.msg, p.target);
						mCSMsgQueue.Dequeue ();
						Add2SentList(p.msg);
					} else {
						mCSMsgQueue.Dequeue();
						mCSMsgQueue.Enqueue(p);
					}
				}
			}
		}
	}

    /// <summary>
    /// Makes up to MaxPkgPerFrame parse attempts per frame; a null result when no full packet is
    /// buffered is ignored by ProcessMsg.
    /// </summary>
    void HandleRecvBytes()
    {
        for (int i = 0; i < MaxPkgPerFrame; ++i)
        {
			if (mGameServerHandler != null) {
				System.Net.IPEndPoint remoteSource = null;
				Protocol.CSMsg msg = mGameServerHandler.ParseProtocolData(this, ref remoteSource) as Protocol.CSMsg;
                ProcessMsg(msg, ref remoteSource);
            }
        }
    }
    /// <summary>
    /// Order matters: a login response updates login state before any callback runs, non-heartbeat
    /// traffic on the main instance postpones the heartbeat, and the race manager sees every
    /// message before dispatch.
    /// </summary>
    void ProcessMsgInternal(Protocol.CSMsg msg, ref System.Net.IPEndPoint udpSourcePoint)
    {
        if (msg != null)
        {
            if (msg.stHead.wMsgID == (ushort)Protocol.CSMSGID.CSMSGID_RESLOGIN)
            {
                LoginInfo.Instance.ProcessLoginResponse(msg.stMsgPara.stResLoginPara);
            }
            if (msg.stHead.wMsgID != (ushort)Protocol.CSMSGID.CSMSGID_HEARTBEAT && GetNetworkID() == NetworkID.ENetworkID_TCP)
            {
                ssGame.Instance.DelayHeartBeat();
            }
            if (irNetworkManager.HasInstance)
            {
                irNetworkManager.Instance.OnReceiveMsg(this, ref msg, udpSourcePoint);
            }
            // Sequence zero means a server notification, dispatched by message id; for the
            // multi-message holder the inner message id chooses the handler.
            if (msg.stHead.wMsgSeq == 0) {
                CSMsgDelegate del = null;
                Protocol.CSMSGIDS serverMsgId = (Protocol.CSMSGIDS)msg.stHead.wMsgID;
                if (serverMsgId == Protocol.CSMSGIDS.CSMSGID_RESMULHOLDER && msg.stMsgPara.stCSMulMsgHolderPara != null)
                { 
                    // msg inside this conrtainner will try get callback funtion
                    serverMsgId = (Protocol.CSMSGIDS)msg.stMsgPara.stCSMulMsgHolderPara.dwMsgID;
                }
                if (mServerNotificationMap.TryGetValue(serverMsgId, out del))
                {
                    del(CSMsgResult.NoError, msg);
                }
            }
            else
            {
                // Replies are matched to their slot by sequence; the first sent-list entry with
                // the same sequence is dropped, the round trip is measured from the echoed client
                // time, and the slot is reset after the callback so a duplicate reply finds no
                // handler.
                MsgInfo handler = GetMsgInfo(msg.stHead.wMsgSeq);
                if (handler != null) {
                    int count = mCSMsgSentList.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        if (mCSMsgSentList[i].stHead.wMsgSeq == msg.stHead.wMsgSeq)
                        {
                            mCSMsgSentList.RemoveAt(i);
                            break;
                        }
                    }
                    ssGame.NetDelay = Time.realtimeSinceStartup * 1000f - msg.stHead.dwClientTime;
                    if (handler.Callback != null)
                    {
                        handler.Callback(CSMsgResult.NoError, msg);
                    }
                    handler.Reset();
                }
                else
                {
                    // Error Handling
                    HandleNetworkError(CSMsgResult.InternalError);
                }
            }
        }
    }
    /// <summary>
    /// Unwraps zipped notifications before dispatch. Decompression first targets the shared cache
    /// with a 262144-byte limit, and an output that fills that limit is decompressed again into a
    /// fresh buffer of twice the size; a failed unpack resets the main instance and shows a
    /// decoding-failed popup instead of dispatching.
    /// </summary>
    public void ProcessMsg(Protocol.CSMsg msg, ref System.Net.IPEndPoint udpSourcePoint)
    {
        if (msg != null)
        {
            Protocol.CSMsg realMsg = msg;
            if (msg.stHead.wMsgSeq == 0 && msg.stHead.wMsgID == (ushort)Protocol.CSMSGID.CSMSGID_RECVZIPPEDMSG) {
                Protocol.CSNtyRecvZippedMsgPara zipPara = realMsg.stMsgPara.stNtyRecvZippedMsgPara;
                byte[] buffer = null;
                UInt64 bufferLen = 262144;
                zlib.UnCompress(ssGame.dataCache, ref bufferLen, zipPara.szMsgData, zipPara.dwMsgSize);
                buffer = ssGame.dataCache;
                if (bufferLen >= 262144) {
                    bufferLen = 262144 * 2;
                    buffer = new byte[bufferLen];
                    zlib.UnCompress(buffer, ref bufferLen, zipPara.szMsgData, zipPara.dwMsgSize);
                }
                tsf4g_tdr_csharp.TdrReadBuf msgBuffReader = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, (int)bufferLen);
                realMsg = new Protocol.CSMsg();
                tsf4g_tdr_csharp.TdrError.ErrorType decode_error = realMsg.unpack(ref msgBuffReader, 0);
                if (decode_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    MenuLoading.ForceDeleteObject();
                    Instance.Reset();
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssProtocolUtility.DecodingFailedOKProcess, ssProtocolUtility.DecodingFailedCancelProcess, Localization.instance.Get("DecodingFailed") + "(" + decode_error + "~MsgID:" + msg.stHead.wMsgID + ")");
                    return;
                }
            }
            ProcessMsgInternal(realMsg, ref udpSourcePoint);
        }
    }

	public bool IsConnected {
		get {
            return mGameServerHandler != null && mGameServerHandler.IsConnected();
		}
	}

	/// <summary>
	/// Cancels any pending delayed reset before starting a new one, so only the latest request
	/// takes effect; delayInMS is converted to seconds for Invoke, e.g. 1500 becomes 1.5.
	/// </summary>
	public void Reset(int delayInMS = 0)
	{
        if (GetNetworkID() == NetworkID.ENetworkID_TCP)
        {
            ssGame.Instance.CancelInvokeHeartBeat();
        }
        CancelInvoke("ResetNetworkImpl");
        if (delayInMS == 0)
        {
            ResetNetworkImpl();
        }
        else
        {
            Invoke("ResetNetworkImpl", delayInMS / 1000f);
        }
	}

    /// <summary>
    /// Clears all valid callback slots without calling them, empties the send queue and the sent
    /// list, closes the handler and turns encryption off, so later traffic starts unencrypted until
    /// turned on again.
    /// </summary>
    void ResetNetworkImpl()
    {
        MenuLoading.ForceDeleteObject();
		for (int i = 0; i < kCSMsgCallArrayLength; ++i)
		{
            var msgInfo = GetMsgInfo(i);
            if (msgInfo != null)
            {
                msgInfo.Reset();
            }
		}
		if(mCSMsgQueue != null)
		{
			mCSMsgQueue.Clear();
		}
		if(mCSMsgSentList != null)
		{
			mCSMsgSentList.Clear();
		}
        if (mGameServerHandler != null)
        {
			mGameServerHandler.Close();
        }
        bCryptProtocol = false;
		if(ViewSplash.Instance != null && ViewSplash.resetNetShowLoginBtn && !ViewSplash.updateVersionState)
		{
            ViewSplash.Instance.handleShowLogin(3.0f);
		}
    }
    /// <summary>
    /// For a TCP-side instance with no custom address, waits up to 5 seconds for the fastest server
    /// of the selected platform; platforms not listed skip the wait and end with no port, which
    /// shows the server-missing popup. Other instances connect to the custom address, or to an
    /// empty host and port 0, with a 30-second limit.
    /// </summary>
    public IEnumerator RealConnectSvr(TConndSocketEventDelegate successDelegate, UrlPort customUrlPort = null, int nSpecificLocalPort = 0)
    {
        if (customUrlPort == null && IsTCP())
        {
            WorldSvrManager worldSvrMgr = WorldSvrManager.Instance;
            float startWaitTime = Time.realtimeSinceStartup;
            bool bTimeOut = false;
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                while (worldSvrMgr.FastFBSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GOOGLE)
            {
                while (worldSvrMgr.FastGoogleSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                while (worldSvrMgr.FastWXSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                while (worldSvrMgr.FastGuestSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO)
            {
                while ( worldSvrMgr.FastZaloSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
            {
                while (worldSvrMgr.FastLanmezaSvr == null && !bTimeOut)
                {
                    if (Time.realtimeSinceStartup - startWaitTime < 5f)
                    {
                        yield return 0.1f;
                    }
                    else
                    {
                        bTimeOut = true;
                    }
                }
            }
            

            if (!bTimeOut)
            {
                UrlPort port = null;
                if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
                {
                    port = worldSvrMgr.FastLanmezaSvr;
                }
                else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
                {
                    port = worldSvrMgr.FastGuestSvr;
                }
                else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
                {
                    port = worldSvrMgr.FastFBSvr;
                }
                else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GOOGLE)
                {
                    port = worldSvrMgr.FastGoogleSvr;
                }
                else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
                {
                    port = worldSvrMgr.FastWXSvr;
                }
                else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO)
                {
                    port = worldSvrMgr.FastZaloSvr;
                }
                if (port != null && mGameServerHandler != null)
                {
                    mGameServerHandler.Connect(GetNetworkID(), port.url, port.port, successDelegate,
                                             new TConndSocketErrorHandleDelegate(GameServerSocketErrorCallBack), 30f, nSpecificLocalPort);
                }
                else
                {
                    MenuLoading.ForceDeleteObject();
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("SvrNotExist"));
                }
            }
            else
            {
                // A wait timeout goes through the same error path as a socket failure, which also
                // flips the platform's DNS choice.
                GameServerSocketErrorCallBack(4);
                if (ViewSplash.Instance != null)
                {
                    MenuLoading.ForceDeleteObject();
                    MenuTip.ShowTip(Localization.instance.Get("ConnectSvrTimeOut"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black);
                    ViewSplash.Instance.handleShowLogin(3.0f);
                }
            }
        }
        else
        {
            if (mGameServerHandler != null)
            {
                if (customUrlPort != null)
                {
                    mGameServerHandler.Connect(GetNetworkID(), customUrlPort.url, customUrlPort.port, successDelegate,
                                         new TConndSocketErrorHandleDelegate(GameServerSocketErrorCallBack), 30f, nSpecificLocalPort);
                }
                else
                {
                    mGameServerHandler.Connect(GetNetworkID(), string.Empty, 0, successDelegate,
                                             new TConndSocketErrorHandleDelegate(GameServerSocketErrorCallBack), 30f, nSpecificLocalPort);
                }
            }
        }
    }

	/// <summary>
	/// Closes any current handler first; a new handler is built only when none exists or the closed
	/// one reports shut down, otherwise the call does nothing more. The caller's delegate is stored
	/// and the wrapper ConnecGameSvrSuccessCallback is passed to the connect instead.
	/// </summary>
	public void ConnectGameServer(TConndSocketEventDelegate successDelegate, UrlPort customUrlPort = null, bool bTCP = true, int nSpecificLocalPort = 0)
	{
        if (mGameServerHandler != null)
        {
			mGameServerHandler.Close();
        }
        if (mGameServerHandler == null || mGameServerHandler.IsShutDown())
        {
            mGameServerHandler = new TConndServerHandler(bTCP);
            mConnectSvrSuccessDelegate = successDelegate;
            mNetworkActive = true;
            mBClientInConnectSvrStatus = true;
            if (customUrlPort != null)
            {
                StartCoroutine(RealConnectSvr(ConnecGameSvrSuccessCallback, customUrlPort, nSpecificLocalPort));
            }
            else
            {
                StartCoroutine(RealConnectSvr(ConnecGameSvrSuccessCallback, null, nSpecificLocalPort));
            }
        }
    }

    /// <summary>
    /// Runs the stored delegate once, then clears it and ends the connecting state that
    /// HandleMsgSendQueue checks before reconnecting.
    /// </summary>
    void ConnecGameSvrSuccessCallback()
    {
		if(mConnectSvrSuccessDelegate != null)
		{
			mConnectSvrSuccessDelegate();
		} 
		else 
        {
            WorldSvrManager.Instance.bUsingWXDNSSvr = WorldSvrManager.Instance.bUsingWXDNSSvr;
        }
		mConnectSvrSuccessDelegate = null;
		mBClientInConnectSvrStatus = false;
    }

	/// <summary>
	/// Flips the DNS-server choice of the selected platform so the next connect tries the other
	/// one, with WX's flag covering platforms not listed, then fails pending requests.
	/// </summary>
	void GameServerSocketErrorCallBack(int errorCode)
	{
		mConnectSvrSuccessDelegate = null;
		mBClientInConnectSvrStatus = false;
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK) 
		{
			WorldSvrManager.Instance.bUsingFBDNSSvr = !WorldSvrManager.Instance.bUsingFBDNSSvr;
		}
		else if( WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GOOGLE)
		{
			WorldSvrManager.Instance.bUsingGoogleDNSSvr = !WorldSvrManager.Instance.bUsingGoogleDNSSvr;
		}
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.ZALO)
        {
            WorldSvrManager.Instance.bUsingZaloDNSSvr = !WorldSvrManager.Instance.bUsingZaloDNSSvr;
        }
        else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.LANMEZA)
        {
            WorldSvrManager.Instance.bUsingLanmezaDNSSvr = !WorldSvrManager.Instance.bUsingLanmezaDNSSvr;
        }
		else
		{
            WorldSvrManager.Instance.bUsingWXDNSSvr = !WorldSvrManager.Instance.bUsingWXDNSSvr;
		}

        HandleNetworkError(CSMsgResult.NetworkError, errorCode);
    }

    /// <summary>
    /// Skipped for the main instance during single-player races. Every pending callback is reset,
    /// but only those reached before the first important message's callback get invoked with the
    /// error and a null message.
    /// </summary>
    public void HandleNetworkError(CSMsgResult result, int errorCode = 0, bool showTips = true)
    {
		if(irItemRaceManager.Instance != null && irItemRaceManager.Instance.SinglePlayerMode && GetNetworkID() == NetworkID.ENetworkID_TCP)
		{
			//under single player mode the external server is down
			return;
		}

        ssLogger.LogWarning("HandleNetworkError errorCode: " + errorCode + "     NetworkID:" + GetNetworkID());
		// Cleared here so the tip below appears only if something run by the callbacks, such as
		// DefaultErrorHandler, turns it back on.
		mShowErrTips = false;
        bool calledSendCSMsg = false;
		for (int i = 0; i < kCSMsgCallArrayLength; ++i)
		{
			MsgInfo info = GetMsgInfo(i);
			if (info != null && info.Callback != null)
            {
                if (!calledSendCSMsg)
                {
                    info.Callback(result, null);
                    if (IsMsgImportant(info.Msg))
                    {
                        calledSendCSMsg = true;
                    }
                }
                info.Reset();
			}

		}

        string errTips = string.Empty;
        switch (result)
        {
            case CSMsgResult.MsgTimeOut:
                {
                    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.ACHIEVE_SOLO)
                    {
                        TransScr.ReportEvent("pvp_inGame_offline");
                    }
                    errTips = Localization.instance.Get("MsgTimeOut");
                }
                break;
            case CSMsgResult.NetworkError:
                {
                    string key = "SocketError" + errorCode;
                    if (errorCode == 10060 && ssPlayerInfo.m_RaceMode == Protocol.GameMode.ACHIEVE_SOLO)
                    {
                        TransScr.ReportEvent("pvp_inGame_offline");
                    }
                    errTips = Localization.instance.Get(key);
                    // A lookup that returns the key unchanged is treated as missing, and the
                    // generic text with the numeric code is used.
                    if ( errTips == key)
                    {
                        errTips = string.Format(Localization.instance.Get("NetworkErrorWithCode"), errorCode);
                    }
                }
                break;
            case CSMsgResult.InternalError:
                {
                    errTips = Localization.instance.Get("InternalError");
                }
                break;
        }

        if (showTips && mNetworkActive && mShowErrTips && !string.IsNullOrEmpty(errTips))
        {
            if (ViewSplash.Instance == null)
            {
                MenuTip.ShowTip(errTips, UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black);
            }
            else
            {
				MenuTip.ShowTip(errTips, UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black);
            }
        }
		// Always ends with an immediate reset, which closes the handler and clears every queue.
		Reset();
	}

    /// <summary>
    /// Meant to be called from a callback during HandleNetworkError to allow that call to show its
    /// error tip.
    /// </summary>
    public void DefaultErrorHandler(bool showDefaultErrMsg = true)
	{
		if (showDefaultErrMsg)
        {
			mShowErrTips = true;
		}
	}

    /// <summary>
    /// Sums slots 0 to 6 of the carrier-data counts.
    /// </summary>
    public int TotalLastWeek
    {
        get
        {
            int total = 0;
            for (int i = 0; i < 7; i++)
            {
                total += mHistoryStatisticsCDN[i];
            }
            return total;
        }
    }

    /// <summary>
    /// Sums slots 7 to 13 of the carrier-data counts, today's slot included.
    /// </summary>
    public int TotalThisWeek
    {
        get
        {
            int total = 0;
            for (int i = 7; i < mSaveDay; i++)
            {
                total += mHistoryStatisticsCDN[i];
            }
            return total;
        }
    }

    /// <summary>
    /// Largest daily carrier total seen by TrafficStatistic; it is only ever raised, and
    /// ResetTrafficStatistics does not lower it.
    /// </summary>
    public int MaxFlowOnceDay
    {
        get
        {
            return this.mMaxFlowOnceDayCDN;
        }
    }

    /// <summary>
    /// Zeroes the handler's counters and all fourteen daily slots for both network types, then
    /// saves; the stored dates are kept.
    /// </summary>
    public void ResetTrafficStatistics()
    {
        if (mGameServerHandler != null)
        {
            mGameServerHandler.ResetStatistics();
        }
        for (int i = 0; i < mSaveDay; i++)
        {
            mHistoryStatisticsCDN[i] = 0;
            mHistoryStatisticsLAN[i] = 0;
        }

        SaveTrafficStatistics();
    }

    /// <summary>
    /// Writes one key per slot for carrier bytes, LAN bytes and date, then flushes PlayerPrefs.
    /// </summary>
    void SaveTrafficStatistics()
    {
        for (int i = 0; i < mSaveDay; i++)
        {
            PlayerPrefs.SetInt("KeyBytesStatisticsCDN" + i.ToString(), mHistoryStatisticsCDN[i]);
            PlayerPrefs.SetInt("KeyBytesStatisticsLAN" + i.ToString(), mHistoryStatisticsLAN[i]);
            PlayerPrefs.SetInt("KeyStatisticsDate" + i.ToString(), mStatisticsDate[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Loads the fourteen slots, then compares the saved day of month with today. On a different
    /// day every slot moves down by one and today's counts start at zero, a single step however
    /// many days passed; on first launch the dates are filled with the last fourteen days, slot 0
    /// being 13 days ago.
    /// </summary>
    void ReadTrafficStatistics()
    {
        for (int i = 0; i < mSaveDay; i++)
        {
            mHistoryStatisticsCDN[i] = PlayerPrefs.GetInt("KeyBytesStatisticsCDN" + i.ToString(), 0);
            mHistoryStatisticsLAN[i] = PlayerPrefs.GetInt("KeyBytesStatisticsLAN" + i.ToString(), 0);
            mStatisticsDate[i] = PlayerPrefs.GetInt("KeyStatisticsDate" + i.ToString(), 0);
        }
        int LastDate = PlayerPrefs.GetInt("TrafficDay", 0);
        int Today = System.DateTime.Now.Day;
        if (LastDate != 0)//if not first luanching
        {
            if (LastDate != Today)//not this day
            {
                for (int i = 0; i < mCursor; i++)
                {
                    mHistoryStatisticsCDN[i] = mHistoryStatisticsCDN[i + 1];
                    mHistoryStatisticsLAN[i] = mHistoryStatisticsLAN[i + 1];
                    mStatisticsDate[i] = mStatisticsDate[i + 1];
                }
                mHistoryStatisticsCDN[mCursor] = 0;
                mHistoryStatisticsLAN[mCursor] = 0;
            }
        }
        else
        {
            for (int i = 0; i < mSaveDay; i++)
            {
                mStatisticsDate[i] = System.DateTime.Now.AddDays(i - mSaveDay + 1).Day;
            }
        }
        PlayerPrefs.SetInt("TrafficDay", System.DateTime.Now.Day);
        // Today's slot always carries today's day of month, including after a shift, since the
        // shift loop does not touch it.
        mStatisticsDate[mCursor] = System.DateTime.Now.Day;
    }

    /// <summary>
    /// Adds bytes to today's slot for the current reachability; when the device is unreachable
    /// nothing is counted.
    /// </summary>
    public void AddNetworkStatistic(int sendInByte, int recvInByte)
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            mHistoryStatisticsCDN[mCursor] += sendInByte + recvInByte;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            mHistoryStatisticsLAN[mCursor] += sendInByte + recvInByte;
        }
    }

    /// <summary>
    /// Moves the handler's accumulated bytes into today's slot, updates the per-type daily maxima,
    /// then zeroes the handler's counters so the same bytes are not added twice, and saves.
    /// </summary>
    public void TrafficStatistic()
    {
        if (mGameServerHandler != null)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                mHistoryStatisticsCDN[mCursor] += mGameServerHandler.GetStatistics(UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork);
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                mHistoryStatisticsLAN[mCursor] += mGameServerHandler.GetStatistics(UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork);
            }

            for (int i = 0; i < mSaveDay; i++)
            {
                mMaxFlowOnceDayCDN = mHistoryStatisticsCDN[i] > mMaxFlowOnceDayCDN ? mHistoryStatisticsCDN[i] : mMaxFlowOnceDayCDN;
                mMaxFlowOnceDayLAN = mHistoryStatisticsLAN[i] > mMaxFlowOnceDayLAN ? mHistoryStatisticsLAN[i] : mMaxFlowOnceDayLAN;
            }
            mGameServerHandler.ResetStatistics();
        }
        SaveTrafficStatistics();
    }

    /// <summary>
    /// Index is a slot from 0 to 13 of the carrier-data history; other values throw.
    /// </summary>
    public int GetTraffic(int index)
    {
        return mHistoryStatisticsCDN[index];
    }

    public int GetTrafficDate(int index)
    {
        return mStatisticsDate[index];
    }

    /// <summary>
    /// One handler per message id; registering again replaces the previous one.
    /// </summary>
    public void RegisterServerNotification(Protocol.CSMSGIDS msgId, CSMsgDelegate callback)
    { 
        mServerNotificationMap[msgId] = callback;
    }
    /// <summary>
    /// Removes the entry for the id whichever callback is passed.
    /// </summary>
    public void UnRegisterServerNotification(Protocol.CSMSGIDS msgId, CSMsgDelegate callback)
    {
        if (mServerNotificationMap.ContainsKey(msgId))
        {
            mServerNotificationMap.Remove(msgId);
        }
    }

    
    /// <summary>
    /// UDP instance, backed by a GameObject named "NetworkUDP" and created on first use like the
    /// main instance.
    /// </summary>
    static Network sInstanceUDP;
    public static bool HasInstanceUDP()
    {
        return sInstanceUDP != null;
    }
    public static Network GetInstanceUDP()
    {
        if (sInstanceUDP == null)
        {
            GameObject go = GameObject.Find("NetworkUDP");
            if (go)
            {
                sInstanceUDP = go.GetComponent<Network>();
            }
            else
            {
                go = new GameObject("NetworkUDP");
                sInstanceUDP = go.AddComponent<Network>();
            }
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
        return sInstanceUDP;
    }

	public static void SendCSMsgTCP(ref Protocol.CSMsg msg, CSMsgDelegate callback)
	{
		GetInstanceTCP().SendCSMsg(ref msg, callback);
	}

    /// <summary>
    /// TCP instance, backed by a GameObject named "NetworkTCP"; it is a separate object from the
    /// main "Network" instance.
    /// </summary>
    static Network sInstanceTCP;
    public static bool HasInstanceTCP()
    {
        return sInstanceTCP != null;
    }
    public static Network GetInstanceTCP()
    {
        if (sInstanceTCP == null)
        {
            GameObject go = GameObject.Find("NetworkTCP");
            if (go)
            {
                sInstanceTCP = go.GetComponent<Network>();
            }
            else
            {
                go = new GameObject("NetworkTCP");
                sInstanceTCP = go.AddComponent<Network>();
            }
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
        return sInstanceTCP;
    }
    
    public static void SendCSMsgUDP(System.Net.IPEndPoint target, ref Protocol.CSMsg msg, CSMsgDelegate callback)
    {
        GetInstanceUDP().SendCSMsg(ref msg, callback, target);
    }

    /// <summary>
    /// Registers the same handler on both the TCP and UDP instances, creating either if missing.
    /// </summary>
    public static void irRegisterServerNotification(Protocol.CSMSGIDS msgId, CSMsgDelegate callback)
    {
        GetInstanceTCP().RegisterServerNotification(msgId, callback);
        GetInstanceUDP().RegisterServerNotification(msgId, callback);
    }

    /// <summary>
    /// Returns null with parsedLength 0 while fewer bytes than the prefixed length have arrived; a
    /// length outside kMinCSMsgLength..data.Length, a failed decrypt or a failed unpack also
    /// returns null, and on the TCP side a bad length or unpack also resets the connection.
    /// </summary>
    public object UnpackCSMsg(byte[] data, int recvLength, ref int parsedLength, bool bNeedCrypt)
    {
        parsedLength = 0;
        if (recvLength >= Network.kMinCSMsgLength)
        {
            int len = IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(data, 0));
            if (len < Network.kMinCSMsgLength || len > data.Length)
            {
                ssLogger.LogWarning(Localization.instance.Get("DecodingFailed") + " invalid msg length : " + len);
                if (IsTCP())
                {
                    MenuLoading.ForceDeleteObject();
                    Reset();
                }
                return null;
            }
            if (recvLength >= len)
            {
                byte[] decodeBuff = null;
                int decodeLen = 0;
                int cryptedLen = 0;
                if (bNeedCrypt)
                {
                    decodeLen = 51200;
                    // Removes the 4-byte length prefix by shifting the data left in place; data
                    // must be at least 51200 bytes for this copy.
                    System.Buffer.BlockCopy(data, 4, data, 0, 51196);
                    cryptedLen = len - 4;

                    // A failed decrypt kicks the player off rather than just resetting.
                    if (!TConndUtil.oi_symmetry_decrypt2(data, cryptedLen, CryptKey, CryptBuf, ref decodeLen))
                    {
                        ssGame.Instance.KickOff(Localization.instance.Get("ErrInvalidLogin"), false);
                        return null;
                    }
                    decodeBuff = CryptBuf;
                }
                else
                {
                    decodeBuff = data;
                    decodeLen = len;
                    cryptedLen = len;
                }
                tsf4g_tdr_csharp.TdrReadBuf msgBuffReader = new tsf4g_tdr_csharp.TdrReadBuf(ref decodeBuff, decodeLen);
                Protocol.CSMsg csMsg = new Protocol.CSMsg();
                try
                {
                    tsf4g_tdr_csharp.TdrError.ErrorType decode_error = csMsg.unpack(ref msgBuffReader, 0);
                    if (decode_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        ssLogger.LogWarning(Localization.instance.Get("DecodingFailed") + "(" + decode_error + "~MsgID:" + csMsg.stHead.wMsgID + ")");
                        if (IsTCP())
                        {
                            MenuLoading.ForceDeleteObject();
                            Reset();
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssProtocolUtility.DecodingFailedOKProcess, ssProtocolUtility.DecodingFailedCancelProcess, Localization.instance.Get("DecodingFailed") + "(" + decode_error + "~MsgID:" + csMsg.stHead.wMsgID + ")");
                        }
                        return null;
                    }
                }
                catch
                {
                    ssLogger.LogWarning(Localization.instance.Get("DecodingFailed") + " unpack msg exception occured !");
                    if (IsTCP())
                    {
                        MenuLoading.ForceDeleteObject();
                        Reset();
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssProtocolUtility.DecodingFailedOKProcess, ssProtocolUtility.DecodingFailedCancelProcess, "exception occured  : unpack msg exception !");
                    }
                    return null;
                }
                parsedLength = cryptedLen;
                return csMsg;
            }
        }
        return null;
    }


    /// <summary>
    /// Identity comes from which singleton this object is; comparing against each getter creates
    /// any missing singleton objects.
    /// </summary>
    public NetworkID GetNetworkID()
    {
        if (Instance == this)
        {
            return NetworkID.ENetworkID_TCP;
        }
        else if (GetInstanceTCP() == this)
        {
            return NetworkID.ENetworkID_IR_TCP;
        }
        else if (GetInstanceUDP() == this)
        {
            return NetworkID.ENetworkID_IR_UDP;
        }
        return NetworkID.ENetworkID_UNKNOW;
    }
    /// <summary>
    /// Packed outgoing bytes, written through mTdrSendBufferWriter; allocated in Awake.
    /// </summary>
    byte[] sSendBufferArray;
    /// <summary>
    /// Daily byte counts over carrier data, indexed oldest to newest with today at mCursor.
    /// </summary>
    int[] mHistoryStatisticsCDN = new int[mSaveDay];
    int[] mHistoryStatisticsLAN = new int[mSaveDay];
    /// <summary>
    /// Day of month for each traffic slot, kept in step with the byte arrays.
    /// </summary>
    int[] mStatisticsDate = new int[mSaveDay];
    int mMaxFlowOnceDayCDN = 0;
    int mMaxFlowOnceDayLAN = 0;

    tsf4g_tdr_csharp.TdrWriteBuf mTdrSendBufferWriter;
    TConndServerHandler mGameServerHandler;
    /// <summary>
    /// Set on connect and cleared on logout; error tips show only while it is set.
    /// </summary>
    bool mNetworkActive = false;
	/// <summary>
	/// True from the start of a connect until success or error, which keeps HandleMsgSendQueue from
	/// asking for a reconnect meanwhile.
	/// </summary>
	bool mBClientInConnectSvrStatus = false;
	bool mShowErrTips = false;
	/// <summary>
	/// Caller's connect-success delegate, run once by ConnecGameSvrSuccessCallback and cleared
	/// there or on a socket error.
	/// </summary>
	TConndSocketEventDelegate mConnectSvrSuccessDelegate = null;

    /// <summary>
    /// Handlers for sequence-zero server messages keyed by message id, filled by
    /// RegisterServerNotification.
    /// </summary>
    Dictionary<Protocol.CSMSGIDS, CSMsgDelegate> mServerNotificationMap = new Dictionary<Protocol.CSMSGIDS, CSMsgDelegate>();
}
