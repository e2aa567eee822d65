using tsf4g_tdr_csharp;

namespace Protocol
{
    // The racer is removed for cheating; the reason is in stAntiCheatResult.
    public class CSNtyMulCheatKickOffPara
    {
        /// <summary>
        /// This is the only field, so its packed bytes are the whole payload.
        /// </summary>
        public PromptInfo stAntiCheatResult;

        public CSNtyMulCheatKickOffPara()
        {
            // Allocated here because construct does nothing, and unpack expects an existing object
            // to fill.
            stAntiCheatResult = new PromptInfo();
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
            // A cutVer of 0 or above 714 becomes 714. Values under 265 fail on the next line.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The normalized cutVer is passed down, and any nested error is returned unchanged.
            ret = stAntiCheatResult.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = stAntiCheatResult.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
