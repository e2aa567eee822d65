using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// Carries one multiplayer (item race) message over TCP or UDP: the inner id, the client's send
/// time, the UDP server time it last saw, the room access code, then the inner union selected by
/// dwMsgID. The outer CSMsg id is CSMSGIDS.CSMSGID_MULMSGHOLDER (621) both ways.
/// </summary>
public class CSMulMsgHolderPara
{
	/// <summary>
	/// Written first and read first, because unpack needs it before the union to know which member
	/// follows. It also chooses the union member on pack, so it has to match the member that was
	/// filled in.
	/// </summary>
	public uint dwMsgID;
	/// <summary>
	/// This and the next two fields are written and read as raw 32-bit values; nothing here checks
	/// or derives them.
	/// </summary>
	public uint dwClientUdpTime;
	public uint dwUdpServerTime;
	public uint dwAccessCode;
	/// <summary>
	/// The holder creates this in its constructor, and unpack fills it in place rather than
	/// replacing it.
	/// </summary>
	public CSMulMsgPara stMsgPara;
	public CSMulMsgHolderPara()
	{
		// Only the union container is created here; every member inside it is still null. Packing
		// straight after construction therefore fails with TDR_ERR_ARG_IS_NULL for any id that has
		// a member, unless stMsgPara.construct(dwMsgID) is called or the member is assigned first.
		stMsgPara = new CSMulMsgPara();
	}
	/// <summary>
	/// The accepted range of cutVer is BASEVERSION to CURRVERSION inclusive, 265 to 714.
	/// CSMulMsgPara uses the same pair, so the value the holder forwards is already in range there.
	/// </summary>
	public static readonly uint BASEVERSION = 265;
	public static readonly uint CURRVERSION = 714;
	/// <summary>
	/// Resets no field and does not call stMsgPara.construct; it always returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType 	pack(
		ref TdrWriteBuf destBuf,
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// 0 means the current version, and any value above 714 is clamped down to 714. Examples: 0
		// becomes 714, 900 becomes 714, 300 stays 300.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		// Checked after the clamp, so only a nonzero value below 265 fails, for example 100. This
		// return happens before anything is written.
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

	  	// The order on the wire is dwMsgID, dwClientUdpTime, dwUdpServerTime, dwAccessCode, then
	  	// the union. That is 4 × 4 = 16 bytes of header before the inner body. unpack reads in the
	  	// same order, so reordering or adding a field here must be mirrored there.
	  	iRet = destBuf.writeUInt32(dwMsgID);
	  	// Each step returns at the first failure, so no field after the failing one is written.
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwClientUdpTime);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwUdpServerTime);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwAccessCode);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	// Widening uint to long keeps the value non-negative: 0xFFFFFFFF becomes 4294967295, not
	  	// -1.
	  	long iMsgIDValue = dwMsgID;
		// cutVer has already been clamped, so the union is packed with the same version as the
		// header.
		iRet = stMsgPara.pack(iMsgIDValue, ref destBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType	unpack(
		ref TdrReadBuf srcBuf,
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Same clamping rule as pack, so a cutVer of 0 here also means 714.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

	  	// On a failure partway through, fields read before it already hold the new values, while
	  	// later fields and the union keep whatever the object held before.
	  	iRet = srcBuf.readUInt32(ref dwMsgID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwClientUdpTime);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwUdpServerTime);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwAccessCode);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	long iMsgIDValue = dwMsgID;
		// The id just read decides which member is filled. The other members keep whatever earlier
		// unpacks left in them, so only the member for dwMsgID is current.
		iRet = stMsgPara.unpack(iMsgIDValue, ref srcBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

/// <summary>
/// The multiplayer messages a CSMulMsgHolderPara carries, one member per inner id (CSMSGIDS 601-656).
/// </summary>
public class CSMulMsgPara
{
	/// <summary>
	/// All members start null. construct(selector) or unpack creates the one for a given id, and
	/// only the member named by the current selector is meaningful.
	/// </summary>
	public CSReqMulLoginPara stCSReqMulLoginPara;
	public CSResMulLoginPara stCSResMulLoginPara;
	public CSReqMulHelloCurRacerInfoPara stCSReqMulHelloCurRacerInfoPara;
	public CSResMulHelloCurRacerInfoPara stCSResMulHelloCurRacerInfoPara;
	public CSNtyServerMulTransferPara stCSNtyServerMulTransferPara;
	public CSNtyMulLoginReadyPara stCSNtyMulLoginReadyPara;
	public CSNtyMulStartGamePara stCSNtyMulStartGamePara;
	public CSReqMulUdpRegisterPara stCSReqMulUdpRegisterPara;
	public CSResMulUdpRegisterPara stCSResMulUdpRegisterPara;
	public CSNtyMulRacerOverPara stCSNtyMulRacerOverPara;
	public CSNtyMulAllRacerLeaveRoom stCSNtyMulAllRacerLeaveRoom;
	public CSNtyMulUsePropPara stCSNtyMulUsePropPara;
	public CSNtyMulOtherPropEffectPara stCSNtyMulOtherPropEffectPara;
	public CSReqMulLoadCompletePara stCSReqMulLoadCompletePara;
	public CSResMulLoadCompletePara stCSResMulLoadCompletePara;
	public CSNtyMulOtherPickPropPara stCSNtyMulOtherPickPropPara;
	public CSNtyMulUsePlayerSkillPara stCSNtyMulUsePlayerSkillPara;
	public CSNtyMulOtherPlayerSkillEffectPara stCSNtyMulOtherPlayerSkillEffectPara;
	public CSNtyMulOtherRacerStartRatePara stCSNtyMulOtherRacerStartRatePara;
	public CSReqMulEnterRoomPara stCSReqMulEnterRoomPara;
	public CSResMulEnterRoomPara stCSResMulEnterRoomPara;
	public CSNtyMulCheatKickOffPara stCSNtyMulCheatKickOffPara;
	public CSNtyMulPlayerLoseConnectedPara stCSNtyMulPlayerLoseConnectedPara;
	public CSReqMulTcpHelloPara stCSReqMulTcpHelloPara;
	public CSResMulTcpHelloPara stCSResMulTcpHelloPara;
	public CSReqMulPickPropPara stCSReqMulPickPropPara;
	public CSResMulPickPropPara stCSResMulPickPropPara;
	public CSReqMulUsePropPara stCSReqMulUsePropPara;
	public CSResMulUsePropPara stCSResMulUsePropPara;
	public CSNtyMulPropEffectPara stCSNtyMulPropEffectPara;
	public CSReqMulUsePlayerSkillPara stCSReqMulUsePlayerSkillPara;
	public CSResMulUsePlayerSkillPara stCSResMulUsePlayerSkillPara;
	public CSNtyMulPlayerSkillEffectPara stCSNtyMulPlayerSkillEffectPara;
	public CSNtyMulRacerStartRatePara stCSNtyMulRacerStartRatePara;
	public CSMulMsgPara()
	{
	}
	/// <summary>
	/// These equal the holder's pair. If the two pairs ever differ, the narrower range governs
	/// messages packed through the holder, since both clamp in turn.
	/// </summary>
	public static readonly uint BASEVERSION = 265;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// The selector is CSMulMsgHolderPara.dwMsgID. Only the member it names is created.
	/// </summary>
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Calling this again with the same selector replaces that member with a new instance,
		// dropping its previous content. Members for other ids are left as they are.
		switch (selector)
		{
		case (long)CSMSGIDS.CSMSGID_REQMULLOGIN:
			stCSReqMulLoginPara = new CSReqMulLoginPara();
			iRet = stCSReqMulLoginPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOGIN:
			stCSResMulLoginPara = new CSResMulLoginPara();
			iRet = stCSResMulLoginPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULHELLOCURRACERINFO:
			stCSReqMulHelloCurRacerInfoPara = new CSReqMulHelloCurRacerInfoPara();
			iRet = stCSReqMulHelloCurRacerInfoPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULHELLOCURRACERINFO:
			stCSResMulHelloCurRacerInfoPara = new CSResMulHelloCurRacerInfoPara();
			iRet = stCSResMulHelloCurRacerInfoPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYSERVERMULTRANSFER:
			stCSNtyServerMulTransferPara = new CSNtyServerMulTransferPara();
			iRet = stCSNtyServerMulTransferPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULLOGINREADY:
			stCSNtyMulLoginReadyPara = new CSNtyMulLoginReadyPara();
			iRet = stCSNtyMulLoginReadyPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULSTARTGAME:
			stCSNtyMulStartGamePara = new CSNtyMulStartGamePara();
			iRet = stCSNtyMulStartGamePara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUDPREGISTER:
			stCSReqMulUdpRegisterPara = new CSReqMulUdpRegisterPara();
			iRet = stCSReqMulUdpRegisterPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUDPREGISTER:
			stCSResMulUdpRegisterPara = new CSResMulUdpRegisterPara();
			iRet = stCSResMulUdpRegisterPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACEROVER:
			stCSNtyMulRacerOverPara = new CSNtyMulRacerOverPara();
			iRet = stCSNtyMulRacerOverPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULALLRACERLEAVEROOM:
			stCSNtyMulAllRacerLeaveRoom = new CSNtyMulAllRacerLeaveRoom();
			iRet = stCSNtyMulAllRacerLeaveRoom.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPROP:
			stCSNtyMulUsePropPara = new CSNtyMulUsePropPara();
			iRet = stCSNtyMulUsePropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPROPEFFECT:
			stCSNtyMulOtherPropEffectPara = new CSNtyMulOtherPropEffectPara();
			iRet = stCSNtyMulOtherPropEffectPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULLOADCOMPLETE:
			stCSReqMulLoadCompletePara = new CSReqMulLoadCompletePara();
			iRet = stCSReqMulLoadCompletePara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOADCOMPLETE:
			stCSResMulLoadCompletePara = new CSResMulLoadCompletePara();
			iRet = stCSResMulLoadCompletePara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPICKPROP:
			stCSNtyMulOtherPickPropPara = new CSNtyMulOtherPickPropPara();
			iRet = stCSNtyMulOtherPickPropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPLAYERSKILL:
			stCSNtyMulUsePlayerSkillPara = new CSNtyMulUsePlayerSkillPara();
			iRet = stCSNtyMulUsePlayerSkillPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPLAYERSKILLEFFECT:
			stCSNtyMulOtherPlayerSkillEffectPara = new CSNtyMulOtherPlayerSkillEffectPara();
			iRet = stCSNtyMulOtherPlayerSkillEffectPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERRACERSTARTRATE:
			stCSNtyMulOtherRacerStartRatePara = new CSNtyMulOtherRacerStartRatePara();
			iRet = stCSNtyMulOtherRacerStartRatePara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULENTERROOM:
			stCSReqMulEnterRoomPara = new CSReqMulEnterRoomPara();
			iRet = stCSReqMulEnterRoomPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULENTERROOM:
			stCSResMulEnterRoomPara = new CSResMulEnterRoomPara();
			iRet = stCSResMulEnterRoomPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULCHEATKICKOFF:
			stCSNtyMulCheatKickOffPara = new CSNtyMulCheatKickOffPara();
			iRet = stCSNtyMulCheatKickOffPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERLOSECONNECTED:
			stCSNtyMulPlayerLoseConnectedPara = new CSNtyMulPlayerLoseConnectedPara();
			iRet = stCSNtyMulPlayerLoseConnectedPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULTCPHELLO:
			stCSReqMulTcpHelloPara = new CSReqMulTcpHelloPara();
			iRet = stCSReqMulTcpHelloPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULTCPHELLO:
			stCSResMulTcpHelloPara = new CSResMulTcpHelloPara();
			iRet = stCSResMulTcpHelloPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULPICKPROP:
			stCSReqMulPickPropPara = new CSReqMulPickPropPara();
			iRet = stCSReqMulPickPropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULPICKPROP:
			stCSResMulPickPropPara = new CSResMulPickPropPara();
			iRet = stCSResMulPickPropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPROP:
			stCSReqMulUsePropPara = new CSReqMulUsePropPara();
			iRet = stCSReqMulUsePropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPROP:
			stCSResMulUsePropPara = new CSResMulUsePropPara();
			iRet = stCSResMulUsePropPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPROPEFFECT:
			stCSNtyMulPropEffectPara = new CSNtyMulPropEffectPara();
			iRet = stCSNtyMulPropEffectPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPLAYERSKILL:
			stCSReqMulUsePlayerSkillPara = new CSReqMulUsePlayerSkillPara();
			iRet = stCSReqMulUsePlayerSkillPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPLAYERSKILL:
			stCSResMulUsePlayerSkillPara = new CSResMulUsePlayerSkillPara();
			iRet = stCSResMulUsePlayerSkillPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERSKILLEFFECT:
			stCSNtyMulPlayerSkillEffectPara = new CSNtyMulPlayerSkillEffectPara();
			iRet = stCSNtyMulPlayerSkillEffectPara.construct();
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACERSTARTRATE:
			stCSNtyMulRacerStartRatePara = new CSNtyMulRacerStartRatePara();
			iRet = stCSNtyMulRacerStartRatePara.construct();
			break;
		// An id with no case creates nothing and still returns TDR_NO_ERROR.
		default:
			break;
		}
		return iRet;
	}

	/// <summary>
	/// Packs only the selected member; an id without a member (CSMSGID_NTYENDMULTIPLEGAME) packs
	/// nothing. A selected member that was never created is TDR_ERR_ARG_IS_NULL.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// When called through the holder, cutVer is already in range, so this clamp and the check
		// below change nothing.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The cases here must stay in step with construct and unpack. An id handled here but not
		// in unpack would be written but not read back as a member.
		switch (selector)
		{
		case (long)CSMSGIDS.CSMSGID_REQMULLOGIN:
			// Checked before the member's pack is called, so a missing member fails without any of
			// its bytes being written.
			if (null == stCSReqMulLoginPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulLoginPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOGIN:
			if (null == stCSResMulLoginPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulLoginPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULHELLOCURRACERINFO:
			if (null == stCSReqMulHelloCurRacerInfoPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulHelloCurRacerInfoPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULHELLOCURRACERINFO:
			if (null == stCSResMulHelloCurRacerInfoPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulHelloCurRacerInfoPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYSERVERMULTRANSFER:
			if (null == stCSNtyServerMulTransferPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyServerMulTransferPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULLOGINREADY:
			if (null == stCSNtyMulLoginReadyPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulLoginReadyPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULSTARTGAME:
			if (null == stCSNtyMulStartGamePara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulStartGamePara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUDPREGISTER:
			if (null == stCSReqMulUdpRegisterPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulUdpRegisterPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUDPREGISTER:
			if (null == stCSResMulUdpRegisterPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulUdpRegisterPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACEROVER:
			if (null == stCSNtyMulRacerOverPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulRacerOverPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULALLRACERLEAVEROOM:
			if (null == stCSNtyMulAllRacerLeaveRoom)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulAllRacerLeaveRoom.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPROP:
			if (null == stCSNtyMulUsePropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulUsePropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPROPEFFECT:
			if (null == stCSNtyMulOtherPropEffectPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulOtherPropEffectPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULLOADCOMPLETE:
			if (null == stCSReqMulLoadCompletePara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulLoadCompletePara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOADCOMPLETE:
			if (null == stCSResMulLoadCompletePara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulLoadCompletePara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPICKPROP:
			if (null == stCSNtyMulOtherPickPropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulOtherPickPropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPLAYERSKILL:
			if (null == stCSNtyMulUsePlayerSkillPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulUsePlayerSkillPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPLAYERSKILLEFFECT:
			if (null == stCSNtyMulOtherPlayerSkillEffectPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulOtherPlayerSkillEffectPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERRACERSTARTRATE:
			if (null == stCSNtyMulOtherRacerStartRatePara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulOtherRacerStartRatePara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULENTERROOM:
			if (null == stCSReqMulEnterRoomPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulEnterRoomPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULENTERROOM:
			if (null == stCSResMulEnterRoomPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulEnterRoomPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULCHEATKICKOFF:
			if (null == stCSNtyMulCheatKickOffPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulCheatKickOffPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERLOSECONNECTED:
			if (null == stCSNtyMulPlayerLoseConnectedPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulPlayerLoseConnectedPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULTCPHELLO:
			if (null == stCSReqMulTcpHelloPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulTcpHelloPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULTCPHELLO:
			if (null == stCSResMulTcpHelloPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulTcpHelloPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULPICKPROP:
			if (null == stCSReqMulPickPropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulPickPropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULPICKPROP:
			if (null == stCSResMulPickPropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulPickPropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPROP:
			if (null == stCSReqMulUsePropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulUsePropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPROP:
			if (null == stCSResMulUsePropPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulUsePropPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPROPEFFECT:
			if (null == stCSNtyMulPropEffectPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulPropEffectPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPLAYERSKILL:
			if (null == stCSReqMulUsePlayerSkillPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSReqMulUsePlayerSkillPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPLAYERSKILL:
			if (null == stCSResMulUsePlayerSkillPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSResMulUsePlayerSkillPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERSKILLEFFECT:
			if (null == stCSNtyMulPlayerSkillEffectPara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulPlayerSkillEffectPara.pack(ref destBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACERSTARTRATE:
			if (null == stCSNtyMulRacerStartRatePara)
			{
				return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
			}
			iRet = stCSNtyMulRacerStartRatePara.pack(ref destBuf, cutVer);
			break;
		// An id with no case writes zero bytes and returns TDR_NO_ERROR, so that message is the
		// 16-byte holder header alone.
		default:
			break;
		}
		return iRet;
	}

	/// <summary>
	/// Unpacks the selected member, creating it when missing.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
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
		// Existing members are reused, not recreated. A holder reused across several messages
		// therefore keeps earlier data in the members of other ids.
		switch (selector)
		{
		case (long)CSMSGIDS.CSMSGID_REQMULLOGIN:
			// The new member is created with new only; its construct() is not called before unpack
			// fills it.
			if (null == stCSReqMulLoginPara)
			{
				stCSReqMulLoginPara = new CSReqMulLoginPara();
			}
			iRet = stCSReqMulLoginPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOGIN:
			if (null == stCSResMulLoginPara)
			{
				stCSResMulLoginPara = new CSResMulLoginPara();
			}
			iRet = stCSResMulLoginPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULHELLOCURRACERINFO:
			if (null == stCSReqMulHelloCurRacerInfoPara)
			{
				stCSReqMulHelloCurRacerInfoPara = new CSReqMulHelloCurRacerInfoPara();
			}
			iRet = stCSReqMulHelloCurRacerInfoPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULHELLOCURRACERINFO:
			if (null == stCSResMulHelloCurRacerInfoPara)
			{
				stCSResMulHelloCurRacerInfoPara = new CSResMulHelloCurRacerInfoPara();
			}
			iRet = stCSResMulHelloCurRacerInfoPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYSERVERMULTRANSFER:
			if (null == stCSNtyServerMulTransferPara)
			{
				stCSNtyServerMulTransferPara = new CSNtyServerMulTransferPara();
			}
			iRet = stCSNtyServerMulTransferPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULLOGINREADY:
			if (null == stCSNtyMulLoginReadyPara)
			{
				stCSNtyMulLoginReadyPara = new CSNtyMulLoginReadyPara();
			}
			iRet = stCSNtyMulLoginReadyPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULSTARTGAME:
			if (null == stCSNtyMulStartGamePara)
			{
				stCSNtyMulStartGamePara = new CSNtyMulStartGamePara();
			}
			iRet = stCSNtyMulStartGamePara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUDPREGISTER:
			if (null == stCSReqMulUdpRegisterPara)
			{
				stCSReqMulUdpRegisterPara = new CSReqMulUdpRegisterPara();
			}
			iRet = stCSReqMulUdpRegisterPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUDPREGISTER:
			if (null == stCSResMulUdpRegisterPara)
			{
				stCSResMulUdpRegisterPara = new CSResMulUdpRegisterPara();
			}
			iRet = stCSResMulUdpRegisterPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACEROVER:
			if (null == stCSNtyMulRacerOverPara)
			{
				stCSNtyMulRacerOverPara = new CSNtyMulRacerOverPara();
			}
			iRet = stCSNtyMulRacerOverPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULALLRACERLEAVEROOM:
			if (null == stCSNtyMulAllRacerLeaveRoom)
			{
				stCSNtyMulAllRacerLeaveRoom = new CSNtyMulAllRacerLeaveRoom();
			}
			iRet = stCSNtyMulAllRacerLeaveRoom.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPROP:
			if (null == stCSNtyMulUsePropPara)
			{
				stCSNtyMulUsePropPara = new CSNtyMulUsePropPara();
			}
			iRet = stCSNtyMulUsePropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPROPEFFECT:
			if (null == stCSNtyMulOtherPropEffectPara)
			{
				stCSNtyMulOtherPropEffectPara = new CSNtyMulOtherPropEffectPara();
			}
			iRet = stCSNtyMulOtherPropEffectPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULLOADCOMPLETE:
			if (null == stCSReqMulLoadCompletePara)
			{
				stCSReqMulLoadCompletePara = new CSReqMulLoadCompletePara();
			}
			iRet = stCSReqMulLoadCompletePara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULLOADCOMPLETE:
			if (null == stCSResMulLoadCompletePara)
			{
				stCSResMulLoadCompletePara = new CSResMulLoadCompletePara();
			}
			iRet = stCSResMulLoadCompletePara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPICKPROP:
			if (null == stCSNtyMulOtherPickPropPara)
			{
				stCSNtyMulOtherPickPropPara = new CSNtyMulOtherPickPropPara();
			}
			iRet = stCSNtyMulOtherPickPropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULUSEPLAYERSKILL:
			if (null == stCSNtyMulUsePlayerSkillPara)
			{
				stCSNtyMulUsePlayerSkillPara = new CSNtyMulUsePlayerSkillPara();
			}
			iRet = stCSNtyMulUsePlayerSkillPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERPLAYERSKILLEFFECT:
			if (null == stCSNtyMulOtherPlayerSkillEffectPara)
			{
				stCSNtyMulOtherPlayerSkillEffectPara = new CSNtyMulOtherPlayerSkillEffectPara();
			}
			iRet = stCSNtyMulOtherPlayerSkillEffectPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULOTHERRACERSTARTRATE:
			if (null == stCSNtyMulOtherRacerStartRatePara)
			{
				stCSNtyMulOtherRacerStartRatePara = new CSNtyMulOtherRacerStartRatePara();
			}
			iRet = stCSNtyMulOtherRacerStartRatePara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULENTERROOM:
			if (null == stCSReqMulEnterRoomPara)
			{
				stCSReqMulEnterRoomPara = new CSReqMulEnterRoomPara();
			}
			iRet = stCSReqMulEnterRoomPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULENTERROOM:
			if (null == stCSResMulEnterRoomPara)
			{
				stCSResMulEnterRoomPara = new CSResMulEnterRoomPara();
			}
			iRet = stCSResMulEnterRoomPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULCHEATKICKOFF:
			if (null == stCSNtyMulCheatKickOffPara)
			{
				stCSNtyMulCheatKickOffPara = new CSNtyMulCheatKickOffPara();
			}
			iRet = stCSNtyMulCheatKickOffPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERLOSECONNECTED:
			if (null == stCSNtyMulPlayerLoseConnectedPara)
			{
				stCSNtyMulPlayerLoseConnectedPara = new CSNtyMulPlayerLoseConnectedPara();
			}
			iRet = stCSNtyMulPlayerLoseConnectedPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULTCPHELLO:
			if (null == stCSReqMulTcpHelloPara)
			{
				stCSReqMulTcpHelloPara = new CSReqMulTcpHelloPara();
			}
			iRet = stCSReqMulTcpHelloPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULTCPHELLO:
			if (null == stCSResMulTcpHelloPara)
			{
				stCSResMulTcpHelloPara = new CSResMulTcpHelloPara();
			}
			iRet = stCSResMulTcpHelloPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULPICKPROP:
			if (null == stCSReqMulPickPropPara)
			{
				stCSReqMulPickPropPara = new CSReqMulPickPropPara();
			}
			iRet = stCSReqMulPickPropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULPICKPROP:
			if (null == stCSResMulPickPropPara)
			{
				stCSResMulPickPropPara = new CSResMulPickPropPara();
			}
			iRet = stCSResMulPickPropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPROP:
			if (null == stCSReqMulUsePropPara)
			{
				stCSReqMulUsePropPara = new CSReqMulUsePropPara();
			}
			iRet = stCSReqMulUsePropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPROP:
			if (null == stCSResMulUsePropPara)
			{
				stCSResMulUsePropPara = new CSResMulUsePropPara();
			}
			iRet = stCSResMulUsePropPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPROPEFFECT:
			if (null == stCSNtyMulPropEffectPara)
			{
				stCSNtyMulPropEffectPara = new CSNtyMulPropEffectPara();
			}
			iRet = stCSNtyMulPropEffectPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_REQMULUSEPLAYERSKILL:
			if (null == stCSReqMulUsePlayerSkillPara)
			{
				stCSReqMulUsePlayerSkillPara = new CSReqMulUsePlayerSkillPara();
			}
			iRet = stCSReqMulUsePlayerSkillPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_RESMULUSEPLAYERSKILL:
			if (null == stCSResMulUsePlayerSkillPara)
			{
				stCSResMulUsePlayerSkillPara = new CSResMulUsePlayerSkillPara();
			}
			iRet = stCSResMulUsePlayerSkillPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULPLAYERSKILLEFFECT:
			if (null == stCSNtyMulPlayerSkillEffectPara)
			{
				stCSNtyMulPlayerSkillEffectPara = new CSNtyMulPlayerSkillEffectPara();
			}
			iRet = stCSNtyMulPlayerSkillEffectPara.unpack(ref srcBuf, cutVer);
			break;
		case (long)CSMSGIDS.CSMSGID_NTYMULRACERSTARTRATE:
			if (null == stCSNtyMulRacerStartRatePara)
			{
				stCSNtyMulRacerStartRatePara = new CSNtyMulRacerStartRatePara();
			}
			iRet = stCSNtyMulRacerStartRatePara.unpack(ref srcBuf, cutVer);
			break;
		// An id with no case reads no bytes after the holder header and returns TDR_NO_ERROR.
		default:
			break;
		}
		return iRet;
	}
}

}
