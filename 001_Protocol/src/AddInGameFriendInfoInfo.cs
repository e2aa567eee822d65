using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record AddInGameFriendInfoInfo, nested in protocol messages.
    public class AddInGameFriendInfoInfo
    {
        public ReqAddFriendInfo stReqAddFriendInfo;
        public InviteJoinGuild stInviteJoinGuild;
        public ResAddFriendDisplayInfo stResAddFriendDisplayInfo;

        public AddInGameFriendInfoInfo()
        {
            stReqAddFriendInfo = new ReqAddFriendInfo();
            stInviteJoinGuild = new InviteJoinGuild();
            stResAddFriendDisplayInfo = new ResAddFriendDisplayInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stReqAddFriendInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stInviteJoinGuild.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stResAddFriendDisplayInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stReqAddFriendInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stInviteJoinGuild.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stResAddFriendDisplayInfo.pack(ref destBuf, cutVer);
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
                ret = stReqAddFriendInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stInviteJoinGuild.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stResAddFriendDisplayInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
