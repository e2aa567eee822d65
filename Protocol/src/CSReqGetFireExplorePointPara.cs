using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetFireExplorePoint, client to server.
    public class CSReqGetFireExplorePointPara
    {
        public uint dwFireComCfgVersion;
        public uint dwTrophyPrice;

        public CSReqGetFireExplorePointPara()
        {
        }

        public static readonly uint BASEVERSION = 548;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwFireComCfgVersion = 0;
            dwTrophyPrice = 0;
            return ret;
        }

        /// <summary>
        /// Writes 8 bytes: dwFireComCfgVersion, then dwTrophyPrice. Swapping the two would make
        /// unpack fill each field with the other's value.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, becomes 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // For cutVer 1 to 547 the call fails here, before any byte is written.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwFireComCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTrophyPrice);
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
                ret = srcBuf.readUInt32(ref dwFireComCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // If this read fails, dwFireComCfgVersion already holds the value read above,
                // while dwTrophyPrice keeps its old one.
                ret = srcBuf.readUInt32(ref dwTrophyPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
