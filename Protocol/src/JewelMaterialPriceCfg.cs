using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record JewelMaterialPriceCfg, nested in protocol messages.
    public class JewelMaterialPriceCfg
    {
        public uint dwCfgVersion;
        public uint dwJewelBasePrice;
        public ushort wJewelLevelRatio;
        public byte bMaterialNum;
        public ExperienceMaterialPrice[] astExperienceMaterialPrice;

        /// <summary>
        /// All 100 entries are allocated up front so unpack can fill them in place. Only the first
        /// bMaterialNum entries are packed.
        /// </summary>
        public JewelMaterialPriceCfg()
        {
            astExperienceMaterialPrice = new ExperienceMaterialPrice[100];
            for (int i = 0; i < 100; i++) astExperienceMaterialPrice[i] = new ExperienceMaterialPrice();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes the four scalars and resets all 100 entries. It stops at the first entry that
        /// fails and leaves the rest as they were.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwCfgVersion = 0;
            dwJewelBasePrice = 0;
            wJewelLevelRatio = 0;
            bMaterialNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astExperienceMaterialPrice[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// The header is 4+4+2+1 = 11 bytes, in the order below, followed by bMaterialNum entries.
        /// Unpack must read the same order and widths.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwJewelBasePrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wJewelLevelRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte is already in destBuf when this returns. A count above 100 would
                // index past the array.
                if (100 < bMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMaterialNum; i++)
                {
                    ret = astExperienceMaterialPrice[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt32(ref dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwJewelBasePrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wJewelLevelRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This guards the array against a count above 100 read from the wire. Entries past
                // bMaterialNum are not cleared and keep stale values.
                if (100 < bMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMaterialNum; i++)
                {
                    ret = astExperienceMaterialPrice[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
