using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record EndGameData.</summary>
public class EndGameData
{
	/// <summary>
	/// Number of valid FrontCollisionTimeInfo entries, at most 128. It is packed as a uint32,
	/// unlike the byte counts below.
	/// </summary>
	public uint dwFrontCollisionNum;
	/// <summary>
	/// Only the first dwFrontCollisionNum values go on the wire. The rest keep whatever they held
	/// before.
	/// </summary>
	public uint[] FrontCollisionTimeInfo;
	/// <summary>
	/// Each b...Num byte before an ast array counts that array's live entries, at most 32, the size
	/// of every ast array.
	/// </summary>
	public byte bAwardStageStatNum;
	public AwardStageStatInfo[] astAwardStageStatInfo;
	public byte bPassedCheckPointNum;
	public CheckPointStatData[] astCheckPointStatData;
	public byte bAddGasEventNum;
	public GameAddGasEvent[] astGameAddGasEvent;
	public byte bItemEffectInfoNum;
	public ItemEffectInfo[] astItemEffectInfo;
	public byte bRMVehicleStatNum;
	public RelayModeVehicleStatInfo[] astRMVehicleStatInfo;
	public byte bRacerSkillStatNum;
	public RacerSkillStatInfo[] astRacerSkillStatInfo;
	public byte bStarNitroStatNum;
	public StarNitroStatInfo[] astStarNitroStatInfo;
	public byte bStoneSkillStatNum;
	public StoneSkillStatInfo[] astStoneSkillStat;
	/// <summary>
	/// From here on, every field is packed in declaration order, grouped by type: bytes, uint32,
	/// int32, nested records, the speed string, uint64 and uint16.
	/// </summary>
	public byte bDriftCount;
	/// <summary>
	/// bHasStationStat and bHasTCarStatInfo do not gate packing. stStationStat and stTCarStatInfo
	/// are written every time.
	/// </summary>
	public byte bHasStationStat;
	public byte bHasTCarStatInfo;
	/// <summary>
	/// This count has no array after it on the wire. It is sent as a plain byte.
	/// </summary>
	public byte bRCarDeadBoostNum;
	/// <summary>
	/// The bRCarHas...Skill bytes do not gate the matching st...Skill records, which are always
	/// packed.
	/// </summary>
	public byte bRCarHasAccEnergySkill;
	public byte bRCarHasCrazyPassingSkill;
	public byte bRCarHasNpcToPennySkill;
	public byte bRCarTriStation;
	/// <summary>
	/// Sent as its own byte among the others. szSpeedSample's wire length comes from its own 4-byte
	/// prefix.
	/// </summary>
	public byte bSpeedSampleNum;
	public uint dwAwardStageJumpNum;
	public uint dwBossSkillsAttackMax;
	public uint dwBossSkillsAttackMin;
	public uint dwCathycomboMax;
	/// <summary>
	/// Packed and read like any other uint32 at its declared position. Nothing in this record
	/// computes it.
	/// </summary>
	public uint dwChecksum;
	public uint dwDestroyedCarNum;
	public uint dwEndCountDownRealTime;
	public uint dwEndCountDownTime;
	public uint dwFlyModeMaxGoldOnce;
	public uint dwFlyModeMaxMilageOnce;
	public uint dwFlyModeMaxScoreOnce;
	public uint dwFlyModeMaxTimeOnce;
	public uint dwFlyModeMinMilageOnce;
	public uint dwFrontCollisionIntervalMax;
	public uint dwGhostFirstTime;
	public uint dwLastPassedFriendUID;
	public uint dwMaxChaDistance;
	public uint dwMaxConPerfectComboNum;
	public uint dwMinAwardStageInterval;
	public uint dwRCarAngrySkillBufferComboNum;
	public uint dwRCarAngrySkillMaxBufferTime;
	public uint dwRCarAngrySkillTotalBufferTime;
	public uint dwRCarAngrySkillTotalComboNum;
	public uint dwRCarAngrySkillTriggerNum;
	public uint dwRCarAsBigBoostDestroyScore;
	public uint dwRCarAsBigBoostDestroyTotalCarNum;
	public uint dwRCarAsBigBoostMaxBuffTime;
	public uint dwRCarAsBigBoostMinBuffTime;
	public uint dwRCarAsBigBoostOriginalScore;
	public uint dwRCarAsBigBoostTotalBuffTime;
	public uint dwRCarAsBigBoostTriggerTime;
	public uint dwRCarComboCritTriggerTimes;
	public uint dwRCarGasBufferAddScore;
	public uint dwRacerRandomSkillMinCDTime;
	public uint dwRockModeMaxTimeOnce;
	public uint dwRockModeMinDistance;
	public uint dwScore;
	public uint dwStarComboMaxComboTime;
	public uint dwTTCorsairBulletGenNum;
	public uint dwTTCorsairBulletHitNum;
	public uint dwTTPickupIceCreamNum;
	public uint dwTotalAddPowerNum;
	public uint dwTotalAwardStageTime;
	public uint dwTotalCoinCount;
	public uint dwTotalConsumeGasByCrash;
	public uint dwTotalConsumePowerNum;
	public uint dwTotalCrashNum;
	public uint dwTotalFrontCollisionCount;
	public uint dwTotalGoldNumNeedRCarAddition;
	public uint dwTotalGoodComboNum;
	public uint dwTotalGreatComboNum;
	public uint dwTotalHelicopterTime;
	public uint dwTotalLargerTime;
	public uint dwTotalNoConsumeTime;
	public uint dwTotalNoConsumeTimeEx;
	public uint dwTotalOilFreeTime;
	public uint dwTotalPerfectComboNum;
	public uint dwTotalScoreRCarAddition;
	public uint dwTriggerChaCount;
	public uint dwUserNormalAttackMax;
	public uint dwUserNormalAttackMin;
	/// <summary>
	/// int32 fields, packed after the uint32 block and before the nested records.
	/// </summary>
	public int iHijackTruckCount1;
	public int iHijackTruckCount2;
	public int iJumpUpMax;
	public int iJumpUpTotalTime;
	public int iRaceFCMin;
	public int iRaceJumpCount;
	public int iRaceLeftCount;
	public int iRaceRightCount;
	public int iRaceSpeedUpMax;
	public int iRaceSpeedUpTime;
	public int iSecBOSS_Count1;
	public int iSecBOSS_Count2;
	public int iSecBOSS_MaxRange;
	public int iSecBOSS_MinRange;
	public int iSecSR_Count1;
	public int iSecSR_Count2;
	public int iSecSR_MaxRange;
	public int iSecSR_MinRange;
	public int iSecSR_Score;
	public int iSpeedDebuffMax;
	public int iSpeedDebuffMin;
	/// <summary>
	/// Each nested record is packed in full every time. The wire carries no flag for its presence.
	/// </summary>
	public GameRelayInfo stGameRelayInfo;
	public RCarAccEnergySkillStat stRCarAccEnergySkill;
	public RCarCrazyPassingSkillStat stRCarCrazyPassingSkill;
	public RCarNpcToPennySkillStat stRCarNpcToPennySkill;
	public StartGameData stStartGameData;
	public StationStat stStationStat;
	public TCarStatInfo stTCarStatInfo;
	/// <summary>
	/// A NUL-terminated string. 128 bytes hold at most 127 characters plus the terminator.
	/// </summary>
	public byte[] szSpeedSample;
	/// <summary>
	/// The only 64-bit field, packed right after the speed string.
	/// </summary>
	public ulong ullNewFinalScore;
	/// <summary>
	/// The uint16 fields come last on the wire, in this order.
	/// </summary>
	public ushort wAccHijackTruckTime;
	public ushort wBossSkillsAttackCDMax;
	public ushort wBossSkillsAttackCount;
	public ushort wCollisionCount;
	public ushort wDefeatFriendNum;
	public ushort wDriftMilage;
	public ushort wHPLossMax;
	public ushort wHPLossMin;
	public ushort wJumpCarCount;
	public ushort wMaxComboChaCount;
	public ushort wMaxHijackTruckTime;
	public ushort wRCarDeadBoostTime;
	public ushort wRockModeMaxDodgeCountOnce;
	public ushort wRockModeMaxHitCountOnce;
	public ushort wRockModeMaxScoreOnce;
	public ushort wTTCorsairGenNum;
	public ushort wTTHABThrowBigCoinMaxNum;
	public ushort wTTHABTotalBigCoinNum;
	public ushort wTTHotAirBalloonGenNum;
	public ushort wTTIceCreamCarComboNum;
	public ushort wTTIceCreamCarGenNum;
	public ushort wTTIceCreamCarThrowMaxNum;
	public ushort wTTIceCreamCarThrowTotalNum;
	public ushort wTTPlaneGenNum;
	public ushort wTTStatueGenNum;
	public ushort wTTTrainGenNum;
	public ushort wTotalGenNitroNum;
	public ushort wTotalPickupNitroNum;
	public ushort wUserNormalAttackCDMax;
	public ushort wUserNormalAttackCDMin;
	public ushort wUserNormalAttackCount;

	public EndGameData()
	{
		// Arrays are sized to their counts' upper limits, 128 and 32, and filled now. unpack then
		// writes into existing entries instead of allocating.
		FrontCollisionTimeInfo = new uint[128];
		astAwardStageStatInfo = new AwardStageStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astAwardStageStatInfo[i] = new AwardStageStatInfo();
		}
		astCheckPointStatData = new CheckPointStatData[32];
		for (int i = 0; i < 32; i++)
		{
			astCheckPointStatData[i] = new CheckPointStatData();
		}
		astGameAddGasEvent = new GameAddGasEvent[32];
		for (int i = 0; i < 32; i++)
		{
			astGameAddGasEvent[i] = new GameAddGasEvent();
		}
		astItemEffectInfo = new ItemEffectInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astItemEffectInfo[i] = new ItemEffectInfo();
		}
		astRMVehicleStatInfo = new RelayModeVehicleStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astRMVehicleStatInfo[i] = new RelayModeVehicleStatInfo();
		}
		astRacerSkillStatInfo = new RacerSkillStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astRacerSkillStatInfo[i] = new RacerSkillStatInfo();
		}
		astStarNitroStatInfo = new StarNitroStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astStarNitroStatInfo[i] = new StarNitroStatInfo();
		}
		astStoneSkillStat = new StoneSkillStatInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astStoneSkillStat[i] = new StoneSkillStatInfo();
		}
		// Nested records are created here because pack and unpack call them without a null check.
		stGameRelayInfo = new GameRelayInfo();
		stRCarAccEnergySkill = new RCarAccEnergySkillStat();
		stRCarCrazyPassingSkill = new RCarCrazyPassingSkillStat();
		stRCarNpcToPennySkill = new RCarNpcToPennySkillStat();
		stStartGameData = new StartGameData();
		stStationStat = new StationStat();
		stTCarStatInfo = new TCarStatInfo();
		// Starts as all zeros, an empty string, which packs as a 4-byte prefix holding 1 plus a
		// single 0 byte.
		szSpeedSample = new byte[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Runs construct on the seven nested records in field order, stopping at the first error.
	/// Arrays and scalars are left untouched.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stGameRelayInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRCarAccEnergySkill.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRCarCrazyPassingSkill.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRCarNpcToPennySkill.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stStartGameData.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stStationStat.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTCarStatInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Writes the record in a fixed order that unpack mirrors field for field. Any error returns at
	/// once, leaving the bytes written so far in destBuf.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer 0 or above 714 becomes 714. Values 1 to 714 pass unchanged to each nested pack.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is written before its range check, so a count of 129 returns with these 4
		// bytes already in destBuf.
		iRet = destBuf.writeUInt32(dwFrontCollisionNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// 128 is FrontCollisionTimeInfo's length. A larger count would index past it.
		if (128 < dwFrontCollisionNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Each time is 4 bytes, so 10 collisions cost 4 + 40 bytes.
		for (int i = 0; i < dwFrontCollisionNum; i++)
		{
			iRet = destBuf.writeUInt32(FrontCollisionTimeInfo[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Each counted list below has the same shape: a count byte, a check against 32, then that
		// many entries.
		iRet = destBuf.writeUInt8(bAwardStageStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// 32 is the size of astAwardStageStatInfo. The same bound guards each counted list below.
		if (32 < bAwardStageStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Each entry goes through its own pack with the same cutVer, so its size is set by that
		// record.
		for (int i = 0; i < bAwardStageStatNum; i++)
		{
			iRet = astAwardStageStatInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Three checkpoints cost one count byte plus three packed CheckPointStatData records.
		iRet = destBuf.writeUInt8(bPassedCheckPointNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPassedCheckPointNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPassedCheckPointNum; i++)
		{
			iRet = astCheckPointStatData[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bAddGasEventNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bAddGasEventNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bAddGasEventNum; i++)
		{
			iRet = astGameAddGasEvent[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bItemEffectInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemEffectInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemEffectInfoNum; i++)
		{
			iRet = astItemEffectInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRMVehicleStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRMVehicleStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRMVehicleStatNum; i++)
		{
			iRet = astRMVehicleStatInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRacerSkillStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRacerSkillStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRacerSkillStatNum; i++)
		{
			iRet = astRacerSkillStatInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bStarNitroStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bStarNitroStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStarNitroStatNum; i++)
		{
			iRet = astStarNitroStatInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bStoneSkillStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bStoneSkillStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStoneSkillStatNum; i++)
		{
			iRet = astStoneSkillStat[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// These fields have no count or condition. Each is always written, in declaration order.
		iRet = destBuf.writeUInt8(bDriftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasStationStat);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasTCarStatInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarDeadBoostNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarHasAccEnergySkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarHasCrazyPassingSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarHasNpcToPennySkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRCarTriStation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Written as a byte here. It plays no part in how szSpeedSample is packed further down.
		iRet = destBuf.writeUInt8(bSpeedSampleNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwAwardStageJumpNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwBossSkillsAttackMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwBossSkillsAttackMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwCathycomboMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwChecksum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDestroyedCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEndCountDownRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEndCountDownTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMaxGoldOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMaxMilageOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMaxScoreOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMaxTimeOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFlyModeMinMilageOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFrontCollisionIntervalMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwGhostFirstTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwLastPassedFriendUID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMaxChaDistance);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMaxConPerfectComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMinAwardStageInterval);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngrySkillBufferComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngrySkillMaxBufferTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngrySkillTotalBufferTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngrySkillTotalComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAngrySkillTriggerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostDestroyScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostDestroyTotalCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostMaxBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostMinBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostOriginalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostTotalBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarAsBigBoostTriggerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarComboCritTriggerTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarGasBufferAddScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRacerRandomSkillMinCDTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRockModeMaxTimeOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRockModeMinDistance);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwStarComboMaxComboTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTTCorsairBulletGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTTCorsairBulletHitNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTTPickupIceCreamNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalAddPowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalAwardStageTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalCoinCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalConsumeGasByCrash);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalConsumePowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalCrashNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalFrontCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalGoldNumNeedRCarAddition);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalGoodComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalGreatComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalHelicopterTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalNoConsumeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalNoConsumeTimeEx);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalOilFreeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalPerfectComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalScoreRCarAddition);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTriggerChaCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwUserNormalAttackMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwUserNormalAttackMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The int fields use writeInt32 to match readInt32 in unpack. The widths and order must
		// agree on both sides.
		iRet = destBuf.writeInt32(iHijackTruckCount1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iHijackTruckCount2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iJumpUpMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iJumpUpTotalTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceFCMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceJumpCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceLeftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceRightCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceSpeedUpMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRaceSpeedUpTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecBOSS_Count1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecBOSS_Count2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecBOSS_MaxRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecBOSS_MinRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecSR_Count1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecSR_Count2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecSR_MaxRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecSR_MinRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSecSR_Score);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSpeedDebuffMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSpeedDebuffMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested records come after all scalar fields, in field order, each with the same
		// cutVer.
		iRet = stGameRelayInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarAccEnergySkill.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarCrazyPassingSkill.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarNpcToPennySkill.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStartGameData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStationStat.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTCarStatInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			// Reserves a 4-byte length slot and remembers its offset, so the length can be filled
			// in once the string is out.
			int countInfoOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The length counts only the bytes after the slot, not the slot itself.
			int iBegin = destBuf.getUsedSize();
			int iCount = TdrTypeUtil.cstrlen(szSpeedSample);
			// 127 characters is the most that leaves room for the terminator in 128 bytes.
			if (iCount >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szSpeedSample, iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The terminator is written explicitly, because writeCString is handed iCount, the
			// length without it.
			iRet = destBuf.writeUInt8((byte)0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Patches the slot at countInfoOff. "abc" gives 3 + 1 = 4, and an empty string gives
			// 1.
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - iBegin), countInfoOff);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The uint64 follows the string, then all the uint16 fields, matching declaration order.
		iRet = destBuf.writeUInt64(ullNewFinalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wAccHijackTruckTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBossSkillsAttackCDMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBossSkillsAttackCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wDefeatFriendNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wDriftMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wHPLossMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wHPLossMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wJumpCarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wMaxComboChaCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wMaxHijackTruckTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wRCarDeadBoostTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wRockModeMaxDodgeCountOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wRockModeMaxHitCountOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wRockModeMaxScoreOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTCorsairGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTHABThrowBigCoinMaxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTHABTotalBigCoinNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTHotAirBalloonGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTIceCreamCarComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTIceCreamCarGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTIceCreamCarThrowMaxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTIceCreamCarThrowTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTPlaneGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTStatueGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTTTrainGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTotalGenNitroNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wTotalPickupNitroNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wUserNormalAttackCDMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wUserNormalAttackCDMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wUserNormalAttackCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Reads in exactly the order pack writes. On error, fields read so far keep their new values
	/// and the rest keep their old ones.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is stored in the field before its check, so a rejected count stays in the
		// object.
		iRet = srcBuf.readUInt32(ref dwFrontCollisionNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked before the loop, so a wire count above 128 cannot index past
		// FrontCollisionTimeInfo.
		if (128 < dwFrontCollisionNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Times beyond the count keep their values from any earlier unpack.
		for (int i = 0; i < dwFrontCollisionNum; i++)
		{
			iRet = srcBuf.readUInt32(ref FrontCollisionTimeInfo[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bAwardStageStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte count can reach 255, so 33 to 255 are rejected before the 32-slot array is
		// touched.
		if (32 < bAwardStageStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Reuses the preallocated entries, which the nested unpack overwrites in place. Entries
		// past the count are left as they were.
		for (int i = 0; i < bAwardStageStatNum; i++)
		{
			iRet = astAwardStageStatInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPassedCheckPointNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPassedCheckPointNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPassedCheckPointNum; i++)
		{
			iRet = astCheckPointStatData[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bAddGasEventNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bAddGasEventNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bAddGasEventNum; i++)
		{
			iRet = astGameAddGasEvent[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bItemEffectInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemEffectInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemEffectInfoNum; i++)
		{
			iRet = astItemEffectInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRMVehicleStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRMVehicleStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRMVehicleStatNum; i++)
		{
			iRet = astRMVehicleStatInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRacerSkillStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRacerSkillStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRacerSkillStatNum; i++)
		{
			iRet = astRacerSkillStatInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bStarNitroStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bStarNitroStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStarNitroStatNum; i++)
		{
			iRet = astStarNitroStatInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bStoneSkillStatNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bStoneSkillStatNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStoneSkillStatNum; i++)
		{
			iRet = astStoneSkillStat[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bDriftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasStationStat);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasTCarStatInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarDeadBoostNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarHasAccEnergySkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarHasCrazyPassingSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarHasNpcToPennySkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRCarTriStation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Read as a byte. The speed string's length is taken from its own prefix further down.
		iRet = srcBuf.readUInt8(ref bSpeedSampleNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwAwardStageJumpNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwBossSkillsAttackMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwBossSkillsAttackMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwCathycomboMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwChecksum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDestroyedCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEndCountDownRealTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEndCountDownTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMaxGoldOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMaxMilageOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMaxScoreOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMaxTimeOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFlyModeMinMilageOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFrontCollisionIntervalMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwGhostFirstTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwLastPassedFriendUID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMaxChaDistance);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMaxConPerfectComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMinAwardStageInterval);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngrySkillBufferComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngrySkillMaxBufferTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngrySkillTotalBufferTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngrySkillTotalComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAngrySkillTriggerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostDestroyScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostDestroyTotalCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostMaxBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostMinBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostOriginalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostTotalBuffTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarAsBigBoostTriggerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarComboCritTriggerTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarGasBufferAddScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRacerRandomSkillMinCDTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRockModeMaxTimeOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRockModeMinDistance);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwStarComboMaxComboTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTTCorsairBulletGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTTCorsairBulletHitNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTTPickupIceCreamNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalAddPowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalAwardStageTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalCoinCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalConsumeGasByCrash);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalConsumePowerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalCrashNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalFrontCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalGoldNumNeedRCarAddition);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalGoodComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalGreatComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalHelicopterTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalNoConsumeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalNoConsumeTimeEx);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalOilFreeTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalPerfectComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalScoreRCarAddition);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTriggerChaCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwUserNormalAttackMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwUserNormalAttackMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iHijackTruckCount1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iHijackTruckCount2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iJumpUpMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iJumpUpTotalTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceFCMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceJumpCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceLeftCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceRightCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceSpeedUpMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRaceSpeedUpTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecBOSS_Count1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecBOSS_Count2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecBOSS_MaxRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecBOSS_MinRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecSR_Count1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecSR_Count2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecSR_MaxRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecSR_MinRange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSecSR_Score);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSpeedDebuffMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSpeedDebuffMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested records are read whatever bHasStationStat or bHasTCarStatInfo hold, matching
		// pack.
		iRet = stGameRelayInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarAccEnergySkill.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarCrazyPassingSkill.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRCarNpcToPennySkill.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStartGameData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStationStat.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTCarStatInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			// The prefix is the string length including its terminator, as pack wrote it.
			uint szUsedSize = 0;
			iRet = srcBuf.readUInt32(ref szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// A prefix of 2^31 or more turns negative in this cast and passes, but the 128 limit
			// below still rejects it.
			if ((int)szUsedSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// At most 128 bytes including the terminator, the size of szSpeedSample.
			if (szUsedSize > 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// Zero is rejected because even an empty string carries its terminator.
			if (szUsedSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Replaced only if missing or shorter than 128. A larger buffer already in place is
			// kept.
			if (szSpeedSample == null || szSpeedSample.Length < 128)
			{
				szSpeedSample = new byte[128];
			}
			iRet = srcBuf.readCString(ref szSpeedSample, (int)szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The last byte read must be the terminator. A prefix of 4 needs byte 3 to be 0.
			if (szSpeedSample[szUsedSize - 1] != (byte)0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// An earlier zero byte makes the string shorter than its prefix. A prefix of 4 holding
			// "a", 0, "b", 0 gives cstrlen 1 and is rejected.
			if (szUsedSize != TdrTypeUtil.cstrlen(szSpeedSample) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

		// The remaining fields are fixed-width, and their order must stay the pack order.
		iRet = srcBuf.readUInt64(ref ullNewFinalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wAccHijackTruckTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBossSkillsAttackCDMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBossSkillsAttackCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wCollisionCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wDefeatFriendNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wDriftMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wHPLossMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wHPLossMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wJumpCarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wMaxComboChaCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wMaxHijackTruckTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wRCarDeadBoostTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wRockModeMaxDodgeCountOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wRockModeMaxHitCountOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wRockModeMaxScoreOnce);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTCorsairGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTHABThrowBigCoinMaxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTHABTotalBigCoinNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTHotAirBalloonGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTIceCreamCarComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTIceCreamCarGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTIceCreamCarThrowMaxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTIceCreamCarThrowTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTPlaneGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTStatueGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTTTrainGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTotalGenNitroNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wTotalPickupNitroNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wUserNormalAttackCDMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wUserNormalAttackCDMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wUserNormalAttackCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
