/*
 * Keeps the client's mail state and applies mail rewards to the local player data. RequestGetMail
 * sends the stored per-type version, and ResponseGetMail merges the reply into m_MailList, the PVP
 * result cache or the guild and friend state before saving the new version. RequestDelMail and
 * ResponseDelMail remove one mail and, for some mail types, apply its first attached award through
 * AddAwardToMe. AddThing, AddItem and AddVirtual turn a granted thing into changes on the vehicle,
 * racer, item, weapon and currency stores. All state is static, so every caller shares the same
 * mail list and version table.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class ssMailData
{
	/// <summary>
	/// Holds the last version received for each mail type, indexed by the mail type cast to int.
	/// RequestGetMail sends this value back, and the get-mail response overwrites it for the friend
	/// and general branches.
	/// </summary>
	public static DataVersion[] m_MailVersions = new DataVersion[11];
	/// <summary>
	/// Maps "major,minor" of a mail's header version to the mail. For example, version 12.7 has the
	/// key "12,7". A mail with the same version replaces the earlier one.
	/// </summary>
	public static Dictionary<string, MailInfo> m_MailList = new Dictionary<string, MailInfo>();

	/// <summary>
	/// Only the assignment in RequestGetMail changes this. After a game world instance has been
	/// seen, the loading overlay stays off for all later get-mail requests, and ResponseGetMail
	/// skips releasing it.
	/// </summary>
	static bool enableMenuloading	= true;
	/// <summary>
	/// Set by each RequestGetMail call and read by ResponseGetMail. Only the most recent request's
	/// value counts if replies overlap.
	/// </summary>
	static bool	m_AsTask;

	/// <summary>
	/// The START_ type goes to the race-result path and sends nothing from here. Other types send
	/// REQ_GET_MAIL with the version stored for that type. The reply goes to the given callback, or
	/// to ResponseGetMail when none is given.
	/// </summary>
	public static void RequestGetMail(ENMMAILTYPE mailType = ENMMAILTYPE.START, CSMsgDelegate callback = null, bool asTask = false)
	{
		if (mailType == ENMMAILTYPE.START_)
		{
			irItemRaceInfo.NotifyToGetRaceResultMail();
			return;
		}

		// Checked on every call, so once a game world exists the overlay flag is cleared for good.
		if (ssGameWorld.Instance != null)
		{
			enableMenuloading = false;
		}

		if (enableMenuloading)
			MenuLoading.Create(string.Empty);

		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.REQ_GET_MAIL);
		CSReqGetMailPara para = msg.stMsgPara.stReqGetMailPara;
		// The mail type is used directly as the array index, so its value must be below the array
		// length of 11.
		para.stCurVersion = m_MailVersions[(int)mailType];
		para.bType = (byte)mailType;

		if (callback == null)
			Network.Instance.SendCSMsg(ref msg, ResponseGetMail);
		else
			Network.Instance.SendCSMsg(ref msg, callback);

		// This is only consulted in ResponseGetMail. A custom callback has to finish the task
		// itself if it needs to.
		m_AsTask = asTask;
	}

	/// <summary>
	/// Returns true when the mail's version is strictly older than the given one, comparing major
	/// first and then minor. For example, mail 5.2 against 5.3 gives true, while mail 5.3 against
	/// 5.3 or 6.0 gives false.
	/// </summary>
	static bool IsMailOutofdate(MailInfo mail, DataVersion date)
	{
		DataVersion version = mail.stHead.stVersion;

		if (version.dwMajor < date.dwMajor)
		{
			return true;
		}
		else if (version.dwMajor == date.dwMajor)
		{
			if (version.dwMinor < date.dwMinor)
			{
				return true;
			}
			else
				return false;
		}
		else
			return false;
	}

	/// <summary>
	/// Comparison for List.Sort that orders newest first, by major and then by minor. For example,
	/// A=3.1 and B=2.9 returns -1, so A comes before B. Equal versions return 0.
	/// </summary>
	public static int SortMailInfo(MailInfo A, MailInfo B)
	{
		if (A.stHead.stVersion.dwMajor < B.stHead.stVersion.dwMajor)
		{
			return 1;
		}
		else if (A.stHead.stVersion.dwMajor > B.stHead.stVersion.dwMajor)
		{
			return -1;
		}
		else
		{
			if (A.stHead.stVersion.dwMinor < B.stHead.stVersion.dwMinor)
			{
				return 1;
			}
			else if (A.stHead.stVersion.dwMinor > B.stHead.stVersion.dwMinor)
			{
				return -1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Releases the overlay and finishes the task before looking at the result, so both happen on
	/// success, on a payload error and on a transport error. A successful payload is then
	/// dispatched by its mail type into one of three branches.
	/// </summary>
	public static void ResponseGetMail(CSMsgResult result, CSMsg msg)
	{
		if (enableMenuloading)
			MenuLoading.ReleaseObject();

		if (m_AsTask)
			ssPlayerInfo.Instance.FinishCurrentTask();

		// The response is processed only when the message arrived (CS_MSG_RESULT_ERROR is NoError).
		// Everything else goes to the default error handler. The real success check is the result
		// info inside the payload.
		if (result == CSMsgResult.CS_MSG_RESULT_ERROR)
		{
			CSResGetMailPara para = msg.stMsgPara.stResGetMailPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// World-PVP mails never enter m_MailList, and this branch leaves m_MailVersions
				// untouched.
				if (para.bType == (byte)ENMMAILTYPE.PVPWORLDMATCH)
				{
					// The cache is cleared first, so afterwards it holds only the result mails
					// from this response that were not shown right away.
					ssWorldPVPData.m_NeedReloadPVPResult = false;
					ssWorldPVPData.m_WorldPVPResultCache.Clear();
					for (int i = 0; i < para.wNum; i++)
					{
						PVPMatchMailInfo pvpMatchMail = para.astMailInfo[i].stContent.stData.stPVPMatchMailInfo;
						// A result mail for the match currently being settled is shown at once and
						// then deleted on the server through RequestSimpleDelMail. Any other mail
						// is cached under its version converted to a long.
						if(MenuComponent<WorldPVPSettle>.HasInstance && !WorldPVPSettle.m_ShowResultInGarage
							&& pvpMatchMail.stMatchVersion.dwMajor == ssWorldPVPData.m_CurrentMatchVersion.dwMajor
							&& pvpMatchMail.stMatchVersion.dwMinor == ssWorldPVPData.m_CurrentMatchVersion.dwMinor
							&& pvpMatchMail.bType == (byte)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT)
						{
							MenuComponent<WorldPVPSettle>.Instance.ShowPVPResult(para.astMailInfo[i]);
							ssMailData.RequestSimpleDelMail(para.astMailInfo[i].stHead.stVersion, ENMMAILTYPE.PVPWORLDMATCH);
						}
						else
							ssWorldPVPData.m_WorldPVPResultCache[ssUtil.MailVersionToLong(para.astMailInfo[i].stHead.stVersion)] = para.astMailInfo[i];

						// Opponent results are passed to the in-game record screen separately from
						// the caching decision. The same mail may therefore be cached and also
						// shown here.
						if (MenuComponent<MenuInGame>.HasInstance
							&& ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP
							&& pvpMatchMail.bType == (byte)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT_OPPONENT)
						{
							var record = MenuComponent<MenuInGame>.Instance.m_GameRecord.GetComponent<MenuGameRecord>();
							if (record != null)
								record.ShowPVPOpponentResult(para.astMailInfo[i]);
						}
					}
				}
				else if (para.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_ADDFRIEND)
				{
					// Collects the IDs whose names and portraits must be fetched, plus the guild
					// reply mails, which are handled as a group instead of being stored.
					List<uint> list = new List<uint>();
					List<MailInfo> AddGuildResult = new List<MailInfo>();
					for (int i = 0; i < para.wNum; i++)
					{
						uint ID = 0;

						AddInGameFriendInfo AddFriendInfo = para.astMailInfo[i].stContent.stData.stAddInGameFriendInfo;
						// Only subtypes 1, 3 and 7 carry an ID here, and each reads it from a
						// different part of the union. An ID of 0 is skipped.
						switch (AddFriendInfo.bType)
						{
							case (byte)1:
								ID = AddFriendInfo.stInfo.stReqAddFriendInfo.stReqSrcUID.dwUID;
								break;
							case 3:
								ID = AddFriendInfo.stInfo.stInviteJoinGuild.dwGuildID;
								break;
							case 7:
								ID = AddFriendInfo.stInfo.stResAddFriendDisplayInfo.stResDstUID.dwUID;
								break;
							default:
								break;
						}
					
						if(ID != 0)
							list.Add(ID);

						//加入公会同意邮件
						if (AddFriendInfo.bType == 4 || //同意加入公会
							AddFriendInfo.bType == 5)	//拒绝加入公会
						{
							AddGuildResult.Add(para.astMailInfo[i]);
						}
						//普通加入公会邮件
						else
							m_MailList[para.astMailInfo[i].stHead.stVersion.dwMajor + "," + para.astMailInfo[i].stHead.stVersion.dwMinor] = para.astMailInfo[i];
					}

					// Sent on every successful reply of this type, even when the list is empty.
					ssMotorcadeData.ReqGetBatchNamePortrait(list);

					if (AddGuildResult.Count > 0)
					{
						// After the newest-first sort, only the latest guild reply decides the
						// outcome. If the newest is an acceptance, guild data is reset and
						// reloaded. If it is a refusal, guild data is reset and the garage returns
						// to HOME when the friend menu exists.
						AddGuildResult.Sort(SortMailInfo);
						if (AddGuildResult[0].stContent.stData.stAddInGameFriendInfo.bType == 4)
						{
							ssMotorcadeData.Reset();
							ssMotorcadeData.m_AgreeJoinGuildRedPoint = true;
							ssMotorcadeData.ReqGetMyGuildInfo();
							ssMotorcadeData.ReqGetChatMsg(0);

							if (MenuComponent<MenuFriend>.HasInstance)
								MenuComponent<MenuFriend>.Instance.RefreshButtonStateAndCount();
						}
						else if (AddGuildResult[0].stContent.stData.stAddInGameFriendInfo.bType == 5)
						{
							ssMotorcadeData.Reset();
							if (MenuComponent<MenuFriend>.HasInstance && ViewGarage.m_CurrentUIState != ViewGarage.UIState.HOME)
								ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
						}
					}
					// This branch refreshes no mail menus, unlike the general branch below.
					m_MailVersions[para.bType] = para.stCurVersion;
				}
				else
				{
					// Removes every stored mail of this type that is older than the reply's old
					// version. Removing an entry ends the foreach before the dictionary is
					// enumerated again, and i restarts at 0. The loop ends once a full pass over
					// all entries finds nothing to remove, which leaves i equal to Count.
					int i = 0;
					while (i < m_MailList.Count)
					{
						foreach (KeyValuePair<string, MailInfo> iter in m_MailList)
						{
							MailInfo sameTypeOldestMail = iter.Value;
							if (sameTypeOldestMail.stContent.bType == para.bType && IsMailOutofdate(iter.Value, para.stOldVersion))
							{
								m_MailList.Remove(iter.Key);
								i = 0;
								break;
							}
							++i;
						}
					}

					// New mails are then added or replace existing ones under their "major,minor"
					// key.
					for (int j = 0; j < para.wNum; j++)
					{
						m_MailList[para.astMailInfo[j].stHead.stVersion.dwMajor + "," + para.astMailInfo[j].stHead.stVersion.dwMinor] = para.astMailInfo[j];
					}

					// The version is saved before the menus refresh, so the next request for this
					// type sends the newest version.
					m_MailVersions[para.bType] = para.stCurVersion;
					MenuComponent<MenuMail>.Refresh();
					MenuComponent<dwMenuMail>.Refresh();

					if (MenuComponent<MenuFriend>.HasInstance)
						MenuComponent<MenuFriend>.Instance.RefreshButtonStateAndCount();

					if (MenuComponent<MenuLobby>.HasInstance)
						MenuComponent<MenuLobby>.Instance.RefreshSocialButtonRedPoint();

					if (MenuComponent<MenuTopNav>.HasInstance)
						MenuComponent<MenuTopNav>.Instance.RefreshRedPoint();
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}

	/// <summary>
	/// Finds the highest match major among opponent-result mails and counts how many share it. When
	/// only one shares it, that mail goes to the in-game record screen inside the loop. When
	/// several share it, the mail at index k chosen in the third loop is shown afterwards.
	/// </summary>
	static void FilterPVPMatchMail(CSResGetMailPara para)
	{
		uint pvpResultMax = 0;
		uint pvpResultMaxMinor = 0;
		uint pvpResultNum = 0;

		for (int i = 0; i < para.wNum; i++)
		{
			PVPMatchMailInfo pvpMatchMail = para.astMailInfo[i].stContent.stData.stPVPMatchMailInfo;
			if (pvpMatchMail.bType == (byte)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT_OPPONENT)
			{
				if (pvpMatchMail.stMatchVersion.dwMajor > pvpResultMax)
				{
					pvpResultMax = pvpMatchMail.stMatchVersion.dwMajor;
				}
			}
		}

		for (int i = 0; i < para.wNum; i++)
		{
			PVPMatchMailInfo pvpMatchMail = para.astMailInfo[i].stContent.stData.stPVPMatchMailInfo;
			if (pvpMatchMail.bType == (byte)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT_OPPONENT && pvpResultMax == pvpMatchMail.stMatchVersion.dwMajor)
			{
				pvpResultNum += 1;
			}
		}

		int k = 0;
		for (int i = 0; i < para.wNum; i++)
		{
			PVPMatchMailInfo pvpMatchMail = para.astMailInfo[i].stContent.stData.stPVPMatchMailInfo;
			if (MenuComponent<MenuInGame>.HasInstance
						&& ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP
						&& pvpMatchMail.stMatchVersion.dwMajor == pvpResultMax
						&& pvpMatchMail.bType == (byte)ENMPVPMATCHMAILTYPE.ENMPVPMATCH_RESULT_OPPONENT)
			{
				if (pvpResultNum == 1)
				{
					var record = MenuComponent<MenuInGame>.Instance.m_GameRecord.GetComponent<MenuGameRecord>();
					if (record != null)
						record.ShowPVPOpponentResult(para.astMailInfo[i]);
				}
				else
				{
					if (pvpMatchMail.stMatchVersion.dwMinor > pvpResultMaxMinor)
					{
						k = i;
					}
				}
			}
		}

		if (pvpResultNum > 1)
		{
			// The mode and menu checks from the loop are not repeated here, so this line needs
			// MenuInGame to exist whenever pvpResultNum is above 1.
			var record = MenuComponent<MenuInGame>.Instance.m_GameRecord.GetComponent<MenuGameRecord>();
			if (record != null)
				record.ShowPVPOpponentResult(para.astMailInfo[k]);
		}
	}

	/// <summary>
	/// Sends a delete for a mail by its full version and only releases the overlay on the reply.
	/// Local mail state and awards are not changed.
	/// </summary>
	public static void RequestSimpleDelMail(DataVersion version, ENMMAILTYPE type)
	{
		MenuLoading.Create(string.Empty);

		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.REQ_DELETE_MAIL);
		CSReqDeleteMailPara para = msg.stMsgPara.stReqDeleteMailPara;
		para.stMailVersion = version;
		para.bType = (byte)type;

		Network.Instance.SendCSMsg(ref msg, ResponseSimpleDelMail);
	}
	public static void ResponseSimpleDelMail(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
	}

	/// <summary>
	/// Shows the overlay before sending. A custom callback therefore has to call
	/// MenuLoading.ReleaseObject itself, as ResponseDelMail does.
	/// </summary>
	public static void RequestDelMail(uint major, uint minor, ENMMAILTYPE type = ENMMAILTYPE.START, CSMsgDelegate callback = null)
	{
		MenuLoading.Create(string.Empty);

		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.REQ_DELETE_MAIL);
		CSReqDeleteMailPara para = msg.stMsgPara.stReqDeleteMailPara;
		para.stMailVersion.dwMajor = major;
		para.stMailVersion.dwMinor = minor;
		para.bType = (byte)type;

		if (callback == null)
			Network.Instance.SendCSMsg(ref msg, ResponseDelMail);
		else
			Network.Instance.SendCSMsg(ref msg, callback);

	}
	/// <summary>
	/// On success this removes the mail locally, updates the remaining energy-receive count and
	/// refreshes the mail and top-nav menus. Only the four listed mail types also grant their
	/// attachment here.
	/// </summary>
	public static void ResponseDelMail(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.CS_MSG_RESULT_ERROR)
		{
			CSResDeleteMailPara para = msg.stMsgPara.stResDeleteMailPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// judge if player got thing owned by 得体质
				bool gotTrainThing = false;
				// judge if player got thing owned by guarantee
				bool gotGuaranteeThing = false;
				if (para.bType == (byte)ENMMAILTYPE.TEST_CENTER 
					|| para.bType == (byte)ENMMAILTYPE.SPACE_PVP 
					|| para.bType == (byte)ENMMAILTYPE.NEWHUNDLEDDAYREWARD
					|| para.bType == (byte)ENMMAILTYPE.PVPWORLDMATCH)
				{
					// Only the first attached award is read and granted, and the array must hold
					// at least one entry. The thing type is checked before granting so the gem
					// data requests below can follow the grant.
					AwardInfo awardInfo = para.astAttachAward[0];
					// check if player got thing
					if (awardInfo.bContentType == (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_THING)
					{
						// query the thing
						SSRes.Thing thing = null;
						ssPlayerProfile.Instance.m_ThingData.TryGetValue(awardInfo.stContent.stItemValue.dwItemID, out thing);
						if (thing != null)
						{
							if (thing.chType == (sbyte)SSRes.THINGTYPE.SPECIALITEM)
							{
								gotTrainThing = true;
							}
							if (thing.chType == (sbyte)SSRes.THINGTYPE.TCS_EXCHANGE ||
								thing.chType == (sbyte)SSRes.THINGTYPE.OBSERVER ||
								thing.chType == (sbyte)SSRes.THINGTYPE.VICEDRIVER)
							{
								gotGuaranteeThing = true;
							}
						}
					}

					// add the award to player
					AddAwardToMe(awardInfo);
				}

				// delete the mail
				m_MailList.Remove(para.stMailVersion.dwMajor + "," + para.stMailVersion.dwMinor);
				// The server's remaining count replaces the local value instead of being adjusted.
				ssPlayerInfo.RecvEnergyRemainNum = para.bRecvEnergyRemainNum;
				MenuComponent<MenuMail>.Refresh();
				MenuComponent<dwMenuMail>.Refresh();
				MenuComponent<MenuTopNav>.Refresh();
				MenuComponent<dwMenuTopNav>.Refresh();
				// Both requests run only after the award was added and the menus refreshed.
				if (gotTrainThing)
				{
					// request gems data
					GemsDataManager.Instance.GemsDataRequest();
				}
				if (gotGuaranteeThing)
				{
					// init resource data
					GemsDataManager.Instance.InitResourceData();
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}

	/// <summary>
	/// Gold, tire and exp amounts are cast from unsigned to int before being added. VIP and
	/// unlisted content types change nothing, and things go through AddThing.
	/// </summary>
	public static void AddAwardToMe(AwardInfo awardInfo)
	{
		switch ((ENMAWARDCONTENTTYPE)awardInfo.bContentType)
		{
			case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TIRE:
				ssPlayerInfo.Tire += (int)awardInfo.stContent.dwTireNum;
				break;
			case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
				ssPlayerInfo.Gold += (int)awardInfo.stContent.dwGoldNum;
				break;
			case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_EXP:
				ssPlayerInfo.Exp += (int)awardInfo.stContent.dwExpNum;
				break;
			case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_VIP:
				break;
			case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_THING:
				AddThing(awardInfo.stContent.stItemValue);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Grants the first num awards in order. Afterwards it calls InitResourceData at most once if
	/// any granted thing is of one of the four listed types and the manager exists.
	/// </summary>
	public static void AddAwardsToMe(uint num, AwardInfo[] awardInfo)
	{
		bool gotGuaranteeThing = false;

		for (int i = 0; i < num; ++i)
		{
			AddAwardToMe(awardInfo[i]);
			if (awardInfo[i] == null || awardInfo[i].bContentType != (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_THING)
				continue;

			// A thing ID missing from the profile table is skipped for the flag check.
			// AddAwardToMe has already been called for it.
			SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(awardInfo[i].stContent.stItemValue.dwItemID);
			
			if (thing == null)
				continue;

			if (thing.chType == (sbyte)SSRes.THINGTYPE.SPECIALITEM ||
				thing.chType == (sbyte)SSRes.THINGTYPE.OBSERVER ||
				thing.chType == (sbyte)SSRes.THINGTYPE.TCS_EXCHANGE ||
				thing.chType == (sbyte)SSRes.THINGTYPE.VICEDRIVER)
			{
				gotGuaranteeThing = true;
			}
		}

		if (gotGuaranteeThing && GemsDataManager.Instance != null)
		{
			// init resource data
			GemsDataManager.Instance.InitResourceData();
		}
	}

	/// <summary>
	/// An unknown thing ID shows a popup whose OK callback calls ssPlayerInfo.Relogin, and nothing
	/// is granted. Known things are applied by type. Several types also refresh their menu, and
	/// TESTCENTER only shows a popup.
	/// </summary>
	public static void AddThing(ItemValueInfo info)
	{
		SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(info.dwItemID);
		if (thing == null)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin), null, Localization.instance.Get("dwMailUnknowThing"));
			return;
		}
		uint iId = (uint)thing.iID;
		switch ((SSRes.THINGTYPE)thing.chType)
		{
			case SSRes.THINGTYPE.CAR:
				// The vehicle actually granted is resolved from the whole ItemValueInfo, so it can
				// differ from dwItemID. It is also the ID used for the lookup and any new entry.
				uint actualCarID = ssVehicleInfo.GetActualVehicleID(info);
				var vehicle = ssVehicleData.QueryVehicleInfo(actualCarID);
				if (vehicle == null)
				{
					AddNewCar(info);
				}
				else
				{
					// An upgrade re-keys the owned vehicle object under the new ID. The old entry
					// is removed first so the vehicle is not kept under two keys. The current
					// vehicle selection follows it if it pointed at the old ID.
					if (CarNeedRepace(vehicle.ID, actualCarID, vehicle.bRefitLevel, (byte)info.iExtraPara2))
					{
						ssVehicleData.m_VehicleList.Remove(vehicle.ID);
						if (ssPlayerInfo.CurVehicleID == vehicle.ID)
							ssPlayerInfo.CurVehicleID = actualCarID;
						vehicle.ID = actualCarID;
						vehicle.bRefitLevel = (byte)info.iExtraPara2;
						ssVehicleData.m_VehicleList[vehicle.ID] = vehicle;
						if (GemsDataManager.Instance != null)
						{
							// Only the high byte of the notch flag is ORed in, so notches that
							// were already turned on stay on.
							ushort gemNum = (ushort)(GemsDataManager.Instance.GetCarNotchFlag((byte)info.iExtraPara1) >> 8);
							vehicle.m_gemsNotchTurnOnFlag |= gemNum;
						}
					}
					else if (vehicle.m_ValidTime >= 0)
					{
						if (info.iItemValue > 0)
							vehicle.m_ValidTime += info.iItemValue;
						else
							vehicle.m_ValidTime = info.iItemValue;
					}
				}
				if (null != Garage.Instance)
				{
					Garage.Instance.Refresh();
				}
				MenuComponent<MenuGarage>.Refresh();
				break;
			case SSRes.THINGTYPE.DRIVER:
				// A new racer gets the current server time as obtain time. An owned racer follows
				// the same valid-time rule as cars.
				if (ssPlayerInfo.Instance.QueryRacerInfo(iId) == null)
				{
					ssPlayerInfo.m_RacerList[iId] = new ssRacerInfo(iId);
					ssPlayerInfo.m_RacerList[iId].m_ObtainTime = (uint)ssUtil.GetCurrentServerTime();
					ssPlayerInfo.m_RacerList[iId].m_ValidTime = info.iItemValue;
				}
				else
				{
					if (ssPlayerInfo.m_RacerList[iId].m_ValidTime >= 0)
					{
						if (info.iItemValue > 0)
							ssPlayerInfo.m_RacerList[iId].m_ValidTime += info.iItemValue;
						else
							ssPlayerInfo.m_RacerList[iId].m_ValidTime = info.iItemValue;
					}
				}
				MenuComponent<MenuRacer>.Refresh();
				break;
			case SSRes.THINGTYPE.ITEM:
				AddItem(iId, info.iItemValue);
				MenuComponent<MenuShop>.Refresh();
				break;
			case SSRes.THINGTYPE.VIRTUAL:
				AddVirtual(iId, info.iItemValue);
				break;
			case SSRes.THINGTYPE.WEAPON:
				ssWeaponInfo.AddWeaponInfo(info.dwItemID, 1);
				break;

			case SSRes.THINGTYPE.TCS_EXCHANGE:
			case SSRes.THINGTYPE.SPECIALITEM:
			case SSRes.THINGTYPE.OBSERVER:
			case SSRes.THINGTYPE.VICEDRIVER:
			case SSRes.THINGTYPE.FIRESEED:
			case SSRes.THINGTYPE.VEHICLEFRAGMENT:
			case SSRes.THINGTYPE.PARTS:
				AddItem(iId, info.iItemValue);
				break;

			case SSRes.THINGTYPE.BUFF:
			case SSRes.THINGTYPE.SKILLEXP:
			case SSRes.THINGTYPE.SKILLADDSTRAIGHTFORWARD:
				int ObtainItemCount = 0;
				// The grant is capped by the single-item limit, minus the amount already held. For
				// example, with a limit of 99, 95 held and a grant of 10, it adds min(10, 4) = 4.
				// When the item is already full, a popup is shown and the method returns before
				// any refresh.
				if (ssBagCapacityMgr.IsSingleItemFull(iId))
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, string.Format(Localization.instance.Get("dwSingleItemFullTip"), Localization.instance.Get("Thing_Name_" + iId), ssBagCapacityMgr.GetSingleItemLimit()));
					return;
				}
				else
				{
					//单个货币项不为满 
					if (ssPlayerInfo.QueryItemInfo(iId) == null)
					{
						//获得的物品必须在单个单位过滤之下
						ObtainItemCount = (int)Mathf.Min(info.iItemValue, ssBagCapacityMgr.GetSingleItemLimit());
					}
					else
					{
						// 单个物品叠加之后如果超出上限那么需要顶掉一部分
						ObtainItemCount = (int)Mathf.Min(info.iItemValue, ssBagCapacityMgr.GetSingleItemLimit() - ssItemData.m_ItemList[iId].Count);
					}
					AddItem(iId, ObtainItemCount);
				}
				break;
			case SSRes.THINGTYPE.TESTCENTER:
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwMailCannotGetThing"));
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Returns false when either vehicle is missing from the profile table, or when their vehicle
	/// types differ, which also logs a warning. Otherwise a higher rate wins. At an equal rate only
	/// a higher refit level wins, and a lower rate never replaces.
	/// </summary>
	public static bool CarNeedRepace(uint oldCarID, uint newCarID,byte oldRefitLevel,byte newRefitLevel)
	{
		SSRes.VehicleParam oldCarInfo = null;
		ssPlayerProfile.Instance.m_VehicleData.TryGetValue(oldCarID, out oldCarInfo);
		SSRes.VehicleParam newCarInfo = null;
		ssPlayerProfile.Instance.m_VehicleData.TryGetValue(newCarID, out newCarInfo);
		if (newCarInfo != null && oldCarInfo != null)
		{
			if (newCarInfo.bVehicleType != oldCarInfo.bVehicleType)
			{
				ssLogger.LogWarning("CarNeedRepace R车非R车不可能同系列");
				return false;
			}
			if (newCarInfo.chRate > oldCarInfo.chRate)
			{
				return true;
			}
			else if (newCarInfo.chRate == oldCarInfo.chRate)
			{
				return newRefitLevel > oldRefitLevel;
			}
		}
		return false;
	}

	/// <summary>
	/// The vehicle is put in the list before its fields are set, and the list keeps that same
	/// object. The notch flag's high byte and the refit level are set only when vehicle parameters
	/// exist for the actual ID.
	/// </summary>
	static void AddNewCar(ItemValueInfo info)
	{
		uint actualCarID = ssVehicleInfo.GetActualVehicleID(info);
		ssVehicleInfo vehicle = new ssVehicleInfo(actualCarID, info.dwItemID);
		ssVehicleData.m_VehicleList[actualCarID] = vehicle;
		vehicle.m_ItemType = (ItemDBType)info.bItemType;
		vehicle.m_ObtainTime = (uint)ssUtil.GetCurrentServerTime();
		vehicle.m_ValidTime = info.iItemValue;
		SSRes.VehicleParam vehicleInfo = null;
		ssPlayerProfile.Instance.m_VehicleData.TryGetValue(actualCarID, out vehicleInfo);
		ushort notchFlag = 0;
		if (vehicleInfo != null)
		{
			notchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)vehicleInfo.chRate);
			vehicle.m_gemsNotchTurnOnFlag = (uint)(notchFlag >> 8);
			vehicle.bRefitLevel = (byte)info.iExtraPara2;
		}
	}

	/// <summary>
	/// Sets state from an item record instead of adding to it. Driver, car and stackable item
	/// entries are replaced outright, while MATERIAL counts accumulate. NoRefresh suppresses the UI
	/// updates and, for drivers, the change of the current racer.
	/// </summary>
	public static void AddThing(ItemDBInfo info, bool NoRefresh = false)
	{
		SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(info.dwItemID);
		if (thing != null)
		{
			uint iId = (uint)thing.iID;
			switch ((SSRes.THINGTYPE)thing.chType)
			{
				case SSRes.THINGTYPE.DRIVER:

					ssPlayerInfo.m_RacerList[iId] = new ssRacerInfo(iId);
					ssPlayerInfo.m_RacerList[iId].m_ObtainTime = info.dwObtainTime;
					ssPlayerInfo.m_RacerList[iId].m_ValidTime = info.iItemValue;

					if (!NoRefresh)
						ssPlayerInfo.CurRacerID = info.dwItemID;
					break;

				case SSRes.THINGTYPE.CAR:

					// Cars here use the thing ID both as key and as item ID, without resolving an
					// actual vehicle ID as the mail path does.
					ssVehicleData.m_VehicleList[iId] = new ssVehicleInfo(iId, iId);
					ssVehicleData.m_VehicleList[iId].m_ItemType = (ItemDBType)info.bItemType;
					ssVehicleData.m_VehicleList[iId].m_ObtainTime = info.dwObtainTime;
					ssVehicleData.m_VehicleList[iId].m_ValidTime = info.iItemValue;

					SSRes.VehicleParam vehi = null;
					ushort notchFlag = 0;
					if (ssPlayerProfile.Instance.m_VehicleData.TryGetValue(iId, out vehi))
					{
						notchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)vehi.chRate);
						ssVehicleData.m_VehicleList[iId].m_gemsNotchTurnOnFlag = (uint)(notchFlag >> 8);
					}
					if (!NoRefresh)
					{
						if (MenuComponent<MenuGarage>.HasInstance)
						{
							MenuComponent<MenuGarage>.Instance.UnlockCar();
						}
						if (null != Garage.Instance)
						{
							Garage.Instance.Refresh();
						}
					}
					break;

				case SSRes.THINGTYPE.ITEM:
				case SSRes.THINGTYPE.TCS_EXCHANGE:
				case SSRes.THINGTYPE.OBSERVER:
				case SSRes.THINGTYPE.VICEDRIVER:
				case SSRes.THINGTYPE.FIRESEED:
				case SSRes.THINGTYPE.VEHICLEFRAGMENT:
				case SSRes.THINGTYPE.PARTS:
				case SSRes.THINGTYPE.BUFF:
				case SSRes.THINGTYPE.SKILLEXP:
				case SSRes.THINGTYPE.SKILLADDSTRAIGHTFORWARD:

					// A fresh ssItemInfo replaces any existing entry, so the record's value
					// becomes the count and is not added to it.
					ssItemData.m_ItemList[iId] = new ssItemInfo(iId);
					ssItemData.m_ItemList[iId].m_ObtainTime = info.dwObtainTime;
					ssItemData.m_ItemList[iId].Count = info.iItemValue;

					if (!NoRefresh)
						if (MenuComponent<MenuShop>.HasInstance && MenuComponent<MenuShop>.Instance.gameObject.active)
						{
							MenuComponent<MenuShop>.Instance.ShowAddOneAnim();
						}
					break;

				case SSRes.THINGTYPE.MATERIAL:
					if (!ssItemData.m_ItemList.ContainsKey(iId))
						ssItemData.m_ItemList.Add(iId, new ssItemInfo(iId));

					ssItemData.m_ItemList[iId].m_ObtainTime = info.dwObtainTime;
					ssItemData.m_ItemList[iId].Count += info.iItemValue;
					break;

				case SSRes.THINGTYPE.WEAPON:
					// The current weapon changes only when the arsenal has this weapon selected.
					if (Arsenal.Instance.m_SelectedWeaponID == info.dwItemID)
						ssPlayerInfo.CurWeaponID = info.dwItemID;
					ssWeaponInfo.AddWeaponInfo(info.dwItemID, 1);
					break;

				case SSRes.THINGTYPE.VIRTUAL:
					AddVirtual(iId, info.iItemValue);
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Creates the entry when the item is unknown and then adds Count. A negative Count lowers the
	/// stored amount.
	/// </summary>
	public static void AddItem(uint id, int Count = 1)
	{
		if (ssPlayerInfo.QueryItemInfo(id) == null)
			ssItemData.m_ItemList[id] = new ssItemInfo(id);

		ssItemData.m_ItemList[id].Count += Count;
	}

	/// <summary>
	/// Each listed thing ID adds the value to one player counter, and several also mirror it into
	/// m_SelfPlayerBaseInfo when that exists. Some counters are clamped: energy is capped at 100,
	/// VIP end time floors at 0 and fragments are capped at their goal. The physical-point case
	/// applies the value only when NeedUpdatePhysicalPoint allows it, and otherwise shows a limit
	/// popup. Unlisted IDs change nothing in the switch.
	/// </summary>
	public static void AddVirtual(uint thingID, int value)
	{
		switch (thingID)
		{
			case 10000001:
				ssPlayerInfo.Gold += value;
				if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
					ssPlayerInfo.m_SelfPlayerBaseInfo.dwGold += (uint)value;
				break;
			case 10000003:
				ssPlayerInfo.Exp += value;
				break;
			case 10000004:
				ssPlayerInfo.Trophy += value;
				if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
					ssPlayerInfo.m_SelfPlayerBaseInfo.dwTrophy += (uint)value;
				break;
			case 10000000: //抵用卷
				ssPlayerInfo.Tire += value;
				if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
					ssPlayerInfo.m_SelfPlayerBaseInfo.dwTire += (uint)value;
				break;
			case 10000005:
				// Any grant of this ID sets the VIP level to 1, even when the value is negative.
				ssVipData.m_VipLevel = 1;
				ssVipData.m_VipEndTime += value;
				if (ssVipData.m_VipEndTime < 0)
					ssVipData.m_VipEndTime = 0;
				break;
			case 10000006://比赛荣誉
				if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
					ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwMatchHonor += ((uint)value);
				break;
			case 10000007:
				ssPlayerInfo.Point += value;
				if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
					ssPlayerInfo.m_SelfPlayerBaseInfo.dwLuckPoint += (uint)value;
				break;
			case 10000010:
				ssPlayerInfo.Energy += value;
				if (ssPlayerInfo.Energy >= 100)
					ssPlayerInfo.Energy = 100;
				if (MenuComponent<MenuLevelTopNav>.HasInstance)
					MenuComponent<MenuLevelTopNav>.Refresh();
				break;
			case 10000009:
				ssPlayerInfo.KeyNum += value;
				if (MenuComponent<MenuLevelTopNav>.HasInstance)
					MenuComponent<MenuLevelTopNav>.Refresh();
				break;
			case 10000011:
				ssPlayerInfo.StationTicket += value;
				if (MenuComponent<MenuLevelTopNav>.HasInstance)
					MenuComponent<MenuLevelTopNav>.Refresh();
				break;
			case 10000012:
				ssPlayerInfo.SweepTicket += value;
				if (MenuComponent<MenuLevelTopNav>.HasInstance)
					MenuComponent<MenuLevelTopNav>.Refresh();
				break;
			case 10000013:
				ssPlayerInfo.PVPTicket += value;
				break;
			case 10000102:
				ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum += (uint)value;
				// After adding, the fragment count is clamped to the goal. For example, 95 plus 10
				// with a goal of 100 stores 100.
				ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum = System.Math.Min(ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum, ssVehicleFragmentData.m_VehicleFragmentGoal);
				break;
			case 10000014:
				ssPlayerInfo.FireSeedExplorePoint += value;
				break;
			case 10000103:
				if(dwPhysicalPointDate.NeedUpdatePhysicalPoint(ssPlayerInfo.dwPhysicalPoint ,ssPlayerInfo.dwPhysicalPoint + value))
					ssPlayerInfo.dwPhysicalPoint += value;
				else 
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwPhysicalPointUpLimit"));
				break;
			case 10000104:
				ssPlayerInfo.dwRedTrophy += value;
				break;
			case 10000105:
				ssPlayerInfo.dwSilverCoin += value;
				break;
			case 10000106:
				dwPlayerDriftCarMgr.m_curCarExp += (ulong)value;
				break;
			case 10000108:
				dwPlayerDriftCarMgr.m_curCarSkillPoint += (uint)value;
				break;
			case 10000107:
				ssPlayerInfo.dwExp += value;
				break;
			case 10000109:
				ssPlayerInfo.dwDriftSweepTicket += value;
				break;
			case 10000116:
				ssPlayerInfo.WorldSpeakerNum += value;
				break;
		}

		//如果是技能碎片，更新玩家的技能信息
		if(irPVPSkillData.IsSkillFrag(thingID))
		{
			// This check runs after the switch for every thing ID, so a skill-fragment ID triggers
			// the multi-PVP info request even when no switch case matched it.
			irPVPPlayerInfo.ReqGetMultiPVPInfo();
		}
	}
}
