using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record WRData, nested in protocol messages.
    public class WRData
    {
        /// <summary>
        /// Each single-byte flag sits directly before one sub-record on the wire.
        /// </summary>
        public byte bFlag0;
        public STClientWRBaseInfo stBaseInfo;
        public byte bFlag1;
        public STClientWRBoard stBoard;
        public byte bFlag2;
        public WRankItem stMe;

        public WRData()
        {
            stBaseInfo = new STClientWRBaseInfo();
            stBoard = new STClientWRBoard();
            stMe = new WRankItem();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the three flags and resets each sub-record, returning the first failure from a
        /// sub-record.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bFlag0 = 0;
            ret = stBaseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bFlag1 = 0;
            ret = stBoard.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bFlag2 = 0;
            ret = stMe.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The sub-record after each flag is written whatever the flag's value; the flags
                // do not make any part optional.
                ret = destBuf.writeUInt8(bFlag0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stBaseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bFlag1);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stBoard.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bFlag2);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // stMe is a WRankItem, whose two strings are length-prefixed, so the total size of
                // WRData varies with their lengths.
                ret = stMe.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads in the same interleaved order as pack; the flag values are stored but do not
        /// decide whether a sub-record is read.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt8(ref bFlag0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stBaseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bFlag1);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stBoard.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bFlag2);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMe.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
