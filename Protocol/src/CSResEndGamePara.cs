using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response EndGame, server to client.
    public class CSResEndGamePara
    {
        public PromptInfo stResultInfo;
        public uint dwFlag;
        public ulong ullEnlareFinalScore;
        public uint dwMatchID;
        public PVPMatchVersion stPVPMatchVersion;
        public FriendChallengeResult stFriendChallengeResult;
        public uint dwCurGold;
        public ulong ullCurExp;
        public byte bUpdatedTaskNum;
        public TaskInfo[] astUpdatedTaskInfo;
        public uint dwFinalGold;
        public byte bRMVehicleNum;
        public uint dwSingleGameTaskBonusGold;
        public byte bSingleGameTaskBonusScoreRatio;
        public byte bSingleGameTaskBonusExpRatio;
        public RMEachVehicleResInfo[] astRMEachVehicleResInfo;
        public byte bStarRate;
        public byte bJewelStoneBoxNum;
        public byte bVehicleFragBoxNum;
        public AwardInfo[] astJewelStoneBoxAward;
        public byte bSweepTicketBoxNum;
        public AwardInfo[] astSweepTicketBoxAward;
        public ulong ullPreExp;
        public UpdatedAchievement stUpdatedAchievement;
        public byte bQQVipExpAward;
        public byte bLevelUpAwardNum;
        public AwardInfo[] astLevelUpAward;
        public AwardInfo[] astVehicleFragBoxAward;
        public byte bHasTreasureBoxAward;
        public AwardInfo stTreasureBoxAward;
        public byte bVipGoldAward;
        public byte bVipScoreAward;
        public byte bVipExpAward;
        public byte bWXCUUExpAward;

        public CSResEndGamePara()
        {
            stResultInfo = new PromptInfo();
            stPVPMatchVersion = new PVPMatchVersion();
            stFriendChallengeResult = new FriendChallengeResult();
            // Each of the six arrays gets all 100 slots up front, 600 objects in total. This lets
            // pack and unpack index any entry below 100 without meeting null.
            astUpdatedTaskInfo = new TaskInfo[100];
            for (int i = 0; i < 100; i++) astUpdatedTaskInfo[i] = new TaskInfo();
            astRMEachVehicleResInfo = new RMEachVehicleResInfo[100];
            for (int i = 0; i < 100; i++) astRMEachVehicleResInfo[i] = new RMEachVehicleResInfo();
            astJewelStoneBoxAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astJewelStoneBoxAward[i] = new AwardInfo();
            astSweepTicketBoxAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astSweepTicketBoxAward[i] = new AwardInfo();
            stUpdatedAchievement = new UpdatedAchievement();
            astLevelUpAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astLevelUpAward[i] = new AwardInfo();
            astVehicleFragBoxAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astVehicleFragBoxAward[i] = new AwardInfo();
            stTreasureBoxAward = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every slot of every array, not only those below the counts. The first failing
        /// nested construct stops the method, and the fields after it keep their previous values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwFlag = 0;
            ullEnlareFinalScore = 0;
            dwMatchID = 0;
            ret = stPVPMatchVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stFriendChallengeResult.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurGold = 0;
            ullCurExp = 0;
            bUpdatedTaskNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astUpdatedTaskInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwFinalGold = 0;
            bRMVehicleNum = 0;
            dwSingleGameTaskBonusGold = 0;
            bSingleGameTaskBonusScoreRatio = 0;
            bSingleGameTaskBonusExpRatio = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astRMEachVehicleResInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bStarRate = 0;
            bJewelStoneBoxNum = 0;
            // bVehicleFragBoxNum is zeroed here with the other box counts, because its array is
            // reset further down with no count beside it.
            bVehicleFragBoxNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astJewelStoneBoxAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bSweepTicketBoxNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astSweepTicketBoxAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ullPreExp = 0;
            ret = stUpdatedAchievement.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bQQVipExpAward = 0;
            bLevelUpAwardNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astLevelUpAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            for (int i = 0; i < 100; i++)
            {
                ret = astVehicleFragBoxAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bHasTreasureBoxAward = 0;
            ret = stTreasureBoxAward.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bVipGoldAward = 0;
            bVipScoreAward = 0;
            bVipExpAward = 0;
            bWXCUUExpAward = 0;
            return ret;
        }

        /// <summary>
        /// The field order is the wire contract, and unpack mirrors it. Several counts sit apart
        /// from their arrays. bRMVehicleNum comes before dwSingleGameTaskBonusGold and the two
        /// ratio bytes, and its entries follow those fields. bVehicleFragBoxNum is written with
        /// bJewelStoneBoxNum, but its entries come only after the level-up awards. Moving a count
        /// next to its array changes the layout for the other side. The scalars in this type alone
        /// take 59 bytes, plus the nested parts and array entries.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // A cutVer of 0, or one above 714, becomes 714. Any value that is not 0 already meets
            // BASEVERSION 1.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullEnlareFinalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPVPMatchVersion.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFriendChallengeResult.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullCurExp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bUpdatedTaskNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // By this point the count byte is already in destBuf. A byte can hold up to 255,
                // but astUpdatedTaskInfo has only 100 slots, so this check guards the index.
                if (100 < bUpdatedTaskNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUpdatedTaskNum; i++)
                {
                    ret = astUpdatedTaskInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwFinalGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bRMVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSingleGameTaskBonusGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSingleGameTaskBonusScoreRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSingleGameTaskBonusExpRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This check comes after three more fields were written. A count above 100 leaves
                // bRMVehicleNum, the bonus gold and both ratio bytes already in destBuf.
                if (100 < bRMVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRMVehicleNum; i++)
                {
                    ret = astRMEachVehicleResInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bStarRate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVehicleFragBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bVehicleFragBoxNum sits between this count and these entries on the wire. So the
                // jewel entries follow two count bytes, not one.
                if (100 < bJewelStoneBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelStoneBoxNum; i++)
                {
                    ret = astJewelStoneBoxAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bSweepTicketBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bSweepTicketBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSweepTicketBoxNum; i++)
                {
                    ret = astSweepTicketBoxAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt64(ullPreExp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stUpdatedAchievement.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bQQVipExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bLevelUpAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bLevelUpAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLevelUpAwardNum; i++)
                {
                    ret = astLevelUpAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // bVehicleFragBoxNum was written many fields earlier. A count above 100 therefore
                // fails only here, after the jewel, sweep-ticket, achievement and level-up parts
                // are already in destBuf.
                if (100 < bVehicleFragBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bVehicleFragBoxNum; i++)
                {
                    ret = astVehicleFragBoxAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bHasTreasureBoxAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // stTreasureBoxAward is written whatever bHasTreasureBoxAward holds, so its bytes
                // are always on the wire. The flag does not change the layout.
                ret = stTreasureBoxAward.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipGoldAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipScoreAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bWXCUUExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Mirror of pack. Any reordering or new field must be made in both methods at the same
        /// position, or every later field is read from the wrong bytes.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // A nested failure returns at once, leaving the earlier fields overwritten and the
                // later ones holding their previous values.
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullEnlareFinalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPVPMatchVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFriendChallengeResult.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullCurExp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bUpdatedTaskNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The check must come before the loop, which indexes the fixed 100-slot array. On
                // this error, bUpdatedTaskNum keeps the out-of-range value.
                if (100 < bUpdatedTaskNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUpdatedTaskNum; i++)
                {
                    ret = astUpdatedTaskInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwFinalGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRMVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSingleGameTaskBonusGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSingleGameTaskBonusScoreRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSingleGameTaskBonusExpRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // On this error, bRMVehicleNum keeps the rejected value, and the bonus gold and
                // ratio fields hold the values just read.
                if (100 < bRMVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRMVehicleNum; i++)
                {
                    ret = astRMEachVehicleResInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bStarRate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVehicleFragBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Mirrors pack: both box counts were read before these entries.
                if (100 < bJewelStoneBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelStoneBoxNum; i++)
                {
                    ret = astJewelStoneBoxAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bSweepTicketBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bSweepTicketBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSweepTicketBoxNum; i++)
                {
                    ret = astSweepTicketBoxAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt64(ref ullPreExp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stUpdatedAchievement.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bQQVipExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bLevelUpAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bLevelUpAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLevelUpAwardNum; i++)
                {
                    ret = astLevelUpAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // bVehicleFragBoxNum was read together with the other box counts, but its limit is
                // checked only here. By then the jewel, sweep-ticket, achievement and level-up
                // parts have already been read.
                if (100 < bVehicleFragBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bVehicleFragBoxNum; i++)
                {
                    ret = astVehicleFragBoxAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bHasTreasureBoxAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Read unconditionally, to match pack, whatever bHasTreasureBoxAward says.
                ret = stTreasureBoxAward.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipGoldAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipScoreAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bWXCUUExpAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
