/*
 * Shows last week's ranking of friends and the player by best single-game score, or a crown screen
 * when the player placed 1 to 3. ShowWeekResult stores the player's rank and makes the menu
 * visible, and RebuildWidget picks either the crown or the list. ShowWeekRank builds and sorts the
 * scores, fills up to four rows from the ItemWeekRank prefab through FillFriend and FillSelf, and
 * sends a request to clear last week's rank. ResponseClearLastWeekRank counts a gold, silver or
 * bronze crown for ranks 1 to 3 and re-enables the confirm button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuWeekResult : MenuComponent<MenuWeekResult>
{
	public UIGrid m_Grid;
	public UIPanel m_Panel;

	public GameObject ConfirmBtn;

	
	public struct ScoreSort
	{
		public int ID;
		public long Score;
	};
	
	/// <summary>
	/// Sorts by descending Score, so the highest score comes first; equal scores compare as 0.
	/// </summary>
	public class ScoreCompare : IComparer<ScoreSort>
	{
		public int Compare(ScoreSort x,ScoreSort y)
		{
			long result = x.Score - y.Score;
		
			if(result > 0)
				return -1;
			else if(result == 0)
				return 0;
			else
				return 1;
		}
	};
	
	private int lastSelfRank;

	List<GameObject> list;
	
	/// <summary>
	/// rank is zero-based. Ranks 0 to 2 set sprite FriendCrown0 to FriendCrown2 on RankMask; e.g.
	/// rank 1 shows "FriendCrown1" with label "2". From rank 3 on, RankMask is hidden and only the
	/// number label shows.
	/// </summary>
	private void SetRank(GameObject obj, int rank)
	{
		if(rank<3)
		{
			obj.transform.Find("RankMask").GetComponent<UISprite>().spriteName = "FriendCrown" + rank;
			obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank+1).ToString();
		}
		else
		{
			obj.transform.Find("Rank").gameObject.SetActiveRecursively(true);
			obj.transform.Find("Rank").GetComponent<UILabel>().text = (rank+1).ToString();
			obj.transform.Find("RankMask").gameObject.SetActiveRecursively(false);
		}

	}
	
	/// <summary>
	/// An ID missing from m_FriendList gets no row, so the grid just has fewer rows.
	/// </summary>
	private void FillFriend(uint id, int rank, long sortScore)
	{		
		if(!ssFriendData.m_FriendList.ContainsKey(id))
		   return;

		Protocol.PlayerVisibleBaseInfoForFriendList friend = ssFriendData.m_FriendList[id];
		
		GameObject item = Instantiate(Resources.Load("UI/Normal/ItemWeekRank")) as GameObject;
		item.transform.parent = m_Grid.transform;
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = Vector3.zero;
		item.name = sortScore.ToString();
		
		
		item.transform.FindChild("Name").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref friend.szName);
		
		item.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
		item.transform.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)(friend.ullEnlareMaxSingleGameScoreLastWeek));
		item.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName = friend.dwMaxSingleGameScoreVehicleLastWeek.ToString();
		item.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();		
		
		// The vehicle from the best game indexes the profile's m_VehicleData, and its chRate and
		// bVehicleType pick the class sprite. E.g. rate 2 gives "FriendClass2", "FriendClassR2"
		// for a red car, or "FriendClassT2" for a golden one.
		sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[friend.dwMaxSingleGameScoreVehicleLastWeek].chRate;
		Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[friend.dwMaxSingleGameScoreVehicleLastWeek].bVehicleType;

		string classStr = "FriendClass" + rate;
		
		if(type == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_REDCAR)
		{
			classStr = "FriendClassR" + rate;
		}
		else if(type == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_GOLDEN)
		{
			classStr = "FriendClassT" + rate;
		}
		
		item.transform.FindChild("Class").GetComponent<UISprite>().spriteName = classStr;
		
		//Display the portrait
		UITexture icon = item.transform.FindChild("Portrait").GetComponent<UITexture>();
		ssFriendData.m_PotraitURL[friend.dwUID] = StringUtility.UTF8BytesToString(ref friend.szPlayerPotraitURL);
		ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref friend.szPlayerPotraitURL), friend.dwUID, ref icon);
		

		//Display the vip crown
		if(friend.bVipLevel == 0)
		{
			item.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);
		}

		//QQ黄钻
		UISprite QQLevel = null;
		Transform transQQLevel = item.transform.Find("Icon_QQVip");
		// The Icon_QQVip child is optional; when it exists it is shown only for a level above 0.
		if(transQQLevel != null)
		{
			QQLevel = transQQLevel.GetComponent<UISprite>(); 
		}
		
		if (null != QQLevel)
		{
			int QQVipLev= ssUtil.GetQQVipLevelByUID(friend.dwUID); 
			QQLevel.spriteName = ssUtil.GetQQVipSpriteName(QQVipLev);
			QQLevel.gameObject.SetActive(QQVipLev>0);
		}
		
		SetRank(item, rank);
	}

	private void FillSelf(int rank, long sortScore)
	{
		Protocol.PlayerVisibleBaseInfo playerinfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		// Adds no row when the player had no score last week.
		if(playerinfo.ullEnlareMaxSingleGameScoreLastWeek == 0)
			return;
		
		GameObject item = Instantiate(Resources.Load("UI/Normal/ItemWeekRank")) as GameObject;
		item.transform.parent = m_Grid.transform;
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = Vector3.zero;
		item.name = sortScore.ToString();
		item.transform.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
		item.transform.FindChild("Score").gameObject.SetActiveRecursively(true);
		item.transform.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)(playerinfo.ullEnlareMaxSingleGameScoreLastWeek));
		item.transform.FindChild("CarIcon").GetComponent<UISprite>().spriteName = playerinfo.dwMaxSingleGameScoreVehicleLastWeek.ToString();
		item.transform.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
		
		sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[playerinfo.dwMaxSingleGameScoreVehicleLastWeek].chRate;
		Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[playerinfo.dwMaxSingleGameScoreVehicleLastWeek].bVehicleType;

		string classStr = "FriendClass" + rate;
		
		if(type == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_REDCAR)
		{
			classStr = "FriendClassR" + rate;
		}
		else if(type == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_GOLDEN)
		{
			classStr = "FriendClassT" + rate;
		}
		
		item.transform.FindChild("Class").GetComponent<UISprite>().spriteName = classStr;
		
		//Display the portrait
		UITexture icon = item.transform.FindChild("Portrait").GetComponent<UITexture>();
		ssFriendData.m_PotraitURL[playerinfo.stID.dwUID] = StringUtility.UTF8BytesToString(ref playerinfo.szPlayerPotraitURL);
		ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref playerinfo.szPlayerPotraitURL), playerinfo.stID.dwUID, ref icon);
		
		//Display VIP
		if(ssVipData.m_VipLevel == 0)
		{
			item.transform.FindChild("VIP").gameObject.SetActiveRecursively(false);
		}
		
		//QQ黄钻
		UISprite QQLevel = null;
		Transform transQQLevel = item.transform.Find("Icon_QQVip");
		if(transQQLevel != null)
		{
			QQLevel = transQQLevel.GetComponent<UISprite>(); 
		}
		
		if (null != QQLevel)
		{
			int QQVipLev= ssUtil.GetQQVipLevelByUID(playerinfo.stID.dwUID); 
			QQLevel.spriteName = ssUtil.GetQQVipSpriteName(QQVipLev);
			QQLevel.gameObject.SetActive(QQVipLev>0);
		}
		
		SetRank(item, rank);
	}

	private void ShowCrown()
	{
		GameObject obj = Instantiate(Resources.Load("UI/Normal/MenuCongratulation")) as GameObject;
		// The crown screen is parented to ViewGarage, so it stays active while RebuildWidget
		// deactivates this menu.
		obj.transform.parent = ViewGarage.Instance.transform;
		obj.transform.localPosition = ssUtil.ZeroVect;
		obj.transform.localScale = ssUtil.OneVect;
		
		WeekCrown crown = obj.GetComponent<WeekCrown>();
		// lastSelfRank is 1 to 3 on the RebuildWidget path that leads here.
		crown.Init(lastSelfRank);
	}

	public void ShowWeekRank()
	{
		//Build the score list
		Protocol.PlayerVisibleBaseInfo playerinfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo;
		List<ScoreSort> m_tmpList = new List<ScoreSort>();
		ScoreSort st;
		
		foreach(Protocol.PlayerVisibleBaseInfoForFriendList e in ssFriendData.m_FriendList.Values)
		{
			//Bugfix: Do not show the friend if his/her score is zero
			if(e.ullEnlareMaxSingleGameScoreLastWeek > 0)
			{
				st.ID = (int)e.dwUID;
				// Scores are multiplied by 10 and the player's gets +1, so on a tie the player
				// sorts above friends; e.g. both at 500 become 5000 for the friend and 5001 for
				// the player.
				st.Score = (long)e.ullEnlareMaxSingleGameScoreLastWeek*10;
				m_tmpList.Add(st);
			}
		}
			
		st.ID = (int)ssPlayerInfo.ID;
		st.Score = (long)playerinfo.ullEnlareMaxSingleGameScoreLastWeek*10 + 1;
		// The player's entry is added only for a score above 0. st keeps the player's values, and
		// its Score is reused by FillSelf below.
		if(playerinfo.ullEnlareMaxSingleGameScoreLastWeek > 0)
		   m_tmpList.Add(st);
		
		//Sort
		m_tmpList.Sort(new ScoreCompare());

		// With no entries at all, the clear request is still sent and the menu closes without
		// being shown.
		if(m_tmpList.Count <= 0)
		{
			// clear the last week rank
			Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_FRIEND_REQ_CLEAR_LASTWEEK_RANK);
			Network.Instance.SendCSMsg(ref msg, ResponseClearLastWeekRank, null);
			MenuLoading.Create(Localization.instance.Get("RequreGetLastWeekRank"));

			
			OnClose();
			return;
		}
		
		base.gameObject.SetActiveRecursively(true);

		//Set the confirm btn to disable to prevent duplicated clear response
		ConfirmBtn.SetActiveRecursively(false);

		//Fill the list
		if(lastSelfRank >= 4)
		{
			if(m_tmpList.Count < 4)
			{
				//Danger!
				ssLogger.LogWarning("What's wrong!!");
			}

			// Up to Mathf.Min(3, Count - 1) top entries go through FillFriend, then the player's
			// row is added with zero-based rank lastSelfRank - 1. E.g. with 5 entries and
			// lastSelfRank 7, rows 0 to 2 are friends and the player's label reads 7.
			for(int i = 0; i < Mathf.Min(3, m_tmpList.Count-1); i++)
			{
				uint id = (uint)m_tmpList[i].ID;
				FillFriend(id, i, m_tmpList[i].Score);
			}

			FillSelf(lastSelfRank - 1, st.Score);
		}
		else if(lastSelfRank == 0)
		{
			// Rank 0 lists up to four top entries through FillFriend only, and any ID missing from
			// m_FriendList yields no row.
			for(int i = 0; i < Mathf.Min(4, m_tmpList.Count); i++)
			{
				uint id = (uint)m_tmpList[i].ID;
				FillFriend(id, i, m_tmpList[i].Score);
			}
		}
		else
		{
			// For ranks 1 to 3, the player's entry within the top four is filled by FillSelf at
			// its sorted position, and the others by FillFriend.
			for(int i = 0; i < Mathf.Min(4, m_tmpList.Count); i++)
			{
				uint id = (uint)m_tmpList[i].ID;
				if(id == ssPlayerInfo.ID)
				{
					FillSelf(i, m_tmpList[i].Score);
				}
				else
				{
					FillFriend(id, i, m_tmpList[i].Score);
				}
			}
		}
		
		m_Grid.Reposition();
		// Reposition lays out the new rows, then the draggable panel is clamped so the list stays
		// within its bounds.
		m_Grid.transform.parent.GetComponent<UIDraggablePanel>().RestrictWithinBounds(true);

		// clear the last week rank
		Protocol.CSMsg clearmsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_FRIEND_REQ_CLEAR_LASTWEEK_RANK);
		Network.Instance.SendCSMsg(ref clearmsg, ResponseClearLastWeekRank, null);
		MenuLoading.Create(Localization.instance.Get("RequreGetLastWeekRank"));
	}
	
	public override void RebuildWidget()
	{
		// The crown path needs a rank of 1 to 3 and a nonzero score. It hides the list and sends
		// no clear request, which only ShowWeekRank sends.
		if(lastSelfRank > 0 && lastSelfRank <= 3 && ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScoreLastWeek>0)
		{
			gameObject.SetActiveRecursively(false);
			ShowCrown();
		}
		else
		{
			ShowWeekRank();
		}
	}

	public void ShowWeekResult(int lastSelfRank)
	{
		this.lastSelfRank = lastSelfRank;
		
		Visable(true);
	}
	
	private void ResponseClearLastWeekRank(CSMsgResult result, Protocol.CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		
		if(result == CSMsgResult.Success)
		{
			Protocol.CSResFriendClearLastWeekRankPara para = msg.stMsgPara.stResFriendClearLastWeekRankPara;
				
			if(ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// lastSelfRank 1, 2 or 3 adds one to the player's local gold, silver or bronze
				// week crown count; other ranks change nothing.
				switch(lastSelfRank)
				{
					case 1:
					{
						ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwWeekGoldCrownCount++;
					}
					break;
					case 2:
					{
						ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwWeekSilverCrownCount++;
					}
					break;
					case 3:
					{
						ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwWeekBronzeCrownCount++;
					}
					break;
					default:
						break;
				}
			}
			else
			{
				//A bad response from server
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
		
		//Enable confirm btn
		if(MenuComponent<MenuWeekResult>.HasInstance)
		{
			// OnClose may already have cleared the instance's Target and destroyed this object
			// before the reply arrives, so the button is re-enabled only when HasInstance holds.
			ConfirmBtn.SetActiveRecursively(true);
		}
	}
	
	private void OnClose()
	{
		// Clears the singleton's Target, restores the garage's current UI state and finishes the
		// current task before destroying the object.
		MenuComponent<MenuWeekResult>.mInstance.Target = null;
		ViewGarage.Instance.SetUIState(ViewGarage.m_CurrentUIState);

		ssPlayerInfo.Instance.FinishCurrentTask();
		NGUITools.Destroy(gameObject);
	}
}
