using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request FindGuild, client to server.
    public class CSReqFindGuild
    {
        public uint dwGuildID;
        public byte[] szGuildName;

        public CSReqFindGuild()
        {
            // Fixed 256-byte buffer. A name plus its zero terminator must fit, so at most 255
            // bytes of text.
            szGuildName = new byte[256];
        }

        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwGuildID = 0;
            Array.Clear(szGuildName, 0, szGuildName.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwGuildID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                // Room for the length prefix is reserved now and filled in once the string size is
                // known.
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szGuildName);
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szGuildName, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // This terminator is counted in the prefix, so "abc" is sent as prefix 4 followed
                // by four bytes.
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
                ret = srcBuf.readUInt32(ref dwGuildID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The prefix is checked against the remaining input and the 256-byte buffer before
                // any copy.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szGuildName.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                // Zero is refused because even an empty name carries its terminator.
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szGuildName, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szGuildName[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                // A zero byte earlier in the data would make the text shorter than the prefix
                // claims.
                if (size != TdrTypeUtil.cstrlen(szGuildName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
