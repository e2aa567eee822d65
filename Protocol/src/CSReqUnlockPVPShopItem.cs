using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request UnlockPVPShopItem, client to server.
    public class CSReqUnlockPVPShopItem
    {
        /// <summary>
        /// Two single bytes, 2 in all. bShopID must come before bPos on both sides, because equal
        /// widths mean a swap raises no error.
        /// </summary>
        public byte bShopID;
        public byte bPos;

        public CSReqUnlockPVPShopItem()
        {
        }

        /// <summary>
        /// A cutVer from 1 to 283 is refused, and 0 or anything above 714 becomes 714.
        /// </summary>
        public static readonly uint BASEVERSION = 284;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bShopID = 0;
            bPos = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // If the write of bPos fails, bShopID is already in destBuf.
                ret = destBuf.writeUInt8(bShopID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bPos);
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
                ret = srcBuf.readUInt8(ref bShopID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bPos);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
