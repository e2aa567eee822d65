using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SetPrivacyFlag, client to server.
    public class CSReqSetPrivacyFlagPara
    {
        /// <summary>
        /// bPrivacyFlagLen is how many bytes of szPrivacyFlag are in use; the byte type allows up
        /// to 255, but only 32 fit.
        /// </summary>
        public byte bPrivacyFlagLen;
        public byte[] szPrivacyFlag;

        public CSReqSetPrivacyFlagPara()
        {
            szPrivacyFlag = new byte[32];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bPrivacyFlagLen = 0;
            Array.Clear(szPrivacyFlag, 0, szPrivacyFlag.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bPrivacyFlagLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 32 is rejected before any indexing. A count of 0 puts just the one
                // length byte on the wire.
                if (32 < bPrivacyFlagLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPrivacyFlagLen; i++)
                {
                    ret = destBuf.writeUInt8(szPrivacyFlag[i]);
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
                ret = srcBuf.readUInt8(ref bPrivacyFlagLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Reading is bounded the same way; only the first bPrivacyFlagLen bytes are
                // replaced, and the rest keep their old values.
                if (32 < bPrivacyFlagLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPrivacyFlagLen; i++)
                {
                    ret = srcBuf.readUInt8(ref szPrivacyFlag[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
