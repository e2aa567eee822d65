using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Car record of 104 bytes: ID, six hole entries, two single bytes, two 32-bit values, a
    /// 64-byte path and a 16-bit count.
    /// </summary>
    public class DriftCarBase : tsf4g_csharp_interface
    {
        public uint dwCarID;
        public DriftCarHole[] astCarHoleArray;
        public byte bOpened;
        public byte bStar;
        public uint dwCarType;
        public uint dwExchangeItemID;
        public byte[] szPath;
        public ushort wExchangeItemNum;

        public DriftCarBase()
        {
            // load indexes all six slots without null checks, so every entry must be created here.
            astCarHoleArray = new DriftCarHole[6];
            for (int i = 0; i < 6; i++) { astCarHoleArray[i] = new DriftCarHole(); }
            szPath = new byte[64];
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

            iRet = srcBuf.readUInt32(ref dwCarID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The six holes follow dwCarID and are read with the clamped cutVer, and a failure in
            // hole i leaves the holes after it untouched.
            for (int i = 0; i < 6; i++)
            {
                iRet = astCarHoleArray[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // bOpened and bStar are single bytes read back to back at offsets 28 and 29.
            iRet = srcBuf.readUInt8(ref bOpened);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bStar);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwCarType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwExchangeItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szPath, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // wExchangeItemNum takes the last two bytes, at offset 102, right after the 64-byte
            // path.
            iRet = srcBuf.readUInt16(ref wExchangeItemNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
