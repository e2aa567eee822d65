using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One car level row, 62 bytes: two single bytes, three uints (12) and twelve floats (48).
    /// </summary>
    public class TCarLevel : tsf4g_csharp_interface
    {
        public byte bBreachValue;
        public byte bLevel;
        public uint dwCarID;
        public uint dwUpgrateGold;
        public uint dwUpgrateTrophy;
        /// <summary>
        /// Each stat comes as a pair: the raw value, then its Show value. The loader reads both
        /// alike and never derives one from the other.
        /// </summary>
        public float fAcclerate;
        public float fAcclerateShow;
        public float fEnergySpeed;
        public float fEnergySpeedShow;
        public float fGas;
        public float fGasShow;
        public float fLastTime;
        public float fLastTimeShow;
        public float fMaxSpeed;
        public float fMaxSpeedShow;
        public float fWeight;
        public float fWeightShow;

        public TCarLevel()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// This sets no field. Only load fills the record.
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

            // 0 means use the current version, and a value above 1 is clamped to 1, so this record
            // always loads as version 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // bBreachValue is read before bLevel. Swapping these two reads would swap their values
            // without any error, since both are one byte.
            iRet = srcBuf.readUInt8(ref bBreachValue);
            // A failed read returns right away. Fields read before it already hold their new
            // values.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bLevel);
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

            iRet = srcBuf.readUInt32(ref dwUpgrateTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The float block starts at offset 14 (2 + 12), and fWeightShow, the last float, sits
            // at 58.
            iRet = srcBuf.readFloat(ref fAcclerate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fAcclerateShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fEnergySpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fEnergySpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGas);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGasShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fLastTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fLastTimeShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMaxSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMaxSpeedShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // After this read succeeds, the reader is 62 bytes past its start.
            iRet = srcBuf.readFloat(ref fWeightShow);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
