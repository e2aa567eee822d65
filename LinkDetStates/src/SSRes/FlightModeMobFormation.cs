using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One record is 32 bytes: eight unsigned 32-bit values, Column1 to Column5 first, then
    /// dwFormationGroup, dwFormationId and dwLine.
    /// </summary>
    public class FlightModeMobFormation : tsf4g_csharp_interface
    {
        public uint dwColumn1;
        public uint dwColumn2;
        public uint dwColumn3;
        public uint dwColumn4;
        public uint dwColumn5;
        public uint dwFormationGroup;
        public uint dwFormationId;
        public uint dwLine;

        public FlightModeMobFormation()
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

            // The five column values are separate fields, not an array, so adding a sixth takes a
            // new field and a new read at the right place in this sequence.
            iRet = srcBuf.readUInt32(ref dwColumn1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwColumn2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwColumn3);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwColumn4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwColumn5);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Group, id and line come after the columns on disk; reading them first would swap
            // their bytes with the column values.
            iRet = srcBuf.readUInt32(ref dwFormationGroup);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwFormationId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwLine);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
