using Protocol;
using Tencent.iMSDK;

/// <summary>
/// The account's sign-in state: the SDK auth result, the game server session it led to and the
/// login request that turns one into the other.
/// </summary>
public class LoginInfo
{
    static LoginInfo sInstance;

    public static LoginInfo Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new LoginInfo();
            }
            return sInstance;
        }
    }

    WGPlatform.AuthRet mAuthRet;
    bool mIsLogin;
    uint mGUID;
    uint mSessionID;
    string mSessionOpenID;
    bool mReconnecting;
    bool mRefreshingToken;
    CSMsgDelegate mLoginCallback;

    public ssPlayerProfile.Version m_LatestVer;

    public uint GUID
    {
        get { return mGUID; }
    }

    public uint SessionID
    {
        get { return mSessionID; }
    }

    public WGPlatform.AuthRet GetAuthRet()
    {
        return mAuthRet;
    }

    public void SetAuthResult(WGPlatform.AuthRet ret)
    {
        mAuthRet = ret;
    }

    public bool IsLogin()
    {
        return mIsLogin;
    }

    /// <summary>
    /// Connects to the game server if needed and sends the login request; callback gets the reply.
    /// </summary>
    public void RequestLogin(CSMsgDelegate callback)
    {
        mLoginCallback = callback;
        mIsLogin = false;
        if (Network.Instance.IsConnected)
        {
            SendLoginMsg();
        }
        else
        {
            Network.Instance.ConnectGameServer(SendLoginMsg);
        }
    }

    void SendLoginMsg()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg((CSMSGIDS)CSMSGID.CSMSGID_REQLOGIN);
        CSReqLoginPara para = msg.stMsgPara.stReqLoginPara;
        para.bPlatformID = (byte)WGPlatform.LastSelectedPlat;
        para.stPlayerID.dwUID = ssPlayerInfo.ID;
        para.stPlayerID.bType = (byte)WGPlatform.LastSelectedPlat;
        if (mAuthRet != null)
        {
            StringUtility.StringToUTF8Bytes(mAuthRet.open_id, ref para.stPlayerID.szOpenID);
            StringUtility.StringToUTF8Bytes(mAuthRet.GetInnerToken(), ref para.szToken);
        }
        Network.Instance.SendCSLoginMsg(ref msg, OnLoginMsgResponse);
    }

    void OnLoginMsgResponse(CSMsgResult result, CSMsg msg)
    {
        bool wasReconnect = mReconnecting;
        mReconnecting = false;
        if (msg != null && mIsLogin)
        {
            mGUID = msg.stHead.dwUID;
            mSessionID = msg.stHead.dwSessionID;
        }
        if (wasReconnect && mLoginCallback == null)
        {
            return;
        }
        CSMsgDelegate callback = mLoginCallback;
        mLoginCallback = null;
        if (callback != null)
        {
            callback(result, msg);
        }
    }

    /// <summary>
    /// Called by Network for every login reply before the reply's callback runs.
    /// </summary>
    public void ProcessLoginResponse(CSResLoginPara para)
    {
        if (para != null && ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            mIsLogin = true;
            mGUID = para.stPlayerID.dwUID;
            mSessionOpenID = mAuthRet != null ? mAuthRet.open_id : null;
            ssPlayerProfile.CheckUpdateFile(para);
        }
        else
        {
            mIsLogin = false;
        }
    }

    /// <summary>
    /// The connection dropped with messages waiting: connect again and log in silently with the
    /// auth result already held; the queued messages leave once the new session stands.
    /// </summary>
    public void Reconnect()
    {
        if (mReconnecting || mAuthRet == null)
        {
            return;
        }
        mReconnecting = true;
        mIsLogin = false;
        Network.Instance.ConnectGameServer(SendLoginMsg);
    }

    /// <summary>
    /// A session belongs to the account that opened it: once the auth result names another
    /// account, the session is dropped so nothing is sent under it before a new login.
    /// </summary>
    public void CheckDebugAccountState()
    {
        if (!mIsLogin)
        {
            return;
        }
        string openId = mAuthRet != null ? mAuthRet.open_id : null;
        if (openId != mSessionOpenID)
        {
            mIsLogin = false;
            mGUID = 0;
            mSessionID = 0;
        }
    }

    public void RefreshToken(CSNtyRefreshTokenPara para)
    {
        if (para != null)
        {
            RefreshToken(false);
        }
    }

    /// <summary>
    /// Silent login: asks the SDK again for a fresh token and keeps the game session; when that
    /// fails and bForceLogout is set, the player is logged out.
    /// </summary>
    public void RefreshToken(bool bForceLogout)
    {
        if (mRefreshingToken)
        {
            return;
        }
        mRefreshingToken = true;
        LoginManager.StartLogin(LoginType.QuickLogin, delegate (IMLoginResult result, WGPlatform.AuthRet ret)
        {
            mRefreshingToken = false;
            if (result != null && result.RetCode == (int)IMRetCode.RetCode_Success && ret != null)
            {
                SetAuthResult(ret);
                mSessionOpenID = ret.open_id;
            }
            else if (bForceLogout)
            {
                ssPlayerInfo.Instance.Logout();
            }
        });
    }

    public void Reset()
    {
        mAuthRet = null;
        mIsLogin = false;
        mGUID = 0;
        mSessionID = 0;
        mSessionOpenID = null;
        mReconnecting = false;
        mRefreshingToken = false;
        mLoginCallback = null;
    }
}
