using tsf4g_tdr_csharp;

namespace Protocol
{
    // One racer's connection state and public UDP address.
    public class PlayerUDPInfo
    {
        /// <summary>
        /// Layout is dwUID (4), bTcpConnected (1), bUdpConneted (1), szIp as a 4-byte length plus
        /// characters plus terminator, then wPort (2). An empty szIp packs to 4 + 1 + 1 + 4 + 1 + 2
        /// = 13 bytes.
        /// </summary>
        public uint dwUID;
        public byte bTcpConnected;
        public byte bUdpConneted;
        public byte[] szIp;
        public ushort wPort;

        public PlayerUDPInfo()
        {
            szIp = new byte[64];
        }

        /// <summary>
        /// BASEVERSION is 265, so any cutVer from 1 to 264 fails with TDR_ERR_CUTVER_TOO_SMALL. A
        /// cutVer of 0 still means CURRVERSION.
        /// </summary>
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
            ret = destBuf.writeUInt32(dwUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bTcpConnected); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bUdpConneted); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            {
                // The length slot is reserved first and back-filled with the bytes written,
                // terminator included. At most 63 characters fit.
                int lenOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int iBegin = destBuf.getUsedSize();
                int iCount = TdrTypeUtil.cstrlen(szIp);
                if (iCount >= 64) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szIp, iCount); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - iBegin), lenOff); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = destBuf.writeUInt16(wPort); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readUInt32(ref dwUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bTcpConnected); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bUdpConneted); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            {
                uint usedSize = 0;
                ret = srcBuf.readUInt32(ref usedSize); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The long cast keeps a length above int.MaxValue from going negative, so such a
                // length fails as a short buffer.
                if ((long)usedSize > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if (usedSize > 64) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (usedSize < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szIp, (int)usedSize); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The terminator must sit at the last byte and no zero may appear earlier.
                if (szIp[usedSize - 1] != 0 || usedSize != TdrTypeUtil.cstrlen(szIp) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            ret = srcBuf.readUInt16(ref wPort); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
