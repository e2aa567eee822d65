using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request MatchWorldRanking, client to server.
    public class CSReqMatchWorldRankingPara
    {
        public byte bReqFlag;
        public uint dwTimestamp;
        public uint dwOffset;
        public uint dwLength;
        public byte bCountry;

        public CSReqMatchWorldRankingPara()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets all five fields to zero.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bReqFlag = 0;
            dwTimestamp = 0;
            dwOffset = 0;
            dwLength = 0;
            bCountry = 0;
            return ret;
        }

        /// <summary>
        /// Fixed 14-byte body: the flag byte, three 32-bit values (timestamp, offset, length), then
        /// the country byte. unpack reads in the same order, so moving any field changes the wire
        /// format for both sides.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, selects 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Because BASEVERSION is 1, this check can never fail once the clamp above has run.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bReqFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOffset);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCountry);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Uses the same clamp as pack, so any cutVer accepted by one side is accepted by the
            // other.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt8(ref bReqFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOffset);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCountry);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
