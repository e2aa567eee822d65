using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One 89-byte record: a one-byte level, eighteen unsigned 32-bit values and two unsigned
    /// 64-bit values, in that order.
    /// </summary>
    public class JewelLevel : tsf4g_csharp_interface
    {
        public byte bLevel;
        public uint dwAccelSpeed;
        public uint dwAdditionGold;
        public uint dwChangeSubTrackSpeed;
        public uint dwCheckPointGas;
        public uint dwCheckPointScore;
        public uint dwComboGold;
        public uint dwComboScore;
        public uint dwComboTriggerGhost;
        public uint dwDestroyScore;
        public uint dwDoublePickGold;
        public uint dwEmergencyGas;
        public uint dwExtraGas;
        public uint dwHitTrunkTriggerBoost;
        public uint dwJewelID;
        public uint dwMaxSpeed;
        public uint dwMileageScore;
        public uint dwUpgradeGold;
        public uint dwUpgradeTrophy;
        public ulong ullExp;
        public ulong ullTotalExp;

        public JewelLevel()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Touches no field and always reports success.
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

            // A cutVer of 0, or one newer than CURRVERSION, is read as CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Only a nonzero cutVer below BASEVERSION gets here.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // bLevel is a single byte, so levels above 255 cannot be stored in this table.
            iRet = srcBuf.readUInt8(ref bLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The reads are positional. Swapping two of these 32-bit calls swaps their values
            // without any error.
            iRet = srcBuf.readUInt32(ref dwAccelSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwAdditionGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwChangeSubTrackSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCheckPointGas);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCheckPointScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwComboGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwComboScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwComboTriggerGhost);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDestroyScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDoublePickGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwEmergencyGas);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwExtraGas);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwHitTrunkTriggerBoost);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // dwJewelID sits in the middle of the record, at byte 53, not at the start.
            iRet = srcBuf.readUInt32(ref dwJewelID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaxSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMileageScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // dwUpgradeGold and dwUpgradeTrophy follow the stat fields. JewelQualityParam has the
            // stat fields but not these two.
            iRet = srcBuf.readUInt32(ref dwUpgradeGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwUpgradeTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // ullExp and ullTotalExp are 8 bytes each and close the record, at bytes 73 to 88.
            iRet = srcBuf.readUInt64(ref ullExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // A failure here leaves every earlier field already filled.
            iRet = srcBuf.readUInt64(ref ullTotalExp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
