/*
 * Drives an in-app purchase through the IMPay singleton: Init sets the environment and initializes
 * it with the logged-in open id, Prepare builds the shared IMPayContent and registers five result
 * callbacks, and Pay fills in the product and amount before submitting. Callbacks log or report
 * analytics on a RetCode of 1 and otherwise hand the result to _callback; the delivery callback
 * forwards every result. Prepare must run before Pay, since Pay only sets the product fields and
 * relies on the rest of content and on the callbacks registered there.
 */
using Tencent.iMSDK;
using UnityEngine;
public class iOSLanmezaPay:PayBase
{
    /// <summary>
    /// Set true when a payment starts and by the pay, delivery and error callbacks.
    /// </summary>
    public bool nextPayStem;
    IMPayContent content=new IMPayContent();
    private string payMidasID="YOUR_MIDAS_OFFER_ID";
    public iOSLanmezaPay():base()
    {

    }
    
    public override void Init()
    {
        base.Init();
        ssLogger.Log("applepay init purchase");
        IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);

        // Needs a completed login, since the open id comes from the auth result.
        string openid=LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        string midasID=payMidasID;
        string pf=ssUtil.MidasIDC;
        string env=ssUtil.MidasEnv;
        ssLogger.Log("Midas info: servicePos"+pf+" env:"+env);
         IMPayInfo info=new IMPayInfo{ 
                EnableLog = false, 
                Custom= "nouse", 
                Environment= env, 
                Local=pf,
                OfferId= midasID, 
                OpenId= openid, 
                OpenKey = "openkey",
                Pf= ssUtil.Pf,
                PfKey= "pfkey",
                SessionId= "hy_gameid", 
                SessionType= "st_dummy"
            };
        IMSingleton<IMPay>.Instance.Initialize(info);
    }

    public override void Prepare()
    {
        base.Prepare();

        // Replaces the content object, so fields set by an earlier Pay are dropped.
        content = new IMPayContent ();   
         string openid=LoginInfo.Instance.GetAuthRet().imsdk_open_id;
        string midasID=payMidasID;
        content.Custom="infiniteracer";
        content.OfferId=midasID;
        content.ProductType = 0;
        content.VarItem = "extent_column";
        content.IsDepositGameCoin = true;
        content.OpenId = openid;
        // pay need the akey
        content.OpenKey = LoginInfo.Instance.GetAuthRet().GetInnerToken();
        content.Pf = ssUtil.Pf;
        content.PfKey = "pfkey";
        content.SessionId= "hy_gameid";
        content.SessionType= "st_dummy";
        content.ZoneId="1";
        

        IMSingleton<IMPay>.Instance.SetRegisterCallback(PayInitCallback);
        IMSingleton<IMPay>.Instance.SetOrderCallback(PaySetOrderCallback);
        IMSingleton<IMPay>.Instance.SetPayCallback(PayCallback);
        IMSingleton<IMPay>.Instance.SetDistributeCallback(PaySetDistributeCallback);
        IMSingleton<IMPay>.Instance.SetErrorCallback(PayErrorCallback);

    }
   
  
    //调用支付
    public override void Pay (ProductInfo item,afterPurchaseCallback callback,bool show=false)
    {
        // The show argument is not used; false is always passed to the base.
        base.Pay(item,callback,false);
        nextPayStem = true;
        content.ProductId = item.ProductId;
        content.PayItem = item.Money;
        // Channel and environment are set again on every Pay, right before submitting.
        IMSingleton<IMPay>.Instance.SetChannel("Apple");
        IMSingleton<IMPay>.Instance.SetEnv(ssUtil.MidasEnv);
        IMSingleton<IMPay>.Instance.Pay(content);
    }
    // 初始化通知
    void PayInitCallback(IMPayResult result)
    {
        if(result.RetCode==1)
        {
            ssLogger.Log("purchase init success");
        }
        else
        {
            if(_callback!=null)
            {
                _callback(result);
            }
        }
    }
    
    // 设置订单结果通知
    void PaySetOrderCallback(IMPayResult result)
    {
        if(result.RetCode==1)
        {
            ssLogger.Log("purchase set order success");
            // Ends the click timer and starts both order timers; PayCallback ends
            // buy_diamond_order_succ_time on success or buy_diamond_order_fail_time on failure.
            TransScr.ReportEvent("buy_diamond_order_success", true);
            TransScr.TrackEventEnd("buy_diamond_click_time", string.Empty);
            TransScr.TrackEventBegin("buy_diamond_order_succ_time", string.Empty);
            TransScr.TrackEventBegin("buy_diamond_order_fail_time", string.Empty);
            System.Threading.Thread setOrderCountDown = new System.Threading.Thread(payOrderCountDown);
        }
        else
        {
            if(_callback!=null)
            {
                _callback(result);
            }
        }
    }

    void payOrderCountDown()
    {
        nextPayStem = false;
        for (int i = 30; !nextPayStem && i > 0; --i )
        {
            System.Threading.Thread.Sleep(1000);
        }
        TransScr.TrackEventEnd("buy_diamond_order_fail_time", string.Empty);
        MenuLoading.ReleaseObject();
    }

    // 支付结果通知
    void PayCallback(IMPayResult result)
    {
        nextPayStem = true;
        if(result.RetCode == 1)
        {
            ssLogger.Log ( "payment pay success");
            TransScr.ReportEvent("buy_diamond_pay_success", true);
            TransScr.TrackEventEnd("buy_diamond_order_succ_time", string.Empty);
            // Starts both pay timers; the delivery callback ends the one matching its result.
            TransScr.TrackEventBegin("buy_diamond_pay_success_time", string.Empty);
            TransScr.TrackEventBegin("buy_diamond_pay_fail_time", string.Empty);
        }
        else
        {
            TransScr.ReportEventAndErrorMsg("buy_diamond_pay_failure", result.RetCode.ToString(), result.ErrorMsg, true);
            TransScr.TrackEventEnd("buy_diamond_order_fail_time", string.Empty);

            if(_callback!=null)
            {
                _callback(result);
            }
        }
    }

    // 发货通知
    void PaySetDistributeCallback(IMPayResult result)
    {
        nextPayStem = true;
        if(result.RetCode == 1)
        {
            TransScr.TrackEventEnd("buy_diamond_pay_success_time", string.Empty);
            TransScr.ReportEvent("buy_diamond_success", true);
        }
        else
        {
            TransScr.TrackEventEnd("buy_diamond_pay_fail_time", string.Empty);
            TransScr.ReportEventAndErrorMsg("buy_diamond_failure", result.RetCode.ToString(), result.ErrorMsg, true);
        }
        // Unlike the other callbacks, this forwards successes too, so the caller hears of a
        // completed purchase from here.
        if(_callback!=null)
        {
            _callback(result);
        }
    }

    // 异常通知
    void PayErrorCallback(IMPayResult result)
    {
        nextPayStem = true;
        // A RetCode of 1 is only logged; other codes go to the caller.
        if(result.RetCode== 1)
        {
            ssLogger.Log("purchase error");
        }
        else
        {
            if(_callback!=null)
            {
                _callback(result);
            }
        }
    }
}
