using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response RefillTire, server to client.
    public class CSResRefillTirePara
    {
        /// <summary>
        /// The payload is the prompt followed by three 32-bit values in this order: dwNewTireNum,
        /// dwRemainRefillTime, dwRefillTime. That makes 12 bytes after the prompt.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwNewTireNum;
        public uint dwRemainRefillTime;
        public uint dwRefillTime;

        public CSResRefillTirePara()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// With a base of 1, every cutVer passes the range check, because 0 is first replaced by
        /// 714.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwNewTireNum = 0;
            dwRemainRefillTime = 0;
            dwRefillTime = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // dwRemainRefillTime and dwRefillTime share a width. Swapping their order on one
                // side only would exchange the two values with no read error.
                ret = destBuf.writeUInt32(dwNewTireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRemainRefillTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRefillTime);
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
                // The first failed read returns its error. Fields after it keep the values they
                // had before unpack.
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNewTireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRemainRefillTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRefillTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
