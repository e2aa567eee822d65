using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record LevelUpAward, nested in protocol messages.
    public class LevelUpAward
    {
        public byte bContentType;
        public Content stContent;

        public LevelUpAward()
        {
            stContent = new Content();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bContentType = 0;
            ret = stContent.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bContentType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stContent.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bContentType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stContent.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
