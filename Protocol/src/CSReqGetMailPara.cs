using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetMail, client to server.
    public class CSReqGetMailPara
    {
        public DataVersion stCurVersion;
        public byte bType;

        /// <summary>
        /// The nested version object is created here, so construct, pack and unpack can use it
        /// without a null check.
        /// </summary>
        public CSReqGetMailPara()
        {
            stCurVersion = new DataVersion();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // The nested reset runs first; if it fails, bType keeps its old value.
            ret = stCurVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bType = 0;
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
                // The nested struct gets the normalized cutVer, so it packs at the same version as
                // this message. Its bytes come before bType on the wire.
                ret = stCurVersion.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bType);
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
                // Must mirror pack: nested version first, then the one-byte type.
                ret = stCurVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
