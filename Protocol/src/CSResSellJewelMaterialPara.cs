using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response SellJewelMaterial, server to client.
    public class CSResSellJewelMaterialPara
    {
        public PromptInfo stResultInfo;
        public byte bSelledNum;
        /// <summary>
        /// Fixed capacity of 100; only the first bSelledNum entries are sent.
        /// </summary>
        public SelledJewelInfo[] astSelledJewelInfo;
        public byte bSelledMaterialNum;
        public ItemValue[] astItemArray;
        public uint dwCurGold;

        /// <summary>
        /// Both arrays are filled with 100 fresh entries, so any count up to 100 can be packed or
        /// unpacked without allocating.
        /// </summary>
        public CSResSellJewelMaterialPara()
        {
            stResultInfo = new PromptInfo();
            astSelledJewelInfo = new SelledJewelInfo[100];
            for (int i = 0; i < 100; i++) astSelledJewelInfo[i] = new SelledJewelInfo();
            astItemArray = new ItemValue[100];
            for (int i = 0; i < 100; i++) astItemArray[i] = new ItemValue();
        }

        public static readonly uint BASEVERSION = 191;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bSelledNum = 0;
            // Resets all 100 entries, not only the counted ones.
            for (int i = 0; i < 100; i++)
            {
                ret = astSelledJewelInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bSelledMaterialNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astItemArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwCurGold = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count goes out before its entries so the reader knows how many follow. It is
                // written even if the check below then fails.
                ret = destBuf.writeUInt8(bSelledNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255 but the array holds 100, so 101 to 255 is refused
                // instead of indexing past the end. For example, bSelledNum 3 packs entries 0 to
                // 2.
                if (100 < bSelledNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSelledNum; i++)
                {
                    ret = astSelledJewelInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bSelledMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The same cap of 100 applies to the material list, checked after its count byte
                // has been written.
                if (100 < bSelledMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSelledMaterialNum; i++)
                {
                    ret = astItemArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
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
                ret = srcBuf.readUInt8(ref bSelledNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // On a count above 100, bSelledNum already holds the rejected value when this
                // returns.
                if (100 < bSelledNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSelledNum; i++)
                {
                    // Entries at or beyond the count keep whatever they held before.
                    ret = astSelledJewelInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bSelledMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bSelledMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSelledMaterialNum; i++)
                {
                    ret = astItemArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Read last, after both variable-length lists, so it lands correctly only if both
                // counts matched the entries written.
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
