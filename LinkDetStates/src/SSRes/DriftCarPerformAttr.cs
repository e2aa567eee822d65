using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Display values of a car's performance, one 32-bit unsigned value each. Nine fields make a
    /// 36-byte record.
    /// </summary>
    public class DriftCarPerformAttr : tsf4g_csharp_interface
    {
        public uint dwAccelerationShow;
        public uint dwCollisionSlowShow;
        public uint dwDriftGatherGasShow;
        public uint dwDriftSpeedShow;
        public uint dwGasAccelerShow;
        public uint dwGasConsumeShow;
        public uint dwJetAccelerationShow;
        public uint dwRecoveryShow;
        public uint dwTopSpeedShow;

        public DriftCarPerformAttr()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Nothing to reset. The class holds no arrays or nested records, and a successful load
        /// overwrites every field.
        /// </summary>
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

            // A cutVer of 0 means the newest layout. A request newer than this class knows is read
            // as the newest it knows.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // A layout older than BASEVERSION is refused before any field is read.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The call order is the record's byte layout, so reordering these reads shifts every
            // later field. On a failed read the method returns at once: earlier fields hold new
            // values and later ones keep their old ones.
            iRet = srcBuf.readUInt32(ref dwAccelerationShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCollisionSlowShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDriftGatherGasShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDriftSpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwGasAccelerShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwGasConsumeShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwJetAccelerationShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwRecoveryShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwTopSpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
