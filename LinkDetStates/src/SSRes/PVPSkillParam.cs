using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One PVP skill parameter row, 329 bytes: five single bytes, a 4-byte frag id, then 256 and 64
    /// bytes of text.
    /// </summary>
    public class PVPSkillParam : tsf4g_csharp_interface
    {
        public byte bFragNum;
        public byte bGetFrom;
        public byte bPVPSkillID;
        public byte bPVPSkillType;
        public byte bUnlockLv;
        public uint dwFragID;
        public byte[] szDesc;
        public byte[] szPVPSkillName;

        public PVPSkillParam()
        {
            // These sizes must equal the lengths passed to readCString in load: 256 for the
            // description, 64 for the name.
            szDesc = new byte[256];
            szPVPSkillName = new byte[64];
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

            // cutVer 0 means current, and anything above CURRVERSION is clamped to it. With both
            // versions at 1, every call loads version 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt8(ref bFragNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bGetFrom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPVPSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPVPSkillType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bUnlockLv);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwFragID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // All 256 bytes are consumed even for a short description, so the name after it always
            // starts at offset 265 (9 + 256).
            iRet = srcBuf.readCString(ref szDesc, 256);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szPVPSkillName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
