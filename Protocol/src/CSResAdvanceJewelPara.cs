using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response AdvanceJewel, server to client.
    public class CSResAdvanceJewelPara
    {
        /// <summary>
        /// Wire order is the prompt, the instance ID, the one-byte quality, the item usage and then
        /// the money usage; unpack must follow the same order.
        /// </summary>
        public PromptInfo stResultInfo;
        public ulong ullInstanceID;
        public byte bCurJewelQuality;
        public ItemUseInfoArray stItemUseInfoArray;
        public MoneyUseInfoArray stMoneyUseInfoArray;

        public CSResAdvanceJewelPara()
        {
            // All three nested members are allocated here because construct, pack and unpack call
            // into them without checking for null.
            stResultInfo = new PromptInfo();
            stItemUseInfoArray = new ItemUseInfoArray();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Stops at the first nested member that fails, leaving the later members unchanged.
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ullInstanceID = 0;
            bCurJewelQuality = 0;
            ret = stItemUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or anything above 714 becomes 714; values from 1 to 169 are refused.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Nested members are packed with the clamped cutVer, never with 0.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCurJewelQuality);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Stops at the first failed read; members read before it hold new data and later ones keep
        /// their previous contents.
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
                ret = srcBuf.readUInt64(ref ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCurJewelQuality);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.unpack(ref srcBuf, cutVer);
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
