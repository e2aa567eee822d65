using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response VehicleExchange, server to client.
    public class CSResVehicleExchangePara
    {
        /// <summary>
        /// Wire order is the result prompt, the exchange info, then the award info. All three are
        /// nested records, and there are no scalars of their own.
        /// </summary>
        public PromptInfo stResultInfo;
        public VehicleExchangeInfo stVehicleExchangeInfo;
        public AwardInfo stAwardInfo;

        /// <summary>
        /// Every member is allocated up front, so construct, pack and unpack need no null checks.
        /// </summary>
        public CSResVehicleExchangePara()
        {
            stResultInfo = new PromptInfo();
            stVehicleExchangeInfo = new VehicleExchangeInfo();
            stAwardInfo = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 337;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Returns the first nested error, leaving later members unconstructed.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stVehicleExchangeInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stAwardInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. One below 337 returns
            // TDR_ERR_CUTVER_TOO_SMALL without writing.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleExchangeInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stAwardInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Mirrors pack's order, since reading out of order would assign bytes to the wrong
            // members.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleExchangeInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stAwardInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
