using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record STDriftStatInfo, nested in protocol messages.
    public class STDriftStatInfo
    {
        /// <summary>
        /// Six uint32 fields, 24 bytes on the wire, sent in declaration order.
        /// </summary>
        public uint dwDriftAddNO2Value;
        public uint dwTotalDriftAddNO2Value;
        public uint dwDriftTotalCount;
        public uint dwDriftTimeMax;
        public uint dwDriftTimeMin;
        public uint dwDirftTotalTime;

        public STDriftStatInfo()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes every field, so construct also serves as a reset before reuse.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwDriftAddNO2Value = 0;
            dwTotalDriftAddNO2Value = 0;
            dwDriftTotalCount = 0;
            dwDriftTimeMax = 0;
            dwDriftTimeMin = 0;
            dwDirftTotalTime = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 means 714. No field is version-gated, so the output is
            // identical for every accepted value.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwDriftAddNO2Value);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTotalDriftAddNO2Value);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDriftTotalCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDriftTimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDriftTimeMin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is the last of the six fields, 20 bytes into the record.
                ret = destBuf.writeUInt32(dwDirftTotalTime);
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
                // The reads must follow the order pack writes. A short buffer stops part way, with
                // earlier fields already overwritten and later ones unchanged.
                ret = srcBuf.readUInt32(ref dwDriftAddNO2Value);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTotalDriftAddNO2Value);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDriftTotalCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDriftTimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDriftTimeMin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDirftTotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
