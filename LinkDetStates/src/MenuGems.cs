/*
 * Drives the garage's gem screen: a scrolling list of the player's owned cars, and four gem slots
 * for the selected car, with side panels switched by a small state machine. RebuildWidget rebuilds
 * the car list and restores or picks the selected car. OnCarSelect loads that car's slot flags and
 * gem IDs into the slots, and OnNotchSelect picks the panel for a clicked slot. The selected car,
 * slot type and gem instance are mirrored into GemsDataManager fields. Moves to the bag, upgrade,
 * advance and reset screens go through NavigateUINext, which pushes a return status onto a static
 * stack that NavigateUIPrev pops.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuGems : MenuComponent<MenuGems>
{
	//UI
	public ViewGarage.UIState m_BackTo;

	public UIPanel m_CarListPanel;
	public UIGrid m_uiGrid;
	public GameObject m_uiCarGemLevelLimitTips;
	public GameObject m_uiGemDetail;
	public GameObject m_uiGemMount;
	public GameObject m_uiOpenNotch;
	public GameObject m_uiUpgradeCarTips;
	public UILabel m_uiCombatValue;
    public GameObject m_LotterryRedPoint;
    public GameObject m_Lotterry;
	public GemNotch[] m_objGemsNotch;
	public PrefabCfg m_carListItem;

	public MenuJewelExpert menuJewelExpert;
	
	//LOGIC
    const float curPanelTotal = -25.0f;
    const float startLocalY = -25.0f;
	/// <summary>
	/// Car items created by the last RebuildWidget; they are recycled or destroyed on the next
	/// rebuild and destroyed in OnDestroy.
	/// </summary>
	List<GameObject> m_itemCarList = new List<GameObject>();
	public enum MenuState {
		NoNotchSelected,
		GemDetail,
		GemMount,
		UpgradeCarTips,		
		OpenNotch,
		Max,
	}
	/// <summary>
	/// Tracks which side panel is showing, so that RefreshMenuState can hide it before showing the
	/// next one.
	/// </summary>
	MenuState m_curMenuState = MenuState.NoNotchSelected;
    bool m_bGuidNextStep = false;

	public bool OpenFromHome{get;set;}
	/// <summary>
	/// Static, so the return path outlives this component. Each entry records the screen and bag
	/// apply condition to go back to.
	/// </summary>
	public static Stack<GemsUIStatus> m_UIStateStack = new Stack<GemsUIStatus>();
    /// <summary>
    /// Grid position of the car to scroll to. It is read back from the item's name, which
    /// RebuildWidget sets to its index.
    /// </summary>
    int m_SelfIndex = 0;

	GameObject m_curNotch = null;
	/// <summary>
	/// Setting the slot also copies its type and gem instance ID into GemsDataManager. Setting null
	/// resets both to 0, so the manager's fields follow this selection.
	/// </summary>
	GameObject curSelNotch
    {
        get { return m_curNotch; }
        set
        {
            m_curNotch = value;
            if(m_curNotch != null)
            {
                GemNotch gn = m_curNotch.GetComponent<GemNotch>();
                if(gn != null)
                {
                    GemsDataManager.Instance.m_curSelNotchType = gn.m_notchType;
                    GemsDataManager.Instance.m_curSelGemInstanceID = gn.gemsInstanceID;
                }
            }
            else
            {
                GemsDataManager.Instance.m_curSelNotchType = 0;
                GemsDataManager.Instance.m_curSelGemInstanceID = 0;
            }
        }
    }

	/// <summary>
	/// If the stack is empty, this falls back to this gem menu. Otherwise it restores the saved bag
	/// apply condition before switching screens. With bClickBackHome set while the bag is showing,
	/// the bag selection is cleared first.
	/// </summary>
	public static void NavigateUIPrev(bool bClickBackHome = false)
	{
		if(m_UIStateStack.Count > 0)
		{
			GemsUIStatus status = m_UIStateStack.Pop();
			if(bClickBackHome && ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEMS_BAG)
			{
				GemsDataManager.Instance.m_bagSelectedList.Clear();
			}
           	GemsBag.m_curApplyCondition = status.bagApplyCond;
           	ViewGarage.Instance.SetUIState(status.uiName);
		}else{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
		}
	}

	/// <summary>
	/// Callers pass the status of the screen being left, so NavigateUIPrev can return to it.
	/// </summary>
	public static void NavigateUINext(ViewGarage.UIState status, GemsUIStatus prevStatus)
	{
		m_UIStateStack.Push(prevStatus);
		ViewGarage.Instance.SetUIState(status);
	}

	public static void ClearUIStack()
	{
		m_UIStateStack.Clear();
	}

	void Awake()
	{
		m_carListItem.Init();
		// Registers this object as the gem manager's event receiver before any rebuild happens.
		GemsDataManager.Instance.m_eventReceiver = gameObject;
		m_curMenuState = MenuState.NoNotchSelected;
	}

	/// <summary>
	/// Rebuilds the screen from scratch and clears the navigation stack, so a back step after a
	/// rebuild returns to this menu.
	/// </summary>
	public override void RebuildWidget ()
	{
        //reset
		if(menuJewelExpert)
		{
			menuJewelExpert.Hide();
		}
		m_UIStateStack.Clear();

		// Old items are detached, then returned to their pool when they carry one, or destroyed
		// otherwise.
		foreach (GameObject item in this.m_itemCarList) {
			item.transform.parent = null;
			var pool = item.GetComponent<ssObjectPool>();
			if (pool != null) {
				pool.Recycle ();
			} else {
				GameObject.Destroy (item);
			}
		}
		m_itemCarList.Clear();

        GameObject obj = null;
        ItemCarGem icb = null;
		UIPanel clip = null;
        UICheckbox uicb = null;

		// Only cars present in both the static vehicle table and the player's profile are listed,
		// in the garage's sort order.
		List<uint> carlist = new List<uint>();
		foreach (uint cid in ssVehicleData.m_VehicleList.Keys) {
			if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey (cid)) {
				carlist.Add (cid);
			}
		}
		carlist.Sort (Garage.Instance.SortCars);

		int index = 0;
		foreach(uint ID in carlist)
		{
			var info = ssVehicleData.m_VehicleList [ID];
			obj = m_carListItem.pool.Alloc();
			// The name holds the grid index; GetSelfItem's callers parse it back into m_SelfIndex.
			obj.name = index.ToString();
			if(obj)
			{
				obj.transform.parent = m_uiGrid.gameObject.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				// Removes any UIPanel the pooled item carries, so its widgets draw under the list
				// panel's clipping.
				clip = obj.GetComponent<UIPanel>();
				if(clip != null)
				{
					NGUITools.Destroy(clip);
				}

				uicb = obj.GetComponent<UICheckbox>();
				if(uicb != null)
				{
					// Items start unchecked. Sharing the grid as radio root lets only one car stay
					// checked.
					uicb.SetNoNotify(false);
					uicb.radioButtonRoot = m_uiGrid.transform;
				}

				icb = obj.GetComponent<ItemCarGem>();
				if(icb != null)
				{
					icb.Init(info);
					icb.m_selectEventReceiver = gameObject;
				}

				m_itemCarList.Add(obj);
			}
			index++;
		}

		m_uiGrid.Reposition();

		if(m_uiCombatValue != null)
		{
			m_uiCombatValue.text = GemsDataManager.Instance.CurrentCombatValue.ToString();
		}

        m_uiCarGemLevelLimitTips.SetActiveRecursively(true);
        m_uiGemDetail.SetActiveRecursively(false);
        m_uiGemMount.SetActiveRecursively(false);
        m_uiOpenNotch.SetActiveRecursively(false);
        m_uiUpgradeCarTips.SetActiveRecursively(false);

		// With no car remembered, the garage's current car is shown and checked. Otherwise the
		// remembered car is reselected through OnCarSelect, and only the scroll index is taken
		// from the garage car.
		if(GemsDataManager.Instance.curSelectCar == null)
		{
			//Defautl Selected 
			GameObject self = GetSelfItem();
			if(self)
			{
				m_SelfIndex = int.Parse(self.name);
				self.SendMessage("OnShowCarGems",gameObject);
				self.GetComponent<UICheckbox>().SetNoNotify(true);
			}
		}else{
            GemsDataManager.Instance.curSelectCar.GetComponent<UICheckbox>().SetNoNotify(true);
			OnCarSelect(GemsDataManager.Instance.curSelectCar);
			GameObject self = GetSelfItem();
			if(self)
			{
				m_SelfIndex = int.Parse(self.name);
			}
            
		}
		ScrollFriend2SelfPos();

        // The red dot shows once server time passes the free jewel lottery time.
        if (ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
        {
            m_LotterryRedPoint.SetActiveRecursively(true);
        }
        else
        {
            m_LotterryRedPoint.SetActiveRecursively(false);
        }
        //宝石抽奖有开启且活动开启
        if (ssLotteryData.m_ValidLotteryInfoPara == null)
        {
            m_Lotterry.SetActiveRecursively(false);
        }
        else if (ssLotteryData.m_ValidLotteryInfoPara.bJewelLotteryInfoNum > 0 && ssLotteryData.m_ValidLotteryInfoPara.astJewelLotteryInfo[0].bIsOpen == 0)
        {
            m_Lotterry.SetActiveRecursively(false);
        }
	}

	/// <summary>
	/// Linear search of the grid's children for the garage's current car ID; returns the first
	/// match, or null.
	/// </summary>
	GameObject GetSelfItem()
	{
		foreach(Transform i in m_uiGrid.gameObject.transform)
		{
			if(Garage.Instance.m_CurrentSelectedCarID == i.GetComponent<ItemCarGem>().m_carID)
			{
				return i.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Example with cellHeight 100: index 0 gives -25 + 0 - 50 = -75, clamped to -25. Index 3 gives
	/// 225, and clip Y becomes -250. The panel moves by the same amount the clip center moves the
	/// other way, so the visible window stays in place while the list scrolls.
	/// </summary>
	public void ScrollFriend2SelfPos()
	{
		float y = curPanelTotal + m_uiGrid.cellHeight * m_SelfIndex 
			- m_uiGrid.cellHeight * 0.5f;
		y =  y < curPanelTotal ? (curPanelTotal) : y;
		m_CarListPanel.transform.localPosition = 
			new Vector3(m_CarListPanel.transform.localPosition.x, y, m_CarListPanel.transform.localPosition.z);
		m_CarListPanel.clipRange = new Vector4(m_CarListPanel.clipRange.x, curPanelTotal - (float)y
		                                       , m_CarListPanel.clipRange.z, m_CarListPanel.clipRange.w);
	}

	/// <summary>
	/// Hides the panel of the current state first, then shows the panel for the new state, so only
	/// one side panel is active at a time.
	/// </summary>
	private void RefreshMenuState(MenuState state)
	{
		switch(m_curMenuState)
		{
		case MenuState.NoNotchSelected:
			m_uiCarGemLevelLimitTips.SetActiveRecursively(false);
			break;
		case MenuState.GemDetail:
		
			m_uiGemDetail.SetActiveRecursively(false);
			break;
		case MenuState.GemMount:
			m_uiGemMount.SetActiveRecursively(false);
			break;
		case MenuState.OpenNotch:
			m_uiOpenNotch.SetActiveRecursively(false);
			break;
		case MenuState.UpgradeCarTips:
			m_uiUpgradeCarTips.SetActiveRecursively(false);
			break;
		}

		switch(state)
		{
		case MenuState.NoNotchSelected:
			m_uiCarGemLevelLimitTips.SetActiveRecursively(true);
			if(curSelNotch != null)
			{
                // Entering the no-selection state unchecks the slot still selected, since this
                // state shows the level-limit tips in place of a slot.
                m_curNotch.GetComponent<UICheckbox>().isChecked = false;
			}
			break;
		case MenuState.GemDetail:
			m_uiGemDetail.SetActiveRecursively(true);
            m_uiGemDetail.GetComponent<GemDetail>().Refresh();
			break;
		case MenuState.GemMount:
			m_uiGemMount.SetActiveRecursively(true);
			// Shows the mount button when the bag holds at least one gem for the selected slot
			// type; otherwise it shows the no-gem tips.
			Transform mount = m_uiGemMount.transform.FindChild("MountBtn");
			Transform notips = m_uiGemMount.transform.FindChild("NoGemTips");
			if(GemsDataManager.Instance.GetGemsNumByNothType(GemsDataManager.Instance.m_curSelNotchType, true) > 0)
			{
				if(mount != null)
					mount.gameObject.SetActiveRecursively(true);
				if(notips != null)
					notips.gameObject.SetActiveRecursively(false);
			}else{
				if(mount != null)
					mount.gameObject.SetActiveRecursively(false);
				if(notips != null)
					notips.gameObject.SetActiveRecursively(true);
			}
			break;
		case MenuState.OpenNotch:
			m_uiOpenNotch.SetActiveRecursively(true);
			break;
		case MenuState.UpgradeCarTips:
			m_uiUpgradeCarTips.SetActiveRecursively(true);
			break;
		}

		m_curMenuState = state;
	}

	/// <summary>
	/// A null item, no remembered car, or a different car ID drops the slot selection. Reselecting
	/// the same car keeps it, so its detail can be reopened below.
	/// </summary>
	void OnCarSelect(ItemCarGem item)
	{
		if(item == null || GemsDataManager.Instance.curSelectCar == null || item.m_carID != GemsDataManager.Instance.curSelectCar.m_carID)
		{
			curSelNotch = null;
		}

        GemsDataManager.Instance.curSelectCar = item;
        ssLogger.Log(string.Format("OnCarSelect : {0}", item.m_carID));
        Garage.Instance.SelectCar(item.m_carID);

		//reset to no notch selected
		RefreshMenuState(MenuState.NoNotchSelected);

        SSRes.VehicleParam param = null;
        ushort carNotchFlag = 0;
        if(ssPlayerProfile.Instance.m_VehicleData.TryGetValue(item.m_carID, out param))
        {
            // The car's rate gives a bit mask of which slots may be punched open. If the car is
            // missing from the profile, the mask stays 0 and no slot can be punched.
            carNotchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)param.chRate);
        }

        ssVehicleInfo info;
        ssVehicleData.m_VehicleList.TryGetValue(item.m_carID, out info);

        byte vehicleLimit = GemsDataManager.Instance.GetGemVehicleLevelLimit(item.m_nativeRate, item.m_curRate);
        Transform t = m_uiCarGemLevelLimitTips.transform.Find("Detail");
        t = m_uiCarGemLevelLimitTips.transform.Find("Tips");
        if(t != null)
        {
            UILabel uilabel = t.gameObject.GetComponent<UILabel>();
            if(uilabel != null)
            {
                // Fills the level-limit tips with the gem level cap derived from the car's native
                // and current rate.
                uilabel.text = string.Format(Localization.instance.Get("CarGemsLevelLimitTips"), vehicleLimit);
            }
        }

		// Slots are filled only when there are exactly four; any other count is just logged.
		if(m_objGemsNotch.Length == 4)
		{
			for(int i = 0; i < m_objGemsNotch.Length; ++ i)
			{
				m_objGemsNotch[i].m_notchType = (byte)i;
				// Bit i of the turn-on flag marks slot i as open. For example, flag 0b0101 opens
				// slots 0 and 2. Bit i of carNotchFlag marks it punchable, and a nonzero instance
				// ID means a gem is mounted.
				m_objGemsNotch[i].m_bOwn = ((byte)(info.m_gemsNotchTurnOnFlag >> i) & 0x01 )== (byte)1;
				m_objGemsNotch[i].m_bCanPunch = ((byte)(carNotchFlag >> i) & 0x01) == (byte)0x01;
				m_objGemsNotch[i].m_bHasGem = info.m_gemsInstanceIDs[i] == 0 ? false : true;
                if (m_objGemsNotch[i].m_bHasGem)
                {
                    m_objGemsNotch[i].gemsInstanceID = info.m_gemsInstanceIDs[i];
                }
                else
                {
                    m_objGemsNotch[i].gemsInstanceID = 0;
                }
                m_objGemsNotch[i].GetComponent<UICheckbox>().SetNoNotify(false);
			}
		}else{
			ssLogger.Log(string.Format("[GemsDebug] : Count of Gems Notch Error(m_objGemsNotch.Length = {0})",m_objGemsNotch.Length), this);
		}

		// When the same car was reselected, the slot stays selected. Its detail is reopened only
		// if it still holds a gem.
		if(curSelNotch != null)
        {
            m_uiGemDetail.GetComponent<GemDetail>().OnUnknowGemTips();
			if(curSelNotch.GetComponent<GemNotch>().m_bHasGem)
			{
				OnNotchSelect(curSelNotch);
			}
		}

		// Gem guide. The first pass ends the guide when slot 0 already has a gem or the player
		// owns no gems. Otherwise it points a hand at slot 0 and limits input to that slot's
		// collider, then records the guide option flag. Later passes only restore the hand and
		// hide the guide text.
		if(GemsDataManager.Instance.m_bNeedGuid)
		{
			if(!m_bGuidNextStep)
			{
				m_bGuidNextStep = true;
				if(m_objGemsNotch[0].m_bHasGem)
				{
					GemsDataManager.Instance.m_bNeedGuid = false;
					ssUtil.HelpTips.DestroyHelpHand();
					ssUtil.HelpTips.DestroyHelpGuid();
					UICamera.ClearTargetCollider();
				}else if(GemsDataManager.Instance.OwnGemsData.Count > 0)
				{
					ssUtil.HelpTips.CreateHelpHand(m_objGemsNotch[0].transform);
					ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("GemGuidTips_3"));
					UICamera.TargetCollider = m_objGemsNotch[0].collider;	
				}else{
					GemsDataManager.Instance.m_bNeedGuid = false;
					ssUtil.HelpTips.DestroyHelpHand();
					ssUtil.HelpTips.DestroyHelpGuid();
					UICamera.ClearTargetCollider();
				}

				ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.GemGuid, true);
			}else{
				ssUtil.HelpTips.CreateHelpHand(m_objGemsNotch[0].transform);
				ssUtil.HelpTips.HideHelpGuid();
				UICamera.TargetCollider = m_objGemsNotch[0].collider;
			}
		}
	}

	/// <summary>
	/// Clicking the selected slot again keeps it checked instead of toggling it off.
	/// </summary>
	void OnNotchSelect(GameObject notch)
	{
        if (curSelNotch == notch)
        {
            var cb = notch.GetComponent<UICheckbox>();
            if (cb != null)
            {
                cb.SetNoNotify(true);
            }
        }

        GameObject preSelNotch = curSelNotch;
		curSelNotch = notch;
        GemNotch gemNotch = notch.GetComponent<GemNotch>();
		if(gemNotch != null)
		{
			// Open slots show their gem detail, or go to the bag to mount one. Closed slots show
			// the open-slot panel when punchable, else the car upgrade tips.
			if(gemNotch.m_bOwn)
			{
				//show gem's info, or gem mounting notice
				if(gemNotch.m_bHasGem)
				{
					RefreshMenuState(MenuState.GemDetail);
				}else{
					if(GemsDataManager.Instance.GetGemsNumByNothType(GemsDataManager.Instance.m_curSelNotchType, true) > 0)
					{
						OnGemMount();
					}else{
                        // With no fitting gem, a get-gems popup appears and the selection reverts:
                        // the new slot is unchecked and the previous one rechecked.
                        GemsGetTips.Popup();
                        var cb = curSelNotch.GetComponent<UICheckbox>();
                        if (cb != null)
                        {
                            cb.SetNoNotify(false);
                        }
                        if(preSelNotch != null)
                        {
                            cb = preSelNotch.GetComponent<UICheckbox>();
                            if (cb != null)
                            {
                                cb.SetNoNotify(true);
                            }
                        }
                        curSelNotch = preSelNotch;
					}
				}
		
			}else{
				if(gemNotch.m_bCanPunch)
				{
					RefreshMenuState(MenuState.OpenNotch);
				}else{
					RefreshMenuState(MenuState.UpgradeCarTips);
				}
			}
		}
	}

	/// <summary>
	/// Example: if the gem quality's level cap is 10, level 9 goes to upgrade and level 10 goes to
	/// advance.
	/// </summary>
	void OnGemUpgradeOrAdvance()
	{
		//if can upgrade, go to this ui else to advancing ui
        GemInfo gem = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);

		SSRes.JewelParam param = GemsDataManager.Instance.GetGemParam(gem.gemServerInfo.bStoneQuality);
		if(gem.level < param.bLvlUpperLimit)
		{
			GemUpgrade();
		}else{
			GemAdvance();
		}
	}

	void GemUpgrade()
	{
		// Bag selection is cleared before entering upgrade and advance, and both return here with
		// the Normal apply condition.
		GemsDataManager.Instance.m_bagSelectedList.Clear();
		NavigateUINext(ViewGarage.UIState.GEM_UPGRADE, new GemsUIStatus(ViewGarage.UIState.MENU_GEMS, GemsBag.ApplyCondition.Normal));
	}

	void GemAdvance()
	{
		GemsDataManager.Instance.m_bagSelectedList.Clear();
		NavigateUINext(ViewGarage.UIState.GEM_ADVANCE, new GemsUIStatus(ViewGarage.UIState.MENU_GEMS, GemsBag.ApplyCondition.Normal));
	}

	void OnGemsBag()
	{
		GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.Normal;
		NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.MENU_GEMS, GemsBag.m_curApplyCondition));
	}

    /// <summary>
    /// Goes to the lottery without pushing a return status onto the stack.
    /// </summary>
    void OnLotterry()
    {
        MenuComponent<MenuGemLottery>.Instance.m_State = MenuGemLottery.State.Normal;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_LOTTERY);
    }

	void OnUninstallGem()
	{
		GemsDataManager.Instance.GemsTakeoffRequest();
	}

	void OnGemMount()
	{
		// Puts the bag in mount mode; the return status keeps this mode for NavigateUIPrev to
		// restore.
		GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemMount;
		NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.MENU_GEMS, GemsBag.m_curApplyCondition));
	}

	void OnResetExtraAttribute()
	{
		// Clears the attribute locks and selected bag gems before entering the reset screen. The
		// return status keeps the current bag apply condition.
		GemsDataManager.Instance.m_extraAttriLockList.Clear();
		GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Clear();
		NavigateUINext(ViewGarage.UIState.GEM_EXTRA_ATTRIBUTE_RESET, new GemsUIStatus(ViewGarage.UIState.MENU_GEMS,GemsBag.m_curApplyCondition));
	}


	/// <summary>
	/// Unlike RebuildWidget, this destroys every item rather than recycling it to its pool.
	/// </summary>
	void OnDestroy()
	{
		foreach (GameObject item in this.m_itemCarList) {
			if(item)
			{
				item.transform.parent = null;
			}
			GameObject.Destroy (item);
		}
	}

	void OnViewJewelExpert()
	{
		if(menuJewelExpert)
		{
			menuJewelExpert.Show();
		}
	}

	void OnNoGemTipsBtn()
	{
		MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemUnSpportFunctionTips"));
	}

    /// <summary>
    /// Rewrites each car item's enhance label with that car's current combat value.
    /// </summary>
    public void RefreshCarEnhance()
    {
        foreach (GameObject item in this.m_itemCarList)
        {
            ItemCarGem card = item.GetComponent<ItemCarGem>();
            card.m_LabelEnhance.text = ssVehicleRelayData.GetCarCombat(card.m_carID).ToString();
        }
    }

	/// <summary>
	/// Does nothing when the car is not in the grid. Otherwise it checks and selects the car, then
	/// scrolls to its grid index.
	/// </summary>
	public void Scroll2TargetCar(uint carID)
	{
		GameObject target = GetTargetCar(carID);
		if(null != target)
		{
			ItemCarGem item = target.transform.GetComponent<ItemCarGem>();
			if(null != item)
			{
				item.GetComponent<UICheckbox>().SetNoNotify(true);
				OnCarSelect(item);
				m_SelfIndex = int.Parse(target.name);
				ScrollFriend2SelfPos();
			}
		}
	}

	GameObject GetTargetCar(uint carID)
	{
		foreach(Transform i in m_uiGrid.gameObject.transform)
		{
			if(carID == i.GetComponent<ItemCarGem>().m_carID)
			{
				return i.gameObject;
			}
		}
		return null;
	}
}
