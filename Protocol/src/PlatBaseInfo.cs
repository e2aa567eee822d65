using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record PlatBaseInfo, nested in protocol messages.
    public class PlatBaseInfo
    {
        public MultiPVPInfo stMultiPVPInfo;
        public byte bTodayExchangeSilverNum;
        public byte bTodayExchangeSilverByGoldNum;
        public uint dwNewCoinFromCarDeposeNum;

        public PlatBaseInfo()
        {
            stMultiPVPInfo = new MultiPVPInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the nested record first; if that fails, the three counters below are left
        /// untouched.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stMultiPVPInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bTodayExchangeSilverNum = 0;
            bTodayExchangeSilverByGoldNum = 0;
            dwNewCoinFromCarDeposeNum = 0;
            return ret;
        }

        /// <summary>
        /// The layout is stMultiPVPInfo, then two 1-byte counters and one 4-byte count. The nested
        /// record's size comes from its own pack, so the offsets of these fields depend on it.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // cutVer is passed on already clamped, so the nested record packs at the same
                // version as this one.
                ret = stMultiPVPInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayExchangeSilverNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayExchangeSilverByGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNewCoinFromCarDeposeNum);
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
                // Must come first to match pack. A failure here returns before any of the later
                // fields is read.
                ret = stMultiPVPInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayExchangeSilverNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayExchangeSilverByGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNewCoinFromCarDeposeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
