using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SellJewelMaterial, client to server.
    public class CSReqSellJewelMaterialPara
    {
        /// <summary>
        /// Counts of used entries in the two arrays; on the wire each count comes before its
        /// entries, and neither may exceed 100.
        /// </summary>
        public byte bJewelNum;
        public JewelInfo[] astSellJewelInfo;
        public byte bMaterialNum;
        public ItemValue[] astItemArray;
        public uint dwTotalPrice;

        /// <summary>
        /// All 100 slots of both arrays are allocated up front so unpack can fill them by index
        /// without creating objects.
        /// </summary>
        public CSReqSellJewelMaterialPara()
        {
            astSellJewelInfo = new JewelInfo[100];
            for (int i = 0; i < 100; i++) astSellJewelInfo[i] = new JewelInfo();
            astItemArray = new ItemValue[100];
            for (int i = 0; i < 100; i++) astItemArray[i] = new ItemValue();
        }

        public static readonly uint BASEVERSION = 191;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bJewelNum = 0;
            // Every slot is reset, not just the first bJewelNum, so no entry keeps old data after
            // a reset.
            for (int i = 0; i < 100; i++)
            {
                ret = astSellJewelInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bMaterialNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astItemArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwTotalPrice = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255 but the arrays hold 100. Only the first bJewelNum
                // entries are packed; for example, 3 means slots 0 to 2.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = astSellJewelInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMaterialNum; i++)
                {
                    ret = astItemArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwTotalPrice);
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
                ret = srcBuf.readUInt8(ref bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before the loop so a count of 101 to 255 never indexes past the
                // 100-entry array.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = astSellJewelInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same bound for materials; entries past bMaterialNum keep whatever they held
                // before.
                if (100 < bMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMaterialNum; i++)
                {
                    ret = astItemArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // dwTotalPrice follows both variable-length lists, so its position depends on both
                // counts.
                ret = srcBuf.readUInt32(ref dwTotalPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
