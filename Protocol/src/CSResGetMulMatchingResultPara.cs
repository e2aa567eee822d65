using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetMulMatchingResult, server to client.
    public class CSResGetMulMatchingResultPara
    {
        public PromptInfo stResultInfo;
        public uint dwRivalNum;
        public STPVPPlayerGameData[] astSTPVPPlayerGameData;
        public STPVPPlayerGameData stMyPVPGameData;
        public byte[] szPvpGamesvrIP;
        public ushort wTcpPort;
        public byte[] szPvpGamesvrUDPIP;
        public ushort wUdpPort;
        public uint dwAccessCode;
        public uint dwRoomID;

        public CSResGetMulMatchingResultPara()
        {
            stResultInfo = new PromptInfo();
            astSTPVPPlayerGameData = new STPVPPlayerGameData[32];
            for (int i = 0; i < 32; i++) astSTPVPPlayerGameData[i] = new STPVPPlayerGameData();
            stMyPVPGameData = new STPVPPlayerGameData();
            // Both address fields are fixed 256-byte buffers holding a zero-terminated string,
            // which leaves room for at most 255 content bytes.
            szPvpGamesvrIP = new byte[256];
            szPvpGamesvrUDPIP = new byte[256];
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwRivalNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astSTPVPPlayerGameData[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stMyPVPGameData.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Zeroing the whole buffer makes the string empty. A reset message then packs each
            // address as a length of 1 followed by a single zero byte.
            Array.Clear(szPvpGamesvrIP, 0, szPvpGamesvrIP.Length);
            wTcpPort = 0;
            Array.Clear(szPvpGamesvrUDPIP, 0, szPvpGamesvrUDPIP.Length);
            wUdpPort = 0;
            dwAccessCode = 0;
            dwRoomID = 0;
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
                ret = destBuf.writeUInt32(dwRivalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // dwRivalNum is checked against 32 before the (int) cast in the loop, so the cast
                // never sees a value above 32.
                if (32 < dwRivalNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwRivalNum; i++)
                {
                    ret = astSTPVPPlayerGameData[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMyPVPGameData.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szPvpGamesvrIP);
                // A content length of 256 would leave no room for the terminator, and unpack
                // rejects any size over the 256-byte array.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szPvpGamesvrIP, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The terminator is always written explicitly, so the wire form ends in a zero
                // byte whatever follows in the array.
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wTcpPort);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szPvpGamesvrUDPIP);
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szPvpGamesvrUDPIP, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wUdpPort);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwAccessCode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRoomID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads fields in the same order pack writes them. A failure leaves every field after the
        /// failing one as it was, and rival slots past dwRivalNum keep their earlier content.
        /// </summary>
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
                ret = srcBuf.readUInt32(ref dwRivalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < dwRivalNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwRivalNum; i++)
                {
                    ret = astSTPVPPlayerGameData[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMyPVPGameData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is the read side of the length-prefixed string. size must fit in the
                // remaining input, fit the 256-byte array, and be at least 1 to hold the
                // terminator.
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szPvpGamesvrIP.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szPvpGamesvrIP, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szPvpGamesvrIP[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szPvpGamesvrIP) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                // The port follows the address string, so its offset depends on the string length
                // just read.
                ret = srcBuf.readUInt16(ref wTcpPort);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szPvpGamesvrUDPIP.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szPvpGamesvrUDPIP, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if (szPvpGamesvrUDPIP[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szPvpGamesvrUDPIP) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                ret = srcBuf.readUInt16(ref wUdpPort);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwAccessCode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRoomID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
