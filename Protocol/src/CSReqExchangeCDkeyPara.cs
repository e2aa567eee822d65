using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request ExchangeCDkey, client to server.
    public class CSReqExchangeCDkeyPara
    {
        /// <summary>
        /// Two strings, each sent as a 4-byte length, then the bytes, then a terminating zero. The
        /// length counts the terminator, so "AB12" goes out as length 5 plus 5 bytes, 9 in all.
        /// </summary>
        public byte[] szCDKey;
        public byte[] szSpecialKey;

        public CSReqExchangeCDkeyPara()
        {
            // 256-byte buffers hold at most 255 characters plus the terminator.
            szCDKey = new byte[256];
            szSpecialKey = new byte[256];
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            Array.Clear(szCDKey, 0, szCDKey.Length);
            Array.Clear(szSpecialKey, 0, szSpecialKey.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The length is unknown until the string is written, so 4 bytes are reserved at
                // countOff and filled in afterwards.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szCDKey);
                // A length of 256 or more leaves no room for the terminator in the 256-byte buffer
                // that unpack fills.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szCDKey, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // Back-fills the prefix with the bytes written since begin, which equals len + 1.
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szSpecialKey);
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szSpecialKey, len);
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
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The declared size must fit both the remaining input and the 256-byte array, and
                // must be at least 1 for the terminator.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szCDKey.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szCDKey, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte counted by size must be the terminator.
                if (szCDKey[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                // No zero may appear earlier. For size 5, the first four bytes must all be
                // non-zero.
                if (size != TdrTypeUtil.cstrlen(szCDKey) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szSpecialKey.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szSpecialKey, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szSpecialKey[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szSpecialKey) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
