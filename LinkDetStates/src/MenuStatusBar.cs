/*
 * Handles the garage status bar's buttons, mainly Back: OnGoBack reads the static
 * ViewGarage.m_CurrentUIState and maps it to the screen to return to through
 * ViewGarage.Instance.SetUIState, or hands the step to the current menu's own handler. Some
 * screens go back to a fixed parent, while others use a static m_BackTo field that their menu
 * stores. m_StateFrom is a one-shot override of the back target: it is read once and then reset.
 * The other buttons open the gold shop, quests, lottery, mail or settings, and clear the matching
 * red-point markers where they have one.
 */
using UnityEngine;
using Protocol;
using ProtoBuf;

public class MenuStatusBar : MenuComponent<MenuStatusBar>
{
    /// <summary>
    /// One-shot back target, STATE_NULL when unset; OnGoBack uses it only when the current state
    /// matches none of the checks placed before it.
    /// </summary>
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;

    /// <summary>
    /// The empty body means a rebuild request leaves this bar as it is.
    /// </summary>
    public override void RebuildWidget()
    {
    }
	
    /// <summary>
    /// The checks run top to bottom and the first matching state returns, so a state's place in the
    /// list decides whether m_StateFrom or a later rule can override it.
    /// </summary>
    void OnGoBack()
    {

		Debug.Log(ViewGarage.m_CurrentUIState);
        
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FRIEND_IR)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
            return;
        }

        // The four gem screens (bag, upgrade, advance, attribute reset) all step back through
        // MenuGems.NavigateUIPrev rather than a fixed state.
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEMS_BAG)
        {
            MenuGems.NavigateUIPrev();
            return;
        }

		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEM_UPGRADE)
		{
			MenuGems.NavigateUIPrev();
			return;
		}

		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEM_ADVANCE)
		{
			MenuGems.NavigateUIPrev();
			return;
		}

		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEM_EXTRA_ATTRIBUTE_RESET)
		{
			MenuGems.NavigateUIPrev();
			return;
		}

		// World PVP screens walk back one level each, for example LIST to ROOM to CATEGORY to
		// WORLD_PVP, and from WORLD_PVP the later rule goes HOME.
		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PVP)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_FRIEND);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_LIST)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_ROOM);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_ROOM)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_CATEGORY);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_CATEGORY)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP_FRIEND)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP);
            return;
        }

		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_HOME)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
			return;
		}

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY)
        {
            // In the hell relay mode, the weapons placed on the car are removed before returning
            // to the arsenal; other relay modes go back to the garage.
            if (ssPlayerInfo.m_RaceMode == GameMode.GM_VEHICLE_RELAY_HELL_MODE)
            {
                Garage.Instance.DestroyWeaponOnCar();
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.ARSENAL);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            }
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MEDAL)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PLAYER_INFO);
            return;
        }
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_HONOR)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PLAYER_INFO);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_GIFT_INFO)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_TCAR_ACTIVE)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            return;
        }

        // Every state tested above this point ignores m_StateFrom. The states tested below it are
        // reached only when m_StateFrom is STATE_NULL.
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            // MENU_TCAR_ACTIVE is matched earlier as the current state, so here it can only be the
            // remembered origin. In that case the garage car shown is reset to
            // MenuTCarActive.m_carSelected before going back.
            if (m_StateFrom == ViewGarage.UIState.MENU_TCAR_ACTIVE)
            {
                Garage.Instance.CancelUpgradeEffect();      // 退出强化， 强化界面特效需要销毁(藏汽车)
                Garage.Instance.SelectCar(MenuTCarActive.m_carSelected);
            }
            ViewGarage.Instance.SetUIState(m_StateFrom);
            // Cleared right after use, so the next Back press falls through to the normal rules.
            m_StateFrom = ViewGarage.UIState.STATE_NULL;

            // Both quick-start level-info flags are dropped whenever the override is used.
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = false;
            MenuQuickStart.Instance.m_bShowGarageToLevelInfo = false;
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GEM_LOTTERY)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
            return;
        }

        //二级菜单返回分析
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MAIL
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.SOCIAL
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.SETTING
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.RACER
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.WORLD_PVP)
        {
            // Top-level screens such as mail, social and settings all return HOME.
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.BUYVIP)
        {
            // When the VIP menu exists, it handles Back itself; without it the bar goes HOME.
            if (MenuBuyVIPMod.HasInstance)
            {
                MenuBuyVIPMod.Instance.OnBack();
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            }
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.QUEST)
        {
            // OnMissions sets this target to HOME before opening quests.
            ViewGarage.Instance.SetUIState(MenuQuest.m_BackTo);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX)			// 大奖赛
        {
            // A first Back only hides the history panel and refreshes the prix view; a second Back
            // leaves to WORLD_PVP.
            if (MenuPrix.showHistoryPanel)
            {
                MenuPrix.showHistoryPanel = false;
                MenuPrix.Refresh();
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP);
            }
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_DETAIL)	// 奖项详情
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_RANK)	// 排行榜
        {
            // Goes back to PRIX if the player has joined the selected match (bHasJoinMatch > 0),
            // otherwise to its detail page. The index m_CurrentSelectedMatchID must exist in
            // m_MatchList.
            if (ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].bHasJoinMatch > 0)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_DETAIL);
            }
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PRIX_AWARD)	// 奖励
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_RANK);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.POWERUP)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.VEHICLE_RELAY)//进入车队别点击返回
        {
            uint num = ssVehicleRelayData.GetVehicleSelectedNum();
            // With fewer cars than bCarMinNum, the player stays on this screen and gets an
            // OK/Cancel popup whose OK callback is AutoFillRelayCars. For example, with a minimum
            // of 3 and 2 cars selected, the popup appears.
            if (num < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                            new MenuPopUp.DelegateOKCancelCallBack(AutoFillRelayCars), null,
                            string.Format(Localization.instance.Get("RelayCarNotEnough"), ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum));
                return;
            }
            else
            {
                // A leader of 0 counts as unset, so a default leader is picked before the slot
                // state is saved.
                if (ssVehicleRelayData.m_LeaderCar == 0)
                {
                    ssVehicleRelayData.m_LeaderCar = ssVehicleRelayData.GetDefaultLeaderCar();
                }
                ssVehicleRelayData.SaveSlotState();
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.VEHICLE_TEAM);
            }

            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.VEHICLE_TEAM)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
        {
            ViewGarage.Instance.SetUIState(MenuShop.m_BackTo);
            return;
        }


        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI
            || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER
            )
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.REFITTING)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.TCAR_SKILL)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE_ATLAS)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE)
        {
            // Before returning to car choice, the cars the player already owns are restored in the
            // garage scene.
            if (MenuGarage.m_BackTo == ViewGarage.UIState.CHOOSE_CAR)
            {
                Garage.Instance.RestoreAlreadyHasCar();
            }

            ViewGarage.Instance.SetUIState(MenuGarage.m_BackTo);
            return;
        }


        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.CHOOSE_CAR)
        {
            ViewGarage.Instance.SetUIState(MenuChooseCar.m_BackTo);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.FLOW)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
            return;
        }

		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_GEMS)
		{
            // Clears the gem manager's selected car before leaving the gems menu for the screen it
            // stored.
            GemsDataManager.Instance.curSelectCar = null;
            ViewGarage.Instance.SetUIState(MenuComponent<MenuGems>.Instance.m_BackTo);
			return;
		}



        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GAME_MODE_SELECT)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
			return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_SKILLLIST_IR)
        {
            ViewGarage.Instance.SetUIState(irMenuSkillList.m_BackTo);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_SKILLINFO_IR)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_ANNIVERSARY)
        {
            // Delegates to the anniversary menu's own back handler when that menu exists, and
            // otherwise goes HOME.
            if (MenuAnniversary.Instance)
            {
                MenuAnniversary.Instance.OnBackHome();
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            }
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY)
        {
            ViewGarage.Instance.SetUIState(MenuFireSeedProperty.m_BackTo);
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FIRE_SEED_OBTAIN)
        {
            ViewGarage.Instance.SetUIState(MenuFireSeedObtain.m_BackTo);
            return;
        }
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_TCAR_REFIT)
        {
            // The refit and sweep screens close through their own menus rather than a state change
            // here.
            MenuTCarRefit.Instance.OnReqBackHome();
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.DRIFTWORLD_SWEEP)
        {
            dwMenuDriftSweep.Instance.OnClose();
            return;
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.QQVIP)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            return;
        }
    }

    void OnAddHeart()
    {
        // SendMessage calls the named method on every MonoBehaviour of the shop object; Select1
        // here and Select2 below choose what the new shop shows.
        MenuShopGold mpCom = MenuShopGold.Create();
        mpCom.SendMessage("Select1");
    }
	
    void OnAddWealth()
    {
        MenuShopGold mpCom = MenuShopGold.Create();
        mpCom.SendMessage("Select2");
    }

    void OnMissions()
    {
        // The quest screen's back target is fixed to HOME and the race mode reset to normal before
        // it opens. Its red point is cleared afterwards.
        MenuQuest.m_BackTo = ViewGarage.UIState.HOME;
        ssPlayerInfo.m_RaceMode = GameMode.GM_NORMAL;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
		        RedPoint.Touch("TaskButton", false);
		
    }
    void OnLuckDraw()
    {        
		// Opens the lottery with no currency type selected and clears the lottery button's red
		// point.
		MenuLottery.OnLotteryBtnClick(MenuLottery.CurrencyType.ECT_None);
		        RedPoint.Touch("LotteryButton", false);
    }
    void OnRank()
    {
    }

    private void OnMail()
    {
        MenuLoading.Create(Localization.instance.Get("PrepareMail"));
        // The loading popup is created first, and ShowMailMenu is called by name through Unity's
        // Invoke 0.1 seconds later.
        Invoke("ShowMailMenu", 0.1f);
    }

    void OnSettings()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
    }

    void AutoFillRelayCars()
    {
        // Used as the OK callback of the relay popup in OnGoBack. It forwards the auto-fill to the
        // relay menu by message only if that menu still has an instance.
        if (MenuVehicleRelay.HasInstance)
        {
            MenuVehicleRelay.Instance.SendMessage("AutoFillRelayCars");

        }
    }
}
