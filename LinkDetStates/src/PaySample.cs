/*
 * A Unity test screen that drives the iMSDK payment API from on-screen buttons and shows what each
 * pay callback returns. Start initializes login and registers six pay callbacks, each of which
 * writes its result into its own string field. OnGUI draws a column of buttons that initialize
 * payment, switch channel, prepare, and query products or pay, then draws labels showing those
 * fields. Payment initialization waits for the "initailize" button, so callback registration in
 * Start always comes first. The content builders read the current login result on every call, so
 * their OpenId, OpenKey and Pf follow whatever login state exists at the time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tencent.iMSDK;

public class PaySample : MonoBehaviour {
	/// <summary>
	/// Set by the "switch channel" button and shown on the first label; it stays empty until that
	/// button is pressed.
	/// </summary>
	private string currentChannel = string.Empty;
	private string registerInfo = string.Empty;
	private string orderInfo = string.Empty;
	private string purchaseInfo = string.Empty;
	/// <summary>
	/// Written by PayCallback and also by the UJoy and Midas callbacks, so the label shows
	/// whichever of them ran last.
	/// </summary>
	private string payInfo = string.Empty;
	private string distributeInfo = string.Empty;
	private string errorInfo = string.Empty;
	/// <summary>
	/// Assigned in Start and passed to IMSDKApi.Pay.Initialize when the "initailize" button is
	/// pressed.
	/// </summary>
	private string androidGooglePublicKey = string.Empty;
	
	/// <summary>
	/// Runs once before the first OnGUI, so login is initialized and every callback is registered
	/// before any button can start a pay request.
	/// </summary>
	void Start() {
		IMLog.setLevel (IMLog.Level.Log);
		IMSDKApi.Login.Initialize();
		
	    androidGooglePublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAqPkrpjDXsrTunpI26SVC184ltxlcL7Bsu0jgQ2yxTjKPzGhoRgl+6kur//WqR/AHZ7t/3U/GhnWFH9V+kZGrgHWw8oJQrYW2GcUqJQAXA21LyZ4eIkBptfII4UkkTz+9YTANBRZ6joa+FimLcdQLXp5dNLytNBLp0fYNmHHe5DJP3SYIUMNzhDpFWHuIHR8uK14WtJWW/VglJCx3uEjv0TBk+DFZCARTjkxHvO6nVJ0h9CYBlyYX6ZaeEky9L/FD+pqnpQ8JYOu40JVzNWj+YWppVKL+OzPt7Ec2r9cdsOneC1urJnzM5ywq8YlO7i6Zba0fWVkvRq8ABi8BrZuI3wIDAQAB";
		
		// Each delegate only formats the result into its field; the display updates on the next
		// OnGUI pass.
		IMSDKApi.Pay.SetRegisterCallback(new IMPay.PayCallback(RegisterCallback));
		IMSDKApi.Pay.SetOrderCallback(new IMPay.PayCallback(OrderCallback));
		IMSDKApi.Pay.SetPurchaseCallback(new IMPay.MidasGooglePayCallback(PurchaseCallback));
		IMSDKApi.Pay.SetPayCallback(new IMPay.PayCallback(PayCallback));
		IMSDKApi.Pay.SetDistributeCallback(new IMPay.PayCallback(DistributeCallback));
		IMSDKApi.Pay.SetErrorCallback(new IMPay.PayCallback(ErrorCallback));
	}
	
	/// <summary>
	/// Each result callback builds the same layout: a heading, RetCode, ErrorMsg, then the SDK's
	/// own ToUnityString dump, joined with newlines.
	/// </summary>
	void RegisterCallback(IMPayResult result) {
		registerInfo = "register result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}
	
	void OrderCallback(IMPayResult result) {
		orderInfo = "order result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}
	
	void PurchaseCallback(IMMidasGooglePayResult result) {
		purchaseInfo = "purchase result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}
	
	void DistributeCallback(IMPayResult result) {
		distributeInfo = "distribute result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}

	void PayCallback(IMPayResult result) {
		payInfo = "pay result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}
	
	void ErrorCallback(IMPayResult result) {
		errorInfo = "error result :\n ret code : " + result.RetCode + "\n ret msg : " + result.ErrorMsg + "\n " + result.ToUnityString();
	}

    /// <summary>
    /// Records only the return code, with no message or details.
    /// </summary>
    private void UJoyPayCallback(IMUJoyPayResult result)
    {
        payInfo = "return code " + result.RetCode;
    }

    private void UJoyProductsCallback(IMUJoyProductResult result)
    {
        payInfo = "return code " + result.RetCode;
    }

	private void MidasPayCallback(IMMidasPayResult result) {
		payInfo = "return code " + result.RetCode;
	}

	/// <summary>
	/// Returns the SDK-built pf string when the stored login result's RetCode equals 1, and the
	/// fixed "99999" for any other code.
	/// </summary>
	private string GetIMSDKPf() {
		// GetLoginResult is called again inside the branch, so both reads must refer to the same
		// login for OpenId to match the checked code.
		if (IMSDKApi.Login.GetLoginResult().RetCode == 1) {
			return IMSDKApi.Pay.GetPf(IMSDKApi.Login.GetLoginResult().OpenId,
			                          "2001", "2011", "AppCode");
		} else {
			return "99999";
		}
	}

	/// <summary>
	/// Builds one Android pay request from fixed sample values plus the current login's OpenId and
	/// GuidToken; needUI defaults to false.
	/// </summary>
	private IMPayContent GetAndroidPayContent(bool needUI = false) {
		IMPayContent content = new IMPayContent ();
        content.AppId = "YOUR_OFFER_ID";
		content.OpenId = IMSDKApi.Login.GetLoginResult().OpenId;
		content.OpenKey = IMSDKApi.Login.GetLoginResult().GuidToken;
		content.SessionId = "hy_gameid";
        content.SessionType = "st_dummy";
		content.ZoneId = "1";
		content.Pf = GetIMSDKPf ();
		content.PfKey = "pfKey";
		content.ProductId = "midas_product_1";
		content.ResId = "unipay_abroad_iconload";
		content.Country = "CN";
		content.CurrencyType = "CNY";

		// With needUI true, Extend holds the JSON form of a one-entry dictionary,
		// {"showChannel":"all"}; otherwise Extend is left unset.
		if (needUI) {
			Dictionary<string, string> extend = new Dictionary<string, string> ();
			extend.Add ("showChannel", "all");
			content.Extend = MiniJSON.Json.Serialize (extend);
		}

		return content;
	}

	/// <summary>
	/// Same sample values as GetAndroidPayContent, but as an IMMidasPayContent with OfferId in
	/// place of AppId and no Extend.
	/// </summary>
	private IMMidasPayContent GetMidasAndroidPayContent() {
		return new IMMidasPayContent () {
            OfferId = "YOUR_OFFER_ID",
			OpenId = IMSDKApi.Login.GetLoginResult().OpenId,
			OpenKey = IMSDKApi.Login.GetLoginResult().GuidToken,
			SessionId = "hy_gameid",
            SessionType = "st_dummy",
			ZoneId = "1",
			Pf = GetIMSDKPf (),
			PfKey = "pfKey",
			ProductId = "midas_product_1",
			ResId = "unipay_abroad_iconload",
			Country = "CN",
			CurrencyType = "CNY"
		};
	}

	/// <summary>
	/// Unlike the other builders this one sets ProductType to "0" and leaves ProductId, ResId,
	/// Country and CurrencyType unset.
	/// </summary>
	private IMMidasPayContent GetIOSPayContent() {
		return new IMMidasPayContent () {
            OfferId = "YOUR_OFFER_ID",
			OpenId = IMSDKApi.Login.GetLoginResult().OpenId,
			OpenKey = IMSDKApi.Login.GetLoginResult().GuidToken,
			SessionId = "hy_gameid",
            SessionType = "st_dummy",
			ProductType = "0",
			Pf = GetIMSDKPf (),
			PfKey = "pfKey",
			ZoneId = "1"
		};
	}

	/// <summary>
	/// Matches GetMidasAndroidPayContent except that CurrencyType is not set.
	/// </summary>
	private IMMidasPayContent GetMidasIOSPayContent() {
		return new IMMidasPayContent () {
            OfferId = "YOUR_OFFER_ID",
			OpenId = IMSDKApi.Login.GetLoginResult().OpenId,
			OpenKey = IMSDKApi.Login.GetLoginResult().GuidToken,
			SessionId = "hy_gameid",
            SessionType = "st_dummy",
			ZoneId = "1",
			Pf = GetIMSDKPf (),
			PfKey = "pfKey",
			ProductId = "midas_product_1",
			ResId = "unipay_abroad_iconload",
			Country = "CN"
		};
	}

	/// <summary>
	/// Unity may call this several times per frame, so every button and label is rebuilt each time
	/// and pos restarts at 10.
	/// </summary>
	private void OnGUI() {
        int width = Screen.width;
        int height = Screen.height / 20;
        int pos = 10;
        // Rows are spaced 10% taller than a button, for example Screen.height 800 gives height 40
        // and interval 44.
        int interval = Convert.ToInt32(height * 1.1);

		if (GUI.Button(new Rect(0, pos, width, height), "Main Menu")) {
			Application.LoadLevel("GSDKTester");
		}
		pos += interval;
		// Sets up payment with the stored key, then selects the "test" environment and turns on
		// debug logging.
		if (GUI.Button(new Rect(0, pos, width, height), "initailize")) {
			IMLog.Log("google public key : " + androidGooglePublicKey);
			IMSDKApi.Pay.Initialize(androidGooglePublicKey);
			IMSDKApi.Pay.SetEnv("test");
			IMSDKApi.Pay.EnableDebugLog(true);
		}
		pos += interval;
		// Asks PayChannels for the next channel, stores it for the label, passes it to the SDK and
		// then sets the IDC to "hk".
		if (GUI.Button(new Rect(0, pos, width, height), "switch channel")) {
			currentChannel = PayChannels.Instance.SwitchChannel();
			IMSDKApi.Pay.SetChannel(currentChannel);
			IMPay.Instance.SetIDC("hk");

		}
        pos += interval;
		// Each field is copied from a separately built GetAndroidPayContent, so the login result
		// and GetIMSDKPf are read again for every field.
		if (GUI.Button(new Rect(0, pos, width, height), "Prepare")) {
			IMPayPrepareContent content = new IMPayPrepareContent();
			content.AppId = GetAndroidPayContent().AppId;
			content.OpenId = GetAndroidPayContent().OpenId;
			content.OpenKey = GetAndroidPayContent().OpenKey;
			content.SessionId = GetAndroidPayContent().SessionId;
			content.SessionType = GetAndroidPayContent().SessionType;
			content.Pf = GetAndroidPayContent().Pf;
			content.PfKey = GetAndroidPayContent().PfKey;
			content.ZoneId = GetAndroidPayContent().ZoneId;

			IMSDKApi.Pay.Prepare(content);
		}
		pos += interval;
		if (GUI.Button(new Rect(0, pos, width, height), "midas pay")) {
			IMMidasPayContent content = GetMidasAndroidPayContent();
		}
		pos += interval;
		// The product list passed to GetProducts is newly created and has no entries added.
		if (GUI.Button(new Rect(0, pos, width, height), "midas get products")) {
			IMMidasPayContent content = GetMidasAndroidPayContent();
			List<IMMidasPayContent> productList = new List<IMMidasPayContent>();
			IMSDKApi.Pay.GetProducts(productList, new IMPay.MidasPayCallback(MidasPayCallback));
		}
		pos += interval;
		if (GUI.Button(new Rect(0, pos, width, height), "midas get mp")) {
			IMMidasPayContent content = GetMidasAndroidPayContent();
		}
		pos += interval;
        // Sends a UJoy pay request built entirely from fixed sample strings; the result arrives in
        // UJoyPayCallback.
        if (GUI.Button(new Rect(0, pos, width, height), "37wan pay"))
        {
            IMUJoyPayContent content = new IMUJoyPayContent();
            content.Count = "100";
            content.OutOrderId = "2222";
            content.Price = "10";
            content.ProductId = "1111";
            content.RequestCode = "1111111";
            content.RoleId = "1010101";
            content.RoleLevel = "10";
            content.RoleName = "Godlike";
            content.ServerId = "10";

            IMSDKApi.Pay.Pay(content, new IMPay.UJoyPayCallback(UJoyPayCallback));
        }
        pos += interval;
        if (GUI.Button(new Rect(0, pos, width, height), "37wan products"))
        {
            // Adds two SKU ids to the SkuList of a new IMUJoySkuContent before requesting their
            // product data.
            IMUJoySkuContent content = new IMUJoySkuContent();
            content.SkuList.Add("111111");
            content.SkuList.Add("222222");

            IMSDKApi.Pay.GetProducts(content, new IMPay.UJoyProductCallback(UJoyProductsCallback));
        }

		// The result labels continue the same column below the buttons, one interval apart, each
		// given a height of 200.
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), "channel : " + currentChannel);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), registerInfo);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), orderInfo);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), purchaseInfo);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), payInfo);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), distributeInfo);
		pos += interval;
		GUI.Label(new Rect(0, pos, width, 200), errorInfo);
	}
}
