// Stand-in for Tencent iMSDK: payment; every payment answers unpaid unless a test sets the answer.
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public class IMPay : IMSingleton<IMPay>
    {
        public delegate void PayCallback(IMPayResult result);
        public delegate void MidasPayCallback(IMMidasPayResult result);
        public delegate void MidasGooglePayCallback(IMMidasGooglePayResult result);
        public delegate void UJoyPayCallback(IMUJoyPayResult result);
        public delegate void UJoyProductCallback(IMUJoyProductResult result);

        // The code every payment is answered with. Default: the user did not pay. Only a test sets it.
        public static int AnswerRetCode { get; set; } = (int)IMRetCode.RetCode_UserCancel;

        PayCallback mPayCallback;

        public void Initialize(string publicKey) { }

        public void Initialize(IMPayInfo info) { }

        public void SetChannel(string channel) { }

        public void SetEnv(string env) { }

        public void SetIDC(string idc) { }

        public void EnableDebugLog(bool enable) { }

        public void SetRegisterCallback(PayCallback callback) { }

        public void SetOrderCallback(PayCallback callback) { }

        public void SetPayCallback(PayCallback callback) { mPayCallback = callback; }

        public void SetDistributeCallback(PayCallback callback) { }

        public void SetErrorCallback(PayCallback callback) { }

        public void SetPurchaseCallback(MidasGooglePayCallback callback) { }

        public string GetPf(string openId, string platformId, string channelId, string appCode)
        {
            return string.Join("-", new string[] { platformId, channelId, openId, appCode });
        }

        // Nothing to set up on this machine and nobody waits for an answer.
        public void Prepare(IMPayPrepareContent content) { }

        public void Pay(IMPayContent content)
        {
            if (mPayCallback != null)
            {
                mPayCallback(Answer<IMPayResult>());
            }
        }

        public void Pay(IMMidasPayContent content, MidasPayCallback callback)
        {
            if (callback != null)
            {
                callback(Answer<IMMidasPayResult>());
            }
        }

        public void Pay(IMUJoyPayContent content, UJoyPayCallback callback)
        {
            if (callback != null)
            {
                callback(Answer<IMUJoyPayResult>());
            }
        }

        public void GetProducts(List<IMMidasPayContent> products, MidasPayCallback callback)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMMidasPayResult>("product list"));
            }
        }

        public void GetProducts(IMUJoySkuContent content, UJoyProductCallback callback)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMUJoyProductResult>("product list"));
            }
        }

        static T Answer<T>() where T : IMResult, new()
        {
            T result = new T();
            result.RetCode = AnswerRetCode;
            result.ErrorMsg = AnswerRetCode == (int)IMRetCode.RetCode_UserCancel ? "not paid" : string.Empty;
            return result;
        }
    }
}
