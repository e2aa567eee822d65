using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification TCarPartBuyNumUpdated, server to client.
    public class CSNtyTCarPartBuyNumUpdatedPara
    {
        /// <summary>
        /// A single unsigned 32-bit value forms the whole message body.
        /// </summary>
        public uint dwCurTCarPartTodayBuyNum;

        public CSNtyTCarPartBuyNumUpdatedPara()
        {
        }

        public static readonly uint BASEVERSION = 565;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the count so that a reused instance carries no earlier value.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwCurTCarPartTodayBuyNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or above 714 becomes 714; values from 1 to 564 are refused as older than
            // BASEVERSION 565.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwCurTCarPartTodayBuyNum);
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
                ret = srcBuf.readUInt32(ref dwCurTCarPartTodayBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
