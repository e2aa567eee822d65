using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Skill values for one car at one skill level. The layout is four 16-byte attribute records
    /// (64 bytes), then car ID (4) and level (2), 70 bytes in all.
    /// </summary>
    public class DriftCarSkillValue : tsf4g_csharp_interface
    {
        public DriftCarSkillAttrValue[] astSkillAttrValueArray;
        public uint dwCarID;
        public ushort wSkillLevel;

        public DriftCarSkillValue()
        {
            // Every slot is filled so load can call into each element without a null check. The
            // length 4 has to agree with the loop in load.
            astSkillAttrValueArray = new DriftCarSkillAttrValue[4];
            for (int i = 0; i < 4; i++) { astSkillAttrValueArray[i] = new DriftCarSkillAttrValue(); }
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

            // The array comes first in the layout, ahead of the car ID. A failure in element i
            // leaves the elements after i unchanged.
            for (int i = 0; i < 4; i++)
            {
                iRet = astSkillAttrValueArray[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readUInt32(ref dwCarID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wSkillLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
