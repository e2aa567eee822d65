using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request AdvanceJewel, client to server.
    public class CSReqAdvanceJewelPara
    {
        /// <summary>
        /// Wire order is the 8-byte instance ID, the material count, the jewel count, the jewel
        /// IDs, the materials, then four 32-bit values.
        /// </summary>
        public ulong ullInstanceID;
        public byte bAdvanceMaterialNum;
        public byte bJewelNum;
        public ulong[] ExpJewelInstanceIDArray;
        public ItemValue[] astAdvanceMaterialArray;
        public uint dwJewelParaVersion;
        public uint dwPayGold;
        public uint dwPayTrophy;
        public uint dwJewelID;

        public CSReqAdvanceJewelPara()
        {
            // Both arrays hold 100 slots, the limit checked against each count; the materials are
            // preallocated so that unpack can fill them in place.
            ExpJewelInstanceIDArray = new ulong[100];
            astAdvanceMaterialArray = new ItemValue[100];
            for (int i = 0; i < 100; i++) astAdvanceMaterialArray[i] = new ItemValue();
        }

        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ullInstanceID = 0;
            bAdvanceMaterialNum = 0;
            bJewelNum = 0;
            Array.Clear(ExpJewelInstanceIDArray, 0, ExpJewelInstanceIDArray.Length);
            // Loops over a fixed 100 rather than the array length, so astAdvanceMaterialArray must
            // keep at least 100 non-null entries.
            for (int i = 0; i < 100; i++)
            {
                ret = astAdvanceMaterialArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwJewelParaVersion = 0;
            dwPayGold = 0;
            dwPayTrophy = 0;
            dwJewelID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt64(ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The material count precedes the jewel count on the wire, yet jewel IDs are sent
                // before the materials; unpack must read in this same order.
                ret = destBuf.writeUInt8(bAdvanceMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Rejects counts from 101 to 255, which a byte can hold but the arrays cannot.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = destBuf.writeUInt64(ExpJewelInstanceIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                if (100 < bAdvanceMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAdvanceMaterialNum; i++)
                {
                    ret = astAdvanceMaterialArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Example: two jewels and no materials give 8 + 1 + 1 + 2*8 + 4*4 = 42 bytes in
                // all.
                ret = destBuf.writeUInt32(dwJewelParaVersion);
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
                ret = srcBuf.readUInt8(ref bAdvanceMaterialNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts read from the wire are checked before any slot is indexed; slots past the
                // count keep their earlier values.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = srcBuf.readUInt64(ref ExpJewelInstanceIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Each material unpacks with the same normalized cutVer, so its nested layout
                // follows the version in use.
                if (100 < bAdvanceMaterialNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAdvanceMaterialNum; i++)
                {
                    ret = astAdvanceMaterialArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwJewelParaVersion);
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
