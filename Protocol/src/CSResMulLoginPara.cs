using tsf4g_tdr_csharp;

namespace Protocol
{
    // Answer to the room login: flags, UDP crypt keys and the login/start timeouts (ms).
    public class CSResMulLoginPara
    {
        public PromptInfo stResultInfo;
        public uint dwFlag;
        public uint dwNumberKey1;
        public uint dwNumberKey2;
        /// <summary>
        /// A fixed 16-byte buffer. The key must end with a 0 byte inside it, so it holds at most 15
        /// characters.
        /// </summary>
        public byte[] szStringKey;
        public uint dwNotifyLoginTimeout;
        public uint dwNotifyStartTimeout;

        public CSResMulLoginPara()
        {
            stResultInfo = new PromptInfo();
            szStringKey = new byte[16];
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = stResultInfo.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwFlag); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwNumberKey1); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwNumberKey2); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            {
                // Length-prefixed string. Four bytes are reserved for the length, the text and a 0
                // byte follow, and the length is written back at lenOff. For "abc" that is 3
                // characters plus the terminator, so 4 is stored.
                int lenOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int iBegin = destBuf.getUsedSize();
                int iCount = TdrTypeUtil.cstrlen(szStringKey);
                // 15 characters plus the terminator is the most the 16-byte field accepts on
                // unpack.
                if (iCount >= 16) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szStringKey, iCount); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - iBegin), lenOff); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = destBuf.writeUInt32(dwNotifyLoginTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwNotifyStartTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = stResultInfo.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwFlag); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwNumberKey1); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwNumberKey2); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            {
                // The stored length counts the terminator. It must be 1 to 16 and no more than the
                // bytes left in srcBuf.
                uint usedSize = 0;
                ret = srcBuf.readUInt32(ref usedSize); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((long)usedSize > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if (usedSize > 16) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (usedSize < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szStringKey, (int)usedSize); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte read must be 0 and must be the first 0. Any other length gives a
                // conflict error.
                if (szStringKey[usedSize - 1] != 0 || usedSize != TdrTypeUtil.cstrlen(szStringKey) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            ret = srcBuf.readUInt32(ref dwNotifyLoginTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwNotifyStartTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
