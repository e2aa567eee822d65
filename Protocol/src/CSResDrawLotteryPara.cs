using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response DrawLottery, server to client.
    public class CSResDrawLotteryPara
    {
        public PromptInfo stResultInfo;
        public byte bAwardNum;
        public AwardInfo[] astAwardInfo;
        public uint dwFreeJewelLotteryLeftTime;
        public uint dwCurGold;
        public uint dwConsumeTrophy;
        public uint dwCurTrophy;
        public uint dwCurLuckPoint;
        public byte bHasExtraLotteryInfo;
        public ExtraJewelLotteryInfo stExtraJewelLotteryInfo;
        public byte bNeedBoostNum;
        public byte bTodayFreeLotteryLeft;
        public uint dwFreeSilverLotteryLeftTime;
        public uint dwFreeTrophyLotteryLeftTime;
        public ushort wDriftCtrAward;
        public uint dwConsumeSilver;
        public uint dwCurSilver;
        public uint dwConsumeRedDiamond;
        public uint dwCurRedDiamond;

        public CSResDrawLotteryPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 award slots are allocated once. construct resets them in place, and pack and
            // unpack index them by count without a null check.
            astAwardInfo = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardInfo[i] = new AwardInfo();
            stExtraJewelLotteryInfo = new ExtraJewelLotteryInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // construct returns at the first nested failure and leaves later fields unreset,
            // including the scalars below stExtraJewelLotteryInfo.
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bAwardNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwFreeJewelLotteryLeftTime = 0;
            dwCurGold = 0;
            dwConsumeTrophy = 0;
            dwCurTrophy = 0;
            dwCurLuckPoint = 0;
            bHasExtraLotteryInfo = 0;
            ret = stExtraJewelLotteryInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedBoostNum = 0;
            bTodayFreeLotteryLeft = 0;
            dwFreeSilverLotteryLeftTime = 0;
            dwFreeTrophyLotteryLeftTime = 0;
            wDriftCtrAward = 0;
            dwConsumeSilver = 0;
            dwCurSilver = 0;
            dwConsumeRedDiamond = 0;
            dwCurRedDiamond = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            // Fields carry no tags or lengths, so the write order here must match the read order
            // in unpack exactly. Inserting or moving a field shifts everything after it.
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bAwardNum is a byte and may hold up to 255, but only 100 slots exist. Values
                // from 101 to 255 are rejected after the count byte has already been written.
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bAwardNum entries are sent. A count of 2 packs two AwardInfo,
                // then moves straight on to the fixed fields.
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    ret = astAwardInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // After the awards come 49 bytes of fixed fields plus stExtraJewelLotteryInfo.
                // These are five uint32s (20 bytes), three bytes, one uint16 and six uint32s (24
                // bytes).
                ret = destBuf.writeUInt32(dwFreeJewelLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasExtraLotteryInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // stExtraJewelLotteryInfo is packed on every call, whatever bHasExtraLotteryInfo
                // holds. The reader therefore always consumes it too.
                ret = stExtraJewelLotteryInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedBoostNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTodayFreeLotteryLeft);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFreeSilverLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFreeTrophyLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wDriftCtrAward is the only 16-bit field. Reading it with any other width would
                // shift every field after it.
                ret = destBuf.writeUInt16(wDriftCtrAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Same clamping as pack. A cutVer of 0 or above 714 reads at 714.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    // Slots at or past bAwardNum keep values from any earlier use. Call construct
                    // before reusing an instance.
                    ret = astAwardInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwFreeJewelLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasExtraLotteryInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This read is unconditional to match pack. Skipping it when bHasExtraLotteryInfo
                // is 0 would misread every later field.
                ret = stExtraJewelLotteryInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedBoostNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTodayFreeLotteryLeft);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFreeSilverLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFreeTrophyLotteryLeftTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wDriftCtrAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
