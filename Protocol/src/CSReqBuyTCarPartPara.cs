using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request BuyTCarPart, client to server.
    public class CSReqBuyTCarPartPara
    {
        /// <summary>
        /// Wire layout: dwVersion, dwItemValue, dwConsumeGold, dwConsumeTrophy, 4 bytes each, 16
        /// bytes in all. With equal widths, an order mismatch between pack and unpack reads without
        /// error but swaps values.
        /// </summary>
        public uint dwVersion;
        public uint dwItemValue;
        public uint dwConsumeGold;
        public uint dwConsumeTrophy;

        public CSReqBuyTCarPartPara()
        {
        }

        public static readonly uint BASEVERSION = 563;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            dwItemValue = 0;
            dwConsumeGold = 0;
            dwConsumeTrophy = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. A value from 1 to 562 fails with
            // TDR_ERR_CUTVER_TOO_SMALL before any write.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // dwVersion is sent as data only. Neither pack nor unpack compares it with cutVer
                // or BASEVERSION.
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwItemValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeTrophy);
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
                // A failed read leaves earlier fields already overwritten and later ones
                // unchanged.
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwItemValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
