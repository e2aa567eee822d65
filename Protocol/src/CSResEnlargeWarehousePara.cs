using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response EnlargeWarehouse, server to client.
    public class CSResEnlargeWarehousePara
    {
        /// <summary>
        /// Fields travel in declaration order: prompt info, the 32-bit size, then the money array.
        /// Pack and unpack must keep that same order, or every later field is misread.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwCurWareHouseSize;
        public MoneyUseInfoArray stMoneyUseInfoArray;

        public CSResEnlargeWarehousePara()
        {
            stResultInfo = new PromptInfo();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        /// <summary>
        /// Versions below BASEVERSION cannot carry this message, so pack and unpack refuse them.
        /// </summary>
        public static readonly uint BASEVERSION = 180;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the members the constructor allocated, in place. Stops at the first nested
        /// failure.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurWareHouseSize = 0;
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION means the current layout, so 0 and 900 both
            // become 714. A cutVer of 179 passes this line and is then rejected below.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurWareHouseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt32(ref dwCurWareHouseSize);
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
