using tsf4g_tdr_csharp;

namespace Protocol
{
    // Every racer has left the room; no payload.
    public class CSNtyMulAllRacerLeaveRoom
    {

        public CSNtyMulAllRacerLeaveRoom()
        {
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION, means "current". For example, 0 and 800
            // both become 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Anything still under 265, such as 200, is rejected here.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            return ret;
        }
    }
}
