using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request ReportInfo, client to server.
    public class CSReqReportInfo
    {
        public uint dwUID;
        public byte bReportID;
        /// <summary>
        /// Fixed 1024-byte buffer holding NUL-terminated text, so at most 1023 bytes of text fit.
        /// </summary>
        public byte[] szReportMsg;

        public CSReqReportInfo()
        {
            szReportMsg = new byte[1024];
        }

        public static readonly uint BASEVERSION = 700;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every field; the message buffer is zeroed in place and keeps its 1024-byte
        /// capacity.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwUID = 0;
            bReportID = 0;
            Array.Clear(szReportMsg, 0, szReportMsg.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one newer than CURRVERSION, means the current version; anything
            // below BASEVERSION is refused.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bReportID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The 4-byte length slot is reserved first and filled in after the text, because
                // the length is known only then.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szReportMsg);
                // Refusing 1024 leaves room for the terminator. Example: "abc" has len 3 and goes
                // out with a length field of 4.
                if (len >= 1024) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szReportMsg, len);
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
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bReportID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The length must fit both the remaining input and the buffer, and must count at
                // least the terminator.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szReportMsg.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szReportMsg, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szReportMsg[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                // A zero byte before the end means the length and the text disagree, so the
                // message is refused.
                if (size != TdrTypeUtil.cstrlen(szReportMsg) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
