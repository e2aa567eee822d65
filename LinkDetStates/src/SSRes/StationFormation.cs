using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One station formation row, 121 bytes: eight group ids (32), one byte, six uints (24), and a
    /// 64-byte resource name.
    /// </summary>
    public class StationFormation : tsf4g_csharp_interface
    {
        public uint[] FormGroupID;
        public byte bGenerateType;
        public uint dwEndDistance;
        public uint dwItemID;
        public uint dwMaxRowSpace;
        public uint dwMinRowSpace;
        public uint dwStartDistance;
        public uint dwStationFormID;
        public byte[] szItemRes;

        public StationFormation()
        {
            // This 8 must match the load loop count. A shorter array would throw
            // IndexOutOfRangeException partway through a record.
            FormGroupID = new uint[8];
            szItemRes = new byte[64];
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

            // All eight slots are always read whatever they hold, which keeps later fields at
            // fixed offsets. bGenerateType sits at offset 32.
            for (int i = 0; i < 8; i++)
            {
                // An error in slot i returns with the slots before i already overwritten.
                iRet = srcBuf.readUInt32(ref FormGroupID[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readUInt8(ref bGenerateType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwEndDistance);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaxRowSpace);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMinRowSpace);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwStartDistance);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwStationFormID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // This string starts at offset 57 (32 + 1 + 24) and runs to 121.
            iRet = srcBuf.readCString(ref szItemRes, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
