/*
 * Runs an in-app purchase through the iMSDK IMPay singleton on the Apple channel. Init configures
 * the payment service once from the current login. Prepare builds a fresh IMPayContent and
 * registers five result callbacks, and Pay then fills in the product and starts the purchase. The
 * SDK answers through those callbacks, which record timing events for each stage and pass failing
 * results, plus the final delivery result, to the inherited PayBase callback. Every callback
 * treats a RetCode of 1 as success.
 */
using System;
using System.Threading;
using UnityEngine;
using Protocol;
using Tencent.iMSDK;

public class ApplePay : PayBase
{
    /// <summary>
    /// payOrderCountDown polls this flag to end its wait early; Pay and the pay, distribute and
    /// error callbacks set it to true.
    /// </summary>
    public bool nextPayStem;

    /// <summary>
    /// Pay sends this request, but it only carries offer, account and session data after Prepare
    /// has replaced it.
    /// </summary>
    IMPayContent content = new IMPayContent();
    public ApplePay()
    {
    }

    public override void Init()
    {
        base.Init();
        ssLogger.Log("applepay init purchase");
        IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
        IMPayInfo info = new IMPayInfo();
        // Precondition: LoginInfo must already hold an auth result, because its imsdk_open_id is
        // read here.
        string openID = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        string OfferID = "YOUR_MIDAS_OFFER_ID";
        string serverPos = ssUtil.MidasIDC;
        string env = ssUtil.MidasEnv;
        info.EnableLog = false;
        ssLogger.Log("Midas info: servicePos" + serverPos + " env:" + env + "");
        info.Custom = "nouse";
        info.Environment = env;
        info.Local = serverPos;
        info.OfferId = OfferID;
        info.OpenId = openID;
        info.OpenKey = "openkey";
        info.Pf = ssUtil.Pf;
        info.PfKey = "pfkey";
        info.SessionId = "hy_gameid";
        info.SessionType = "st_dummy";
        IMSingleton<IMPay>.Instance.Initialize(info);
    }

    public override void Prepare()
    {
        base.Prepare();
        // A new content object each time drops any product set by an earlier Pay.
        content = new IMPayContent();

        string openID = LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        string OfferID = "YOUR_MIDAS_OFFER_ID";
        content.Custom = "infiniteracer";
        content.OfferId = OfferID;
        content.ProductType = 0;
        content.VarItem = "extent_column";
        content.IsDepositGameCoin = true;
        content.OpenId = openID;
        // GetInnerToken returns the iMSDK access token only when LastSelectedPlat is a known
        // platform; otherwise it returns an empty string.
        content.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        content.Pf = ssUtil.Pf;
        content.PfKey = "pfkey";
        content.SessionId = "hy_gameid";
        content.SessionType = "st_dummy";
        content.ZoneId = "1";

        // The callbacks are registered here, so Prepare must run before Pay for results to reach
        // the handlers below.
        IMSingleton<IMPay>.Instance.SetRegisterCallback(PayInitCallback);
        IMSingleton<IMPay>.Instance.SetOrderCallback(PaySetOrderCallback);
        IMSingleton<IMPay>.Instance.SetPayCallback(PayCallback);
        IMSingleton<IMPay>.Instance.SetDistributeCallback(PaySetDistributeCallback);
        IMSingleton<IMPay>.Instance.SetErrorCallback(PayErrorCallback);
    }

    public override void Pay(ProductInfo item, PayBase.afterPurchaseCallback callback, bool show = false)
    {
        // The show flag reaches the base as false whatever the caller passed.
        base.Pay(item, callback, false);

        // Setting the flag to true ends any payOrderCountDown loop that is still waiting.
        nextPayStem = true;
        content.ProductId = item.ProductId;
        content.PayItem = item.Money;

        // Channel and environment are set on every Pay, right before the purchase starts.
        IMSingleton<IMPay>.Instance.SetChannel("Apple");
        IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);

        IMSingleton<IMPay>.Instance.Pay(content);
    }

    void PayInitCallback(IMPayResult result)
    {
        // Success is only logged here; the flow continues in the order callback.
        if(result.RetCode == 1)
        {
            ssLogger.Log("purchase init success");
        }
        else if (_callback != null)
        {
            _callback(result);
        }
    }

    void PaySetOrderCallback(IMPayResult result)
    {
        if (result.RetCode == 1)
        {
            ssLogger.Log("purchase set order success");
            // This ends the click timer and starts both the order-success and order-fail timers;
            // PayCallback later ends the one that matches its result.
            TransScr.ReportEvent("buy_diamond_order_success", true);
            TransScr.TrackEventEnd("buy_diamond_click_time", String.Empty);
            TransScr.TrackEventBegin("buy_diamond_order_succ_time", string.Empty);
            TransScr.TrackEventBegin("buy_diamond_order_fail_time", string.Empty);
            Thread payOrderCountDownThread = new Thread(payOrderCountDown);
        }
        else if (_callback != null)
        {
            _callback(result);
        }
    }

    /// <summary>
    /// Clears the flag, then sleeps one second at a time for up to 30 seconds, leaving early once
    /// another callback sets nextPayStem to true. In both cases it then ends the order-fail timer
    /// and releases the loading menu.
    /// </summary>
    private void payOrderCountDown()
    {
        nextPayStem = false;
        for (int i = 30; !nextPayStem && i > 0; i--)
        {
            Thread.Sleep(1000);
        }
        TransScr.TrackEventEnd("buy_diamond_order_fail_time", String.Empty);
        MenuLoading.ReleaseObject();
    }

    void PayCallback(IMPayResult result)
    {
        nextPayStem = true;
        // On success the PayBase callback is not called here; it waits for the distribute
        // callback.
        if (result.RetCode == 1)
        {
            ssLogger.Log("payment pay success");
            TransScr.ReportEvent("buy_diamond_pay_success", true);
            TransScr.TrackEventEnd("buy_diamond_order_succ_time", String.Empty);
            TransScr.TrackEventBegin("buy_diamond_pay_success_time", string.Empty);
            TransScr.TrackEventBegin("buy_diamond_pay_fail_time", string.Empty);
        }
        else
        {
            TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg, true);
            //汇报超时事件
            TransScr.TrackEventEnd("buy_diamond_order_fail_time", string.Empty);
            if (_callback != null)
            {
                _callback(result);
            }
        }
    }

    void PaySetDistributeCallback(IMPayResult result)
    {
        nextPayStem = true;
        if (result.RetCode == 1)
        {
            TransScr.TrackEventEnd("buy_diamond_pay_success_time", String.Empty);
            TransScr.ReportEvent("buy_diamond_success", true);
        }
        else
        {
            //汇报超时事件
            TransScr.TrackEventEnd("buy_diamond_pay_fail_time", string.Empty);
            TransScr.ReportEventAndErrorMsg("buy_diamond_failure", result.RetCode.ToString(), result.ErrorMsg, true);
        }
        // Unlike the other callbacks, this one forwards the result on success as well as on
        // failure, so it is the step that reports a finished purchase.
        if (_callback != null)
        {
            _callback(result);
        }
    }

    void PayErrorCallback(IMPayResult result)
    {
        nextPayStem = true;
        // A RetCode of 1 is only logged; any other value goes to the PayBase callback.
        if (result.RetCode == 1)
        {
            ssLogger.Log("purchase error success");
        }
        else if (_callback != null)
        {
            _callback(result);
        }
    }
}
