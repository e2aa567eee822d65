using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record PVPMatchMailInfoInfo, nested in protocol messages.
    public class PVPMatchMailInfoInfo
    {
        public RivalResultInfo stRivalResultInfo;
        public PVPMatchMailMyResultInfo stMyResultInfo;
        public MatchResultInfo stMatchResultInfo;

        public PVPMatchMailInfoInfo()
        {
            stRivalResultInfo = new RivalResultInfo();
            stMyResultInfo = new PVPMatchMailMyResultInfo();
            stMatchResultInfo = new MatchResultInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stRivalResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stMyResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stMatchResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stRivalResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMyResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMatchResultInfo.pack(ref destBuf, cutVer);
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
                ret = stRivalResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMyResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMatchResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
