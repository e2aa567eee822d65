using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response CombineReformMaterial, server to client.
    public class CSResCombineReformMaterialPara
    {
        /// <summary>
        /// Wire order is stResultInfo, stSliverCoinUseInfo, stItemUseInfoArray, bHasCombine, then
        /// stItemInfo. pack and unpack must keep this order.
        /// </summary>
        public PromptInfo stResultInfo;
        public MoneyUseInfo stSliverCoinUseInfo;
        public ItemUseInfoArray stItemUseInfoArray;
        /// <summary>
        /// stItemInfo is serialized whatever bHasCombine holds. The flag does not change the
        /// layout.
        /// </summary>
        public byte bHasCombine;
        public AwardInfo stItemInfo;

        /// <summary>
        /// Allocates all four nested members so later calls on them never meet null.
        /// </summary>
        public CSResCombineReformMaterialPara()
        {
            stResultInfo = new PromptInfo();
            stSliverCoinUseInfo = new MoneyUseInfo();
            stItemUseInfoArray = new ItemUseInfoArray();
            stItemInfo = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Constructs the nested members in wire order and zeroes bHasCombine. The first error
        /// returns, leaving later members untouched.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stSliverCoinUseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stItemUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bHasCombine = 0;
            ret = stItemInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Below 609 it fails before writing; for
            // example 600 gives TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSliverCoinUseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasCombine);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Stops at the first failed read. Fields before it are updated, later ones keep their old
        /// values.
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
                ret = stSliverCoinUseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasCombine);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
