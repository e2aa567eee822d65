using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response AdvancedDriftCarParts, server to client.
    public class CSResAdvancedDriftCarPartsPara
    {
        public PromptInfo stResultInfo;
        public MoneyUseInfo stSliverCoinUseInfo;
        public ItemUseInfoArray stItemUseInfoArray;
        public DriftCarInfoArray stDriftCarInfoArray;
        public byte bPartIdx;
        public ushort wToQuality;

        public CSResAdvancedDriftCarPartsPara()
        {
            stResultInfo = new PromptInfo();
            stSliverCoinUseInfo = new MoneyUseInfo();
            stItemUseInfoArray = new ItemUseInfoArray();
            stDriftCarInfoArray = new DriftCarInfoArray();
        }

        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// The scalars are zeroed only after every nested construct succeeds. An earlier failure
        /// leaves bPartIdx and wToQuality unchanged.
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
            ret = stDriftCarInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bPartIdx = 0;
            wToQuality = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Anything under 609, such as 600, returns
            // TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Members are written in declaration order, and unpack reads the same sequence, so
                // a change to one must be made in both.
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
                ret = stDriftCarInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // These two trailing fields take one byte and two bytes, three in all. Changing
                // either field's type alters the message size and must match unpack.
                ret = destBuf.writeUInt8(bPartIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wToQuality);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// On an error this returns at once. Members already read hold the new values and the rest
        /// keep the old ones.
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
                ret = stDriftCarInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The widths read here must match the writes in pack: one byte for the part index,
                // then two for the quality.
                ret = srcBuf.readUInt8(ref bPartIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wToQuality);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
