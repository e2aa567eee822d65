using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetReportProfileAward, client to server.
    public class CSReqGetReportProfileAwardPara
    {
        public byte bDunmyData;
        public byte[] szName;
        public byte[] szPlayerPotraitURL;

        /// <summary>
        /// Fixed capacities, each counting the terminating zero: szName holds 256 bytes and
        /// szPlayerPotraitURL holds 512. Unpack reads into these same arrays and rejects any longer
        /// string.
        /// </summary>
        public CSReqGetReportProfileAwardPara()
        {
            szName = new byte[256];
            szPlayerPotraitURL = new byte[512];
        }

        public static readonly uint BASEVERSION = 696;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bDunmyData = 0;
            // Zero-filling leaves both arrays holding empty strings.
            Array.Clear(szName, 0, szName.Length);
            Array.Clear(szPlayerPotraitURL, 0, szPlayerPotraitURL.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bDunmyData);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Each string goes out as a 4-byte length, then its bytes, then a zero. The length
                // is only known after writing, so 4 bytes are reserved here and filled in later at
                // countOff.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szName);
                // Allows at most 255 characters, so the string plus its zero fits the 256-byte
                // array on the reading side.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szName, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The terminator is written explicitly and counted in the length.
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The length covers the string and its zero, e.g. "abc" stores 4.
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szPlayerPotraitURL);
                // Same rule with the 512-byte capacity: at most 511 characters.
                if (len >= 512) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szPlayerPotraitURL, len);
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
                ret = srcBuf.readUInt8(ref bDunmyData);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The size is checked against the remaining input and the array capacity before
                // any string byte is read.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szName.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                // Zero is refused because even an empty string carries its terminator.
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szName, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte must be zero, and the string may not end earlier, e.g. size 4
                // needs three non-zero bytes and then a zero.
                if (szName[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // Same checks against the 512-byte capacity.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szPlayerPotraitURL.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szPlayerPotraitURL, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szPlayerPotraitURL[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szPlayerPotraitURL) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
