// Stand-in for Tencent iMSDK: the player's SDK profile, kept in memory as the game last set it.
namespace Tencent.iMSDK
{
    public class IMUserContent
    {
        public string Nick;
        public string Portrait;
    }

    public class IMUser : IMSingleton<IMUser>
    {
        readonly IMUserInfo mInfo = new IMUserInfo();

        public void Initialzie() { }

        public void GetInfo(UserInfoCallback callback)
        {
            if (callback != null)
            {
                callback(Answer());
            }
        }

        public void UpdateInfo(IMUserContent content, UserInfoCallback callback)
        {
            if (content != null)
            {
                if (content.Nick != null) mInfo.Nick = content.Nick;
                if (content.Portrait != null) mInfo.Portrait = content.Portrait;
            }
            if (callback != null)
            {
                callback(Answer());
            }
        }

        IMUserInfoResult Answer()
        {
            IMUserInfoResult result = new IMUserInfoResult();
            result.RetCode = (int)IMRetCode.RetCode_Success;
            result.Info = new IMUserInfo();
            result.Info.Nick = mInfo.Nick;
            result.Info.Portrait = mInfo.Portrait;
            result.Info.Email = mInfo.Email;
            result.Info.sampleImgList.AddRange(mInfo.sampleImgList);
            return result;
        }
    }
}
