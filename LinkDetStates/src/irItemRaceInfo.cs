/*
 * Runs the client side of a multiplayer item race: each static Request method builds a message,
 * sends it over TCP or UDP with a callback, and usually shows a loading screen that the matching
 * Response releases, while Notify methods handle messages the server pushes. Joining runs as a
 * chain: RequestMulLogin, ResponseMulLogin (encryption setup, UDP register, login-ready timeout),
 * NotifyMulLoginReady (P2P setup), RequestMulEnterRoom, ResponseMulEnterRoom, then
 * RequestMulLoadComplete and NotifyMulStartGame, which starts the countdown. Two timeout
 * coroutines are started and cancelled by name across this chain, so the name strings must match.
 * During the race, prop and skill requests are held back by two flags that block a second request
 * until the first one's response arrives. After the race, results come back through a mail request
 * whose outcome is stored in static lists and flags that menus read.
 */
using System;
using System.Collections.Generic;
using Protocol;
using tsf4g_tdr_csharp;
using UnityEngine;

public class irItemRaceInfo
{
	/// <summary>
	/// Seconds to wait for the start-game notification after load completes. Starts at 30 and is
	/// replaced by the login response's dwNotifyStartTimeout in milliseconds, so 45000 becomes 45.
	/// </summary>
	private static float NotifyStartTimeOut = 30f;
	/// <summary>
	/// Starts true. ResponseGetRaceResultMail sets it to false on any outcome, and a cheat kick
	/// sets it back to true.
	/// </summary>
	public static bool bNeedCheckItemRaceResult = true;
	/// <summary>
	/// Results for the local player gathered from race-result mail when no in-game end menu can
	/// show them. RequestGetRaceResultMail clears it before each request.
	/// </summary>
	public static List<MulMathResult> listItemRaceOutGameResult = new List<MulMathResult>();

	public static void BackToHome()
	{
		irItemRaceManager.LeaveGameToHome();
	}

	/// <summary>
	/// Sends the periodic racer-state message. A nonzero finished value also fills the end-of-race
	/// anti-multi data, and zero leaves that block unfilled. The response carries the next hello
	/// distance and interval, which go to the race manager.
	/// </summary>
	public static void RequestMulHelloCurRacerInfo(byte finished)
	{
		ssLogger.Log("RequestMulHelloCurRacerInfo finished:" + finished);
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)603);
		CSReqMulHelloCurRacerInfoPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulHelloCurRacerInfoPara;
		para.bHasEndAntiMulData = finished;
		if (finished != 0)
		{
			irStatMgr.Instance.irGetAntiMultiData(para.stAntiEndMultiData);
		}
		// The checkpoint data is copied into the message before the reset call runs. Swapping the
		// two lines would send whatever state the reset leaves behind.
		para.stCurRacerInfo = irStatMgr.Instance.irGetCheckPointData();
		irStatMgr.Instance.irResetCheckPointData();
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulHelloCurRacerInfo);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// Like most callbacks here, it first releases the loading screen that the request opened. A
	/// transport-level failure shows a localized popup whose confirm button returns home. A
	/// server-side error only shows the tip text and stays in the race.
	/// </summary>
	public static void ResponseMulHelloCurRacerInfo(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulHelloCurRacerInfoPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulHelloCurRacerInfoPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				ssLogger.Log("ResponseMulHelloCurRacerInfo  para.wNextHelloDistance : " + para.wNextHelloDistance + "  para.wNextHelloInterval :" + para.wNextHelloInterval);
				irItemRaceManager.Instance.OnResponseMulHelloCurRacerInfo(para);
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Sends a TCP keep-alive style hello with no fields set. A successful response does nothing
	/// further, and only failures are surfaced.
	/// </summary>
	public static void RequestMulTCPHello()
	{
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)631);
		CSReqMulTcpHelloPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulTcpHelloPara;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulTCPHello);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	public static void ResponseMulTCPHello(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulTcpHelloPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulTcpHelloPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// LoginReadyPara is cleared first so that a previous session's player list cannot answer
	/// GetPlayerStartPosIndex. Without a matching result the method returns before sending
	/// anything, and no loading screen is shown.
	/// </summary>
	public static void RequestMulLogin()
	{
		ssLogger.Log("RequestMulLogin");
		irItemRaceInfo.LoginReadyPara = null;
		if (irPVPMatchData.MatchingResult == null)
		{
			return;
		}
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)601);
		CSReqMulLoginPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulLoginPara;
		para.bPlatformID = 1;
		para.dwRoomID = irPVPMatchData.MatchingResult.dwRoomID;
		para.stPlayerID.dwUID = ssPlayerInfo.ID;
		para.stPlayerID.bType = (byte)WGPlatform.LastSelectedPlat;
		// The open ID is copied only when an auth result exists. Otherwise szOpenID keeps whatever
		// the freshly built message holds.
		if (LoginInfo.Instance.GetAuthRet() != null)
		{
			StringUtility.StringToUTF8Bytes(LoginInfo.Instance.GetAuthRet().open_id, ref para.stPlayerID.szOpenID);
		}
		para.dwAccessCode = irPVPMatchData.MatchingResult.dwAccessCode;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulLogin);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// On success this drives the next steps of the join chain in order. It stores the crypt flags,
	/// turns on UDP and TCP encryption when the crypt bit is set, registers the UDP endpoint, and
	/// stores the start timeout for later. It then arms the login-ready timeout, which
	/// NotifyMulLoginReady cancels.
	/// </summary>
	public static void ResponseMulLogin(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseMulLogin");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulLoginPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulLoginPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				irNetworkManager.Instance.m_CryptFlag = para.dwFlag;
				bool loginFlagState = ssUtil.GetLoginFlagState(para.dwFlag, ENMPvpLoginFlagIdx.ENM_PVP_LOGIN_FLAG_IDX_CRYPT_MSG);
				ssLogger.LogWarning("Crypt: " + loginFlagState);
				string stringKey = StringUtility.UTF8BytesToString(ref para.szStringKey);
				// UDP encryption takes its two numeric keys and string key from this response. TCP
				// encryption is keyed from the player ID, room ID and open ID instead.
				irNetworkManager.Instance.EnableCryptUDP(loginFlagState, para.dwNumberKey1, para.dwNumberKey2, stringKey);
				irNetworkManager.Instance.EnableCryptTCP(loginFlagState, ssPlayerInfo.ID, irPVPMatchData.MatchingResult.dwRoomID, LoginInfo.Instance.GetAuthRet().open_id);
				irItemRaceInfo.RequestMulUdpRegister();
				irItemRaceInfo.NotifyStartTimeOut = para.dwNotifyStartTimeout / 1000f;
				// Timeouts arrive in milliseconds and are converted to seconds, so 20000 becomes
				// 20. The coroutine name must equal the one that NotifyMulLoginReady removes, or
				// the timeout would still fire after the notification arrives.
				CoroutineManager.StartCoroutine(irNetworkManager.Instance.NotifyTimeOutHandler(para.dwNotifyLoginTimeout / 1000f, false), "NotifyMulLoginReady_TimeOut");
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Registers this client's UDP endpoint for the room, using the room ID and access code from
	/// the match result. This is the one join step that is sent through SendUDPMsg2Server rather
	/// than TCP.
	/// </summary>
	public static void RequestMulUdpRegister()
	{
		ssLogger.Log("RequestMulUdpRegister");
		ssLogger.Log("m_ServerIPEndPoint:" + irNetworkManager.Instance.m_ServerIPEndPoint + "  Time:" + DateTime.Now);
		if (irPVPMatchData.MatchingResult == null)
		{
			return;
		}
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)609);
		CSReqMulUdpRegisterPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulUdpRegisterPara;
		para.dwRoomID = irPVPMatchData.MatchingResult.dwRoomID;
		para.dwAccessCode = irPVPMatchData.MatchingResult.dwAccessCode;
		irNetworkManager.Instance.SendUDPMsg2Server(ref cSMsg, ResponseMulUdpRegister);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// A successful registration has no follow-up here. The join chain continues when the server
	/// pushes NotifyMulLoginReady.
	/// </summary>
	public static void ResponseMulUdpRegister(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseMulUdpRegister");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulUdpRegisterPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulUdpRegisterPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Cancels the login-ready timeout before anything else, so a late success cannot be followed
	/// by the timeout handler. The pushed player list is kept in LoginReadyPara, which
	/// GetPlayerStartPosIndex searches later. It then sets up peer connections and asks to enter
	/// the room.
	/// </summary>
	public static void NotifyMulLoginReady(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulLoginReady");
		CoroutineManager.RemoveCoroutine("NotifyMulLoginReady_TimeOut");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSNtyMulLoginReadyPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulLoginReadyPara;
			irItemRaceInfo.LoginReadyPara = para;
			ssLogger.Log("P2P info begin-----------------------------------------------");
			// Only the first bPlayerNum entries are read, and null entries are skipped in the log.
			for (int i = 0; i < (int)para.bPlayerNum; i++)
			{
				PlayerUDPInfo playerUDPInfo = para.astPlayerUDPInfo[i];
				if (playerUDPInfo != null)
				{
					ssLogger.Log(string.Concat(new object[]
					{
						"bUdpConneted:",
						playerUDPInfo.bUdpConneted,
						"      UID:",
						playerUDPInfo.dwUID,
						"          IP:",
						StringUtility.UTF8BytesToString(ref playerUDPInfo.szIp),
						"__",
						playerUDPInfo.wPort
					}));
				}
			}
			ssLogger.Log("P2P info end-----------------------------------------------");
			irNetworkManager.Instance.InitP2PConnection(para);
			irItemRaceInfo.RequestMulEnterRoom();
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Sends the room ID and access code from the match result. Without a match result nothing is
	/// sent.
	/// </summary>
	public static void RequestMulEnterRoom()
	{
		ssLogger.Log("RequestMulEnterRoom");
		if (irPVPMatchData.MatchingResult == null)
		{
			return;
		}
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)623);
		CSReqMulEnterRoomPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulEnterRoomPara;
		para.dwRoomID = irPVPMatchData.MatchingResult.dwRoomID;
		para.dwAccessCode = irPVPMatchData.MatchingResult.dwAccessCode;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulEnterRoom);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// Keeps the room parameters in ResMulEnterRoom and passes them to the network manager. Then,
	/// if a match result still exists, it copies the local player's racer and vehicle IDs and
	/// switches into item-race mode.
	/// </summary>
	public static void ResponseMulEnterRoom(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseMulEnterRoom");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulEnterRoomPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulEnterRoomPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				irItemRaceInfo.ResMulEnterRoom = para;
				irNetworkManager.Instance.InitParam(irItemRaceInfo.ResMulEnterRoom);
				CSResGetMulMatchingResultPara matchingResult = irPVPMatchData.MatchingResult;
				if (matchingResult != null)
				{
					// The racer and vehicle IDs are taken only when the match data belongs to the
					// logged-in player. On a mismatch a warning is logged and the current IDs are
					// kept, but the mode switch still runs.
					if (matchingResult.stMyPVPGameData.dwPlayerUID == ssPlayerInfo.ID)
					{
						ssPlayerInfo.CurRacerID = matchingResult.stMyPVPGameData.dwPVPGameRacerID;
						ssPlayerInfo.CurVehicleID = matchingResult.stMyPVPGameData.dwPVPGameVehicleID;
					}
					else
					{
						ssLogger.LogWarning("para.stMyPVPGameData.dwPlayerUID != ssPlayerInfo.ID");
					}
					irItemRaceInfo.ClearNormalGameDataBeginIRMode();
					ssGameData.WaitSubTireAnim();
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Switches the game world to item-race mode and drops any normal-race start parameters. This
	/// keeps data from a normal race out of this mode.
	/// </summary>
	public static void ClearNormalGameDataBeginIRMode()
	{
		ssGameWorld.gameMode = ssGameWorld.GameMode.GAMEMODE_ITEM_RACE;
		if (ssPlayerInfo.Instance != null)
		{
			ssPlayerInfo.Instance.StartGameDataParam = null;
		}
		AwardLevelMgr.InitAwardLevel(false, null);
	}

	/// <summary>
	/// Cancels the start-game timeout armed by ResponseMulLoadComplete. Vehicles that report IsNPC
	/// but are missing from the server's player list are marked offline before the countdown
	/// begins. For example, if the NPC vehicles have UIDs 7 and 9 and the list holds 5 and 7, only
	/// 9 is marked offline.
	/// </summary>
	public static void NotifyMulStartGame(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulStartGame");
		CoroutineManager.RemoveCoroutine("NotifyMulStartGame_TimeOut");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulStartGamePara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulStartGamePara;
				if (para != null)
				{
					for (int i = 0; i < irItemRaceManager.Instance.GetTotalPlayerNum(); i++)
					{
						ssVehicle playerByPlayerInex = irItemRaceManager.Instance.GetPlayerByPlayerInex(i);
						if (playerByPlayerInex != null && playerByPlayerInex.IsNPC())
						{
							bool found = false;
							for (int j = 0; j < (int)para.dwPlayerNum; j++)
							{
								if (para.PlayerUID[j] == playerByPlayerInex.UID)
								{
									found = true;
									break;
								}
							}
							if (!found)
							{
								irNetworkManager.Instance.OnPlayerOffLline(playerByPlayerInex.UID);
							}
						}
					}
					irItemRaceManager.Instance.StartCountDownBegin();
					// The countdown start time is taken here, and GetTimeSinceCountDownBegin
					// measures from it.
					irItemRaceInfo.StartCountDownBeginTime = Time.realtimeSinceStartup;
					irNetworkManager.Instance.m_ServerSend = false;
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Stored in a FloatCrypto wrapper and read and written only through its Value.
	/// </summary>
	private static float StartCountDownBeginTime
	{
		get
		{
			return irItemRaceInfo._StartCountDownBeginTime.Value;
		}
		set
		{
			irItemRaceInfo._StartCountDownBeginTime.Value = value;
		}
	}

	/// <summary>
	/// Returns the player's slot in the login-ready list, or -1 with a warning when the UID is
	/// absent. It needs LoginReadyPara to be set by NotifyMulLoginReady, because RequestMulLogin
	/// sets it to null.
	/// </summary>
	public static int GetPlayerStartPosIndex(uint uid)
	{
		for (int i = 0; i < (int)irItemRaceInfo.LoginReadyPara.bPlayerNum; i++)
		{
			if (irItemRaceInfo.LoginReadyPara.astPlayerUDPInfo[i].dwUID == uid)
			{
				return i;
			}
		}
		ssLogger.LogWarning("GetPlayerStartPosX uid not found");
		return -1;
	}

	/// <summary>
	/// Tells the server that loading has finished, identified only by the access code.
	/// </summary>
	public static void RequestMulLoadComplete()
	{
		ssLogger.Log("RequestMulLoadComplete");
		if (irPVPMatchData.MatchingResult == null)
		{
			return;
		}
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)615);
		CSReqMulLoadCompletePara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulLoadCompletePara;
		para.dwAccessCode = irPVPMatchData.MatchingResult.dwAccessCode;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulLoadComplete);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	public static void ResponseMulLoadComplete(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseMulLoadComplete");
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Success)
		{
			CSResMulLoadCompletePara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulLoadCompletePara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// Both request gates are reopened so that a flag left false earlier cannot block
				// props or skills in the new race.
				irItemRaceInfo.PropRequestResponsed = true;
				irItemRaceInfo.SkillRequestResponsed = true;
				// Uses the start timeout taken from the login response, or 30 seconds if that
				// response never set it. NotifyMulStartGame removes the coroutine by this exact
				// name.
				CoroutineManager.StartCoroutine(irNetworkManager.Instance.NotifyTimeOutHandler(irItemRaceInfo.NotifyStartTimeOut, true), "NotifyMulStartGame_TimeOut");
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Hands the package to the network manager's broadcast with no reply callback.
	/// </summary>
	public static void RequestTransferPackage(ref irTransferPackage package)
	{
		irNetworkManager.Instance.BoardcastCSMsg(ref package, null);
	}

	/// <summary>
	/// Packs the package into the message's transfer buffer and records the packed length in
	/// wDataLen. It returns null when packing fails, so callers must check for null before sending.
	/// </summary>
	public static CSMsg BuildNtyServerMulTransferMsg(ref irTransferPackage package)
	{
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)605);
		CSNtyServerMulTransferPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyServerMulTransferPara;
		para.dwSrcUID = ssPlayerInfo.ID;
		para.bPlayerNum = 0;
		para.UID = null;
		TdrWriteBuf tdrWriteBuf = new TdrWriteBuf(ref para.szTransData, para.szTransData.Length);
		TdrError.ErrorType errorType = package.pack(ref tdrWriteBuf, 0u);
		if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
		{
			para.wDataLen = (ushort)tdrWriteBuf.getUsedSize();
			// A sequence number of 0 is used, as in the other fire-and-forget notifications here
			// that have no callback.
			cSMsg.stHead.wMsgSeq = 0;
			return cSMsg;
		}
		return null;
	}

	/// <summary>
	/// Unpacks only wDataLen bytes of the transfer buffer. A package that fails to unpack is
	/// dropped without notice, and a good one is passed to the race manager with the sender's UID.
	/// </summary>
	public static void NotifyTransferPackage(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyServerMulTransferPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyServerMulTransferPara;
				if (para != null)
				{
					irTransferPackage irTransferPackage = new irTransferPackage();
					TdrReadBuf readbuf = new TdrReadBuf(ref para.szTransData, (int)para.wDataLen);
					TdrError.ErrorType errorType = irTransferPackage.unpack(ref readbuf, 0u);
					if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
					{
						irItemRaceManager.Instance.OnReceiveSyncInfo(para.dwSrcUID, ref irTransferPackage);
					}
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Passes the finishing player's UID and rank to the race manager.
	/// </summary>
	public static void NotifyMulRacerOver(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulRacerOver");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulRacerOverPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulRacerOverPara;
				if (para != null)
				{
					irItemRaceManager.Instance.OnPlayerFinished(para.dwUID, para.bRank);
					ssLogger.Log("Rank:" + para.bRank);
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Asks for race-result mail only while an item-race manager exists.
	/// </summary>
	public static void NotifyToGetRaceResultMail()
	{
		if (irItemRaceManager.Instance)
		{
			irItemRaceInfo.RequestGetRaceResultMail();
		}
	}

	/// <summary>
	/// If a cheat kick has set bAntiCheatResult, that flag is used up, the result check stays
	/// pending, and no request is sent. Otherwise the collected results are cleared and a mail
	/// request is sent. That request goes through the general Network channel, not the race
	/// connection.
	/// </summary>
	public static void RequestGetRaceResultMail()
	{
		ssLogger.Log("RequestGetRaceResultMail");
		if (irItemRaceInfo.bAntiCheatResult)
		{
			irItemRaceInfo.bNeedCheckItemRaceResult = true;
			irItemRaceInfo.bAntiCheatResult = false;
			return;
		}
		irItemRaceInfo.listItemRaceOutGameResult.Clear();
		if (ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode && irItemRaceManager.Instance)
		{
			MenuLoading.ReleaseObject();
			// ForceCreate is turned on only for this one Create call, after any open loading
			// screen has been released, so that the settlement screen is shown. It is turned off
			// again right away.
			MenuLoading.ForceCreate = true;
			MenuLoading.Create(Localization.instance.Get("Settlement"), new object[0]);
			MenuLoading.ForceCreate = false;
		}
		CSMsg cSMsg = ssProtocolUtility.BuildCSMsg((CSMSGIDS)13);
		CSReqGetMailPara stReqGetMailPara = cSMsg.stMsgPara.stReqGetMailPara;
		stReqGetMailPara.bType = 7;
		Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(irItemRaceInfo.ResponseGetRaceResultMail), null);
	}

	/// <summary>
	/// Clears bNeedCheckItemRaceResult whatever the outcome. Each mail whose result counts as a
	/// finished race either opens the in-game end menu or adds the local player's rows to
	/// listItemRaceOutGameResult. Mails holding only the local player with rank -1 are also
	/// collected, and all other mails are ignored.
	/// </summary>
	public static void ResponseGetRaceResultMail(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseGetRaceResultMail");
		MenuLoading.ReleaseObject();
		irItemRaceInfo.bNeedCheckItemRaceResult = false;
		if (result == CSMsgResult.Success)
		{
			CSResGetMailPara stResGetMailPara = msg.stMsgPara.stResGetMailPara;
			if (ssUtil.IsSuccessfulResponse(stResGetMailPara.stResultInfo) && stResGetMailPara.bType == 7 && stResGetMailPara.wNum > 0)
			{
				for (int i = 0; i < (int)stResGetMailPara.wNum; i++)
				{
					MulMatchMailInfo stMulMatchMailInfo = stResGetMailPara.astMailInfo[i].stContent.stData.stMulMatchMailInfo;
					// A mail counts when it has more than one racer, or exactly one racer with a
					// positive rank. For example, one racer with rank 0 is skipped here and also
					// fails the rank -1 test below.
					if (stMulMatchMailInfo.bPlayerNum > 1 || (stMulMatchMailInfo.bPlayerNum == 1 && stMulMatchMailInfo.astMulMathResult[0].iRank > 0))
					{
						// The end menu is shown only in a live race whose end menu is not already
						// open. Otherwise only the entries whose UID matches the local player are
						// kept for later display.
						if (ssGameWorld.Instance && irItemRaceManager.Instance && !MenuComponent<irMenuEndIR>.HasInstance)
						{
							irItemRaceManager.Instance.ShowEndMenu(stMulMatchMailInfo);
						}
						else
						{
							for (int j = 0; j < (int)stMulMatchMailInfo.bPlayerNum; j++)
							{
								if (stMulMatchMailInfo.astMulMathResult[j].dwUID == ssPlayerInfo.ID)
								{
									irItemRaceInfo.listItemRaceOutGameResult.Add(stMulMatchMailInfo.astMulMathResult[j]);
								}
							}
						}
					}
					else if (stMulMatchMailInfo.bPlayerNum == 1 && stMulMatchMailInfo.astMulMathResult[0].dwUID == ssPlayerInfo.ID && stMulMatchMailInfo.astMulMathResult[0].iRank == -1)
					{
						irItemRaceInfo.listItemRaceOutGameResult.Add(stMulMatchMailInfo.astMulMathResult[0]);
					}
				}
				// Runs only after a successful reply with at least one mail, so an open friend
				// menu can show the collected results.
				if (MenuComponent<MenuFriendIR>.HasInstance)
				{
					MenuComponent<MenuFriendIR>.Instance.CheckItemRaceResult();
				}
			}
		}
		else if (result == CSMsgResult.MsgTimeOut && (ssGameWorld.Instance && irItemRaceManager.Instance))
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceManager.LeaveGameToFriendIR();
			}, null, Localization.instance.Get("GetItemRaceResultTimeOut"), new object[0]);
		}
	}

	/// <summary>
	/// Fills the given reply in place with one mail holding a two-racer result. The racer UIDs come
	/// from the race manager's first two vehicles, so at least two vehicles must exist.
	/// </summary>
	public static void Debug_AddEndResult(CSResGetMailPara para)
	{
		para.bType = 7;
		para.wNum = 1;
		para.astMailInfo = new MailInfo[1];
		para.astMailInfo[0] = new MailInfo();
		para.astMailInfo[0].stContent = new MailContent();
		para.astMailInfo[0].stContent.stData = new MailContentData();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo = new MulMatchMailInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.bPlayerNum = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult = new MulMathResult[2];
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0] = new MulMathResult();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].dwUID = irItemRaceManager.Instance.Vehicles[0].UID;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].iRank = 1;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].iIntervalChange = 400;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].dwCurIntreval = 500u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].bAwardNum = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo = new AwardInfo[2];
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[0] = new AwardInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[0].bContentType = 1;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[0].stContent.dwGoldNum = 999u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[1] = new AwardInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[1].bContentType = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[1].stContent.stItemValue = new ItemValueInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[1].stContent.stItemValue.dwItemID = 10000013u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].astAwardInfo[1].stContent.stItemValue.iItemValue = 9999;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[0].dwRacerTime = 120000u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1] = new MulMathResult();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].dwUID = irItemRaceManager.Instance.Vehicles[1].UID;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].iRank = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].iIntervalChange = 5;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].dwCurIntreval = 95u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].bAwardNum = 1;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo = new AwardInfo[1];
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo[0] = new AwardInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo[0].bContentType = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo[0].stContent.stItemValue = new ItemValueInfo();
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo[0].stContent.stItemValue.dwItemID = 10000013u;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].astAwardInfo[0].stContent.stItemValue.iItemValue = 2;
		para.astMailInfo[0].stContent.stData.stMulMatchMailInfo.astMulMathResult[1].dwRacerTime = 110000u;
	}

	/// <summary>
	/// Marks the race state as over and resets the race network manager once the server reports
	/// that every racer has left.
	/// </summary>
	public static void NotifyMulAllRacerLeaveRoom(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulAllRacerLeaveRoom para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulAllRacerLeaveRoom;
				if (para != null)
				{
					irItemRaceManager.Instance.gameState = IR_GAME_STATE.IR_GAME_STATE_OVER;
					irNetworkManager.Instance.Reset();
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	public static void RequestEndMultipleGame()
	{
	}

	public static void ResponseEndMultipleGame(CSMsgResult result, CSMsg msg)
	{
	}

	public static void NotifyEndMultipleGame(CSMsgResult result, CSMsg msg)
	{
	}

	/// <summary>
	/// Reports a prop pickup with the local player's current rank and distance. The distance is the
	/// world z of the converted local position, truncated by the uint cast, so 1234.7 is sent as
	/// 1234.
	/// </summary>
	public static void RequestMulPickProp(uint itemIndex, Vector3 localPos)
	{
		ssLogger.Log("RequestMulPickProp");
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)635);
		CSReqMulPickPropPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulPickPropPara;
		para.bCurRank = (byte)irItemRaceManager.Instance.GetPlayerPos(ssPlayerInfo.ID);
		para.dwCurDistance = (uint)irItemRaceManager.Instance.CompassLocal2World(localPos).z;
		if (itemIndex > 256u)
		{
			ssLogger.LogErrorFinalDistribution("itemIndex > 256");
		}
		para.bIndex = (byte)itemIndex;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulPickProp);
	}

	/// <summary>
	/// The prop type comes from the server's response, not from the client. A server rejection is
	/// only logged as a warning, with no popup.
	/// </summary>
	public static void ResponseMulPickProp(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("ResponseMulPickProp");
		if (result == CSMsgResult.Success)
		{
			CSResMulPickPropPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulPickPropPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				irItemRaceManager.Instance.OnPlayerPickProp((IR_ITEM_TYPE)para.bPropID, (uint)para.bIndex, ssPlayerInfo.ID);
			}
			else
			{
				ssLogger.LogWarning(ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Applies another racer's pickup using the prop ID, index and UID the server sent.
	/// </summary>
	public static void NotifyMulOtherPickProp(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulOtherPickProp");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulOtherPickPropPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulOtherPickPropPara;
				irItemRaceManager.Instance.OnPlayerPickProp((IR_ITEM_TYPE)para.bPropID, (uint)para.bIndex, para.dwUID);
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Does nothing while an earlier prop request is still waiting for its response, or when the
	/// type is NONE. The gate is closed right after sending and reopened by ResponseMulUseProp.
	/// </summary>
	public static void RequestMulUseProp(IR_ITEM_TYPE type, uint dwDstUID, bool propFromCopySkill)
	{
		if (!irItemRaceInfo.PropRequestResponsed)
		{
			ssLogger.Log("PropRequestResponsed return");
			return;
		}
		if (type != IR_ITEM_TYPE.IR_ITEM_TYPE_NONE)
		{
			ssLogger.Log(string.Concat(new object[]
			{
				"RequestMulUseProp type:",
				type,
				" propFromCopySkill:",
				propFromCopySkill,
				"  dwDstUID:",
				dwDstUID
			}));
			CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)637);
			CSReqMulUsePropPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulUsePropPara;
			para.bPropID = (byte)type;
			para.dwDstUID = dwDstUID;
			para.dwSrcUID = ssPlayerInfo.ID;
			para.bIsSkillProp = (byte)((!propFromCopySkill) ? 0 : 1);
			irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulUseProp);
			irItemRaceInfo.PropRequestResponsed = false;
			// The wrench takes effect locally as soon as the request is sent, without waiting for
			// the server's reply.
			if (type == IR_ITEM_TYPE.IR_ITEM_TYPE_WRENCH)
			{
				irItemRaceManager.Instance.OnPlayerUseItem(type, ssPlayerInfo.ID, dwDstUID, (!propFromCopySkill) ? ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM : ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_SKILL);
			}
		}
	}

	/// <summary>
	/// Reopens the prop gate on every outcome, including transport failures, so a lost reply cannot
	/// block later props.
	/// </summary>
	public static void ResponseMulUseProp(CSMsgResult result, CSMsg msg)
	{
		irItemRaceInfo.PropRequestResponsed = true;
		if (result == CSMsgResult.Success)
		{
			CSResMulUsePropPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulUsePropPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				ssLogger.Log(string.Concat(new object[]
				{
					"ResponseMulUseProp bPropID:",
					(IR_ITEM_TYPE)para.bPropID,
					" bIsSkillProp:",
					para.bIsSkillProp
				}));
				// On success, every prop ID except 3 is applied here. A skill-sourced prop also
				// triggers the copy-item skill for the local player.
				if (para.bPropID != 3)
				{
					irItemRaceManager.Instance.OnPlayerUseItem((IR_ITEM_TYPE)para.bPropID, para.dwSrcUID, para.dwDstUID, (para.bIsSkillProp == 0) ? ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM : ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_SKILL);
				}
				if (para.bIsSkillProp != 0)
				{
					irItemRaceManager.Instance.OnPlayerUseSkill(IR_PLAYER_SKILL.IR_PLAYER_SKILL_COY_ITEM, ssPlayerInfo.ID, ssPlayerInfo.ID);
				}
			}
			else
			{
				// On rejection the held item is cleared: the copied item if the request came from
				// the copy skill, otherwise the normal item.
				if (para.bIsSkillProp != 0)
				{
					ssPlayerVehicle.Instance.IrCopyItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_NONE;
				}
				else
				{
					ssPlayerVehicle.Instance.IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_NONE;
				}
				ssLogger.LogWarning(ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Refreshes the sender's prop parameters before applying the effect, so the effect uses the
	/// values just received. Pushed uses are always treated as ordinary item consumption.
	/// </summary>
	public static void NotifyMulUseProp(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulUseProp");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulUsePropPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulUsePropPara;
				irItemRaceManager.Instance.RefreshItemParam(para.dwSrcUID, para.stPropParam);
				irItemRaceManager.Instance.OnPlayerUseItem((IR_ITEM_TYPE)para.bPropID, para.dwSrcUID, para.dwDstUID, ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM);
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Reports a prop's effect on the local player, naming the attacker as the source. No response
	/// is expected.
	/// </summary>
	public static void RequestMulPropEffect(IR_ITEM_RESULT attackResult, IR_ITEM_TYPE bType, uint dwKillerUID, PropParam propParam)
	{
		ssLogger.Log("RequestMulPropEffect");
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)641);
		CSNtyMulPropEffectPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulPropEffectPara;
		para.dwUID = ssPlayerInfo.ID;
		para.dwSrcUID = dwKillerUID;
		para.bPropID = (byte)bType;
		para.bResult = (byte)attackResult;
		para.stPropParam = propParam;
		cSMsg.stHead.wMsgSeq = 0;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, null);
	}

	/// <summary>
	/// Both prop parameters come over the wire as integers and are scaled by
	/// SYNC_FLOAT_PRICISE_BY_ONE, so 2500 becomes 2.5.
	/// </summary>
	public static void NotifyMulOtherPropEffect(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulOtherPropEffect");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulOtherPropEffectPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulOtherPropEffectPara;
				DamageType damageTypeByItemType = irItemRaceManager.Instance.GetDamageTypeByItemType((IR_ITEM_TYPE)para.bPropID);
				irItemRaceManager.Instance.OnNpcBeAttacked((IR_ITEM_RESULT)para.bResult, (float)para.stPropParam.dwPara1 * irItemRaceInfo.SYNC_FLOAT_PRICISE_BY_ONE, (float)para.stPropParam.dwPara2 * irItemRaceInfo.SYNC_FLOAT_PRICISE_BY_ONE, para.dwSrcUID, para.dwUID, damageTypeByItemType);
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Does nothing while an earlier skill request is still pending, or while the skill's buffer
	/// reports a cooldown ratio above 0. A skill with no buffer type skips the cooldown check.
	/// </summary>
	public static void RequestMulUsePlayerSkill(IR_PLAYER_SKILL type, uint dwDstUID)
	{
		if (!irItemRaceInfo.SkillRequestResponsed)
		{
			return;
		}
		EBufferType bufferTypeBySkillType = irItemRaceManager.Instance.GetBufferTypeBySkillType(type);
		if (bufferTypeBySkillType != EBufferType.EBT_NONE)
		{
			global::irBaseSkillBuffer irBaseSkillBuffer = ssBufferMgr.Instance.GetBufferItem(bufferTypeBySkillType) as global::irBaseSkillBuffer;
			if (irBaseSkillBuffer && irBaseSkillBuffer.GetCDTimeRatio() > 0f)
			{
				return;
			}
		}
		ssLogger.Log("RequestMulUsePlayerSkill");
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)647);
		CSReqMulUsePlayerSkillPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSReqMulUsePlayerSkillPara;
		para.dwSrcUID = ssPlayerInfo.ID;
		para.dwDstUID = 0u;
		para.wSkillID = (ushort)type;
		// The gate is closed before sending, and the boost skill is applied locally at once
		// without waiting for the reply.
		irItemRaceInfo.SkillRequestResponsed = false;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, ResponseMulUsePlayerSkill);
		if (type == IR_PLAYER_SKILL.IR_PLAYER_SKILL_BOOST)
		{
			irItemRaceManager.Instance.OnPlayerUseSkill(type, ssPlayerInfo.ID, 0u);
		}
	}

	/// <summary>
	/// Reopens the skill gate on every outcome. On success, skill ID 3 stores the server-chosen
	/// prop as the copied item. Every skill ID except 1 is then applied from the response.
	/// </summary>
	public static void ResponseMulUsePlayerSkill(CSMsgResult result, CSMsg msg)
	{
		irItemRaceInfo.SkillRequestResponsed = true;
		if (result == CSMsgResult.Success)
		{
			CSResMulUsePlayerSkillPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSResMulUsePlayerSkillPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				ssLogger.Log(string.Concat(new object[]
				{
					"ResponseMulUsePlayerSkill  para.wSkillID: ",
					(IR_PLAYER_SKILL)para.wSkillID,
					"  IrCopyItemType:",
					ssPlayerVehicle.Instance.IrCopyItemType
				}));
				if (para.wSkillID == 3)
				{
					ssPlayerVehicle.Instance.IrCopyItemType = (IR_ITEM_TYPE)para.bPropID;
				}
				if (para.wSkillID != 1)
				{
					irItemRaceManager.Instance.OnPlayerUseSkill((IR_PLAYER_SKILL)para.wSkillID, para.dwSrcUID, para.dwDstUID);
				}
			}
			else
			{
				// On rejection the skill's cooldown is set back to its full CDTime, if the skill
				// has a buffer.
				EBufferType bufferTypeBySkillType = irItemRaceManager.Instance.GetBufferTypeBySkillType((IR_PLAYER_SKILL)para.wSkillID);
				if (bufferTypeBySkillType != EBufferType.EBT_NONE)
				{
					global::irBaseSkillBuffer irBaseSkillBuffer = ssBufferMgr.Instance.GetBufferItem(bufferTypeBySkillType) as global::irBaseSkillBuffer;
					if (irBaseSkillBuffer)
					{
						irBaseSkillBuffer.LeftCDTime.Value = irBaseSkillBuffer.CDTime;
					}
				}
				ssLogger.LogWarning(ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Refreshes the sender's skill parameters before applying the skill, so the effect uses the
	/// values just received.
	/// </summary>
	public static void NotifyMulUsePlayerSkill(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulUsePlayerSkill");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulUsePlayerSkillPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulUsePlayerSkillPara;
				irItemRaceManager.Instance.RefreshSkillParam(para.dwSrcUID, para.stPVPSkill);
				irItemRaceManager.Instance.OnPlayerUseSkill((IR_PLAYER_SKILL)para.wSkillID, para.dwSrcUID, para.dwDstUID);
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Reports a skill's effect on the local player. If the source is the local player as well, an
	/// error is logged, but the message is still sent.
	/// </summary>
	public static void RequestMulPlayerSkillEffect(IR_ITEM_RESULT attackResult, IR_PLAYER_SKILL bType, uint dwKillerUID, PVPSkill skillParam)
	{
		ssLogger.Log("RequestMulPlayerSkillEffect");
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)651);
		CSNtyMulPlayerSkillEffectPara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulPlayerSkillEffectPara;
		para.wSkillID = (ushort)bType;
		para.dwUID = ssPlayerInfo.ID;
		para.dwSrcUID = dwKillerUID;
		if (para.dwUID == para.dwSrcUID)
		{
			ssLogger.LogErrorFinalDistribution("RequestMulPlayerSkillEffect para.dwUID == para.dwSrcUID");
		}
		para.bResult = (byte)attackResult;
		para.stPVPSkill = skillParam;
		cSMsg.stHead.wMsgSeq = 0;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, null);
	}

	public static void NotifyMulOtherPlayerSkillEffect(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulOtherPlayerSkillEffect");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulOtherPlayerSkillEffectPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulOtherPlayerSkillEffectPara;
				DamageType damageTypeBySkillType = irItemRaceManager.Instance.GetDamageTypeBySkillType((IR_PLAYER_SKILL)para.wSkillID);
				PVPSkill stPVPSkill = para.stPVPSkill;
				// Only the first attribute whose type is 3 is used. Its millisecond value becomes
				// seconds, so 1500 gives 1.5. If no such attribute exists, no effect is applied.
				for (int i = 0; i < (int)stPVPSkill.bAttrNum; i++)
				{
					if (stPVPSkill.astSkillAttr[i].bAttrType == 3)
					{
						float iResetDuration = (float)stPVPSkill.astSkillAttr[i].dwAttrValue / 1000f;
						irItemRaceManager.Instance.OnNpcBeAttacked((IR_ITEM_RESULT)para.bResult, iResetDuration, 0f, para.dwSrcUID, para.dwUID, damageTypeBySkillType);
						break;
					}
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Sends the local player's start QTE result as a byte, with no reply expected.
	/// </summary>
	public static void RequestMulRacerStartRate(IR_RACESTART_QTERESULT result)
	{
		ssLogger.Log("RequestMulRacerStartRate");
		CSMsg cSMsg = ssProtocolUtility.irBuildCSMsg((CSMSGIDS)621, (CSMSGIDS)655);
		CSNtyMulRacerStartRatePara para = cSMsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulRacerStartRatePara;
		para.bRate = (byte)result;
		para.dwUID = ssPlayerInfo.ID;
		cSMsg.stHead.wMsgSeq = 0;
		irNetworkManager.Instance.SendTCPMsg2Server(ref cSMsg, null);
	}

	/// <summary>
	/// Applies another racer's start QTE result to that racer's UID.
	/// </summary>
	public static void NotifyMulOtherRacerStartRate(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulOtherRacerStartRate");
		if (result == CSMsgResult.Success)
		{
			if (irItemRaceManager.Instance)
			{
				CSNtyMulOtherRacerStartRatePara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulOtherRacerStartRatePara;
				if (para != null)
				{
					ssLogger.Log(string.Concat(new object[]
					{
						"para.dwSrcUID:",
						para.dwSrcUID,
						" para.bRate:",
						para.bRate
					}));
					if (irItemRaceManager.Instance)
					{
						irItemRaceManager.Instance.irQTEHandleResult((IR_RACESTART_QTERESULT)para.bRate, para.dwSrcUID);
					}
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// A failed anti-cheat result sets bAntiCheatResult, so the next RequestGetRaceResultMail sends
	/// nothing, and keeps the result check pending. The popup leads to a full relogin, not home.
	/// </summary>
	public static void NotifyMulCheatKick(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulCheatKick");
		if (result == CSMsgResult.Success && irItemRaceManager.Instance)
		{
			CSNtyMulCheatKickOffPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulCheatKickOffPara;
			if (!ssUtil.IsSuccessfulResponse(para.stAntiCheatResult))
			{
				irItemRaceInfo.bAntiCheatResult = true;
				irItemRaceInfo.bNeedCheckItemRaceResult = true;
				MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
				{
					ssPlayerInfo.Relogin();
				}, null, ssUtil.GetTipsString(para.stAntiCheatResult), new object[0]);
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Marks the reported UID offline, but only if the race network manager exists.
	/// </summary>
	public static void NotifyMulPlayerLoseConnected(CSMsgResult result, CSMsg msg)
	{
		ssLogger.Log("NotifyMulPlayerLoseConnected");
		if (result == CSMsgResult.Success)
		{
			CSNtyMulPlayerLoseConnectedPara para = msg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.stCSNtyMulPlayerLoseConnectedPara;
			if (para != null)
			{
				if (irNetworkManager.Instance)
				{
					irNetworkManager.Instance.OnPlayerOffLline(para.dwLoseConnectedUID);
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, delegate()
			{
				irItemRaceInfo.BackToHome();
			}, null, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Converts the countdown time to whole milliseconds, so 2.7504 seconds gives 2750.
	/// </summary>
	public static uint dwGetTimeSinceCountDownBegin()
	{
		return (uint)(irItemRaceInfo.GetTimeSinceCountDownBegin() * 1000f);
	}

	/// <summary>
	/// This is real time since startup minus the countdown start. With a start of 12.5 and a
	/// current time of 15.25 it returns 2.75. After Clear it returns the full time since startup.
	/// </summary>
	public static float GetTimeSinceCountDownBegin()
	{
		return Time.realtimeSinceStartup - irItemRaceInfo.StartCountDownBeginTime;
	}

	/// <summary>
	/// Resets only the countdown start and the anti-cheat flag. The request gates, LoginReadyPara
	/// and ResMulEnterRoom keep their values.
	/// </summary>
	public static void Clear()
	{
		irItemRaceInfo.StartCountDownBeginTime = 0f;
		irItemRaceInfo.bAntiCheatResult = false;
	}

	/// <summary>
	/// Tutorial mode always returns RightHand. Otherwise the saved choice is read from PlayerPrefs
	/// the first time the cached value is None, and None is reported as RightHand. For example, a
	/// saved 2 returns LeftHand. The setter updates the cache and saves the value.
	/// </summary>
	public static irItemRaceInfo.enumLeftHandSetting bEnableLeftHand
	{
		get
		{
			if (ssGameWorld.Instance && irItemRaceManager.Instance && irItemRaceManager.bTutorialMode)
			{
				return irItemRaceInfo.enumLeftHandSetting.RightHand;
			}
			if (irItemRaceInfo._iLeftHandSetting == irItemRaceInfo.enumLeftHandSetting.None && PlayerPrefs.HasKey("ItemRace_LeftHandSetting"))
			{
				int setting = PlayerPrefs.GetInt("ItemRace_LeftHandSetting");
				irItemRaceInfo._iLeftHandSetting = (irItemRaceInfo.enumLeftHandSetting)setting;
			}
			if (irItemRaceInfo._iLeftHandSetting == irItemRaceInfo.enumLeftHandSetting.None)
			{
				return irItemRaceInfo.enumLeftHandSetting.RightHand;
			}
			return irItemRaceInfo._iLeftHandSetting;
		}
		set
		{
			irItemRaceInfo._iLeftHandSetting = value;
			PlayerPrefs.SetInt("ItemRace_LeftHandSetting", (int)irItemRaceInfo._iLeftHandSetting);
		}
	}

	/// <summary>
	/// Closed by RequestMulUseProp and opened by ResponseMulUseProp and ResponseMulLoadComplete, so
	/// only one prop request is in flight at a time.
	/// </summary>
	private static bool PropRequestResponsed = true;

	/// <summary>
	/// Does the same for skill requests, with RequestMulUsePlayerSkill closing it and its response
	/// or load completion opening it.
	/// </summary>
	private static bool SkillRequestResponsed = true;

	/// <summary>
	/// Set by a cheat kick, used up by RequestGetRaceResultMail, and cleared by Clear.
	/// </summary>
	public static bool bAntiCheatResult = false;

	private static FloatCrypto _StartCountDownBeginTime = new FloatCrypto(0f);

	/// <summary>
	/// Inverse of SYNC_FLOAT_PRICISE_BY_ONE, since 1000 × 0.001 = 1.
	/// </summary>
	public static float SYNC_FLOAT_PRICISE = 1000f;

	public static float SYNC_FLOAT_PRICISE_BY_ONE = 0.001f;

	public static CSNtyMulLoginReadyPara LoginReadyPara = null;

	public static CSResMulEnterRoomPara ResMulEnterRoom = null;

	/// <summary>
	/// These values are saved as integers in PlayerPrefs, so reordering them would change the
	/// meaning of settings already saved.
	/// </summary>
	public enum enumLeftHandSetting
	{
		None,
		RightHand,
		LeftHand,
		TwoButton
	}

	private static irItemRaceInfo.enumLeftHandSetting _iLeftHandSetting = irItemRaceInfo.enumLeftHandSetting.None;
}
