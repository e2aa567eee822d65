using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response ExchangeDriftCar, server to client.
    public class CSResExchangeDriftCarPara
    {
        /// <summary>
        /// Wire order is prompt info, then item use array, then drift car array. Pack and unpack
        /// must follow it identically.
        /// </summary>
        public PromptInfo stResultInfo;
        public ItemUseInfoArray stItemUseInfoArray;
        public DriftCarInfoArray stDriftCarInfoArray;

        public CSResExchangeDriftCarPara()
        {
            stResultInfo = new PromptInfo();
            stItemUseInfoArray = new ItemUseInfoArray();
            stDriftCarInfoArray = new DriftCarInfoArray();
        }

        /// <summary>
        /// There is no layout for this message before version 609, so pack and unpack reject any
        /// cutVer from 1 to 608.
        /// </summary>
        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets each member in place, in wire order, and returns the first nested error. Members
        /// after a failure keep their prior contents.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stItemUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stDriftCarInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 is clamped to 714. The clamped value is passed to every
            // nested pack, so each member cuts its own fields to the same version.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.pack(ref destBuf, cutVer);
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
                ret = stItemUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
