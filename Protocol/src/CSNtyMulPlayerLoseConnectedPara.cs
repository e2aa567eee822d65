using tsf4g_tdr_csharp;

namespace Protocol
{
    // A racer lost the connection.
    public class CSNtyMulPlayerLoseConnectedPara
    {
        /// <summary>
        /// The whole payload is this one 4-byte value.
        /// </summary>
        public uint dwLoseConnectedUID;

        public CSNtyMulPlayerLoseConnectedPara()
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
            // A cutVer of 0 or above 714 becomes 714. Values under 265 return
            // TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt32(dwLoseConnectedUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // A short buffer returns the read error, and no other field exists.
            ret = srcBuf.readUInt32(ref dwLoseConnectedUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
