using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request BuyCommodity, client to server.
    public class CSReqBuyCommodityPara
    {
        /// <summary>
        /// Wire layout: dwCommodityID (4), dwCommodityListVersion (4), bPayType (1), bVipLevel (1),
        /// wBuyNum (2), 12 bytes in all. Unpack reads the same widths in the same order.
        /// </summary>
        public uint dwCommodityID;
        public uint dwCommodityListVersion;
        public byte bPayType;
        public byte bVipLevel;
        public ushort wBuyNum;

        public CSReqBuyCommodityPara()
        {
        }

        /// <summary>
        /// With a base of 1 the version check can never fail, because 0 becomes 714 and every other
        /// value is at least 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwCommodityID = 0;
            dwCommodityListVersion = 0;
            bPayType = 0;
            bVipLevel = 0;
            wBuyNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or any value above 714 is treated as 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // No field checks cutVer, so every version from 1 to 714 gets the same 12 bytes.
                ret = destBuf.writeUInt32(dwCommodityID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCommodityListVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bPayType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wBuyNum);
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
                // Fields read before a failed read keep their new values, and later ones keep what
                // they held.
                ret = srcBuf.readUInt32(ref dwCommodityID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCommodityListVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bPayType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
