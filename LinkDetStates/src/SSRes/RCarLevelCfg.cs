using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One racing car level row, 54 bytes: two single bytes, seven uints (28) and six floats (24).
    /// </summary>
    public class RCarLevelCfg : tsf4g_csharp_interface
    {
        public byte bLevel;
        public byte bSkillID;
        public uint dwCarID;
        public uint dwExtraGoldRatio;
        public uint dwMilegeExtraScore;
        public uint dwSkillPara1;
        public uint dwSkillParaTranslated;
        public uint dwUpgrateGold;
        public uint dwUpgrateTrophy;
        public float fAcclerateShow;
        public float fChangeRoadSpeedShow;
        public float fGasShow;
        public float fSkillDefaultValue;
        public float fSpeedShow;
        public float fWeightShow;

        /// <summary>
        /// There are no arrays to allocate. Every field stays zero until load fills it.
        /// </summary>
        public RCarLevelCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// This sets nothing and always returns no error, so a fresh record keeps its zero
        /// defaults.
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

            // cutVer 0 or above 1 becomes 1, the only version this record knows.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Read order is the byte layout. Moving one call shifts every later field and misreads
            // the rest of the row.
            iRet = srcBuf.readUInt8(ref bLevel);
            // A failed read returns at once. Fields already read keep their new values, and later
            // ones keep their old values.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCarID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwExtraGoldRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMilegeExtraScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwSkillPara1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwSkillParaTranslated);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgrateGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgrateTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Floats start at offset 30 (2 + 28). Each readFloat takes 4 bytes.
            iRet = srcBuf.readFloat(ref fAcclerateShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fChangeRoadSpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGasShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSkillDefaultValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Once this read succeeds, the reader is 54 bytes past where load began.
            iRet = srcBuf.readFloat(ref fWeightShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
