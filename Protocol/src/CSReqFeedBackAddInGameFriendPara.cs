using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request FeedBackAddInGameFriend, client to server.
    public class CSReqFeedBackAddInGameFriendPara
    {
        public PlayerID stSrcUID;
        public byte bIsAgree;

        public CSReqFeedBackAddInGameFriendPara()
        {
            // Allocated here so construct, pack and unpack can call into stSrcUID without a null
            // check.
            stSrcUID = new PlayerID();
        }

        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stSrcUID.construct();
            // If the nested reset fails, this returns before bIsAgree is cleared.
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bIsAgree = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The nested struct gets the already clamped cut version, so a raw 0 never reaches
                // it.
                ret = stSrcUID.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsAgree);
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
                // Read order must mirror pack: the nested id first, then the single agree byte.
                ret = stSrcUID.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsAgree);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
