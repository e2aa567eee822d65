using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request UpgradeJewel, client to server.
    public class CSReqUpgradeJewelPara
    {
        /// <summary>
        /// Wire order is the ID, both counts, the jewel IDs, the materials and then five uint
        /// fields. The counts come first, but the two arrays follow in the reverse order of their
        /// counts.
        /// </summary>
        public ulong ullInstanceID;
        public byte bExpMaterialNum;
        public byte bJewelNum;
        public ulong[] ExpJewelInstanceIDArray;
        public ItemValue[] astExpMaterialArray;
        public uint dwExpMaterialVersion;
        public uint dwJewelLvlVersion;
        public uint dwPayGold;
        public uint dwPayTrophy;
        public uint dwJewelID;

        public CSReqUpgradeJewelPara()
        {
            // Both arrays have a fixed 100 slots. Every material slot gets an object here because
            // construct, pack and unpack call into the slots without checking for null.
            ExpJewelInstanceIDArray = new ulong[100];
            astExpMaterialArray = new ItemValue[100];
            for (int i = 0; i < 100; i++) astExpMaterialArray[i] = new ItemValue();
        }

        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ullInstanceID = 0;
            bExpMaterialNum = 0;
            bJewelNum = 0;
            // Slots are reset in place and the arrays are never reallocated.
            Array.Clear(ExpJewelInstanceIDArray, 0, ExpJewelInstanceIDArray.Length);
            // Stops at the first material that fails to reset, leaving the scalar fields below
            // unchanged.
            for (int i = 0; i < 100; i++)
            {
                ret = astExpMaterialArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwExpMaterialVersion = 0;
            dwJewelLvlVersion = 0;
            dwPayGold = 0;
            dwPayTrophy = 0;
            dwJewelID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or anything above 714 is treated as 714; values from 1 to 169 are
            // refused.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt64(ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The counts are written before the arrays so that unpack knows how many entries
                // to read.
                ret = destBuf.writeUInt8(bExpMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255 but only 100 slots exist. By this point both count
                // bytes are already in the buffer.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bJewelNum IDs are sent; for example, 3 jewels add 24 bytes and
                // slots past the count are ignored.
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = destBuf.writeUInt64(ExpJewelInstanceIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                if (100 < bExpMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bExpMaterialNum; i++)
                {
                    // Each material is packed with the clamped cutVer, never with 0.
                    ret = astExpMaterialArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwExpMaterialVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwJewelLvlVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPayGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPayTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwJewelID);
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
                ret = srcBuf.readUInt64(ref ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // These reads must stay in the order pack writes them: materials count first, then
                // jewel count.
                ret = srcBuf.readUInt8(ref bExpMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bJewelNum already holds the rejected value when this returns.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = srcBuf.readUInt64(ref ExpJewelInstanceIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Same limit for materials; the jewel IDs read above stay in the array.
                if (100 < bExpMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bExpMaterialNum; i++)
                {
                    ret = astExpMaterialArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwExpMaterialVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwJewelLvlVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPayGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPayTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwJewelID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
