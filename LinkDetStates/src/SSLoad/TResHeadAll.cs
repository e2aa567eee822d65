using tsf4g_tdr_csharp;

namespace SSLoad
{
    /// <summary>
    /// Head of a config table file: magic, format version, the size every record takes in the
    /// file (iUint) and the record count. All four are 32-bit, in the reader's byte order.
    /// </summary>
    public class TResHead
    {
        public const int TRES_MAGIC = 0x53455254; // "TRES" read little-endian

        public int iMagic;
        public int iVersion;
        public int iUint;
        public int iCount;

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf)
        {
            TdrError.ErrorType iRet = srcBuf.readInt32(ref iMagic);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iUint);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return srcBuf.readInt32(ref iCount);
        }
    }

    /// <summary>
    /// The whole header in front of a table's records. A file that is too short or carries another
    /// magic reads as an empty table (iCount 0), so a caller never runs past the data.
    /// </summary>
    public class TResHeadAll
    {
        public TResHead mHead = new TResHead();

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf)
        {
            TdrError.ErrorType iRet = mHead.load(ref srcBuf);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet || TResHead.TRES_MAGIC != mHead.iMagic || mHead.iCount < 0)
            {
                mHead.iCount = 0;
            }
            return iRet;
        }
    }
}
