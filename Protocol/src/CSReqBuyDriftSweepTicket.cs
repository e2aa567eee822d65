using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request BuyDriftSweepTicket, client to server.
    public class CSReqBuyDriftSweepTicket
    {
        /// <summary>
        /// Wire layout: dwNeedTrophy then dwNeedRedTrophy, 4 bytes each, 8 bytes in all.
        /// </summary>
        public uint dwNeedTrophy;
        public uint dwNeedRedTrophy;

        public CSReqBuyDriftSweepTicket()
        {
        }

        public static readonly uint BASEVERSION = 645;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwNeedTrophy = 0;
            dwNeedRedTrophy = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. A value from 1 to 644 fails with
            // TDR_ERR_CUTVER_TOO_SMALL and nothing is written.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwNeedTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNeedRedTrophy);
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
                // If the second read fails, dwNeedTrophy already holds the new value.
                ret = srcBuf.readUInt32(ref dwNeedTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNeedRedTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
