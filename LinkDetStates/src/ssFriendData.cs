/*
 * Keeps the client's cached friend list and derives per-mode leaderboards from it, all in static
 * state. A friend-list request sends the local version. The server's reply is merged by one of two
 * handlers, as a full replacement or as add, update and delete steps. Either handler then calls
 * RebuildSortedFriendList, which copies every friend plus a record made from the player's own info
 * into six lists. Each list is sorted by one comparer. The rank and "surpass" queries read those
 * sorted lists, so they hold only after a rebuild. Other requests fetch combat info and
 * recommended friends, or send a friend application.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// Pure static holder, so every field is shared process-wide and mutated by the network callbacks
/// below; callers must read the sorted lists only after a successful friend-list response has run
/// RebuildSortedFriendList.
/// </summary>
public class ssFriendData
{
	/// <summary>
	/// Backing delegate for OnReceiveFriendList; GotFriendList invokes it before the friend map is
	/// changed, so handlers see the previous friend data together with the new message.
	/// </summary>
	private static ReceiveFriendListDelegate onReceiveFriendList;

	/// <summary>
	/// Backing delegate for OnUpdateFriendList; GotFriendList invokes it after the map is merged
	/// and the sorted lists rebuilt.
	/// </summary>
	private static UpdateFriendListDelegate onUpdateFriendList;

	/// <summary>
	/// Sent as stCurVersion with every friend-list request and replaced by stNewVersion on each
	/// successful response, which lets the server reply with an incremental change set
	/// (bByIncrement non-zero) instead of the whole list.
	/// </summary>
	public static DataVersion m_LocalFriendListVer = new DataVersion();

	/// <summary>
	/// Copied from dwTimeToClear on every successful friend-list response; this class does not read
	/// it.
	/// </summary>
	public static uint m_TimeToReflashFriendList = 0u;

	/// <summary>
	/// Set true after the first successful merge; on a transport failure it decides between a
	/// retry/logout popup (never loaded) and a plain notice (already loaded).
	/// </summary>
	public static bool m_HasGotFriendList = false;

	/// <summary>
	/// Own last-week ranks; the four rank fields are written only when a response has
	/// bNeedWeekSummary equal to 1, otherwise they keep earlier values.
	/// </summary>
	public static int m_SelfLastWeekRank = 0;

	/// <summary>
	/// Zero-based position of the player's own record in m_SortedFriendList after the latest
	/// rebuild; stays -1 until then.
	/// </summary>
	public static int MeSortedFriendListIndex = -1;

	public static int m_SelfLastWeekRankDF = 0;

	public static int m_SelfLastWeekRankStar = 0;

	public static int m_SelfLastWeekRankRelay = 0;

	public static List<RecommendFriendInfo> m_RecommendedFriends = new List<RecommendFriendInfo>();

	/// <summary>
	/// Friend records keyed by dwUID; the source for every sorted list and for the level and lookup
	/// helpers.
	/// </summary>
	public static Dictionary<uint, PlayerVisibleBaseInfoForFriendList> m_FriendList = new Dictionary<uint, PlayerVisibleBaseInfoForFriendList>();

	/// <summary>
	/// Per-UID dwClientFriendFlag from the server, read by IsInGameFriend.
	/// </summary>
	public static Dictionary<uint, uint> m_InGameFriendFlag = new Dictionary<uint, uint>();

	/// <summary>
	/// Each of these lists holds the same records as m_FriendList plus one record for the player,
	/// ordered by its own comparer; they are cleared and refilled together in
	/// RebuildSortedFriendList.
	/// </summary>
	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedFighterFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedStarFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedRelayFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	/// <summary>
	/// Unlike the others, this list holds only friends with a non-zero dwTeamCombatAbility, plus
	/// the player's own record, which is always added.
	/// </summary>
	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedDWCombatInfoFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	public static List<PlayerVisibleBaseInfoForFriendList> m_SortedItemRaceFriendList = new List<PlayerVisibleBaseInfoForFriendList>();

	/// <summary>
	/// Decoded portrait URL strings per UID; written on add and update but not cleared on a full
	/// reload or removed on delete.
	/// </summary>
	public static Dictionary<uint, string> m_PotraitURL = new Dictionary<uint, string>();

	/// <summary>
	/// Absolute deadline per UID on Unity's Time.realtimeSinceStartup clock. For example,
	/// wTimeToNextGift 30 received at realtime 100 is stored as 130.
	/// </summary>
	public static Dictionary<uint, float> m_TimeToNextGift = new Dictionary<uint, float>();

	/// <summary>
	/// Written only for a UID not already present, so the first bQQVipFlag seen for a UID is kept;
	/// the map is not cleared on a full reload.
	/// </summary>
	public static Dictionary<uint, int> m_FriendQQVipLevel = new Dictionary<uint, int>();

	/// <summary>
	/// Subscribing removes the handler before adding it, so registering the same handler twice
	/// still leaves one copy and it fires once per response.
	/// </summary>
	public static event ReceiveFriendListDelegate OnReceiveFriendList
	{
		add
		{
			ssFriendData.onReceiveFriendList -= value;
			ssFriendData.onReceiveFriendList += value;
		}
		remove
		{
			ssFriendData.onReceiveFriendList -= value;
		}
	}

	/// <summary>
	/// Same de-duplicating add as OnReceiveFriendList: a repeated subscription leaves a single copy
	/// of the handler.
	/// </summary>
	public static event UpdateFriendListDelegate OnUpdateFriendList
	{
		add
		{
			ssFriendData.onUpdateFriendList -= value;
			ssFriendData.onUpdateFriendList += value;
		}
		remove
		{
			ssFriendData.onUpdateFriendList -= value;
		}
	}

	/// <summary>
	/// Orders by this week's main weapon high score, highest first. Scores are scaled by 10 so the
	/// player's own non-zero score can get +1 and win a tie without passing any real higher score.
	/// For example, own 500 becomes 5001, which beats a friend's 5000 but loses to a friend's 501
	/// (5010). On a tie, it compares last week's score the same way. It returns 0 when either
	/// record has bHasLastWeekDFModeVisibleInfo equal to 0.
	/// </summary>
	public static int FighterFriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = A.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10L;
		long scoreB = B.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		// The same UID compares equal; this also covers the sort comparing an element with itself.
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else
		{
			// The bump applies only to a non-zero score, so a player with no score this week still
			// ties with friends who also have zero.
			if (A.dwUID == selfId && scoreA != 0L)
			{
				scoreA += 1L;
			}
			else if (B.dwUID == selfId && scoreB != 0L)
			{
				scoreB += 1L;
			}
			if (scoreA > scoreB)
			{
				result = -1;
			}
			else if (scoreA < scoreB)
			{
				result = 1;
			}
			else
			{
				// Without last-week data for both sides, the tie stands and the relative order of
				// the two is whatever List.Sort leaves.
				if (A.bHasLastWeekDFModeVisibleInfo == 0 || B.bHasLastWeekDFModeVisibleInfo == 0)
				{
					return 0;
				}
				long lastWeekScoreA = A.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10L;
				long lastWeekScoreB = B.stLastWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10L;
				// In the last-week tie-break the player's +1 is applied even when that score is
				// zero.
				if (A.dwUID == selfId)
				{
					lastWeekScoreA += 1L;
				}
				else if (B.dwUID == selfId)
				{
					lastWeekScoreB += 1L;
				}
				if (lastWeekScoreA > lastWeekScoreB)
				{
					result = -1;
				}
				else if (lastWeekScoreA < lastWeekScoreB)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sorts the main list by this week's best single-game score, highest first, then by last
	/// week's. The player's record gets no tie bump here, so a tie with a friend on both weeks
	/// returns 0 and List.Sort may place either first.
	/// </summary>
	public static int FriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = (long)A.ullEnlareMaxSingleGameScoreThisWeek * 10L;
		long scoreB = (long)B.ullEnlareMaxSingleGameScoreThisWeek * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else if (scoreA > scoreB)
		{
			result = -1;
		}
		else if (scoreA < scoreB)
		{
			result = 1;
		}
		else
		{
			long lastWeekScoreA = (long)A.ullEnlareMaxSingleGameScoreLastWeek * 10L;
			long lastWeekScoreB = (long)B.ullEnlareMaxSingleGameScoreLastWeek * 10L;
			if (lastWeekScoreA > lastWeekScoreB)
			{
				result = -1;
			}
			else if (lastWeekScoreA < lastWeekScoreB)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Same scheme as FighterFriendComparer, on star-mode best scores. The player's non-zero
	/// this-week score gets +1 after the ×10 scaling. The last-week tie-break is always applied,
	/// with no availability check.
	/// </summary>
	public static int StarFriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = A.stStarModeRecord.dwMaxScoreValueThisWeek * 10L;
		long scoreB = B.stStarModeRecord.dwMaxScoreValueThisWeek * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else
		{
			if (A.dwUID == selfId && scoreA != 0L)
			{
				scoreA += 1L;
			}
			else if (B.dwUID == selfId && scoreB != 0L)
			{
				scoreB += 1L;
			}
			if (scoreA > scoreB)
			{
				result = -1;
			}
			else if (scoreA < scoreB)
			{
				result = 1;
			}
			else
			{
				long lastWeekScoreA = A.stStarModeRecord.dwMaxScoreValueLastWeek * 10L;
				long lastWeekScoreB = B.stStarModeRecord.dwMaxScoreValueLastWeek * 10L;
				if (A.dwUID == selfId)
				{
					lastWeekScoreA += 1L;
				}
				else if (B.dwUID == selfId)
				{
					lastWeekScoreB += 1L;
				}
				if (lastWeekScoreA > lastWeekScoreB)
				{
					result = -1;
				}
				else if (lastWeekScoreA < lastWeekScoreB)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same scheme as StarFriendComparer, on the relay-mode best scores this week and then last
	/// week.
	/// </summary>
	public static int RelayFriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = (long)A.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek * 10L;
		long scoreB = (long)B.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else
		{
			if (A.dwUID == selfId && scoreA != 0L)
			{
				scoreA += 1L;
			}
			else if (B.dwUID == selfId && scoreB != 0L)
			{
				scoreB += 1L;
			}
			if (scoreA > scoreB)
			{
				result = -1;
			}
			else if (scoreA < scoreB)
			{
				result = 1;
			}
			else
			{
				long lastWeekScoreA = (long)A.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek * 10L;
				long lastWeekScoreB = (long)B.stRelayModeRecord.ullEnlareMaxScoreValueLastWeek * 10L;
				if (A.dwUID == selfId)
				{
					lastWeekScoreA += 1L;
				}
				else if (B.dwUID == selfId)
				{
					lastWeekScoreB += 1L;
				}
				if (lastWeekScoreA > lastWeekScoreB)
				{
					result = -1;
				}
				else if (lastWeekScoreA < lastWeekScoreB)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Compares only the current multi-PVP score, with the player's non-zero score bumped +1 after
	/// ×10 scaling. A remaining tie returns 0 with no last-week fallback.
	/// </summary>
	public static int ItemRaceFriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = A.stMultiPVPRecord.dwCurrPVPScore * 10L;
		long scoreB = B.stMultiPVPRecord.dwCurrPVPScore * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else
		{
			if (A.dwUID == selfId && scoreA != 0L)
			{
				scoreA += 1L;
			}
			else if (B.dwUID == selfId && scoreB != 0L)
			{
				scoreB += 1L;
			}
			if (scoreA > scoreB)
			{
				result = -1;
			}
			else if (scoreA < scoreB)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Compares only team combat ability, with the player's non-zero value bumped +1. A friend with
	/// 0 never reaches this comparer because the rebuild filters such friends out, but the player's
	/// own record can be 0.
	/// </summary>
	public static int dwCombatFriendComparer(PlayerVisibleBaseInfoForFriendList A, PlayerVisibleBaseInfoForFriendList B)
	{
		long scoreA = A.stDriftWorldCombatRankInfo.dwTeamCombatAbility * 10L;
		long scoreB = B.stDriftWorldCombatRankInfo.dwTeamCombatAbility * 10L;
		uint selfId = ssPlayerInfo.ID;
		int result;
		if (A.dwUID == B.dwUID)
		{
			result = 0;
		}
		else
		{
			if (A.dwUID == selfId && scoreA != 0L)
			{
				scoreA += 1L;
			}
			else if (B.dwUID == selfId && scoreB != 0L)
			{
				scoreB += 1L;
			}
			if (scoreA > scoreB)
			{
				result = -1;
			}
			else if (scoreA < scoreB)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Membership is by key in m_FriendList, so a UID only applied to through AddFriend is not a
	/// friend yet.
	/// </summary>
	public static bool IsFriend(uint openId)
	{
		return ssFriendData.m_FriendList.ContainsKey(openId);
	}

	/// <summary>
	/// Returns a fresh empty record for an unknown UID instead of null, so the name and portrait
	/// helpers below can read fields without a null check.
	/// </summary>
	public static PlayerVisibleBaseInfoForFriendList GetFriendItem(uint openId)
	{
		PlayerVisibleBaseInfoForFriendList result;
		if (ssFriendData.m_FriendList.ContainsKey(openId))
		{
			result = ssFriendData.m_FriendList[openId];
		}
		else
		{
			result = new PlayerVisibleBaseInfoForFriendList();
		}
		return result;
	}

	public static string GetFriendPortraitUrl(uint openId)
	{
		return StringUtility.UTF8BytesToString(ref ssFriendData.GetFriendItem(openId).szPlayerPotraitURL);
	}

	public static string GetFriendNickName(uint openId)
	{
		return StringUtility.UTF8BytesToString(ref ssFriendData.GetFriendItem(openId).szName);
	}

	/// <summary>
	/// Rebuilds all six sorted lists from m_FriendList and must run after any change to the map.
	/// Each list gets every friend (the combat list only those with team combat ability above 0).
	/// Then it gets one record converted from the player's own visible info and is sorted by its
	/// comparer. Last, it stores the player's position in m_SortedFriendList.
	/// </summary>
	public static void RebuildSortedFriendList()
	{
		ssFriendData.m_SortedFriendList.Clear();
		ssFriendData.m_SortedFighterFriendList.Clear();
		ssFriendData.m_SortedStarFriendList.Clear();
		ssFriendData.m_SortedRelayFriendList.Clear();
		ssFriendData.m_SortedItemRaceFriendList.Clear();
		ssFriendData.m_SortedDWCombatInfoFriendList.Clear();
		foreach (KeyValuePair<uint, PlayerVisibleBaseInfoForFriendList> keyValuePair in ssFriendData.m_FriendList)
		{
			ssFriendData.m_SortedFriendList.Add(keyValuePair.Value);
			ssFriendData.m_SortedFighterFriendList.Add(keyValuePair.Value);
			ssFriendData.m_SortedStarFriendList.Add(keyValuePair.Value);
			ssFriendData.m_SortedRelayFriendList.Add(keyValuePair.Value);
			ssFriendData.m_SortedItemRaceFriendList.Add(keyValuePair.Value);
			if (keyValuePair.Value.stDriftWorldCombatRankInfo.dwTeamCombatAbility > 0u)
			{
				ssFriendData.m_SortedDWCombatInfoFriendList.Add(keyValuePair.Value);
			}
		}
		// One converted record is shared by all six lists, so the player appears exactly once in
		// each, which GetSelfRank and the surpass queries rely on.
		PlayerVisibleBaseInfoForFriendList item = ssUtil.ConvertVisibleInfoToFriendInfo(ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo);
		ssFriendData.m_SortedFriendList.Add(item);
		ssFriendData.m_SortedFighterFriendList.Add(item);
		ssFriendData.m_SortedStarFriendList.Add(item);
		ssFriendData.m_SortedRelayFriendList.Add(item);
		ssFriendData.m_SortedItemRaceFriendList.Add(item);
		ssFriendData.m_SortedDWCombatInfoFriendList.Add(item);
		ssFriendData.m_SortedFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.FriendComparer));
		ssFriendData.m_SortedFighterFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.FighterFriendComparer));
		ssFriendData.m_SortedStarFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.StarFriendComparer));
		ssFriendData.m_SortedRelayFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.RelayFriendComparer));
		ssFriendData.m_SortedItemRaceFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.ItemRaceFriendComparer));
		ssFriendData.m_SortedDWCombatInfoFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.dwCombatFriendComparer));
		// Finds the player's own index after sorting; if no entry matches ssPlayerInfo.ID,
		// MeSortedFriendListIndex keeps its previous value.
		for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
		{
			if (ssFriendData.m_SortedFriendList[i].dwUID == ssPlayerInfo.ID)
			{
				ssFriendData.MeSortedFriendListIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// Requests the friend list with the current local version. The reply goes to
	/// ResponseGetFriendList, which also refreshes the open menus. A loading overlay is shown that
	/// the callback releases on every path.
	/// </summary>
	public static void RequestGetFriendList()
	{
		CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSG_REQ_GET_FRIEND_LIST);
		CSReqGetFriendListPara stReqGetFriendListPara = cSMsg.stMsgPara.stReqGetFriendListPara;
		stReqGetFriendListPara.stCurVersion = ssFriendData.m_LocalFriendListVer;
		Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(ssFriendData.ResponseGetFriendList), null);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// Same request as RequestGetFriendList, but the reply goes to GotFriendList, which fires the
	/// subscribed events instead of touching the friend menus directly.
	/// </summary>
	public static void UpdateFriendList()
	{
		CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSG_REQ_GET_FRIEND_LIST);
		CSReqGetFriendListPara stReqGetFriendListPara = cSMsg.stMsgPara.stReqGetFriendListPara;
		stReqGetFriendListPara.stCurVersion = ssFriendData.m_LocalFriendListVer;
		Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(ssFriendData.GotFriendList), null);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// True only when the UID has a stored flag equal to 2; an unknown UID returns false.
	/// </summary>
	public static bool IsInGameFriend(uint id)
	{
		return ssFriendData.m_InGameFriendFlag.ContainsKey(id) && ssFriendData.m_InGameFriendFlag[id] == 2u;
	}

	/// <summary>
	/// Merges a friend-list response and notifies subscribers. On success it stores the new
	/// version, fires onReceiveFriendList, and clears all per-friend state for a full
	/// (non-incremental) reply. It then applies adds, updates and deletes in that order, rebuilds
	/// the sorted lists, and copies week ranks and fund limits. Last it fires onUpdateFriendList
	/// and marks the list as loaded.
	/// </summary>
	private static void GotFriendList(CSMsgResult result, CSMsg msg)
	{
		// Released first so the overlay from UpdateFriendList goes away on every branch, including
		// errors.
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.NoError)
		{
			CSResGetFriendListPara stResGetFriendListPara = msg.stMsgPara.stResGetFriendListPara;
			if (ssUtil.IsSuccessfulResponse(stResGetFriendListPara.stResultInfo))
			{
				ssFriendData.m_LocalFriendListVer = stResGetFriendListPara.stNewVersion;
				if (ssFriendData.onReceiveFriendList != null)
				{
					ssFriendData.onReceiveFriendList(result, msg);
				}
				// A non-incremental reply replaces everything, so the friend map, flags, fund
				// status, fund gold and relay binds are cleared before the adds are applied; the
				// gift, portrait and VIP maps are left as they are.
				if (stResGetFriendListPara.bByIncrement == 0)
				{
					ssFriendData.m_FriendList.Clear();
					ssFriendData.m_InGameFriendFlag.Clear();
					ssFriendFundData.m_FriendFundStatueList.Clear();
					ssFriendFundData.m_FriendFundGoldNumList.Clear();
					ssFriendRelayInfo.m_BindedFriendList.Clear();
				}
				// Adds overwrite any existing entry for the same UID, so a repeated UID in the add
				// array keeps the last one.
				for (int i = 0; i < (int)stResGetFriendListPara.wAddNum; i++)
				{
					uint dwUID = stResGetFriendListPara.astAddInfo[i].stVisibleInfo.dwUID;
					ssFriendData.m_FriendList[dwUID] = stResGetFriendListPara.astAddInfo[i].stVisibleInfo;
					ssFriendData.m_InGameFriendFlag[dwUID] = stResGetFriendListPara.astAddInfo[i].dwClientFriendFlag;
					ssFriendFundData.m_FriendFundStatueList[dwUID] = stResGetFriendListPara.astAddInfo[i].bFriendFundStatus;
					ssFriendFundData.m_FriendFundGoldNumList[dwUID] = stResGetFriendListPara.astAddInfo[i].dwFriendFundGoldNum;
					ssFriendData.m_TimeToNextGift[dwUID] = (float)stResGetFriendListPara.astAddInfo[i].wTimeToNextGift + Time.realtimeSinceStartup;
					if (!ssFriendData.m_FriendQQVipLevel.ContainsKey(dwUID))
					{
						ssFriendData.m_FriendQQVipLevel[dwUID] = (int)stResGetFriendListPara.astAddInfo[i].bQQVipFlag;
					}
					ssFriendData.m_PotraitURL[dwUID] = StringUtility.UTF8BytesToString(ref stResGetFriendListPara.astAddInfo[i].stVisibleInfo.szPlayerPotraitURL);
					// A relay bind is stored only while its time is still ahead of the current
					// server time; an expired or zero value leaves any existing entry untouched.
					if (stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay > 0u && ssUtil.GetCurrentServerTime() < (long)((ulong)stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay))
					{
						ssFriendRelayInfo.m_BindedFriendList[dwUID] = stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay;
					}
				}
				// Updates apply only to UIDs already in the map; an update for an unknown UID is
				// dropped rather than treated as an add.
				for (int j = 0; j < (int)stResGetFriendListPara.wUpdateNum; j++)
				{
					uint dwUID2 = stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.dwUID;
					if (ssFriendData.m_FriendList.ContainsKey(dwUID2))
					{
						// The stored name, portrait URL and gender are copied into the incoming
						// record before it replaces the old one, so an update never changes those
						// three fields.
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szName = ssFriendData.m_FriendList[dwUID2].szName;
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szPlayerPotraitURL = ssFriendData.m_FriendList[dwUID2].szPlayerPotraitURL;
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.bGender = ssFriendData.m_FriendList[dwUID2].bGender;
						ssFriendData.m_FriendList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo;
						ssFriendData.m_InGameFriendFlag[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwClientFriendFlag;
						ssFriendData.m_PotraitURL[dwUID2] = StringUtility.UTF8BytesToString(ref stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szPlayerPotraitURL);
						if (!ssFriendData.m_FriendQQVipLevel.ContainsKey(dwUID2))
						{
							ssFriendData.m_FriendQQVipLevel[dwUID2] = (int)stResGetFriendListPara.astUpdateInfo[j].bQQVipFlag;
						}
						ssFriendFundData.m_FriendFundStatueList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].bFriendFundStatus;
						ssFriendFundData.m_FriendFundGoldNumList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwFriendFundGoldNum;
						// Unlike the add path, an update stores any non-zero relay time without
						// comparing it to the server time.
						if (stResGetFriendListPara.astUpdateInfo[j].dwTimeToNextFriendRelay > 0u)
						{
							ssFriendRelayInfo.m_BindedFriendList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwTimeToNextFriendRelay;
						}
					}
				}
				// Deletes run after adds and updates, so a UID both added and deleted in one reply
				// ends up removed.
				for (int k = 0; k < (int)stResGetFriendListPara.wDelNum; k++)
				{
					ssFriendData.m_FriendList.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendData.m_InGameFriendFlag.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendFundData.m_FriendFundStatueList.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendFundData.m_FriendFundGoldNumList.Remove(stResGetFriendListPara.DelUID[k]);
				}
				// Rebuilt only after every add, update and delete, so the sorted lists and
				// MeSortedFriendListIndex reflect the final map.
				ssFriendData.RebuildSortedFriendList();
				ssFriendData.m_TimeToReflashFriendList = stResGetFriendListPara.dwTimeToClear;
				if (stResGetFriendListPara.bNeedWeekSummary == 1)
				{
					ssFriendData.m_SelfLastWeekRank = (int)stResGetFriendListPara.wLastWeekRank;
					ssFriendData.m_SelfLastWeekRankDF = (int)stResGetFriendListPara.wDFLastWeekRank;
					ssFriendData.m_SelfLastWeekRankStar = (int)stResGetFriendListPara.wStarLastWeekRank;
					ssFriendData.m_SelfLastWeekRankRelay = (int)stResGetFriendListPara.wRelayLastWeekRank;
					ssPlayerInfo.Instance.IsNeedShowWeekRank = true;
					if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
					{
						ssPlayerInfo.Instance.AddSingleTask(ssPlayerInfo.SingleTask.WeekRank);
					}
				}
				// Called before the fund limits below are assigned, so anything it reads from
				// ssFriendFundData still holds the previous response's values.
				ssPlayerInfo.Instance.ActionAfterGetFriendList();
				ssFriendFundData.m_wRemainFriendFundNum = (ushort)stResGetFriendListPara.wRemainFriendFundNum;
				ssFriendFundData.m_wMaxFriendFundNum = (uint)stResGetFriendListPara.wMaxFriendFundNum;
				ssFriendFundData.m_dwMinFriendFundScore = stResGetFriendListPara.dwMinFriendFundScore;
				if (ssFriendData.onUpdateFriendList != null)
				{
					ssFriendData.onUpdateFriendList(result, msg);
				}
				ssFriendData.m_HasGotFriendList = true;
			}
			else
			{
				// The follow-up action also runs when the server rejects the request, though not
				// on a transport failure.
				ssPlayerInfo.Instance.ActionAfterGetFriendList();
				// Result id 10655 gets an OK/Cancel popup whose OK calls
				// MenuSetting.ConnectLogout; any other failure shows the server's tip text.
				if (stResGetFriendListPara.stResultInfo.wID == 10655)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(MenuSetting.ConnectLogout), null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"), new object[0]);
				}
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(stResGetFriendListPara.stResultInfo), new object[0]);
				}
			}
		}
		else if (!ssFriendData.m_HasGotFriendList)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(ssFriendData.DoRetryRetryGetFriendList), new MenuPopUp.DelegateOKCancelCallBack(ssFriendData.DoLogout), Localization.instance.Get(result.ToString()), new object[0]);
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	private static void AddDebugInfo(CSResGetFriendListPara para)
	{
	}

	/// <summary>
	/// Same merge as GotFriendList without the events. Instead it resets MenuFriend and
	/// MenuFriendIR before merging. After the rebuild it refreshes red points, ranks and the relay
	/// menu, and scrolls both friend menus to the player's own entry.
	/// </summary>
	private static void ResponseGetFriendList(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.NoError)
		{
			CSResGetFriendListPara stResGetFriendListPara = msg.stMsgPara.stResGetFriendListPara;
			if (ssUtil.IsSuccessfulResponse(stResGetFriendListPara.stResultInfo))
			{
				ssFriendData.m_LocalFriendListVer = stResGetFriendListPara.stNewVersion;
				// The menus are reset before the cached data changes, and refreshed only after
				// RebuildSortedFriendList, so they never display a half-merged list.
				if (MenuComponent<MenuFriend>.HasInstance)
				{
					MenuComponent<MenuFriend>.Instance.Reset();
				}
				if (MenuComponent<MenuFriendIR>.HasInstance)
				{
					MenuComponent<MenuFriendIR>.Instance.Reset();
				}
				if (stResGetFriendListPara.bByIncrement == 0)
				{
					ssFriendData.m_FriendList.Clear();
					ssFriendData.m_InGameFriendFlag.Clear();
					ssFriendFundData.m_FriendFundStatueList.Clear();
					ssFriendFundData.m_FriendFundGoldNumList.Clear();
					ssFriendRelayInfo.m_BindedFriendList.Clear();
				}
				for (int i = 0; i < (int)stResGetFriendListPara.wAddNum; i++)
				{
					uint dwUID = stResGetFriendListPara.astAddInfo[i].stVisibleInfo.dwUID;
					ssFriendData.m_FriendList[dwUID] = stResGetFriendListPara.astAddInfo[i].stVisibleInfo;
					ssFriendData.m_InGameFriendFlag[dwUID] = stResGetFriendListPara.astAddInfo[i].dwClientFriendFlag;
					ssFriendFundData.m_FriendFundStatueList[dwUID] = stResGetFriendListPara.astAddInfo[i].bFriendFundStatus;
					ssFriendFundData.m_FriendFundGoldNumList[dwUID] = stResGetFriendListPara.astAddInfo[i].dwFriendFundGoldNum;
					ssFriendData.m_TimeToNextGift[dwUID] = (float)stResGetFriendListPara.astAddInfo[i].wTimeToNextGift + Time.realtimeSinceStartup;
					if (!ssFriendData.m_FriendQQVipLevel.ContainsKey(dwUID))
					{
						ssFriendData.m_FriendQQVipLevel[dwUID] = (int)stResGetFriendListPara.astAddInfo[i].bQQVipFlag;
					}
					ssFriendData.m_PotraitURL[dwUID] = StringUtility.UTF8BytesToString(ref stResGetFriendListPara.astAddInfo[i].stVisibleInfo.szPlayerPotraitURL);
					if (stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay > 0u && ssUtil.GetCurrentServerTime() < (long)((ulong)stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay))
					{
						ssFriendRelayInfo.m_BindedFriendList[dwUID] = stResGetFriendListPara.astAddInfo[i].dwTimeToNextFriendRelay;
					}
				}
				for (int j = 0; j < (int)stResGetFriendListPara.wUpdateNum; j++)
				{
					uint dwUID2 = stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.dwUID;
					if (ssFriendData.m_FriendList.ContainsKey(dwUID2))
					{
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szName = ssFriendData.m_FriendList[dwUID2].szName;
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szPlayerPotraitURL = ssFriendData.m_FriendList[dwUID2].szPlayerPotraitURL;
						stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.bGender = ssFriendData.m_FriendList[dwUID2].bGender;
						ssFriendData.m_FriendList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo;
						ssFriendData.m_InGameFriendFlag[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwClientFriendFlag;
						ssFriendData.m_PotraitURL[dwUID2] = StringUtility.UTF8BytesToString(ref stResGetFriendListPara.astUpdateInfo[j].stVisibleInfo.szPlayerPotraitURL);
						if (!ssFriendData.m_FriendQQVipLevel.ContainsKey(dwUID2))
						{
							ssFriendData.m_FriendQQVipLevel[dwUID2] = (int)stResGetFriendListPara.astUpdateInfo[j].bQQVipFlag;
						}
						ssFriendFundData.m_FriendFundStatueList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].bFriendFundStatus;
						ssFriendFundData.m_FriendFundGoldNumList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwFriendFundGoldNum;
						if (stResGetFriendListPara.astUpdateInfo[j].dwTimeToNextFriendRelay > 0u)
						{
							ssFriendRelayInfo.m_BindedFriendList[dwUID2] = stResGetFriendListPara.astUpdateInfo[j].dwTimeToNextFriendRelay;
						}
					}
				}
				for (int k = 0; k < (int)stResGetFriendListPara.wDelNum; k++)
				{
					ssFriendData.m_FriendList.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendData.m_InGameFriendFlag.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendFundData.m_FriendFundStatueList.Remove(stResGetFriendListPara.DelUID[k]);
					ssFriendFundData.m_FriendFundGoldNumList.Remove(stResGetFriendListPara.DelUID[k]);
				}
				ssFriendData.RebuildSortedFriendList();
				if (MenuComponent<MenuFriend>.HasInstance)
				{
					MenuComponent<MenuFriend>.Instance.RefreshSocialButtonRedPoint();
				}
				if (MenuComponent<MenuTopNav>.HasInstance)
				{
					MenuComponent<MenuTopNav>.Instance.RefreshRedPoint();
				}
				if (MenuComponent<MenuLobby>.HasInstance)
				{
					MenuComponent<MenuLobby>.Instance.RefreshSocialButtonRedPoint();
				}
				if (MenuComponent<MenuLobbyRank>.HasInstance)
				{
					MenuComponent<MenuLobbyRank>.Refresh();
				}
				ssFriendData.m_TimeToReflashFriendList = stResGetFriendListPara.dwTimeToClear;
				if (stResGetFriendListPara.bNeedWeekSummary == 1)
				{
					ssFriendData.m_SelfLastWeekRank = (int)stResGetFriendListPara.wLastWeekRank;
					ssFriendData.m_SelfLastWeekRankDF = (int)stResGetFriendListPara.wDFLastWeekRank;
					ssFriendData.m_SelfLastWeekRankStar = (int)stResGetFriendListPara.wStarLastWeekRank;
					ssFriendData.m_SelfLastWeekRankRelay = (int)stResGetFriendListPara.wRelayLastWeekRank;
					ssPlayerInfo.Instance.IsNeedShowWeekRank = true;
					if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
					{
						ssPlayerInfo.Instance.AddSingleTask(ssPlayerInfo.SingleTask.WeekRank);
					}
				}
				ssPlayerInfo.Instance.ActionAfterGetFriendList();
				ssFriendFundData.m_wRemainFriendFundNum = (ushort)stResGetFriendListPara.wRemainFriendFundNum;
				ssFriendFundData.m_wMaxFriendFundNum = (uint)stResGetFriendListPara.wMaxFriendFundNum;
				ssFriendFundData.m_dwMinFriendFundScore = stResGetFriendListPara.dwMinFriendFundScore;
				// The page is set and the menu refreshed before it is made visible and scrolled,
				// so the scroll targets the player's position in the rebuilt list.
				if (MenuComponent<MenuFriend>.HasInstance)
				{
					MenuComponent<MenuFriend>.Instance.SetSelfPage();
					MenuComponent<MenuFriend>.Refresh();
					if (MenuComponent<MenuFriend>.Instance.gameObject.active)
					{
						MenuComponent<MenuFriend>.Instance.Visable(true);
					}
					MenuComponent<MenuFriend>.Instance.ScrollFriend2SelfPos();
				}
				if (MenuComponent<MenuFriendIR>.HasInstance)
				{
					MenuComponent<MenuFriendIR>.Instance.SetSelfPage();
					MenuComponent<MenuFriendIR>.Refresh();
					if (MenuComponent<MenuFriendIR>.Instance.gameObject.active)
					{
						MenuComponent<MenuFriendIR>.Instance.Visable(true);
					}
					MenuComponent<MenuFriendIR>.Instance.ScrollFriend2SelfPos();
				}
				if (MenuComponent<MenuRelay>.HasInstance)
				{
					MenuComponent<MenuRelay>.Refresh();
				}
				ssFriendData.m_HasGotFriendList = true;
			}
			else
			{
				ssPlayerInfo.Instance.ActionAfterGetFriendList();
				if (stResGetFriendListPara.stResultInfo.wID == 10655)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(MenuSetting.ConnectLogout), null, Localization.instance.Get("Lanmeza_TokenInvalidRelogin"), new object[0]);
				}
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(stResGetFriendListPara.stResultInfo), new object[0]);
				}
			}
		}
		else if (!ssFriendData.m_HasGotFriendList)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(ssFriendData.DoRetryRetryGetFriendList), new MenuPopUp.DelegateOKCancelCallBack(ssFriendData.DoLogout), Localization.instance.Get(result.ToString()), new object[0]);
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()), new object[0]);
		}
	}

	/// <summary>
	/// Logout path from the load-failure popup; pause is cleared before logging out.
	/// </summary>
	private static void DoLogout()
	{
		ssGame.Instance.SetPause(false);
		ssPlayerInfo.Instance.Logout();
	}

	/// <summary>
	/// Retry from the load-failure popup goes through RequestGetFriendList, so a successful retry
	/// is handled by ResponseGetFriendList.
	/// </summary>
	private static void DoRetryRetryGetFriendList()
	{
		ssFriendData.RequestGetFriendList();
	}

	/// <summary>
	/// Predicts the rank for a new single-game score. It walks m_SortedFriendList (highest first),
	/// skips the player's own record, and counts friends scoring strictly more. It stops at the
	/// first friend at or below the score and returns that friend in info. For example, friends
	/// 900, 700, 400 and score 650 give rank 3, with info set to the 400 friend. If every friend is
	/// higher, info stays null.
	/// </summary>
	public static int GetScoreRank(long score, out PlayerVisibleBaseInfoForFriendList info)
	{
		int higherCount = 0;
		long scoreGap = 0L;
		int result = 0;
		info = null;
		for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
		{
			scoreGap = (long)ssFriendData.m_SortedFriendList[i].ullEnlareMaxSingleGameScoreThisWeek - score;
			if (ssFriendData.m_SortedFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0L)
				{
					higherCount++;
				}
				else if (scoreGap <= 0L)
				{
					info = ssFriendData.m_SortedFriendList[i];
					break;
				}
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// Same walk over m_SortedFighterFriendList, using this week's main weapon high score. The gap
	/// is taken as a uint difference cast to int. For example, a friend at 900 against score 650
	/// gives 250, which counts as higher.
	/// </summary>
	public static int GetScoreRankDF(long score, out PlayerVisibleBaseInfoForFriendList info)
	{
		int higherCount = 0;
		int scoreGap = 0;
		int result = 0;
		info = null;
		for (int i = 0; i < ssFriendData.m_SortedFighterFriendList.Count; i++)
		{
			scoreGap = (int)(ssFriendData.m_SortedFighterFriendList[i].stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore - (uint)score);
			if (ssFriendData.m_SortedFighterFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0)
				{
					higherCount++;
				}
				else if (scoreGap <= 0)
				{
					info = ssFriendData.m_SortedFighterFriendList[i];
					break;
				}
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// Same walk as GetScoreRank over m_SortedRelayFriendList, using the relay this-week best
	/// score.
	/// </summary>
	public static int GetScoreRankRelay(long score, out PlayerVisibleBaseInfoForFriendList info)
	{
		int higherCount = 0;
		long scoreGap = 0L;
		int result = 0;
		info = null;
		for (int i = 0; i < ssFriendData.m_SortedRelayFriendList.Count; i++)
		{
			scoreGap = (long)ssFriendData.m_SortedRelayFriendList[i].stRelayModeRecord.ullEnlareMaxScoreValueThisWeek - score;
			if (ssFriendData.m_SortedRelayFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0L)
				{
					higherCount++;
				}
				else if (scoreGap <= 0L)
				{
					info = ssFriendData.m_SortedRelayFriendList[i];
					break;
				}
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// One-based position of the player's record in m_SortedFriendList, or -1 with a warning when
	/// no entry matches ssPlayerInfo.ID.
	/// </summary>
	public static int GetSelfRank()
	{
		int result;
		for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
		{
			if (ssFriendData.m_SortedFriendList[i].dwUID == ssPlayerInfo.ID)
			{
				result = i + 1;
				return result;
			}
		}
		ssLogger.LogWarning("It's impossible, can't find self!!!!");
		result = -1;
		return result;
	}

	/// <summary>
	/// Same lookup in the item-race list, ordered by ItemRaceFriendComparer.
	/// </summary>
	public static int GetSelfRankIR()
	{
		int result;
		for (int i = 0; i < ssFriendData.m_SortedItemRaceFriendList.Count; i++)
		{
			if (ssFriendData.m_SortedItemRaceFriendList[i].dwUID == ssPlayerInfo.ID)
			{
				result = i + 1;
				return result;
			}
		}
		ssLogger.LogWarning("It's impossible, can't find self!!!!");
		result = -1;
		return result;
	}

	/// <summary>
	/// Same lookup in the combat list; the player's record is always in this list even with zero
	/// combat ability.
	/// </summary>
	public static int GetSelfDWCombatRank()
	{
		int result;
		for (int i = 0; i < ssFriendData.m_SortedDWCombatInfoFriendList.Count; i++)
		{
			if (ssFriendData.m_SortedDWCombatInfoFriendList[i].dwUID == ssPlayerInfo.ID)
			{
				result = i + 1;
				return result;
			}
		}
		ssLogger.LogWarning("It's impossible, can't find self!!!!");
		result = -1;
		return result;
	}

	/// <summary>
	/// Finds up to three friends a new score overtakes. It walks the sorted list only down to the
	/// player's own record, so only friends ranked above the player's stored score are considered.
	/// Friends with a non-zero score at or below the new score are collected. For example, [A 900,
	/// B 700, self 500, C 300] with score 800 counts A, collects B, stops at self, and returns rank
	/// 2.
	/// </summary>
	public static int GetSurpassList(long score, out List<PlayerVisibleBaseInfoForFriendList> friendList)
	{
		int higherCount = 0;
		long scoreGap = 0L;
		int result = 0;
		friendList = new List<PlayerVisibleBaseInfoForFriendList>();
		for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
		{
			scoreGap = (long)ssFriendData.m_SortedFriendList[i].ullEnlareMaxSingleGameScoreThisWeek - score;
			if (ssFriendData.m_SortedFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0L)
				{
					higherCount++;
				}
				else if (scoreGap <= 0L && ssFriendData.m_SortedFriendList[i].ullEnlareMaxSingleGameScoreThisWeek != 0uL)
				{
					friendList.Add(ssFriendData.m_SortedFriendList[i]);
					if (friendList.Count >= 3)
					{
						break;
					}
				}
			}
			else
			{
				break;
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// Same scan as GetSurpassList without the three-friend cap. Each overtaken friend becomes a
	/// ScoreExceededFriendInfo carrying UID, name bytes and language.
	/// </summary>
	public static int GetSurpassTotalList(long score, out List<ScoreExceededFriendInfo> friendList)
	{
		int higherCount = 0;
		long scoreGap = 0L;
		int result = 0;
		friendList = new List<ScoreExceededFriendInfo>();
		for (int i = 0; i < ssFriendData.m_SortedFriendList.Count; i++)
		{
			scoreGap = (long)ssFriendData.m_SortedFriendList[i].ullEnlareMaxSingleGameScoreThisWeek - score;
			if (ssFriendData.m_SortedFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0L)
				{
					higherCount++;
				}
				else if (scoreGap <= 0L && ssFriendData.m_SortedFriendList[i].ullEnlareMaxSingleGameScoreThisWeek != 0uL)
				{
					ScoreExceededFriendInfo scoreExceededFriendInfo = new ScoreExceededFriendInfo();
					scoreExceededFriendInfo.dwFriendUID = ssFriendData.m_SortedFriendList[i].dwUID;
					scoreExceededFriendInfo.szFriendName = ssFriendData.m_SortedFriendList[i].szName;
					scoreExceededFriendInfo.bFriendLanguage = ssFriendData.m_SortedFriendList[i].bLanguage;
					friendList.Add(scoreExceededFriendInfo);
				}
			}
			else
			{
				break;
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// Relay version of GetSurpassList: at most three overtaken friends, scanning
	/// m_SortedRelayFriendList only above the player's own entry.
	/// </summary>
	public static int GetSurpassListRelay(long score, out List<PlayerVisibleBaseInfoForFriendList> friendList)
	{
		int higherCount = 0;
		long scoreGap = 0L;
		int result = 0;
		friendList = new List<PlayerVisibleBaseInfoForFriendList>();
		for (int i = 0; i < ssFriendData.m_SortedRelayFriendList.Count; i++)
		{
			scoreGap = (long)ssFriendData.m_SortedRelayFriendList[i].stRelayModeRecord.ullEnlareMaxScoreValueThisWeek - score;
			if (ssFriendData.m_SortedRelayFriendList[i].dwUID != ssPlayerInfo.ID)
			{
				if (scoreGap > 0L)
				{
					higherCount++;
				}
				else if (scoreGap <= 0L && ssFriendData.m_SortedRelayFriendList[i].stRelayModeRecord.ullEnlareMaxScoreValueThisWeek != 0uL)
				{
					friendList.Add(ssFriendData.m_SortedRelayFriendList[i]);
					if (friendList.Count >= 3)
					{
						break;
					}
				}
			}
			else
			{
				break;
			}
		}
		result = higherCount + 1;
		return result;
	}

	/// <summary>
	/// Counts friends whose dwLatestUnlockedStationID equals levelID.
	/// </summary>
	public static int GetFriendsPlayedLevel(uint levelID)
	{
		int count = 0;
		foreach (PlayerVisibleBaseInfoForFriendList current in ssFriendData.m_FriendList.Values)
		{
			if (current.dwLatestUnlockedStationID == levelID)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the UID of the first matching friend in dictionary enumeration order, or 0 when none
	/// matches.
	/// </summary>
	public static uint GetFriendUidPlayedLevel(uint levelID)
	{
		foreach (PlayerVisibleBaseInfoForFriendList current in ssFriendData.m_FriendList.Values)
		{
			if (current.dwLatestUnlockedStationID == levelID)
			{
				return current.dwUID;
			}
		}
		return 0u;
	}

	/// <summary>
	/// True only when that UID is in the map and its latest unlocked station equals levelID.
	/// </summary>
	public static bool IsFriendPlayingLevel(uint uid, uint levelID)
	{
		foreach (PlayerVisibleBaseInfoForFriendList current in ssFriendData.m_FriendList.Values)
		{
			if (uid == current.dwUID && current.dwLatestUnlockedStationID == levelID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Calls IsFriendPlayingLevel once per friend, each call scanning the whole map; for the same
	/// levelID the count equals GetFriendsPlayedLevel.
	/// </summary>
	public static int GetFriendNumPlayingLevel(uint levelID)
	{
		int count = 0;
		foreach (PlayerVisibleBaseInfoForFriendList current in ssFriendData.m_FriendList.Values)
		{
			if (ssFriendData.IsFriendPlayingLevel(current.dwUID, levelID))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Requests the player's combat info with a zero placeholder field; the loading overlay is
	/// released in ResGetPlayerCombatInfoPara.
	/// </summary>
	public static void ReqGetPlayerCombatInfoPara()
	{
		CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSG_REQ_GET_PLAYER_COMBAT_INFO);
		CSReqGetPlayerCombatInfoPara stCSReqGetPlayerCombatInfoPara = cSMsg.stMsgPara.stCSReqGetPlayerCombatInfoPara;
		stCSReqGetPlayerCombatInfoPara.bDummyData = 0;
		Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(ssFriendData.ResGetPlayerCombatInfoPara), null);
		MenuLoading.Create(string.Empty, new object[0]);
	}

	/// <summary>
	/// On success, and only outside a drift game, it stores the returned combat info in the
	/// player's base info. It also copies total and team ability into the player's entry in the
	/// combat list and re-sorts that list. Last it switches the garage to the drift-world rank
	/// view.
	/// </summary>
	private static void ResGetPlayerCombatInfoPara(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.NoError)
		{
			CSResGetPlayerCombatInfoPara stCSResGetPlayerCombatInfoPara = msg.stMsgPara.stCSResGetPlayerCombatInfoPara;
			if (ssUtil.IsSuccessfulResponse(stCSResGetPlayerCombatInfoPara.stResultInfo) && !ssGame.Instance.InDriftGame)
			{
				ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stDriftWorldCombatInfo = stCSResGetPlayerCombatInfoPara.stDriftWorldCombatInfo;
				// Only the player's own entry is updated here; friends' values change only through
				// a friend-list response and rebuild.
				foreach (PlayerVisibleBaseInfoForFriendList current in ssFriendData.m_SortedDWCombatInfoFriendList)
				{
					if (current.dwUID == ssPlayerInfo.ID)
					{
						current.stDriftWorldCombatRankInfo.dwTotalCombatAbility = stCSResGetPlayerCombatInfoPara.stDriftWorldCombatInfo.dwTotalCombatAbility;
						current.stDriftWorldCombatRankInfo.dwTeamCombatAbility = stCSResGetPlayerCombatInfoPara.stDriftWorldCombatInfo.dwTeamCombatAbility;
					}
				}
				ssFriendData.m_SortedDWCombatInfoFriendList.Sort(new Comparison<PlayerVisibleBaseInfoForFriendList>(ssFriendData.dwCombatFriendComparer));
				ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_RANK);
			}
		}
	}

	/// <summary>
	/// Requests recommended friends; the reply replaces m_RecommendedFriends in
	/// ResGetFriendRecommendation.
	/// </summary>
	public static void GetFriendRecommendation()
	{
		CSMsg cSMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSG_REQ_GET_RECOMMEND_FRIENDS);
		CSReqGetRecommendFriendsPara stCSReqGetRecommendFriendsPara = cSMsg.stMsgPara.stCSReqGetRecommendFriendsPara;
		stCSReqGetRecommendFriendsPara.bDunmyData = 0;
		Network.Instance.SendCSMsg(ref cSMsg, new CSMsgDelegate(ssFriendData.ResGetFriendRecommendation), null);
	}

	/// <summary>
	/// On success it replaces the recommendation list with at most bUIDNum entries. The loop also
	/// stops at the array length, so a count larger than astUIDList cannot index past it. The list
	/// is sorted by status and the menu refreshed if it is showing.
	/// </summary>
	private static void ResGetFriendRecommendation(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.NoError)
		{
			CSResGetRecommendFriendsPara stCSResGetRecommendFriendsPara = msg.stMsgPara.stCSResGetRecommendFriendsPara;
			if (ssUtil.IsSuccessfulResponse(stCSResGetRecommendFriendsPara.stResultInfo))
			{
				ssFriendData.m_RecommendedFriends.Clear();
				for (int i = 0; i < (int)stCSResGetRecommendFriendsPara.bUIDNum; i++)
				{
					if (i >= stCSResGetRecommendFriendsPara.astUIDList.Length)
					{
						break;
					}
					ssFriendData.m_RecommendedFriends.Add(stCSResGetRecommendFriendsPara.astUIDList[i]);
				}
				ssFriendData.m_RecommendedFriends.Sort(new Comparison<RecommendFriendInfo>(ssFriendData.compareRecommendedFriend));
				if (MenuFriendRecommendation.IsShow)
				{
					MenuFriendRecommendation.RefreshList();
				}
			}
		}
	}

	/// <summary>
	/// Orders by bStatus descending. For example, a.bStatus 1 and b.bStatus 3 give 2, so a is
	/// placed after b.
	/// </summary>
	private static int compareRecommendedFriend(RecommendFriendInfo a, RecommendFriendInfo b)
	{
		return (int)(b.bStatus - a.bStatus);
	}

	/// <summary>
	/// Applies for friendship unless the UID is the player's own. An existing friend or an earlier
	/// application gets a notice popup instead. Otherwise the UID is recorded in
	/// m_AlreadyAddFriendList before the request is sent, so a second tap shows the "already
	/// applied" notice.
	/// </summary>
	public static void AddFriend(uint dwUID)
	{
		if (dwUID != ssPlayerInfo.ID)
		{
			if (ssFriendData.m_FriendList.ContainsKey(dwUID))
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, (MenuPopUp.DelegateOKCancelCallBack)null, (MenuPopUp.DelegateOKCancelCallBack)null, string.Format(Localization.instance.Get("GuildAlreadyFriends"), new object[0]), new object[0]);
			}
			else if (ssMotorcadeData.m_AlreadyAddFriendList.Contains(dwUID))
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, (MenuPopUp.DelegateOKCancelCallBack)null, (MenuPopUp.DelegateOKCancelCallBack)null, string.Format(Localization.instance.Get("GuildAlreadyApply"), new object[0]), new object[0]);
			}
			else
			{
				ssMotorcadeData.m_AlreadyAddFriendList.Add(dwUID);
				ssMotorcadeData.ReqAddInGameFriend(dwUID);
			}
		}
	}
}
