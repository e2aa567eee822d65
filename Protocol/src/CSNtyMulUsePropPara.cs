using tsf4g_tdr_csharp;

namespace Protocol
{
    // Another racer used a prop.
    public class CSNtyMulUsePropPara
    {
        /// <summary>
        /// Fixed part on the wire is dwSrcUID 4, dwDstUID 4 and bPropID 1, so 9 bytes come before
        /// stPropParam.
        /// </summary>
        public uint dwSrcUID;
        public uint dwDstUID;
        public byte bPropID;
        public PropParam stPropParam;

        public CSNtyMulUsePropPara()
        {
            // construct does not touch stPropParam, so it is allocated here and refilled in place
            // by unpack.
            stPropParam = new PropParam();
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
            // A cutVer of 0 or above 714 becomes 714. Values under 265 are rejected.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt32(dwSrcUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwDstUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bPropID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // stPropParam comes last and receives the normalized cutVer.
            ret = stPropParam.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // Same order as pack. A change in one method alone misreads everything after it.
            ret = srcBuf.readUInt32(ref dwSrcUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwDstUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bPropID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stPropParam.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
