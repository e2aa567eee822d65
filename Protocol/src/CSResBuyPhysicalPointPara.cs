using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response BuyPhysicalPoint, server to client.
    public class CSResBuyPhysicalPointPara
    {
        /// <summary>
        /// Wire order is stResultInfo, dwCurPhysicalPoint, bTodayPhysicalPointBuyNum, then
        /// stMoneyUseInfoArray. pack and unpack must keep the same order or the fields shift.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwCurPhysicalPoint;
        public byte bTodayPhysicalPointBuyNum;
        public MoneyUseInfoArray stMoneyUseInfoArray;

        /// <summary>
        /// Allocates the nested members so construct, pack and unpack never call them on null.
        /// </summary>
        public CSResBuyPhysicalPointPara()
        {
            stResultInfo = new PromptInfo();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        public static readonly uint BASEVERSION = 604;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the scalars and constructs the nested members. The first nested error returns at
        /// once, so fields after it keep their old values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurPhysicalPoint = 0;
            bTodayPhysicalPointBuyNum = 0;
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Below 604 it fails before any field is
            // written; for example 600 gives TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayPhysicalPointBuyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Stops at the first failed read. Fields read before it keep their new values and later
        /// ones are left as they were.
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
                ret = srcBuf.readUInt32(ref dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayPhysicalPointBuyNum);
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
