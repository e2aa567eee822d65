using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record ContentData, nested in protocol messages.
    public class ContentData
    {
        public PVPMatchMailInfo stPVPMatchMailInfo;
        public AddInGameFriendInfo stAddInGameFriendInfo;
        public MulMatchMailInfo stMulMatchMailInfo;

        public ContentData()
        {
            stPVPMatchMailInfo = new PVPMatchMailInfo();
            stAddInGameFriendInfo = new AddInGameFriendInfo();
            stMulMatchMailInfo = new MulMatchMailInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stPVPMatchMailInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stAddInGameFriendInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stMulMatchMailInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stPVPMatchMailInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stAddInGameFriendInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMulMatchMailInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stPVPMatchMailInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stAddInGameFriendInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMulMatchMailInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
