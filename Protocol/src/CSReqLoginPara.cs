using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request Login, client to server.
    public class CSReqLoginPara
    {
        public byte bPlatformID;
        public PlayerID stPlayerID;
        /// <summary>
        /// Fixed 1024-byte buffer holding a zero-terminated token. On the wire it carries at most
        /// 1023 characters plus the terminator.
        /// </summary>
        public byte[] szToken;

        public CSReqLoginPara()
        {
            stPlayerID = new PlayerID();
            szToken = new byte[1024];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bPlatformID = 0;
            ret = stPlayerID.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            Array.Clear(szToken, 0, szToken.Length);
            return ret;
        }

        /// <summary>
        /// Layout is the platform byte, the nested PlayerID, then a 4-byte length followed by the
        /// token bytes and a zero terminator.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bPlatformID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPlayerID.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The length is not known yet, so 4 bytes are reserved here and filled in at
                // countOff once the string is written.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szToken);
                // A length of 1024 would leave no room for the terminator in the receiver's
                // 1024-byte szToken.
                if (len >= 1024) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szToken, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // Backfills the byte count including the terminator; for example, the token "abc"
                // gives 4.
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
                ret = srcBuf.readUInt8(ref bPlatformID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPlayerID.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The length must fit both the remaining input and szToken, and must be at least 1
                // to hold the terminator.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szToken.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szToken, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte must be the terminator, and no earlier zero may end the string;
                // for example, a size of 4 needs three non-zero bytes followed by 0.
                if (szToken[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szToken) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
