using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Per-difficulty tuning for drift-mode NPCs: eleven floats, then three signed 32-bit integers,
    /// 14 × 4 = 56 bytes per record.
    /// </summary>
    public class DriftNpcDiffcultCfg : tsf4g_csharp_interface
    {
        public float fDriftCheat;
        public float fDriftDistanceOffset;
        public float fDriftInnerOffset;
        public float fDriftOffsetSpeed;
        public float fDriftOffsetSpeedLerpTime;
        public float fHighSpeedRatio;
        public float fImpactAvoidDist;
        public float fImpactAvoidRatio;
        public float fPerfectNo2LeftTime;
        public float fPerfectNo2RightTime;
        public float fSlowSpeedRatio;
        public int iConfigID;
        public int iFollowDeltaRoad;
        public int iNo2DeltaRoad;

        public DriftNpcDiffcultCfg()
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

            // Fields are read in declaration order, which is alphabetical here. A new field's read
            // goes where the table stores it, which need not be at the end.
            iRet = srcBuf.readFloat(ref fDriftCheat);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftDistanceOffset);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftInnerOffset);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftOffsetSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftOffsetSpeedLerpTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fHighSpeedRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fImpactAvoidDist);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fImpactAvoidRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fPerfectNo2LeftTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fPerfectNo2RightTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSlowSpeedRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iConfigID comes after all the floats, starting at byte 44 (11 × 4), not at offset 0.
            iRet = srcBuf.readInt32(ref iConfigID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iFollowDeltaRoad);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNo2DeltaRoad);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
