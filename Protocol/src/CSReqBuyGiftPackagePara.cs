using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request BuyGiftPackage, client to server.
    public class CSReqBuyGiftPackagePara
    {
        /// <summary>
        /// Wire layout: five 4-byte fields, 20 bytes in all, in the order declared here. Since all
        /// share one width, a swapped pair in pack or unpack would still read without error but put
        /// values in the wrong fields.
        /// </summary>
        public uint dwGiftListVersion;
        public uint dwGiftID;
        public uint dwGoldPrice;
        public uint dwThrophyPrice;
        public uint dwLuckPointPrice;

        public CSReqBuyGiftPackagePara()
        {
        }

        public static readonly uint BASEVERSION = 331;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwGiftListVersion = 0;
            dwGiftID = 0;
            dwGoldPrice = 0;
            dwThrophyPrice = 0;
            dwLuckPointPrice = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. A value from 1 to 330 fails with
            // TDR_ERR_CUTVER_TOO_SMALL before anything is written.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // All five fields are written for every accepted cutVer. The first failing write
                // returns its error.
                ret = destBuf.writeUInt32(dwGiftListVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGiftID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGoldPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwThrophyPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLuckPointPrice);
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
                // A failed read leaves earlier fields already overwritten and later ones as they
                // were.
                ret = srcBuf.readUInt32(ref dwGiftListVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwGiftID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwGoldPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwThrophyPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLuckPointPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
