using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response BuyTechnologyPoint, server to client.
    public class CSResBuyTechnologyPointPara
    {
        /// <summary>
        /// Wire order is stResultInfo, dwCurTechnologyPoint, bTodayTechnologyPointBuyNum, then
        /// stMoneyUseInfoArray. pack and unpack must match field for field.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwCurTechnologyPoint;
        public byte bTodayTechnologyPointBuyNum;
        public MoneyUseInfoArray stMoneyUseInfoArray;

        /// <summary>
        /// Allocates the nested members so construct, pack and unpack can call them without a null
        /// check.
        /// </summary>
        public CSResBuyTechnologyPointPara()
        {
            stResultInfo = new PromptInfo();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        public static readonly uint BASEVERSION = 638;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the scalars and constructs the nested members. The first nested error is returned
        /// as is.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurTechnologyPoint = 0;
            bTodayTechnologyPointBuyNum = 0;
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Below 638 it fails before writing; for
            // example 620 gives TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The clamped cutVer, not the caller's value, is passed to the nested members.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTechnologyPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayTechnologyPointBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Returns at the first failed read, leaving a partly updated object.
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
                ret = srcBuf.readUInt32(ref dwCurTechnologyPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayTechnologyPointBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
