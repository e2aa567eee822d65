/*
 * Drives the garage menu panel for the selected car. RebuildWidget reads the car id from Garage's
 * car list and current index, then splits on ownership. A locked car gets price, exchange or
 * activation buttons chosen from its commodity sale tags, plus discount, refund and gold-unlock
 * prompts. An owned car gets an upgrade, charge-power, max or modify button, chosen from its
 * enhancement levels and the ViewGarage UI state. The property tab, the static feature type and
 * isFromMenuLobbyFlag decide between normal and PVP content, and OnTabChanged re-runs the rebuild
 * when the tab flips. Button handlers confirm purchases and upgrades through pop-ups before
 * sending requests, and the cid field is shared state rewritten by RebuildWidget, ChangeButton,
 * IsPayGold and IsUpgradePayGold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//
// Menu: Garage扩展版
//
public class MenuGarageMod : MenuComponent<MenuGarageMod>
{
    public static ViewGarage.UIState m_BackTo = default(ViewGarage.UIState);

    /// <summary>
    /// Output range for a property bar's x scale: UpdatePropertyValue maps a value from
    /// PropertyValueMin..PropertyValueMax onto this range, so 0 draws width 4 and 100 draws width
    /// 198.
    /// </summary>
    public const float DisplayPropertyValueMin = 4f;
    public const float DisplayPropertyValueMax = 198f;
    /// <summary>
    /// Input range of property values; Mathf.InverseLerp clamps anything outside it.
    /// PropertyValueMax also serves as the ×100 factor when discount and charge-power percentages
    /// are printed.
    /// </summary>
    public const float PropertyValueMin = 0f;
    public const float PropertyValueMax = 100f;

    #region Member Data
    /// <summary>
    /// Backing store for FeatureType. Being static, it keeps its value across menu instances, and
    /// UpdateAdditionalSkill reads it directly rather than through the FeatureType getter.
    /// </summary>
    public static FEATURE_TYPE m_ShowFeature = FEATURE_TYPE.NORMAL_FEATURE;

    /// <summary>
    /// Child switchers driven through SetCurrent by index or name; RebuildWidget passes -1 to
    /// mainButtons, unlockView and specialSkill before choosing a child for the current car.
    /// </summary>
    public GameObjectGroup mainButtons = null;
    public UIRadioGroup propertyTab = null;
    public GameObjectGroup tabContent = null;
    public GameObjectGroup unlockView;
    public GameObjectGroup additionalSkillDescriptions = null;
    public GameObjectGroup specialSkill = null;

    /// <summary>
    /// Bar transforms indexed by PropertyName (Acceleration 0 through Weight 3), so each array
    /// needs at least four entries; the increment array is the second bar set that can preview the
    /// next enhancement level.
    /// </summary>
    public Transform[] propertyValues = null;
    public Transform[] propertyIncrementValues = null;

    /// <summary>
    /// Level bar and labels for VT_RSHAPED cars, written by ShowRCarInfo: the fill is refit level
    /// divided by the profile's max level.
    /// </summary>
    public UIFilledSprite rshapeLevelBar = null;
    public UILabel rshapLevelText = null;
    public UILabel rshapSkillName = null;
    public UILabel rshapSkillDesc = null;

    /// <summary>
    /// Icon switcher indexed by chRate - 1, so chRate 1 selects child 0.
    /// </summary>
    public UISpriteGroup specialSkillIcons = null;
    public UILabel specialSkillLabel = null;

    /// <summary>
    /// Skill description slots; UpdateAdditionalSkill fills them in order and then selects the
    /// child at the last filled index.
    /// </summary>
    public GameObjectGroup descriptions = null;
    /// <summary>
    /// Pulsed endlessly by the Awake/TipsLoop/TipsLoop2 tween chain; RebuildWidget shows it only
    /// for locked VT_EP cars and hides it for owned cars.
    /// </summary>
    public GameObject maxLevelTips = null;

    /// <summary>
    /// Prompt shown at the end of RebuildWidget when isShowPayGoldPrompt2 is set; its label carries
    /// either a gold-unlock condition or the remaining rental time.
    /// </summary>
    public GameObject payGoldPrompt = null;
    public UILabel payGoldPromptLabel = null;

    /// <summary>
    /// Refund badge, shown only for ST_TIME_LIMITED commodities. The icon child is named Gold or
    /// Diamond to match the payment currency.
    /// </summary>
    public GameObject refund = null;
    public GameObjectGroup icon = null;
    public UILabel refundNumber = null;

    /// <summary>
    /// Discount badges, hidden at the start of each rebuild and re-shown only for locked cars whose
    /// native id has a normal or VIP discount.
    /// </summary>
    public GameObject vipDiscountIcon = null;
    public GameObject discountIcon = null;
    public UILabel discountNumber = null;

    /// <summary>
    /// PVP skill slot roots, filled by RefreshPVPSkillType. OnSelectPVPSkillSlot derives the slot
    /// number from the sender's name.
    /// </summary>
    public GameObject m_SkillSlot1 = null;
    public GameObject m_SkillSlot2 = null;
    /// <summary>
    /// Captures mainButtons.position when the PVP tab opens; -1 until then.
    /// </summary>
    int lastButtonsPosition = -1;

    public AudioClip m_AudioRefit;

    /// <summary>
    /// Reset to false at the start of each rebuild and set by the gold-unlock, rental or
    /// trophy-to-gold branches; its final value toggles payGoldPrompt.
    /// </summary>
    private bool isShowPayGoldPrompt2 = false;

    /// <summary>
    /// Helper consulted by IsPayGold, IsUpgradePayGold and RebuildWidget; it receives the gold
    /// choice or the prompt flag by reference and can change it after the local rules have decided.
    /// </summary>
    private TrophyToGoldBuyProc m_TrophyToGoldBuyProc = new TrophyToGoldBuyProc();

    /// <summary>
    /// Car id shared across helpers. RebuildWidget and ChangeButton set it from the list index,
    /// while IsPayGold and IsUpgradePayGold set it from m_CurrentSelectedCarID, so helpers see
    /// whichever was written last.
    /// </summary>
    private uint cid;

    /// <summary>
    /// Set by other menus; RebuildWidget consumes it once, copying FeatureType into the tab state
    /// and clearing the flag.
    /// </summary>
    public static bool isFromMenuLobbyFlag;

    /// <summary>
    /// Written only by RefreshPVPSkillType's caller RefreshPVPSkillSlot and read by
    /// OnSelectPVPSkillSlot for slot types. The same-named locals in RebuildWidget, OnTabChanged,
    /// ChangeButton and ShowCarSkillSlot do not touch this field.
    /// </summary>
    private SSRes.VehicleParam curVehiclePara;
    #endregion

    #region Define
    /// <summary>
    /// Values double as array indices into propertyValues and propertyIncrementValues, so their
    /// order must match the bar order in the prefab.
    /// </summary>
    public enum PropertyName
    {
        Acceleration,
        MaxSpeed,
        Fuel,
        Weight
    };

    //
    // 需保证与iUIRadioTab赋的tag值一致，具体为MenuGarage.prefab/iUIRadioTab/RadioBtn_Normal/iUIRadio的tag_for_switch_feature,RadioBtn_PVP/iUIRadio的tag_for_switch_feature
    //
    public enum FEATURE_TYPE
    {
        NORMAL_FEATURE = 0,
        PVP_FEATURE
    };
    #endregion

    /// <summary>
    /// Returns the stored feature only while a MenuGarageMod instance exists; with no instance it
    /// reports NORMAL_FEATURE even if m_ShowFeature holds PVP_FEATURE. The setter always writes the
    /// static field.
    /// </summary>
    public static FEATURE_TYPE FeatureType
    {
        get
        {
            if (MenuComponent<MenuGarageMod>.HasInstance)
            {
                return m_ShowFeature;
            }
            return FEATURE_TYPE.NORMAL_FEATURE;
        }
        set
        {
            m_ShowFeature = value;
        }
    }

    /// <summary>
    /// Starts the alpha tween on maxLevelTips. Its finish callback TipsLoop starts the tween with
    /// the last two arguments swapped, TipsLoop2 swaps them back, and the two callbacks keep
    /// re-arming each other.
    /// </summary>
    void Awake()
    {
        UITweener tween = MultiTweenAlpha.Begin( maxLevelTips, 1.0f, 0.9f, 0.5f );
        tween.onFinished = TipsLoop;
    }

    #region 自定义与Page数据的接口
    /// <summary>
    /// Rebuilds the whole panel for the car at Garage's current index. It resets the badges,
    /// returns early on an empty car list, applies any pending feature tab, then splits on whether
    /// the car is in ssVehicleData.m_VehicleList. After the split it toggles payGoldPrompt and
    /// refreshes the property bars, the special skill slot, the additional skills and the top
    /// navigation. A missing vehicle parameter entry stops the rebuild after the badge and skill
    /// panel resets.
    /// </summary>
    public override void RebuildWidget()
    {
        // The second tab button is forced visible on every rebuild, before the early return.
        NGUITools.SetActive( propertyTab.buttons[1].gameObject , true );
        NGUITools.SetActive( refund, false );
        NGUITools.SetActive( vipDiscountIcon, false );
        NGUITools.SetActive( discountIcon, false );
        NGUITools.SetActive( discountNumber.gameObject, false );

        // With no cars there is no cid to read, so only the badge resets above take effect.
        if ( Garage.Instance.m_TotalCarsList.Count == 0 )
        {
            return;
        }

        // Enhancement levels for the three levelled properties. They stay 0 for a locked car, so
        // its bars use the first entry of each level array.
        int LV1 = 0;
        int LV2 = 0;
        int LV3 = 0;

        mainButtons.SetCurrent( -1 );
        unlockView.SetCurrent( -1 );
        isShowPayGoldPrompt2 = false;

        //Force Chose Function
        if (FeatureType != FEATURE_TYPE.NORMAL_FEATURE )
        {
            // A pending non-normal feature selects that tab once; resetting FeatureType to
            // NORMAL_FEATURE afterwards keeps later rebuilds from forcing it again.
            propertyTab.State = (int)FeatureType;
            FeatureType = FEATURE_TYPE.NORMAL_FEATURE;
        }
        else if (isFromMenuLobbyFlag)
        {
            // In this branch FeatureType is NORMAL_FEATURE, so arriving from the lobby puts the
            // tab back on normal and consumes the flag.
            propertyTab.State = (int)FeatureType;
            isFromMenuLobbyFlag = false;
        }

        cid = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
        Protocol.ActivityVehicleSkillInfo vehicleSkillInfo = ssPlayerProfile.GetVehicleSkillInfo( cid );
        if ( vehicleSkillInfo != null )
        {
            // Skill info present: child 1 on the normal tab, 2 on PVP. UpdateAdditionalSkill at
            // the end can still replace the normal-tab choice with the Descriptions child or fall
            // back to 0.
            additionalSkillDescriptions.SetCurrent( propertyTab.State == 0 ? 1 : 2 );
        }
        else if ( vehicleSkillInfo == null && propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE )
        {
            additionalSkillDescriptions.SetCurrent( 0 );
        }
        else if ( vehicleSkillInfo == null && propertyTab.State == (int)FEATURE_TYPE.PVP_FEATURE )
        {
            additionalSkillDescriptions.SetCurrent( 2 );    //PVP面板，没有技能
        }

        specialSkill.SetCurrent(-1);

        // Missing vehicle parameters end the rebuild after a warning, before any main button is
        // chosen.
        SSRes.VehicleParam curVehiclePara = ssPlayerProfile.Instance.GetVehicleParam(cid);
        if (curVehiclePara == null)
        {
            ssLogger.LogWarning("Vehicle " + cid + " Do Not Exist!!!");
            return;
        }
        // Not owned: show the locked car with buy, exchange or activation options.
        if (!ssVehicleData.m_VehicleList.ContainsKey(cid))
        {
            SSRes.Commodity com = ssPlayerProfile.Instance.m_CommodityData[cid];

            ShowCarProperty();

            bool isPayGold = IsPayGold();
            float discount = GetDiscount();
            // Prices are scaled by the discount multiplier; for example iGoldPrice 1000 with
            // discount 0.8 gives 800, later printed with f0 as 800.
            float goldPrice = com.iGoldPrice * discount;
            float trophyPrice = com.iTrophyPrice * discount;

            // Sale tags are read from the native id's commodity, while the prices above come from
            // cid's commodity entry.
            uint nativeId = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
            UILabel curLabel = null;

            // Sets unlockView to CarLock; the Exchange and CarActivation branches below replace
            // it.
            ShowCarLock();

            // Tag checks run in order and the first match wins. ST_LUCKY_DRAW_ONLY paired with
            // another tag leads to LuckyDraw, PVPShop, Exchange, PackShop or activation, and the
            // lucky-draw tag alone leads to ComingSoon. Every other case shows a Coin or Diamond
            // price button. Only the price branches set curLabel, so the price text is written
            // only for them.
            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_ACTIVITY))
            {
                mainButtons.SetCurrent("LuckyDraw");
            }
            
            else if (!ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_ACTIVITY))
            {
                // Activity cars without the lucky-draw tag are still bought directly with the
                // currency IsPayGold picks.
                mainButtons.SetCurrent(isPayGold ? "Coin" : "Diamond" );
                curLabel = mainButtons.Active.transform.Find("Price").GetComponent<UILabel>();
            }

            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_EXCLUSIVE_CAR))
            {
                mainButtons.SetCurrent("PVPShop");
            }

            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_VEHICLE_FRAG_EXCHANGE_ACTIVITY))
            {
                // Exchange also swaps unlockView to FragmentCollection, replacing the lock view.
                mainButtons.SetCurrent("Exchange");
                unlockView.SetCurrent("FragmentCollection");
            }

            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_COMMODITY_PACK))
            {
                mainButtons.SetCurrent("PackShop");
            }

            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_EXCLUSIVE_ACTIVITY_CAR))
            {
                // No main button; the activation view takes the lock view's place and OnActiveTCar
                // handles its press.
                unlockView.SetCurrent("CarActivation");
                mainButtons.SetCurrent(-1);
            }
            
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY))
            {
                mainButtons.SetCurrent("ComingSoon");
            }            
            
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_DISCOUNT_VIP) && ssVipData.m_VipLevel > 0)
            {
                // A VIP-discount tag without a VIP level falls through to the later branches,
                // which choose the same Coin or Diamond button.
                mainButtons.SetCurrent(isPayGold ? "Coin" : "Diamond");
                curLabel = mainButtons.Active.transform.Find("Price").GetComponent<UILabel>();
            }
            else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_DISCOUNT_NORMAL))
            {
                mainButtons.SetCurrent(isPayGold ? "Coin" : "Diamond");
                curLabel = mainButtons.Active.transform.Find("Price").GetComponent<UILabel>();
            }
            else
            {
                mainButtons.SetCurrent(isPayGold ? "Coin" : "Diamond");
                curLabel = mainButtons.Active.transform.Find("Price").GetComponent<UILabel>();
            }

            // Time-limited commodities show the refund amount in the currency being paid:
            // iRetBackGold for gold, iRetBackTrophy otherwise.
            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_TIME_LIMITED))
            {
                NGUITools.SetActive( refund, true );

                icon.SetCurrent( isPayGold ? "Gold" : "Diamond" );
                if (isPayGold)
                {
                    refundNumber.text = com.iRetBackGold.ToString();
                }
                else
                {
                    refundNumber.text = com.iRetBackTrophy.ToString();
                }
            }            

            if (IsNormalDiscount())
            {
                NGUITools.SetActive( discountIcon, true );
                NGUITools.SetActive( discountNumber.gameObject, true );
                // Shows the percentage off: discount 0.75 gives (1 - 0.75) × 100 = 25, and the "#"
                // format prints it without decimals (a result of 0 prints as an empty string).
                discountNumber.text = ( ( 1 - discount ) * PropertyValueMax ).ToString( "#" );
            }

            if (IsVipDiscount())
            {
                NGUITools.SetActive( vipDiscountIcon, true );
            }
            
            // Stays null for lucky-draw, exchange and activation branches, so no price is written
            // for them.
            if (curLabel != null)
            {
                if (isPayGold)
                {
                    curLabel.text = goldPrice.ToString( "f0" );
                }
                else
                {
                    curLabel.text = trophyPrice.ToString( "f0" );
                }
            }
            
            if (isPayGold)
            {

            }
            else
            {
                // When paying with trophies, the prompt explains how to unlock gold payment. A
                // nonzero level limit takes precedence; otherwise any iGoldAchievementLevel other
                // than -1 shows the achievement requirement.
                if (com.iGoldLevelLimit != 0)
                {
                    payGoldPromptLabel.text = string.Format(Localization.instance.Get("LevelUnLock"), com.iGoldLevelLimit, ssPlayerInfo.Level);
                    isShowPayGoldPrompt2 = true;
                }                
                else if (com.iGoldAchievementLevel != -1)
                {
                    // Shows the threshold for the required achievement level (from
                    // GetAchievementLevelValue) next to the player's current dwValue for that
                    // achievement.
                    payGoldPromptLabel.text = string.Format(
                        Localization.instance.Get("AchievementTitle_" + com.iGoldAchievementID + "_Unlock"),
                        ssUtil.FmtNum(GetAchievementLevelValue((uint)com.iGoldAchievementID, com.iGoldAchievementLevel)),
                        ssUtil.FmtNum(ssAchievementData.m_AchievementList[(uint)com.iGoldAchievementID].dwValue));
                    isShowPayGoldPrompt2 = true;
                }

                // Runs after the branches above, so it has the final say over the prompt text and
                // flag.
                m_TrophyToGoldBuyProc.GoldPromptProc(cid, payGoldPromptLabel, ref isShowPayGoldPrompt2);
            }
            
            // Locked VT_NORMAL cars on the normal tab show base-level bars; locked VT_RSHAPED cars
            // show refit info.
            if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_NORMAL && propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE)
            {
                ShowNormalCarInfo(curVehiclePara, true, LV1, LV2, LV3);
            }
            else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_RSHAPED && propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE)
            {
                ShowRCarInfo(cid);
            }
            NGUITools.SetActive(maxLevelTips, Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_EP);
        }
        else
        {
            // Owned: clear the lock view and pick buttons from enhancement state.
            HideCarLock();
            NGUITools.SetActive(maxLevelTips, false);
            ShowCarProperty();

            Boolean periodBuy = false;
            // 计算剩余时间并显示 
            if ( ssVehicleData.m_VehicleList[cid].m_ItemType == Protocol.ItemDBType.ST_TIME_BUY_VEHICLE && ssVehicleData.m_VehicleList[cid].m_ValidTime > 0 )
            {
                // A rental car with remaining valid time shows the time left and a rebuy button
                // from ShowCarBuyInfoForPeriod. periodBuy then keeps the GARAGE branch from
                // replacing that button with Modify.
                isShowPayGoldPrompt2 = true;
                payGoldPromptLabel.text = ssUtil.GetRestTime( ssVehicleData.m_VehicleList[cid].m_ObtainTime,
                                                              ssVehicleData.m_VehicleList[cid].m_ValidTime );
                periodBuy = true;

                ShowCarBuyInfoForPeriod(cid);
            }

            ssVehicleInfo curVehicleInfo = ssVehicleData.m_VehicleList[cid];

            // Enhancement levels index the per-level bar arrays; all three at 4 counts as fully
            // upgraded for a normal car.
            LV1 = curVehicleInfo.EnhanceLvl[0].Value;
            LV2 = curVehicleInfo.EnhanceLvl[1].Value;
            LV3 = curVehicleInfo.EnhanceLvl[2].Value;

            bool upgradeMax = LV1 == 4 && LV2 == 4 && LV3 == 4;

            Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)curVehiclePara.bVehicleType;
            // VT_RSHAPED and VT_EP cars count as maxed instead when bRefitLevel reaches the
            // profile's max level; for example refit 10 with max 10 gives true, and 9 gives false.
            switch (vehicleType)
            {
                case Protocol.VEHICLE_TYPE.VT_RSHAPED:
                case Protocol.VEHICLE_TYPE.VT_EP:
                    uint MaxLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(cid);
                    uint currrLv  = curVehicleInfo.bRefitLevel;
                    upgradeMax = currrLv >= MaxLevel;
                    break;
                default:
                   break;

            }


            bool isChr2 = curVehiclePara.chRate == 2;
            bool isChr3 = curVehiclePara.chRate == 3;

            // REFITTING and VCHANGE_POWER leave mainButtons cleared from the reset above.
            if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.REFITTING ||
                ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
            {
            }
            else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
            {
                // In MODI the button follows maxed state and chRate: not maxed with chRate other
                // than 2 clears the buttons; maxed with chRate 2 gives ChargePower with progress;
                // not maxed with chRate 2 gives ChargePowerClose. Maxed, upgradable and chRate
                // below 2 gives Upgrade. Otherwise VT_RSHAPED, VT_EP, chRate 3 or non-upgradable
                // cars show Max once maxed.
                if (!upgradeMax && !isChr2)
                {
                    mainButtons.SetCurrent(-1);
                }
                else if (upgradeMax && isChr2)
                {
                    mainButtons.SetCurrent("ChargePower");
                    UInt32 currentCarID = GetCurSelCarID();
                    Int32 maxChangePowerLv = GetMaxChangePowerLv(currentCarID);
                    // Progress is bPowerLvl divided by the car's bChangePowerLvl, times 100; power
                    // level 3 of 5 prints 60 with F0 formatting.
                    string per = string.Format(Localization.instance.Get("VChangePower_Lv2"), ((float)curVehicleInfo.bPowerLvl / (float)maxChangePowerLv * PropertyValueMax).ToString("F0"));
                    mainButtons.transform.Find("ChargePower").Find("progress").GetComponent<UILabel>().text = per;
                }
                else if (!upgradeMax && isChr2)
                {
                    mainButtons.SetCurrent("ChargePowerClose");
                }
                else if (curVehiclePara.bCanUpgrade == 1 && upgradeMax && curVehiclePara.chRate < 2)
                {
                    // Reports upgrade_guide_show each time this branch selects the Upgrade button.
                    TransScr.ReportEvent("upgrade_guide_show", true);
                    mainButtons.SetCurrent("Upgrade");
                }
                else if (vehicleType == Protocol.VEHICLE_TYPE.VT_RSHAPED || vehicleType == Protocol.VEHICLE_TYPE.VT_EP ||
                    isChr3 || curVehiclePara.bCanUpgrade == 0)
                {
                    if (upgradeMax)
                    {
                        mainButtons.SetCurrent("Max");
                    }
                }
            }
            else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE)
            {
                // In the plain garage view an owned car gets Modify, unless it is a rental whose
                // rebuy button must stay.
                if (periodBuy == false)
                {
                    mainButtons.SetCurrent("Modify");
                }
            }
        }

        // Applied after both branches so every path that set the flag, including the
        // trophy-to-gold helper, is reflected.
        payGoldPrompt.SetActive(isShowPayGoldPrompt2);
        
        if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_NORMAL &&
            propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE)
        {
            // Owned normal cars on the normal tab use their real enhancement levels here; locked
            // cars arrive with all three at 0.
            ShowNormalCarInfo(curVehiclePara, true, LV1, LV2, LV3);
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_RSHAPED &&
            propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE)
        {
            ShowRCarInfo(cid);
        }
        
        List<uint> listCarID = Garage.Instance.m_TotalCarsList;
        if (listCarID.Count > 0)
        {
            // The special skill slot follows chRate from the player's vehicle data. Zero or below
            // hides it; 1, 2 and 3 select icon chRate - 1 and show 4, 10 or 15 extra score. Any
            // other positive value keeps the default of 4.
            sbyte chRate = ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].chRate;
            if (chRate <= 0)
            {
                specialSkill.SetCurrent(-1);
            }
            else
            {       
                specialSkill.SetCurrent(0);
                specialSkillIcons.SetCurrent(chRate - 1);   //特殊技能槽有4种，根据特斯拉等级设好
                int extraScore = 4;
                if (chRate == 1) extraScore = 4;
                else if (chRate == 2) extraScore = 10;
                else if (chRate == 3) extraScore = 15;
                specialSkillLabel.text = string.Format(Localization.instance.Get("MenuGarage_ExtrScore"), extraScore);    //加额外积分
            }
        }
        else
        {
            specialSkill.SetCurrent(-1);
        }

        // Runs after the panel choices above so it can override additionalSkillDescriptions on the
        // normal tab.
        UpdateAdditionalSkill(vehicleSkillInfo);

        if (MenuComponent<MenuTopNav>.HasInstance)
        {
            //更新top nav的车辆信息,根据车的信息刷新top nav
            MenuComponent<MenuTopNav>.Instance.ShowCarInfo(curVehiclePara);
        }
    }

    //
    // 更新车辆额外的技能，如小黄人等，vehicleSkillInfo必需是合法数据，要不然出错
    //
    public void UpdateAdditionalSkill( Protocol.ActivityVehicleSkillInfo vehicleSkillInfo )
    {
        // Acts only on the normal tab; on PVP or without skill info the caller's panel choice
        // stands.
        if ( vehicleSkillInfo != null && propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE )
        {
            additionalSkillDescriptions.SetCurrent( "Descriptions" );
            // Counts the skills actually shown, so it ends at the last filled description slot, or
            // stays -1 if none qualified.
            int index = -1;//确保恰好有两个技能的处理
            for (int j = 0; j < vehicleSkillInfo.bSkillNum; ++j)
            {
                // For VT_RSHAPED cars, the skill whose id equals the car's special skill id is
                // skipped.
                if (ssGame.Instance.m_PlayerProfile.m_VehicleData[cid].bVehicleType == (sbyte)Protocol.VEHICLE_TYPE.VT_RSHAPED)
                {
                    uint wSpecialSkill = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(cid);
                    if (vehicleSkillInfo.astSkill[j].wID == wSpecialSkill)
                    {
                        continue;
                    }
                }

                Protocol.VehicleSkill skillInfo = vehicleSkillInfo.astSkill[j];
                // Lists only skills with wID below 100, and only while the static m_ShowFeature is
                // NORMAL_FEATURE. Each fills the next slot's BuffIcon sprite and a label named
                // after that slot's GameObject, so a slot object named X gets the label
                // MenuGarage_X_DescText.
                if ((int)m_ShowFeature == (int)FEATURE_TYPE.NORMAL_FEATURE && skillInfo.wID < 100)
                {
                    ++index;//确保恰好有两个技能的处理
                    string skillDesc = string.Empty;
                    string skillIcon = string.Empty;
                    // 获取技能描述
                    ssPlayerProfile.GetVehicleSkillDesc(skillInfo, ref skillDesc, ref skillIcon);
                    descriptions[index].transform.Find("BuffIcon").GetComponent<UISprite>().spriteName = skillIcon;
                    string textName = "MenuGarage_" + descriptions[index].transform.gameObject.name + "_DescText";
                    descriptions[index].transform.Find(textName).GetComponent<UILabel>().text = skillDesc;
                }
            }

            // No listed skill reverts to child 0. Otherwise descriptions selects the child at the
            // last index; two listed skills give index 1.
            if (index < 0)
            {
                additionalSkillDescriptions.SetCurrent( 0 );
            }
            else
            {
                descriptions.SetCurrent( index );
            }
        }
    }

    //显示车的属性：普通or特斯拉or EP
    //
    private void ShowCarProperty()
    {
        // Reads the parameters for cid as last set, so callers must set cid first.
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.GetVehicleParam(cid);

        // Normal tab: child 2 for VT_RSHAPED cars, child 0 otherwise. PVP tab: child 1 plus the
        // skill slots in GARAGE or VCHANGE_POWER, child 0 in MODI, and no change in any other
        // state.
        if (propertyTab.State == (int)FEATURE_TYPE.NORMAL_FEATURE)
        {
            if (vehicleParam.bVehicleType == (sbyte)Protocol.VEHICLE_TYPE.VT_RSHAPED)
            {
                tabContent.SetCurrent(2);//特斯拉
            }
            else
            {
                tabContent.SetCurrent(0);//常规车
            }
        }
        else if (propertyTab.State == (int)FEATURE_TYPE.PVP_FEATURE)
        {
            if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.GARAGE ||
                ViewGarage.m_CurrentUIState == ViewGarage.UIState.VCHANGE_POWER)
            {
                tabContent.SetCurrent(1);
                ShowCarSkillSlot(cid);
            }
            else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
            {
                tabContent.SetCurrent(0);
            }
        }
    }

    //
    //获取当前选中车的ID
    //
    private uint GetCurSelCarID()
    {
        // Same lookup RebuildWidget uses for cid; the List indexer throws if the current index is
        // outside the list.
        return Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
    }

    //
    //获取当前车的最大换电等级
    //
    private Int32 GetMaxChangePowerLv(UInt32 carId)
    {
        // Returns 0 when the car has no parameter entry.
        SSRes.VehicleParam curSelParam = ssPlayerProfile.Instance.GetVehicleParam(carId);
        if (curSelParam != null)
        {
            return curSelParam.bChangePowerLvl;
        }

        return 0;
    }

    //
    //显示可购买的次数
    //
    private void ShowCarBuyInfoForPeriod( uint cid )
    {
        // Chooses the rebuy button for a rental car. Cars without the lucky-draw tag get Coin or
        // Diamond with the discounted price. Lucky-draw cars tagged as activity get PackShop, and
        // any other car keeps whatever mainButtons already shows.
        uint nativeId = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);

        if (!ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY))
        {
            SSRes.Commodity com = ssPlayerProfile.Instance.m_CommodityData[cid];

            if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_TIME_LIMITED))
            {
            }

            float discount = GetDiscount();
            if (!IsVipDiscount() && IsNormalDiscount())
            {
            }
            float goldPrice = com.iGoldPrice * discount;
            float trophyPrice = com.iTrophyPrice * discount;

            bool isPayGold = IsPayGold();
            mainButtons.SetCurrent(isPayGold ? "Coin" : "Diamond");
            UILabel curLabel = mainButtons.Active.transform.Find("Price").GetComponent<UILabel>();
            if (isPayGold)
            {
                // Default ToString keeps decimals, so 999 × 0.85 prints as 849.15 here, while
                // RebuildWidget's f0 would show 849.
                curLabel.text = goldPrice.ToString();
            }
            else
            {
                curLabel.text = trophyPrice.ToString();
            }           
        }
        else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_ACTIVITY))
        {
            mainButtons.SetCurrent("PackShop");
        } 
    }

    //
    //显示改造车的属性
    //
    private void ShowRCarInfo( uint dwCarId )
    {
        //获取特斯拉满级
        uint rCarMaxLv = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(dwCarId);
        //获取特斯拉技能
        SSRes.RCarLevelCfg rLvCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, 0);
        //获取特斯拉技能词条
        ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo( dwCarId, false );
        // The level-0 config supplies the divisor and default value. The shown number is
        // default/divisor plus the current level's dwSkillPara1/divisor: default 50, para 30 and
        // divisor 10 give 5 + 3 = 8, inserted into {0}.
        if (rLvCfg != null)
        {
            float deltaValue = 0f;

            if (vehicleInfo != null)
            {              
                uint lv = vehicleInfo.bRefitLevel;
                SSRes.RCarLevelCfg curLv = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(dwCarId, lv);

                if (curLv != null)
                {
                    deltaValue = (float)(curLv.dwSkillPara1 / (float)rLvCfg.dwSkillParaTranslated);
                }
            }

            string title = Localization.instance.Get("RCarSkill_Name_" + dwCarId.ToString()); 
            string desc = Localization.instance.Get("RCarSkill_Des_" + dwCarId.ToString());

            string val;
            // Descriptions without a {0} placeholder are shown as they are.
            if (desc.Contains("{0}"))
            {
                val = string.Format(desc, deltaValue + (float)(rLvCfg.fSkillDefaultValue / rLvCfg.dwSkillParaTranslated));
            }
            else
            {
                val = desc;
            }

            rshapSkillName.text = title + ":";
            rshapSkillDesc.text = val;
        }

        // With vehicle info the bar fill is refit level over max, so 3 of 12 gives 0.25. Without
        // it the label shows the max level through a localized tip and the bar is empty.
        if (vehicleInfo != null)
        {
            uint carRCarLvl = vehicleInfo.bRefitLevel;
            rshapeLevelBar.fillAmount = (float)carRCarLvl / rCarMaxLv;
            rshapLevelText.text = carRCarLvl.ToString();
        }
        else
        {
            rshapLevelText.text = string.Format(Localization.instance.Get("HasNoSpeCarMaxLevelTip"), rCarMaxLv);
            rshapeLevelBar.fillAmount = 0F;
        }
    }
    
    //
    //显示常规车的属性
    //   
    private void ShowNormalCarInfo( SSRes.VehicleParam vehicleParam, bool bShowNextLevelInfo, int L1, int L2, int L3 )
    {
        // Current bars use the entry at each enhancement level; weight has a single value, not
        // tied to any level.
        UpdatePropertyValue(propertyValues, PropertyName.Acceleration, vehicleParam.AccelCoefBar[L1]);
        UpdatePropertyValue(propertyValues, PropertyName.MaxSpeed, vehicleParam.MaxSpeedBar[L2]);
        UpdatePropertyValue(propertyValues, PropertyName.Fuel, vehicleParam.GasConsumSpeedBar[L3]);
        UpdatePropertyValue(propertyValues, PropertyName.Weight, vehicleParam.fMassBar);

        if (bShowNextLevelInfo)
        {
            // Increment bars first mirror the current values, so no width from a previous car or
            // level remains.
            UpdatePropertyValue(propertyIncrementValues, PropertyName.Acceleration, vehicleParam.AccelCoefBar[L1]);
            UpdatePropertyValue(propertyIncrementValues, PropertyName.MaxSpeed, vehicleParam.MaxSpeedBar[L2]);
            UpdatePropertyValue(propertyIncrementValues, PropertyName.Fuel, vehicleParam.GasConsumSpeedBar[L3]);
            UpdatePropertyValue(propertyIncrementValues, PropertyName.Weight, vehicleParam.fMassBar);
        }

        // With the modify menu open, properties below level 4 show their next level's value on the
        // increment bar; level 4 keeps the current value, which also keeps L + 1 inside the level
        // arrays.
        if (MenuComponent<MenuModi>.HasInstance
            && MenuComponent<MenuModi>.Instance.gameObject.activeInHierarchy && bShowNextLevelInfo)
        {
            if (L1 < 4)
                UpdatePropertyValue(propertyIncrementValues, PropertyName.Acceleration, vehicleParam.AccelCoefBar[L1 + 1]);

            if (L2 < 4)
                UpdatePropertyValue(propertyIncrementValues, PropertyName.MaxSpeed, vehicleParam.MaxSpeedBar[L2 + 1]);

            if (L3 < 4)
                UpdatePropertyValue(propertyIncrementValues, PropertyName.Fuel, vehicleParam.GasConsumSpeedBar[L3 + 1]);
        }
    }

    /// <summary>
    /// Tween finish callback: restarts the tween with the last two arguments reversed and hands off
    /// to TipsLoop2, which reverses them again and hands back.
    /// </summary>
    void TipsLoop(UITweener tween)
    {
        UITweener newTween = MultiTweenAlpha.Begin(maxLevelTips, 1.0f, 0.5f, 0.9f);
        newTween.onFinished = TipsLoop2;
    }

    void TipsLoop2(UITweener tween)
    {
        UITweener newTween = MultiTweenAlpha.Begin(maxLevelTips, 1.0f, 0.9f, 0.5f);
        newTween.onFinished = TipsLoop;
    }
    #endregion

    #region 属性与转盘更新
    /// <summary>
    /// Handles a tab change. NORMAL rebuilds first and then sets the feature. PVP sets the feature
    /// before rebuilding, so the forced-feature branch in RebuildWidget reapplies the PVP tab and
    /// then resets FeatureType to NORMAL_FEATURE.
    /// </summary>
    public void OnTabChanged()
    {
        // With no profile there is nothing to read, so the tab switch does nothing.
        if( ssPlayerProfile.Instance == null )
        {
            return;
        }

        SSRes.VehicleParam curVehiclePara = ssPlayerProfile.Instance.GetVehicleParam(cid);
        if (curVehiclePara == null)
        {
            ssLogger.LogWarning("Vehicle " + cid + " Do Not Exist!!!");
            return;
        }

        Protocol.ActivityVehicleSkillInfo vehicleSkillInfo = ssPlayerProfile.GetVehicleSkillInfo(cid);

        switch ((FEATURE_TYPE)propertyTab.State)
        {
            case FEATURE_TYPE.NORMAL_FEATURE:
                {
                    // After the rebuild the panel choices are reapplied explicitly, so the
                    // description panel matches the tab even if the rebuild returned early.
                    RebuildWidget();

                    FeatureType = FEATURE_TYPE.NORMAL_FEATURE;
                    ShowCarProperty();
                    if (vehicleSkillInfo != null)
                    {
                        additionalSkillDescriptions.SetCurrent(1);
                        UpdateAdditionalSkill(vehicleSkillInfo);
                    }
                    else
                    {
                        additionalSkillDescriptions.SetCurrent(0);
                    }
                }
                break;
            case FEATURE_TYPE.PVP_FEATURE:
                {
                    FeatureType = FEATURE_TYPE.PVP_FEATURE;
                    RebuildWidget();
                    ShowCarProperty();
                    ShowCarSkillSlot(cid);
                    // Recorded after the rebuild, so it holds the PVP button position.
                    lastButtonsPosition = mainButtons.position;
                    
                    //bug17853: 进入P图模式后隐藏除推荐技能显示
                    if (vehicleSkillInfo != null)
                    {
                        additionalSkillDescriptions.SetCurrent(2);
                    }
                    else
                    {
                        additionalSkillDescriptions.SetCurrent(0);
                    }
                }
                break;
        }
    }

    public void UpdatePropertyValue( Transform[] propertyGroup, PropertyName name, float value )
    {
        // Maps value from 0..100 onto a 4..198 x scale, clamped at both ends: 50 gives 4 + 0.5 ×
        // 194 = 101, and 120 gives 198. Only x changes; y and z keep the transform's current
        // values.
        Vector3 wordScale = propertyGroup[(int)name].localScale;
        wordScale.x = Mathf.Lerp(DisplayPropertyValueMin, DisplayPropertyValueMax, Mathf.InverseLerp( PropertyValueMin, PropertyValueMax, value ));
        propertyGroup[(int)name].localScale= wordScale;
    }   
    #endregion

    #region 进阶

    /// <summary>
    /// Recomputes mainButtons for an owned car without a full rebuild, and also rewrites cid. Cars
    /// not owned, and rentals with valid time, leave the button alone. Unlike RebuildWidget, this
    /// choice does not check whether enhancement is maxed.
    /// </summary>
    public void ChangeButton()
    {
        cid = Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];

        SSRes.VehicleParam curVehiclePara = ssPlayerProfile.Instance.GetVehicleParam(cid);
        bool isChr2 = curVehiclePara.chRate == 2;
        bool isChr3 = curVehiclePara.chRate == 3;

        Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)curVehiclePara.bVehicleType;

        //在恩惠期里套牌可以进阶
        bool isTimeBuyOnly = false;
        if ( ssVehicleData.m_VehicleList.ContainsKey( cid ) && ssVehicleData.m_VehicleList[cid].m_ItemType == Protocol.ItemDBType.ST_TIME_BUY_VEHICLE && ssVehicleData.m_VehicleList[cid].m_ValidTime > 0 )
        {
            isTimeBuyOnly = true;
        }

        if ( ssVehicleData.m_VehicleList.ContainsKey( cid ) && isTimeBuyOnly == false )
        {
            // In MODI, upgradable normal cars with chRate below 2 get Upgrade, and normal chRate-2
            // cars get ChargePower with progress.
            if (curVehiclePara.bCanUpgrade == 1 && vehicleType == Protocol.VEHICLE_TYPE.VT_NORMAL && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI && curVehiclePara.chRate < 2)
            {
                mainButtons.SetCurrent("Upgrade");
            }
            else if (vehicleType == Protocol.VEHICLE_TYPE.VT_NORMAL && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI && isChr2)
            {
                {
                    mainButtons.SetCurrent("ChargePower");
                    Int32 maxChangePowerLv = GetMaxChangePowerLv(cid);
                    ssVehicleInfo vehicleInfo = ssVehicleData.m_VehicleList[cid];
                    string per = string.Format(Localization.instance.Get("VChangePower_Lv2"), ((float)vehicleInfo.bPowerLvl / (float)maxChangePowerLv * PropertyValueMax).ToString("F0"));
                    mainButtons.transform.Find("ChargePower").Find("progress").GetComponent<UILabel>().text = per;
                }
            }
            else
            {
                // VT_RSHAPED, VT_EP, chRate 3 or non-upgradable cars show Max only in MODI and
                // return early; every other case falls through to Modify.
                if (vehicleType == Protocol.VEHICLE_TYPE.VT_RSHAPED || vehicleType == Protocol.VEHICLE_TYPE.VT_EP ||
                    isChr3 || curVehiclePara.bCanUpgrade == 0)
                {
                    if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MODI)
                    {
                        mainButtons.SetCurrent("Max");
                        return;
                    }
                }

                mainButtons.SetCurrent("Modify");
            }
        }
    }

    //
    //普通车进阶按钮摁下
    //
    public void OnModify()
    {
        // Modify button handler; all logic lives in SwitchModi.
        SwitchModi();
    }

    //
    //进阶按钮切换
    //
    public void SwitchModi()
    {
        // Toggles between the garage and the car's modification screen: VT_NORMAL uses MODI,
        // VT_RSHAPED uses REFITTING, and other types do nothing. Whether to open or close depends
        // on whether that menu's instance exists and is active in the hierarchy.
        if ( Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_NORMAL ) 
        {
            if (!MenuComponent<MenuModi>.HasInstance ||
                !MenuComponent<MenuModi>.Instance.gameObject.activeInHierarchy)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MODI);
                // Set after the state change, so it records GARAGE as the screen to return to.
                ViewGarage.m_PreviousUIModiState = ViewGarage.UIState.GARAGE;

                // Uses cid as last written, which may come from the list index or from
                // m_CurrentSelectedCarID.
                ShowCarSkillSlot(cid);
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            }
        }
        else if ( Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VT_RSHAPED)
        {
            if (!MenuComponent<MenuRefitting>.HasInstance ||
                !MenuComponent<MenuRefitting>.Instance.gameObject.activeInHierarchy)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.REFITTING);
                ViewGarage.m_PreviousUIModiState = ViewGarage.UIState.GARAGE;
            }
            else
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
            }
        }
    }
    #endregion

    #region 技能设定
    //
    //显示技能槽
    //
    private void ShowCarSkillSlot(uint cid)
    {
        // Slots are built from the parameters, but their buttons are enabled only for cars present
        // in the owned vehicle list.
        SSRes.VehicleParam curVehiclePara = ssPlayerProfile.Instance.GetVehicleParam(cid);

        if (curVehiclePara != null)
        {
            RefreshPVPSkillSlot(curVehiclePara);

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
    /// 更新PVPSkill技能槽
    /// </summary>
    /// <param name="para">车辆信息</param>
    private void RefreshPVPSkillSlot(SSRes.VehicleParam para)
    {
        // Both slots are hidden first, and only slot types above 0 are turned back on by
        // RefreshPVPSkillType. Also stores para in the curVehiclePara field for
        // OnSelectPVPSkillSlot.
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


    /// <summary>
    /// 选择技能槽
    /// </summary>
    /// <param name="sender"></param>
    private void OnSelectPVPSkillSlot(GameObject sender)
    {
        if (curVehiclePara != null)
        {
            // The slot number is the sender name after its first four characters, so a sender
            // named Slot2 gives 2 and selects slot index 1. UInt32.Parse throws on a non-numeric
            // tail, and numbers other than 1 or 2 keep the previous slot.
            uint index = UInt32.Parse(sender.name.Substring(4));
            if (index == 1)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 0;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot1Type;
            }
            else if (index == 2)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 1;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot2Type;
            }

            // Loads the skill already on that slot for the current vehicle, prepares the skill
            // list, stores the current state to return to, and switches to MENU_SKILLLIST_IR.
            irPVPSkillData.m_SelectedSkillID = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, ssPlayerInfo.CurVehiclePVPSkillSlot);
            MenuComponent<irMenuSkillList>.Instance.SetSkillPage();
            irMenuSkillList.m_BackTo = ViewGarage.m_CurrentUIState;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
            MenuTopNav.ClearStateFrom();
        }
    }

    /// <summary>
    /// 更新每个技能槽
    /// </summary>
    /// <param name="SkillSlot"></param>
    /// <param name="slotPos"></param>
    /// <param name="slotType"></param>
    public static void RefreshPVPSkillType(GameObject SkillSlot, uint slotPos, uint slotType)
    {
        // Shows the slot, then either fills Skill with the equipped skill's level, name and icon,
        // or hides Skill when the skill id is 0. It then labels the slot type and sets the type
        // icon, so type 3 uses sprite skillSlot3.
        SkillSlot.SetActiveRecursively(true);
        uint eSkillId = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, slotPos);
        if (eSkillId > 0)
        {            
            Transform niuguang = SkillSlot.transform.Find("UIniuguang");
            if (niuguang != null)
            {
                niuguang.gameObject.SetActiveRecursively(false);
            }
            SkillSlot.transform.Find("Slot").gameObject.SetActiveRecursively(false);

            if (SkillSlot.transform.FindChild("Skill") != null)
            {
                SkillSlot.transform.FindChild("Skill").FindChild("Level").GetComponent<UILabel>().text = irPVPPlayerInfo.GetPlayerSkillLevel(eSkillId).ToString();
            }
            SSRes.PVPSkillParam skillPara = irPVPSkillData.GetPVPSkillParam(eSkillId);
            if (skillPara != null)
            {
                // The name label id uses the slot name's last character; a slot name ending in 1
                // reads Skill1Name.
                string skillNameId = "Skill" + SkillSlot.name.Substring(SkillSlot.name.Length - 1) + "Name";

                if (SkillSlot.transform.FindChild("Skill") != null)
                {
                    SkillSlot.transform.FindChild("Skill").FindChild(skillNameId).GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref skillPara.szPVPSkillName);
                }
            }
            UISprite skillIcon = SkillSlot.transform.FindChild("Skill").FindChild("Sprite").GetComponent<UISprite>();
            // The sprite name is the IR_PLAYER_SKILL enum name for the id. The shrink below is
            // applied after MakePixelPerfect, so it scales the size that call produces.
            skillIcon.spriteName = ((Protocol.IR_PLAYER_SKILL)eSkillId).ToString();
            skillIcon.MakePixelPerfect();

            //修改技能图标大小，使其适应加大的面板。
            skillIcon.transform.localScale = Vector3.Scale(new Vector3(0.77586f, 0.77586f, 1f), skillIcon.transform.localScale);
        }
        else
        {
            SkillSlot.transform.Find("Skill").gameObject.SetActiveRecursively(false);
        }

        // The type label is a child of Slot named after the slot plus Name. If it is missing the
        // text is skipped, and unknown slot types leave the text unchanged.
        Transform txtField = SkillSlot.transform.Find("Slot");
        Transform txtSlot = txtField.Find(SkillSlot.name + "Name");
        UILabel loctxt = null;
        if (txtSlot != null)
        {
            loctxt = txtSlot.GetComponent<UILabel>();
        }
        
        if (loctxt != null)
        switch (slotType)
        {
            case (uint)Protocol.IR_PVP_SKILL_SLOT.PVP_SLOT_ATTACK:
                loctxt.text = Localization.instance.Get("irPVPSkillSlot_Attack");
                break;
            case (uint)Protocol.IR_PVP_SKILL_SLOT.PVP_SLOT_DEFENSE:
                loctxt.text = Localization.instance.Get("irPVPSkillSlot_Defense");
                break;
            case (uint)Protocol.IR_PVP_SKILL_SLOT.PVP_SLOT_SPEED:
                loctxt.text = Localization.instance.Get("irPVPSkillSlot_Speed");
                break;
            case (uint)Protocol.IR_PVP_SKILL_SLOT.PVP_SLOT_SPECIAL:
                loctxt.text = Localization.instance.Get("irPVPSkillSlot_Special");
                break;
            case (uint)Protocol.IR_PVP_SKILL_SLOT.PVP_SLOT_COMMON:
                loctxt.text = Localization.instance.Get("irPVPSkillSlot_Common");
                break;
            default:
                break;
        }

        UISprite slotTypeIcon = SkillSlot.transform.Find("SlotType").GetComponent<UISprite>();
        slotTypeIcon.spriteName = "skillSlot" + slotType;
        slotTypeIcon.MakePixelPerfect();
    }
    #endregion

    #region 全车

    private void ShowCarLock()
    {
        unlockView.SetCurrent( "CarLock" );
    }

    private void HideCarLock()
    {
        unlockView.SetCurrent( -1 );
    }

    #endregion

    #region 升级
    public void UpgradeDone()
    {
        // Plays the refit sound when an upgrade completes.
        NGUITools.PlaySound( m_AudioRefit );
    }

    /// <summary>
    /// Asks for confirmation, showing the cost in the currency IsUpgradePayGold picks. Confirming
    /// calls Upgrade, which evaluates the currency again at that moment. The cost comes from
    /// CurVehicleID's parameters, while the currency rule reads m_CurrentSelectedCarID.
    /// </summary>
    private void OnUpgrade()
    {
        TransScr.ReportEvent( "upgrade_guide_click", true );

        ssPlayerProfile proFile = ssPlayerProfile.Instance;
        SSRes.VehicleParam vehicleParam = proFile.GetVehicleParam(ssPlayerInfo.CurVehicleID);

        int costThisCar = vehicleParam.iUpgradeTrophy;
        string isGoldStr = "Trophy";

        if (IsUpgradePayGold())
        {
            isGoldStr = "Gold";
            costThisCar = vehicleParam.iUpgradeGold;
        }

        MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, Upgrade, null,
            string.Format(Localization.instance.Get("ConfirmCostGoldUpgradeThisCar"), costThisCar,
                Localization.instance.Get(isGoldStr)));
    }

    private void Upgrade()
    {
        // Sends the upgrade request for the current vehicle with the pay type chosen now.
        Protocol.ENMPAYTYPE payType;
        if (IsUpgradePayGold())
        {
            payType = Protocol.ENMPAYTYPE.PAY_GOLD;
        }
        else
        {
            payType = Protocol.ENMPAYTYPE.PAY_TROPHY;
        }
        bool isWaiting = false;
        ssVehicleData.RequestUpgradeVehicle(ref isWaiting, ssPlayerInfo.CurVehicleID, payType);
    }

    /// <summary>
    /// Also rewrites cid. Gold is chosen when the level limit is set and reached, the achievement
    /// requirement is met, or the trophy upgrade cost is 0, checked in that order. For example
    /// limit 20 with player level 25 picks gold. Unknown cars return false before the
    /// trophy-to-gold helper runs.
    /// </summary>
    public bool IsUpgradePayGold()
    {
        cid = Garage.Instance.m_CurrentSelectedCarID;

        if (!ssPlayerProfile.Instance.m_VehicleData.ContainsKey(cid))
        {
            return false;
        }

        SSRes.VehicleParam com = ssPlayerProfile.Instance.m_VehicleData[cid];
        bool result = false;

        if (com.iGoldLevelLimit != 0 && ssPlayerInfo.Level >= com.iGoldLevelLimit)
        {
            result = true;
        }
        else if (com.iGoldAchievementLevel != -1 &&
            ssAchievementData.m_AchievementList[(uint)com.iGoldAchievementID].bLevel >= com.iGoldAchievementLevel)
        {
            result = true;
        }
        else if (com.iUpgradeTrophy == 0)
        {
            result = true;
        }

        //弹金币兑换银币浮窗时，如果消耗银币则强制消耗金币
        m_TrophyToGoldBuyProc.IsGoldBuy(cid, ref result);

        return result;
    }
    #endregion

    #region 解锁
    /// <summary>
    /// Same rules as IsUpgradePayGold, applied to the commodity entry and its trophy price, and it
    /// also rewrites cid. A missing entry returns false, so callers fall back to the trophy price.
    /// </summary>
    public bool IsPayGold()
    {
        cid = Garage.Instance.m_CurrentSelectedCarID;

        //有可能不存在，直接屏蔽先！ void
        if (!ssPlayerProfile.Instance.m_CommodityData.ContainsKey(cid))
        {
            return false;
        }

        SSRes.Commodity com = ssPlayerProfile.Instance.m_CommodityData[cid];

        bool result = false;
        if (com.iGoldLevelLimit != 0 && ssPlayerInfo.Level >= com.iGoldLevelLimit)
        {
            result = true;
        }
        else if (com.iGoldAchievementLevel != -1 &&
            ssAchievementData.m_AchievementList[(uint)com.iGoldAchievementID].bLevel >= com.iGoldAchievementLevel)
        {
            result = true;
        }
        else if (com.iTrophyPrice == 0)
        {
            result = true;
        }

        //弹金币兑换银币浮窗时，如果消耗银币则强制消耗金币
        m_TrophyToGoldBuyProc.IsGoldBuy(cid, ref result);

        return result;
    }

    private float GetDiscount()
    {
        // Returns the price multiplier from the native id's commodity; for example 0.8 means 20
        // percent off, as RebuildWidget's percentage badge assumes.
        uint carID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.GetCommodityDiscount(ssPlayerProfile.Instance.m_CommodityData[carID], false);
    }
    private bool IsNormalDiscount()
    {
        uint carID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.IsNormalDiscount(carID);
    }

    private bool IsVipDiscount()
    {
        uint carID = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        return ssUtil.IsVipDiscount(carID);
    }

    /// <summary>
    /// The cost shown is base price times discount, printed with f0. With ST_DISCOUNT_NORMAL the
    /// confirmation appears only for players with a VIP level above 0; without that tag it always
    /// appears.
    /// </summary>
    private void OnBuyCar()
    {
        uint nativeId = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        SSRes.Commodity vehicleInfo = ssPlayerProfile.Instance.GetCommodity(nativeId);
        float cost;

        string isGoldStr;
        if (IsPayGold())
        {
            isGoldStr = "Gold";
            cost = vehicleInfo.iGoldPrice;
        }
        else
        {
            isGoldStr = "Trophy";
            cost = vehicleInfo.iTrophyPrice;
        }

        cost = cost * GetDiscount();

        if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_DISCOUNT_NORMAL))
        {
            if (ssVipData.m_VipLevel > 0)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyCar, null,
                                                    string.Format(Localization.instance.Get("ConfirmCostGoldBuyThisCar"),
                                                                  cost.ToString("f0"),
                                                                  Localization.instance.Get(isGoldStr)));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyCar, null,
                                                string.Format(Localization.instance.Get("ConfirmCostGoldBuyThisCar"),
                                                              cost.ToString("f0"),
                                                              Localization.instance.Get(isGoldStr)));
        }
        
    }

    /// <summary>
    /// Recomputes currency and cost when the purchase is confirmed. The int cast truncates toward
    /// zero, so 1000 × 0.85 gives 850 and 999 × 0.85 gives 849.
    /// </summary>
    private void BuyCar()
    {
        uint nativeId = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);
        SSRes.Commodity vehicleInfo = ssPlayerProfile.Instance.GetCommodity(nativeId);
        Protocol.ENMPAYTYPE payType;
        int cost = 0;
        if (IsPayGold())
        {
            payType = Protocol.ENMPAYTYPE.PAY_GOLD;
            cost = vehicleInfo.iGoldPrice;
        }
        else
        {
            payType = Protocol.ENMPAYTYPE.PAY_TROPHY;
            cost = vehicleInfo.iTrophyPrice;
        }

        cost = (int)(cost * GetDiscount());

        //修复BUG:金额不足时，取消还是求购页面
        if (ssItemData.CanAffordCost(payType, cost))
        {
            // The buy request is sent only when the player can afford the cost; otherwise nothing
            // is sent and the pop-up simply closes.
            ssItemData.RequestBuyCommodity(ssPlayerInfo.CurVehicleID, payType);
        }

    }

    //购买过期专属车自身体验套餐
    private void OnGiftShop()
    {
        // Opens the shop state, the same one OnPackShop uses.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    #endregion

    #region TCar
    /// <summary>
    /// T碎片兑换车界面
    /// </summary>
    public void PlayFragExchangeAnimation()
    {
        // Selects the fragment view before playing, because the Animation lives on that child.
        unlockView.SetCurrent( "FragmentCollection" );
        unlockView["FragmentCollection"].GetComponent<Animation>().Play();
    }

    /// <summary>
    /// 停止兑换动画
    /// </summary>
    public void StopFragExchangeAnimation()
    {
        unlockView.SetCurrent( "FragmentCollection" );
        unlockView["FragmentCollection"].GetComponent<Animation>().Stop();
    }

    private void OnClickFragProcess()
    {
        //如果当前轿车碎片已满，弹出碎片已达上限
        if (ssVehicleFragmentData.IsFragFull())
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("VehicleFragFull"));
        }
        //点击轿车碎片获取进度条界面
        else
        {
            MenuGetVehicleFrag.Create();
        }
    }

    private void OnPackShop()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    /// <summary>
    /// The exchange request is sent only when fragments are full; otherwise the same fragment menu
    /// opens as in OnClickFragProcess.
    /// </summary>
    private void OnExchangeVehicle()
    {
        if (ssVehicleFragmentData.IsFragFull())
        {
            ssVehicleFragmentData.ReqExchangeVehicle();
        }
        //点击轿车碎片获取进度条界面
        else
        {
            MenuGetVehicleFrag.Create();
        }
    }

    private void OnChangePower()
    {
        // Delegates the charge-power entry to MenuVChangePower.
        MenuVChangePower.OnEntryBtnClick();
    }
    #endregion

    #region Unlock Car logic
    public void UnlockCar()
    {
    }

    /// <summary>
    /// Runs the share through a coroutine, so the wait does not block the frame.
    /// </summary>
    private void GotoShareCar( uint carId, float delay )
    {
        StartCoroutine( GoToShareCarWithDelay( carId, delay ) );
    }

    IEnumerator GoToShareCarWithDelay( uint carId, float delay )
    {
        // Non-finite or negative delays become 0, so the wait ends on the next resume.
        if( float.IsNaN( delay ) || float.IsNegativeInfinity( delay ) || float.IsPositiveInfinity( delay ) || delay < 0f )
        {
            delay = 0f;
        }

        yield return new WaitForSeconds( delay );
        // Shares only if the current vehicle is still carId after the wait; switching cars during
        // the delay cancels the share.
        if( ssPlayerInfo.CurVehicleID == carId )
        {
            MenuComponent<MenuViewCar>.Instance.OnShareCar();
        }
    }

    /// <summary>
    /// Levels 0 to 3 map to the default value and the bronze, silver and gold thresholds; any other
    /// level returns 0.
    /// </summary>
    private uint GetAchievementLevelValue(uint id, int level)
    {
        uint value = 0;
        switch (level)
        {
            case 0:
                value = ssPlayerProfile.Instance.GetAchievement(id).dwDefaultValue;
                break;
            case 1:
                value = ssPlayerProfile.Instance.GetAchievement(id).dwBronceThreshold;
                break;
            case 2:
                value = ssPlayerProfile.Instance.GetAchievement(id).dwSilverThreshold;
                break;
            case 3:
                value = ssPlayerProfile.Instance.GetAchievement(id).dwGoldThreshold;
                break;
        }
        return value;
    }

    
    //
    //Button:专属车激活Button
    //
    public void OnActiveTCar()
    {
        // Only cars tagged both ST_LUCKY_DRAW_ONLY and ST_EXCLUSIVE_ACTIVITY_CAR open the
        // activation menu, the same pair that showed CarActivation in RebuildWidget. The current
        // vehicle is stored before the state switch.
        uint nativeId = ssVehicleInfo.GetNativeID(Garage.Instance.m_CurrentSelectedCarID);

        if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_LUCKY_DRAW_ONLY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[nativeId], SSRes.SaleTagType.ST_EXCLUSIVE_ACTIVITY_CAR))
        {
            MenuTCarActive.m_carSelected = ssPlayerInfo.CurVehicleID;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_TCAR_ACTIVE);
        }
    }
    #endregion
}
