using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SendChatInfo, client to server.
    public class CSReqSendChatInfo
    {
        public byte bChannel;
        /// <summary>
        /// 256-byte buffer of NUL-terminated text, so at most 255 bytes of text are sent.
        /// </summary>
        public byte[] szChatMsg;
        public uint dwReciverUID;

        public CSReqSendChatInfo()
        {
            szChatMsg = new byte[256];
        }

        public static readonly uint BASEVERSION = 700;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bChannel = 0;
            Array.Clear(szChatMsg, 0, szChatMsg.Length);
            dwReciverUID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bChannel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The length slot is reserved before the text and filled afterward with the byte
                // count since begin, text plus terminator.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szChatMsg);
                // 256 is refused to keep room for the terminator; 255 bytes of text give a length
                // field of 256.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szChatMsg, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwReciverUID);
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
                ret = srcBuf.readUInt8(ref bChannel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // These checks run before any copy, so a length larger than the input or the
                // 256-byte buffer is refused.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szChatMsg.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szChatMsg, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The size must end in exactly one zero: a zero earlier in the text makes cstrlen
                // shorter, and the message is refused.
                if (szChatMsg[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szChatMsg) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                // dwReciverUID follows the variable-length string, so it is read only after
                // exactly size bytes of string are consumed.
                ret = srcBuf.readUInt32(ref dwReciverUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
