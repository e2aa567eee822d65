/*
 * Drives a purchase through IMSDKApi.Pay on the channel set in Init: Init prepares the pay service
 * with the login's open id and token, Prepare builds the IMMidasPayContent request with fixed
 * session, region and currency fields, and Pay adds product and amount and submits it with
 * MidasPayCallback as the result handler. Pay writes into ZaloPayContent, which only Prepare
 * creates, so Prepare must run first.
 */
using Tencent.iMSDK;
using UnityEngine;
public class iOSZaloPay:PayBase
{
    IMMidasPayContent ZaloPayContent;
    private string payMidasID="YOUR_MIDAS_OFFER_ID";
    public iOSZaloPay():base()
    {

    }
    public override void Init()
    {
        base.Init();
        IMSDKApi.Pay.SetChannel("MidasZalo");
        IMPayPrepareContent content =new IMPayPrepareContent();
        content.AppId = payMidasID;
        content.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        // Init and Prepare read the token at call time, so both need a completed login.
        content.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();

        content.SessionId = "hy_gameid";
        content.SessionType = "st_dummy";
        content.Pf = ssUtil.Pf;
        content.PfKey = "pfkey";
        content.ZoneId = "1";
        content.Env= ssUtil.MidasEnv;
        content.Local="vng";
        content.SessionChannel="6";

        IMSDKApi.Pay.Prepare(content);
    }   

    public override void Prepare()
    {
        base.Prepare();

        ZaloPayContent = new IMMidasPayContent();

        // ProductType 必须为空
        ZaloPayContent.ProductType = string.Empty;
        // IsCanChange 必须为空
        ZaloPayContent.IsCanChange = string.Empty;
        // 必填
        ZaloPayContent.OfferId = payMidasID;
        // 默认，必填
        ZaloPayContent.UserId = IMSingleton<IMLogin>.Instance.GetLoginResult().Guid;
        ZaloPayContent.OpenId = LoginInfo.Instance.GetAuthRet().imsdk_open_id;

        ZaloPayContent.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();

        ZaloPayContent.SessionId = "hy_gameid";
        ZaloPayContent.SessionType = "st_dummy";
        ZaloPayContent.SessionChannel="6";
        ZaloPayContent.ZoneId = "1";
        // 必填
         ZaloPayContent.Pf = ssUtil.Pf;
        ZaloPayContent.PfKey = "pfKey";
        // AcctType  必须填空
        ZaloPayContent.AcctType = string.Empty;
        // 为空
        ZaloPayContent.ProvideUin = string.Empty;
        ZaloPayContent.ProvideType = string.Empty;
        ZaloPayContent.Country = "VN";
        ZaloPayContent.CurrencyType = "VND";
        // 必填，Zalo专用
        ZaloPayContent.PayChannel = "zalo";
        // 为空
        ZaloPayContent.Extend = string.Empty;
        // 为空
        ZaloPayContent.Extras = string.Empty;
    }

    
    //调用支付
    public override void Pay (ProductInfo item,afterPurchaseCallback callback,bool show=false)
    {
        base.Pay(item,callback,false);

        // Both the save value and the save amount take the product's Money.
        ZaloPayContent.SaveValue = item.Money;
        ZaloPayContent.SaveAmount = item.Money;
         ZaloPayContent.ProductId = item.ProductId;
         IMSDKApi.Pay.SetEnv(ssUtil.MidasEnv);
         IMSDKApi.Pay.Pay(ZaloPayContent, MidasPayCallback);
         // Both timers start here; MidasPayCallback ends the one matching the result.
         TransScr.TrackEventBegin("buy_diamond_success", string.Empty);
         TransScr.TrackEventBegin("buy_diamond_failure", string.Empty);
    }
    void MidasPayCallback(IMMidasPayResult result)
    {
        Debug.Log("zalo pay res:"+result.RetCode);
        // The loading overlay is released before the result is examined, so it closes on success
        // and failure alike.
        MenuLoading.ReleaseObject();
        if(result.RetCode == 1)
        {
            TransScr.ReportEvent("buy_diamond_pay_success", true);
            TransScr.TrackEventEnd("buy_diamond_success", string.Empty);
        }
        else
        {
            TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg, true);
            TransScr.TrackEventEnd("buy_diamond_failure", string.Empty);
        }
        // Every result, success or not, is passed to _callback when one is set.
        if(_callback!=null)
        {
            _callback(result);
        }
    }
   
}
