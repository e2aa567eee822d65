using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One racer level row, 37 bytes: a single-byte level, two uints, then seven signed ints.
    /// </summary>
    public class RacerLevel : tsf4g_csharp_interface
    {
        public byte bLevel;
        public uint dwRacerID;
        public uint dwUpgradeGold;
        public int iAddEnergyBombBonusScoreRatio;
        public int iAddExpBonusRatio;
        public int iAddInvisibleExtraTime;
        public int iAddMagnetExtraTime;
        public int iAddScoreBonusRatio;
        public int iAddShootBonusScoreRatio;
        public int iAddSuperJetExtraTime;

        public RacerLevel()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Nothing is set here. Fields stay zero until load runs.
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

            // cutVer 0 means current, and values above 1 are clamped, so this always loads version
            // 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // bLevel is one byte, so levels range from 0 to 255.
            iRet = srcBuf.readUInt8(ref bLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwRacerID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgradeGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The bonus fields are read as signed Int32, so negative table values load as
            // negatives rather than as large unsigned numbers.
            iRet = srcBuf.readInt32(ref iAddEnergyBombBonusScoreRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddExpBonusRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddInvisibleExtraTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddMagnetExtraTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddScoreBonusRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddShootBonusScoreRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAddSuperJetExtraTime);
            // After this read the reader is 37 bytes on: 1 + 4 + 4 + 7 × 4.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
