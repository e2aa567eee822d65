using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetWareHouseInfo, server to client.
    public class CSResGetWareHouseInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bNeedUpdate;
        public byte bWareHouseInfoNum;
        public uint dwCurVersion;
        public ushort wJewelExpRatioAsExpMaterial;
        /// <summary>
        /// Capacity is 100. Only the first bWareHouseInfoNum entries are meaningful, and only those
        /// go on the wire.
        /// </summary>
        public STWareHouseOneLvlCfg[] astSTWareHouseOneLvlCfg;
        public uint dwItemNumInWareHouse;
        public uint dwWareHouseSize;
        public byte bPunchHoleCfgNum;
        /// <summary>
        /// Capacity is 100. Only the first bPunchHoleCfgNum entries are packed or unpacked.
        /// </summary>
        public STPunchHoleCfgCfg[] astPunchHoleCfg;

        /// <summary>
        /// Both arrays are filled to full capacity here, so unpack can write into any index below
        /// 100 without allocating.
        /// </summary>
        public CSResGetWareHouseInfoPara()
        {
            stResultInfo = new PromptInfo();
            astSTWareHouseOneLvlCfg = new STWareHouseOneLvlCfg[100];
            for (int i = 0; i < 100; i++) astSTWareHouseOneLvlCfg[i] = new STWareHouseOneLvlCfg();
            astPunchHoleCfg = new STPunchHoleCfgCfg[100];
            for (int i = 0; i < 100; i++) astPunchHoleCfg[i] = new STPunchHoleCfgCfg();
        }

        public static readonly uint BASEVERSION = 179;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets all 100 entries of each array whatever the counts hold, so no stale entry
        /// survives below a later count.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdate = 0;
            bWareHouseInfoNum = 0;
            dwCurVersion = 0;
            wJewelExpRatioAsExpMaterial = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astSTWareHouseOneLvlCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwItemNumInWareHouse = 0;
            dwWareHouseSize = 0;
            bPunchHoleCfgNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astPunchHoleCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// The order here is the wire layout. bWareHouseInfoNum is written before dwCurVersion and
        /// wJewelExpRatioAsExpMaterial, and its entries come after them, so the count and its array
        /// must not be moved together.
        /// </summary>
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
                ret = destBuf.writeUInt8(bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bWareHouseInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wJewelExpRatioAsExpMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255 but the array holds 100. The count has already been
                // written, so failing here leaves a partial message in the buffer.
                if (100 < bWareHouseInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWareHouseInfoNum; i++)
                {
                    ret = astSTWareHouseOneLvlCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwItemNumInWareHouse);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwWareHouseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bPunchHoleCfgNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same limit of 100. The count byte is already in the buffer when this fails.
                if (100 < bPunchHoleCfgNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPunchHoleCfgNum; i++)
                {
                    ret = astPunchHoleCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads in exactly the order pack writes. A failure partway leaves earlier fields
        /// overwritten and later ones unchanged.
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
                ret = srcBuf.readUInt8(ref bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bWareHouseInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wJewelExpRatioAsExpMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Rejects counts above 100 before any indexing. bWareHouseInfoNum keeps the
                // out-of-range value it just read.
                if (100 < bWareHouseInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWareHouseInfoNum; i++)
                {
                    // Entries at or past the count keep whatever they held before. Call construct
                    // first if they must be cleared.
                    ret = astSTWareHouseOneLvlCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwItemNumInWareHouse);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwWareHouseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bPunchHoleCfgNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same bound as the warehouse entries. Counts above 100 are refused before
                // touching astPunchHoleCfg.
                if (100 < bPunchHoleCfgNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPunchHoleCfgNum; i++)
                {
                    ret = astPunchHoleCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
