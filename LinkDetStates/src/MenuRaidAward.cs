/*
 * Shows the awards of one raid level as a row of item prefabs and claims them from the server.
 * ShowAward stores the level and milestone index and clears earlier items through RebuildWidget.
 * It then creates one ItemRaidAward prefab per award under m_Grid, fills each one through
 * MenuRaidPreAward.FillAward, centres short rows and resets the scroll panel. OnGetAward sends the
 * claim request. On success, the response handler credits each award locally, refreshes the top
 * bars, gem data and raid menu, sets the milestone bit and destroys the menu; each error code gets
 * its own popup or action.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class MenuRaidAward : MenuComponent<MenuRaidAward>
{
	const float ClipSizeX = 540.0f;
	/// <summary>
	/// ScrollPanelStartPos uses these two values to put the panel and its clip back at x 0.
	/// </summary>
	const float PanelStartX = 0.0f;
	const float clipStartX = 0.0f;
	public UIAtlas m_AtlasThing;
	public UIAtlas m_AtlasGem;
	public UIAtlas m_AtlasPVPSkill;
	public UIGrid m_Grid;
	public UIPanel m_Panel;
	/// <summary>
	/// Owns the instantiated award rows; RebuildWidget destroys them and empties the list.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();	
	/// <summary>
	/// Stays null until ShowAward receives a non-null level; OnGetAward then only closes the menu.
	/// </summary>
	private RaidLevel raidLevelInfo;
	/// <summary>
	/// Milestone id sent in the claim request.
	/// </summary>
	private uint raidIndex;
	
	public float PosX = 192;
	
	public void ShowAward(RaidLevel m_RaidLevel, uint m_RaidIndex)
	{
		if(m_RaidLevel != null)
		{
			raidLevelInfo = m_RaidLevel;
			raidIndex = m_RaidIndex;
			// Clearing first means repeated ShowAward calls replace the rows instead of stacking
			// them.
			RebuildWidget();
			Transform obj =  gameObject.transform.FindChild("Center");
			if(obj)
			{
				// The offset is relative, so each call moves Center a further 100 units down.
				obj.localPosition = obj.localPosition + new Vector3(0,-100,0);;
			}
			
			Visable(true);
			// Indexes astAwards up to bAwardNum, so the level must hold at least that many
			// entries.
			for (int i = 0; i < m_RaidLevel.bAwardNum; i++)
			{
				GameObject objAward = Instantiate(Resources.Load("UI/Motorcade/ItemRaidAward")) as GameObject;
				m_ItemList.Add(objAward);
				
				Transform trans = objAward.transform;
				trans.parent = m_Grid.transform;
				trans.localScale = Vector3.one;
				// Scale and position are reset after reparenting so that m_Grid.Reposition lays
				// out every row from the same starting point.
				trans.localPosition = Vector3.zero;
				
				MenuRaidPreAward.AwardDate m_awardDate = new MenuRaidPreAward.AwardDate();
				// The prefab must contain these FG children, and the path strings must match its
				// hierarchy.
				m_awardDate.GemItem = trans.FindChild("FG/Award_GemItem").gameObject;
				m_awardDate.SkillItem = trans.FindChild("FG/Award_SkillsItemPVP").gameObject;
				m_awardDate.Thing = trans.FindChild("FG/Award_Thing").gameObject;
				m_awardDate.m_AwardName = trans.FindChild("FG/Label_Diamond").GetComponent<UILabel>();
				m_awardDate.m_AwardNum = trans.FindChild("FG/Label_Num").GetComponent<UILabel>();
				
				MenuRaidPreAward.FillAward(m_RaidLevel.astAwards[i], m_awardDate, m_AtlasGem, m_AtlasPVPSkill, m_AtlasThing);
			}
			m_Grid.Reposition();
			// Applies only to 1 or 2 rows. The grid x is -185 + 92.5 × (3 − n) and the clip width
			// is 180 × n: n = 1 gives x 0 and width 180, n = 2 gives x −92.5 and width 360. Three
			// or more rows keep the existing grid position and clip.
			if(m_Grid.transform.GetChildCount() < 3 && m_Grid.transform.GetChildCount() > 0 && m_Panel)
			{
				m_Grid.transform.localPosition = new Vector3(-185.0f + 92.5f * (3-m_Grid.transform.GetChildCount()), m_Grid.transform.localPosition.y, m_Grid.transform.localPosition.z);
				m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, m_Panel.clipRange.y, (60 * 3.0f) * m_Grid.transform.GetChildCount(), m_Panel.clipRange.w);
			}
			// Sets the panel x and clip x to 0 but keeps the clip width chosen above.
			ScrollPanelStartPos();
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GetRaidAwardError"));
		}

	}
	
	private void ScrollPanelStartPos()
	{
		m_Panel.transform.localPosition = new Vector3(PanelStartX, m_Panel.transform.localPosition.y, m_Panel.transform.localPosition.z);
		m_Panel.clipRange = new Vector4(clipStartX, m_Panel.clipRange.y, m_Panel.clipRange.z, m_Panel.clipRange.w);
	}
	
	/// <summary>
	/// Each row is detached before Destroy, which only takes effect at the end of the frame, so
	/// that Reposition no longer counts the rows.
	/// </summary>
	public override void RebuildWidget()
	{
		foreach (GameObject obj in m_ItemList)
		{
			if (obj)
			{
				obj.transform.parent = null;
			}
			GameObject.Destroy(obj);
		}
		
		m_ItemList.Clear();
		m_Grid.Reposition();
		
	}
	
	void OnGetAward()
	{
		if(raidLevelInfo != null)
		{
			ReqGetRaidAward();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
    void ReqGetRaidAward()
    {
        // The request carries the cached config version and the milestone id; ResGetRaidAward
        // receives the reply.
        CSMsg cs_msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_GET_GUILD_AWARD);
        CSReqGetGuildAward rpt = cs_msg.stMsgPara.stCSReqGetGuildAward;
        rpt.dwCfgVersion = ssMotorcadeData.m_dwVersion;
        rpt.dwMileStoneID = raidIndex;
                        
        Network.Instance.SendCSMsg(ref cs_msg, ResGetRaidAward, null);

        // The loading overlay stays up until ResGetRaidAward releases it.
        MenuLoading.Create("");
    }

    void ResGetRaidAward(CSMsgResult result, CSMsg msg)
    {
		// Released before any branch runs, so the overlay clears on success, on game errors and on
		// transport failure.
		MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Result_OK)
        {
            CSResGetGuildAward res = msg.stMsgPara.stCSResGetGuildAward;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            
			// The flags ensure each gem refresh runs at most once, however many gem awards there
			// are.
			bool bGemsData = false;
			bool bResourceData = false;
			//Add Award	
            for (int i = 0; i < raidLevelInfo.bAwardNum; i++)
            {
				ssMailData. AddAwardToMe(raidLevelInfo.astAwards[i]);

                if (raidLevelInfo.astAwards[i].bContentType == (byte)Protocol.ENMAWARDCONTENTTYPE.EACT_THING)
                {
                    SSRes.Thing thing = null;
                    // An award whose item id is missing from m_ThingData is still credited but
                    // triggers no gem refresh.
                    ssPlayerProfile.Instance.m_ThingData.TryGetValue(raidLevelInfo.astAwards[i].stContent.stItemValue.dwItemID, out thing);
                    if (thing != null)
                    {
                        if (thing.chType == (int)SSRes.THINGTYPE.THING_TYPE_GEM_LEVEL)
                        {
                            bGemsData = true;
                        }

                        if (thing.chType == (int)SSRes.THINGTYPE.THING_TYPE_GEM_ADVANCE_MATERIAL ||
                            thing.chType == (int)SSRes.THINGTYPE.THING_TYPE_GEM_EXP_MATERIAL ||
                            thing.chType == (int)SSRes.THINGTYPE.THING_TYPE_GEM_GOLD_KEY)
                        {
                            bResourceData = true;
                        }
                    }
                }
            }
            
            if(MenuLevelTopNav.HasInstance)
            {
                MenuLevelTopNav.Instance.RebuildWidget();
            }
            
            if(MenuComponent<MenuTopNav>.HasInstance)
            {
                MenuComponent<MenuTopNav>.Instance.RebuildWidget();
            }
			
			if(bGemsData)
			{
				GemsDataManager.Instance.GemsDataRequest();
			}
			if(bResourceData)
			{
				GemsDataManager.Instance.InitResourceData();
			}
			if(ssMotorcadeData.m_MyGuildInfo != null)
			{
				// Uses the server-returned milestone id. For example, milestone 3 ORs in 8. The
				// bit is set only when a guild is cached.
				ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo.dwAwardRecord |= 1u << (int)res.dwMileStoneID;
				if(MenuMotorcadeRaid.HasInstance)
				{
					MenuMotorcadeRaid.Instance.RebuildWidget();
				}
			}
			// The menu closes only on success; every error branch leaves it open.
			Destroy(gameObject);
			}
			else if(res.stResultInfo.wID == (uint)ENMERRORCODE.ERR_DEFAULT_CFG_ALL)
			{
                // A config error shows a popup whose callback is ResetToMainMenu on this object,
                // which logs the player out.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, gameObject, "ResetToMainMenu", string.Empty, Localization.instance.Get("GuildCfgError"));
			}
			else if(res.stResultInfo.wID == (uint)ENMERRORCODE.ERR_GEMMANAGER_NOT_ENOUGH_UNLOCK)
	    	{
		 		GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(res.stResultInfo.wID));
	    	}
			else if(res.stResultInfo.wID == (uint)ENMERRORCODE.ERR_GUILD_NOT_EXIST)
			{
				if(ssMotorcadeData.m_MyGuildInfo != null)
				{
					// The guild is gone, so the cached guild id is zeroed and the popup's callback
					// returns to the garage home.
					ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID = 0;
				}
				MenuPopUp.Create(MenuPopUp.eStyle.Done, MenuComponent<MenuMotorcadeTop>.Instance.OnBackToGarage, null, Localization.instance.Get("QuitGuildSuccess"));
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
			}
        }
        else
        {
            // Reached when the request itself failed rather than the game logic.
            Network.Instance.DefaultErrorHandler();
        }
    }
	
	
	void OnClose()
	{
		Destroy(gameObject);
	}
	
	public void ResetToMainMenu()
    {
        ssPlayerInfo.Instance.Logout();
    }
}
