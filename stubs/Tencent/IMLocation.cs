// Stand-in for Tencent iMSDK: location lookup; no location service here, so it answers "not available".
namespace Tencent.iMSDK
{
    public class IMLocation : IMSingleton<IMLocation>
    {
        public void SetLanguage(int languageId) { }

        public void GetLocation(LocationCallback callback, bool needDetail)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMLocationResult>("location"));
            }
        }
    }
}
