/*
 * A MonoBehaviour singleton bridges the game and the native platform: it receives comma-separated
 * result strings, turns them into typed results and hands them to stored delegates. Login runs
 * through AuthRequest, which records the platform and callback, and then AuthResponse, which
 * parses the result, attaches the token table filled by AuthTokenResponse and passes the result to
 * LoginInfo and to the caller once. A Facebook share uploads a picture in a coroutine and then
 * shares a link through IMShare, and every outcome goes to one stored callback. Many platform
 * calls here only store a callback or return fixed values.
 */
using UnityEngine;
using System.Collections;
using System;
using Protocol;
using System.Text;
using System.IO;
using Tencent.iMSDK;

public class WGPlatform : MonoBehaviour
{

    /// <summary>
    /// Holds a pending Facebook share so that FacebookGrantPermissionCallback can replay it after
    /// permission is granted; callback may be null.
    /// </summary>
    public class ShareRequest
    {
        public string path;
        public string content;
        public ShareCallback callback;

        public ShareRequest(string path, string content, ShareCallback callback = null)
        {
            this.path = path;
            this.content = content;
            this.callback = callback;
        }
    }

    public const string kQQAppId = "YOUR_QQ_APP_ID";
    public const string kWXAppId = "YOUR_WX_APP_ID";
    public const int RET_CODE_NO_GPS_DATA = 0;
    public const int RET_CODE_HAS_GPS_DATA = 1;

    public const int ERROR_NOT_OPEN_GPS = 0;
    public const int ERROR_GPS_TIMEOUT = 1;
    /// <summary>
    /// doShareOnFacebook sets this to true; this class never clears it.
    /// </summary>
    public bool shareflag = false;

    /// <summary>
    /// Awake sets this, so Instance is null until the component has awoken.
    /// </summary>
    private static WGPlatform m_Instance = null;
    private ShareRequest facebookShareRequest;
    /// <summary>
    /// This is the only callback uploadPNG reports to, on timeout, upload error, server error or
    /// after sharing; each call to doShareOnFacebook replaces it.
    /// </summary>
    private ShareCallback imsdkShareCallBack;

    /// <summary>
    /// The token is stored on ViewSplash before the report request, so the report sees the new
    /// token.
    /// </summary>
    public void setXGDeviceToken(string token)
    {
        Debug.Log("unity get xg token is:" + token);

        ViewSplash.xgToken = token;
        ViewSplash.RequestReportPushInfo();
    }

    static void getXGTokenrRes(CSMsgResult result, CSMsg msg)
    {
        Debug.Log("get XGtoken Res");
    }

    /// <summary>
    /// //android,跳转到第三方应用商店页
    /// </summary>
    public void OpenLanmezaPageinStore()
    {
        Application.OpenURL("https://app.adjust.com/xtz5c1");
    }

    public void WGFBShareLink(string path, string content, ShareCallback callback)
    {
        IMLoginResult result = IMSingleton<IMLogin>.Instance.GetLoginResult();
        // Shares at once, without the permission check that FacebookGrantPermissionCallback makes.
        doShareOnFacebook(path, content, callback);
        ssLogger.Log("Going to share");
    }

    public static void OpenFanPage()
    {
    }

    void FacebookGrantPermissionCallback(IMLoginResult result)
    {
        // RetCode 1 is success, and the stored request is replayed only if the granted permissions
        // include publish_actions.
        if (result.RetCode == 1)
        {
            if (result.ChannelPermissions != null && result.ChannelPermissions.IndexOf("publish_actions") >= 0)
            {
                if (facebookShareRequest != null)
                {
                    doShareOnFacebook(facebookShareRequest.path, facebookShareRequest.content, facebookShareRequest.callback);

                    ssLogger.Log("Going to share");
                }
                else
                {
                    ssLogger.Log("Cannot find share request data");
                }
            }
            else
            {
                ssLogger.Log("Cannot find share permission");
            }
        }
        else
        {
            ssLogger.Log("Ask for share permission error");
        }
    }

    /// <summary>
    /// Reads today's remaining share-award count under a key built from ShareAward, the UTC short
    /// date and the iMSDK open id. When nothing is stored for today it falls back to
    /// ssGame.ShareAwardCount, so each new day starts from the default.
    /// </summary>
    public static int queryShareAwardNum()
    {
        DateTime currentDate = DateTime.UtcNow;
        string todayDate = currentDate.ToShortDateString().ToString();
        string shareAwardKey = "ShareAward" + todayDate + LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        return PlayerPrefs.GetInt(shareAwardKey, ssGame.ShareAwardCount);
    }

    /// <summary>
    /// Stores the server's remaining award count under the same daily key that queryShareAwardNum
    /// reads; it returns early without writing when no login result is set.
    /// </summary>
    public static void getShareAward(CSMsgResult result, CSMsg msg)
    {
        CSResSNSShareAwardPara para = msg.stMsgPara.stResSNSShareAwardPara;
        DateTime currentDate = DateTime.UtcNow;
        string todayDate = currentDate.ToShortDateString().ToString();
        if (LoginInfo.Instance.GetAuthRet() == null)
        {
            return;
        }
        string shareAwardKey = "ShareAward" + todayDate + LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        PlayerPrefs.SetInt(shareAwardKey, para.bTimesLeft);

    }

    /// <summary>
    /// Shows the ShareSuccess tip before the upload starts, keeps the callback for uploadPNG, and
    /// runs the upload as a coroutine.
    /// </summary>
    private void doShareOnFacebook(string path, string content, ShareCallback callback)
    {
        MenuTip.ShowTip(Localization.instance.Get("ShareSuccess"), UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3f);
        imsdkShareCallBack = callback;
        shareflag = true;
        StartCoroutine(uploadPNG(path, content));
    }

    /// <summary>
    /// Reads the whole file, posts it with the frame count, and checks for a response once a
    /// second. It reports RetCode 6 after 15 seconds, 4 on a transport error and 5 when the
    /// server's ret is not 0. On success the returned CDN URL becomes both the image and the
    /// thumbnail of a Facebook link share.
    /// </summary>
    private IEnumerator uploadPNG(string path, string content)
    {
        FileStream picFS = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        BinaryReader r = new BinaryReader(picFS);
        r.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
        byte[] bytes = r.ReadBytes((int)r.BaseStream.Length);
        ssLogger.Log("sharelink:uploadPNG(), file size: " + bytes.Length);
        WWWForm form = new WWWForm();
        form.AddField("frameCount", Time.frameCount.ToString());
        form.AddBinaryData("sharepic", bytes, "sharepic", "jpg");
        string screenShotURL = string.Format("http://games.wechat.com/service/cdnupload?openid={0}&filetype=jpg", LoginInfo.Instance.GetAuthRet().open_id);
        ssLogger.Log("sharelink:uploadPNG(), uploadURL: " + screenShotURL);
        // The stream is closed once its bytes are in the form, before the request starts.
        picFS.Close();
        WWW w = new WWW(screenShotURL, form);

        // Counts whole seconds waited; at 15 the share fails with RetCode 6 and the coroutine
        // stops without reading the response.
        int uploadTiming = 0;
        while (!w.isDone)
        {
            yield return new WaitForSeconds(1);
            uploadTiming++;
            if (uploadTiming >= 15)
            {
                ssLogger.Log("sharelink:uploadPNG(), upload timeout!");
                IMResult callbackRet = new IMResult();
                callbackRet.RetCode = 6;
                callbackRet.ErrorMsg = "updata pic timeout!";
                imsdkShareCallBack(callbackRet);
                yield break;
            }
        }
        if (w.error != null)
        {
            ssLogger.LogWarning("sharelink:upload pic error :" + w.error);
            mShareCallBack = null;
            IMResult callbackRet = new IMResult();
            callbackRet.RetCode = 4;
            callbackRet.ErrorMsg = "updata pic service return error!";
            imsdkShareCallBack(callbackRet);
        }
        else
        {
            ssLogger.LogWarning("sharelink:upload pic callback");
            string res = w.text;
            // Takes the single character five places after the start of ret; for a compact reply
            // like {"ret":0,...} that is the digit after the colon, so only a one-digit code is
            // read.
            string ret = res.Substring(res.IndexOf("ret") + 5, 1);
            string picPath = string.Empty;
            if (ret.Equals("0"))
            {
                ssLogger.Log("sharelink:uploadPNG(), upload success!");
                // The offsets fit a compact layout such as "cdn_url":"U","file_md5". Adding 10
                // skips cdn_url plus its closing quote, colon and opening quote, and subtracting 3
                // from file_md5 backs over the "," so that len covers just U.
                int urlPosBgn = res.IndexOf("cdn_url") + 10;
                int urlPosEnd = res.IndexOf("file_md5") - 3;
                int len = urlPosEnd - urlPosBgn;
                picPath = res.Substring(urlPosBgn, len);
            }
            else
            {
                ssLogger.Log("sharelink:uploadPNG(), upload failed!");
                IMResult callbackRet = new IMResult();
                callbackRet.RetCode = 5;
                callbackRet.ErrorMsg = "pic server return error!";
                imsdkShareCallBack(callbackRet);
                yield break;
            }
            // IMShare is initialized for Facebook on every share, right before Share is called.
            IMShareContent shareInfo = new IMShareContent();
            IMSingleton<IMShare>.Instance.Initialize("Facebook");
            shareInfo.Type = IMShareContent.ShareType.LINK;
            shareInfo.Title = content;
            shareInfo.Content = Localization.instance.Get("ClickToJump");
            shareInfo.Link = String.Format("http://games.wechat.com/infiniteracer/gamedown.php?time={0}&rand={1}", ssUtil.GetCurrentClientTime(), UnityEngine.Random.Range(0, System.Int32.MaxValue));
            shareInfo.ImagePath = picPath;
            shareInfo.ThumbImage = picPath;
            // The share result goes to the same stored callback as the upload failures.
            IMSingleton<IMShare>.Instance.Share(shareInfo, imsdkShareCallBack);
        }
    }

    public static WGPlatform Instance { get { return m_Instance; } }

    void Awake()
    {
        // GetLoginRecord returns UNKNOWNPLATID, so each start has no selected platform until
        // AuthRequest sets one.
        m_Instance = this;
        LastSelectedPlat = GetLoginRecord();

        NotifyWGPlatformAwake();
    }

    public static ePlat LastSelectedPlat
    {
        get;
        set;
    }

    /// <summary>
    /// FACEBOOK, APPLE, GOOGLE, WX and GUEST pass through unchanged; every other value, such as
    /// QQPLATID, ZALO or LANMEZA, maps to UNKNOWNPLATID.
    /// </summary>
    public static ePlat ChangePlatToiMSDK(ePlat SelectedPlat)
    {
        if (SelectedPlat == ePlat.FACEBOOK)
            return ePlat.FACEBOOK;
        if (SelectedPlat == ePlat.APPLE)
            return ePlat.APPLE;
        if (SelectedPlat == ePlat.GOOGLE)
            return ePlat.GOOGLE;
        if (SelectedPlat == ePlat.WX)
            return ePlat.WX;
        if (SelectedPlat == ePlat.GUEST)
            return ePlat.GUEST;
        return ePlat.UNKNOWNPLATID;
    }

    /// <summary>
    /// Logout resets this to -1, which is also its starting value.
    /// </summary>
    public static int PlatformAuthState = -1;

    #region Response
    /// <summary>
    /// Expects type,value,expiration; for example, "9,abc,1700" stores an iMSDK access token in
    /// slot 9 with expiration 1700. Messages without exactly three fields are ignored, and an
    /// expiration that does not parse is left at 0.
    /// </summary>
    public void AuthTokenResponse(string msg)
    {
        string[] msgSplits = msg.Split(',');
        if (msgSplits.Length == 3)
        {
            AuthToken token = new AuthToken();
            token.type = Int32.Parse(msgSplits[0]);
            token.value = msgSplits[1];
            UInt64.TryParse(msgSplits[2], out token.expiration);
            // Valid slots run from 0 to 9 because mTokens has eToken_Count entries.
            if (token.type >= 0 && token.type < mTokens.Length)
                mTokens[token.type] = token;
            else
                ssLogger.LogError("invalid token msg type " + msgSplits[0]);
        }
    }

    /// <summary>
    /// Parses flag,desc,platform,open_id,user_id,pf,pf_key. An empty message gives eFlag_NoLogin,
    /// and a wrong field count gives the Facebook or WeChat login-failure flag depending on
    /// LastSelectedPlat. Only eFlag_Succ or eFlag_WX_RefreshTokenSucc register the result with
    /// TssSdk and LoginInfo.
    /// </summary>
    public void AuthResponse(string msg)
    {
        AuthRet ret = new AuthRet();
        string[] split = msg.Split(',');

        if (string.IsNullOrEmpty(msg))
        {
            ret.flag = (int)eFlag.eFlag_NoLogin;
        }
        else if (split.Length != 7)
        {
            ret.flag = (LastSelectedPlat == ePlat.FACEBOOK) ? (int)eFlag.eFlag_FB_LoginFailure : (int)eFlag.eFlag_WX_LoginFail;
        }
        else
        {
            ret.flag = Int32.Parse(split[0]);
            ret.desc = split[1];
            ret.platform = Int32.Parse(split[2]);
            ret.open_id = split[3];
            // The token array is shared, not copied, so later AuthTokenResponse calls change the
            // tokens this result returns.
            ret.tokens = mTokens;
            ret.user_id = split[4];
            ret.pf = split[5];
            ret.pf_key = split[6];

            if (ret.flag == (int)eFlag.eFlag_Succ ||
                ret.flag == (int)eFlag.eFlag_WX_RefreshTokenSucc)
            {
                bool wx = ret.platform == (int)ePlat.WX;
                // A WeChat login uses the MM entry and the WeChat app id; any other platform uses
                // the QQ entry and the QQ app id.
                TssSdk.TssSdkSetUserInfoEx(wx ? TssSdk.EENTRYID.TSS_ENTRYID_MM : TssSdk.EENTRYID.TSS_ENTRYID_QQ, wx ? kWXAppId : kQQAppId, ret.open_id, 0, String.Empty);

                LoginInfo.Instance.SetAuthResult(ret);
            }
        }

        // The callback fires once per AuthRequest and is then cleared, so a second response
        // without a new request reaches nobody.
        if (mCallback != null)
        {
            mCallback(ret);
            mCallback = null;
        }
    }

    /// <summary>
    /// Drops a pending login callback so that a later AuthResponse is not delivered.
    /// </summary>
    public void ClearCallback()
    {
        mCallback = null;
    }

    public void RequestGetPayResult(string message)
    {
        ssPlayerInfo.RequestGetTrophy(true);
    }
    #endregion

    #region shared Function

    /// <summary>
    /// The values also serve as indices into token arrays; 0 has no name, and eToken_Count sizes
    /// mTokens to 10 slots.
    /// </summary>
    public enum TokenType
    {
        eToken_QQ_Access = 1,
        eToken_QQ_Pay = 2,
        eToken_WX_Access = 3,
        eToken_WX_Code = 4,
        eToken_WX_Refresh = 5,
        eToken_FB_Access = 6,
        eToken_FB_Pay = 7,
        eToken_Guest_Access = 8,
        eToken_iMSDK_Access = 9,
        eToken_Count = 10,
        eToken_Num = eToken_Count
    }

    public class AuthToken
    {
        public int type;
        public string value;
        public UInt64 expiration;
    }
    /// <summary>
    /// AuthTokenResponse fills this table, and each AuthRet receives it by reference.
    /// </summary>
    AuthToken[] mTokens = new AuthToken[(int)TokenType.eToken_Count];

    /// <summary>
    /// MAX follows GUEST with the value 9; the mixed-case names are aliases of the same values.
    /// </summary>
    public enum ePlat
    {
        UNKNOWNPLATID = 0,
        WX = 1,
        QQPLATID = 2,
        ZALO = 3,
        LANMEZA = 4,
        FACEBOOK = 5,
        GOOGLE = 6,
        APPLE = 7,
        GUEST = 8,
        MAX,
        WeChat = WX,
        Zalo = ZALO,
        Lanmeza = LANMEZA,
        Facebook = FACEBOOK,
        Guest = GUEST,
    };

    /// <summary>
    /// The token getters read the static LastSelectedPlat, not this object's own platform field.
    /// </summary>
    public class AuthRet
    {
        public int flag;
        public string desc;
        public int platform;
        public string open_id;
        public string imsdk_open_id;
        public AuthToken[] tokens;
        public string user_id;
        public string pf;
        public string pf_key;

        public override string ToString()
        {
            string log = "flag:" + flag + "\ndesc=" + desc + "\nplatform=" + platform + "\nopen_id=" + open_id;
            if (tokens != null)
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (tokens[i] != null)
                    {
                        log += "\n\t " + ((TokenType)tokens[i].type).ToString() + ":" + tokens[i].value;
                    }
                }
            }
            log += "\npf=" + pf;
            return log;
        }

        /// <summary>
        /// APPLE, GOOGLE and unknown platforms give an empty string.
        /// </summary>
        public string GetAccessToken()
        {
            switch (LastSelectedPlat)
            {
                case ePlat.WX:
                    return GetTokenSafely(TokenType.eToken_WX_Access);
                case ePlat.GUEST:
                    return GetTokenSafely(TokenType.eToken_Guest_Access);
                case ePlat.FACEBOOK:
                    return GetTokenSafely(TokenType.eToken_FB_Access);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Any known platform, APPLE included, returns the iMSDK token; only UNKNOWNPLATID gives an
        /// empty string.
        /// </summary>
        public string GetInnerToken()
        {
            if (LastSelectedPlat != ePlat.UNKNOWNPLATID)
            {
                return GetTokenSafely(TokenType.eToken_iMSDK_Access);
            }
            return string.Empty;
        }

        public string GetiMSDKToken()
        {
            return GetTokenSafely(TokenType.eToken_iMSDK_Access);
        }

        public string GetWXCode()
        {
            return GetTokenSafely(TokenType.eToken_WX_Code);
        }

        public string GetWXRefresh()
        {
            return GetTokenSafely(TokenType.eToken_WX_Refresh);
        }

        /// <summary>
        /// Only WeChat and guest logins have a pay token here; Facebook gives an empty string even
        /// though eToken_FB_Pay exists.
        /// </summary>
        public string GetPayToken()
        {
            switch (LastSelectedPlat)
            {
                case ePlat.WX:
                    return GetTokenSafely(TokenType.eToken_WX_Access);
                case ePlat.GUEST:
                    return GetTokenSafely(TokenType.eToken_Guest_Access);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty string when the table or the slot is missing; the indexing assumes
        /// tokens has at least eToken_Count entries, as mTokens does.
        /// </summary>
        string GetTokenSafely(TokenType type)
        {
            int idx = (int)type;
            if (tokens != null && tokens[idx] != null)
                return tokens[idx].value;
            return string.Empty;
        }

        /// <summary>
        /// A missing token gives 0, the same value AuthTokenResponse leaves for an expiration that
        /// does not parse.
        /// </summary>
        public UInt64 GetTokenTimeStamp(TokenType type)
        {
            int idx = (int)type;
            if (tokens != null && tokens[idx] != null)
                return tokens[idx].expiration;
            return 0;
        }

        /// <summary>
        /// Creates the slot on first use and overwrites it after that; tokens must already be set.
        /// </summary>
        public void SetToken(TokenType type, byte[] token_value, UInt64 token_timestamp)
        {
            int idx = (int)type;
            if (tokens[idx] == null)
                tokens[idx] = new AuthToken();

            AuthToken item = tokens[idx];
            item.expiration = token_timestamp;
            item.value = StringUtility.UTF8BytesToString(ref token_value);
            item.type = (int)type;
        }

        public string GetSessionId()
        {
            switch (LastSelectedPlat)
            {
                case ePlat.WX:
                    return "wechatid";
                case ePlat.GUEST:
                    return "hy_gameid";
                default:
                    return string.Empty;
            }
        }

        public string GetSessionType()
        {
            switch (LastSelectedPlat)
            {
                case ePlat.WX:
                    return "wc_actoken";
                case ePlat.GUEST:
                    return "st_dummy";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Joins pf and fixed fields with '-' and '*'. For pf abc, open_id o and level 5 it yields
        /// abc-123456*1*o*5*2017*0, where 2017 comes from GetChannelID.
        /// </summary>
        public string GetPayPf()
        {
            string skuid = "123456";
            string amout = "1";
            string lvl = ssPlayerInfo.Level.ToString();
            string channelId = WGPlatform.Instance.GetChannelID().ToString();
            StringBuilder sb = new StringBuilder(128);
            sb.Append(pf);
            sb.Append('-');
            sb.Append(skuid);
            sb.Append('*');
            sb.Append(amout);
            sb.Append('*');
            sb.Append(open_id);
            sb.Append('*');
            sb.Append(lvl);
            sb.Append('*');
            sb.Append(channelId);
            sb.Append('*');
            sb.Append('0');
            return sb.ToString();
        }
    }
    public delegate void WGPlatformAuthDelegate(AuthRet ret);
    /// <summary>
    /// AuthRequest sets this and AuthResponse consumes it.
    /// </summary>
    WGPlatformAuthDelegate mCallback;

    //登出
    public delegate void WGPlatformLogoutDelegate();
    WGPlatformLogoutDelegate mLogoutCallback;
    /// <summary>
    /// A callback is taken only when none is pending, and OnLogoutFinished then runs and clears it
    /// at once. PlatformAuthState is reset to -1 in both cases.
    /// </summary>
    public void Logout(WGPlatformLogoutDelegate callback = null)
    {
        if (mLogoutCallback == null)
        {
            mLogoutCallback = callback;
            OnLogoutFinished();
        }
        PlatformAuthState = -1;
    }

    void OnLogoutFinished()
    {
        if (mLogoutCallback != null)
        {
            mLogoutCallback();
            mLogoutCallback = null;
        }
    }

    public ePlat GetLoginRecord()
    {
        return ePlat.UNKNOWNPLATID;
    }

    public void ProcessPendingWakeup()
    {
    }

    /// <summary>
    /// Only WX and LANMEZA are checked; every other platform reports false.
    /// </summary>
    public bool WGIsPlatformInstalled(ePlat platform)
    {
        if (platform == ePlat.WX)
        {
            return ssUtil.IsWeChatInstalled();
        }
        else if (platform == ePlat.LANMEZA)
        {
            return ssUtil.IsLanmezaInstalled();
        }

        return false;
    }

    /// <summary>
    /// Ignores platform and always reports whether WeChat supports the API.
    /// </summary>
    public bool WGIsPlatformSupportAPI(ePlat platform)
    {
        return ssUtil.IsWeChatSupport();
    }

    /// <summary>
    /// Stores the callback for the next AuthResponse and records the mapped platform, which the
    /// AuthRet token getters read.
    /// </summary>
    public void AuthRequest(ePlat platform, WGPlatformAuthDelegate callback)
    {
        mCallback = callback;

        LastSelectedPlat = ChangePlatToiMSDK(platform);
    }

    #endregion

    #region Share Function for Both Platform
    public delegate void LocationResult(int resultCode);
    static LocationResult m_LocationSuccess = null;
    static LocationResult m_LocationFail = null;

    /// <summary>
    /// GPS位置查询
    /// </summary>
    /// <param name="success">成功回调</param>
    /// <param name="fail">失败回调</param>
    public static void GetLocationFromPlatform(LocationResult success, LocationResult fail)
    {
        // Only stores the delegates; LocationServiceOnSuccess and LocationServiceOnFail later call
        // them with the parsed native code.
        m_LocationSuccess = success;
        m_LocationFail = fail;
    }

    public static double GetLongitude()
    {
        return 0.0;
    }

    public static double GetLatitude()
    {
        return 0.0;
    }

    /// <summary>
    /// 获取不到
    /// </summary>
    /// <param name="info"></param>
    public static void GetCellInfo(ref SSPositionInfo info)
    {
    }

    /// <summary>
    /// 获取不到
    /// </summary>
    /// <param name="info"></param>
    public static void GetWifiInfo(ref SSPositionInfo info)
    {
    }

    /// <summary>
    /// resultCode arrives as text and must parse as an integer before it is passed to the stored
    /// success delegate.
    /// </summary>
    void LocationServiceOnSuccess(string resultCode)
    {
        m_LocationSuccess(Int32.Parse(resultCode));
    }

    void LocationServiceOnFail(string resultCode)
    {
        m_LocationFail(Int32.Parse(resultCode));
    }

    //qq
    public enum QQScene
    {
        QQSceneTimeline = 1,
        QQSceneSession = 2,
    }

    /// <summary>
    /// Like the other send methods here, this only stores the callback; ShareResponse later
    /// delivers the native result to it.
    /// </summary>
    public void WGSendToQQ(QQScene scene, string title, string desc, string url, string imgUrl, WGPlatformShareDelegate callback)
    {
        mShareCallBack = callback;
    }

    public void WGSendToQQWithPhoto(QQScene scene, string path, WGPlatformShareDelegate callback)
    {
        mShareCallBack = callback;
    }

    //wx
    public enum WXScene
    {
        WXSceneSession = 0,
        WXSceneTimeline = 1,
    }

    public void WGSendToWeixin(WXScene scene, string title, string desc, string url, string mediaTagName, string thumbFileName, WGPlatformShareDelegate callback)
    {
        mShareCallBack = callback;

    }

    public void WGSendToWeixinWithPhoto(WXScene scene, string mediaTagName, string path, WGPlatformShareDelegate callback)
    {
        mShareCallBack = callback;
    }

    /// <summary>
    /// Values are grouped by range: the 1000s for QQ, 2000s for WeChat, 4000s for guest and 8000s
    /// for Facebook. AuthResponse sets 12345 for an empty response.
    /// </summary>
    public enum eFlag
    {
        eFlag_Succ = 0,

        eFlag_QQ_NoAcessToken = 1000,//qq 无access token
        eFlag_QQ_UserCancel = 1001,//qq 取消登录
        eFlag_QQ_LoginFail = 1002,//qq 登录失败
        eFlag_QQ_NetworkErr = 1003,//qq 网络异常
        eFlag_QQ_NotInstall = 1004,//qq未安装
        eFlag_QQ_NotSupportApi = 1005,//qq 不支持api
        eFlag_QQ_AccessTokenExpired = 1006,//qq 拉取支付跳转过程中AccessToken的时间戳超出avalid，提示用户重新登录授权
        eFlag_QQ_PayTokenExpired = 1007,//qq 拉取支付跳转过程中PayToken的时间戳超出avalid，提示用户重新登录授权
        eFlag_NotInWhiteList = 1008,//qq 账号不在白名单中

        eFlag_WX_NotInstall = 2000,//用户未安装微信
        eFlag_WX_NotSupportApi = 2001,//微信不支持api
        eFlag_WX_UserCancel = 2002,//微信用户取消
        eFlag_WX_UserDeny = 2003,//微信用户拒绝授权
        eFlag_WX_LoginFail = 2004,//微信登录失败
        eFlag_WX_RefreshTokenSucc = 2005,//微信用户刷新token成功适配性游戏适用： 微信登陆时，刷新token成功，返回结果码
        eFlag_WX_RefreshTokenFail = 2006,//微信用户刷新token失败
        eFlag_WX_AccessTokenExpired = 2007,//微信支付跳转过程中AccessToken的时间戳超出avalid，提示用户重新登录授权
        eFlag_WX_RefreshTokenExpired = 2008,//微信支付跳转过程中RefreshToken的时间戳超出rvalid，提示用户重新登录授权

        eFlag_InvalidOnGuest = -7,

        eFlag_Guest_AccessTokenInvalid = 4001,//游客账号token验证失败
        eFlag_Guest_LoginFailed = 4002,//游客账号登录失败
        eFlag_Guest_RegisterFailed = 4003,//游客账号注册失败

        eFlag_NotSameAccout = 3003,

        eFlag_Error = -1,
        eFlag_NoLogin = 12345,

        eFlag_FB_UserCancelled = 8001,//FB，登录被取消
        eFlag_FB_LoginFailure = 8002,//FB，登录出错
        eFlag_FB_PermissionDeclined = 8003,//FB，游戏所请求的权限未得到授权（拒绝）
        eFlag_FB_AccessTokenExpired = 8004,//FB，AccessToken的时间戳超出avalid
        eFlag_FB_ShareFailure = 8005,//FB，分享失败
        eFlag_FB_NotInviteFriend = 8006,//FB，主动邀请的游戏好友未安装游戏
    }

    public void WGFeedback(string txt)
    {
    }

    public delegate void WGPlatformShareDelegate(int result);
    WGPlatformShareDelegate mShareCallBack;

    /// <summary>
    /// msg is the native result code; a non-numeric msg gives 0, not -1, because TryParse
    /// overwrites result when it fails.
    /// </summary>
    void ShareResponse(string msg)
    {
        int result = -1;
        Int32.TryParse(msg, out result);

        if (mShareCallBack != null)
        {
            mShareCallBack(result);
        }
    }

    public class WakeupRet
    {
        public Int32 errCode;
        public Int32 platform;
        public string code;
        public string media_tag_name;
        public string openId;
    }

    public delegate void WGPlatformWakeupDelegate(WakeupRet ret);
    WGPlatformWakeupDelegate mWakeupCallback;

    public void SetWakeupDelegate(WGPlatformWakeupDelegate callback)
    {
        mWakeupCallback = callback;
    }

    /// <summary>
    /// Expects errCode,platform,code,media_tag_name,openId, and returns without a callback when the
    /// count is not five or either number fails to parse.
    /// </summary>
    void WakeupResponse(string msg)
    {
        string[] msgSplit = msg.Split(',');
        if (msgSplit.Length == 5)
        {
            WakeupRet ret = new WakeupRet();
            if (!Int32.TryParse(msgSplit[0], out ret.errCode))
                return;
            if (!Int32.TryParse(msgSplit[1], out ret.platform))
                return;
            ret.code = msgSplit[2];
            ret.media_tag_name = msgSplit[3];
            ret.openId = msgSplit[4];

            if (mWakeupCallback != null)
            {
                mWakeupCallback(ret);
            }
        }
    }
    #endregion


    /// <summary>
    /// 获取信鸽传入的渠道号
    /// </summary>
    /// <returns></returns>
    public int GetChannelID()
    {
        // GetPayPf also uses this fixed value.
        return 2017;
    }

    /// <summary>
    /// 获取客户端传入的填写推荐人的渠道号
    /// </summary>
    /// <returns></returns>
    public int GetRegisterChannelID()
    {
        return 2007;
    }


    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }


    public void OpenAMS(string param)
    {

    }

    public enum eNoticeType
    {
        eNoticeType_ALERT = 0,
        eNoticeType_SCROLL = 1,
        eNoticeType_ALL = 2,
    }

    public void ShowNotice(eNoticeType type, string scene)
    {

    }

    public void HideScrollNotice()
    {

    }


    public void LaunchAndroidPay()
    {

    }

    public void LaunchAndroidMPPay(byte payChannel, string saveValue, string discountType, string discountUrl)
    {

    }
    void NotifyWGPlatformAwake()
    {

    }

    public void PayQQVipCallBack(string strResult)
    {
        // The result is forwarded only when the QQ VIP menu exists; otherwise it is dropped.
        if (MenuComponent<MenuQQVip>.HasInstance)
        {
            MenuComponent<MenuQQVip>.Instance.OnPayQQVipCallBack(strResult);
        }
    }

    public void OnYYBDownLoadProgressChange(string strProgress)
    {
        if (MenuUpgrade.IsShow)
        {
            // strProgress must be an integer string.
            int nProgress = int.Parse(strProgress);
            MenuUpgrade.OnYYBDownLoadProgressChange(nProgress);
        }
    }

    public void SetYYBUpgradeSize(string strUpgradeSize)
    {
        if (MenuUpgrade.IsShow)
        {
            // Expects two integers as a,b; for example, "10,200" passes 10 and 200, and any other
            // count is ignored.
            string[] strSizes = strUpgradeSize.Split(',');
            if (strSizes.Length == 2)
            { MenuUpgrade.SetUpgradeSize(int.Parse(strSizes[0]), int.Parse(strSizes[1])); }
        }
    }

}
