// Stand-in for Tencent iMSDK: push notifications; no push service here, so each request answers "not available".
namespace Tencent.iMSDK
{
    public class IMPush : IMSingleton<IMPush>
    {
        string mChannel = string.Empty;
        PushCallback mRegisterCallback;
        PushCallback mUnregisterCallback;
        PushCallback mTagCallback;
        PushCallback mDelTagCallback;

        public void Initialize() { }

        public void SetChannel(string channel) { mChannel = channel ?? string.Empty; }

        public void SetNotifyRecvCallback(PushNotifyCallback callback) { }

        public void SetNotifyClickCallback(PushNotifyCallback callback) { }

        public void SetNotifyShowCallback(PushNotifyCallback callback) { }

        public void SetRegisterCallback(PushCallback callback) { mRegisterCallback = callback; }

        public void SetUnregisterCallback(PushCallback callback) { mUnregisterCallback = callback; }

        public void SetTagCallback(PushCallback callback) { mTagCallback = callback; }

        public void SetDelTagCallback(PushCallback callback) { mDelTagCallback = callback; }

        public void Register(string account) { Answer(mRegisterCallback, "push registration"); }

        public void Unregister() { Answer(mUnregisterCallback, "push registration"); }

        public void SetTag(string tag) { Answer(mTagCallback, "push tags"); }

        public void DelTag(string tag) { Answer(mDelTagCallback, "push tags"); }

        void Answer(PushCallback callback, string what)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMResult>(what + " on " + mChannel));
            }
        }
    }
}
