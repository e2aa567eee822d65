using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetJewelAttriPriceCfg, server to client.
    public class CSResGetJewelAttriPriceCfgPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// dwCurVersion is payload data carried as 4 bytes. It is separate from the cutVer that
        /// selects the layout.
        /// </summary>
        public uint dwCurVersion;
        public STJewelAttriPriceCfg stJewelAttriPriceCfg;
        public byte bAttriNum;
        public STJewelLvlWithAttriNumCfg[] astJewelLvlWithAttriNumCfg;
        public byte bNeedUpdate;

        public CSResGetJewelAttriPriceCfgPara()
        {
            stResultInfo = new PromptInfo();
            stJewelAttriPriceCfg = new STJewelAttriPriceCfg();
            // There are 100 slots. bAttriNum is a byte, so a count from 101 to 255 can arrive, and
            // it is refused with a count error.
            astJewelLvlWithAttriNumCfg = new STJewelLvlWithAttriNumCfg[100];
            for (int i = 0; i < 100; i++) astJewelLvlWithAttriNumCfg[i] = new STJewelLvlWithAttriNumCfg();
        }

        /// <summary>
        /// Accepts a cutVer from 191 up. A cutVer of 0, or one above 714, is read as 714.
        /// </summary>
        public static readonly uint BASEVERSION = 191;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurVersion = 0;
            ret = stJewelAttriPriceCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bAttriNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astJewelLvlWithAttriNumCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bNeedUpdate = 0;
            return ret;
        }

        /// <summary>
        /// Wire order is stResultInfo, dwCurVersion, stJewelAttriPriceCfg, bAttriNum, that many
        /// entries, then bNeedUpdate as one byte. unpack reads in the same order.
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
                ret = destBuf.writeUInt32(dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelAttriPriceCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bAttriNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count check runs after the count byte is written and before any entry is
                // touched. For example, bAttriNum 4 writes entries 0 to 3.
                if (100 < bAttriNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAttriNum; i++)
                {
                    ret = astJewelLvlWithAttriNumCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdate);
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
                ret = srcBuf.readUInt32(ref dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelAttriPriceCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAttriNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Entries past bAttriNum are left as they were before this call, so only the first
                // bAttriNum are valid.
                if (100 < bAttriNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAttriNum; i++)
                {
                    ret = astJewelLvlWithAttriNumCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // bNeedUpdate follows the variable-length list, so its offset depends on bAttriNum
                // and on each entry's size.
                ret = srcBuf.readUInt8(ref bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
