using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response NobleRefreshStationCD, server to client.
    public class CSResNobleRefreshStationCDPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// One byte, so the value ranges from 0 to 255.
        /// </summary>
        public byte bNobleRefreshCDNum;
        public DStationInfo stEStationInfo;

        public CSResNobleRefreshStationCDPara()
        {
            stResultInfo = new PromptInfo();
            stEStationInfo = new DStationInfo();
        }

        /// <summary>
        /// The lowest cutVer accepted is 247. pack and unpack refuse anything below it.
        /// </summary>
        public static readonly uint BASEVERSION = 247;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets stResultInfo, the refresh count and stEStationInfo, and returns the first member
        /// error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNobleRefreshCDNum = 0;
            ret = stEStationInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        /// <summary>
        /// Order is stResultInfo, the one-byte bNobleRefreshCDNum, then stEStationInfo. unpack
        /// follows the same order, and every nested member gets the same clamped cutVer.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 encodes at 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNobleRefreshCDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stEStationInfo.pack(ref destBuf, cutVer);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNobleRefreshCDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stEStationInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
