using tsf4g_tdr_csharp;

namespace Protocol
{
    // Checkpoint report of the local racer; the end-of-race anti-multi data rides along.
    public class CSReqMulHelloCurRacerInfoPara
    {
        public CurRacerInfo stCurRacerInfo;
        /// <summary>
        /// The flag byte is sent as it is; neither pack nor unpack inspects it.
        /// </summary>
        public byte bHasEndAntiMulData;
        public STAntiMultiData stAntiEndMultiData;

        public CSReqMulHelloCurRacerInfoPara()
        {
            stCurRacerInfo = new CurRacerInfo();
            stAntiEndMultiData = new STAntiMultiData();
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Leaves the flag and both nested objects as they are.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The clamped cutVer is passed to both nested structures.
            ret = stCurRacerInfo.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bHasEndAntiMulData); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // stAntiEndMultiData is always written, whatever bHasEndAntiMulData holds. unpack
            // always reads it too, so both sides must keep this step unconditional.
            ret = stAntiEndMultiData.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = stCurRacerInfo.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bHasEndAntiMulData); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stAntiEndMultiData.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
