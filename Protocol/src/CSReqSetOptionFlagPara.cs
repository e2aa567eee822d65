using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SetOptionFlag, client to server.
    public class CSReqSetOptionFlagPara
    {
        /// <summary>
        /// bOptionFlagLen is how many bytes of szOptionFlag are in use; as a byte it can reach 255,
        /// but only 32 are allowed.
        /// </summary>
        public byte bOptionFlagLen;
        public byte[] szOptionFlag;

        public CSReqSetOptionFlagPara()
        {
            szOptionFlag = new byte[32];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bOptionFlagLen = 0;
            Array.Clear(szOptionFlag, 0, szOptionFlag.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bOptionFlagLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is checked against the 32-byte buffer before the loop, so
                // szOptionFlag[i] stays in range. A count of 0 writes just the count byte.
                if (32 < bOptionFlagLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bOptionFlagLen; i++)
                {
                    ret = destBuf.writeUInt8(szOptionFlag[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt8(ref bOptionFlagLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The same bound protects the array on read. Bytes past bOptionFlagLen keep
                // whatever they held before.
                if (32 < bOptionFlagLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bOptionFlagLen; i++)
                {
                    ret = srcBuf.readUInt8(ref szOptionFlag[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
