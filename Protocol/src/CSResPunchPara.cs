using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response Punch, server to client.
    public class CSResPunchPara
    {
        /// <summary>
        /// Field order here matches the order pack writes and unpack reads. Changing either side
        /// alone misaligns every later field in the stream.
        /// </summary>
        public PromptInfo stResultInfo;
        public VehicleRefit stCurVehicleRefitInfo;
        public ItemUseInfoArray stItemUseInfoArray;

        /// <summary>
        /// Nested objects are allocated here so construct, pack and unpack never meet a null
        /// member.
        /// </summary>
        public CSResPunchPara()
        {
            stResultInfo = new PromptInfo();
            stCurVehicleRefitInfo = new VehicleRefit();
            stItemUseInfoArray = new ItemUseInfoArray();
        }

        /// <summary>
        /// After normalising, a cutVer below 170 is refused. A cutVer of 0 or anything above 714 is
        /// treated as 714.
        /// </summary>
        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stCurVehicleRefitInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stItemUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 0 or 900 becomes 714, so the base check below cannot fail for those
            // inputs.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each member gets the normalised cutVer. On the first error the method returns,
                // and destBuf keeps whatever earlier members wrote.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stCurVehicleRefitInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.pack(ref destBuf, cutVer);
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
                ret = stCurVehicleRefitInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
