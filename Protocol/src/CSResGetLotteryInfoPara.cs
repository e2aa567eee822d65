using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetLotteryInfo, server to client.
    public class CSResGetLotteryInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bIsOpen;
        public byte bLotteryInfoNum;
        public LotteryInfo[] astLotteryInfo;
        public byte bJewelLotteryInfoNum;
        public LotteryInfo[] astJewelLotteryInfo;
        public byte bDriftLotteryInfoNum;
        public LotteryInfo[] astDriftLotteryInfo;
        public byte bNeedBoostNum;
        public uint dwCurVersion;
        public byte bIsVipDisCount;
        public byte bNeedUpdate;

        /// <summary>
        /// All three lists get 32 elements up front so unpack can decode into them in place. The
        /// count fields, not the array lengths, say how many entries are live.
        /// </summary>
        public CSResGetLotteryInfoPara()
        {
            stResultInfo = new PromptInfo();
            astLotteryInfo = new LotteryInfo[32];
            for (int i = 0; i < 32; i++) astLotteryInfo[i] = new LotteryInfo();
            astJewelLotteryInfo = new LotteryInfo[32];
            for (int i = 0; i < 32; i++) astJewelLotteryInfo[i] = new LotteryInfo();
            astDriftLotteryInfo = new LotteryInfo[32];
            for (int i = 0; i < 32; i++) astDriftLotteryInfo[i] = new LotteryInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every field to zero and every nested element through its own construct. It stops
        /// at the first nested error and returns it. The counts go back to 0, so a reset message
        /// packs no list entries.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bIsOpen = 0;
            bLotteryInfoNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astLotteryInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bJewelLotteryInfoNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astJewelLotteryInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bDriftLotteryInfoNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astDriftLotteryInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bNeedBoostNum = 0;
            dwCurVersion = 0;
            bIsVipDisCount = 0;
            bNeedUpdate = 0;
            return ret;
        }

        /// <summary>
        /// Fields are written in declaration order, and unpack must read them in the same order.
        /// Adding or moving a field means changing both methods. A failure returns at once and
        /// leaves in destBuf whatever was already written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 means the current version, so both 0 and 900 pack as 714.
            // Nested pack calls receive the adjusted value.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsOpen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts above the 32 slots are refused before any entry is indexed. Only the
                // first bLotteryInfoNum entries go on the wire.
                if (32 < bLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLotteryInfoNum; i++)
                {
                    ret = astLotteryInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bJewelLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bJewelLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelLotteryInfoNum; i++)
                {
                    ret = astJewelLotteryInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bDriftLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bDriftLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bDriftLotteryInfoNum; i++)
                {
                    ret = astDriftLotteryInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bNeedBoostNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsVipDisCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Decodes into the preallocated objects, overwriting them in place. Entries past each
        /// count keep their previous contents.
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
                ret = srcBuf.readUInt8(ref bIsOpen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255, so this guard is what stops a received value above
                // 32 from indexing past the array.
                if (32 < bLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLotteryInfoNum; i++)
                {
                    ret = astLotteryInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bJewelLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bJewelLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelLotteryInfoNum; i++)
                {
                    ret = astJewelLotteryInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bDriftLotteryInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bDriftLotteryInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bDriftLotteryInfoNum; i++)
                {
                    ret = astDriftLotteryInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bNeedBoostNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // dwCurVersion is ordinary payload and is independent of the cutVer used to choose
                // the encoding.
                ret = srcBuf.readUInt32(ref dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsVipDisCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
