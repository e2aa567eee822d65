using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request BuyPhysicalPoint, client to server.
    public class CSReqBuyPhysicalPointPara
    {
        /// <summary>
        /// Wire layout: dwVersion, dwReqTrophyNum, dwTrophyNum, dwBuyNum, 4 bytes each, 16 bytes in
        /// all. With equal widths, an order mismatch between pack and unpack reads without error
        /// but swaps values.
        /// </summary>
        public uint dwVersion;
        public uint dwReqTrophyNum;
        public uint dwTrophyNum;
        public uint dwBuyNum;

        public CSReqBuyPhysicalPointPara()
        {
        }

        public static readonly uint BASEVERSION = 604;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            dwReqTrophyNum = 0;
            dwTrophyNum = 0;
            dwBuyNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. A value from 1 to 603 fails with
            // TDR_ERR_CUTVER_TOO_SMALL before any write.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // dwVersion is sent as plain data and is never compared with cutVer.
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwReqTrophyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTrophyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwBuyNum);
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
                // A failed read leaves earlier fields already overwritten and later ones
                // unchanged.
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwReqTrophyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTrophyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
