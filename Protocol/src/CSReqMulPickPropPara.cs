using tsf4g_tdr_csharp;

namespace Protocol
{
    // Picks the prop in slot bIndex at the given rank and distance.
    public class CSReqMulPickPropPara
    {
        /// <summary>
        /// Wire layout is bIndex, bCurRank, dwCurDistance: 1 + 1 + 4 = 6 bytes. pack and unpack
        /// must keep this same order.
        /// </summary>
        public byte bIndex;
        public byte bCurRank;
        public uint dwCurDistance;

        public CSReqMulPickPropPara()
        {
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Leaves every field untouched, so values from an earlier use of the instance remain.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or any value above 714, is treated as 714; e.g. 900 packs as 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // This is checked before any write, so a version below 265 writes nothing.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt8(bIndex); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bCurRank); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwCurDistance); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // Stops at the first failed read; fields after it keep their previous values.
            ret = srcBuf.readUInt8(ref bIndex); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bCurRank); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwCurDistance); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
