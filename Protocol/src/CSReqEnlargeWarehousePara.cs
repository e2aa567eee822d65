using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request EnlargeWarehouse, client to server.
    public class CSReqEnlargeWarehousePara
    {
        /// <summary>
        /// Layout: dwVersion (4 bytes), then the nested PriceAndWareHouseSize. Accepted for cutVer
        /// 180 and up.
        /// </summary>
        public uint dwVersion;
        public PriceAndWareHouseSize stPriceAndWareHouseSize;

        public CSReqEnlargeWarehousePara()
        {
            // Allocated once here. construct resets it in place and never replaces it.
            stPriceAndWareHouseSize = new PriceAndWareHouseSize();
        }

        public static readonly uint BASEVERSION = 180;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            // An error from the nested reset is returned unchanged, after dwVersion has already
            // been zeroed.
            ret = stPriceAndWareHouseSize.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Receives the clamped cutVer, not the caller's raw value, so a 0 reaches it as
                // CURRVERSION.
                ret = stPriceAndWareHouseSize.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPriceAndWareHouseSize.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
