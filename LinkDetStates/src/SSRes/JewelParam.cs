using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One 45-byte record: four 32-bit item ids, five single bytes, two 32-bit costs, then four
    /// more 32-bit values.
    /// </summary>
    public class JewelParam : tsf4g_csharp_interface
    {
        public uint[] NeedItemID;
        public byte bJewelHighQuality;
        public byte bJewelLowQuality;
        public byte bLvlUpperLimit;
        public byte bNeedJewelNum;
        public byte bQualityID;
        public uint dwAdvanceGold;
        public uint dwAdvanceTrophy;
        /// <summary>
        /// Holds four unsigned 32-bit values, read after dwAdvanceTrophy at the end of the record.
        /// </summary>
        public uint[] szNeedItemValue;

        public JewelParam()
        {
            // Both arrays need at least 4 elements, because load writes indexes 0 to 3 of each by
            // reference.
            NeedItemID = new uint[4];
            szNeedItemValue = new uint[4];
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

            // A cutVer of 0, or one above CURRVERSION, is read as CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The 4 here must match the array length. A shorter array throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readUInt32(ref NeedItemID[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The five one-byte fields start at byte 16, after the four ids.
            iRet = srcBuf.readUInt8(ref bJewelHighQuality);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bJewelLowQuality);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bLvlUpperLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bNeedJewelNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bQualityID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwAdvanceGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwAdvanceTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // szNeedItemValue fills the last 16 bytes of the record, bytes 29 to 44.
            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readUInt32(ref szNeedItemValue[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
    }
}
