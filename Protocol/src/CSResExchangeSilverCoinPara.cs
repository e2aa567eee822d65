using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response ExchangeSilverCoin, server to client.
    public class CSResExchangeSilverCoinPara
    {
        /// <summary>
        /// Layout is the prompt info, then four 32-bit values, then two single bytes: 4 × 4 + 2 =
        /// 18 bytes after the prompt info.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwCurSilver;
        public uint dwCurGold;
        public uint dwCurTrophy;
        public uint dwCurRedDiamond;
        /// <summary>
        /// These two are single bytes on the wire, so neither can carry a value above 255.
        /// </summary>
        public byte bExchangeType;
        public byte bTodayExchangeNum;

        public CSResExchangeSilverCoinPara()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// There is no earlier layout for this message, so any cutVer from 1 to 644 is rejected.
        /// </summary>
        public static readonly uint BASEVERSION = 645;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// The scalars are zeroed only after the prompt info resets. If that reset fails, they keep
        /// their old values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurSilver = 0;
            dwCurGold = 0;
            dwCurTrophy = 0;
            dwCurRedDiamond = 0;
            bExchangeType = 0;
            bTodayExchangeNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or anything above 714 becomes 714 before the version check.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The four currency totals must stay in this order, because unpack reads them back
                // as silver, gold, trophy, red diamond.
                ret = destBuf.writeUInt32(dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The single-byte writes come last. Moving them before the 32-bit values would
                // shift every offset that follows.
                ret = destBuf.writeUInt8(bExchangeType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayExchangeNum);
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
                ret = srcBuf.readUInt32(ref dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bExchangeType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayExchangeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
