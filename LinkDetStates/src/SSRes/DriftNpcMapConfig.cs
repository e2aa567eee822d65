using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// NPC spawn settings for one map zone: eight floats (32 bytes), then four signed 32-bit
    /// integers (16 bytes), 48 bytes per record.
    /// </summary>
    public class DriftNpcMapConfig : tsf4g_csharp_interface
    {
        public float fAheadDestroyDist;
        public float fBehideDestroyDist;
        public float fGenerateDist;
        public float fInitSpeed;
        public float fNpcIntervalMax;
        public float fNpcIntervalMin;
        public float fZoneDistBegin;
        public float fZoneDistEnd;
        public int iAliveNpcMaxNum;
        public int iConfigID;
        public int iNpcGroupID;
        public int iZoneID;

        public DriftNpcMapConfig()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Reads one table record: every field in declaration order, arrays and strings at their
        /// full fixed size, in the byte order the reader is set to (tables are little-endian).
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readFloat(ref fAheadDestroyDist);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fBehideDestroyDist);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGenerateDist);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fInitSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Max is stored before Min, following name order. Reading them the other way round
            // gives no error but swaps the bounds.
            iRet = srcBuf.readFloat(ref fNpcIntervalMax);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fNpcIntervalMin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fZoneDistBegin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fZoneDistEnd);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The integer block starts at byte 32 (8 × 4), and iConfigID sits at byte 36 rather
            // than first.
            iRet = srcBuf.readInt32(ref iAliveNpcMaxNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iConfigID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNpcGroupID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iZoneID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
