/*
 * Runs in-app purchases through the Tencent iMSDK pay module, with one PayBase subclass per
 * channel: Google via Boku, Google via Lanmeza, Zalo, and an SDK-free stub for the Unity editor.
 * PayManager lazily creates a single GoogleLanmezaPay and routes InitPurchase, prepare and
 * ClickBuyTrophy to it, in that order. Init configures the shared IMPay singleton and prepares the
 * session from the login result. Prepare builds a request with the fixed fields, and Pay adds the
 * item fields and submits it. SDK results come back through handlers that record analytics events
 * and timers, may rewrite the return code, and forward the result to the caller's callback stored
 * in PayBase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Tencent.iMSDK;

/// <summary>
/// Google谷歌支付
/// </summary>
public class GoogleBokuPay : PayBase
{
    /// <summary>
    /// Offer id that Init sends in the prepare data and Prepare puts in every pay request.
    /// </summary>
    public const string AppId = "YOUR_BOKU_OFFER_ID";
	/// <summary>
	/// Created by Prepare and completed by Pay; it stays null until Prepare runs, so calling Pay
	/// first throws at the ResId assignment.
	/// </summary>
	private IMPayContent content = null;

	public GoogleBokuPay(){}

    /// <summary>
    /// Sets key, environment, channel and IDC on the shared IMPay singleton, then prepares a
    /// session with the current login's open id and inner token, so LoginInfo must already hold an
    /// auth result.
    /// </summary>
    public override void Init()
    {
		IMSingleton<IMPay>.Instance.Initialize("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetChannel("MidasGoogle");
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);
		
		IMPayPrepareContent prepareData = new IMPayPrepareContent();
		prepareData.AppId = AppId;
		prepareData.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
		prepareData.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
		prepareData.SessionId = "hy_gameid";
		prepareData.SessionType = "st_dummy";
        prepareData.Pf = ssUtil.Pf;
		prepareData.PfKey = "pfkey";
		prepareData.ZoneId = "1";

		IMSingleton<IMPay>.Instance.Prepare(prepareData);
    }

    /// <summary>
    /// Each call replaces the previous request. Quantity is fixed at 1, the country comes from the
    /// player's country, and the currency comes from a fixed config country.
    /// </summary>
    public override void Prepare()
	{
		content = new IMPayContent();
		String openId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
		
		content.AppId = AppId;
        content.ProductType = (int)IMGooglePayConfig.PRODUCT_TYPE_BOKU;
		content.VarItem = "1";
		content.Country = ssUtil.CountryISOName((Protocol.ENMCOUNTRY)ssPlayerInfo.playerCountry);
		content.CurrencyType = ssUtil.CountryCurrency((Protocol.ENMCOUNTRY)IMGooglePayConfig.COUNTRY_LANMEZA);
		content.Quantity = 1;
		content.IsDepositGameCoin = IMGooglePayConfig.IS_DEPOSIT_GAMECOIN;
		content.OpenId = openId;
		content.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        content.Pf = ssUtil.Pf;
		content.PfKey = "pfkey";
		content.SessionId = "hy_gameid";
		content.SessionType = "st_dummy";
        content.ZoneId = "1";
	}

    /// <summary>
    /// A null callback keeps the one stored by an earlier call. Only ResId, PayItem, ProductId and
    /// Extend change per item, so one Prepare can serve several purchases. The product id is
    /// lowercased, so "Gem_100" is sent as "gem_100".
    /// </summary>
    public override void Pay(ProductInfo item, afterPurchaseCallback callback, bool show = false)
    {
		if (callback != null)
		{
			this._callback = callback;
		}

        content.ResId = "unipay_abroad_iconzuan";
        content.PayItem = item.Money;
		content.ProductId = item.ProductId.ToLower();


		//上架版本 不弹出支付选择
		if (show){
            // With show true the SDK is asked to show all payment channels; otherwise none are
            // shown.
            content.Extend = "{\"showChannel\":\"all\"}";
		} else {
            content.Extend = "{\"showChannel\":\"nothing\"}";
		}
		// Environment, channel and IDC are applied again on the shared singleton right before
		// paying, so the values current at this moment are the ones in effect for the request.
		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetChannel("MidasGoogle");
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);

		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);
		IMSingleton<IMPay>.Instance.EnableDebugLog(false);

		// All six handlers are registered before every Pay so that results from the singleton
		// reach this instance's methods and its stored callback.
		IMSingleton<IMPay>.Instance.SetRegisterCallback(PayInitCallback);
		IMSingleton<IMPay>.Instance.SetOrderCallback(PaySetOrderCallback);
		IMSingleton<IMPay>.Instance.SetPayCallback(PayCallback);
		IMSingleton<IMPay>.Instance.SetDistributeCallback(PaySetDistributeCallback);
		IMSingleton<IMPay>.Instance.SetErrorCallback(PayErrorCallback);
		IMSingleton<IMPay>.Instance.SetPurchaseCallback(PurchaseCallback);

		IMSingleton<IMPay>.Instance.Pay(content);
    }

	/// <summary>
	/// On success the result is only logged; the caller hears from this stage only on failure.
	/// </summary>
	void PayInitCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase init success");
		} else if (_callback != null) {
            _callback(result);
		}
	}

	/// <summary>
	/// Order success records an analytics event, stops the click timer and starts two timers.
	/// PayCallback later ends only the one that matches the payment outcome.
	/// </summary>
	void PaySetOrderCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase set order success");

            //tda
            TransScr.ReportEvent("buy_diamond_order_success");
			TransScr.TrackEventEnd("buy_diamond_click_time");
			TransScr.TrackEventBegin("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_order_fail_time");

		} else if (_callback != null) {
			_callback(result);
		}
	}

	/// <summary>
	/// Swaps return codes 0 and 1 before forwarding, so callers see 1 for a successful payment that
	/// needs delivery. The result object is changed in place, and it is forwarded on every path.
	/// </summary>
	void PayCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("payment pay success");

			TransScr.ReportEvent("buy_diamond_pay_success");

            TransScr.TrackEventEnd("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_pay_success_time");
			TransScr.TrackEventBegin("buy_diamond_pay_fail_time");

			result.RetCode = 1;  //需要发货;
        } else {
            TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg);
			TransScr.TrackEventEnd("buy_diamond_order_fail_time");

			// Example: SDK code 0 reaches the caller as 1, SDK code 1 reaches it as 0, and any
			// other code such as -1 passes through unchanged.
			if (result.RetCode == 1) {
				result.RetCode = 0;
			}
		}

		if (_callback != null) {
			_callback(result);
		}
	}

	/// <summary>
	/// Forwards both outcomes with their codes unchanged, after ending the pay timer that
	/// PayCallback started and that matches this outcome.
	/// </summary>
	void PaySetDistributeCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {

			TransScr.TrackEventEnd("buy_diamond_pay_success_time");
			TransScr.ReportEvent("buy_diamond_success");
		} else {

			TransScr.TrackEventEnd("buy_diamond_pay_fail_time");
			TransScr.ReportEventAndErrorMsg("buy_diamond_failure", result.RetCode.ToString(), result.ErrorMsg);
        }

		if (_callback != null) {
			_callback(result);
		}
	}

    /// <summary>
    /// Same shape as PayInitCallback: success is only logged, and failures go to the caller.
    /// </summary>
    void PayErrorCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase error success");
		} else if (_callback != null) {
			_callback(result);
		}

	}
	/// <summary>
	/// Records the same analytics as PayCallback, but RetCode is forwarded unchanged. Here 0 still
	/// means success, unlike the rewritten code that PayCallback passes on.
	/// </summary>
	void PurchaseCallback(IMMidasGooglePayResult result)
	{

		if (result.RetCode == 0) {
			TransScr.ReportEvent("buy_diamond_pay_success");

			TransScr.TrackEventEnd("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_pay_success_time");
			TransScr.TrackEventBegin("buy_diamond_pay_fail_time");

		} else {
			TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg);

			TransScr.TrackEventEnd("buy_diamond_order_fail_time");
		}

		if (_callback != null) {
			_callback(result);
		}
	}
}

/// <summary>
/// Same flow as GoogleBokuPay, with its own offer id, public key and product type; this is the
/// channel PayManager instantiates.
/// </summary>
public class GoogleLanmezaPay : PayBase
{
    public const string AppId = "YOUR_LANMEZA_OFFER_ID";
	private IMPayContent content = null;

	public GoogleLanmezaPay(){}

    public override void Init()
    {
        IMSingleton<IMPay>.Instance.Initialize("YOUR_LANMEZA_GOOGLE_PLAY_PUBLIC_KEY");
        IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
        IMSingleton<IMPay>.Instance.SetChannel("MidasGoogle");
        IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);

        IMPayPrepareContent prepareData = new IMPayPrepareContent();
        prepareData.AppId = AppId;
        prepareData.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        prepareData.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        prepareData.SessionId = "hy_gameid";
        prepareData.SessionType = "st_dummy";
        prepareData.Pf = ssUtil.Pf;
        prepareData.PfKey = "pfkey";
        prepareData.ZoneId = "1";

        IMSingleton<IMPay>.Instance.Prepare(prepareData);
    }

    public override void Prepare()
	{
		content = new IMPayContent();
		String openId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;

        content.AppId = AppId;
        // PRODUCT_TYPE_LANMEZA is the only request field that differs from the Boku Prepare, apart
        // from AppId.
        content.ProductType = (int)IMGooglePayConfig.PRODUCT_TYPE_LANMEZA;
        content.VarItem = "1";
        content.Country = ssUtil.CountryISOName((Protocol.ENMCOUNTRY)ssPlayerInfo.playerCountry);
        content.CurrencyType = ssUtil.CountryCurrency((Protocol.ENMCOUNTRY)IMGooglePayConfig.COUNTRY_LANMEZA);
        content.Quantity = 1;
        content.IsDepositGameCoin = IMGooglePayConfig.IS_DEPOSIT_GAMECOIN;
        content.OpenId = openId;
        content.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        content.Pf = ssUtil.Pf;
        content.PfKey = "pfkey";
        content.SessionId = "hy_gameid";
        content.SessionType = "st_dummy";
        content.ZoneId = "1";
    }

    public override void Pay(ProductInfo item, afterPurchaseCallback callback, bool show = false)
    {
        if (callback != null)
        {
            this._callback = callback;
        }

        content.ResId = "unipay_abroad_iconzuan";
        content.PayItem = item.Money;
		content.ProductId = item.ProductId.ToLower();


		//上架版本 不弹出支付选择
		if (show){
            content.Extend = "{\"showChannel\":\"all\"}";
		} else {
            content.Extend = "{\"showChannel\":\"nothing\"}";
		}
		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetChannel("MidasGoogle");
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);

		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);
		IMSingleton<IMPay>.Instance.EnableDebugLog(false);

		IMSingleton<IMPay>.Instance.SetRegisterCallback(PayInitCallback);
		IMSingleton<IMPay>.Instance.SetOrderCallback(PaySetOrderCallback);
		IMSingleton<IMPay>.Instance.SetPayCallback(PayCallback);
		IMSingleton<IMPay>.Instance.SetDistributeCallback(PaySetDistributeCallback);
		IMSingleton<IMPay>.Instance.SetErrorCallback(PayErrorCallback);
		IMSingleton<IMPay>.Instance.SetPurchaseCallback(PurchaseCallback);

		IMSingleton<IMPay>.Instance.Pay(content);
    }

	void PayInitCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase init success");
		} else if (_callback != null) {
            _callback(result);
		}
	}

	void PaySetOrderCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase set order success");

            //tda
            TransScr.ReportEvent("buy_diamond_order_success");
			TransScr.TrackEventEnd("buy_diamond_click_time");
			TransScr.TrackEventBegin("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_order_fail_time");

		} else if (_callback != null) {
			_callback(result);
		}
	}

	void PayCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("payment pay success");

			TransScr.ReportEvent("buy_diamond_pay_success");

			TransScr.TrackEventEnd("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_pay_success_time");
			TransScr.TrackEventBegin("buy_diamond_pay_fail_time");

			// Same 0/1 swap as the Boku PayCallback: SDK success 0 is handed on as 1, and SDK code
			// 1 becomes 0.
			result.RetCode = 1;  //需要发货;
		} else {

			TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg);

			TransScr.TrackEventEnd("buy_diamond_order_fail_time");

			if (result.RetCode == 1) {
				result.RetCode = 0;
			}
		}

		if (_callback != null) {
			_callback(result);
		}
	}

	void PaySetDistributeCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {

			TransScr.TrackEventEnd("buy_diamond_pay_success_time");
			TransScr.ReportEvent("buy_diamond_success");
		} else {

			TransScr.TrackEventEnd("buy_diamond_pay_fail_time");
			TransScr.ReportEventAndErrorMsg("buy_diamond_failure", result.RetCode.ToString(), result.ErrorMsg);
        }

		if (_callback != null) {
			_callback(result);
		}
	}

    void PayErrorCallback(IMPayResult result)
	{
		if (result.RetCode == 0) {
			ssLogger.Log("purchase error success");
		} else if (_callback != null) {
			_callback(result);
		}

	}
	/// <summary>
	/// RetCode is forwarded without the swap that PayCallback applies.
	/// </summary>
	void PurchaseCallback(IMMidasGooglePayResult result)
	{

		if (result.RetCode == 0) {
			TransScr.ReportEvent("buy_diamond_pay_success");

            TransScr.TrackEventEnd("buy_diamond_order_succ_time");
			TransScr.TrackEventBegin("buy_diamond_pay_success_time");
			TransScr.TrackEventBegin("buy_diamond_pay_fail_time");
			
		} else {			
			TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg);

            TransScr.TrackEventEnd("buy_diamond_order_fail_time");
        }

		if (_callback != null) {
			_callback(result);
		}
	}
}

/// <summary>
/// Holds the caller's callback shared by all channels; the base methods do nothing except store a
/// non-null callback in Pay.
/// </summary>
public class PayBase
{    
    /// <summary>
    /// Every result type passed to this delegate in this file is accepted as an IMResult.
    /// </summary>
    public delegate void afterPurchaseCallback(IMResult result);
	protected afterPurchaseCallback _callback;

    public PayBase(){}
    public virtual void Init(){}
    public virtual void Prepare(){}
    public virtual void Pay(ProductInfo item, afterPurchaseCallback callback, bool show = false)
    {

		if (callback != null) {
			this._callback = callback;
		}
    }
}

/// <summary>
/// Makes no SDK calls: Pay only stores the callback and always passes show as false.
/// </summary>
public class PayInUnity : PayBase
{
    public PayInUnity(){}
    
    public override void Init(){ 
		base.Init();
	}
    public override void Prepare(){
		base.Prepare();
	}
    
    public override void Pay(ProductInfo item, afterPurchaseCallback callback, bool show = false) {
        base.Pay(item, callback, false);
    }
         
    /// <summary>
    /// An iterator, so it does nothing until a MonoBehaviour runs it as a coroutine. After the
    /// delay it reports RetCode 1, the code PayCallback gives callers for a paid purchase. It
    /// invokes the callback argument, not the stored _callback.
    /// </summary>
    public IEnumerator purchaseWaiting(float seconds, afterPurchaseCallback callback){
        yield return new UnityEngine.WaitForSeconds(seconds);
       
        IMPayResult res = new IMPayResult();
        res.RetCode = 1;

        if (callback != null) {
            callback(res);
        }
    }
}

/// <summary>
/// 订单管理
/// </summary>
public class PayManager
{
    public PayManager(){}

    /// <summary>
    /// Shared by all static methods; the first read of Instance creates a GoogleLanmezaPay, which
    /// is kept for the rest of the process.
    /// </summary>
    private static PayBase _instance = null;
	private static PayBase Instance
	{
		get{
			if(_instance == null){
                _instance = new GoogleLanmezaPay();					
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public static void InitPurchase()
	{	
		// Must run before prepare and ClickBuyTrophy, because the channel's Init configures the
		// SDK and the session.
		if (Instance != null) {
			Instance.Init();
		} else {
			ssLogger.Log("Your pay instance is null");
		}
	}

    /// <summary>
    /// 支付前先获取订单
    /// </summary>
    public static void prepare(){       
        // Builds the channel's request; ClickBuyTrophy then fills in per-item fields on that same
        // request.
        if (Instance != null) {
            Instance.Prepare();
		} else {
			ssLogger.Log("Your pay instance is null");
		}
    }

	/// <summary>
	/// Passes show through to the channel; each channel decides whether to use it.
	/// </summary>
	public static void ClickBuyTrophy(ProductInfo item, PayBase.afterPurchaseCallback callback, bool show = false)
	{
        if (Instance != null) {
            Instance.Pay(item, callback, show);
		} else {
			ssLogger.Log("Your pay instance is null");
		}
	}
}
/// <summary>
/// Zalo Pay
/// </summary>
public class ZaloPay : PayBase
{
    /// <summary>
    /// Offer id sent as AppId in the prepare data and as OfferId in the pay request.
    /// </summary>
    public const string AppId = "YOUR_ZALO_OFFER_ID";
    /// <summary>
    /// Null until Prepare runs; Pay writes into it without a check.
    /// </summary>
    private IMMidasPayContent ZaloPayContent;

    public ZaloPay() { }

    /// <summary>
    /// Configures the singleton for the MidasZalo channel, then prepares through IMSDKApi.Pay with
    /// session channel "6" and the environment values also set in the prepare data.
    /// </summary>
    public override void Init()
    {
        IMSingleton<IMPay>.Instance.Initialize("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetChannel("MidasZalo");
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);
		IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
		IMSingleton<IMPay>.Instance.SetIDC(ssUtil.MidasIDC);

		IMPayPrepareContent prepareData = new IMPayPrepareContent();
		prepareData.AppId = AppId;
		prepareData.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
		prepareData.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
		prepareData.SessionId = "hy_gameid";
		prepareData.SessionType = "st_dummy";
        prepareData.Pf = ssUtil.Pf;
		prepareData.PfKey = "pfkey";
		prepareData.ZoneId = "1";
        prepareData.Env = ssUtil.MidasEnv;
        prepareData.Local = ssUtil.MidasIDC;
		prepareData.Local = "vng";
		prepareData.SessionChannel = "6";
		IMSDKApi.Pay.Prepare(prepareData);
    }

    /// <summary>
    /// Fixed request for Vietnam: country VN, currency VND, pay channel zalo, and user id taken
    /// from the IMLogin result's Guid.
    /// </summary>
    public override void Prepare()
    {
        ZaloPayContent = new IMMidasPayContent();

        ZaloPayContent.ProductType = "0";//积分兑换
        ZaloPayContent.IsCanChange = "";
        ZaloPayContent.OfferId = AppId;
        ZaloPayContent.UserId = IMSingleton<IMLogin>.Instance.GetLoginResult().Guid;
        ZaloPayContent.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        ZaloPayContent.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        ZaloPayContent.SessionId = "hy_gameid";
        ZaloPayContent.SessionType = "st_dummy";
        ZaloPayContent.SessionChannel = "6";
        ZaloPayContent.ZoneId = "1";
        ZaloPayContent.Pf = ssUtil.Pf;
        ZaloPayContent.PfKey = "pfKey";
        ZaloPayContent.AcctType = "";
        ZaloPayContent.ProvideUin = "";
        ZaloPayContent.ProvideType = "";
        
        ZaloPayContent.Country = "VN";
        ZaloPayContent.CurrencyType = "VND";
        ZaloPayContent.PayChannel = "zalo";
        ZaloPayContent.Extend = "";
        ZaloPayContent.Extras = "";
        ZaloPayContent.BuyGameOrGoodsOrMonth = "game";
        ZaloPayContent.ResId = "unipay_abroad_iconzuan";

    }

    /// <summary>
    /// item.Money fills both SaveValue and SaveAmount. Unlike the Google channels, the result goes
    /// to MidasPayCallback, which is passed directly to the Pay call instead of registered
    /// beforehand.
    /// </summary>
    public override void Pay(ProductInfo item, afterPurchaseCallback callback, bool show = false)
    {
        if (callback != null)
        {
            this._callback = callback;
        }

        ZaloPayContent.SaveValue = item.Money;
        ZaloPayContent.SaveAmount = item.Money;
        ZaloPayContent.ProductId = item.ProductId.ToLower();
		// 请设置env, idc
		IMSDKApi.Pay.SetEnv (ssUtil.MidasEnv);    // 请使用SDK提供的const常量
		IMSDKApi.Pay.SetIDC (ssUtil.MidasIDC);    // IDC设置，另外可以使用ApplyPayment传入参数覆盖room传入的该设置

        IMSDKApi.Pay.EnableDebugLog(false);
        IMSDKApi.Pay.Pay(ZaloPayContent, MidasPayCallback);
        // Both timers start; MidasPayCallback ends only the one that matches the outcome.
        TransScr.TrackEventBegin("buy_diamond_success");
        TransScr.TrackEventBegin("buy_diamond_failure");
    }

    /// <summary>
    /// Releases the loading overlay on every outcome. In this channel RetCode 1 means success, the
    /// same value the Google PayCallback hands callers, and the code is forwarded unchanged.
    /// </summary>
    private void MidasPayCallback(IMMidasPayResult result)
    {
        Debug.Log("zalo pay res:" + result.RetCode);

		MenuLoading.ReleaseObject();

		if (result.RetCode == 1)
		{
			TransScr.ReportEvent("buy_diamond_pay_success");
			TransScr.TrackEventEnd("buy_diamond_success");
		}
		else
        {
            TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg);
            TransScr.TrackEventEnd("buy_diamond_failure");
        }

        if (_callback != null)
        {
            _callback(result);
        }
    }
}
