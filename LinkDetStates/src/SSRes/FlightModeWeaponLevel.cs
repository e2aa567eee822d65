using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One 40-byte record: seven unsigned 32-bit values, two floats and one signed 32-bit count.
    /// </summary>
    public class FlightModeWeaponLevel : tsf4g_csharp_interface
    {
        public uint dwBulletShowLevel;
        public uint dwDisplayDamage;
        public uint dwDisplayFireRate;
        public uint dwLevel;
        public uint dwUpgradeDiamond;
        public uint dwUpgradeGold;
        public uint dwWeaponID;
        public float fDamage;
        public float fFireRate;
        public int iBulletNum;

        public FlightModeWeaponLevel()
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

            // A cutVer of 0, or one newer than CURRVERSION, is clamped to CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The reads follow field declaration order, which is the table layout. Reordering
            // these calls shifts every later field.
            iRet = srcBuf.readUInt32(ref dwBulletShowLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // On any failure the method returns at once. Fields already read keep what they got,
            // and later fields are not touched.
            iRet = srcBuf.readUInt32(ref dwDisplayDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDisplayFireRate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgradeDiamond);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgradeGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwWeaponID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // fDamage and fFireRate are 4-byte floats that sit between the unsigned fields and
            // iBulletNum.
            iRet = srcBuf.readFloat(ref fDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fFireRate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iBulletNum is signed, unlike the unsigned fields above, so the table can hold
            // negative values here.
            iRet = srcBuf.readInt32(ref iBulletNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
