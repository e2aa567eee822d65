using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetGuildAward, client to server.
    public class CSReqGetGuildAward
    {
        public uint dwCfgVersion;
        public uint dwMileStoneID;

        public CSReqGetGuildAward()
        {
        }

        public static readonly uint BASEVERSION = 509;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwCfgVersion = 0;
            dwMileStoneID = 0;
            return ret;
        }

        /// <summary>
        /// Writes 8 bytes: dwCfgVersion, then dwMileStoneID. A cutVer of 0 or above 714 is treated
        /// as 714, and 1 to 508 fails with nothing written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMileStoneID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads the two 4-byte fields in the order pack writes them.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // If this read fails, dwCfgVersion has already been overwritten, while
                // dwMileStoneID keeps its old value.
                ret = srcBuf.readUInt32(ref dwMileStoneID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
