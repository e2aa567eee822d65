using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification MulMatchingTimeout, server to client.
    public class CSNtyMulMatchingTimeoutPara
    {
        public DataVersion stReqVersion;
        public byte bIsNewVersion;

        public CSNtyMulMatchingTimeoutPara()
        {
            stReqVersion = new DataVersion();
        }

        /// <summary>
        /// BASEVERSION is 273 here. A cutVer from 265 to 272, which the other notifications accept,
        /// fails with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 273;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stReqVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Reset only after stReqVersion constructs without error. A nested failure leaves the
            // flag as it was.
            bIsNewVersion = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stReqVersion.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Written after stReqVersion for every accepted cutVer. unpack must read the
                // fields in this same order.
                ret = destBuf.writeUInt8(bIsNewVersion);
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
                ret = stReqVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // If this read fails, stReqVersion has already been overwritten.
                ret = srcBuf.readUInt8(ref bIsNewVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
