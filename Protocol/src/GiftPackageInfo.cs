using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record GiftPackageInfo, nested in protocol messages.
    public class GiftPackageInfo
    {
        public uint dwVersion;
        public byte bGiftPackageNum;
        public STOneGiftPackageCfg[] astGiftPackageCfgArray;

        /// <summary>
        /// All 32 slots are created up front because pack, unpack and construct index them without
        /// null checks.
        /// </summary>
        public GiftPackageInfo()
        {
            astGiftPackageCfgArray = new STOneGiftPackageCfg[32];
            for (int i = 0; i < 32; i++) astGiftPackageCfgArray[i] = new STOneGiftPackageCfg();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the version and count, then resets all 32 slots. It stops at the first slot that
        /// reports an error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            bGiftPackageNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astGiftPackageCfgArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Layout is a 4-byte dwVersion, a count byte, then that many package entries.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bGiftPackageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // dwVersion and the count byte are already in destBuf when this check fails.
                if (32 < bGiftPackageNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bGiftPackageNum slots are sent. A count of 0 writes just the
                // 5-byte header.
                for (int i = 0; i < (int)bGiftPackageNum; i++)
                {
                    ret = astGiftPackageCfgArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGiftPackageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A wire count above 32 is rejected before any slot is indexed. dwVersion has
                // already been overwritten by then.
                if (32 < bGiftPackageNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bGiftPackageNum; i++)
                {
                    // Slots past the count keep data from any earlier unpack.
                    ret = astGiftPackageCfgArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
