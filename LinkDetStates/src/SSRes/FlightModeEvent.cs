using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One record is 83 bytes: two 8-slot uint arrays (64 bytes), three single bytes, then four
    /// unsigned 32-bit values with no padding.
    /// </summary>
    public class FlightModeEvent : tsf4g_csharp_interface
    {
        public uint[] MechaID;
        public uint[] MechaTime;
        public byte bEvenType;
        public byte bMechaNum;
        public byte bStopGenerateLevelRow;
        public uint dwBeginDelayTime;
        public uint dwDistance;
        public uint dwEndDelayTime;
        public uint dwEventID;

        public FlightModeEvent()
        {
            // Both arrays must stay length 8 to match the read loops in load.
            MechaID = new uint[8];
            MechaTime = new uint[8];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Leaves both arrays as allocated, all zero on a new object.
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

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // All eight MechaID and MechaTime slots are read whatever bMechaNum holds, so the byte
            // layout never depends on it.
            for (int i = 0; i < 8; i++)
            {
                iRet = srcBuf.readUInt32(ref MechaID[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 8; i++)
            {
                iRet = srcBuf.readUInt32(ref MechaTime[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // After these three bytes the 32-bit fields start at offsets 67, 71, 75 and 79, not on
            // 4-byte boundaries.
            iRet = srcBuf.readUInt8(ref bEvenType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bMechaNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bStopGenerateLevelRow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBeginDelayTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDistance);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwEndDelayTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwEventID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
