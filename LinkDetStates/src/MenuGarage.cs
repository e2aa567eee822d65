/*
 * Drives the garage screen for the car at Garage.Instance.m_CurrentIndex. RebuildWidget resets the
 * widgets, checks that the car has vehicle parameters, and then calls ReflashInfoNormal. That
 * method decides which lock, buy, modify, upgrade or change-power controls appear and fills the
 * stat panel for the car's type. The gem notches, fragment progress and fire-seed entry are
 * refreshed after that. DelayRefresh runs DelayRefreshFun 0.3 seconds later to draw the score buff
 * and vehicle skills and to apply the pay-gold prompt flag that ReflashInfoNormal set.
 * m_ShowFeature switches between the normal and PvP views, and the button handlers move to other
 * ViewGarage states or send buy, upgrade and exchange requests.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class MenuGarage : MenuComponent<MenuGarage>
{
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.GARAGE;
    /// <summary>
    /// Picks which half of the info panel RebuildWidget and DelayRefreshFun fill: the normal stats
    /// with their skills, or the PvP skill slots with their skills.
    /// </summary>
    public enum FEATURE_TYPE
    {
        NORMAL_FEATURE = 0,
        PVP_FEATURE
    }

    /// <summary>
    /// Set only by OnPVPPanel and OnNormalPanel, each of which calls Refresh afterwards. Nothing in
    /// this class resets it when the selected car changes, so the chosen view carries over from car
    /// to car.
    /// </summary>
    public FEATURE_TYPE m_ShowFeature = FEATURE_TYPE.NORMAL_FEATURE;
    public GameObject m_CountPoint;
    public GameObject m_CarLock = null;
    public GameObject m_CarLockAnim = null;
    public GameObject m_CarVipFlag = null;
    public GameObject m_BuyCarVIP = null;
    public GameObject m_RetBackGold = null;
    public GameObject m_RetBackGold2 = null;
    public GameObject m_ButtonBuyCar = null;
    public GameObject m_ButtonPvpBuyCar = null;
    public GameObject m_ButtonBuyOff = null;
    public GameObject m_ButtonBuyLottery = null;
    public GameObject m_ButtonFragExchange = null;
    public GameObject m_ButtonGiftShop = null;
    public GameObject m_ButtonActiveTCar = null;
    public GameObject m_BuyCarVIP2 = null;
    public GameObject m_ButtonModi = null;
    public GameObject m_ButtonUpgrade = null;
    public GameObject m_ButtonUpgradeMax = null;
    public GameObject m_ButtonUpgradeClose = null;
    public GameObject m_ButtonChangePower = null;
    public GameObject m_ButtonChangePowerClose = null;
    public GameObject m_ButtonCarAtlas = null;
    public GameObject m_CarListRedPoint = null;

    /// <summary>
    /// The first three bars are indexed by the car's acceleration, max-speed and gas-consumption
    /// enhance levels; the fourth shows the mass value, which has no level. _ShowNormalCarInfo
    /// tweens all four.
    /// </summary>
    public UIFilledSprite m_Progress1 = null;
    public UIFilledSprite m_Progress2 = null;
    public UIFilledSprite m_Progress3 = null;
    public UIFilledSprite m_Progress4 = null;
    /// <summary>
    /// Next-level preview bars for the three levelled stats, at indices 0, 1 and 2, drawn behind
    /// the main bars. ShowModiInc toggles every entry in the array together.
    /// </summary>
    public UIFilledSprite[] m_ProgressInc = null;
    public UILabel m_BuyCost = null;
    public UISprite m_BuyFlagGold = null;
    public UISprite m_BuyFlagTrophy = null;
    public UILabel m_UpgradeCost = null;
    public UISprite m_UpgradeFlagGold = null;
    public UISprite m_UpgradeFlagTrophy = null;
    public UISprite m_Logo = null;
    public GameObject m_PayGoldPrompt2 = null;
    public AudioClip m_AudioRefit = null;
    public UILabel m_labExtrScoreCof;
    public GameObject m_objExtrScore;
    public GameObject m_WeekSpecialCar;
    public UILabel m_WeekSpecialCarDisc;
    public UISprite m_CofIcon;
    public GameObject m_VehicleSkillUIRoot;
    public GameObject m_NonSkillTips1;
    public GameObject m_NonSkillTips2;
    public GameObject vehicleSkillTemplate;

    public GameObject m_CarProperty1 = null;
    public GameObject m_CarProperty2 = null;
    public GameObject m_CarProperty3 = null;
    public GameObject m_TSkillPoint = null;
    public GameObject m_TSkillPrefab = null;

    public GameObject m_PanelSelectButton = null;
    public GameObject m_InfoNormal = null;
    public GameObject m_InfoPVP = null;

    /// <summary>
    /// Prefab that InitFireSeedEnter clones at most once into FireSeedEnterInstance. The clone is
    /// then reused and only shown or hidden on later refreshes.
    /// </summary>
    public FireSeedEnter FireSeedEnterPerbab;
    private FireSeedEnter FireSeedEnterInstance;



	/// <summary>
	/// One entry per gem notch. The array index is both the bit position read from the notch flags
	/// and the index into the vehicle's m_gemsInstanceIDs, so the array must not be longer than
	/// that ID list.
	/// </summary>
	public GemNotch[] m_GemNotch;
	public GameObject m_GemsNotchRoot = null;
    public GameObject m_GemsTips = null;
    public UILabel m_GemsNotchTips1 = null;
    public UILabel m_GemsNotchTips2 = null;

	/// <summary>
	/// The two PvP skill slot buttons. OnSelectPVPSkillSlot expects them to be named "1" and "2",
	/// and they map to slot positions 0 and 1.
	/// </summary>
	public GameObject m_SkillSlot1 = null;
	public GameObject m_SkillSlot2 = null;

    public GameObject m_goFragProcess = null;
    public UIFilledSprite m_SpriteProgress = null;
    public UILabel m_FragNum = null;
    public UILabel m_FragExchangeNum = null;
    public GameObject m_goExchangeUnlock = null;
    public GameObject m_GemRedPoint = null;

    public GameObject m_MaxLvTips = null;

    /// <summary>
    /// Cleared in RebuildWidget and set true by ReflashInfoNormal whenever it writes prompt text.
    /// It reaches m_PayGoldPrompt2 only when DelayRefreshFun runs, so the prompt appears about 0.3
    /// seconds after the rest of the panel.
    /// </summary>
    private bool isShowPayGoldPrompt2;
    public UILabel m_ChangePowerProg;
    /// <summary>
    /// Has the last word in IsPayGold and IsUpgradePayGold, because it receives their result by ref
    /// after the level, achievement and zero-price rules have run. It can also append to the
    /// pay-gold prompt in ReflashInfoNormal.
    /// </summary>
    private TrophyToGoldBuyProc m_TrophyToGoldBuyProc = new TrophyToGoldBuyProc();

    /// <summary>
    /// TipsLoop and TipsLoop2 each start an alpha tween on m_MaxLvTips between 0.5 and 0.9, in
    /// opposite directions, and register the other as onFinished. Once Awake starts the first
    /// tween, the label keeps pulsing for as long as the tweens keep finishing.
    /// </summary>
    void TipsLoop(UITweener tween)
    {
        MultiTweenAlpha.Begin(m_MaxLvTips, 1, 0.5f, 0.9f).onFinished = TipsLoop2;
    }
    void TipsLoop2(UITweener tween)
    {
        MultiTweenAlpha.Begin(m_MaxLvTips, 1, 0.9f, 0.5f).onFinished = TipsLoop;
    }

    public void InitFireSeedEnter()
    {
        // The entry exists only in the plain garage state. In every other state the instance is
        // hidden but kept, so returning to the garage reuses it instead of cloning the prefab
        // again.
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE)
        {
            // Create
            if (FireSeedEnterInstance == null && FireSeedEnterPerbab != null)
            {
                // The clone's local position is saved before reparenting because assigning
                // transform.parent keeps the world position and changes the local one. Restoring
                // pos1 puts the prefab's own offset back relative to the "Panel" child, and the
                // scale is reset to one. If no "Panel" child is found, the clone stays unparented
                // but is still shown below.
                FireSeedEnterInstance = GameObject.Instantiate(FireSeedEnterPerbab) as FireSeedEnter;
                if (FireSeedEnterInstance)
                {
                    Vector3 pos1 = FireSeedEnterInstance.transform.localPosition;
                    Transform PanelTransform = this.transform.Find("Panel");
                    if (PanelTransform)
                    {
                        FireSeedEnterInstance.transform.parent = PanelTransform;
                        FireSeedEnterInstance.transform.localPosition = pos1;
                        FireSeedEnterInstance.transform.localScale = Vector3.one;
                    }
                }
            }

            // Runs on every refresh, not only after creation, so the entry is re-shown and its
            // contents refreshed against this menu's game object each time the garage rebuilds.
            if (FireSeedEnterInstance)
            {
                ssUtil.SetObjActive(FireSeedEnterInstance.gameObject, true);
                FireSeedEnterInstance.RefreshFireSeed(this.gameObject);
            }
        }
        else
        {
            if (FireSeedEnterInstance)
            {
                ssUtil.SetObjActive(FireSeedEnterInstance.gameObject, false);
            }
        }
    }
    public void OnFireSeedEnter()
    {
        // When the entry is not locked, the fire info is requested and the top bar's return state
        // is cleared. When it is locked, one of two tips is shown depending on whether the system
        // is enabled. If the instance was never created, a click on a locked entry does nothing.
        if (!ssFireSeedData.ShouldFireSeedEntryLock())
        {
            ssFireSeedData.ReqGetFireInfo(true, false);
            MenuTopNav.ClearStateFrom();
        }
        else if (FireSeedEnterInstance != null)
        {
            if (ssFireSeedData.IsFireSeedSystemEnable())
            {
                FireSeedEnterInstance.ShowEnterRuleTip();
            }
            else
            {
                FireSeedEnterInstance.ShowDisableTip();
            }
        }
    }

	void DelayRefreshFun()
	{
        // DelayRefreshFun reaches this point only through Invoke, 0.3 seconds after DelayRefresh.
        // If the menu was hidden in the meantime, the whole delayed refresh is skipped.
        if (!gameObject.active)
        {
            return;
        }

        // Applies the flag that RebuildWidget reset and ReflashInfoNormal then computed. Running
        // here rather than in RebuildWidget is why the prompt appears after the delay.
        m_PayGoldPrompt2.SetActiveRecursively(isShowPayGoldPrompt2);

        List<uint> carsList = Garage.Instance.m_TotalCarsList;
        uint cid = carsList[Garage.Instance.m_CurrentIndex];
        if (carsList.Count > 0)
        {
            // chRate picks the buff icon and the coefficient shown in the extra-score label: 1
            // gives GarageBuffIcon3 and 4, 2 gives GarageBuffIcon2 and 10, and 3 gives
            // GarageBuffIcon and 15. Any other positive value keeps the coefficient 4 and leaves
            // the icon unchanged. For example, chRate 2 formats "MenuGarage_ExtrScore" with 10. A
            // zero or negative chRate hides the block.
            sbyte cCarType = ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].chRate;
            if (cCarType <= 0)
            {
                m_objExtrScore.SetActiveRecursively(false);
            }
            else
            {
                m_objExtrScore.SetActiveRecursively(true);
                int nScoreCof = 4;
                if (cCarType == 1)
                {
                    m_CofIcon.spriteName = "GarageBuffIcon3";
                    nScoreCof = 4;
                }
                else if (cCarType == 2)
                {
                    m_CofIcon.spriteName = "GarageBuffIcon2";
                    nScoreCof = 10;
                }
                else if (cCarType == 3)
                {
                    m_CofIcon.spriteName = "GarageBuffIcon";
                    nScoreCof = 15;
                }
                m_labExtrScoreCof.text = string.Format(Localization.instance.Get("MenuGarage_ExtrScore"), nScoreCof);
            }
        }

        // The weekly special marker is always hidden here, whatever the car.
        m_WeekSpecialCar.SetActiveRecursively(false);

        //new skill
        int nActionSkillCnt = 0;
        // The skill root stays hidden unless the player profile returns skill info for this car.
        // nActionSkillCnt then stays 0, which leads to the no-skill tips below.
        m_VehicleSkillUIRoot.SetActiveRecursively(false);
        Protocol.ActivityVehicleSkillInfo activityVehicleSkillInfo = ssPlayerProfile.GetVehicleSkillInfo(cid);
        if (activityVehicleSkillInfo != null)
        {
            m_VehicleSkillUIRoot.SetActiveRecursively(true);
            // Each child is detached before Destroy because Destroy only takes effect at the end
            // of the frame. Without the detach, childCount would never drop and this loop would
            // not end.
            while(m_VehicleSkillUIRoot.transform.childCount != 0)
            {
                Transform t = m_VehicleSkillUIRoot.transform.GetChild(0);
                t.parent = null;
                GameObject.Destroy(t.gameObject);
            }
            var skillTemplateAsset = Resources.Load("ItemVehicleSkill") as GameObject;
            // The first pass only counts the skills that the second pass will draw, so the column
            // can be centred before any item exists. Both passes must use the same filters: the
            // special skill of vehicles whose bVehicleType is 1, and the ID range of the current
            // view. If the filters differ, the centring is off.
            for (int i = 0; i < activityVehicleSkillInfo.bSkillNum; ++i)
            {
                if (ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].bVehicleType == 1)
                {
                    uint speSkillID = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(cid);
                    if (activityVehicleSkillInfo.astSkill[i].wID == speSkillID)
                    {
                        continue;
                    }
                }

	                Protocol.VehicleSkill vehicleSkill = activityVehicleSkillInfo.astSkill[i];
	                if (m_ShowFeature == FEATURE_TYPE.NORMAL_FEATURE)
	                {
	                    if (vehicleSkill.wID < 100)
	                    {
	                        nActionSkillCnt++;
	                    }
	                }
                    else if (m_ShowFeature == FEATURE_TYPE.PVP_FEATURE)
                    {
                        if (vehicleSkill.wID >= 100 && vehicleSkill.wID < 400)
                        {
                            nActionSkillCnt++;
                        }
                    }
            }
            Vector3 skillPos = ssUtil.ZeroVect;
            // Centres the column on y = 0 using 44 units per item with integer division. For 3
            // skills, y starts at -(2*44/2) = -44, and the items land at -44, 0 and 44. For 2
            // skills they land at -22 and 22. Each item also shifts 11 units right, so the column
            // slants.
            skillPos.y = -((nActionSkillCnt - 1)*44/2);
            for (int i = 0; i < activityVehicleSkillInfo.bSkillNum; ++i)
            {
                if (ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].bVehicleType == 1)
                {
                    uint speSkillID = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(cid);
                    if (activityVehicleSkillInfo.astSkill[i].wID == speSkillID)
                    {
                        continue;
                    }
                }

	                Protocol.VehicleSkill vehicleSkill = activityVehicleSkillInfo.astSkill[i];
	                // In the normal view only IDs below 100 are drawn. In the PvP view only IDs
	                // from 100 and below 400 are drawn.
	                if (m_ShowFeature == FEATURE_TYPE.NORMAL_FEATURE && vehicleSkill.wID >= 100)
	                {
	                    continue;// 1xx is for pvp | skillID from 100 is pvp skill
	                }
                    else if (m_ShowFeature == FEATURE_TYPE.PVP_FEATURE && (vehicleSkill.wID < 100 || vehicleSkill.wID >= 400))
                    {
                        continue; // 1xx is for pvp | skillID from 100 is pvp skill; 4xx is for slot lock skill
                    }

                // Items are cloned from the vehicleSkillTemplate field. Each one is parented under
                // the skill root at unit scale and initialised with its skill entry.
                GameObject skillObj = GameObject.Instantiate(vehicleSkillTemplate) as GameObject;
                skillObj.transform.parent = m_VehicleSkillUIRoot.transform;
                skillObj.transform.localScale = ssUtil.OneVect;
                skillObj.transform.localPosition = skillPos;
                skillObj.GetComponent<ItemVehicleSkill>().Init(vehicleSkill);

                skillPos.y += 44;
                skillPos.x += 11;
            }
            // Releases the asset that Resources.Load returned earlier in this method.
            Resources.UnloadAsset(skillTemplateAsset);
        }

        // With no drawn skills, the normal view shows the first tip only when bVehicleType is not
        // 2. Otherwise both tips keep the hidden state that RebuildWidget gave them. The PvP view
        // always swaps to the second tip.
        if (nActionSkillCnt == 0)
        {
            if (m_ShowFeature == FEATURE_TYPE.NORMAL_FEATURE)
            {
                if (ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].bVehicleType != 2)
                {
                    m_NonSkillTips1.SetActiveRecursively(true);
                    m_NonSkillTips2.SetActiveRecursively(false);
                }
            }
            else if (m_ShowFeature == FEATURE_TYPE.PVP_FEATURE)
            {
                m_NonSkillTips1.SetActiveRecursively(false);
                m_NonSkillTips2.SetActiveRecursively(true);
            }
        }
	}

    public void DelayRefresh()
    {
        // Each call queues a separate Invoke, so two calls within 0.3 seconds run DelayRefreshFun
        // twice.
        Invoke("DelayRefreshFun", 0.3f);
    }

	/////////// slots callback
	public void OnModi()
	{
        SwitchModi();
	}

    public void SwitchModi()
    {
        // Acts as a toggle. Normal vehicles move between the garage and MODI, and sport vehicles
        // between the garage and REFITTING. The choice depends on whether the target menu already
        // exists and is active. Any other vehicle type leaves the state unchanged.
        if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_NORMAL_VEHICLE)
        {
            if (!MenuModi.HasInstance || !MenuModi.Instance.gameObject.active)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MODI);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            }
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_SPORT_VEHICLE)
        {
            if (!MenuRefitting.HasInstance || !MenuRefitting.Instance.gameObject.active)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.REFITTING);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            }
        }
    }

    void OnBuyLottery()
    {
        MenuLottery.OnLotteryBtnClick(MenuLottery.CurrencyType.ECT_None);
    }

    bool IsNormalDiscount()
    {
        // These three helpers map the selected car ID to its commodity ID through GetNativeID
        // before asking ssUtil. GetDiscount returns the multiplier applied to the base price, so
        // 0.8 turns 1000 into 800.
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.IsNormalDiscount(commodityID);
    }
    bool IsVipDiscount()
    {
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.IsVipDiscount(commodityID);
    }
    float GetDiscount()
    {
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.GetCommodityDiscount(ssPlayerProfile.Instance.m_CommodityData[commodityID], false);
    }
    void OnBuyCar()
    {
        // Builds the confirmation text from the discounted price, formatted with "f0". A gold
        // price of 1000 with discount 0.8 shows "800". BuyCar is passed as the OK callback and
        // recomputes the price when the popup is confirmed.
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        SSRes.Commodity commodity = ssPlayerProfile.Instance.GetCommodity(commodityID);
        float price; string sKey;
        if (IsPayGold())
        {
            sKey = "Gold";
            price = (float)commodity.iGoldPrice;
        }
        else
        {
            sKey = "Trophy";
            price = (float)commodity.iTrophyPrice;
        }

        price *= GetDiscount();

        // A qualification-limited commodity can be bought only when the VIP level is above zero.
        // Other players get a yes/no popup whose yes opens the VIP panel instead of buying.
        if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_QUALIFICATION_LIMIT))
        {
            if (ssVipData.m_VipLevel > 0)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyCar, null, string.Format(Localization.instance.Get("ConfirmCostGoldBuyThisCar"), price.ToString("f0"), Localization.instance.Get(sKey)));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, OpenVipPanel, null, Localization.instance.Get("BuyCarVipOnly"));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyCar, null, string.Format(Localization.instance.Get("ConfirmCostGoldBuyThisCar"), price.ToString("f0"), Localization.instance.Get(sKey)));
        }
    }

    void OnPvpBuy()
    {
        // The current UI state is stored first so that the top bar's back button returns from the
        // PvP shop to this screen.
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;        	// set TopNavReturn State
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_PVPSHOP_IR);
    }

    void BuyCar()
    {
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        SSRes.Commodity commodity = ssPlayerProfile.Instance.GetCommodity(commodityID);
        // The gold price is charged as PAYTYPE_DIAMOND and the trophy price as PAYTYPE_GOLD. The
        // discounted price is truncated by the int cast, while the popup rounds with "f0". For 999
        // * 0.85 = 849.15 both give 849, but a result of 849.6 would be shown as 850 and charged
        // as 849.
        Protocol.ENMPAYTYPE type; int price = 0;
        if (IsPayGold())
        {
            type = Protocol.ENMPAYTYPE.PAYTYPE_DIAMOND;
            price = commodity.iGoldPrice;
        }
        else
        {
            type = Protocol.ENMPAYTYPE.PAYTYPE_GOLD;
            price = commodity.iTrophyPrice;
        }

        price = (int)(price * GetDiscount());
        // The request names ssPlayerInfo.CurVehicleID, buys one unit and is sent only when
        // CanAffordCost passes. Otherwise this method sends nothing.
        if (ssItemData.CanAffordCost(type, price))
        {
            ssItemData.RequestBuyCommodity(ssPlayerInfo.CurVehicleID, type, null, 1);          
        }
    }
    void OpenVipPanel()
    {
        // Records the garage as the VIP panel's origin before switching to it. OnBuyVIP below does
        // the same for the VIP button.
        MenuBuyVIPMod.m_From = ViewGarage.UIState.GARAGE;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    void OnBuyVIP()
    {
        MenuBuyVIPMod.m_From = ViewGarage.UIState.GARAGE;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    public void UnlockCar()
    {
        // Reactivates the whole menu hierarchy before playing the unlock animation through
        // SendMessage, so that the "Play" receiver is active when the message arrives.
        base.gameObject.SetActiveRecursively(true);
        m_CarLockAnim.SetActiveRecursively(true);
        m_CarLockAnim.SendMessage("Play");
        if (ssPlayerInfo.Instance.CanOpenShareLogic())
        {            
            // The car ID is remembered so that GoToShareCar can tell whether the player is still
            // on the same car. The share step is scheduled 1.3 seconds later, only when the last
            // selected platform is one of the two listed and the client tag has not closed the car
            // share button.
            m_iNeedShareCar = ssPlayerInfo.CurVehicleID;
            bool isOK = WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX;
            isOK = isOK && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.TYPE_CLIENTTAGKEY_CLOSE_ShareBtn_Car);
            if (isOK)
            {
                Invoke("GoToShareCar", 1.3f);
            }            
        }            
    }
    void GoToShareCar()
    {
        // If the player switched cars during the 1.3-second delay, CurVehicleID no longer matches
        // and the share is dropped.
        if (ssPlayerInfo.CurVehicleID == m_iNeedShareCar)
        {            
            MenuViewCar.Instance.OnShareCar();
        }
    }
    uint m_iNeedShareCar;
    void OnUpgrade()
    {
        // The popup shows the upgrade price without any discount. It defaults to the trophy cost
        // and switches to the gold cost when IsUpgradePayGold says so. Upgrade is the OK callback.
        ssPlayerProfile ssPlayerProfile = ssPlayerProfile.Instance;
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.GetVehicleParam(ssPlayerInfo.CurVehicleID);
        int price = vehicleParam.iUpgradeTrophy;
        string sKey = "Trophy";
        if (IsUpgradePayGold())
        {
            sKey = "Gold";
            price = vehicleParam.iUpgradeGold;
        }
        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, Upgrade, null, string.Format(Localization.instance.Get("ConfirmCostGoldUpgradeThisCar"), price, Localization.instance.Get(sKey)));
    } 

    void OnChangePower()
    {
        MenuVChangePower.OnEntryBtnClick();
    }

    void Upgrade()
    {
        // Uses the same currency mapping as BuyCar: the gold cost is paid as PAYTYPE_DIAMOND and
        // the trophy cost as PAYTYPE_GOLD. The bRes result filled by the request is not read
        // afterwards.
        ENMPAYTYPE type;
        if (IsUpgradePayGold())
        {
            type = ENMPAYTYPE.PAYTYPE_DIAMOND;
        }
        else
        {
            type = ENMPAYTYPE.PAYTYPE_GOLD;
        }
        bool bRes = false;
        ssVehicleData.RequestUpgradeVehicle(ref bRes, ssPlayerInfo.CurVehicleID, type);
    }

    public void UpgradeDone()
    {
        // Plays the refit sound through NGUITools. It is public so that the upgrade flow can call
        // it once the upgrade completes.
        NGUITools.PlaySound(m_AudioRefit);
    }
	/////////// slots callback over

    void Awake()
    {
        // Starts the endless pulse of the max-level tips and hides every next-level preview bar
        // until a refresh decides otherwise.
        MultiTweenAlpha.Begin(m_MaxLvTips, 1, 0.9f, 0.5f).onFinished = TipsLoop;
        ShowModiInc(false);
    }

    void OnSelectNew(GameObject sender)
    {
        uint carID =0;
        // Count-point NEW markers are named after their car ID in RefreshCountPoint, so parsing
        // the sender's name recovers the car. Senders whose names are not numbers are ignored.
        bool bParse = uint.TryParse(sender.name, out carID);
        if (bParse && MenuArrow.HasInstance)
        {
            MenuArrow.Instance.OnSelectCar(carID);
        }    
    }

    /// <summary>
    /// Parallel lists: index i in each one belongs to car i of Garage.Instance.m_TotalCarsList.
    /// </summary>
    List<GameObject> m_CountPointList = new List<GameObject>();
    List<GameObject> m_CountPointNewList = new List<GameObject>();
    public void RefreshCountPoint()
    {
        // The dots and markers are rebuilt only when the car count differs from the number of
        // dots. Otherwise the existing objects are reused and only their colours and the red point
        // are updated.
        int count = Garage.Instance.ShowCarCount;

        if (m_CountPointList.Count != count)
        {
            foreach(GameObject o in m_CountPointList)
            {
                Destroy(o);
            }
            m_CountPointList.Clear();

            foreach (GameObject o in m_CountPointNewList)
            {
                Destroy(o);
            }
            m_CountPointNewList.Clear();

            int space = 15;
            // The dots are spaced 15 units apart and start at -(count/2)*15 with integer division.
            // For 5 cars, begin is -30 and the dots sit at -30, -15, 0, 15 and 30. For 4 cars,
            // begin is also -30, so the dots sit at -30, -15, 0 and 15.
            int begin = -(count / 2) * space;
            for (int i = 0; i < count; i++)
            {
                GameObject point = GameObject.Instantiate(Resources.Load("UI/Normal/CountPoint")) as GameObject;
                point.transform.parent = m_CountPoint.transform;
                point.transform.localPosition = new Vector3(begin + space * i, 0, 0);
                UISprite sprite = point.GetComponent<UISprite>();
                // The dot's scale is set to the atlas sprite's outer width and height, which sizes
                // the sprite to its atlas size.
                point.transform.localScale = new Vector3(sprite.GetAtlasSprite().outer.width, sprite.GetAtlasSprite().outer.height, 1);
                m_CountPointList.Add(point);

	            // 将NEW点标记加到小圆点上 因为Atlas的原因 不好放在一起
                GameObject pointnew = GameObject.Instantiate(Resources.Load("UI/Normal/CountPointNew")) as GameObject;
                pointnew.transform.parent = m_CountPoint.transform;
                pointnew.transform.localPosition = new Vector3(begin + space * i, -50, 0);
                pointnew.transform.localScale = Vector3.one;
                UISprite newSprite = pointnew.GetComponentInChildren<UISprite>();
                newSprite.MakePixelPerfect();
                m_CountPointNewList.Add(pointnew);

                // The marker's name is the car ID string. OnSelectNew parses it, and
                // RedPoint.Touch below uses the same string as its key.
                pointnew.name = Garage.Instance.m_TotalCarsList[i].ToString();
                RedPoint redpoint = pointnew.AddComponent<RedPoint>();
                redpoint.IsVehicle = true;
                UIButtonMessage btnMsg = pointnew.GetComponent<UIButtonMessage>();
                if (btnMsg)
                {
                    btnMsg.target = base.gameObject;
                }
            }
        }

        for (int i = 0; i < count; i++)
        {
            UISprite sprite = m_CountPointList[i].GetComponent<UISprite>();

            // Dots for cars the player does not own are tinted gray; owned cars get white.
            if (!ssVehicleData.m_VehicleList.ContainsKey(Garage.Instance.m_TotalCarsList[i]))
            {
                sprite.color = Color.gray;
            }
            else
            {
                sprite.color = Color.white;
            }
        }

        // The key is the current car's ID string, which matches the name given to that car's NEW
        // marker.
        RedPoint.Touch(Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex].ToString(), true);// hide the new red point of the current car
    }

    void ShowModiInc(bool bShow)
    {
        for (int i = 0, count = m_ProgressInc.Length; i < count; ++i)
        {
            m_ProgressInc[i].gameObject.SetActiveRecursively(bShow);
        }
    }

    public bool IsPayGold()
    {
        uint id = Garage.Instance.m_CurrentSelectedCarID;
        // A car with no commodity entry counts as a trophy purchase. The commodity is looked up by
        // the selected car ID as is, without GetNativeID.
        if (!ssPlayerProfile.Instance.m_CommodityData.ContainsKey(id)) return false;
        SSRes.Commodity commodity = ssPlayerProfile.Instance.m_CommodityData[id];

        bool bPayGold = false;
        // The rules are tried in order and the first one that matches chooses gold. An
        // iGoldLevelLimit of 0 means no level rule, and an iGoldAchievementLevel of -1 means no
        // achievement rule. For example, a limit of 20 at player level 25 chooses gold. A trophy
        // price of 0 also forces gold. The TrophyToGoldBuyProc can still change the answer
        // afterwards.
        if (commodity.iGoldLevelLimit != 0 && ssPlayerInfo.Level >= commodity.iGoldLevelLimit)
        {
            bPayGold = true;
        }
        else if (commodity.iGoldAchievementLevel != -1 && ssAchievementData.m_AchievementList[(uint)commodity.iGoldAchievementID].bLevel >= commodity.iGoldAchievementLevel)
        {
            bPayGold = true;
        }
        else if (commodity.iTrophyPrice == 0)
        {
            bPayGold = true;
        }

        m_TrophyToGoldBuyProc.IsGoldBuy(id, ref bPayGold);

        return bPayGold;
    }
    public bool IsUpgradePayGold()
    {
        uint id = Garage.Instance.m_CurrentSelectedCarID;
        // Same rule chain as IsPayGold, but for upgrades. It reads the vehicle parameters, and an
        // iUpgradeTrophy of 0 forces gold. A car missing from the vehicle data returns false.
        if (!ssPlayerProfile.Instance.m_VehicleData.ContainsKey(id)) return false;
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.m_VehicleData[id];

        bool bPayGold = false;
        if (vehicleParam.iGoldLevelLimit != 0 && ssPlayerInfo.Level >= vehicleParam.iGoldLevelLimit)
        {
            bPayGold = true;
        }
        else if (vehicleParam.iGoldAchievementLevel != -1 && ssAchievementData.m_AchievementList[(uint)vehicleParam.iGoldAchievementID].bLevel >= vehicleParam.iGoldAchievementLevel)
        {
            bPayGold = true;
        }
        else if (vehicleParam.iUpgradeTrophy == 0)
        {
            bPayGold = true;
        }
        m_TrophyToGoldBuyProc.IsGoldBuy(id, ref bPayGold);
        return bPayGold;
    }

    uint GetAchievementLevelValue(uint id, int level)
    {
        uint ret = 0;
        // Levels 0 to 3 map to the achievement's default value and its bronze, silver and gold
        // thresholds. Any other level returns 0. The result is used as the target number in the
        // pay-gold unlock prompts.
        switch (level)
        {
            case 0:
                ret = ssPlayerProfile.Instance.GetAchievement(id).dwDefaultValue;
                break;
            case 1:
                ret = ssPlayerProfile.Instance.GetAchievement(id).dwBronceThreshold;
                break;
            case 2:
                ret = ssPlayerProfile.Instance.GetAchievement(id).dwSilverThreshold;
                break;
            case 3:
                ret = ssPlayerProfile.Instance.GetAchievement(id).dwGoldThreshold;
                break;
            default:
                break;
        }

        return ret;
    }

	void ReflashGemPanel(uint cid) //是否显示排气孔开口状态
	{
	    // The gem tips are hidden in MODI and VCHANGE_POWER. In other states the tips object is
	    // left as it was.
	    if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
	    {
	        m_GemsTips.SetActiveRecursively(false);
	    }

	    ssVehicleInfo vehicelInfo = null;
        if (ssVehicleData.m_VehicleList.ContainsKey(cid))
        {
            vehicelInfo = ssVehicleData.m_VehicleList[cid];
        }

        // The notch panel appears only for an owned car while none of the modify, refitting or
        // change-power screens is active. Otherwise the notches and the gem red point are both
        // hidden.
        if ( vehicelInfo != null                                                                       //是否已购买
            && ViewGarage.m_CurrentUIState != ViewGarage.UIState.MODI                                  //是否在改装界面
            && ViewGarage.m_CurrentUIState != ViewGarage.UIState.REFITTING                             //是否在超跑车改装界面
                && ViewGarage.m_CurrentUIState != ViewGarage.UIState.VCHANGE_POWER)
	        {
            //set START
            m_GemsNotchRoot.SetActiveRecursively(true);
            // The red point is cleared first and then shown again only if ReflashGemRedPoint finds
            // the free jewel lottery time has passed.
            m_GemRedPoint.SetActiveRecursively(false);
            ReflashGemRedPoint();

	        uint notchTurnOnFlag = vehicelInfo.m_gemsNotchTurnOnFlag;
            SSRes.VehicleParam vp = null;
            ushort notchFlag = 0;
            // The set of notches that can be punched comes from the car's chRate. If the vehicle
            // has no parameters, notchFlag stays 0 and no notch can be punched.
            if (ssPlayerProfile.Instance.m_VehicleData.TryGetValue(vehicelInfo.ID, out vp))
            {
                notchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)vp.chRate);
            }

	        for (int i = 0; i < m_GemNotch.Length; i++)
	        {
	            m_GemNotch[i].m_notchType = (byte) i;
	            // Bit i of each flag word belongs to notch i. For example, a turn-on flag of 5
	            // (binary 101) marks notches 0 and 2 as owned and notch 1 as not. A non-zero gem
	            // instance ID means the notch holds a gem, and 0 is written back when it is empty.
	            m_GemNotch[i].m_bOwn = ((byte) (notchTurnOnFlag >> i) & 1) == 1;
                m_GemNotch[i].m_bCanPunch = ((byte)(notchFlag >> i) & 1) == 1;
	            m_GemNotch[i].m_bHasGem = vehicelInfo.m_gemsInstanceIDs[i] != 0;
                if (m_GemNotch[i].m_bHasGem)
	            {
	                m_GemNotch[i].gemsInstanceID = vehicelInfo.m_gemsInstanceIDs[i];
	            }
	            else
	            {
	                m_GemNotch[i].gemsInstanceID = 0;
	            }
	        }
            //##更改战斗力相关
	        SSRes.CombatValueCfg[] cvcs = ssPlayerProfile.Instance.GetJewelCombatValueCfgByCombatValue(GemsDataManager.Instance.CurrentCombatValue);
	        // Only the first config entry is used. dwScoreRatio is scaled by 0.1 to get a
	        // percentage, so a ratio of 25 shows as "2.5%".
	        if (cvcs != null && cvcs.Length > 0 && cvcs[0] != null)
	        {
	            m_GemsNotchTips1.text = string.Format(Localization.instance.Get("MenuJewelExpert_ScoreAdd"), cvcs[0].bCombatLevel);
	            m_GemsNotchTips2.text = (((float)cvcs[0].dwScoreRatio) * 0.1f).ToString() + "%";
	        }
	        //set END
	    }
	    else
	    {
	        m_GemsNotchRoot.SetActiveRecursively(false);
            m_GemRedPoint.SetActiveRecursively(false);
        }
	}

    void ReflashGemRedPoint()
    {
        // The red point is shown once the server time is past the free jewel lottery time. The
        // lottery time is cast to int for the comparison.
        if (ssUtil.GetCurrentServerTime() > ((int)ssLotteryData.m_FreeJewelLotteryTime))
        {
            m_GemRedPoint.SetActiveRecursively(true);
        }
        else
        {
            m_GemRedPoint.SetActiveRecursively(false);
        }
    }

    void ReflashInfoNormal(uint cid)
	{
		// The prompt label is looked up once and may be written in either branch below. Whether it
		// is shown depends on isShowPayGoldPrompt2, which DelayRefreshFun applies later.
		UILabel PayGoldPromptText = m_PayGoldPrompt2.transform.FindChild("Label").GetComponent<UILabel>();

        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(cid);
        int L1 = 0;
        int L2 = 0;
        int L3 = 0;
        // For an unowned car, L1 to L3 stay 0 and bCarState becomes false. The stat bars then show
        // base-level values without the next-level preview.
        bool bCarState = true;
        if (!ssVehicleData.m_VehicleList.ContainsKey(cid))                     // 是否购买
        {
            SSRes.Commodity cm = ssPlayerProfile.Instance.m_CommodityData[cid];
            bool bPayGold = IsPayGold();

            // ShowCarLock hides every buy control first, so the tag chain below only needs to
            // switch on the control it chooses.
            ShowCarLock();
			uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
            // The chain stops at the first match. A countdown tag combined with a second tag is
            // therefore tested before the countdown tag alone, and both of those are tested before
            // the discount and qualification checks. Reordering the branches changes which button
            // a car with several tags gets.
            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_LOOK_WIN))
            {
                m_ButtonBuyLottery.SetActiveRecursively(true);
            }
            else if(!ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_LOOK_WIN))
            {
                m_ButtonBuyCar.SetActiveRecursively(true);
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_PVP_SHOP))
            {
                m_ButtonPvpBuyCar.SetActiveRecursively(true);
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_VEHICLE_FRAGMENT))
            {
                m_ButtonFragExchange.SetActiveRecursively(true);
                m_FragExchangeNum.text = ssVehicleFragmentData.m_VehicleFragmentGoal.ToString();
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_GIFT_SHOP))
            {
                m_ButtonGiftShop.SetActiveRecursively(true);
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
                ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_ACTIVE_VEHICLE))
            {
                // Cars that take the active-vehicle path show their activation button with the
                // lock removed, even though they are not owned yet.
                m_ButtonActiveTCar.SetActiveRecursively(true);
                HideCarLock();
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN))
            {
                m_ButtonBuyOff.SetActiveRecursively(true);
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_NORMAL_DISCOUNT) && ssVipData.m_VipLevel > 0)
            {
                m_BuyCarVIP.SetActiveRecursively(true);
                m_ButtonBuyCar.SetActiveRecursively(true);
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_QUALIFICATION_LIMIT))
            {
                m_CarVipFlag.SetActiveRecursively(true);
                m_ButtonBuyCar.SetActiveRecursively(true);
            }
            else
            {
                m_ButtonBuyCar.SetActiveRecursively(true);
            }

            // The currency flags are set only when the chosen branch showed the plain buy button.
            if (m_ButtonBuyCar.active)
            {

                if (!bPayGold)
                {
                    m_BuyFlagGold.gameObject.active = false;
                    m_BuyFlagTrophy.gameObject.active = true;
                }
                else
                {
                    m_BuyFlagGold.gameObject.active = true;
                    m_BuyFlagTrophy.gameObject.active = false;
                }
            }

            // With the money-back tag, the label takes the gold rebate and hides the "Diamond"
            // child, then takes the trophy rebate and hides the "Gold" child. When both amounts
            // are positive, the trophy amount is the one left in the label.
            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_MONEY_BACK))
            {
                m_RetBackGold.SetActiveRecursively(true);
                UILabel _Label = m_RetBackGold.transform.Find("Label").GetComponent<UILabel>();

                if (cm.iRetBackGold > 0)
                {
                    _Label.text = cm.iRetBackGold.ToString();
                    m_RetBackGold.transform.Find("Diamond").gameObject.active = false;               
                }
                if (cm.iRetBackTrophy > 0)
                {
                    _Label.text = cm.iRetBackTrophy.ToString();
                    m_RetBackGold.transform.Find("Gold").gameObject.active = false;
                }         
            }

            // m_BuyCost shows the base price, while the m_BuyCarVIP label shows the discounted
            // price formatted with "f0". A trophy price of 500 with discount 0.9 therefore reads
            // 500 and 450. Each discount marker child is hidden when its own discount does not
            // apply.
            float discount = GetDiscount();
			if (IsVipDiscount() || IsNormalDiscount())
            {
                m_BuyCarVIP.SetActiveRecursively(true);
            }

            GameObject nDis     = m_BuyCarVIP.transform.Find("Dis").gameObject;
            GameObject vDis     = m_BuyCarVIP.transform.Find("Vip").gameObject;
			
            float goldPrice = cm.iGoldPrice * discount;
            float trohpyPrice = cm.iTrophyPrice * discount;

            if (!IsNormalDiscount())
            {
                nDis.active = false;
            }
            if (!IsVipDiscount())
            {
                vDis.active = false;
            }
            if (bPayGold)
            {
                m_BuyCost.text = cm.iGoldPrice.ToString();
                m_BuyCarVIP.transform.Find("Label").GetComponent<UILabel>().text = goldPrice.ToString("f0");
            }
            else
            {
                m_BuyCost.text = cm.iTrophyPrice.ToString();
                m_BuyCarVIP.transform.Find("Label").GetComponent<UILabel>().text = trohpyPrice.ToString("f0");
                // For trophy purchases, the prompt explains how gold buying unlocks. The level
                // rule takes precedence over the achievement rule, and the TrophyToGoldBuyProc may
                // still change the text and the flag.
                if (cm.iGoldLevelLimit != 0)
                {
                    PayGoldPromptText.text = string.Format(Localization.instance.Get("LevelUnLock"), cm.iGoldLevelLimit, ssPlayerInfo.Level);
                    isShowPayGoldPrompt2 = true;
                }
                else if (cm.iGoldAchievementLevel != -1)
                {
                    // The localization key is built from the achievement ID. It is formatted with
                    // the threshold for the required level and the player's current value for that
                    // achievement.
                    PayGoldPromptText.text = string.Format(Localization.instance.Get("AchievementTitle_" + cm.iGoldAchievementID + "_Unlock"), ssUtil.FmtNum(GetAchievementLevelValue((uint)cm.iGoldAchievementID, cm.iGoldAchievementLevel)), ssUtil.FmtNum(ssAchievementData.m_AchievementList[(uint)cm.iGoldAchievementID].dwValue));
                    isShowPayGoldPrompt2 = true;
                }

                m_TrophyToGoldBuyProc.GoldPromptProc(cid, PayGoldPromptText, ref isShowPayGoldPrompt2);
            }

            bCarState = false;

            // For unowned cars, the pulsing max-level tips are shown only for the extra vehicle
            // type.
            if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_EXTRA_VEHICLE)
            {
                m_MaxLvTips.SetActiveRecursively(true);
            }
            else
            {
                m_MaxLvTips.SetActiveRecursively(false);
            }
        }
        else                    // 已有车
        {
            HideCarLock();
            m_MaxLvTips.SetActiveRecursively(false);

            bool bTimeout = false;
            // A timed vehicle with a non-zero valid time shows its remaining time in the prompt.
            // bTimeout then suppresses the modify, upgrade and change-power buttons below, and
            // ShowCarBuyInfoForPeriod offers a permanent purchase.
            if (ssVehicleData.m_VehicleList[cid].m_ItemType == ItemDBType.ID_PERIOD_MOVE_ITEM && ssVehicleData.m_VehicleList[cid].m_ValidTime > 0)
            {
                isShowPayGoldPrompt2 = true;
                PayGoldPromptText.text = ssUtil.GetRestTime(ssVehicleData.m_VehicleList[cid].m_ObtainTime, ssVehicleData.m_VehicleList[cid].m_ValidTime);
                bTimeout = true;

                ShowCarBuyInfoForPeriod(cid);
            }

            ssVehicleInfo vehicleInfo = ssVehicleData.m_VehicleList[cid];
            
            L1 = vehicleInfo.EnhanceLvl[(int)READER_CTRL_TYPE.READER_ACCEL].Value;
            L2 = vehicleInfo.EnhanceLvl[(int)READER_CTRL_TYPE.READER_MAXSPEED].Value;
            L3 = vehicleInfo.EnhanceLvl[(int)READER_CTRL_TYPE.READER_GAS_CONSUM_SPEED].Value;
		
            // Normal cars count as maxed when all three enhance levels reach 4. Sport and extra
            // vehicles are judged by their refit level against GetRCarMaxLevel instead.
            bool bMax = (L1 == 4 && L2 == 4 && L3 == 4);
            VEHICLE_TYPE carType = (VEHICLE_TYPE)vehicleParam.bVehicleType;
            if (carType == VEHICLE_TYPE.VT_SPORT_VEHICLE || carType == VEHICLE_TYPE.VT_EXTRA_VEHICLE)
            {
                uint maxCarLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(cid);
                uint nRefitLevel = vehicleInfo.bRefitLevel;			
                bMax = nRefitLevel >= maxCarLevel;
            }

			// Cars with chRate 2 get the change-power controls instead of the upgrade ones once
			// they are maxed.
			bool bCarTypeEqualsTwo = vehicleParam.chRate == 2;
			if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI && bCarTypeEqualsTwo && !bMax)
			{
				m_ButtonChangePowerClose.SetActiveRecursively(true);
			}

            // In MODI, REFITTING and VCHANGE_POWER the car-selection dots and the unlock animation
            // are hidden. Only the garage view can show the modify button for a car that is not
            // yet maxed.
            if(ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI || ViewGarage.m_CurrentUIState == ViewGarage.UIState.REFITTING || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
            {
                m_CountPoint.SetActiveRecursively(false);
                m_CarLockAnim.SetActiveRecursively(false);
            }
            else
            {
                m_CountPoint.SetActiveRecursively(true);
                if (!bMax && !bTimeout)                            // 未满
                {              
                    m_ButtonModi.SetActiveRecursively(true); 
                }
            }
			
            // A maxed car that is not timed gets its next step. Cars with chRate 2 get the
            // change-power button in MODI when bIsOpenChangePower is set, the closed button in
            // MODI when it is not, and the modify button elsewhere. Other cars get one of the
            // upgrade controls.
            if (bMax && !bTimeout)                 // 满级
            {
				if (bCarTypeEqualsTwo)
				{// ChangePower button
					if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
					{
						if (vehicleParam.bIsOpenChangePower > 0) 
						{
                            m_ButtonChangePower.SetActiveRecursively(true);                  //檔位变化
                            SetChangePowerBtnStr(cid);
						}
						else
						{
							m_ButtonChangePowerClose.SetActiveRecursively(true);
						}
					}
					else
					{
                        m_ButtonModi.SetActiveRecursively(true);                             //改装按钮
					}
				}
				else
				{
					// After an upgrade, the closed variant is shown when the vehicle data has an
					// entry for this ID plus one, and the max variant when it does not. In either
					// case the active upgrade button is hidden.
					if (ssVehicleInfo.IsUpgradeDone(vehicleInfo.ID)) // 升级过
				    {
						if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(vehicleInfo.ID + 1))
						{
							m_ButtonUpgradeClose.SetActiveRecursively(true);
						}
						else
						{
							m_ButtonUpgradeMax.SetActiveRecursively(true);
						}
                        m_ButtonUpgrade.SetActiveRecursively(false);
				    }
				    else
				    {
                        m_ButtonUpgrade.SetActiveRecursively(true);
					
                        // The upgrade cost and currency follow IsUpgradePayGold. A trophy upgrade
                        // also writes the same level or achievement unlock prompt as the purchase
                        // path.
                        bool bPayGold = IsUpgradePayGold();

				        if (bPayGold)
					    {
						    m_UpgradeCost.text = vehicleParam.iUpgradeGold.ToString();
                            m_UpgradeFlagGold.gameObject.active = true;
						    m_UpgradeFlagTrophy.gameObject.active = false;
					    }
				        else
                        {
						    m_UpgradeCost.text = vehicleParam.iUpgradeTrophy.ToString();
                            m_UpgradeFlagGold.gameObject.active = false;
						    m_UpgradeFlagTrophy.gameObject.active = true;
						    if (vehicleParam.iGoldLevelLimit != 0)
						    {
							    PayGoldPromptText.text = string.Format(Localization.instance.Get("LevelUnLock"), vehicleParam.iGoldLevelLimit, ssPlayerInfo.Level);
                                isShowPayGoldPrompt2 = true;
						    }
						    else if (vehicleParam.iGoldAchievementLevel != -1)
						    {
                                PayGoldPromptText.text = string.Format(Localization.instance.Get("AchievementTitle_" + vehicleParam.iGoldAchievementID + "_Unlock"), ssUtil.FmtNum(GetAchievementLevelValue((uint)vehicleParam.iGoldAchievementID, vehicleParam.iGoldAchievementLevel)), ssUtil.FmtNum(ssAchievementData.m_AchievementList[(uint)vehicleParam.iGoldAchievementID].dwValue));
                                isShowPayGoldPrompt2 = true;
						    }
					    }
				    }
                }
            }
            else
            {
                // A car that is not maxed, or a timed car, gets no upgrade button.
                m_ButtonUpgrade.SetActiveRecursively(false);
            }
        }

        // The stat area depends on the vehicle type. Normal cars get the tweened stat bars, sport
        // vehicles get the skill and refit-level panel, and extra vehicles get a description, a
        // level and a skill row. The type is read again for the selected car ID rather than taken
        // from vehicleParam.
        if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_NORMAL_VEHICLE)    // 普通车
        {
            m_CarProperty1.SetActiveRecursively(true);
            m_CarProperty2.SetActiveRecursively(false);
            m_CarProperty3.SetActiveRecursively(false);

            _ShowNormalCarInfo(vehicleParam, bCarState, L1, L2, L3);
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_SPORT_VEHICLE)    // R车
        {
            m_CarProperty1.SetActiveRecursively(false);
            m_CarProperty2.SetActiveRecursively(true);
            m_CarProperty3.SetActiveRecursively(false);

            _ShowRCarInfo(cid);
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == VEHICLE_TYPE.VT_EXTRA_VEHICLE)  // T车
        {
            // For extra vehicles, every buy, upgrade, change-power and modify control shown above
            // is hidden again, because these cars are handled through their own skill and refit
            // buttons.
            m_CarVipFlag.SetActiveRecursively(false);
            m_BuyCarVIP.SetActiveRecursively(false);
            m_RetBackGold.SetActiveRecursively(false);
            m_ButtonBuyCar.SetActiveRecursively(false);
            m_ButtonPvpBuyCar.SetActiveRecursively(false);
            m_ButtonBuyOff.SetActiveRecursively(false);
            m_ButtonBuyLottery.SetActiveRecursively(false);
            m_ButtonFragExchange.SetActiveRecursively(false);
            m_ButtonGiftShop.SetActiveRecursively(false);
            m_ButtonUpgrade.SetActiveRecursively(false);
            m_ButtonUpgradeClose.SetActiveRecursively(false);
            m_ButtonUpgradeMax.SetActiveRecursively(false);
            m_ButtonChangePower.SetActiveRecursively(false);
            m_ButtonChangePowerClose.SetActiveRecursively(false);
            m_ButtonModi.SetActiveRecursively(false);
            m_BuyCarVIP2.SetActiveRecursively(false);
            m_RetBackGold2.SetActiveRecursively(false);
            m_CarProperty1.SetActiveRecursively(false);
            m_CarProperty2.SetActiveRecursively(false);
            m_CarProperty3.SetActiveRecursively(true);

            string des = Localization.instance.Get("TCarDes_" + Garage.Instance.m_CurrentSelectedCarID.ToString());

            m_CarProperty3.transform.FindChild("Info").GetComponent<UILabel>().text = des;

            UILabel level = m_CarProperty3.transform.Find("Level").GetComponent<UILabel>();

            ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(Garage.Instance.m_CurrentSelectedCarID, false);
            if (vehicleInfo != null)
            {
                // Shows the refit level against GetTCarMaxLevelWithBreach, with 0 for an unowned
                // car. A refit level of 3 and a maximum of 10 read "Lv.3/10".
                level.text = "Lv." + ssVehicleData.QueryVehicleInfo(Garage.Instance.m_CurrentSelectedCarID, false).bRefitLevel.ToString() + "/" + ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(Garage.Instance.m_CurrentSelectedCarID).ToString();
            }
            else
            {
                level.text = "Lv.0" + "/" + ssPlayerProfile.Instance.GetTCarMaxLevelWithBreach(Garage.Instance.m_CurrentSelectedCarID).ToString();
            }

            while (m_TSkillPoint.transform.childCount > 0)
            {
                // DestroyImmediate removes the child at once, so childCount drops and the loop
                // ends. A deferred Destroy here would loop forever.
                DestroyImmediate(m_TSkillPoint.transform.GetChild(0).gameObject);
            }	
            
            if (ssPlayerProfile.Instance.m_TCarSkillData.ContainsKey(Garage.Instance.m_CurrentSelectedCarID))
            {
                // One icon is added per skill group key in the car's skill data. Icons are placed
                // 80 units apart, and each icon's name is its x offset, so the names run "0",
                // "80", "160".
                int i = 0;
                foreach (System.Collections.Generic.KeyValuePair<uint, Dictionary<uint, SSRes.TCarSkill>> it in ssPlayerProfile.Instance.m_TCarSkillData[Garage.Instance.m_CurrentSelectedCarID])
                {
                    GameObject o = (GameObject)GameObject.Instantiate(m_TSkillPrefab);
                    o.name = i.ToString();
                    o.transform.parent = m_TSkillPoint.transform;
                    o.transform.localPosition = new Vector3(i, 0, 0);
                    o.transform.localScale = Vector3.one;

                    GameObject Lock = o.transform.Find("Lock").gameObject;
                    UILabel Lv = o.transform.Find("Lv").GetComponent<UILabel>();
                    UISprite Icon = o.transform.Find("Icon").GetComponent<UISprite>();

                    uint vid = Garage.Instance.m_CurrentSelectedCarID;
                    uint skid = 0;
                    // The skill level is read from ssTCarInfo and shown as 0 when the car or the
                    // skill group has no entry.
                    if (ssTCarInfo.m_TCarSkillLevel.ContainsKey(vid) && ssTCarInfo.m_TCarSkillLevel[vid].ContainsKey(it.Key))
                    {
                        skid = ssTCarInfo.m_TCarSkillLevel[vid][it.Key];
                    }
                    
                    Lv.text = "Lv." + skid.ToString();

                    // The first entry of the group supplies the icon and the refit level it needs
                    // to unlock. The icon is shown as locked, with its level hidden, when the car
                    // is unowned, when its refit level is below bUnlock, or when the group is
                    // empty.
                    if (ssPlayerProfile.Instance.m_TCarSkillData[vid][it.Key].Count > 0)
                    {
                        SSRes.TCarSkill sk = ssPlayerProfile.Instance.m_TCarSkillData[vid][it.Key][0];

                        ssVehicleInfo skillVehicleInfo = ssVehicleData.QueryVehicleInfo(vid, false);

                        Icon.spriteName = sk.wSkillID.ToString();
                        
                        if (skillVehicleInfo != null && skillVehicleInfo.bRefitLevel >= sk.bUnlock)
                        {
                            Lock.SetActiveRecursively(false);
                            Lv.gameObject.SetActiveRecursively(true);
                        }
                        else
                        {
                            Lock.SetActiveRecursively(true);
                            Lv.gameObject.SetActiveRecursively(false);
                        }
                    }
                    else
                    {
                        Lock.SetActiveRecursively(true);
                        Lv.gameObject.SetActiveRecursively(false);
                    }

                    i += 80;
                }
            }
        }
    }

	void ShowCarLock()
	{
	    // Shows the lock, hides the unlock animation and clears every buy, modify and upgrade
	    // control. The caller then switches on exactly the control it wants.
	    m_CarLock.SetActiveRecursively(true);
	    m_CarLockAnim.SetActiveRecursively(false);

        m_RetBackGold.SetActiveRecursively(false);
        m_RetBackGold2.SetActiveRecursively(false);
        m_BuyCarVIP.SetActiveRecursively(false);
        m_ButtonBuyCar.SetActiveRecursively(false);
        m_ButtonBuyOff.SetActiveRecursively(false);
        m_ButtonBuyLottery.SetActiveRecursively(false);
        m_BuyCarVIP2.SetActiveRecursively(false);
        m_ButtonModi.SetActiveRecursively(false);
        m_ButtonUpgrade.SetActiveRecursively(false);
	}

	void HideCarLock()
	{
	    // Clears the lock and the same buy controls but leaves the unlock animation alone. The VIP
	    // flag is restored for qualification-limited commodities, because the owned-car path never
	    // reaches the tag chain that sets it.
	    m_CarLock.SetActiveRecursively(false);

        m_RetBackGold.SetActiveRecursively(false);
        m_RetBackGold2.SetActiveRecursively(false);
        m_BuyCarVIP.SetActiveRecursively(false);
        m_ButtonBuyCar.SetActiveRecursively(false);
        m_ButtonBuyOff.SetActiveRecursively(false);
        m_ButtonBuyLottery.SetActiveRecursively(false);
        m_BuyCarVIP2.SetActiveRecursively(false);

		uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
		if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_QUALIFICATION_LIMIT))
        {
            m_CarVipFlag.SetActiveRecursively(true);
        }
	}

    public override void RebuildWidget()
    {
		// With an empty car list nothing is reset or drawn, and the widgets keep whatever state
		// they had.
		if (Garage.Instance.m_TotalCarsList.Count == 0) return;
        m_ButtonPvpBuyCar.SetActiveRecursively(false);
        m_ButtonFragExchange.SetActiveRecursively(false);
        m_ButtonGiftShop.SetActiveRecursively(false);
        m_ButtonActiveTCar.SetActiveRecursively(false);        
        m_CarVipFlag.SetActiveRecursively(false);
        m_objExtrScore.SetActiveRecursively(false);
		m_WeekSpecialCar.SetActiveRecursively(false);
        m_VehicleSkillUIRoot.SetActiveRecursively(false);
        m_PayGoldPrompt2.SetActiveRecursively(false);
        m_NonSkillTips1.SetActiveRecursively(false);
        m_NonSkillTips2.SetActiveRecursively(false);
        // Every widget that ReflashInfoNormal or DelayRefreshFun may switch on is cleared first,
        // together with the prompt flag, so that nothing from the previously selected car remains.
        // DelayRefresh is queued here, but its timer means it runs after ReflashInfoNormal has set
        // the flag.
        isShowPayGoldPrompt2 = false;
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE)
        {
            DelayRefresh();
        }

        m_ButtonModi.SetActiveRecursively(false);
        m_ButtonUpgrade.SetActiveRecursively(false);
        m_ButtonUpgradeMax.SetActiveRecursively(false);
        m_ButtonUpgradeClose.SetActiveRecursively(false);
        m_ButtonChangePower.SetActiveRecursively(false);
        m_ButtonChangePowerClose.SetActiveRecursively(false);
		
        uint cid = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(cid);
        // If the car has no vehicle parameters, the rebuild stops after logging a warning. The
        // widgets cleared above then stay hidden.
        if (vehicleParam == null)
        {
            ssLogger.LogWarning("Vehicle " + cid + " Do Not Exist!!!");
            return;
        }
        m_Logo.gameObject.SetActiveRecursively(false);

        ReflashInfoNormal(cid);

		// The normal view only hides the PvP block. The PvP view calls ShowCarSkillSlot, which
		// also hides the normal info.
		if (m_ShowFeature == FEATURE_TYPE.NORMAL_FEATURE)
		{
			m_InfoPVP.SetActiveRecursively(false);
		}
        else if (m_ShowFeature == FEATURE_TYPE.PVP_FEATURE)
		{
			ShowCarSkillSlot(cid);
        }

        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI || ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
        {
            m_ButtonCarAtlas.SetActiveRecursively(false);
            m_PanelSelectButton.SetActiveRecursively(false);
            m_CarListRedPoint.SetActiveRecursively(false);
        }
        else
        {
            // Reactivating the selection panel recursively turns both Switch children back on. One
            // of them is then hidden to match the current view, and the car-list red point is
            // shown only if ReflashCarListRedPoint finds one.
            m_ButtonCarAtlas.SetActiveRecursively(true);
            m_PanelSelectButton.SetActiveRecursively(true);
            m_CarListRedPoint.SetActiveRecursively(false);
            ReflashCarListRedPoint();

            GameObject Switch1 = m_PanelSelectButton.transform.Find("Switch1").gameObject;
            GameObject Switch2 = m_PanelSelectButton.transform.Find("Switch2").gameObject;

            if (m_ShowFeature == FEATURE_TYPE.NORMAL_FEATURE)
            {
                Switch2.SetActiveRecursively(false);
            }
            else
            {
                Switch1.SetActiveRecursively(false);
            }

            // The PvP switch button is removed when the client tag closes PvP.
            if (ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.TYPE_CLIENTTAGKEY_CLOSE_PVP))
            {
                m_PanelSelectButton.transform.Find("ButtonPVP").gameObject.SetActiveRecursively(false);
            }
        }

        // In VCHANGE_POWER the modify button is hidden again, even if ReflashInfoNormal switched
        // it on for a maxed chRate 2 car.
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
        {
            m_ButtonModi.SetActiveRecursively(false);
        }

        // These panels run last, so they can override earlier choices. RefreshVehicleFragProgress
        // calls HideCarLock for the current exchange car, which removes the lock that
        // ReflashInfoNormal showed.
        ReflashGemPanel(cid);
        RefreshVehicleFragProgress(cid);
        InitFireSeedEnter();
    }

    void ReflashCarListRedPoint()
    {
        // The atlas's red-point flags are refreshed first. The list's red point is shown when any
        // of the three car categories has one.
        MenuGarageAtlas.ReflashRedPoint();
        if (MenuGarageAtlas.isCom_RedPointShow || MenuGarageAtlas.isR_RedPointShow || MenuGarageAtlas.isTcar_RedPointShow)
        {
            m_CarListRedPoint.SetActiveRecursively(true);
        }
    }

    void _ShowRCarInfo(uint dwCarId)
    {
        // The level-0 config supplies the divisor and the default value for the skill text. If
        // there is no level-0 config, the skill name and description are left unchanged.
        uint maxCarLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(dwCarId);
		SSRes.RCarLevelCfg limitCarLevel = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, 0);
        ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(dwCarId, false);

        if (limitCarLevel != null)
		{
	        float percentAdd = 0.0f;
	        if (vehicleInfo != null)
	        {
                uint nRefitLevel = vehicleInfo.bRefitLevel;
                SSRes.RCarLevelCfg currentCarLevel = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, nRefitLevel);
	            if (currentCarLevel != null)
	            {
                    // The bonus is the current refit level's dwSkillPara1 divided by the level-0
                    // dwSkillParaTranslated, and the default value is scaled by the same divisor.
                    // For example, 30/100 + 5/100 gives 0.35 for the {0} placeholder. An unowned
                    // car contributes only the default part.
                    percentAdd = (float)currentCarLevel.dwSkillPara1 / (float)limitCarLevel.dwSkillParaTranslated;
	            }
	        }
            string titleKey = "RCarSkill_Name_" + dwCarId.ToString();
            string descKey = "RCarSkill_Des_" + dwCarId.ToString();
			string temp = Localization.instance.Get(titleKey);
            string skillName = temp;
            string temp2 = Localization.instance.Get(descKey);
            string skillInfo;
            
            // The value is formatted into the text only when the localized text contains "{0}".
            // Otherwise the text is shown as is.
            if (temp2.Contains("{0}"))
            {
                skillInfo = string.Format(temp2, (percentAdd + (limitCarLevel.fSkillDefaultValue / (float)limitCarLevel.dwSkillParaTranslated)));
            }
            else
            {
                skillInfo = temp2;
            }

            m_CarProperty2.transform.FindChild("SkillInfo").GetComponent<UILabel>().text = skillInfo;
            m_CarProperty2.transform.FindChild("SkillName").GetComponent<UILabel>().text = skillName + ":";
        }
	    
	    var Info = m_CarProperty2.transform.FindChild("LevelInfo");
		var Tip = m_CarProperty2.transform.FindChild("LevelMax");
		if (vehicleInfo != null)
		{
	        // bar
	        uint nRefitLevel = vehicleInfo.bRefitLevel;

            Info.gameObject.SetActiveRecursively(true);
            Tip.gameObject.SetActiveRecursively(false);

            // The bar fills by refit level over the maximum level, so level 6 of 12 fills 0.5. An
            // unowned car hides the bar and shows the maximum level in the tip instead.
            Info.FindChild("BarFilled").GetComponent<UIFilledSprite>().fillAmount = ((float)nRefitLevel / (float)maxCarLevel);
		}
		else
		{
            Info.gameObject.SetActiveRecursively(false);
            Tip.gameObject.SetActiveRecursively(true);

            string tips = string.Format(Localization.instance.Get("HasNoSpeCarMaxLevelTip"), maxCarLevel);
            Tip.FindChild("Label").GetComponent<UILabel>().text = tips;
		}
    }

    void _ShowNormalCarInfo(SSRes.VehicleParam vehicleParam, bool bShowNextLevelInfo, int L1, int L2, int L3)
    {
        // The config bar values are out of 100. A bar is tweened over 0.3 seconds only when its
        // target differs by more than 0.005, which keeps an unchanged value from restarting its
        // tween. changeFlags records which bars moved so that their preview bars can tween with
        // them.
        bool[] changeFlags = new bool[3];
        if (Mathf.Abs(m_Progress1.fillAmount - (float)vehicleParam.AccelCoefBar[L1] / 100) > 0.005f)
        {
            TweenFillAmount.Begin(m_Progress1.gameObject, 0.3f, (float)vehicleParam.AccelCoefBar[L1] / 100);
            changeFlags[0] = true;
        }
        if (Mathf.Abs(m_Progress2.fillAmount - (float)vehicleParam.MaxSpeedBar[L2] / 100) > 0.005f)
        {
            TweenFillAmount.Begin(m_Progress2.gameObject, 0.3f, (float)vehicleParam.MaxSpeedBar[L2] / 100);
            changeFlags[1] = true;
        }
        if (Mathf.Abs(m_Progress3.fillAmount - (float)vehicleParam.GasConsumSpeedBar[L3] / 100) > 0.005f)
        {
            TweenFillAmount.Begin(m_Progress3.gameObject, 0.3f, (float)vehicleParam.GasConsumSpeedBar[L3] / 100);
            changeFlags[2] = true;
        }
        if (Mathf.Abs(m_Progress4.fillAmount - (float)vehicleParam.fMassBar / 100) > 0.005f)
        {
            TweenFillAmount.Begin(m_Progress4.gameObject, 0.3f, (float)vehicleParam.fMassBar / 100);
        }

        // 提示下一级的属性加成
        if (bShowNextLevelInfo)
        {
            // The preview bars first take the current-level values. A stat already at level 4
            // therefore shows no extra segment, because its preview is not raised below.
            m_ProgressInc[0].fillAmount = (float)vehicleParam.AccelCoefBar[L1] / 100.0f;
            m_ProgressInc[1].fillAmount = (float)vehicleParam.MaxSpeedBar[L2] / 100.0f;
            m_ProgressInc[2].fillAmount = (float)vehicleParam.GasConsumSpeedBar[L3] / 100.0f;
        }

        // The next-level preview appears only when the modify menu is open and the car is owned.
        // For example, AccelCoefBar values of 60 at level 2 and 70 at level 3 give a main bar of
        // 0.6 and a preview of 0.7. L + 1 is read only while the level is below 4.
        if (MenuModi.HasInstance && MenuModi.Instance.gameObject.active && bShowNextLevelInfo)
        {
            ShowModiInc(true);


            if (L1 < 4)
            {
                if (changeFlags[0])
                {
                    TweenFillAmount.Begin(m_ProgressInc[0].gameObject, 0.3f, (float)vehicleParam.AccelCoefBar[L1 + 1] / 100);
                }
                else
                {
                    m_ProgressInc[0].fillAmount = (float)vehicleParam.AccelCoefBar[L1 + 1] / 100;
                }
            }
            if (L2 < 4)
            {
                if (changeFlags[1])
                {
                    TweenFillAmount.Begin(m_ProgressInc[1].gameObject, 0.3f, (float)vehicleParam.MaxSpeedBar[L2 + 1] / 100);
                }
                else
                {
                    m_ProgressInc[1].fillAmount = (float)vehicleParam.MaxSpeedBar[L2 + 1] / 100;
                }
            }
            if (L3 < 4)
            {
                if (changeFlags[2])
                {
                    TweenFillAmount.Begin(m_ProgressInc[2].gameObject, 0.3f, (float)vehicleParam.GasConsumSpeedBar[L3 + 1] / 100);
                }
                else
                {
                    m_ProgressInc[2].fillAmount = (float)vehicleParam.GasConsumSpeedBar[L3 + 1] / 100;
                }
            }
        }
        else
        {
            ShowModiInc(false);
        }
    }

    void ShowCarBuyInfoForPeriod(uint cid)
    {
        uint commodityID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        // Called for owned timed vehicles. If the commodity has no countdown tag, the buy button
        // is offered with the same money-back and discount rendering as an unowned car. If it has
        // both the countdown and look-win tags, the lottery button is shown instead.
        if (!ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_COUNTDOWN))
        {
            m_ButtonBuyCar.SetActiveRecursively(true);
            SSRes.Commodity cm = ssPlayerProfile.Instance.m_CommodityData[cid];

            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_MONEY_BACK))
            {
                m_RetBackGold.SetActiveRecursively(true);
                UILabel _Label = m_RetBackGold.transform.Find("Label").GetComponent<UILabel>();

                if (cm.iRetBackGold > 0)
                {
                    _Label.text = cm.iRetBackGold.ToString();
                    m_RetBackGold.transform.Find("Diamond").gameObject.active = false;
                }
                if (cm.iRetBackTrophy > 0)
                {
                    _Label.text = cm.iRetBackTrophy.ToString();
                    m_RetBackGold.transform.Find("Gold").gameObject.active = false;
                }
            }

            float discount = GetDiscount();
            if (IsVipDiscount() || IsNormalDiscount())
            {
                m_BuyCarVIP.SetActiveRecursively(true);
            }

            GameObject nDis = m_BuyCarVIP.transform.Find("Dis").gameObject;
            GameObject vDis = m_BuyCarVIP.transform.Find("Vip").gameObject;

            // Base prices are written with "f0", and the discounted prices use the default float
            // text. A 0.9 discount on 455 therefore shows "409.5".
            float goldPrice = cm.iGoldPrice * discount;
            float trohpyPrice = cm.iTrophyPrice * discount;

            if (!IsNormalDiscount())
            {
                nDis.active = false;
            }
            if (!IsVipDiscount())
            {
                vDis.active = false;
            }

            if (IsPayGold())
            {
                m_BuyCost.text = cm.iGoldPrice.ToString("f0");
                m_BuyCarVIP.transform.Find("Label").GetComponent<UILabel>().text = goldPrice.ToString();
                m_BuyFlagGold.gameObject.active = true;
                m_BuyFlagTrophy.gameObject.active = false;
            }
            else
            {
                m_BuyCost.text = cm.iTrophyPrice.ToString("f0");
                m_BuyCarVIP.transform.Find("Label").GetComponent<UILabel>().text = trohpyPrice.ToString();
                m_BuyFlagGold.gameObject.active = false;
                m_BuyFlagTrophy.gameObject.active = true;
            }
        }
        else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[commodityID], SSRes.SaleTagType.ST_BUY_LOOK_WIN))
        {
            m_ButtonBuyLottery.SetActiveRecursively(true);
        }
    }
	
    ////////////////// animation Callback
    protected override void AfterVisible()
    {
        // Once the menu becomes visible, the unlock animation is hidden so that only UnlockCar can
        // show it.
        m_CarLockAnim.SetActiveRecursively(false);
    }
    protected override void AfterInvisible()
    {
    }
    ////////////////// animation Callback over

	/////////// slots callback
	void OnQuickStart()
	{
        // Jumps straight to the shop state without recording a return state.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
	}
	/////////// slots callback over

    private void SetChangePowerBtnStr(uint carId)
    {
        // The car must be owned, because the vehicle list is indexed directly. The button shows
        // power progress as a whole-number percentage: 3 of 4 change-power levels reads "75".
        ssVehicleInfo vehicleInfo = ssVehicleData.m_VehicleList[carId];
        SSRes.VehicleParam vehiclePara = ssPlayerProfile.Instance.GetVehicleParam(carId);

        m_ChangePowerProg.text = string.Format(Localization.instance.Get("VChangePower_BtnStr"), ((float) vehicleInfo.bPowerLvl / (float) vehiclePara.bChangePowerLvl * 100f).ToString("F0"));
    }

    void OnGemsBagBtnClick()
    {
        // Timed vehicles with a non-zero valid time cannot open the gem bag and get a popup
        // instead.
        if (ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID].m_ItemType == ItemDBType.ID_PERIOD_MOVE_ITEM && ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID].m_ValidTime > 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("CanEnterGemBag"));
        }
        else
        {                                                                       //press jewel bag reqGetCurDlgOrStation
            //send lvl req get limit lvl
			ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeCommon);
            if (levelData != null)
            {
                // Station configs are requested for the common level data with station type 0 and
                // for the elite level data with station type 1. Each request is skipped when the
                // factory returns no object.
                levelData.m_stationType = 0;
    			levelData.ReqGetStationCfg();
            }


			ssBaseLevelData levelDataEli = LevelDataFactory.Instance().GetLevelDataObj(LevelDataFactory.LevelType.LevelTypeElite);
			if (levelDataEli != null)
			{
                levelDataEli.m_stationType = 1;
				levelDataEli.ReqGetStationCfg();
			}
			//when we press "GemsBagBtn" we should cancel upgrade effect
			Garage.Instance.CancelUpgradeEffect();											//press jewel bag
			// The upgrade effect is cancelled before the state switch, and the top bar's return
			// state is cleared.
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
            MenuTopNav.ClearStateFrom();
		}
    }

	void OnCarAtlas()
	{
	    // Opens the car atlas and clears the top bar's return state so that back does not lead to
	    // a stale state.
	    ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE_ATLAS);
        MenuTopNav.ClearStateFrom();
	}

	///////////////////////////////////////////

	void ShowCarSkillSlot(uint cid)
	{
		// Nothing changes for a car without parameters. The slot buttons are disabled for unowned
		// cars, so only an owned car's slots open the skill list.
		SSRes.VehicleParam para = ssPlayerProfile.Instance.GetVehicleParam(cid);
		if (para != null)
		{
			m_InfoNormal.SetActiveRecursively(false);
			m_InfoNormal.active = true;	// NGUI will not work if set false first

            m_InfoPVP.SetActiveRecursively(true);
            RefreshPVPSkillSlot(para);

            //cfg and data
            if (!ssVehicleData.m_VehicleList.ContainsKey(cid))
            {
                m_SkillSlot1.GetComponent<UIButton>().isEnabled = false;
                m_SkillSlot2.GetComponent<UIButton>().isEnabled = false;  
            }
            else
            {
                m_SkillSlot1.GetComponent<UIButton>().isEnabled = true;
                m_SkillSlot2.GetComponent<UIButton>().isEnabled = true;  
            }
		}
	}

    /// <summary>
    /// Cached by RefreshPVPSkillSlot. Until the PvP view has shown a car, it is null and slot
    /// clicks are ignored.
    /// </summary>
    SSRes.VehicleParam curVehiclePara = null;
    /// <summary>
    /// 选中的车辆改变时，刷新技能槽位界面显示
    /// </summary>
    void RefreshPVPSkillSlot(SSRes.VehicleParam para)
    {
        // Both slots are hidden first. Each is shown again only when the car's config gives it a
        // type above 0, with slot positions 0 and 1.
        m_SkillSlot1.SetActiveRecursively(false);
        m_SkillSlot2.SetActiveRecursively(false);
        if (para != null)
        {
            curVehiclePara = para;
            if (para.bPVPSlot1Type > 0)
            {
                RefreshPVPSkillType(m_SkillSlot1, 0, para.bPVPSlot1Type);
            }
            if (para.bPVPSlot2Type > 0)
            {
                RefreshPVPSkillType(m_SkillSlot2, 1, para.bPVPSlot2Type);
            }
        }
    }

    public static void RefreshPVPSkillType(GameObject SkillSlot, uint slotPos, uint slotType)
    {
        SkillSlot.SetActiveRecursively(true);
        // The equipped skill is read for ssPlayerInfo.CurVehicleID, not for the car whose config
        // set the slot type. A skill ID of 0 means an empty slot, which hides the skill part and
        // keeps the empty-slot art.
        uint skillId = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, slotPos);
        if (skillId > 0)
        {
            Transform iniuguang = SkillSlot.transform.Find("UIniuguang");
            if (iniuguang != null)
            {
                iniuguang.gameObject.SetActiveRecursively(false);
            }
            SkillSlot.transform.Find("Slot").gameObject.SetActiveRecursively(false);
            //技能等级
            SkillSlot.transform.Find("Skill/Level").GetComponent<UILabel>().text = irPVPPlayerInfo.GetPlayerSkillLevel(skillId).ToString();
            //技能名称
            SSRes.PVPSkillParam para = irPVPSkillData.GetPVPSkillParam(skillId);
            if (para != null)
            {
                SkillSlot.transform.Find("Skill/Name").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref para.szPVPSkillName);
            }
            //技能图片
            UISprite skillSprite = SkillSlot.transform.Find("Skill/Sprite").GetComponent<UISprite>();
            // The sprite name is the enum member name of the skill ID. MakePixelPerfect resets the
            // scale to the sprite's pixel size, so the fixed factor that follows shrinks the icon
            // relative to that size.
            skillSprite.spriteName = ((Protocol.IR_PLAYER_SKILL)skillId).ToString();
            skillSprite.MakePixelPerfect();

            skillSprite.transform.localScale = Vector3.Scale(new Vector3(0.77586f, 0.77586f, 1), skillSprite.transform.localScale);
        }
        else
        {
            SkillSlot.transform.Find("Skill").gameObject.SetActiveRecursively(false);
                 
        }
        //槽位名称
        UILabel slotName = SkillSlot.transform.Find("Slot/Name").GetComponent<UILabel>();
        // Slot types 1 to 4 and 100 each get their own localized name. Any other type leaves the
        // name label unchanged, but still sets the type sprite named "skillSlot" followed by the
        // type number.
        switch (slotType)
        {
            case 1:
                slotName.text = Localization.instance.Get("irPVPSkillSlot_Attack");
                break;
            case 2:
                slotName.text = Localization.instance.Get("irPVPSkillSlot_Defense");
                break;
            case 3:
                slotName.text = Localization.instance.Get("irPVPSkillSlot_Speed");
                break;
            case 4:
                slotName.text = Localization.instance.Get("irPVPSkillSlot_Special");
                break;
            case 100:
                slotName.text = Localization.instance.Get("irPVPSkillSlot_Common");
                break;
            default:
                break;
        }
        //槽位类型
        UISprite slotSprite = SkillSlot.transform.Find("SlotType").GetComponent<UISprite>();
        slotSprite.spriteName = "skillSlot" + slotType.ToString();
        slotSprite.MakePixelPerfect();
    }

    void OnSelectPVPSkillSlot(GameObject sender)
    {        
        if (curVehiclePara != null)
        {
            // Button names "1" and "2" select slot positions 0 and 1 and copy that slot's type.
            // Any other numeric name leaves the previous slot selection, which is then used to
            // look up the selected skill.
            uint index = uint.Parse(sender.name);
            if(index == 1)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 0;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot1Type;
            }
            if(index == 2)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 1;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot2Type;
            }

            irPVPSkillData.m_SelectedSkillID = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, ssPlayerInfo.CurVehiclePVPSkillSlot);

            // The skill list is set up and told which state to return to before the state switch,
            // and the top bar's return state is cleared.
            MenuComponent<irMenuSkillList>.Instance.SetSkillPage();
			irMenuSkillList.m_BackTo = ViewGarage.m_CurrentUIState;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
            MenuTopNav.ClearStateFrom();
        }
    }

    void OnPVPPanel()
    {
        // Switches the view and rebuilds through Refresh. OnNormalPanel below switches back the
        // same way.
        m_ShowFeature = FEATURE_TYPE.PVP_FEATURE;
        Refresh();
    }
    void OnNormalPanel()
    {
        m_ShowFeature = FEATURE_TYPE.NORMAL_FEATURE;
        Refresh();
    }

    void RefreshVehicleFragProgress(uint cid)
    {
        //如果车辆可以碎片兑换，且碎片显示没有被关闭时
        uint vehicleID = ssVehicleFragmentData.GetCurrentExchangeVehicle();
        // The progress is shown only for the current exchange car, while it has not been exchanged
        // and the client tag has not closed fragment display. It reads "have/goal", so 30 of 50
        // fragments fills 0.6. The fill is skipped when the goal is 0 so that nothing is divided
        // by zero.
        if (vehicleID > 0 && cid == vehicleID && !ssVehicleFragmentData.IsVehicleExchanged() && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.TYPE_CLIENTTAGKEY_CLOSE_VehicleFragment))
        {
            m_goFragProcess.SetActiveRecursively(true);
            m_FragNum.text = ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum.ToString() + "/" + ssVehicleFragmentData.m_VehicleFragmentGoal.ToString();            
            if (ssVehicleFragmentData.m_VehicleFragmentGoal > 0)
            {
                m_SpriteProgress.fillAmount = ((float)ssVehicleFragmentData.m_PlayerExchangeInfo.dwVehicleFragmentNum / (float)ssVehicleFragmentData.m_VehicleFragmentGoal);
            }
            // The lock is removed so that the fragment progress stands in for it, and any unlock
            // animation still playing is stopped. In the other branch the exchange button is
            // hidden even if ReflashInfoNormal showed it.
            HideCarLock();
            StopFragExchangeAnimation();
        }
        else
        {
            m_goFragProcess.SetActiveRecursively(false);
            m_ButtonFragExchange.SetActiveRecursively(false);
        }
    }


    void OnClickFragProcess()
    {
        // A full fragment count only shows a notice here. Below that count, it opens the screen
        // for getting more fragments.
        if(ssVehicleFragmentData.IsFragFull())
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("VehicleFragFull"));
        }
        else
        {
            MenuGetVehicleFrag.Create();
        }
    }

    void OnExchangeVehicle()
    {
        // The exchange request is sent only when the fragment count is full. Otherwise the player
        // is sent to gather more.
        if (ssVehicleFragmentData.IsFragFull())
        {
            ssVehicleFragmentData.ReqExchangeVehicle();
            
        }
        else
        {
            MenuGetVehicleFrag.Create();
        }
    }

    void OnGiftShop()
    {
        // Opens the VIP state directly. Unlike OnBuyVIP, it leaves MenuBuyVIPMod.m_From as it was.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    void StopFragExchangeAnimation()
    {
        // Stop and Play below form a pair on the same animation and toggle the unlock marker with
        // it. PlayFragExchangeAnimation is public for callers outside this class.
        m_goFragProcess.GetComponent<Animation>().Stop();
        m_goExchangeUnlock.SetActiveRecursively(false);
    }

    public void PlayFragExchangeAnimation()
    {
        m_goFragProcess.GetComponent<Animation>().Play();
        m_goExchangeUnlock.SetActiveRecursively(true);
    }

    void OnTSkill()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.TCAR_SKILL);
    }
    void OnTRefit()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_TCAR_REFIT);
    }
    void OnActiveTCar()
    {
        // The same two tags that made ReflashInfoNormal show the activation button are checked
        // again here. Only then is the current car stored for the activation screen and that
        // screen opened.
        uint ID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[ID], SSRes.SaleTagType.ST_BUY_COUNTDOWN) &&
        ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[ID], SSRes.SaleTagType.ST_BUY_ACTIVE_VEHICLE))
        {
            MenuTCarActive.m_carSelected = ssPlayerInfo.CurVehicleID;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_TCAR_ACTIVE);
        }
    }
}
