using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SendZippedMsg, client to server.
    public class CSReqSendZippedMsgPara
    {
        /// <summary>
        /// dwMsgSize is the number of szMsgData bytes on the wire, at most 51200, the buffer size.
        /// </summary>
        public uint dwMsgSize;
        public byte[] szMsgData;

        public CSReqSendZippedMsgPara()
        {
            szMsgData = new byte[51200];
        }

        public static readonly uint BASEVERSION = 53;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwMsgSize = 0;
            Array.Clear(szMsgData, 0, szMsgData.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwMsgSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is bounded before the loop so that szMsgData[i] stays in range. A size
                // of 0 writes only the 4-byte count, and each data byte goes out on its own.
                if (51200 < dwMsgSize) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwMsgSize; i++)
                {
                    ret = destBuf.writeUInt8(szMsgData[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // BASEVERSION is 53, so a cutVer from 1 to 52 is rejected, while 0 still means 714.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwMsgSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Only the first dwMsgSize bytes are overwritten on unpack, and later bytes keep
                // their earlier contents.
                if (51200 < dwMsgSize) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwMsgSize; i++)
                {
                    ret = srcBuf.readUInt8(ref szMsgData[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
