using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record CheckPointStatData.</summary>
public class CheckPointStatData
{
	/// <summary>
	/// Layout is three byte-counted uint lists, then six counted record arrays, then fixed fields
	/// grouped by width. Each count precedes its entries. This one is the number of live entries in
	/// ChaCounts, from 0 to 128.
	/// </summary>
	public byte bChaCountsLen;
	public uint[] ChaCounts;
	public byte bPickGoldNumLen;
	public uint[] PickGoldNum;
	public byte bScoreTypeLen;
	public uint[] ScoreType;
	/// <summary>
	/// dwAddPowerNum and dwConsumePowerNum are four-byte counts, while every other count is one
	/// byte. The wire width follows the field type.
	/// </summary>
	public uint dwAddPowerNum;
	public AddPowerEventCount[] astAddPowerEventCount;
	public byte bBossWeaponNum;
	public BossDamageStatistics[] astBossDamageStatistics;
	public uint dwConsumePowerNum;
	public ConsumePowerEventCount[] astConsumePowerEventCount;
	public byte bItemPickInfoNum;
	public ItemPickInfo[] astItemPickInfo;
	public byte bPlayerWeaponNum;
	public PlayerDamageStatistics[] astPlayerDamageStatistics;
	public byte bRelayChaStatLen;
	public RelayChaStatInfo[] astRelayChaStatInfoArray;
	public byte bAwardStageCount;
	public byte bDefeatNPCCarNum;
	public byte bDestroyedHelicopterNum;
	public byte bFlyModeCount;
	public byte bGenerateTruckNum;
	public byte bHasMotorRleayState;
	public byte bHelicopterNum;
	public byte bHijackTruckNum;
	public byte bNPCCarNum;
	public byte bPerfectDodgeNum;
	public byte bRCarHasAccEnergyScoreSkill;
	public byte bRCarHasNpcToPennyScoreSkill;
	public byte bRockModeCount;
	public byte bTTCoinMinNumPickBonusGroup;
	public uint dwAwardStageTime;
	public uint dwBossMinionBeginTime;
	public uint dwBossStageBeginTime;
	public uint dwDefeatBossTime;
	public uint dwEndTime;
	public uint dwFlyModeMilage;
	public uint dwFlyModeTime;
	public uint dwFrontCollisionCount;
	public uint dwHelicopterTime;
	public uint dwMaxComboInterval;
	public uint dwMileage;
	public uint dwPastRealTime;
	public uint dwPauseRealTime;
	public uint dwRCarAngryExtraComboScore;
	public uint dwRCarBigBoostTriggerTimeEachCPoint;
	public uint dwRCarCPExtraComboScore;
	public uint dwRCarComboCritScore;
	public uint dwRCarGhostExtraComboScore;
	public uint dwRCarScoreWithCrazyPassSkill;
	public uint dwRCarScoreWithoutComboCrit;
	public uint dwRCarScoreWithoutCrazyPassSkill;
	public uint dwRockModeMilage;
	public uint dwRockModeTime;
	public uint dwScoreWithRacerSkill;
	public uint dwScoreWithoutRacerSkill;
	public int iCPRaceJumpCount;
	public int iCPRaceLeftCount;
	public int iCPRaceRightCount;
	public BossBaseStatistics stBossBaseStatistics;
	public CollisionCarStatistics stCollisionCarStatistics;
	public RCarAccEnergyScoreInfo stRCarAccEnergyScoreInfo;
	public RCarNpcToPennyScoreInfo stRCarNpcToPennyScoreInfo;
	public ushort wAwardStageMilage;
	public ushort wBeginBossGas;
	public ushort wBossRefuelGas;
	public ushort wCollectRubyNum;
	public ushort wCollisionCount;
	public ushort wDodgeRockNum;
	public ushort wDriftMilage;
	public ushort wFlyModePickGoldNum;
	public ushort wFlyModePickRubyNum;
	public ushort wGenerateItemNum;
	public ushort wHitRockNum;
	public ushort wJewelComboAddGoldNum;
	public ushort wJewelDoubleGoldTriggerNum;
	public ushort wLargeComboIntervalCount;
	public ushort wMaxSpeedRecord;
	public ushort wPassedCarNumFar;
	public ushort wPassedCarNumNear;
	public ushort wPassedFriendNum;
	public ushort wSpecialStatusPassedCarNum;
	public ushort wStageBeginGas;
	public ushort wTTBigCoinGenNum;
	public ushort wTTBigCoinPickNum;
	public ushort wTTBonusGroupGenNum;
	public ushort wTTBonusGroupPickNum;
	public ushort wTTSmallCoinGenNum;
	public ushort wTTSmallCoinPickNum;
	public ushort wTotalCarCount;
	public ushort wTotalRockNum;
	public ushort wUseNuclearBoomNum;
	public ushort wWonBossGas;

	/// <summary>
	/// The capacities here (128, 64 and 32) are the same numbers pack and unpack check the counts
	/// against. Change both together, or a count that passes the check can index past its array.
	/// </summary>
	public CheckPointStatData()
	{
		// Each list holds at most 128 values, so a full list adds 512 bytes to the packed record.
		ChaCounts = new uint[128];
		PickGoldNum = new uint[128];
		ScoreType = new uint[128];
		astAddPowerEventCount = new AddPowerEventCount[64];
		for (int i = 0; i < 64; i++)
		{
			astAddPowerEventCount[i] = new AddPowerEventCount();
		}
		astBossDamageStatistics = new BossDamageStatistics[32];
		for (int i = 0; i < 32; i++)
		{
			astBossDamageStatistics[i] = new BossDamageStatistics();
		}
		astConsumePowerEventCount = new ConsumePowerEventCount[64];
		for (int i = 0; i < 64; i++)
		{
			astConsumePowerEventCount[i] = new ConsumePowerEventCount();
		}
		astItemPickInfo = new ItemPickInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astItemPickInfo[i] = new ItemPickInfo();
		}
		astPlayerDamageStatistics = new PlayerDamageStatistics[32];
		for (int i = 0; i < 32; i++)
		{
			astPlayerDamageStatistics[i] = new PlayerDamageStatistics();
		}
		astRelayChaStatInfoArray = new RelayChaStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astRelayChaStatInfoArray[i] = new RelayChaStatInfo();
		}
		// Nested records are created once here. construct resets them but never replaces them.
		stBossBaseStatistics = new BossBaseStatistics();
		stCollisionCarStatistics = new CollisionCarStatistics();
		stRCarAccEnergyScoreInfo = new RCarAccEnergyScoreInfo();
		stRCarNpcToPennyScoreInfo = new RCarNpcToPennyScoreInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Only the four nested records are reset. Counts, list contents and scalar fields keep their
	/// current values. The first failing record returns at once, leaving the ones after it unreset.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stBossBaseStatistics.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stCollisionCarStatistics.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRCarAccEnergyScoreInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRCarNpcToPennyScoreInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// The write order here is the wire format and must mirror unpack field for field. Each step
	/// stops at the first error and leaves what was already written in destBuf. With every count
	/// zero the record is 15 bytes of counts (7×1 + 2×4) plus 186 fixed bytes (14×1 + 25×4 + 3×4 +
	/// 30×2), plus the four nested records.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or above 714 means 714, so 800 packs as 714. The nested records receive
		// the clamped value.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bChaCountsLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte can hold up to 255, so this check is the real limit. A value of 130 fits in the
		// byte but fails here, after the count byte has already gone into destBuf.
		if (128 < bChaCountsLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bChaCountsLen; i++)
		{
			iRet = destBuf.writeUInt32(ChaCounts[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPickGoldNumLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bPickGoldNumLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPickGoldNumLen; i++)
		{
			iRet = destBuf.writeUInt32(PickGoldNum[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bScoreTypeLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bScoreTypeLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bScoreTypeLen; i++)
		{
			iRet = destBuf.writeUInt32(ScoreType[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Written as four bytes, so the reader must consume the same width before the entries.
		iRet = destBuf.writeUInt32(dwAddPowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Allows up to 64 entries. As with the byte counts, the check runs after the count is
		// already written.
		if (64 < dwAddPowerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// i is compared with a uint. The 64 check above keeps the loop short.
		for (int i = 0; i < dwAddPowerNum; i++)
		{
			iRet = astAddPowerEventCount[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bBossWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The limit is 32 for this and each later one-byte count up to bRelayChaStatLen.
		if (32 < bBossWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bBossWeaponNum; i++)
		{
			iRet = astBossDamageStatistics[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwConsumePowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwConsumePowerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwConsumePowerNum; i++)
		{
			iRet = astConsumePowerEventCount[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bItemPickInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemPickInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemPickInfoNum; i++)
		{
			iRet = astItemPickInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPlayerWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPlayerWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPlayerWeaponNum; i++)
		{
			iRet = astPlayerDamageStatistics[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRelayChaStatLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRelayChaStatLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRelayChaStatLen; i++)
		{
			iRet = astRelayChaStatInfoArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// From here on no field carries a count or a check, and any value is written as is. These
		// 14 one-byte fields come first.
		iRet = destBuf.writeUInt8(bAwardStageCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bDefeatNPCCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bDestroyedHelicopterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bFlyModeCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bGenerateTruckNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasMotorRleayState);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHelicopterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHijackTruckNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bNPCCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bPerfectDodgeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarHasAccEnergyScoreSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarHasNpcToPennyScoreSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRockModeCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bTTCoinMinNumPickBonusGroup);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This group holds 25 four-byte unsigned fields, 100 bytes in total.
		iRet = destBuf.writeUInt32(dwAwardStageTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwBossMinionBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwBossStageBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDefeatBossTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFrontCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwHelicopterTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMaxComboInterval);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMileage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwPastRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwPauseRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngryExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarBigBoostTriggerTimeEachCPoint);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarCPExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarComboCritScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarGhostExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarScoreWithCrazyPassSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarScoreWithoutComboCrit);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarScoreWithoutCrazyPassSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRockModeMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRockModeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwScoreWithRacerSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwScoreWithoutRacerSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// These are the only signed fields, 12 bytes in total. They are read back with readInt32,
		// so negative values round-trip.
		iRet = destBuf.writeInt32(iCPRaceJumpCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iCPRaceLeftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iCPRaceRightCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested records sit between the 32-bit and 16-bit groups, and each gets the clamped
		// cutVer.
		iRet = stBossBaseStatistics.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stCollisionCarStatistics.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarAccEnergyScoreInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarNpcToPennyScoreInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// These 30 two-byte fields, 60 bytes in total, end the record.
		iRet = destBuf.writeUInt16(wAwardStageMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBeginBossGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBossRefuelGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wCollectRubyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wDodgeRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wDriftMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wFlyModePickGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wFlyModePickRubyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wGenerateItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wHitRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wJewelComboAddGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wJewelDoubleGoldTriggerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wLargeComboIntervalCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wMaxSpeedRecord);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wPassedCarNumFar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wPassedCarNumNear);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wPassedFriendNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wSpecialStatusPassedCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wStageBeginGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTBigCoinGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTBigCoinPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTBonusGroupGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTBonusGroupPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTSmallCoinGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTSmallCoinPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTotalCarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTotalRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wUseNuclearBoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wWonBossGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Reads in exactly the order pack writes. Entries are filled in place, so slots past a count
	/// keep whatever they held before, and callers must go by the counts, not the array lengths. On
	/// error, the fields already read stay overwritten.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Same clamping as pack. Nested records below get the clamped value.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt8(ref bChaCountsLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked before the loop, so a count above 128 from the buffer fails with
		// TDR_ERR_REFER_SURPASS_COUNT instead of indexing past ChaCounts.
		if (128 < bChaCountsLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bChaCountsLen; i++)
		{
			// Reads straight into the preallocated slot, so no new array is made.
			iRet = srcBuf.readUInt32(ref ChaCounts[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPickGoldNumLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bPickGoldNumLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPickGoldNumLen; i++)
		{
			iRet = srcBuf.readUInt32(ref PickGoldNum[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bScoreTypeLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bScoreTypeLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bScoreTypeLen; i++)
		{
			iRet = srcBuf.readUInt32(ref ScoreType[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// A four-byte count can be large, such as 70000. The 64 check below rejects it before any
		// entry is read.
		iRet = srcBuf.readUInt32(ref dwAddPowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwAddPowerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwAddPowerNum; i++)
		{
			iRet = astAddPowerEventCount[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bBossWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The limit is 32 for this and each later one-byte count up to bRelayChaStatLen, always
		// checked before the loop.
		if (32 < bBossWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bBossWeaponNum; i++)
		{
			iRet = astBossDamageStatistics[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwConsumePowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwConsumePowerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwConsumePowerNum; i++)
		{
			iRet = astConsumePowerEventCount[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bItemPickInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemPickInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemPickInfoNum; i++)
		{
			iRet = astItemPickInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPlayerWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPlayerWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPlayerWeaponNum; i++)
		{
			iRet = astPlayerDamageStatistics[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRelayChaStatLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRelayChaStatLen)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRelayChaStatLen; i++)
		{
			iRet = astRelayChaStatInfoArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Fixed fields are accepted with no range check.
		iRet = srcBuf.readUInt8(ref bAwardStageCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bDefeatNPCCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bDestroyedHelicopterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bFlyModeCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bGenerateTruckNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasMotorRleayState);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHelicopterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHijackTruckNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bNPCCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bPerfectDodgeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarHasAccEnergyScoreSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarHasNpcToPennyScoreSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRockModeCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bTTCoinMinNumPickBonusGroup);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwAwardStageTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwBossMinionBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwBossStageBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDefeatBossTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFrontCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwHelicopterTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMaxComboInterval);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMileage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwPastRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwPauseRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngryExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarBigBoostTriggerTimeEachCPoint);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarCPExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarComboCritScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarGhostExtraComboScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarScoreWithCrazyPassSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarScoreWithoutComboCrit);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarScoreWithoutCrazyPassSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRockModeMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRockModeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwScoreWithRacerSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwScoreWithoutRacerSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCPRaceJumpCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCPRaceLeftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCPRaceRightCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested records decode with the clamped cutVer, in the same order pack wrote them.
		iRet = stBossBaseStatistics.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stCollisionCarStatistics.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarAccEnergyScoreInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarNpcToPennyScoreInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wAwardStageMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBeginBossGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBossRefuelGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wCollectRubyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wDodgeRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wDriftMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wFlyModePickGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wFlyModePickRubyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wGenerateItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wHitRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wJewelComboAddGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wJewelDoubleGoldTriggerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wLargeComboIntervalCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wMaxSpeedRecord);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wPassedCarNumFar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wPassedCarNumNear);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wPassedFriendNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wSpecialStatusPassedCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wStageBeginGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTBigCoinGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTBigCoinPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTBonusGroupGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTBonusGroupPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTSmallCoinGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTSmallCoinPickNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTotalCarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTotalRockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wUseNuclearBoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wWonBossGas);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
