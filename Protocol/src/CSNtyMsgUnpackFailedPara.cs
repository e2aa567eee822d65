using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification MsgUnpackFailed, server to client.
    public class CSNtyMsgUnpackFailedPara
    {
        /// <summary>
        /// stResultInfo and stClientVersion_Android go first. The URL follows as a 4-byte length,
        /// then its bytes and a trailing zero.
        /// </summary>
        public PromptInfo stResultInfo;
        public DataVersion stClientVersion_Android;
        public byte[] szDownloadURL_Android;

        public CSNtyMsgUnpackFailedPara()
        {
            stResultInfo = new PromptInfo();
            stClientVersion_Android = new DataVersion();
            szDownloadURL_Android = new byte[512];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stClientVersion_Android.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            Array.Clear(szDownloadURL_Android, 0, szDownloadURL_Android.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersion_Android.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The length slot is reserved now and filled in after the string is written, since
                // its value is only known afterwards. For example, "abc" gives a prefix of 4
                // followed by a, b, c, 0, which is eight bytes in all.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szDownloadURL_Android);
                // One of the 512 bytes must stay free for the terminator, so at most 511
                // characters are sent.
                if (len >= 512) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szDownloadURL_Android, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersion_Android.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // Checks run in this order: enough input left, fits the 512-byte array, and holds
                // at least the terminator. A zero length is refused.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szDownloadURL_Android.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szDownloadURL_Android, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The data must end on the terminator and contain no earlier zero, so the length
                // prefix always equals the string length plus one.
                if (szDownloadURL_Android[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szDownloadURL_Android) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
