using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request DelFriendChallengeInfo, client to server: removes one entry of the friend challenge list.
    public class CSReqDelFriendChallengeInfoPara
    {
        /// <summary>
        /// Wire layout is 4 bytes of dwFriendUID then 1 byte of bInfoType, 5 bytes in all. Unpack
        /// reads them in that order.
        /// </summary>
        public uint dwFriendUID;
        public byte bInfoType;

        public CSReqDelFriendChallengeInfoPara()
        {
        }

        /// <summary>
        /// With BASEVERSION 1 the version check cannot fail: a cutVer of 0 is clamped to 714, and
        /// any other value is already 1 or more.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwFriendUID = 0;
            bInfoType = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bInfoType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// If the first read fails, bInfoType keeps its previous value.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bInfoType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
