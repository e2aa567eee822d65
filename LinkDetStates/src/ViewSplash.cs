/*
 * Runs the splash and login screen: on Start it sets up the SDK services, asks for the device
 * location, and then does one of two things. It either runs a delayed re-login or tries an
 * automatic quick login, and falls back to showing the login panel. Each manual login path goes
 * through LoginManager, with afterLogin or LoginGoogleSuccess building a WGPlatform.AuthRet and
 * passing it to EventAuthResponse. EventAuthResponse saves the platform, sends the game-server
 * login request with LoginGameServerRes as its handler, and starts a 35-second countdown; the
 * getSvrRes and isConnectSvrTimeout flags decide whether the server response or the timeout is
 * acted on. LoginGameServerRes copies the server's login flags into global game state, then enters
 * the garage scene, opens an upgrade popup, or handles the failure code. Static fields carry state
 * beyond this component, and Instance is valid only between Start and OnDestroy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using System.IO;
using Tencent;
using Tencent.iMSDK;
using ProtoBuf;
using ProtoBuf.Meta;

public class ViewSplash : MonoBehaviour
{
    /// <summary>
    /// Set to true when the server requires a newer client; UpdateGameVersion and
    /// DontUpdateGameVersion clear it.
    /// </summary>
    public static bool updateVersionState = false;
    public GameObject m_TeamsPanel;//团队标记  
    public static bool isSupportWX = false;//微信安装且支持API
    public GameObject LoginLanmezaPanel; //设备Id账户版
    public GameObject loginWithoutWX;
    /// <summary>
    /// Polled once per second by dismissLoading, which stops early as soon as this becomes true.
    /// </summary>
    public bool isLogonProcess = false;  //是否在进行登陆环节
    /// <summary>
    /// Assigned in Start rather than Awake, so Instance stays null until this component's Start has
    /// run; OnDestroy sets it back to null.
    /// </summary>
    static private ViewSplash m_View = null;

    public UILabel m_Uin = null;
    public UILabel m_Password = null;
    public UILabel m_ErrMessage = null;
    public UILabel m_DetailMsg = null;

    //新添加的zalo登录界面
    public GameObject m_PanelZaloLogin;

    public GameObject m_PanelLogin = null;
    public GameObject m_ButtonWX = null;
    public GameObject m_ButtonQQ = null;
    public GameObject m_ButtonGuest = null;
    public GameObject m_ButtonFacebook = null;
    public UICheckbox m_CheckboxTerms = null;
    public GameObject m_PanelMessage = null;
    public GameObject ConfirBtn = null;

    public MenuWebPrivacy m_MenuPrivacy = null;

    /// <summary>
    /// True while ShowLoginButton has the login panels up, false after HideLoginButton.
    /// </summary>
    public static bool m_InLoginState = false;

    /// <summary>
    /// Each call to SetSplashShowMsgInfo replaces this whole object, so only the most recent
    /// message settings are kept.
    /// </summary>
    private static ViewSplashShowMsgBoxInfo splashShowMsgBoxInfo;

    private List<string> permissionList = new List<string>();
    /// <summary>
    /// Set by QuickLogincallback and read once by EventAuthResponse, which then resets it to false.
    /// </summary>
    private bool isQuickLogin = false;
    private string HelpURL = string.Empty;
    private string gameServiceResultInfo = "GameServiceResultInfo is: ";
    /// <summary>
    /// Set by loginServCountDown when the 35-second wait expires first, so that the next
    /// LoginGameServerRes call is dropped; that call resets it.
    /// </summary>
    private bool isConnectSvrTimeout = false;
    /// <summary>
    /// Set by LoginGameServerRes when any response arrives, which stops loginServCountDown from
    /// reporting a timeout; it is cleared only in Start.
    /// </summary>
    private bool getSvrRes = false;

    /// <summary>
    /// Tick counter for CountDownLogin; ShowMsgBoxWithCountDown resets it to 0 and CountDownLogin
    /// resets it when the countdown ends.
    /// </summary>
    private int invokeTimes = 0;
    /// <summary>
    /// Failed-attempt counter: raised on manual record logins and on generic or transport failures,
    /// and reset to 0 after a successful login and after several specific server codes.
    /// </summary>
    private int tryTimes = 0;
    /// <summary>
    /// Number of seconds a countdown announces; ShowMsgBoxWithCountDown overwrites it with the
    /// server-supplied wait.
    /// </summary>
    private int maxInvokeTimes = 10;

    /// <summary>
    /// Push token taken from the register result in OnPushCallBack and sent to the server by
    /// RequestReportPushInfo.
    /// </summary>
    public static string xgToken = string.Empty;

    /// <summary>
    /// Cleared only during the Network.Instance.Reset(0) call on the specified-world reconnect
    /// path, then set back to true before reconnecting.
    /// </summary>
    public static bool resetNetShowLoginBtn = true;
    private bool firstTime = true;
    public static bool isGooglePlayInstall = true;

    public static ViewSplash Instance
    {
        get { return m_View; }
    }
	
	/// <summary>
	/// Clears the static handle so callers that use Instance after the scene unloads see null
	/// instead of a destroyed component.
	/// </summary>
	void OnDestroy()
    {
        m_View = null;
    }
    private bool SupportWXLogin()
    {
        // True only when WeChat is both installed and reports support for the API.
        return WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.WX) && WGPlatform.Instance.WGIsPlatformSupportAPI(WGPlatform.ePlat.WX);
    }
	
	#region 登录GameCenter
    public static void LoginGameCenterSucc(Tencent.iMSDK.IMResult ret)
    {
        ssLogger.Log("Login GameCenter success");
    }
    #endregion

    #region 获取地理位置
    /// <summary>
    /// Copies the country only on success; on failure CountryName keeps its old value, and an empty
    /// value makes Start and LocationQueryOnRequestLogin ask again.
    /// </summary>
    void LocationCallback(Tencent.iMSDK.IMLocationResult result)
    {
        ssLogger.LogWarning("getLocationCallback result:" + result.ToUnityString());
        if (result.RetCode == (int)Tencent.iMSDK.IMRetCode.RetCode_Success)
        {
            ssGame.Instance.Country = result.Country;
            ssGame.Instance.CountryName = result.CountryName;
        }
    }
     
    /// <summary>
    /// Requests the location only when CountryName is still empty. An exception from the SDK calls
    /// is logged and ends the coroutine. The 5-second wait only keeps the coroutine alive, because
    /// nothing runs after it.
    /// </summary>
    IEnumerator LocationQueryOnRequestLogin()
    {
        if (ssGame.Instance.CountryName.Length <= 0)
        {
            try
            {
                int lanId = (int)ssUtil.GetLanguageID(Localization.instance.currentLanguage);
                Tencent.iMSDK.IMSDKApi.Location.SetLanguage(lanId);
                Tencent.iMSDK.IMSDKApi.Location.GetLocation(new Tencent.iMSDK.LocationCallback(LocationCallback), false);               
            }
            catch
            {
                ssLogger.LogWarning(" viewsplash get location exception happens !");
                yield break;
            }
            yield return new WaitForSeconds(5);
        }
        else
        {
            yield break;
        }
    }

    public void startLocationQuery()
    {
        StartCoroutine(LocationQueryOnRequestLogin());
    }
    #endregion

    #region setup social service
    /// <summary>
    /// Runs the SDK setup call synchronously, logs its boolean result, and yields one frame; Start
    /// launches it by name, so the string there must match this method name.
    /// </summary>
    private  IEnumerator setupFaceBook()
    {
		Debug.LogWarning("set up facebook ...");
        bool result =  Tencent.iMSDK.IMSDKApi.Setup.FacebookSetup();
		Debug.LogWarning("set up facebook result is: " + result);
		yield return null;
    }
    #endregion
	
    /// <summary>
    /// Order matters here. The privacy flag is written as 0 and then as 1, and the terms checkbox
    /// is checked, so the later OnLogin* checks find agreement already given unless OnTermsActivate
    /// has cleared it since.
    /// </summary>
    void Start()
    {
        ssGame.isShowBindTip = true;
        resetNetShowLoginBtn = true;
        getSvrRes = false;
        StartCoroutine("setupFaceBook");
		
        // Reports a first-launch event once per install; the PlayerPrefs key is the only record
        // that it has been sent.
        if (PlayerPrefs.GetInt("app_login_splash_1", 0) == 0)
        {
            IMSingleton<IMStat>.Instance.ReportEvent("app_login_splash_1", false);
            PlayerPrefs.SetInt("app_login_splash_1", 1);
        }
        
        // The Localization null check guards the language lookup that feeds SetLanguage before the
        // location request.
        if (ssGame.Instance.CountryName.Length <= 0 && Localization.instance != null)
        {
            int lanId = (int)ssUtil.GetLanguageID(Localization.instance.currentLanguage);
            ssLogger.LogWarning("viewSplash to getLocation lanId = " + lanId);
            Tencent.iMSDK.IMSDKApi.Location.SetLanguage(lanId);
            Tencent.iMSDK.IMSDKApi.Location.GetLocation(new Tencent.iMSDK.LocationCallback(LocationCallback), false);
        }
        m_View = this;
        // Initialises the coroutine manager with the real-time clock, which is not affected by
        // Time.timeScale.
        CoroutineManager.Init(Time.realtimeSinceStartup);		
        // Invoked by name 0.1 s later, so a rename of PlayBGMSplash must also change this string.
        Invoke("PlayBGMSplash", 0.1f);

        PlayerPrefs.SetInt("AgreePrivacy", 0);
        m_PanelMessage.SetActive(false);
        HideLoginButton();
        if ( m_MenuPrivacy != null )
            m_MenuPrivacy.gameObject.SetActive( false );
        PlayerPrefs.SetInt("AgreePrivacy", 1);
        m_CheckboxTerms.isChecked = true;
        // The relogin flag is consumed here, so only one delayed relogin runs each time another
        // part of the game sets it; otherwise the quick-login path runs.
        if (ssGame.ConnectRelogin)
        {
            ssGame.ConnectRelogin = false;
            StartCoroutine(DelayLoading());
        }
        else
        {
            Debug.LogWarning("ViewSplash StartLogin!");
            // GetInt returns 0 when the key was never written; OnGooglePlaySetup stores 1 after a
            // failed setup, so later launches read 1.
            int isSkipGooglePlay = PlayerPrefs.GetInt("isSkipGooglePlay");
           
            StartLogin(isSkipGooglePlay);

            IMSingleton<IMStat>.Instance.ReportEvent("app_login_splash", false);
        }
    }

    #region 信鸽推送
    /// <summary>
    /// Called after a successful game-server login with the current open id; all callbacks are set
    /// before Register, so the registration result reaches OnPushCallBack.
    /// </summary>
    static private void registerXG(string openid)
    {
        Debug.LogWarning("Start Push!");
        
        Tencent.iMSDK.IMSDKApi.Push.Initialize();
        Tencent.iMSDK.IMSDKApi.Push.SetChannel("XG");
        Tencent.iMSDK.IMSDKApi.Push.SetNotifyRecvCallback(OnNotifyRecv);
        Tencent.iMSDK.IMSDKApi.Push.SetNotifyClickCallback(OnNotifyClick);
        Tencent.iMSDK.IMSDKApi.Push.SetNotifyShowCallback(OnNotifyShow);
        Tencent.iMSDK.IMSDKApi.Push.SetRegisterCallback(new Tencent.iMSDK.PushCallback(OnPushCallBack));
        Tencent.iMSDK.IMSDKApi.Push.Register(openid);
       
        Debug.LogWarning("Push End!");
    }
	
	static void OnNotifyRecv(string result)
	{
		Debug.LogWarning("Push OnNotifyRecv result is:" + result);
		
	}
	
	static void OnNotifyClick(string result)
	{
		Debug.LogWarning("Push OnNotifyClick result is:" + result);
		
	}
	
	static void OnNotifyShow(string result)
	{			
		Debug.LogWarning("Push OnNotifyShow result is:" + result);
	}
  
    /// <summary>
    /// Extracts the token from ErrorMsg as everything after "token=" minus the last character; for
    /// example "x token=abc}" gives "abc}" and then "abc". The token is reported to the server only
    /// when the marker is present and the token is non-empty.
    /// </summary>
    static void OnPushCallBack(Tencent.iMSDK.IMResult result)
    {
		Debug.LogWarning("Push OnPushCallBack Start!");
		if(result.RetCode == (int)Tencent.iMSDK.IMRetCode.RetCode_Success)
        {
            Debug.LogWarning("Push Register Sucess!");
            int index = result.ErrorMsg.IndexOf("token=", 0, StringComparison.Ordinal);
            string getToken = result.ErrorMsg.Substring(index + 6);
            xgToken = getToken.Remove(getToken.Length - 1, 1);
			Debug.LogWarning("Push Register xgToken is:" + xgToken);

            if (result.ErrorMsg.Contains("token=") && !string.IsNullOrEmpty(xgToken) && !string.IsNullOrEmpty(xgToken))
            {								
                RequestReportPushInfo();
            }	
			
        }
        else
        {
			Debug.LogWarning("Push Register Failed! The errCode is:" + result.RetCode + "The errorMsg is: " + result.ErrorMsg);		
        }
    }
    #endregion

    /// <summary>
    /// Waits 3 seconds and then starts a full login through LoginLanmeza, skipping the quick-login
    /// attempt.
    /// </summary>
    IEnumerator DelayLoading()
    {
        yield return new WaitForSeconds(3);
        ssLogger.Log("login:login FB");
        LoginLanmeza();
    }
    /// <summary>
    /// Starts the Google Play services check, which runs asynchronously through OnCheckGoolgePlay.
    /// It then restores the SDK login channel from the LoginPlat value saved by EventAuthResponse;
    /// an unknown or missing value leaves the channel unchanged. Finally it starts the quick login.
    /// </summary>
    public void StartLogin(int isSkipGooglePlay)
    {
			Tencent.iMSDK.IMSDKApi.GameService.Initialize();
            Tencent.iMSDK.IMSDKApi.GameService.CheckGMSInstall(new Tencent.iMSDK.GameCallback(OnCheckGoolgePlay));

        if (PlayerPrefs.HasKey("LoginPlat"))
        {
            WGPlatform.ePlat plat = (WGPlatform.ePlat)PlayerPrefs.GetInt("LoginPlat");
            if (plat == WGPlatform.ePlat.FACEBOOK)
            {
                IMSingleton<IMLogin>.Instance.SetChannel("Facebook");
            }
            else if (plat == WGPlatform.ePlat.GUEST)
            {
                IMSingleton<IMLogin>.Instance.SetChannel("Guest");
            }
            else if (plat == WGPlatform.ePlat.WX)
            {
                IMSingleton<IMLogin>.Instance.SetChannel("WeChat");
            }
            else if (plat == WGPlatform.ePlat.ZALO)
            {
                IMSingleton<IMLogin>.Instance.SetChannel("Zalo");
            }else if(plat == WGPlatform.ePlat.LANMEZA)
            {
                IMSingleton<IMLogin>.Instance.SetChannel("Lanmeza");
            }
        }

        LoginManager.StartLogin(LoginType.QuickLogin, QuickLogincallback);//自动登录
    }

    /// <summary>
    /// On success it marks the login as quick, so EventAuthResponse does not close the auth
    /// tracking events, and then continues the same path as a manual login. On failure the login
    /// panel is shown at once.
    /// </summary>
    void QuickLogincallback(IMLoginResult result, WGPlatform.AuthRet ret)
    {
        if (result.RetCode == (int)IMRetCode.RetCode_Success)
        {
            isQuickLogin = true;
            MenuLoading.Create(Localization.instance.Get("ConnectingGameserver"));
            LoginInfo.Instance.SetAuthResult(ret);
            ViewSplash.Instance.EventAuthResponse(ret);
            IMSingleton<IMLogin>.Instance.SetPlayingReportChannel("Lanmeza");
            IMSingleton<IMLogin>.Instance.ActivatePlayingReport(null);
        }
        else
        {
            LoginManual();
        }
    }//快速登录返回.

    void LoginManual()
    {
        // A delay of 0 makes Invoke call ShowLoginButton at the next invoke check instead of after
        // the default 3 seconds.
        handleShowLogin(0);
        if (ssGame.isStart)
        {
            IMSingleton<IMStat>.Instance.ReportEvent("loginsplash_with_no_autologin");
        }
    }

    /// <summary>
    /// On success it chains into SDK setup with OnGooglePlaySetup; on failure it marks Google Play
    /// as missing and not logged in.
    /// </summary>
    void OnCheckGoolgePlay(Tencent.iMSDK.IMResult result)
    {
        Debug.LogWarning("GooglePlayService Check result is: " + result.RetCode);
       
        if(result.RetCode == (int)Tencent.iMSDK.IMRetCode.RetCode_Success)
        {
            isGooglePlayInstall = true;
            ssLogger.LogWarning("Start to set up google play services");
            Tencent.iMSDK.IMSDKApi.GameService.Setup(new Tencent.iMSDK.GameCallback(OnGooglePlaySetup));
        }
        else
        {
            isGooglePlayInstall = false;
            ssLogger.LogWarning("GooglePlayService check failed!");
            ssGame.isGooglePlayHasLogined = false;
        }
    }

    /// <summary>
    /// A failed setup is saved as isSkipGooglePlay = 1, which Start reads on the next launch.
    /// </summary>
    void OnGooglePlaySetup(Tencent.iMSDK.IMResult result)
    {
        gameServiceResultInfo = "set up result : " + result.RetCode;
        Debug.LogWarning("GooglePlay Setup result is: " + result.RetCode);
        
        if(result.RetCode == (int)Tencent.iMSDK.IMRetCode.RetCode_Success)
        {
            ssGame.isGooglePlayHasLogined = true;
            TransScr.ReportEvent("bind_googlePlayService",true);
        }
        else
        {
            ssLogger.LogWarning("GooglePlay Setup failed!");
            PlayerPrefs.SetInt("isSkipGooglePlay", 1);
            ssGame.isGooglePlayHasLogined = false;                              
        }
    }

    void PlayBGMSplash()
    {
         ssAudioManager.PlayBGM(BGStatus.BGS_LOADING, true);
    }

    /// <summary>
    /// Calls ShowLoginButton by name after the delay (3 s by default), so the string must follow
    /// any rename.
    /// </summary>
    public void handleShowLogin(float delayTime = 3.0f)
    {

        Invoke("ShowLoginButton", delayTime);
    }

    public void handleLoginTips()
    {
    }

    public void handleEnterGarage()
    {
        ViewGarage.m_CurrentUIState = ViewGarage.UIState.MENUSELECTWORLD;
        ssSceneLoader.LoadGarageScene(null, null);
    }

    /// <summary>
    /// Sets the garage UI state before loading the scene so the garage opens on world selection;
    /// the heartbeat starts with a 60-second interval.
    /// </summary>
    public void EventStyle1()
    {
        ssGame.Instance.InvokeHeartBeat(60.0f);
        ViewGarage.m_CurrentUIState = ViewGarage.UIState.MENUSELECTWORLD;
        ssSceneLoader.LoadGarageScene(null, null);
    }

    public void LoginWithRecord()
    {
            // Only shows the loading overlay and counts an attempt; no login request is made here.
            MenuLoading.Create(Localization.instance.Get("GetLoginRecord"));
            tryTimes++;
    }
    
    void OnLoginGuest()
    {
        // If the stored flag is not 1, the privacy dialog is shown with LoginGuest as the action
        // to run after agreement; otherwise the login starts at once.
        if ( PlayerPrefs.GetInt( "AgreePrivacy" ) != 1 )
        {
			m_MenuPrivacy.Show( Localization.instance.Get("ShowPrivacyPolicy_URL"), LoginGuest);
        }
        else
        {
			LoginGuest();
        }
    }

    void OnLoginLanmeza()
    {
        if ( PlayerPrefs.GetInt( "AgreePrivacy" ) != 1 )
        {
			m_MenuPrivacy.Show( Localization.instance.Get("ShowPrivacyPolicy_URL"), LoginLanmeza);
        }
        else
        {
			LoginLanmeza();
        }
    }

    /// <summary>
    /// Logs out any current SDK session and hides the login panel before starting, so a second tap
    /// cannot start a parallel login; afterLogin handles the result.
    /// </summary>
    void LoginLanmeza()
    {
        m_CheckboxTerms.isChecked = true;
        MenuLoading.Create(Localization.instance.Get("GetLoginRecord"));
        HideLoginButton();
        IMSingleton<IMLogin>.Instance.Logout();
        LoginManager.StartLogin(LoginType.LoginLanmeza, afterLogin);
    }

    /// <summary>
    /// Same steps as LoginLanmeza, except that logout runs before the loading overlay is created.
    /// </summary>
    void LoginGuest()
    {
        m_CheckboxTerms.isChecked = true;
        IMSingleton<IMLogin>.Instance.Logout();
        MenuLoading.Create(Localization.instance.Get("GetLoginRecord"));
        HideLoginButton();
        LoginManager.StartLogin(LoginType.LoginGuest, afterLogin);
    }
    void OnLoginWX()
    {
        // Only the direct branch logs out, shows loading and hides the panel; the privacy-dialog
        // continuation calls LoginWX alone.
        if ( PlayerPrefs.GetInt( "AgreePrivacy" ) != 1 )
        {
			m_MenuPrivacy.Show( Localization.instance.Get("ShowPrivacyPolicy_URL"), LoginWX);
        }
        else
        {
            IMSingleton<IMLogin>.Instance.Logout();
            MenuLoading.Create(Localization.instance.Get("GetLoginRecord"));
            HideLoginButton();
            LoginWX();
        }
    }
    void LoginWX()
    {
        LoginManager.StartLogin(LoginType.LoginWX, afterLogin);
    }

    void OnLoginFacebook()
    {
        // Same split as OnLoginWX: the logout, loading and panel hiding happen only when agreement
        // is already stored.
        if ( PlayerPrefs.GetInt( "AgreePrivacy" ) != 1 )
        {
			m_MenuPrivacy.Show( Localization.instance.Get("ShowPrivacyPolicy_URL"), LoginFacebook);
        }
        else
        {
            IMSingleton<IMLogin>.Instance.Logout();
            MenuLoading.Create(Localization.instance.Get("GetLoginRecord"));
            HideLoginButton();
            LoginFacebook();
        }
    }

    void LoginFacebook()
    {
        LoginManager.StartLogin(LoginType.LoginFB, afterLogin);
    }

    void LoginZalo()
    {
        LoginManager.StartLogin(LoginType.LoginZalo, afterLogin);
    }

    /// <summary>
    /// On success it fills the AuthRet supplied by LoginManager with flag 0 and the SDK open id,
    /// stores it in LoginInfo, and continues in EventAuthResponse. On failure a user cancel shows
    /// no tip, and the other codes show a localized tip (the default case shows the numeric code).
    /// Every failure then releases the loading overlay and shows the login panel after 3 seconds.
    /// </summary>
    void afterLogin(Tencent.iMSDK.IMLoginResult iMSDKret, WGPlatform.AuthRet ret)
    {
        if (iMSDKret.RetCode == (int)Tencent.iMSDK.IMRetCode.RetCode_Success)
        {
            ret.flag = 0;
            ret.desc = "success";
            ret.open_id = iMSDKret.OpenId;
            ret.imsdk_open_id = iMSDKret.OpenId;
            Debug.LogWarning("Login openid is: " + ret.open_id);
            Debug.LogWarning("Login innerToken is: <hidden>");
            LoginInfo.Instance.SetAuthResult(ret);
            Instance.EventAuthResponse(ret);
            IMSingleton<IMLogin>.Instance.SetPlayingReportChannel("Lanmeza");
            IMSingleton<IMLogin>.Instance.ActivatePlayingReport(null);
        }
        else
        {
            IMSingleton<IMStat>.Instance.ReportEvent("login_fail", false);
            Debug.Log("login fail: Error code" + ret.flag);

            switch (iMSDKret.RetCode)
            {
                case (int)IMRetCode.RetCode_UserCancel:
                    break;
                case (int)IMRetCode.RetCode_Login_NotInstall:
                    MenuTip.ShowTip(Localization.instance.Get("LoginFail") + "," + Localization.instance.Get("SystemError"),
                                UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3.0f);
                    break;
                case (int)IMRetCode.RetCode_Login_NetWork:
                    MenuTip.ShowTip(Localization.instance.Get("LoginFail") + "," + Localization.instance.Get("NetworkError"),
                                UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3.0f);
                    break;
                case (int)IMRetCode.RetCode_Login_Timeout:
                    MenuTip.ShowTip(Localization.instance.Get("LoginFail") + "," + Localization.instance.Get("NetworkTimeout"),
                                UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3.0f);
                    break;
                default:
                    MenuTip.ShowTip(Localization.instance.Get("LoginFail") + "[" + iMSDKret.RetCode + "]",
                                UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black, false, 3.0f);
                    break;
            }

            MenuLoading.ReleaseObject();
            handleShowLogin();
        }
    }
//使用google play 登录
    void OnLoginGoogle()
    {
        // Same privacy gate as the other login buttons, with LoginGoogle as the continuation.
        if (PlayerPrefs.GetInt("AgreePrivacy") != 1)
        {
            m_MenuPrivacy.Show(Localization.instance.Get("ShowPrivacyPolicy_URL"), LoginGoogle);
        }
        else
        {
            LoginGoogle();
        }
    }

    /// <summary>
    /// Sets the channel before Login so the SDK uses the Google channel; unlike the other buttons
    /// it neither shows loading nor hides the panel.
    /// </summary>
    void LoginGoogle()
    {
        IMSingleton<IMLogin>.Instance.SetChannel("Google");
        IMSingleton<IMLogin>.Instance.Login(LoginGoogleSuccess, null, true);
    }

    /// <summary>
    /// Builds an AuthRet from fixed literal values and passes it through the same LoginInfo and
    /// EventAuthResponse path as a real login. The tokens array gets one slot per TokenType up to
    /// eToken_Num before SetToken is called.
    /// </summary>
    void LoginGoogleAuthRes()
    {		
        WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
        authRet.flag = 0;
        authRet.desc = "success";
        authRet.pf = ssUtil.Pf;
        authRet.pf_key = "pfkey";
        authRet.platform = (int)WGPlatform.ePlat.GOOGLE;
        authRet.open_id = "1000000000000001";
        authRet.imsdk_open_id = "117";
        string token = "<TEST_ACCESS_TOKEN>";
        ulong expire = 1431073498;
        byte[] strBytes = StringUtility.StringToUTF8Bytes(token);
        authRet.tokens = new WGPlatform.AuthToken[(int)WGPlatform.TokenType.eToken_Num];

        authRet.SetToken((WGPlatform.TokenType.eToken_iMSDK_Access), strBytes, expire);
        WGPlatform.LastSelectedPlat = WGPlatform.ePlat.GOOGLE;
        LoginInfo.Instance.SetAuthResult(authRet);
        Instance.EventAuthResponse(authRet);
    }

    /// <summary>
    /// Converts the SDK result into an AuthRet, storing the GuidToken as UTF-8 bytes in the iMSDK
    /// access-token slot with GuidTokenExpire. LastSelectedPlat is set to GOOGLE before
    /// EventAuthResponse so that LoginPlat saves Google. A failure shows a tip only and does not
    /// show the login panel again.
    /// </summary>
    void LoginGoogleSuccess(Tencent.iMSDK.IMLoginResult iMSDKret)
    {
        ssLogger.Log("auth success");
        ssLogger.Log("RetCode:" + iMSDKret.RetCode);

        if (iMSDKret.RetCode == (int)IMRetCode.RetCode_Success)
        {
            WGPlatform.AuthRet ret = new WGPlatform.AuthRet();
            ssLogger.Log( "imsdk_openid " + iMSDKret.OpenId + " imsdk_token <hidden>");
            ret.flag = 0;
            ret.desc = "success";
            ret.platform = (int)WGPlatform.ePlat.GOOGLE;
            ret.open_id = iMSDKret.OpenId;
            ret.imsdk_open_id = iMSDKret.OpenId;
            string token = iMSDKret.GuidToken;
            byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
            ulong expire = iMSDKret.GuidTokenExpire;
            ret.tokens = new WGPlatform.AuthToken[(int)WGPlatform.TokenType.eToken_Num];
            ret.SetToken((WGPlatform.TokenType.eToken_iMSDK_Access), tokenBytes, expire);
            ret.user_id = iMSDKret.OpenId;
            ret.pf = ssUtil.Pf;
            ret.pf_key = "pfkey";
            WGPlatform.LastSelectedPlat = WGPlatform.ePlat.GOOGLE;            
            LoginInfo.Instance.SetAuthResult(ret);
            Instance.EventAuthResponse(ret);
        }
        else
        {
            MenuTip.ShowTip("login error" + iMSDKret.RetCode, UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
            ssLogger.Log("login error" + iMSDKret.RetCode);
        }
    }

    void LoginGooglePlayAuthRes()
    {
    }

    /// <summary>
    /// Moves from SDK auth to game-server login. It saves the platform, cancels a pending
    /// AutoLoginTimeOut invoke, reports one-time per-platform events, and replaces the loading
    /// overlay. It then sends the login request and starts the timeout countdown.
    /// </summary>
    public void EventAuthResponse(WGPlatform.AuthRet ret)
    {
        MenuLoading.ReleaseObject();
        // Saved before LastSelectedPlat is overwritten from ret.platform below, so it records the
        // platform that was selected before this call.
        PlayerPrefs.SetInt("LoginPlat", (int)WGPlatform.LastSelectedPlat);
        if (IsInvoking("AutoLoginTimeOut"))
        {
            CancelInvoke("AutoLoginTimeOut");
        }
        bool useIosCheck = ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAG_CLOSE_USE_APPLE_IAP_VERIFY);
        string isIos = (useIosCheck ? "_IosVerify" : string.Empty);

        TransScr.ReportEvent("app_auth_success");

        // Each one-time event uses its own PlayerPrefs key, so it fires at most once per install
        // and per platform.
        if (PlayerPrefs.GetInt("app_auth_success_1", 0) == 0)
        {
            TransScr.ReportEvent("app_auth_success_1");
            PlayerPrefs.SetInt("app_auth_success_1", 1);
        }
        if (PlayerPrefs.GetInt("app_fb_auth_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            TransScr.ReportEvent("app_fb_auth_success_1");
            PlayerPrefs.SetInt("app_fb_auth_success_1", 1);
        }
        if (PlayerPrefs.GetInt("app_wx_auth_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
        {
            TransScr.ReportEvent("app_wx_auth_success_1");
            PlayerPrefs.SetInt("app_wx_auth_success_1", 1);
        }
        if (PlayerPrefs.GetInt("app_qk_auth_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            TransScr.ReportEvent("app_qk_auth_success_1");
            PlayerPrefs.SetInt("app_qk_auth_success_1", 1);
        }

        m_ErrMessage.text = string.Empty;
        MenuLoading.Create(Localization.instance.Get("ConnectingGameserver"));

        WGPlatform.LastSelectedPlat = (WGPlatform.ePlat)ret.platform;
        isConnectSvrTimeout = false;
        // The server response arrives in LoginGameServerRes; isConnectSvrTimeout was cleared just
        // before, so that response is not dropped.
        LoginInfo.Instance.RequestLogin(new CSMsgDelegate(LoginGameServerRes));

        // The auth tracking events are closed only for manual logins.
        if (!isQuickLogin)
        {
            IMSingleton<IMStat>.Instance.TrackEventEnd("login_imsdk_auth");
            IMSingleton<IMStat>.Instance.TrackEventEnd("login_zalo_auth");
            IMSingleton<IMStat>.Instance.TrackEventEnd("login_Lanmeza_auth");
        }
        TransScr.TrackEventBegin("login_game_server");
        isQuickLogin = false;
        // If no response sets getSvrRes within 35 seconds, the countdown shows a timeout and makes
        // the late response be ignored.
        StartCoroutine(loginServCountDown(35));
    }

    /// <summary>
    /// After sec seconds it acts only if no response has arrived. It sets isConnectSvrTimeout so
    /// that a late LoginGameServerRes returns early once, releases loading, shows the login panel
    /// after 3 s, and shows a timeout tip.
    /// </summary>
    IEnumerator loginServCountDown(int sec)
    {
        yield return new WaitForSeconds(sec);
        if (getSvrRes == false)
        {
            isConnectSvrTimeout = true;
            MenuLoading.ReleaseObject();
            handleShowLogin();
            MenuTip.ShowTip(Localization.instance.Get("NetworkTimeout"),
                            UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
        }
    }

    /// <summary>
    /// Runs once per second. With maxInvokeTimes 5, the first tick shows nothing and the next ticks
    /// show 4, 3, 2, 1, 0. On the sixth tick invokeTimes reaches 6, which is above 5, so the
    /// counter resets, the repeat is cancelled, and HideMessageBox shows the login panel again.
    /// </summary>
    void CountDownLogin()
    {
        if (invokeTimes >= 1)
        {
            m_ErrMessage.text = string.Format(Localization.instance.Get("RetryAfterSeconds"), maxInvokeTimes - invokeTimes);
        }
        invokeTimes++;
        if (invokeTimes > maxInvokeTimes)
        {
            invokeTimes = 0;
            CancelInvoke("CountDownLogin");
            HideMessageBox();
        }
    }

    /// <summary>
    /// The three optional panels are null-checked, but m_TeamsPanel is used directly and must be
    /// assigned.
    /// </summary>
    private void HideLoginButton()
    {
        ssLogger.Log("hide login btn");
        m_InLoginState = false;

    	if(m_PanelLogin != null)
    	{	
            m_PanelLogin.SetActive(false);
    	}

    	if(loginWithoutWX != null) 
    	{	
            loginWithoutWX.SetActive(false);
    	}

    	if(null != LoginLanmezaPanel)
    	{
            LoginLanmezaPanel.SetActive(false);
    	}

    	m_TeamsPanel.SetActive (false);  
    }
    /// <summary>
    /// Shows only the Lanmeza panel and the teams panel; m_PanelLogin and loginWithoutWX stay
    /// hidden.
    /// </summary>
    public void ShowLoginButton()
    {
        m_InLoginState = true; 

    	LoginLanmezaPanel.SetActive(true);
    	m_TeamsPanel.SetActive (true);
    }
    /// <summary>
    /// Always shows the login panel afterwards, whether or not a message panel was assigned.
    /// </summary>
    public void HideMessageBox()
    {
        if (m_PanelMessage != null)
        {
            m_PanelMessage.SetActiveRecursively(false);
        }
        
        ShowLoginButton();
    }
    /// <summary>
    /// Called by name from the upgrade popup, because the string "UpdateGameVersion" is passed to
    /// MenuPopUp, so a rename breaks the popup button.
    /// </summary>
    public void UpdateGameVersion()
    {
        ssGame.Instance.UpdateGameVersion();
        updateVersionState = false;
        DontUpdateGameVersion();
    }

    /// <summary>
    /// Also called by name from the upgrade popup; it only clears the flag and leaves the player on
    /// the splash screen.
    /// </summary>
    private void DontUpdateGameVersion()
    {
        updateVersionState = false;
    }

    void RequestStartTutorial()
    {
        ssPlayerInfo.Instance.RequestStartTutorial();
    }

    /// <summary>
    /// Called directly after a normal login and by name from the optional-upgrade popup; the flag
    /// lets later code know the garage was entered from this screen.
    /// </summary>
    public void EnterNewScene()
    {
        ssGame.isEnterFromViewSplash = true;
        ssGame.Instance.InvokeHeartBeat(60.0f);
        EventStyle1();
    }

    /// <summary>
    /// Message id 865 carries the push token with the player UID. The UID comes from int.Parse on
    /// TransScr.OpenId: a non-numeric id throws FormatException, a value outside the int range
    /// throws OverflowException, and a negative int wraps when it is cast to uint.
    /// </summary>
    public static void RequestReportPushInfo()
    {
		Debug.LogWarning("Push RequestReportPushInfo! token is:" + xgToken);
        MenuLoading.Create(string.Empty);
        CSMsg msgAccount = ssProtocolUtility.BuildCSMsg((CSMSGIDS)865);
        CSReqReportXgPushInfo reqReportXgPushInfo = msgAccount.stMsgPara.stReqReportXgPushInfo;
        reqReportXgPushInfo.dwUID = (uint)(int.Parse(TransScr.OpenId));
        reqReportXgPushInfo.szXgToken = StringUtility.StringToUTF8Bytes(xgToken);
        Network.Instance.SendCSMsg(ref msgAccount, ResponseReportPushInfo);
    }

    /// <summary>
    /// Releases the loading overlay in every outcome; success and failure are only logged.
    /// </summary>
    public static void ResponseReportPushInfo(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResReportXgPushInfo resReportXgPushInfo = msg.stMsgPara.stResReportXgPushInfo;
            if (ssUtil.IsSuccessfulResponse(resReportXgPushInfo.stResultInfo))
            {
                Debug.LogWarning("XG Push Info Sucess!");
               
            }
            else
            {                
                    Debug.LogWarning("XG Push Info fail!");            
            }
        }
        else
        {
            Debug.LogWarning("XG Push Info error!");
        }
    }

    /// <summary>
    /// Clears ssGame.isStart first. If the countdown has already timed out, this late response is
    /// dropped and the flag is reset so that the next response is processed.
    /// </summary>
    private void LoginGameServerRes(CSMsgResult result, CSMsg msg)
    {
        ssGame.isStart = false;

        if (isConnectSvrTimeout)
        {
            isConnectSvrTimeout = false;
            return;
        }
        // Marking the response as received stops loginServCountDown from reporting a timeout.
        getSvrRes = true;
        ssLogger.Log("login Game Service Res! _1");
        string tips = string.Empty;
        if (result == CSMsgResult.Success)
        {
            // Each SetFilter is followed by the events sent under it and then ClearFilter; the
            // third filter is still set when the method returns.
            IMSingleton<IMStat>.Instance.Initialzie();
            List<string> filters = new List<string>();
            filters.Add("AppsFlyer");
            filters.Add("Bugly");
            IMSDKApi.Stat.SetFilter(filters);
            TransScr.ReportEvent("af_login");
            IMSDKApi.Stat.ClearFilter();
            filters = new List<string>();
            filters.Add("AppsFlyer");
            filters.Add("Bugly");
            filters.Add("Beacon");
            IMSDKApi.Stat.SetFilter(filters);
            // StartCoroutine runs testSpeedToServer synchronously up to its first yield, so both
            // speed tests are issued while the second filter is active.
            StartCoroutine(testSpeedToServer());
            IMSDKApi.Stat.ClearFilter();
            filters = new List<string>();
            filters.Add("MTA");
            filters.Add("Bugly");
            IMSDKApi.Stat.SetFilter(filters);

            TransScr.ReportEvent("app_login_success");
            if (PlayerPrefs.GetInt("app_login_success_1", 0) == 0)
            {
                TransScr.ReportEvent("app_login_success_1");
                PlayerPrefs.SetInt("app_login_success_1", 1);
            }
            if (PlayerPrefs.GetInt("app_fb_login_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                TransScr.ReportEvent("app_fb_login_success_1");
                PlayerPrefs.SetInt("app_fb_login_success_1", 1);
            }
            if (PlayerPrefs.GetInt("app_qk_login_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                TransScr.ReportEvent("app_qk_login_success_1");
                PlayerPrefs.SetInt("app_qk_login_success_1", 1);
            }
            if (PlayerPrefs.GetInt("app_wx_login_success_1", 0) == 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                TransScr.ReportEvent("app_wx_login_success_1");
                PlayerPrefs.SetInt("app_wx_login_success_1", 1);
            }
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                TransScr.ReportEvent("app_fb_login_success");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                TransScr.ReportEvent("app_qk_login_success");
            }
            else if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                TransScr.ReportEvent("app_wx_login_success");
            }

            CSResLoginPara loginPara = msg.stMsgPara.stResLoginPara;

            // The server-list and domain-list updates are saved only when the server sets the
            // update byte to 1.
            if (loginPara.bNeedUpdateIPList == 1)
            {
                WorldSvrManager.Instance.SaveSvrIPList(loginPara.stIPListInfo);
                // 存储游戏添加的域名服务器.
                WorldSvrManager.Instance.SaveDomainIPList(loginPara.stDomainListInfo);
            }
            // The server info and UID appear in the debug overlay only when Utility.Exist reports
            // the ShowSvrInfo marker.
            if (Utility.Exist(string.Empty, "ShowSvrInfo"))
            {
                NGUIDebug.Log(StringUtility.UTF8BytesToString(ref loginPara.szSvrInfo) + " UID = " + loginPara.stPlayerID.dwUID);
            }
            if (loginPara != null && ssUtil.IsSuccessfulResponse(loginPara.stResultInfo))
            {

                registerXG(TransScr.OpenId);
                ssLogger.Log("login Game Service Res! _2");
                TransScr.TrackEventEnd("login_game_server");
                ssUtil.ClientCloseTag = loginPara.dwClientCloseTag;
                ssGame.LoginCount = (int)loginPara.dwLoginCount;
                // The tutorial runs on the first login ever, or when the tutorial flag bit is set
                // and this is the first login since the app started. For example, login count 3
                // with the bit set and a session counter of 0 gives true; after the counter is
                // raised below, a reconnect in the same session gives false.
                ssGame.bTutorial = loginPara.dwLoginCount == 1 || (ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_Tutorial) && ssGame.LoginCountSinceApplicationBegin == 0);
                ssGame.hasTutorial = ssGame.bTutorial;
                ssGame.showSwitchPlatformTip = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_ShowSwitchPlatformTip);
                ssGame.bCanShareSNS = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_CanShareSNS);
                ENMLANGUAGE language = (ENMLANGUAGE)loginPara.bLanguage;
                Localization.instance.currentLanguage = ssUtil.GetLanguageStr(language);
                ssPlayerInfo.playerCountry = loginPara.bCountry;
                MenuQuickStart.AnniversaryEnable = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_AnniversaryEnable);
                // When the server asks for encrypted protocol, the crypt key is refreshed from the
                // header UID and session and the iMSDK open id, before any later messages are
                // sent.
                Network.Instance.bCryptProtocol = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_CryptProtocol);
                if (Network.Instance.bCryptProtocol)
                {
                    ssLogger.Log("login Game Service Res! _3");
                    Network.Instance.RefreshLoginCryptKey(msg.stHead.dwUID, msg.stHead.dwSessionID, LoginInfo.Instance.GetAuthRet().imsdk_open_id);//拿IMSDK的guid换
                }
                Network.RefreshPCT(loginPara.dwFlag);
                LoginInfo.Instance.m_LatestVer = ssPlayerProfile.Version.Create(loginPara.dwLatestVersionMajor, loginPara.dwLatestVersionMinor);
                ssVipData.m_VipQQ = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_VipQQ);
                ssVipData.m_VipWo = ssUtil.GetLoginFlagState(loginPara.dwFlag, ENMLoginFlagIdx.ENMLoginFlagIdx_VipWo);
                ssUtil.RefreshServerTime(loginPara.ullServerTime);
                // The three random seeds are reset to 0 on every successful login.
                ssPlayerInfo.StartGameRandSeed = 0;
                ssPlayerInfo.GameUseGasRandSeed = 0;
                ssPlayerInfo.GameBuyGasRandSeed = 0;
                // An upgrade code on a successful login gives an optional upgrade: the popup
                // offers UpdateGameVersion or EnterNewScene, so the player can still continue.
                if (loginPara.stResultInfo.wID == (int)ETRANSCODE.ETS_Login_Version_Upgrade)
                {
                    ssLogger.Log("login Game Service Res! _4");
                    if (loginPara.stResultInfo.stArgs.bNum > 0)
                    {
                        // The upgrade URL is the last argument, at index bNum - 1; for example
                        // bNum 2 reads astArgs[1].
                        ssGame.AppUpgradeUrlAdress = StringUtility.UTF8BytesToString(ref loginPara.stResultInfo.stArgs.astArgs[loginPara.stResultInfo.stArgs.bNum - 1].stValue.stStringValue.szValue);
                    }
                    MenuPopUp.Create(MenuPopUp.eStyle.Upgrade, base.gameObject, "UpdateGameVersion", "EnterNewScene", string.Format(ssUtil.GetTipsString(loginPara.stResultInfo), LoginInfo.Instance.m_LatestVer));
                }
                else
                {
                    EnterNewScene();
                }
                // Raised after bTutorial is computed, so only the first login in a process can
                // satisfy the session clause of the tutorial check.
                ssGame.LoginCountSinceApplicationBegin++;
                tryTimes = 0;
                ssLotteryData.RequestGetLotteryInfo(ssLotteryData.m_LotteryVer);
            }
            else
            {
                MenuLoading.ReleaseObject();
                tips = ssUtil.GetTipsString(loginPara.stResultInfo);

                // Each failure code below decides whether the attempt counter resets and what the
                // player sees next.
                switch (loginPara.stResultInfo.wID)
                {
                    // A blocked login resets the network and shows the code without the server's
                    // tip text.
                    case (int)ETRANSCODE.ETS_Login_Block:
                        tryTimes = 0;
                        Network.Instance.Reset();
                        MenuTip.ShowTip(Localization.instance.Get("LoginFail") + " [" + loginPara.stResultInfo.wID + "]",
                                        UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
                        break;
                    case (int)ETRANSCODE.ETS_Account_WGAccountKeyInvalid:
                        MenuTip.ShowTip(tips + " [" + loginPara.stResultInfo.wID + "]",
                                        UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
                        break;
                    // The first argument gives the wait in seconds, which is passed to
                    // ShowMsgBoxWithCountDown; the login panel returns when the countdown ends.
                    case (int)ETRANSCODE.ETS_World_NeedWaiting:
                        tryTimes = 0;
                        ShowMsgBoxWithCountDown(tips, (int)loginPara.stResultInfo.stArgs.astArgs[0].stValue.dwUintValue);
                        break;
                    // A required upgrade sets updateVersionState; the decline button calls
                    // DontUpdateGameVersion, so the player stays on the splash screen.
                    case (int)ETRANSCODE.ETS_Login_Version_Required:
                        tryTimes = 0;
                        if (loginPara.stResultInfo.stArgs.bNum > 0)
                        {
                            ssGame.AppUpgradeUrlAdress = StringUtility.UTF8BytesToString(ref loginPara.stResultInfo.stArgs.astArgs[loginPara.stResultInfo.stArgs.bNum - 1].stValue.stStringValue.szValue);
                        }
                        updateVersionState = true;
                        MenuPopUp.Create(MenuPopUp.eStyle.Upgrade, base.gameObject, "UpdateGameVersion", "DontUpdateGameVersion", tips);
                        break;

                    // When the server sends another world, its IP list is selected, the network is
                    // reset and a new connection starts; SvrSpecifiedLoginWorldReLogin then sends
                    // the login again to this same handler. Without world info it only resets the
                    // attempt counter.
                    case (int)ETRANSCODE.ETS_LoginSpecifiedWorld_NotExist:
                        tryTimes = 0;
                        if (loginPara.bHasLoginSpecifiedWorldInfo == 1)
                        {
                            WorldSvrManager.Instance.SetAndReSelectSpecifiedSvrIPList(loginPara.stLoginSpecifiedWorldInfo, 0);
                            resetNetShowLoginBtn = false;
                            Network.Instance.Reset(0);
                            MenuLoading.Create(Localization.instance.Get("ConnectToServer"));
                            resetNetShowLoginBtn = true;
                            Network.Instance.ConnectGameServer(SvrSpecifiedLoginWorldReLogin, null);
                            return;
                        }
                        break;
                    // Any other code shows the numeric code and counts one more failed attempt.
                    default:
                        MenuTip.ShowTip(Localization.instance.Get("LoginFail") + " [" + loginPara.stResultInfo.wID + "]",
                                        UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
                        tryTimes++;
                        break;
                }
            }
        }
        else
        {
            // A transport failure shows a network-error tip for NetworkError and a timeout tip for
            // any other result.
            MenuLoading.ReleaseObject();
            tryTimes++;

            if (result == CSMsgResult.NetworkError)
            {
                Debug.Log("login service ret is CSMsgResult.NetworkError");
                MenuTip.ShowTip(string.Format("{0},{1}", Localization.instance.Get("NetworkError"), Localization.instance.Get("LoginFail")),
                        UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
            }
            else
            {
                MenuTip.ShowTip(Localization.instance.Get("NetworkTimeout"),
                        UIAnchor.Side.Center, Color.white, UILabel.Effect.Shadow, Color.black,false,3.0f);
            }
        }
    }

    /// <summary>
    /// Both speed tests are issued synchronously before the single one-frame yield, so the caller's
    /// current stat filter applies to them.
    /// </summary>
    IEnumerator testSpeedToServer()
    {
        List<string> hostDomainList = new List<string>();
        hostDomainList.Add("http://file.gamecdn.example");
        hostDomainList.Add("http://www.speedcheck.example");
        ssLogger.Log("Start to TestSpeed!");
        IMSDKApi.Stat.SpeedTest(hostDomainList);
        ssLogger.Log("TestSpeed finish!");
        Dictionary<string, int> hosts = new Dictionary<string, int>();
        hosts.Add("203.0.113.10", 80);
        ssLogger.Log("Start to TestSpeed!");
        IMSDKApi.Stat.SpeedTest(hosts);
        ssLogger.Log("TestSpeed finish!");
        yield return null;
    }

    /// <summary>
    /// Waits sec seconds and then shows the login panel.
    /// </summary>
    IEnumerator showLoginBox(int sec)
    {
        yield return new WaitForSeconds(sec);
        ShowLoginButton();
    }

    /// <summary>
    /// Passed to ConnectGameServer as the connect callback; it sends the login again with the same
    /// handler, so a second not-exist reply that includes world info repeats the reconnect.
    /// </summary>
    private void SvrSpecifiedLoginWorldReLogin()
    {
        LoginInfo.Instance.RequestLogin(new CSMsgDelegate(LoginGameServerRes));
    }

    //倒计时显示某个信息
    public void ShowMsgBoxWithCountDown(string text, int CountDownTimes, bool ShowCoinfirmBtn = true)
    {
        // The countdown state is reset before InvokeRepeating starts ticks after 1 s at 1 s
        // intervals; see CountDownLogin for how the numbers shown are derived.
        m_ErrMessage.text = text;
        m_PanelMessage.SetActiveRecursively(true);
        ConfirBtn.SetActiveRecursively(ShowCoinfirmBtn);
        invokeTimes = 0;          
        maxInvokeTimes = CountDownTimes;
        InvokeRepeating("CountDownLogin", 1, 1);
    }

    //显示登录界面的文字提醒信息
    public static void SetSplashShowMsgInfo(string text, float lastTime = 2.0f, bool ShowConfirmBtn = true, string helpurl = null,string detailMsg = null)
    {
        // A new object is created on every call, so earlier settings are never merged with new
        // ones.
        splashShowMsgBoxInfo = new ViewSplashShowMsgBoxInfo();
        splashShowMsgBoxInfo.Msg = text;
        splashShowMsgBoxInfo.lastTime = lastTime;
        splashShowMsgBoxInfo.ShowConfirBtn = ShowConfirmBtn;
        splashShowMsgBoxInfo.helpUrl = helpurl;
        splashShowMsgBoxInfo.detailMsg = detailMsg;
    }
    /// <summary>
    /// Hides the login panel and force-removes any loading overlay. It stores helpurl for
    /// OnClickDetail and fills the labels, using empty text and the localized default detail when
    /// none is given. HideMessage closes the box after 6 seconds whatever lastTime is.
    /// </summary>
    public void ShowMessageBox(string text, float lastTime = 2.0f, bool ShowConfirmBtn = true, string helpurl = null, string detailMsg = null)
    {
        HideLoginButton();
        MenuLoading.ForceDeleteObject();
        HelpURL = helpurl;
        if (!string.IsNullOrEmpty(text))
        {
            m_ErrMessage.text = text;
        }
        else
        {
            m_ErrMessage.text = string.Empty;
        }
        if (!string.IsNullOrEmpty(detailMsg))
        {
            m_DetailMsg.text = detailMsg;
        }
        else
        {
            m_DetailMsg.text = Localization.instance.Get("DefaultDetailMsg");
        }

        if (m_PanelMessage != null)
        {
            NGUITools.SetActive(m_PanelMessage, true);
        }

        if (ConfirBtn != null)
        {
            ConfirBtn.SetActive(ShowConfirmBtn);
        }

        StartCoroutine(HideMessage(m_PanelMessage));
    }

    /// <summary>
    /// After a fixed 6-second wait it hides the panel and shows the login panel again.
    /// </summary>
    IEnumerator HideMessage(GameObject obj)
    {
        yield return new WaitForSeconds(6);
        NGUITools.SetActive(obj, false);
        ShowLoginButton();
    }

    /// <summary>
    /// HelpURL is used once and then cleared; without one, the privacy-policy URL opens instead.
    /// </summary>
    void OnClickDetail()
    {
        string url;
        if(string.IsNullOrEmpty(HelpURL))
        {
            url = Localization.instance.Get("ShowPrivacyPolicy_URL");
        }
        else
        {
            url = HelpURL;
        }
        
        Application.OpenURL(url);
        HelpURL = string.Empty;
        HideMessageBox();
    }

    /// <summary>
    /// Shows the privacy dialog with OnAgreeClicked as the agreement action and also opens the same
    /// URL externally.
    /// </summary>
    void OnClickTerms()
    {
        String url = Localization.instance.Get("ShowPrivacyPolicy_URL");
        m_MenuPrivacy.Show(url, OnAgreeClicked);
        Application.OpenURL( url );
    }

    void OnAgreeClicked()
    {
        PlayerPrefs.SetInt( "AgreePrivacy", 1 );
        m_CheckboxTerms.isChecked = true;
    }

    /// <summary>
    /// Stores the checkbox state as the 1 or 0 flag that the OnLogin* methods check.
    /// </summary>
    void OnTermsActivate( bool active )
    {
        PlayerPrefs.SetInt( "AgreePrivacy", active ? 1 : 0 );
        ssLogger.Log( "Term check box is " + active.ToString() );
    }

    /// <summary>
    /// Finds the line for the platform and reads two colon-separated fields. For example, "\nGuest:
    /// abc : def\r" gives { "abc", "def" }. A missing section makes IndexOf return -1, so Substring
    /// throws; the exception is caught and the method returns null. A platform without a case
    /// searches from the start of the file.
    /// </summary>
    private string[] getLoginInfo(WGPlatform.ePlat type)
    {
        try
        {
            byte[] bytes = Utility.ReadFile(string.Empty, "LoginInfo.txt");
            if (bytes != null)
            {
                string ll = StringUtility.UTF8BytesToString(ref bytes);
                int index = 0;
                switch ((int)type)
                {
                    case (int)WGPlatform.ePlat.WX: index = ll.IndexOf("\nWechat"); break;
                    case (int)WGPlatform.ePlat.ZALO: index = ll.IndexOf("\nZalo"); break;
                    case (int)WGPlatform.ePlat.FACEBOOK: index = ll.IndexOf("\nFacebook"); break;
                    case (int)WGPlatform.ePlat.GUEST: index = ll.IndexOf("\nGuest"); break;
                }

                string rr = ll.Substring(index);
                int idx_end = rr.IndexOf(':') + 1;
                int ridx_end = rr.IndexOf("\r");
                string res = rr.Substring(idx_end, ridx_end - idx_end);
                string sr = res.Substring(0, res.IndexOf(':')).Trim();
                string ss = res.Substring(res.IndexOf(':') + 1).Trim();
                string[] str = { sr, ss };
                ssLogger.LogWarning("openid " + str[0] + " " + str[1]);
                return str;
            }
            else
            {
                Debug.LogError("登录文件LoginInfo不存在，请检查");
            }
        }
        catch (Exception)
        {
        }
        return null;
    }

    public void OnApplicationFocus(bool focus)
    {
    }

    /// <summary>
    /// Checks up to 30 times at one-second intervals and stops early once isLogonProcess is true;
    /// otherwise it clears the flag, releases loading and shows the login panel after about 30
    /// seconds.
    /// </summary>
    private IEnumerator dismissLoading()
    {
        int test = 30;
        while (test > 0)
        {
            Debug.Log("OnApplicationFocus num" + test);
            yield return new WaitForSeconds(1);
            --test;
            if (isLogonProcess == true)
            {
                ssLogger.Log("OnApplicationFocus yield break");
                yield break;
            }
        }
        ssLogger.Log("OnApplicationFocus dismiss");
        isLogonProcess = false;
        MenuLoading.ReleaseObject();
        ShowLoginButton();
    }

    void OnGUI()
    {
        
    }

    /// <summary>
    /// Data holder filled by SetSplashShowMsgInfo, with fields that mirror ShowMessageBox's
    /// parameters.
    /// </summary>
    public class ViewSplashShowMsgBoxInfo  //显示登录界面的文字提醒信息
    {
        public string Msg;
        public float lastTime;
        public bool ShowConfirBtn;
        public string helpUrl;
        public string detailMsg;
    }
}
