using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record ActivityQualifyInfo, nested in protocol messages.
    public class ActivityQualifyInfo
    {
        /// <summary>
        /// Wire order is szTitle, szContend, szDiscountType, iNeedShowActPage, szDiscountURL,
        /// bPayChannel, dwSaveValue. The format carries no field tags, so pack and unpack must keep
        /// this same order.
        /// </summary>
        public byte[] szTitle;
        public byte[] szContend;
        public byte[] szDiscountType;
        public int iNeedShowActPage;
        public byte[] szDiscountURL;
        public byte bPayChannel;
        public uint dwSaveValue;

        public ActivityQualifyInfo()
        {
            // Each string buffer has a fixed capacity: 256 bytes for the first three and 512 for
            // the URL. Each holds the text plus its terminating zero, so at most 255 or 511 text
            // bytes fit.
            szTitle = new byte[256];
            szContend = new byte[256];
            szDiscountType = new byte[256];
            szDiscountURL = new byte[512];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes every field in place; the existing arrays are kept, not reallocated.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            Array.Clear(szTitle, 0, szTitle.Length);
            Array.Clear(szContend, 0, szContend.Length);
            Array.Clear(szDiscountType, 0, szDiscountType.Length);
            iNeedShowActPage = 0;
            Array.Clear(szDiscountURL, 0, szDiscountURL.Length);
            bPayChannel = 0;
            dwSaveValue = 0;
            return ret;
        }

        /// <summary>
        /// A cutVer of 0 or above CURRVERSION packs as CURRVERSION. Each string goes out as a
        /// 4-byte length slot, its bytes up to the first zero, then one zero byte.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The slot is reserved first and filled once the string is written, because the
                // length is known only afterwards; countOff records where to patch it.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szTitle);
                // A 256-byte string leaves no room for its terminator, so 256 characters is
                // already too long.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szTitle, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The patched length counts the terminator: "abc" gives 4, so the field takes 8
                // bytes in all.
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szContend);
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szContend, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szDiscountType);
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szDiscountType, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeInt32(iNeedShowActPage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szDiscountURL);
                // The URL buffer is 512 bytes, so its limit is 511 text bytes.
                if (len >= 512) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szDiscountURL, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bPayChannel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSaveValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads fields in exactly pack's order. On an error it returns at once, so fields read so
        /// far are updated and the rest keep their old values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // These checks run before any copy. The stated length must fit both the unread
                // input and the 256-byte buffer, and must be at least 1 to hold the terminator.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szTitle.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szTitle, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last copied byte must be the terminator, and cstrlen must end exactly there.
                // A zero earlier in the data, as in "ab\0c\0" with size 5, fails as a length
                // conflict.
                if (szTitle[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szTitle) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szContend.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szContend, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szContend[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szContend) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szDiscountType.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szDiscountType, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szDiscountType[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szDiscountType) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                ret = srcBuf.readInt32(ref iNeedShowActPage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                // Same checks as for the earlier strings, against the 512-byte URL buffer.
                if ((int)size > szDiscountURL.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szDiscountURL, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szDiscountURL[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szDiscountURL) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                ret = srcBuf.readUInt8(ref bPayChannel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSaveValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
