using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One car skill row, 412 bytes: two bytes, three uints, three floats, 384 bytes of text, then
    /// a 2-byte skill id.
    /// </summary>
    public class TCarSkill : tsf4g_csharp_interface
    {
        public byte bLevel;
        public byte bUnlock;
        public uint dwCarID;
        public uint dwUpgrateGold;
        public uint dwUpgrateVehiclePart;
        public float fExtraValue1;
        public float fValue1;
        public float fValueScale;
        public byte[] szDescription;
        public byte[] szName;
        public byte[] szUnit;
        public ushort wSkillID;

        public TCarSkill()
        {
            // The lengths 256, 64 and 64 must match the readCString calls in load.
            szDescription = new byte[256];
            szName = new byte[64];
            szUnit = new byte[64];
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

            // cutVer 0 or above 1 is clamped to 1, the only version defined here.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // bLevel and bUnlock are single bytes, each ranging from 0 to 255.
            iRet = srcBuf.readUInt8(ref bLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bUnlock);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCarID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgrateGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgrateVehiclePart);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fExtraValue1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fValue1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fValueScale);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Text begins at offset 26 (2 + 12 + 12) and always takes 384 bytes, however short the
            // strings are.
            iRet = srcBuf.readCString(ref szDescription, 256);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szUnit, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // wSkillID comes last, at offset 410, after all three strings. Reading it earlier
            // would take text bytes as the id.
            iRet = srcBuf.readUInt16(ref wSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
