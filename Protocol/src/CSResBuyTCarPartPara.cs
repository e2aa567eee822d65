using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response BuyTCarPart, server to client.
    public class CSResBuyTCarPartPara
    {
        /// <summary>
        /// Wire order is stResultInfo, dwItemValue, bDailyBuyNum, stMoneyUseInfoArray, then
        /// bBoostValue last. unpack reads in the same order.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwItemValue;
        public byte bDailyBuyNum;
        public MoneyUseInfoArray stMoneyUseInfoArray;
        public byte bBoostValue;

        /// <summary>
        /// Allocates the nested members so later calls on them never meet null.
        /// </summary>
        public CSResBuyTCarPartPara()
        {
            stResultInfo = new PromptInfo();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        public static readonly uint BASEVERSION = 563;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the scalars and constructs the nested members. If stMoneyUseInfoArray fails, the
        /// method returns before bBoostValue is reset.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwItemValue = 0;
            bDailyBuyNum = 0;
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bBoostValue = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Below 563 it returns
            // TDR_ERR_CUTVER_TOO_SMALL and nothing is written; for example 500 fails.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwItemValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bDailyBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bBoostValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Returns at the first failed read. Earlier fields stay updated, and later ones,
        /// bBoostValue included, are untouched.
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
                ret = srcBuf.readUInt32(ref dwItemValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bDailyBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bBoostValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
