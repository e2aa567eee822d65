// Stand-in for Tencent iMSDK: one shared instance of each SDK module.
namespace Tencent.iMSDK
{
    public class IMSingleton<T> where T : class, new()
    {
        static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                }
                return sInstance;
            }
        }
    }
}
