/*
 * Builds the garage's game-mode list. RebuildWidget clears the previous entries, instantiates one
 * prefab per offered mode into m_Grid, scrolls back to the start and resets the chosen mode to
 * normal racing. Each entry is named after its ItemType number, or that number plus 100 when a
 * client close tag locks it, and its button messages are redirected to this component. The On
 * handlers receive those clicks, set the static race mode and start mode, then switch ViewGarage
 * to the matching screen or start a game directly. During the start-game tutorial the rebuild also
 * points a tutorial hand at entry "0".
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class MenuGameModeSelect : MenuComponent<MenuGameModeSelect>
{
	
	/// <summary>
	/// Start values that Scroll2StartPos writes into the panel's x position and clip centre x.
	/// </summary>
	private const float panelStartX = -3;
	private const float clipStartX  =  0;
	
	public UIGrid m_Grid;
	public UIPanel m_Panel;
	
	/// <summary>
	/// The numeric values become entry names (for example "0" for normal, "3" for level), and the
	/// tutorial path in RebuildWidget finds the normal-mode entry by that name.
	/// </summary>
	enum ItemType
	{
		ITEMTYPE_NORMALMODE = 0,
		ITEMTYPE_RACEMODE,
		ITEMTYPE_RELAYMODE,
		ITEMTYPE_LEVELMODE,
		ITEMTYPE_STARMODE,
		ITEMTYPE_ARENAMODE,
	}
	
    List<GameObject> m_ItemList = new List<GameObject>();
	
	/// <summary>
	/// Detaching each entry before Destroy matters because Unity only destroys at the end of the
	/// frame. Without it, the m_Grid.Reposition that follows in RebuildWidget would still lay out
	/// the old entries.
	/// </summary>
	void Reset()
	{
		 foreach(GameObject obj in m_ItemList)
        {
            obj.transform.parent = null;
            Destroy(obj);
        }
        m_ItemList.Clear();
	}
	
	public override void RebuildWidget()
    {
        // The order of these calls is the order the entries are added to the grid; star and relay
        // entries are not built here.
        Reset();
		
		RebuildGameModeItem(ItemType.ITEMTYPE_NORMALMODE);
		RebuildGameModeItem(ItemType.ITEMTYPE_LEVELMODE);
        RebuildGameModeItem(ItemType.ITEMTYPE_RACEMODE);
        RebuildGameModeItem(ItemType.ITEMTYPE_ARENAMODE);
		
		
		m_Grid.Reposition();
		
		Scroll2StartPos();
		
		// Every rebuild also resets the network manager and restores the defaults of Normal start
		// mode and GM_RACING, so a mode chosen before leaving this screen does not carry over.
		if(irNetworkManager.HasInstance)
        {
            irNetworkManager.Instance.Reset();
        }
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = GameMode.GM_RACING;	
		
		if(UserTutorialView.currentUITutor == UserTutorialView.UITutor.STARTGAME)
        {
			// The tutorial targets the entry named "0" (ITEMTYPE_NORMALMODE) and expects a click
			// to send OnRacingMode to this menu. Renaming either breaks the tutorial step.
			GameObject Parent = GameObject.Find("MenuGameModeSelect(Clone)");
            UserTutorialView tp = UserTutorialView.initUITutorial(
				"ViewGarage"
				,"MenuGameModeSelect(Clone)/Anchor/UIPanelClip/UIGrid/0"
				,UserTutorialView.TutoType.BUTTON
				,Parent
				,"OnRacingMode"
			);
			tp.setBlackCurtain(null,0.7f);
			tp.setClickHand(0,0,-65);
			tp.setTipFrame(71,95,Localization.instance.Get("UITutorial_StartGameTips2"),0, -65);
        }
    }
	
	public void Scroll2StartPos()
    {
        // Sets the panel x and the clip centre x together, keeping y, z and w, so the scrolled
        // list shows from its first entry again.
        m_Panel.transform.localPosition = new Vector3(panelStartX, m_Panel.transform.localPosition.y, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(clipStartX, m_Panel.clipRange.y, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

	
	/// <summary>
	/// Each case loads its prefab, names it by type, hides the RealLock overlay and then applies
	/// the New/Hot markers. Modes with a close tag that is set get the lock look, and their name is
	/// raised by 100: a locked race entry becomes "101". Normal and level entries have no close-tag
	/// check, so they never show locked. If no GameObject results, nothing is parented or tracked.
	/// </summary>
	private void RebuildGameModeItem(ItemType type)
    {
        GameObject item = null;
        switch (type)
        {
            case ItemType.ITEMTYPE_STARMODE:
                item = Instantiate(Resources.Load("UI/Normal/ItemStarMode")) as GameObject;
				if( null!=item)
				{
				   item.name =  ((int)type).ToString();
				   item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
				   if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_MISSIONWINGAME_MODE_ENTRANCE))
				   {
				       ShowGameModeLock(item);
				       item.name =  ((int)(type + 100)).ToString();
				   }
				
					ShowNewHotTag(item,ENMVISIBLEFLAG.ENMVISIBLEFLAG_MISSIONWINGAME_MODE_NEWANDHOT);
				}
                break;
            case ItemType.ITEMTYPE_RELAYMODE:
                item = Instantiate(Resources.Load("UI/Normal/ItemRelayMode")) as GameObject;
				if( null!=item)
				{
                    item.name =  ((int)type).ToString();
				    item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
				    if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_RELAY_MODE_ENTRANCE))
				    {
				        ShowGameModeLock(item);
				        item.name =  ((int)(type + 100)).ToString();
				    }
				
					ShowNewHotTag(item,ENMVISIBLEFLAG.ENMVISIBLEFLAG_RELAY_MODE_NEWANDHOT);
				}
                break;
            case ItemType.ITEMTYPE_RACEMODE:
                item = Instantiate(Resources.Load("UI/Normal/ItemRaceMode")) as GameObject;
				if( null!=item)
				{
					item.name =  ((int)type).ToString();
				    item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
				    if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_RACING_MODE_ENTRANCE))
				    {
				        ShowGameModeLock(item);
				        item.name =  ((int)(type + 100)).ToString();
				    }
				
					ShowNewHotTag(item,ENMVISIBLEFLAG.ENMVISIBLEFLAG_RACING_MODE_NEWANDHOT);
				}
                break;
            case ItemType.ITEMTYPE_NORMALMODE:
                item = Instantiate(Resources.Load("UI/Ieod/ItemNormalMode")) as GameObject;
                if (null != item)
                {
                    item.name =  ((int)type).ToString();
				    item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
				
					ShowNewHotTag(item,ENMVISIBLEFLAG.ENMVISIBLEFLAG_ORDINARY_MODE_NEWANDHOT);
                }
                break;
            case ItemType.ITEMTYPE_LEVELMODE:
                item = Instantiate(Resources.Load("UI/Ieod/ItemLevelMode")) as GameObject;
                if (null != item)
                {
                    item.name = ((int)type).ToString();
                    item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
                    ShowNewHotTag(item, ENMVISIBLEFLAG.ENMVISIBLEFLAG_STATION_MODE_NEWANDHOT);
                }
                break;
            case ItemType.ITEMTYPE_ARENAMODE:
                item = Instantiate(Resources.Load("UI/Ieod/ItemArenaMode")) as GameObject;
                if (null != item)
                {
                    item.name =  ((int)type).ToString();
				    item.transform.Find("RealLock").gameObject.SetActiveRecursively(false);
				    if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_ARENA_MODE_ENTRANCE))
				    {
				        ShowGameModeLock(item);
				        item.name =  ((int)(type + 100)).ToString();
				    }
				
					// The arena entry reads the same New/Hot flag as the race entry.
					ShowNewHotTag(item,ENMVISIBLEFLAG.ENMVISIBLEFLAG_RACING_MODE_NEWANDHOT);
                }
                break;
            default:
                break;
        }

        if (null != item)
        {
            item.transform.parent        = m_Grid.transform;
            item.transform.localScale    = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // Pointing every UIButtonMessage at this object makes clicks arrive as OnRacingMode,
            // OnLevelMode and so on in this component. Adding the entry to m_ItemList lets Reset
            // destroy it on the next rebuild.
            UIButtonMessage[] uiMsg = item.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage msg in uiMsg)
            {
                msg.target = gameObject;
            }
            m_ItemList.Add(item);
        }
    }
	
	private void ShowGameModeLock(GameObject obj)
	{
		// A locked entry loses its button, gets a grey cover and shows RealLock. The matching
		// click handlers also recheck the close tag.
		obj.transform.Find("Mode/Parent/Button").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Mode/Parent/Cover").GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
		obj.transform.Find("RealLock").gameObject.SetActiveRecursively(true);
	}
	
	private void ShowNewHotTag(GameObject obj, ENMVISIBLEFLAG type)
	{
		// The Hot and New markers are hidden separately. The shared effect object is hidden only
		// when neither flag is set.
		if( !ssUtil.CheckHotTag(type))
			obj.transform.Find("Mode/Parent/Hot").gameObject.SetActiveRecursively(false);
		if( !ssUtil.CheckNewTag(type))
			obj.transform.Find("Mode/Parent/New").gameObject.SetActiveRecursively(false);
		if(!ssUtil.CheckHotTag(type) && !ssUtil.CheckNewTag(type))
		    obj.transform.Find("Mode/FXliugang").gameObject.SetActiveRecursively(false);
	}
	
	void OnRelayMode()
	{
		// The same close tag that locks the entry makes this click do nothing. When the mode is
		// open, it picks relay, opens the team screen and saves the mode under the "GameMode"
		// preference.
		if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_RELAY_MODE_ENTRANCE) )
		    return;
		
	    ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = GameMode.GM_RELAY;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.VEHICLE_TEAM);
		PlayerPrefs.SetInt("GameMode",(int)ssPlayerInfo.m_RaceMode);
	}
	
	void OnStarMode()
	{
		if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_MISSIONWINGAME_MODE_ENTRANCE) )
		    return;
		
	    // Unlike the other handlers, star mode starts a game straight away through
	    // ssGameData.RequestStartGame instead of changing the garage screen.
	    ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = GameMode.GM_STAR;
		PlayerPrefs.SetInt("GameMode",(int)ssPlayerInfo.m_RaceMode);
        ssGameData.RequestStartGame();
	}
	
	
	public void OnLevelMode()
	{
		TransScr.ReportEvent("btn_station_mode", true);		

        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = GameMode.GM_LEVEL;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
	}
	
	public void OnDelayLevelMode()
	{
		OnLevelMode();
		// Invoke finds OnDelaySelectFirstLevel by name 0.2 s after the screen switch. Renaming
		// that method breaks the call with no compile error.
		Invoke("OnDelaySelectFirstLevel",0.2f);
	}
	
	public void OnDelaySelectFirstLevel()
	{
		MenuSelectLevel.Instance.OnSelectFirstLevel();
	}
	
	void OnArenaMode()
	{
		if(ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_ARENA_MODE_ENTRANCE) )
		    return;
		
		// Arena mode only switches to the WORLD_PVP screen and leaves the race mode and start mode
		// as they are.
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP); 
	}

	
	public void OnRacingMode()
	{
		TransScr.ReportEvent("btn_classic_mode", true);

        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		
		ssPlayerInfo.m_RaceMode = GameMode.GM_RACING;		
		// Tells MenuChooseCar to return to this screen on back and to go on to the shop, which is
		// also opened now.
		MenuChooseCar.m_BackTo  = ViewGarage.UIState.GAME_MODE_SELECT;
		MenuChooseCar.m_Goto    = ViewGarage.UIState.SHOP;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
		PlayerPrefs.SetInt("GameMode",(int)ssPlayerInfo.m_RaceMode);
	}
	
    public void OnItemRaceMode()
    {
        TransScr.ReportEvent("btn_race_mode", true);
		// The event is reported before the close-tag check, so clicks on a closed mode are still
		// reported.
		if( ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_OFF_RACING_MODE_ENTRANCE))
		    return;
		
        ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
        ssPlayerInfo.m_RaceMode = GameMode.GM_ITEMRACING;

        // In item-race tutorial mode this sets the guide option flag, clears normal game data and
        // begins through WaitSubTireAnim. Otherwise it opens the friend selection screen for item
        // racing.
        if (irItemRaceTutorialMgr.bInTutorialMode)
        {
            ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.ItemRaceGuide, true);
            irItemRaceInfo.ClearNormalGameDataBeginIRMode();
            ssGameData.WaitSubTireAnim();
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_FRIEND_IR);
        }
    }
	
	void OnCheckRelayRule()
	{
		// Opens the relay rules page, whose address comes from the localization table.
		string url = Localization.instance.Get("NewRelayRuleURL");
        MenuWebView.Instance.ShowURL(url, false, false,false);
	}
}
