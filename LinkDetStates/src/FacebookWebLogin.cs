/*
 * Runs a browser-based Facebook sign-in. Login makes sure a random hex key exists, opens the login
 * page in the browser with that key, and in the same call starts a coroutine that requests the
 * sign-in result from a second endpoint using the same key. When the JSON reply has a numeric
 * "code" of 0, the coroutine fills a static auth record and passes it to the callback. Otherwise
 * the callback receives null. Instance creates a GameObject carrying this component on first use
 * and returns the same component afterwards.
 */
using UnityEngine;
using System.Collections;

public class FacebookWebAuthRes
{
	public string openid;
	public string accessToken;
	public uint   expire;
	
	public FacebookWebAuthRes(){}
	
	public override string ToString ()
	{
		return "web login openid : " + openid + ", token : " + accessToken + ", expire : " + expire;
	}
}

public class FacebookWebLogin : MonoBehaviour
{
	/// <summary>
	/// Static, so every component shares one record, and a later login overwrites the fields of the
	/// object that earlier callbacks received.
	/// </summary>
	private static FacebookWebAuthRes auth = null;
	
	public  string loginID = string.Empty;
	private bool authFlag = false;
	private OnFacebookLogin callback = null;
	
	private static FacebookWebLogin instance = null;
	
	private string loginUrl = "https://game-web.example/php/facebook/facebook-web-login.html";
	private string getLoginDataUrl = "https://game-web.example/php/facebook/get-user-data.php";
	
	public static FacebookWebLogin Instance
	{
		get
		{
			if(instance)
			{
				return instance;
			}
			
			GameObject go = new GameObject("FacebookWebLogin");
			// AddComponent runs Awake right away, so the shared auth record exists before Login
			// can use it.
			instance = (FacebookWebLogin)go.AddComponent(typeof(FacebookWebLogin));
			return instance;
		}
	}
	
	void Awake()
	{
		if(auth == null)
		{
			auth = new FacebookWebAuthRes();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if(loginID.Length <= 0)
		{
			loginID = NewLoginID();
		}
	}
	
	/// <summary>
	/// Draws 16 bytes from the crypto RNG; BitConverter writes them as "AB-01-…", so dropping the
	/// dashes and lowercasing gives 32 hex characters, e.g. 0xAB,0x01 becomes "ab01".
	/// </summary>
	static string NewLoginID()
	{
		byte[] bytes = new byte[16];
		System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
		rng.GetBytes(bytes);
		return System.BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
	}
	
	public void Login(OnFacebookLogin callback)
	{
		if(loginID.Length <= 0)
		{
			loginID = NewLoginID();
		}
		
		// The key query parameter ties the browser session to the later data request, which sends
		// the same key.
		Application.OpenURL(loginUrl + "?key=" + loginID);
		StartCoroutine( loginWithCallback(callback) );
	}
	
	IEnumerator loginWithCallback( OnFacebookLogin callback )
	{
		WWW www = new WWW(getLoginDataUrl + "?key=" + loginID);
		yield return www;
		
		JSONObject res = new JSONObject(www.text, false);
		// On a transport error the callback gets null and the coroutine stops before the reply is
		// read.
		if(www.error != null && www.error.Length > 0)
		{
			// error
			
			Debug.LogError("get web login data failed!");
			if(callback != null)
			{
				callback( null );
			}
			
			yield break;
		}
		
		// 成功取得 facebook user data
		if(res["code"].type == JSONObject.Type.NUMBER && res["code"].n == 0)
		{
			authFlag = true;
			
			auth.openid = res["data"]["openid"].str;
			auth.accessToken = res["data"]["access_token"].str;
			// The expiry arrives as a JSON string; uint.Parse throws on anything that is not an
			// unsigned integer, which ends the coroutine before the callback runs.
			auth.expire = uint.Parse( res["data"]["expire"].str );
			
			if(callback != null)
			{
				callback( auth );
			}
		}
		else
		{
			Debug.Log("code : " + res["code"] + ", message : " + res["message"] + ", data : " + res["data"] );
			
			Debug.LogError("get web login data failed!");
			if(callback != null)
			{
				callback( null );
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
