using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One record is 52 bytes: six unsigned 32-bit values followed by seven signed ones; signedness
    /// changes only how the same four bytes are interpreted.
    /// </summary>
    public class FlightModeMecha : tsf4g_csharp_interface
    {
        public uint dwDropItemID;
        public uint dwDropItemNumber;
        public uint dwDropItemProbability;
        public uint dwHP;
        public uint dwHitDamage;
        public uint dwMechaID;
        public int iAcceleration;
        public int iMaxDelayTime;
        public int iScore;
        public int iShootStateTime;
        public int iShootTime;
        public int iSpeed;
        public int iWeapon;

        public FlightModeMecha()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Only reports success; every field stays zero until load runs.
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

            // Unsigned fields come first, then the signed ones, in exactly this order; reordering
            // or inserting a read shifts every later value by that field's size.
            iRet = srcBuf.readUInt32(ref dwDropItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDropItemNumber);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // dwDropItemProbability is an unsigned integer; its scale is not set here but by
            // whatever code reads it.
            iRet = srcBuf.readUInt32(ref dwDropItemProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwHitDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMechaID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // From here values are read as signed, so iAcceleration, iSpeed and the time fields
            // can come back negative.
            iRet = srcBuf.readInt32(ref iAcceleration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMaxDelayTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iShootStateTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iShootTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iWeapon);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
