using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record StartGameData.</summary>
public class StartGameData
{
	/// <summary>
	/// Fields are declared in wire order. The three counted arrays come first, then the eight bHas
	/// flags and the six 32-bit scalars. The thirteen nested records follow, and ullBufferFlag and
	/// the two ratios come last.
	/// </summary>
	public byte bJewelStoneBoxNum;
	public uint[] JewelStoneCheckPoint;
	public byte bVehicleFragBoxNum;
	public uint[] VehicleFragCheckPoint;
	public byte bVehicleSkillNum;
	/// <summary>
	/// The constructor pre-builds all 32 slots, so pack and unpack can call into any slot below
	/// bVehicleSkillNum.
	/// </summary>
	public VehicleSkill[] astVehicleSkill;
	/// <summary>
	/// The bHas flags are plain bytes on the wire. Every nested record is packed and unpacked
	/// whatever its flag says, so the layout never depends on them.
	/// </summary>
	public byte bHasAwardStageInfo;
	public byte bHasComboModeCfg;
	public byte bHasDFModeInfo;
	public byte bHasFriendRelayCarParam;
	public byte bHasSpecialGameInfo;
	public byte bHasStationStartParam;
	public byte bHasTCarParam;
	public byte bHasThemeTrackInfo;
	public uint dwEmergencyGasGoldPrice;
	public uint dwEmergencyGasTrophyPrice;
	public uint dwFuncFlag;
	public uint dwGameRandSeq;
	public uint dwRandItemID;
	public int iRandItemPara1;
	public AwardStageInfo stAwardStageInfo;
	public ComboModeCfg stComboModeCfg;
	public DFModeInfo stDFModeInfo;
	/// <summary>
	/// stFriendRelayCarVehicleParam and stVehicleParam are separate VehiclePhyParam instances, each
	/// packed in its own place.
	/// </summary>
	public VehiclePhyParam stFriendRelayCarVehicleParam;
	public JewelStoneSkillInfo stJewelStoneSkillInfo;
	public RacerInfo stRacerInfo;
	public RelayResStartGameInfo stRelayResStartGameInfo;
	public SkipStageInfo stSkipStageInfo;
	public SpecialGameCfg stSpecialGameInfo;
	public StationStartParam stStationStartParam;
	public TCarGameParam stTCarGameParam;
	public ThemeTrackInfo stThemeTrackInfo;
	public VehiclePhyParam stVehicleParam;
	public ulong ullBufferFlag;
	public ushort wBuyInGameRatio;
	public ushort wScoreRatio;

	public StartGameData()
	{
		// Array sizes match the count limits checked in pack and unpack: 128, 128 and 32.
		JewelStoneCheckPoint = new uint[128];
		VehicleFragCheckPoint = new uint[128];
		astVehicleSkill = new VehicleSkill[32];
		for (int i = 0; i < 32; i++)
		{
			astVehicleSkill[i] = new VehicleSkill();
		}
		stAwardStageInfo = new AwardStageInfo();
		stComboModeCfg = new ComboModeCfg();
		stDFModeInfo = new DFModeInfo();
		stFriendRelayCarVehicleParam = new VehiclePhyParam();
		stJewelStoneSkillInfo = new JewelStoneSkillInfo();
		stRacerInfo = new RacerInfo();
		stRelayResStartGameInfo = new RelayResStartGameInfo();
		stSkipStageInfo = new SkipStageInfo();
		stSpecialGameInfo = new SpecialGameCfg();
		stStationStartParam = new StationStartParam();
		stTCarGameParam = new TCarGameParam();
		stThemeTrackInfo = new ThemeTrackInfo();
		stVehicleParam = new VehiclePhyParam();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Only the nested st records are constructed, in wire order, stopping at the first failure.
	/// Scalars, the counted arrays and the astVehicleSkill entries are left as they are.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stAwardStageInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stComboModeCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stDFModeInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stFriendRelayCarVehicleParam.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stJewelStoneSkillInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRacerInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRelayResStartGameInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stSkipStageInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stSpecialGameInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stStationStartParam.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTCarGameParam.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stThemeTrackInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stVehicleParam.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer is normalized once here, and the result is passed to every nested pack.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bJewelStoneBoxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte count can reach 255, so anything over 128 is refused before the loop indexes
		// JewelStoneCheckPoint.
		if (128 < bJewelStoneBoxNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bJewelStoneBoxNum; i++)
		{
			iRet = destBuf.writeUInt32(JewelStoneCheckPoint[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bVehicleFragBoxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bVehicleFragBoxNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bVehicleFragBoxNum; i++)
		{
			iRet = destBuf.writeUInt32(VehicleFragCheckPoint[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bVehicleSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Only 32 skill slots exist, a tighter limit than the other counted arrays.
		if (32 < bVehicleSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bVehicleSkillNum; i++)
		{
			// Nested records receive the normalized cutVer, so every level packs to the same
			// version.
			iRet = astVehicleSkill[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bHasAwardStageInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasComboModeCfg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasDFModeInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasFriendRelayCarParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasSpecialGameInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasStationStartParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasTCarParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bHasThemeTrackInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEmergencyGasGoldPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEmergencyGasTrophyPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFuncFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwGameRandSeq);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRandItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iRandItemPara1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested records follow in a fixed order that unpack mirrors. Reordering either side
		// shifts every later field.
		iRet = stAwardStageInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stComboModeCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDFModeInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stFriendRelayCarVehicleParam.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stJewelStoneSkillInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRelayResStartGameInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSkipStageInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSpecialGameInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStationStartParam.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTCarGameParam.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stThemeTrackInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stVehicleParam.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt64(ullBufferFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBuyInGameRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wScoreRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Reads strictly in pack's order. Any error returns at once, and the fields read so far stay
	/// overwritten.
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

		iRet = srcBuf.readUInt8(ref bJewelStoneBoxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is checked before the loop, so a value from 129 to 255 cannot index past the
		// 128-slot array.
		if (128 < bJewelStoneBoxNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries past bJewelStoneBoxNum are not touched and may hold values from an earlier
		// unpack.
		for (int i = 0; i < bJewelStoneBoxNum; i++)
		{
			iRet = srcBuf.readUInt32(ref JewelStoneCheckPoint[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bVehicleFragBoxNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bVehicleFragBoxNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bVehicleFragBoxNum; i++)
		{
			iRet = srcBuf.readUInt32(ref VehicleFragCheckPoint[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bVehicleSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bVehicleSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bVehicleSkillNum; i++)
		{
			// Unpacks into the existing VehicleSkill objects. Slots at or above bVehicleSkillNum
			// keep whatever they held.
			iRet = astVehicleSkill[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bHasAwardStageInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasComboModeCfg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasDFModeInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasFriendRelayCarParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasSpecialGameInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasStationStartParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasTCarParam);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bHasThemeTrackInfo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEmergencyGasGoldPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEmergencyGasTrophyPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFuncFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwGameRandSeq);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRandItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRandItemPara1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stAwardStageInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stComboModeCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDFModeInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stFriendRelayCarVehicleParam.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stJewelStoneSkillInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRelayResStartGameInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSkipStageInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// stSpecialGameInfo is read even when bHasSpecialGameInfo is 0, because pack always writes
		// it.
		iRet = stSpecialGameInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStationStartParam.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTCarGameParam.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stThemeTrackInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stVehicleParam.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref ullBufferFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBuyInGameRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wScoreRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
