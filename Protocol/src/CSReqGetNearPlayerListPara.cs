using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetNearPlayerList, client to server.
    public class CSReqGetNearPlayerListPara
    {
        /// <summary>
        /// A signed 32-bit start index comes first on the wire, then a one-byte count, so bGetNum
        /// ranges from 0 to 255.
        /// </summary>
        public int iStartIdx;
        public byte bGetNum;

        public CSReqGetNearPlayerListPara()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            iStartIdx = 0;
            bGetNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION means the current version, e.g. 0 or 900 becomes
            // 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // iStartIdx is written as given; pack applies no range check, so negative values
                // go out unchanged.
                ret = destBuf.writeInt32(iStartIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bGetNum);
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
                // Must read in pack's order: four-byte index, then one-byte count.
                ret = srcBuf.readInt32(ref iStartIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGetNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
