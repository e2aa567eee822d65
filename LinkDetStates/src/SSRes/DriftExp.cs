using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One row of the level table. Field sizes 4 + 8 + 1 + 4 + 4 + 4 give 25 bytes per record.
    /// </summary>
    public class DriftExp : tsf4g_csharp_interface
    {
        public int iLevel;
        public ulong ullMinExp;
        public byte bUnlockID;
        public uint dwMaxCarLevel;
        public uint dwMaxPhysicalPoint;
        public uint dwUpgradePhysicalPoint;

        public DriftExp()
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

            // iLevel is read as signed, and the remaining integers as unsigned.
            iRet = srcBuf.readInt32(ref iLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // ullMinExp is 64-bit and takes 8 bytes. Reading it as 32-bit would misplace the
            // one-byte bUnlockID and every field after it.
            iRet = srcBuf.readUInt64(ref ullMinExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bUnlockID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaxCarLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaxPhysicalPoint);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgradePhysicalPoint);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
