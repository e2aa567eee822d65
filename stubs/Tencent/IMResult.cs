// Stand-in for Tencent iMSDK: the result types the SDK hands to callbacks.
using System.Collections.Generic;
using System.Text;

namespace Tencent.iMSDK
{
    public enum IMRetCode
    {
        RetCode_Success = 1,
        eIMRetCode_Success = RetCode_Success,
        RetCode_UserCancel = 2,
        RetCode_Login_NotInstall = 3,
        RetCode_Login_NetWork = 4,
        RetCode_Login_Timeout = 5,
        // The stand-in has no such service on this machine (share, push, ticket, ...).
        RetCode_NotSupported = 7,
    }

    public class IMSDKResult
    {
        public enum eError
        {
            SUCCEED = IMRetCode.RetCode_Success,
            CALL_INTERRUPT = IMRetCode.RetCode_UserCancel,
            USER_ID_BIND = 8,
        }
    }

    public class IMResult
    {
        public int RetCode;
        public string ErrorMsg = string.Empty;

        internal static T NotSupported<T>(string what) where T : IMResult, new()
        {
            T result = new T();
            result.RetCode = (int)IMRetCode.RetCode_NotSupported;
            result.ErrorMsg = what + " is not available";
            return result;
        }

        public virtual string ToUnityString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("RetCode=").Append(RetCode).Append(", ErrorMsg=").Append(ErrorMsg);
            return sb.ToString();
        }
    }

    public class IMLoginResult : IMResult
    {
        public string Channel = string.Empty;
        public int ChannelId;
        public int GameId;
        public string OpenId = string.Empty;
        public string Guid = string.Empty;
        public string GuidToken = string.Empty;
        public ulong GuidTokenExpire;
        public string GuidUserNick = string.Empty;
        public string GuidUserBirthday = string.Empty;
        public string GuidUserSex = string.Empty;
        public string GuidUserPortrait = string.Empty;
        public List<string> ChannelPermissions = new List<string>();
    }

    public class IMFriendInfo
    {
        public string GuidUserName = string.Empty;
    }

    public class IMFriendResult : IMLoginResult
    {
        public string ChannelUserId = string.Empty;
        public int Count;
        public List<IMFriendInfo> FriendInfoList = new List<IMFriendInfo>();
    }

    public class IMLocationResult : IMResult
    {
        public int Country;
        public string CountryName = string.Empty;

        public override string ToUnityString()
        {
            return base.ToUnityString() + ", Country=" + Country + ", CountryName=" + CountryName;
        }
    }

    public class IMFeedbackResult : IMResult
    {
        public int Count;
    }

    public class IMWebViewStatusResult : IMResult
    {
        public bool IsOpen;
        public bool CanGoBack;
        public bool CanGoForward;
    }

    public class IMWebViewTicketResult : IMResult
    {
        public string Ticket = string.Empty;
    }

    public class IMUserInfo
    {
        public string Nick = string.Empty;
        public string Portrait = string.Empty;
        public string Email = string.Empty;
        public List<string> sampleImgList = new List<string>();
    }

    public class IMUserInfoResult : IMResult
    {
        public IMUserInfo Info;
    }

    public class IMPayResult : IMResult { }

    public class IMMidasPayResult : IMResult { }

    public class IMMidasGooglePayResult : IMResult { }

    public class IMUJoyPayResult : IMResult { }

    public class IMUJoyProductResult : IMResult { }
}
