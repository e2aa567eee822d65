/*
 * Shows the monthly accumulated-login award panel and a vehicle-fragment exchange section beside
 * it. OnShowLoginAward stores the server's task info in paraAward, and SetAward rebuilds the grid
 * with one cell per day. Each cell shows whether that day is claimed, and a claim button appears
 * only on today's cell. Clicking a cell either sends the claim request or opens a detail menu. A
 * successful claim advances the cached index and calls OnShowLoginAward again. A month-mismatch
 * error instead fetches fresh config, which reopens the panel. m_isFirst survives these re-shows
 * until OnClose uses it to finish the caller's task.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuLoginAward : MenuComponent<MenuLoginAward>
{
	/// <summary>
	/// Cells per grid row; _SetPanelToStartPos turns an award index into a row count with integer
	/// division, so index 12 is row 2.
	/// </summary>
	private const int NumAwardPerLine = 5;
	/// <summary>
	/// Kept equal to startLocalY, so the clip offset computed as curPanelTotal - localY is 0 while
	/// the panel sits at its start position.
	/// </summary>
	private const float curPanelTotal = -49.6f;
	private const float startLocalY = -49.6f;
	public UIAtlas m_AtlasCar;
	public UIAtlas m_AtlasRacer;
	public UIAtlas m_AtlasThing;
	public UIAtlas m_AtlasGem;
	public UIAtlas m_AtlasPVPSkill;
	public UIAtlas m_AtlasFireSeed;
	public UILabel m_LoginNumber;
	public UILabel m_CurrentMonth;
	public UIPanel m_AwardListPanel;
	public UIGrid m_Grid;

	/// <summary>
	/// Cells instantiated by SetAward, tracked so RebuildWidget can destroy them before the next
	/// build.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();
	/// <summary>
	/// Last task info passed to OnShowLoginAward; null until then, and read by SetAward,
	/// OnReceiveAward and ReqGetAccLoginAward.
	/// </summary>
	private Protocol.MonthAccLoginTaskInfo paraAward;
	/// <summary>
	/// Set on every OnShowLoginAward call, even when the lobby is missing, so OnClose knows whether
	/// to finish the current task.
	/// </summary>
	private bool m_isFirst = false;
	private bool m_isNeedAutoCenter = false;

	public UILabel m_CarName;
	public UISprite m_CarIcon;
	public UISprite m_CarClass;
	public UILabel m_BtnText;
	public GameObject m_goProcess;
	public UIFilledSprite m_Progress;
	public UILabel m_FragNum;
	public GameObject m_goOpen;
	public GameObject m_goClose;
	public UILabel m_CloseTip;

	/// <summary>
	/// Clears all day cells, refreshes the exchange section and sets the day-count label from
	/// bCurAwardIdx, or 0 before any task info arrives. If the player-info view is active, it also
	/// closes its sketch camera; OnClose restores it.
	/// </summary>
	public override void RebuildWidget()
	{
		foreach (var item in m_ItemList)
		{
			// Unity destroys objects only at the end of the frame, so each cell is detached first;
			// otherwise the Reposition below would still lay out the dying children.
			if(item) item.transform.parent = null;
			Destroy (item);
		}
		m_ItemList.Clear();
		m_Grid.Reposition();

		RefreshVehicleExchangeInfo();
		
		//1-开服第几天登陆并领取了登陆奖励
		int index = 0;
		if(paraAward != null)
		{
			index = paraAward.bCurAwardIdx;
		}
		m_LoginNumber.text = string.Format(Localization.instance.Get("MenuLoginAward_Label_DownTile"), index);
		
		if (ViewGarage.Instance != null
		    && ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO
		    && MenuComponent<MenuPlayerInfo>.IsEnabled)
		{
			MenuPlayerInfo.Instance.CloseSketchCamera();
		}
	}
	
	/// <summary>
	/// Only works while the lobby exists. Without it, the panel closes at once, and OnClose then
	/// sees the isFirst value stored just above.
	/// </summary>
	public void OnShowLoginAward(Protocol.MonthAccLoginTaskInfo para, bool isFirst = false, bool isNeedAutoCenter = false)
	{	
		//不让大厅按钮闪烁
		m_isFirst = isFirst;
		if (MenuLobby.HasInstance)
		{			
			MenuLobby.Instance.SetPlayButtonEffects(false);
			
	    	m_isNeedAutoCenter = isNeedAutoCenter;
	    	// The panel becomes visible even when para is null, but cells are built only for
	    	// non-null info.
	    	Visable(true);
	    	paraAward = para;	    
		    if(paraAward != null)	
		    {
			    SetAward();
		    }	
		}
		else
		{
			OnClose();
		}
	}

	/// <summary>
	/// Rebuilds first so that a re-show after a claim does not duplicate cells. Cells before
	/// curIndex keep their claimed mark and later ones hide it. Example with curIndex 3 and bDayNum
	/// 30: cells 0–2 show Award_Get, cell 3 gets the claim button if bAlreadyTakenAwardToday is 0,
	/// and cells 4–29 show neither.
	/// </summary>
	void SetAward()
	{
		RebuildWidget();
		//服务器确定的index;
		//服务器还会返回是否领取了奖励
		//其中还包括月份信息
		int curIndex = paraAward.bCurAwardIdx;
		int curMonth;
		//本地，正计表，获得当天一号的星期几；
		int weekday = ssLoginAwardData.GetMonthAndDay(out curMonth);
		m_LoginNumber.text = string.Format(Localization.instance.Get ("MenuLoginAward_Label_DownTile"), curIndex);
		Debug.Log (m_LoginNumber.text);
		if(weekday != 0 && 0 <= paraAward.bDayNum)
		{
			m_CurrentMonth.text = Localization.instance.Get("MenuLoginAward_Label_MainTile");
			for (int i = 0; i < paraAward.bDayNum; i++)
			{
				GameObject item = GameObject.Instantiate(Resources.Load("UI/Normal/ItemLoginAward")) as GameObject;
				// The cell name is its day index; OnReceiveAward parses it back to find which day
				// was clicked.
				item.name = i.ToString();
				UIButtonMessage[] uibtnMsgs = item.GetComponentsInChildren<UIButtonMessage>();
				GameObject go = this.gameObject;
				// Every button in the cell sends its message to this component, which is how
				// clicks reach OnReceiveAward.
				for(int j = 0, imax = uibtnMsgs.Length; j < imax; ++j) 
					uibtnMsgs[j].target = go;
								
				m_ItemList.Add(item);
				Transform tTran = item.transform;
				tTran.parent = m_Grid.transform;
				tTran.localScale = Vector3.one;
				// The position is reset here; the Reposition after the loop does the real layout
				// in grid order.
				tTran.localPosition = Vector3.zero;
								
				// astAwardInfo must hold at least bDayNum entries, because it is indexed by i.
				Protocol.AwardInfo awardInfo = paraAward.astAwardInfo[i];
               	FillBaseData(tTran, awardInfo);
                //根据天数设置成是否可领取，次要信息；
                if (i >= curIndex)
                {
                	tTran.FindChild("Award_Get").gameObject.SetActiveRecursively(false);
                }
                //领取按钮
                GameObject button = tTran.FindChild("ComMask_IconGet").gameObject;
                if (button != null)
                {
                    if (i == curIndex && paraAward.bAlreadyTakenAwardToday == 0)
                    {
                        button.SetActiveRecursively(true);
                    }
                    else
                    {
                        button.SetActiveRecursively(false);                    	
                    }
                }               
			}
			//定位至可领取的奖励
			if (m_isNeedAutoCenter)
			{
			// Scrolls the grid to today's cell; this needs a UICenterItemOnGrid component on the
			// grid object.
			m_Grid.GetComponent<UICenterItemOnGrid>().Recenter(curIndex);
			}
		}
		else
		{
			ssLogger.Log("Month and day is error！！！");
		}
		m_Grid.Reposition(); 
	
	}

	/// <summary>
	/// Scrolls the panel so the row holding index is in view, moving the clip region the opposite
	/// way so the visible window stays put. Indexes below 10 keep the start position. Indexes 10–25
	/// scroll by (index/5 − 1) rows, and indexes above 25, up to total, by (index/5 − 2) rows.
	/// Example with cellHeight 100 and index 12: localY = −49.6 + 100 = 50.4, and clip y = −49.6 −
	/// 50.4 = −100.
	/// </summary>
	private void _SetPanelToStartPos(UIPanel setPanel, int index, int total)
	{
		//position
		setPanel.GetComponent<UIDraggablePanel>().DisableSpring();
		float localY = startLocalY;
		if (index < 10)
		{
		}
		else if (index >= 10 && index <= 25)
        {			
            localY = startLocalY + m_Grid.cellHeight * (index / NumAwardPerLine - 1);
        }
        else if (index > 25 && index <= total)
        {          
			localY = startLocalY + m_Grid.cellHeight * (index / NumAwardPerLine - 2);
		}
		setPanel.transform.localPosition = new Vector3(setPanel.transform.localPosition.x, localY, setPanel.transform.localPosition.z);

        //MapPanelClipRegion(x，y，width，height)
       setPanel.clipRange = new Vector4(setPanel.clipRange.x,
                                               (curPanelTotal - localY),
                                                     setPanel.clipRange.z,
                                                      setPanel.clipRange.w); 
	}

    /// <summary>
    /// Fills one cell from an award. ssUtil supplies the icon name, count and types. The default
    /// Award_Thing holder shows the icon, while skill fragments switch to Award_SkillsItemPVP and
    /// gems, chips and materials switch to Award_GemItem. Every branch calls MakePixelPerfect to
    /// get the sprite's native size, then scales it per type; most types multiply that size, but
    /// skills set a fixed 58 or 55. A null icon name falls back to DefaultThingIcon.
    /// </summary>
    void FillBaseData(Transform trans, Protocol.AwardInfo awardInfo)
    {
        //设置奖品图标
        Protocol.ENMAWARDCONTENTTYPE awardType;
        SSRes.THINGTYPE thingType;
        int num;
        //根据类型返回icon名
        string iconNameString = ssUtil.GetAwardTypeAndCount(awardInfo, out num, out awardType, out thingType);

        //获得该类型装备框
        Transform AwardType = trans.FindChild("Award_Type"); //图标框
        Transform Award_GemItem = AwardType.FindChild("Award_GemItem");
        Transform Award_Things = AwardType.FindChild("Award_SkillsItemPVP");
        Transform Award_Thing = AwardType.FindChild("Award_Thing");
        // Both alternative holders start hidden, so only a branch that needs one turns it on.
        Award_GemItem.gameObject.SetActiveRecursively(false);
        Award_Things.gameObject.SetActiveRecursively(false);
        UISprite uiAwardspriteicon = Award_Thing.FindChild("Icon").GetComponent<UISprite>();        
        
        if (iconNameString != null)
        {
        switch (awardType)
        {
            case Protocol.ENMAWARDCONTENTTYPE.ACWCT_ITEM://Protocol.Thing
                switch (thingType)
                {
                    case SSRes.THINGTYPE.THING_SKILL:
                        // Skill fragments use the PVP skill atlas in their own holder; other
                        // skills stay in Award_Thing.
                        if (irPVPSkillData.IsSkillFrag(awardInfo.stContent.stItemValue.dwItemID))
                        {
                            Award_Thing.gameObject.SetActiveRecursively(false);
                            Award_Things.gameObject.SetActiveRecursively(true);
                            uiAwardspriteicon = Award_Things.FindChild("Icon").GetComponent<UISprite>();
                            uiAwardspriteicon.atlas = m_AtlasPVPSkill;
                            uiAwardspriteicon.spriteName = iconNameString;
                            uiAwardspriteicon.MakePixelPerfect();                            
                            uiAwardspriteicon.transform.localScale = new Vector3(58,58,1);
                        }
                        else
                        {
                            uiAwardspriteicon.atlas = m_AtlasThing;
                            uiAwardspriteicon.spriteName = iconNameString;
                            uiAwardspriteicon.MakePixelPerfect();
                            uiAwardspriteicon.transform.localScale = new Vector3(55,55,1);
                        }
                        break;
                    case SSRes.THINGTYPE.THING_MEDAL:
                        uiAwardspriteicon.atlas = m_AtlasThing;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.4f,0.4f,1), uiAwardspriteicon.transform.localScale);
                        break;
                    case SSRes.THINGTYPE.THING_RACER:
                        uiAwardspriteicon.atlas = m_AtlasRacer;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localPosition = new Vector3(0, -8, 7);
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.8f,0.8f,1), uiAwardspriteicon.transform.localScale);
                        break;
                    case SSRes.THINGTYPE.THING_VEHICLE:
                        uiAwardspriteicon.atlas = m_AtlasCar;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localPosition = new Vector3(0, -8, 7);
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.9f,0.9f,1), uiAwardspriteicon.transform.localScale);
                        break;
					case SSRes.THINGTYPE.THING_PLAYERHEAD:
                        uiAwardspriteicon.atlas = m_AtlasCar;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localPosition = new Vector3(0, -8, 7);
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.6f,0.6f,1), uiAwardspriteicon.transform.localScale);
                        break;
                    case SSRes.THINGTYPE.THING_GameCoin:
                        uiAwardspriteicon.atlas = m_AtlasGem;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), uiAwardspriteicon.transform.localScale);
                        break;
                    case SSRes.THINGTYPE.THING_FIRESEED:
                    case SSRes.THINGTYPE.THING_FIRESEED_YOUNG:
                        uiAwardspriteicon.atlas = m_AtlasFireSeed;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1), uiAwardspriteicon.transform.localScale);
                        break;
                    case SSRes.THINGTYPE.THING_GEM:
                    case SSRes.THINGTYPE.THING_CHIP:
                    case SSRes.THINGTYPE.THING_METERIAL:
                    // These three types move to the gem holder, whose frame is tinted by quality
                    // further down.
                    Award_Thing.gameObject.SetActiveRecursively(false);
                    Award_GemItem.gameObject.SetActiveRecursively(true);
                    uiAwardspriteicon = Award_GemItem.FindChild("Icon").GetComponent<UISprite>();
                        uiAwardspriteicon.atlas = m_AtlasGem;
                        uiAwardspriteicon.spriteName = iconNameString;
                        uiAwardspriteicon.MakePixelPerfect();
                        uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), uiAwardspriteicon.transform.localScale);
                        break;
                }
                break;
            case Protocol.ENMAWARDCONTENTTYPE.ACWCT_COUNTERACCUMULATE_GIFT:
            case Protocol.ENMAWARDCONTENTTYPE.ACWCT_CHAPTER_GIFT:
            case Protocol.ENMAWARDCONTENTTYPE.ACWCT_ABMODE_GIFT:
            case Protocol.ENMAWARDCONTENTTYPE.ACWCT_ABMODE_PVE_GIFT:
                uiAwardspriteicon.atlas = m_AtlasThing;
                uiAwardspriteicon.spriteName = iconNameString;
                uiAwardspriteicon.MakePixelPerfect();
                uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), uiAwardspriteicon.transform.localScale);
                break;
            default:
                uiAwardspriteicon.atlas = m_AtlasThing;
                uiAwardspriteicon.spriteName = iconNameString;
                uiAwardspriteicon.MakePixelPerfect();
                uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.3f, 0.3f, 1), uiAwardspriteicon.transform.localScale);
                break;
        }
        }
        else
        {
            uiAwardspriteicon.atlas = m_AtlasThing;
            uiAwardspriteicon.spriteName = "DefaultThingIcon";
            uiAwardspriteicon.MakePixelPerfect();
            uiAwardspriteicon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), uiAwardspriteicon.transform.localScale);
        }

        // 设置数量信息
        string numString = "x" + num.ToString();
        if (awardType == Protocol.ENMAWARDCONTENTTYPE.ACWCT_ITEM)
        {
            byte itemType = awardInfo.stContent.stItemValue.bItemType;
            int itemValue = awardInfo.stContent.stItemValue.iItemValue;
            if (itemType == (byte)SSRes.AWARDTYPE.MONEY)
            {
                numString = "x" + itemValue.ToString();
            }
            else if (itemType == (byte)SSRes.AWARDTYPE.ENERGY)
            {
                numString = "x" + itemValue.ToString();
            }
            else if (itemType == (byte)SSRes.AWARDTYPE.SUPERCARD)
            {
                numString = string.Empty;
            }


        }
        UILabel uiNumlabel = trans.FindChild("Award_number").GetComponent<UILabel>();
        uiNumlabel.text = numString;

        //设置开球奖励边框
        if (iconNameString != null)
        {
        // Only chip, gem and material awards get quality colours, and all three were drawn in
        // Award_GemItem above. Chips take their quality from iExtraPara1, truncated to a byte.
        switch (thingType)
        {
            case SSRes.THINGTYPE.THING_CHIP:
                SetFrameworkColor(Award_GemItem, (byte)awardInfo.stContent.stItemValue.iExtraPara1);
                break;
            case SSRes.THINGTYPE.THING_GEM:
            case SSRes.THINGTYPE.THING_METERIAL:
                //这两种物品的额外参数不是品质，所以按物品ID取品质
                byte srcQuality = GemsDataManager.Instance.GetResourceQuality(awardInfo.stContent.stItemValue.dwItemID);
                SetFrameworkColor(Award_GemItem, srcQuality);
                break;
        }
        }
    }

	/// <summary>
	/// The clicked cell's name gives the day. If it does not parse, TryParse leaves tempIndex at 0,
	/// so day 0 is used. Today's unclaimed day sends the claim request; any other in-range day
	/// opens MenuLoginAwardInfo with that day's award.
	/// </summary>
	void OnReceiveAward(GameObject obj)
	{
		string indexString = obj.name;
		uint tempIndex;
		if(uint.TryParse(indexString, out tempIndex))
		{
			tempIndex = uint.Parse(indexString);		
		}
		if (0 <= tempIndex && tempIndex < paraAward.bDayNum)
		{
			if (MenuLoginAward.HasInstance)
			{	
				if (tempIndex == paraAward.bCurAwardIdx && paraAward.bAlreadyTakenAwardToday == 0)
				{	
					ReqGetAccLoginAward(paraAward.bCurAwardIdx);//天数索引为从零开始，站点显示为从1开始
				}
				else
				{
					MenuLoginAwardInfo tMenu = MenuComponent<MenuLoginAwardInfo>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuLoginAwardInfo", true);
					if (tMenu != null)
					{
						tMenu.OnShowLoginAward(paraAward.astAwardInfo[(int)tempIndex]);
					}
				}
			}
		}
		
	}
		
	/// <summary>
	/// Builds the claim message from paraAward, always for bCurAwardIdx. The value GetMonthAndDay
	/// returns is sent as bCruMonth, truncated to a byte. A loading overlay stays up until
	/// ResGetAccLoginAward releases it.
	/// </summary>
	public void ReqGetAccLoginAward(int index)
	{
		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSG_GETMONACCLOGINAWARD);
		Protocol.CSReqGetMonAccLoginAwardImplPara para = msg.stMsgPara.stReqGetMonAccLoginAwardImplPara;
		//发送本地表的月份日期
		int localDay;
		para.bCruMonth = (byte)ssLoginAwardData.GetMonthAndDay(out localDay);
		para.bCurAwardId = paraAward.bCurAwardIdx;		
				
		para.stCurAwardInfo = paraAward.astAwardInfo[paraAward.bCurAwardIdx];
		
		Network.Instance.SendCSMsg(ref msg, ResGetAccLoginAward);
		MenuLoading.Create(string.Empty);
	}

	/// <summary>
	/// The loading overlay is released before anything else, on every outcome. On success the award
	/// goes into mail data and both top navs are rebuilt. Chips trigger a full gem data request,
	/// while gems, materials and game coins reload resource data. The cached config is then
	/// advanced and the panel re-shown. Three error codes are handled: already claimed shows a
	/// popup, month mismatch shows a popup and refetches the config, and a full gem bag offers to
	/// extend it.
	/// </summary>
	public void ResGetAccLoginAward(CSMsgResult result, Protocol.CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.ECMR_OK)
		{
			Protocol.CSResGetMonAccLoginAwardImplPara para = msg.stMsgPara.stResGetMonAccLoginAwardImplPara;
			if(ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				bool isAccelerateCard = false, isNewTips = false;
				Protocol.AwardInfo awardInfo = para.stAwardInfo;
				ssMailData.AddAwardToMe(awardInfo);
				if (awardInfo.bContentType == (int)Protocol.ENMAWARDCONTENTTYPE.ACWCT_ITEM)
				{
					SSRes.Thing item = null;
					// Looks up the awarded item's type in the player's thing table; if it is
					// missing, neither follow-up refresh runs.
					ssPlayerProfile.Instance.m_ThingData.TryGetValue(awardInfo.stContent.stItemValue.dwItemID, out item);

					if (item != null)
					{
						if (item.chType == (int)SSRes.THINGTYPE.THING_CHIP)
						{
							isAccelerateCard = true;
						}

						if ((item.chType == (int)SSRes.THINGTYPE.THING_GEM) || (item.chType == (int)SSRes.THINGTYPE.THING_METERIAL) || (item.chType == (int)SSRes.THINGTYPE.THING_GameCoin))
						{
							isNewTips = true;
						}
					}
					
				}
                if (MenuLevelTopNav.HasInstance)
                {
                    MenuLevelTopNav.Instance.RebuildWidget();
                }
				
                if (MenuTopNav.HasInstance)
                {
                    MenuTopNav.Instance.RebuildWidget();
                }

                if (isAccelerateCard)
				{
					GemsDataManager.Instance.GemsDataRequest();
				}
				
				if (isNewTips)
				{
					GemsDataManager.Instance.InitResourceData();
				}
				
				Protocol.MonthAccLoginTaskInfo taskInfo = ssLoginAwardData.GetLoginAwardCfg();
				if (taskInfo != null)
				{
					taskInfo.bAlreadyTakenAwardToday = para.bHasTakenMonthAward;
					//月日更新
					taskInfo.bCurAwardIdx++;
					ssLoginAwardData.SetLoginAwardCfg(taskInfo);					
					//重新显示
					OnShowLoginAward(taskInfo, m_isFirst);
				}
				
				//签到后刷新领取状态与签到天数控件
                if (MenuFriend.HasInstance)
                    MenuFriend.Instance.RebuildWidget();
			}
			else
			{
				if(para.stResultInfo.wID == (uint)Protocol.GAME_ERROR_CODE.ECODE_MONACCLOGINAWARD_RAWARDED)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get ("Error_HavenTakenAward"));
				}
				else if (para.stResultInfo.wID == (uint)Protocol.GAME_ERROR_CODE.ECODE_MONACCLOGINAWARD_DIFMONTHAND)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get ("DifMonthAccAwardError"));
					//在收到领取累签奖励失败：跨天消息返回时，发送cs_req_getglobcfgpara消息。从中获得新的跨月登陆奖励基本信息。然后进行覆盖
					RequestReqGetAccLoginCfg();
				}
				else if(para.stResultInfo.wID == (uint)Protocol.GAME_ERROR_CODE.ECODE_EXTEND_GEMBAGSIZE)
				{
					//扩展背包提示
					GemsDataManager.Instance.ExtendGemsBag(ssPlayerProfile.Instance.GetTipFormat(para.stResultInfo.wID));
				}
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}
	
	/// <summary>
	/// Requests global config with only bit 12 of the flag set. ResponseGetAccLoginCfg takes month
	/// login task info from the reply.
	/// </summary>
	public void RequestReqGetAccLoginCfg()
	{
		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSG_GETGLOBALCFGPARA);
		Protocol.CSReqGetGlobalCfgPara para = msg.stMsgPara.stCSReqGetGlobalCfgPara;
		para.ullFlag = 1ul << 12;
		Network.Instance.SendCSMsg(ref msg, ResponseGetAccLoginCfg);
		MenuLoading.Create(string.Empty);
	}
	
	/// <summary>
	/// Acts only when the reply succeeds and marks the month info for update. The four fields are
	/// copied into a new object, then stored and shown with auto-centering if bDayNum is nonzero;
	/// zero days shows an error popup. Re-showing passes isFirst false, so OnClose after this path
	/// does not finish the task.
	/// </summary>
	public void ResponseGetAccLoginCfg(CSMsgResult result, Protocol.CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if(result == CSMsgResult.ECMR_OK)
		{
			Protocol.CSResGetGlobalCfgPara para = msg.stMsgPara.stCSResGetGlobalCfgPara;
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo) && para.bNeedUpdateMonthAccLoginTaskInfo == 1)
			{	
				Protocol.MonthAccLoginTaskInfo cfgInfo = new Protocol.MonthAccLoginTaskInfo();
				cfgInfo.bAlreadyTakenAwardToday = para.stMonthAccLoginTaskInfo.bAlreadyTakenAwardToday;
		 		cfgInfo.astAwardInfo = para.stMonthAccLoginTaskInfo.astAwardInfo;
				cfgInfo.bCurAwardIdx = para.stMonthAccLoginTaskInfo.bCurAwardIdx;
				cfgInfo.bDayNum = para.stMonthAccLoginTaskInfo.bDayNum;
				
				if (cfgInfo.bDayNum != 0)
				{
				ssLoginAwardData.SetLoginAwardCfg(cfgInfo);
				//弹出累签奖励界面
				OnShowLoginAward(cfgInfo, false, true);
				}
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get ("ResponseGetAccLoginCfg_Error"));
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}

	private void OnShowTips()
	{
		MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get ("AccumulativeTips"));
	}
		
	/// <summary>
	/// When the panel was opened on first lobby entry, closing it finishes the current task, using
	/// the AD variant if the world changed. It then restores the sketch camera that RebuildWidget
	/// closed. Play-button effects come back only while MenuLoginTotal is not open. Finally the
	/// whole panel object is destroyed.
	/// </summary>
	public void OnClose()
	{				
		//首次进入大厅有奖品并点关闭
		if(m_isFirst)
		{
			if(ssPlayerInfo.HasChangeWorld)
			{
				ssPlayerInfo.Instance.FinishCurrentADTask();
			}
			else
			{
				ssPlayerInfo.Instance.FinishCurrentTask();
			}
		}
				
		if (ViewGarage.Instance != null
		    && ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO
		    && MenuComponent<MenuPlayerInfo>.IsEnabled)
		{
			MenuPlayerInfo.Instance.RestoreSketchCamera();
		}
		if (MenuLobby.IsEnabled && !MenuComponent<MenuLoginTotal>.IsEnabled)
		{
			//离开后，恢复备赛按钮闪烁
			MenuLobby.Instance.SetPlayButtonEffects(true);
		}
		
		Destroy(gameObject);
	}
	
	
	
    /// 碎片兑换相关的逻辑
    
    //初始化,对兑换碎片组件进行
    private void RefreshVehicleExchangeInfo()
    {
		m_goOpen.SetActiveRecursively(false);
		m_goClose.SetActiveRecursively(false);
		uint curCID = ssVehicleFragmentData.GetCurrentExchangeVehicle();
		if (curCID > 0 && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ECTCT_VEHICLE_FRAGMENT_CHANGE))
		{
			//活动开启
			m_goOpen.SetActiveRecursively(true);
			RefreshVehicleInfo(curCID);
			RefreshButtonState();
		
			m_FragNum.text = ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum+"/"+ssVehicleFragmentData.m_VehicleFragmentGoal;
			if (ssVehicleFragmentData.m_VehicleFragmentGoal > 0)
			{				
				m_Progress.fillAmount = (float)ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum/(float)ssVehicleFragmentData.m_VehicleFragmentGoal;
			}
		}
		else
		{
			//活动关闭
			m_goClose.SetActiveRecursively(true);			
			m_CloseTip.text = Localization.instance.Get("FragExchangeCloseTip");
		}
    }
    
    //刷新兑换最新车辆信息
    private void RefreshVehicleInfo(uint cid)
    {
		m_CarIcon.spriteName = cid.ToString();
		m_CarIcon.MakePixelPerfect();
		SSRes.VehicleParam param = null;
		if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(cid, out param))
		{
			sbyte rate = param.chRate;
			Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)param.bVehicleType;
			string classString = "FriendClass" + rate;
			if (type == Protocol.VEHICLE_TYPE.VEHICLET_R)
				classString = "FriendClassR" + rate;
			else if (type == Protocol.VEHICLE_TYPE.VEHICLET_T)
				classString = "FriendClassT" + rate;
			m_CarClass.spriteName = classString;
		}
		m_CarName.text = Localization.instance.Get("Thing_Name_"+cid);
    }
    
    //刷新兑换按钮的状态
    private void RefreshButtonState()
    {
    	if (ssVehicleFragmentData.IsVehicleExchanged())
    	{
    		m_BtnText.text = Localization.instance.Get("HaveExchanged");
    		m_goProcess.SetActiveRecursively(false);
    		return;
    	}
    	
    	if (ssVehicleFragmentData.IsFragFull())
    		m_BtnText.text = Localization.instance.Get("CanExchange");
    	else
    		m_BtnText.text = Localization.instance.Get("CollectingFragment");    	
    }
    
    //查看已兑换的车
    private void OnView()
    {
    	// Goes to the garage only when the player owns the exchange vehicle; otherwise a version
    	// error popup is shown.
    	uint cid = ssVehicleFragmentData.GetCurrentExchangeVehicle();
    	if (cid > 0 && ssPlayerProfile.Instance.m_VehicleData.ContainsKey(cid))
    	{
    		// Destroy runs at the end of the frame, so the car selection and state change below
    		// still execute after closing.
    		OnClose();
			Garage.Instance.SelectCar(cid);
	    	ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
		}	
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get ("ExchangeVersionError"));
		}
    }

    /// <summary>
    /// Tints the background and both frame sprites of an award holder by quality, using
    /// GemsDataManager's colours. The holder must have children named Background, FrameDown and
    /// FrameUp.
    /// </summary>
    public static void SetFrameworkColor(Transform Award, byte quality)
    {
        UISlicedSprite backgroundSprite = Award.FindChild("Background").GetComponent<UISlicedSprite>();
        UISlicedSprite frameworkSpriteDown = Award.FindChild("FrameDown").GetComponent<UISlicedSprite>();
        UISlicedSprite frameworkSpriteUp = Award.FindChild("FrameUp").GetComponent<UISlicedSprite>();

        backgroundSprite.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
        frameworkSpriteDown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        frameworkSpriteUp.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
    }

}
