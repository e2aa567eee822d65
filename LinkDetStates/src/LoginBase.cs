/*
 * Turns a login request into an SDK login for one channel and hands the outcome to the caller's
 * callback. LoginManager creates the class whose name matches a LoginType member and calls
 * LoginStart. LoginStart stores the callback, begins event tracking, sets the IMLogin channel
 * where one is used, and starts a login that answers in LoginAuthRes. LoginAuthRes reports the
 * outcome; on success it fills a WGPlatform.AuthRet with the SDK token, platform and openid and
 * sets the shared WGPlatform.LastSelectedPlat. It then passes both objects to the callback.
 * LoginEditorRes skips the SDK and builds a success result from LoginInfo.txt through
 * getLoginInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using Tencent.iMSDK;

/// <summary>
/// Subclasses call the base LoginStart first, so the callback is stored before the SDK is asked to
/// log in. They also call the base LoginAuthRes first, so the outcome is reported before the
/// AuthRet is built.
/// </summary>
public class LoginBase
{
	/// <summary>
	/// On failure the AuthRet carries no token, and QuickLogin's LoginEditorRes passes null for it,
	/// so RetCode is what tells the outcomes apart.
	/// </summary>
	public delegate void afterLoginCallback(IMLoginResult result, WGPlatform.AuthRet ret);

	protected afterLoginCallback _callback = null;
	/// <summary>
	/// A null callback leaves _callback unset and starts no event tracking, so later results on
	/// that instance reach no one.
	/// </summary>
	public virtual void LoginStart(afterLoginCallback callback)
	{
		if (callback != null)
		{
			_callback = callback;
			// Both auth events begin tracking whenever a callback is given, whichever subclass is
			// running.
			IMStat.Instance.TrackEventBegin("login_imsdk_auth");
			IMStat.Instance.TrackEventBegin("login_zalo_auth");
		}
	}
	
	public virtual void LoginEditorRes()
	{
	}
	
	/// <summary>
	/// Success is reported through TransScr and failure through IMStat; neither call changes any
	/// login state held here.
	/// </summary>
	public virtual void LoginAuthRes(IMLoginResult iMSDKret)
	{
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			TransScr.ReportEvent("app_fb_auth_success", true);
		}
		else
		{
			IMStat.Instance.ReportEvent("app_fb_auth_fail", false);
		}
	}
	
	
	/// <summary>
	/// Finds the channel's line and splits it into openid and token. For content
	/// "…\nFacebook:abc:xyz\r\n…", str starts at that line, start falls just after the first colon
	/// and end at the first carriage return. That makes exact "abc:xyz", which gives openid "abc"
	/// and token "xyz" after trimming.
	/// </summary>
	protected string[] getLoginInfo(WGPlatform.ePlat type)
	{
		try
		{
			byte[] byt = Utility.ReadFile(string.Empty,"LoginInfo.txt");
			if(null != byt)
			{
				string content = StringUtility.UTF8BytesToString(ref byt);
				//通过渠道名得到openid和token
				int index = 0;
				// Each tag is searched with a leading newline, so a tag on the file's very first
				// line is not found. A platform not listed here leaves index 0, and the first line
				// is parsed.
				switch((int)type)
				{
				case (int)WGPlatform.ePlat.WX:
					index = content.IndexOf("\nWechat");
					break;
				case (int)WGPlatform.ePlat.ZALO:
					index = content.IndexOf("\nZalo");
					break;
				case (int)WGPlatform.ePlat.LANMEZA:
					index = content.IndexOf("\nLanmeza");
					break;
				case (int)WGPlatform.ePlat.FACEBOOK:
					index = content.IndexOf("\nFacebook");
					break;
				case (int)WGPlatform.ePlat.GUEST:
					index = content.IndexOf("\nGuest");
					break;
				}
				string str = content.Substring(index);
				int start = str.IndexOf(':');
				start = start + 1;
				// Lines must end with a carriage return. A missing tag or carriage return makes
				// IndexOf return -1, Substring then throws, and the catch returns null.
				int end = str.IndexOf("\r");
				string exact = str.Substring(start,end-start);
				string exactopenid = exact.Substring(0,exact.IndexOf(':')).Trim();
				string exacttoken = exact.Substring(exact.IndexOf(':') + 1).Trim();
				string[] ret = new string[]{exactopenid, exacttoken};

				ssLogger.LogWarning("openid " + ret[0]);
				return ret;
			}
			else
			{
				Debug.LogError("登录文件LoginInfo不存在，请检查");
				return null;
			}
		}
		catch(System.Exception)
		{
		}
		return null;
	}
}

public class LoginFB : LoginBase
{
	public LoginFB()
	{
		
	}
	
	/// <summary>
	/// The base call stores the callback before IMLogin starts, because LoginAuthRes reads
	/// _callback when the SDK answers.
	/// </summary>
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		//设置渠道
		IMLogin.Instance.SetChannel("Facebook");
		//参数1.回调函数2.第三方传递进来的一些字段信息
		IMLogin.Instance.Login(LoginAuthRes, new List<string>() {
			"public_profile", "email", "user_friends"
		});
	}
	
	/// <summary>
	/// Builds a success result without IMLogin from the Facebook entry in LoginInfo.txt. If that
	/// entry is missing, an error is logged and the callback is never called.
	/// </summary>
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		authRet.pf = ssUtil.Pf;// 渠道平台（安卓 openchannel 应用宝）
		authRet.pf_key = "pfkey";
		authRet.platform = (int)WGPlatform.ePlat.FACEBOOK;
		
		//获取登录信息openid,accesstoken,expire,认为等于LoginInfo.txt
		string[] loinInfo = getLoginInfo(WGPlatform.ePlat.FACEBOOK);
		if (loinInfo == null)
		{
			Debug.LogError("FB渠道登录信息不存在，请检查Cache/LoginInfo");
			return ;
		}
		authRet.open_id = string.Empty;
		authRet.imsdk_open_id = loinInfo[0];
		string accesstoken = loinInfo[1];
		// The expiry here is a fixed value, whereas LoginAuthRes takes GuidTokenExpire from the
		// SDK result.
		ulong expiredtime = 1431073498;
		byte[] tokenBytes = StringUtility.StringToUTF8Bytes(accesstoken);
		authRet.tokens = new WGPlatform.AuthToken[10];
		authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
		WGPlatform.LastSelectedPlat = WGPlatform.ePlat.FACEBOOK;
		
		//测试用，注释掉这个会失败
		if (_callback != null)
		{
			// A success result carrying the file's openid is created, so the callback runs just as
			// it would after an SDK login.
			IMLoginResult result = new IMLoginResult();
			result.RetCode = (int)IMRetCode.eIMRetCode_Success;
			result.OpenId = loinInfo[0];
			_callback(result, authRet);
		}
	}
	
	/// <summary>
	/// On success the AuthRet gets the Facebook platform, the SDK's GuidToken as access token with
	/// its expiry, and the openid as user_id, and LastSelectedPlat is set. On failure a blank
	/// AuthRet goes to the callback.
	/// </summary>
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes(iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId);
			
			authRet.platform = (int)WGPlatform.ePlat.FACEBOOK;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
			WGPlatform.LastSelectedPlat = WGPlatform.ePlat.FACEBOOK;
		}
		
		// The callback receives the SDK result unchanged, with its RetCode and OpenId, whatever
		// the outcome.
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}

/// <summary>
/// Guest login follows the Facebook flow, but it calls Login without a permission list and tags
/// everything as GUEST.
/// </summary>
public class LoginGuest : LoginBase
{
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		//设置渠道
		IMLogin.Instance.SetChannel("Guest");
		IMLogin.Instance.Login(LoginAuthRes);
	}
	
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		authRet.pf = ssUtil.Pf;// 渠道平台（安卓 openchannel 应用宝）
		authRet.pf_key = "pfkey";
		authRet.platform = (int)WGPlatform.ePlat.GUEST;
		
		//获取登录信息openid,accesstoken,expire,认为等于LoginInfo.txt
		string[] loinInfo = getLoginInfo(WGPlatform.ePlat.GUEST);
		if (loinInfo == null)
		{
			Debug.LogError("Guest渠道登录信息不存在，请检查Cache/LoginInfo");
			return ;
		}
		authRet.open_id = string.Empty;
		authRet.imsdk_open_id = loinInfo[0];
		string accesstoken = loinInfo[1];
		// The Guest, Lanmeza and Zalo results built from LoginInfo.txt share one fixed expiry
		// value, while Facebook and WeChat share another.
		ulong expiredtime = 288423;
		byte[] tokenBytes = StringUtility.StringToUTF8Bytes(accesstoken);
		authRet.tokens = new WGPlatform.AuthToken[10];
		authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
		WGPlatform.LastSelectedPlat = WGPlatform.ePlat.GUEST;
		
		//测试用，注释掉这个会失败
		if (_callback != null)
		{
			IMLoginResult result = new IMLoginResult();
			result.RetCode = (int)IMRetCode.eIMRetCode_Success;
			result.OpenId = loinInfo[0];
			_callback(result, authRet);
		}
	}
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes (iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId);
			
			authRet.platform = (int)WGPlatform.ePlat.GUEST;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
			WGPlatform.LastSelectedPlat = WGPlatform.ePlat.GUEST;
		}
		
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}

/// <summary>
/// Chooses the login class by name at run time and keeps the last one created.
/// </summary>
public class LoginManager
{
	static LoginBase _instance = null;
	public static LoginBase GetInstance(LoginType typeEnum)
	{
		// Assembly.CreateInstance looks up the enum member's name as a type in this assembly, so
		// each LoginType member must be spelled exactly like its class, such as LoginFB. An
		// unmatched name yields null. Each call replaces the shared _instance.
		_instance = (LoginBase)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(typeEnum.ToString());
		return _instance;
	}
	
	public static void StartLogin(LoginType typeEnum, LoginBase.afterLoginCallback callback)
	{
		// When the name matched no class, _instance is null, StartLogin does nothing, and the
		// callback is never invoked.
		GetInstance(typeEnum);
		if (_instance != null)
			_instance.LoginStart(callback);
	}
}
/// <summary>
/// Lanmeza login requires the app: when it is missing, this opens the store page and shows the login
/// button again instead of logging in.
/// </summary>
public class LoginLanmeza : LoginBase
{
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		
		IMLogin.Instance.SetChannel("Lanmeza");
		// The stored callback is not invoked in the not-installed branch; the login button is
		// shown so the user can try again.
		if(WGPlatform.Instance.WGIsPlatformInstalled(WGPlatform.ePlat.LANMEZA))
		{
			IMLogin.Instance.Login(LoginAuthRes);
		}		
		else
		{
			WGPlatform.Instance.OpenLanmezaPageinStore();
			MenuLoading.ReleaseObject();
			ViewSplash.Instance.ShowLoginButton();
		}
	}
	
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		
		authRet.pf = "YOUR_LANMEZA_PF";
		authRet.pf_key = "pfkey";
		authRet.platform = (int)WGPlatform.ePlat.LANMEZA;
		
		//获取登录信息openid,accesstoken,expire,认为等于LoginInfo.txt
		string[] loinInfo = getLoginInfo(WGPlatform.ePlat.LANMEZA);
		if (loinInfo == null)
		{
			Debug.LogError("VIBER渠道登录信息不存在，请检查Cache/LoginInfo");
			return ;
		}
		authRet.open_id = string.Empty;
		authRet.imsdk_open_id = loinInfo[0];
		string accesstoken = loinInfo[1];
		byte[] tokenBytes = StringUtility.StringToUTF8Bytes(accesstoken);
		ulong expiredtime = 288423;
		authRet.tokens = new WGPlatform.AuthToken[10];
		authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
		WGPlatform.LastSelectedPlat = WGPlatform.ePlat.LANMEZA;
		
		//测试用，注释掉这个会失败
		if (_callback != null)
		{
			IMLoginResult result = new IMLoginResult();
			result.RetCode = (int)IMRetCode.eIMRetCode_Success;
			result.OpenId = loinInfo[0];
			_callback(result, authRet);
		}	
	}
	
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes(iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId);
			
			authRet.platform = (int)WGPlatform.ePlat.LANMEZA;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
			WGPlatform.LastSelectedPlat = WGPlatform.ePlat.LANMEZA;
		}
		
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}

public class LoginWX : LoginBase
{
	public LoginWX()
	{
		
	}
	
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		IMLogin.Instance.SetChannel("WeChat");
		IMLogin.Instance.Login(LoginAuthRes);
	}
	
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		authRet.pf = ssUtil.Pf;// 渠道平台（安卓 openchannel 应用宝）
		authRet.pf_key = "pfkey";
		authRet.platform = (int)WGPlatform.ePlat.WX;
		
		//获取登录信息openid,accesstoken,expire,认为等于LoginInfo.txt
		string[] loinInfo = getLoginInfo(WGPlatform.ePlat.WX);
		if (loinInfo == null)
		{
			Debug.LogError("WX渠道登录信息不存在，请检查Cache/LoginInfo");
			return ;
		}
		authRet.open_id = string.Empty;
		authRet.imsdk_open_id = loinInfo[0];
		string accesstoken = loinInfo[1];
		ulong expiredtime = 1431073498;
		byte[] tokenBytes = StringUtility.StringToUTF8Bytes(accesstoken);
		authRet.tokens = new WGPlatform.AuthToken[10];
		authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
		WGPlatform.LastSelectedPlat = WGPlatform.ePlat.WX;
		
		//测试用，注释掉这个会失败
		if (_callback != null)
		{
			IMLoginResult result = new IMLoginResult();
			result.RetCode = (int)IMRetCode.eIMRetCode_Success;
			result.OpenId = loinInfo[0];
			_callback(result, authRet);
		}	
	}
	
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes(iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId);
			
			authRet.platform = (int)WGPlatform.ePlat.WX;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
			WGPlatform.LastSelectedPlat = WGPlatform.ePlat.WX;
		}
		
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}

/// <summary>
/// Zalo login sets its channel and follows the shared flow. On success it also records the channel
/// id that the SDK reports.
/// </summary>
public class LoginZalo : LoginBase
{
	public LoginZalo()
	{
		
	}
	
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		IMLogin.Instance.SetChannel("Zalo");
		IMLogin.Instance.Login(LoginAuthRes);
	}
	
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		authRet.pf = ssUtil.Pf;// 渠道平台（安卓 openchannel 应用宝）
		authRet.pf_key = "pfkey";
		authRet.platform = (int)WGPlatform.ePlat.ZALO;
		
		//获取登录信息openid,accesstoken,expire,认为等于LoginInfo.txt
		string[] loinInfo = getLoginInfo(WGPlatform.ePlat.ZALO);
		if (loinInfo == null)
		{
			Debug.LogError("zalo渠道登录信息不存在，请检查Cache/LoginInfo");
			return ;
		}
		authRet.open_id = string.Empty;
		authRet.imsdk_open_id = loinInfo[0];
		string accesstoken = loinInfo[1];
		byte[] tokenBytes = StringUtility.StringToUTF8Bytes(accesstoken);
		ulong expiredtime = 288423;
		authRet.tokens = new WGPlatform.AuthToken[10];
		authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
		WGPlatform.LastSelectedPlat = WGPlatform.ePlat.ZALO;
		
		//测试用，注释掉这个会失败
		if (_callback != null)
		{
			IMLoginResult result = new IMLoginResult();
			result.RetCode = (int)IMRetCode.eIMRetCode_Success;
			result.OpenId = loinInfo[0];
			_callback(result, authRet);
		}	
	}
	
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes(iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId);
			
			authRet.platform = (int)WGPlatform.ePlat.ZALO;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
			// Only this class stores the SDK's ChannelId, in ssGame.ZaloLoginChannel, for use
			// beyond the login.
			ssGame.ZaloLoginChannel = iMSDKret.ChannelId;
			WGPlatform.LastSelectedPlat = WGPlatform.ePlat.ZALO;
		}
		
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}
/// <summary>
/// Logs in with IMLogin.QuickLogin without setting a channel; the platform is taken from the
/// result's ChannelId.
/// </summary>
public class QuickLogin : LoginBase
{
	public override void LoginStart(afterLoginCallback callback)
	{
		base.LoginStart(callback);
		
		IMLogin.Instance.QuickLogin(LoginAuthRes);
	}
	
	public override void LoginEditorRes()
	{
		base.LoginEditorRes();
		if (_callback != null)
		{
			IMLoginResult result = new IMLoginResult();
			// This path always reports failure, with RetCode -1 and a null AuthRet, so the
			// callback has to handle a null AuthRet.
			result.RetCode = -1;
			_callback(result, null);
		}	
	}
	
	public override void LoginAuthRes(IMLoginResult iMSDKret)
	{
		base.LoginAuthRes(iMSDKret);
		// 登录回调信息
		WGPlatform.AuthRet authRet = new WGPlatform.AuthRet();
		if (iMSDKret.RetCode == (int)IMRetCode.eIMRetCode_Success)
		{
			// Channel ids 10 and 5 map to Lanmeza and Guest; any other id keeps the previous
			// LastSelectedPlat.
			switch (iMSDKret.ChannelId)
			{
			case 10:
				WGPlatform.LastSelectedPlat = WGPlatform.ePlat.LANMEZA;
				break;
			case 5:
				WGPlatform.LastSelectedPlat = WGPlatform.ePlat.GUEST;
				break;
			}
			
			ssLogger.Log("imsdk_openid " + iMSDKret.OpenId + " channel_openid ");
			authRet.flag = 0;
			authRet.desc = "success";
			// The platform is read after the channel switch, so it is either the mapped channel or
			// the earlier selection kept in LastSelectedPlat.
			authRet.platform = (int)WGPlatform.LastSelectedPlat;
			authRet.open_id = iMSDKret.OpenId;
			authRet.imsdk_open_id = iMSDKret.OpenId;
			// An empty OpenId returns here before any token is set, and the callback is then not
			// called at all for this result.
			if (string.IsNullOrEmpty(iMSDKret.OpenId))
				return;
			string token = iMSDKret.GuidToken;
			byte[] tokenBytes = StringUtility.StringToUTF8Bytes(token);
			ulong expiredtime = iMSDKret.GuidTokenExpire;
			authRet.tokens = new WGPlatform.AuthToken[10];
			authRet.SetToken(WGPlatform.TokenType.eToken_iMSDK_Access, tokenBytes, expiredtime);
			authRet.user_id = iMSDKret.OpenId;
			authRet.pf = ssUtil.Pf;
			authRet.pf_key = "pfkey";
		}
		
		if (_callback != null)
		{
			_callback(iMSDKret, authRet);
		}
	}
}
