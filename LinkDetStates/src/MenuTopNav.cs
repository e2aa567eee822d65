using UnityEngine;
using Protocol;

/// <summary>
/// Top bar of the racing world's garage screens: money counters, the back button (its target is
/// m_StateFrom when a screen recorded one, else the fixed state-to-state back map), mission entry,
/// red dots and the selected car's name and rank.
/// </summary>
public class MenuTopNav : MenuComponent<MenuTopNav>
{
    /// <summary>
    /// STATE_NULL means no origin is recorded. OnGoBack uses a recorded state once and then clears
    /// it.
    /// </summary>
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;

    public GameObject m_TopBackButton;
    public UIWidget background;

    public UILabel m_Gold;
    public UILabel m_Trophy;
    public HeartBar m_Heart;

    public GameObject m_CarInfo;
    public UILabel m_CarName;
    public UISprite m_CarClass;

    /// <summary>Tweens replayed by PlayEffect when the shown car changes.</summary>
    public GameObject m_Effect;

    public GameObject m_MailRedPoint;
    /// <summary>Dots whose object name is a red-point flag of ssPlayerProfile.</summary>
    public GameObject[] m_RedPoints;

    /// <summary>
    /// Every scroll lasts this long whatever the difference, so the speed grows with the gap.
    /// </summary>
    const float MoneyScrollTime = 1.0f;
    /// <summary>
    /// Kept as a float so sub-unit steps per frame add up. The label shows it truncated.
    /// </summary>
    float mShownGold;
    int mTargetGold;
    float mGoldPerSecond;
    bool mScrolling = false;

    public static void ClearStateFrom()
    {
        m_StateFrom = ViewGarage.UIState.STATE_NULL;
    }

    public override void RebuildWidget()
    {
        // While scrolling, Update owns the gold label. Writing it here would make the label jump
        // to the final amount.
        if (!mScrolling && m_Gold != null)
        {
            m_Gold.text = ssPlayerInfo.Gold.ToString();
        }
        if (m_Trophy != null)
        {
            m_Trophy.text = ssPlayerInfo.Trophy.ToString();
        }
        if (m_Heart != null)
        {
            m_Heart.currentHeart = ssPlayerInfo.Energy;
        }
        if (m_CarInfo != null)
        {
            // Car name and rank show only on the garage screen.
            NGUITools.SetActive(m_CarInfo, ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE);
        }
        RefreshTopBackButton();
        RefreshRedPoint();
    }

    /// <summary>The back button shows everywhere except on the home screen.</summary>
    public void RefreshTopBackButton()
    {
        if (m_TopBackButton != null)
        {
            NGUITools.SetActive(m_TopBackButton, ViewGarage.m_CurrentUIState != ViewGarage.UIState.HOME);
        }
    }

    public void ShowBack()
    {
        if (m_TopBackButton != null)
        {
            NGUITools.SetActive(m_TopBackButton, true);
        }
    }

    public void RefreshRedPoint()
    {
        if (m_MailRedPoint != null)
        {
            NGUITools.SetActive(m_MailRedPoint, MenuMail.HasNotice);
        }
        // With no profile, the red points keep their last state.
        if (m_RedPoints == null || ssPlayerProfile.Instance == null)
        {
            return;
        }
        for (int i = 0; i < m_RedPoints.Length; ++i)
        {
            if (m_RedPoints[i] != null)
            {
                // The object's name is the flag key, so renaming a dot in the scene changes which
                // flag drives it.
                NGUITools.SetActive(m_RedPoints[i], ssPlayerProfile.Instance.IsRedPointEnable(m_RedPoints[i].name));
            }
        }
    }

    /// <summary>Replays the car-change tweens from their start.</summary>
    public void PlayEffect()
    {
        if (m_Effect == null)
        {
            return;
        }
        // Activated before the search because GetComponentsInChildren without includeInactive
        // skips inactive objects.
        NGUITools.SetActive(m_Effect, true);
        UITweener[] tweens = m_Effect.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            // Reset rewinds each tween to its start, and enabling it plays it again.
            tweens[i].Reset();
            tweens[i].enabled = true;
        }
    }

    /// <summary>Counts the gold label from the value shown now up to gold over one second.</summary>
    public void ScrollMoney(int gold)
    {
        if (m_Gold == null)
        {
            return;
        }
        int shown;
        if (!mScrolling)
        {
            // A fresh scroll starts from the number on the label. Text that does not parse starts
            // at the target, so no scroll runs. During a scroll the current shown value is kept,
            // so a new target continues from there.
            mShownGold = int.TryParse(m_Gold.text, out shown) ? shown : gold;
        }
        mTargetGold = gold;
        // The rate covers the remaining gap in MoneyScrollTime. For example, showing 1200 with a
        // target of 1700 gives 500 per second. A new target restarts the full second.
        mGoldPerSecond = Mathf.Abs(mTargetGold - mShownGold) / MoneyScrollTime;
        mScrolling = mGoldPerSecond > 0f;
        // With a zero gap the label is set directly and Update stays idle.
        if (!mScrolling)
        {
            m_Gold.text = gold.ToString();
        }
    }

    void Update()
    {
        if (!mScrolling)
        {
            return;
        }
        // MoveTowards never passes the target, and the Approximately check snaps to it to end the
        // scroll.
        mShownGold = Mathf.MoveTowards(mShownGold, mTargetGold, mGoldPerSecond * Time.deltaTime);
        if (Mathf.Approximately(mShownGold, mTargetGold))
        {
            mShownGold = mTargetGold;
            mScrolling = false;
        }
        // The cast truncates, e.g. 1234.9 shows as 1234.
        m_Gold.text = ((int)mShownGold).ToString();
    }

    public void ShowCarInfo(SSRes.VehicleParam vehicle)
    {
        if (vehicle == null)
        {
            return;
        }
        if (m_CarInfo != null)
        {
            NGUITools.SetActive(m_CarInfo, true);
        }
        if (m_CarName != null)
        {
            m_CarName.text = StringUtility.UTF8BytesToString(ref vehicle.szName);
        }
        if (m_CarClass != null)
        {
            // For example, rate 3 gives "FriendClass3", "FriendClassR3" for VHCETP_REBORN and
            // "FriendClassT3" for VHCETP_TEMPORARILY.
            uint rate = (byte)vehicle.chRate;
            VEHICLE_TYPE type = (VEHICLE_TYPE)vehicle.bVehicleType;
            if (type == VEHICLE_TYPE.VHCETP_REBORN)
            {
                m_CarClass.spriteName = "FriendClassR" + rate;
            }
            else if (type == VEHICLE_TYPE.VHCETP_TEMPORARILY)
            {
                m_CarClass.spriteName = "FriendClassT" + rate;
            }
            else
            {
                m_CarClass.spriteName = "FriendClass" + rate;
            }
            m_CarClass.MakePixelPerfect();
        }
    }

    public void OnMissions()
    {
        // Opening missions from the missions screen would make it its own back target, so HOME is
        // stored instead.
        MenuQuest.m_BackTo = ViewGarage.m_CurrentUIState == ViewGarage.UIState.QUEST ? ViewGarage.UIState.HOME : ViewGarage.m_CurrentUIState;
        ssPlayerInfo.m_RaceMode = GameMode.GM_NORMAL;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
        RedPoint.Touch("TaskButton", false);
    }

    public void OnGoBack()
    {
        ViewGarage.UIState cur = ViewGarage.m_CurrentUIState;
        // These states have fixed back targets that run first and ignore any recorded m_StateFrom.
        switch (cur)
        {
            case ViewGarage.UIState.MENU_FRIEND_IR:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
                return;
            case ViewGarage.UIState.GEMS_BAG:
            case ViewGarage.UIState.GEM_UPGRADE:
            case ViewGarage.UIState.GEM_ADVANCE:
            case ViewGarage.UIState.GEM_EXTRA_ATTRIBUTE_RESET:
                MenuGems.NavigateUIPrev();
                return;
            case ViewGarage.UIState.PVP:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_FRIEND);
                return;
            case ViewGarage.UIState.WORLD_PVP_LIST:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_ROOM);
                return;
            case ViewGarage.UIState.WORLD_PVP_ROOM:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_CATEGORY);
                return;
            case ViewGarage.UIState.WORLD_PVP_CATEGORY:
            case ViewGarage.UIState.WORLD_PVP_FRIEND:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP);
                return;
            case ViewGarage.UIState.MOTORCADE_HOME:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                return;
            case ViewGarage.UIState.RELAY:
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
            case ViewGarage.UIState.MEDAL:
            case ViewGarage.UIState.PRIX_HONOR:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PLAYER_INFO);
                return;
            case ViewGarage.UIState.MENU_GIFT_INFO:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
                return;
            case ViewGarage.UIState.MENU_TCAR_ACTIVE:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
                return;
        }

        // A recorded origin wins over the generic rules below and is used once.
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            // Coming back from MENU_TCAR_ACTIVE cancels the garage upgrade effect and reselects
            // the car that menu had chosen.
            if (m_StateFrom == ViewGarage.UIState.MENU_TCAR_ACTIVE)
            {
                Garage.Instance.CancelUpgradeEffect();
                Garage.Instance.SelectCar(MenuTCarActive.m_carSelected);
            }
            ViewGarage.Instance.SetUIState(m_StateFrom);
            // Cleared after the switch, so the origin is used only once.
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
            // Both quick-start level-info flags are reset only on this path.
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = false;
            MenuQuickStart.Instance.m_bShowGarageToLevelInfo = false;
            return;
        }

        switch (cur)
        {
            case ViewGarage.UIState.GEM_LOTTERY:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
                break;
            case ViewGarage.UIState.MAIL:
            case ViewGarage.UIState.SOCIAL:
            case ViewGarage.UIState.SETTING:
            case ViewGarage.UIState.RACER:
            case ViewGarage.UIState.PLAYER_INFO:
            case ViewGarage.UIState.WORLD_PVP:
            case ViewGarage.UIState.GAME_MODE_SELECT:
            case ViewGarage.UIState.QQVIP:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                break;
            case ViewGarage.UIState.BUYVIP:
                if (MenuBuyVIPMod.HasInstance)
                {
                    MenuBuyVIPMod.Instance.OnBack();
                }
                else
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                }
                break;
            case ViewGarage.UIState.QUEST:
                ViewGarage.Instance.SetUIState(MenuQuest.m_BackTo);
                break;
            case ViewGarage.UIState.PRIX:
                if (MenuPrix.showHistoryPanel)
                {
                    MenuPrix.showHistoryPanel = false;
                    MenuPrix.Refresh();
                }
                else
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP);
                }
                break;
            case ViewGarage.UIState.PRIX_DETAIL:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX);
                break;
            case ViewGarage.UIState.PRIX_RANK:
                // The back target depends on whether the selected match was joined: joined goes to
                // PRIX, otherwise to PRIX_DETAIL.
                if (ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].bHasJoinMatch > 0)
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX);
                }
                else
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_DETAIL);
                }
                break;
            case ViewGarage.UIState.PRIX_AWARD:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX_RANK);
                break;
            case ViewGarage.UIState.POWERUP:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
                break;
            case ViewGarage.UIState.VEHICLE_RELAY:
                // Below the minimum car count no state change happens. The popup's OK runs
                // AutoFillRelayCars instead.
                if (ssVehicleRelayData.GetVehicleSelectedNum() < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(AutoFillRelayCars), null,
                        string.Format(Localization.instance.Get("RelayCarNotEnough"), ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum));
                }
                else
                {
                    // Zero means no leader is chosen, so a default is picked before the slots are
                    // saved.
                    if (ssVehicleRelayData.m_LeaderCar == 0)
                    {
                        ssVehicleRelayData.m_LeaderCar = ssVehicleRelayData.GetDefaultLeaderCar();
                    }
                    ssVehicleRelayData.SaveSlotState();
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.VEHICLE_TEAM);
                }
                break;
            case ViewGarage.UIState.VEHICLE_TEAM:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GAME_MODE_SELECT);
                break;
            case ViewGarage.UIState.SHOP:
                ViewGarage.Instance.SetUIState(MenuShop.m_BackTo);
                break;
            case ViewGarage.UIState.MODI:
            case ViewGarage.UIState.VCHANGE_POWER:
            case ViewGarage.UIState.REFITTING:
            case ViewGarage.UIState.TCAR_SKILL:
            case ViewGarage.UIState.GARAGE_ATLAS:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
                break;
            case ViewGarage.UIState.GARAGE:
                // Going back to car choice first restores the owned car in the garage.
                if (MenuGarage.m_BackTo == ViewGarage.UIState.CHOOSE_CAR)
                {
                    Garage.Instance.RestoreAlreadyHasCar();
                }
                ViewGarage.Instance.SetUIState(MenuGarage.m_BackTo);
                break;
            case ViewGarage.UIState.CHOOSE_CAR:
                ViewGarage.Instance.SetUIState(MenuChooseCar.m_BackTo);
                break;
            case ViewGarage.UIState.FLOW:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
                break;
            case ViewGarage.UIState.MENU_GEMS:
                // The gem screen's car selection is cleared on every exit from it.
                GemsDataManager.Instance.curSelectCar = null;
                ViewGarage.Instance.SetUIState(MenuComponent<MenuGems>.Instance.m_BackTo);
                break;
            case ViewGarage.UIState.MENU_SKILLLIST_IR:
                ViewGarage.Instance.SetUIState(irMenuSkillList.m_BackTo);
                break;
            case ViewGarage.UIState.MENU_SKILLINFO_IR:
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
                break;
            case ViewGarage.UIState.MENU_ANNIVERSARY:
                if (MenuAnniversary.HasInstance)
                {
                    MenuAnniversary.Instance.OnBackHome();
                }
                else
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                }
                break;
            case ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY:
                ViewGarage.Instance.SetUIState(MenuFireSeedProperty.m_BackTo);
                break;
            case ViewGarage.UIState.MENU_FIRE_SEED_OBTAIN:
                ViewGarage.Instance.SetUIState(MenuFireSeedObtain.m_BackTo);
                break;
            case ViewGarage.UIState.MENU_TCAR_REFIT:
                // The refit screen leaves through its own request and response, not through a
                // direct state change here.
                MenuTCarRefit.Instance.OnReqBackHome();
                break;
            case ViewGarage.UIState.DRIFTWORLD_SWEEP:
                dwMenuDriftSweep.Instance.OnClose();
                break;
            default:
                // Any state not listed goes home.
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                break;
        }
    }

    /// <summary>
    /// Calls by method name through SendMessage and does nothing when the relay menu does not
    /// exist.
    /// </summary>
    void AutoFillRelayCars()
    {
        if (MenuVehicleRelay.HasInstance)
        {
            MenuVehicleRelay.Instance.SendMessage("AutoFillRelayCars");
        }
    }
}
