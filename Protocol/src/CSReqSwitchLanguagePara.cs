using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SwitchLanguage, client to server.
    public class CSReqSwitchLanguagePara
    {
        /// <summary>
        /// Layout: a 1-byte bLanguage, then two 4-byte versions, 9 bytes in all. The two versions
        /// have the same width, so swapping them in only pack or only unpack changes no size and
        /// raises no error, but exchanges their values.
        /// </summary>
        public byte bLanguage;
        public uint dwCfgVersion;
        public uint dwBigFileCfgVersion;

        public CSReqSwitchLanguagePara()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bLanguage = 0;
            dwCfgVersion = 0;
            dwBigFileCfgVersion = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 and anything over 714 become 714. With BASEVERSION 1, the check below never
            // rejects.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwBigFileCfgVersion);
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
                ret = srcBuf.readUInt8(ref bLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // If this read fails, dwBigFileCfgVersion is not assigned by this call.
                ret = srcBuf.readUInt32(ref dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwBigFileCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
