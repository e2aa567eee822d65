using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// A droppable material: a quality byte, experience and ID (4 bytes each), then icon and name
    /// buffers of 64 bytes each.
    /// </summary>
    public class DropMaterial : tsf4g_csharp_interface
    {
        public byte bQuality;
        public uint dwEXP;
        public uint dwMaterialID;
        public byte[] szIcon;
        public byte[] szName;

        /// <summary>
        /// Both buffers are allocated at 64 bytes, the length passed to readCString in load.
        /// </summary>
        public DropMaterial()
        {
            szIcon = new byte[64];
            szName = new byte[64];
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

            iRet = srcBuf.readUInt8(ref bQuality);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwEXP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaterialID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The icon is read before the name. Both are byte buffers of equal size, so swapping
            // the calls would swap the strings without any error.
            iRet = srcBuf.readCString(ref szIcon, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
