/*
 * Builds and refreshes the garage racer list, and routes that list's button clicks to purchase,
 * selection, upgrade and VIP screens. Init destroys any earlier entries and makes one grid item
 * per listed racer that qualifies, plus a trailing default item. Each item is named with its racer
 * id. RebuildWidget calls Init and then sets each item's buttons, level bar, price, tags and
 * selection look, depending on whether the racer is owned with m_ValidTime -1, held with some
 * other valid time, or not held. Click handlers read the racer id back from the clicked button's
 * parent name. Buying is split across OnBuyRacer, which stores the id and opens a yes/no popup,
 * and BuyRacer, which uses that stored id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuRacer : MenuComponent<MenuRacer>
{
    /// <summary>
    /// Parent of every racer item; its UIGrid lays them out and selectRacer looks for a
    /// UICenterItemOnGrid on it.
    /// </summary>
    public GameObject m_Grid;

    /// <summary>
    /// Racer id to item object, filled by Init; SetRacerSprite and RebuildWidget work only on
    /// racers found here.
    /// </summary>
    private Dictionary<int, GameObject> m_RacerItemList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Trailing default item named "100000"; it is kept outside m_RacerItemList so Init can still
    /// destroy it and RebuildWidget skips it.
    /// </summary>
    private GameObject MoreRacer;
    /// <summary>
    /// Written by OnBuyRacer before the popup opens and read by BuyRacer after it, so both must
    /// refer to the same click.
    /// </summary>
    private uint m_BuyRacerID;
    public UIAtlas AtlasCommon;
    public UIAtlas AtlasGarage;
    /// <summary>
    /// Private and static, and written only by OnBackHome, so after the first back press it holds
    /// HOME.
    /// </summary>
    static ViewGarage.UIState fromState = ViewGarage.UIState.NONE;

    /// <summary>
    /// Only id 20012 counts as gold; Init uses this to pick the gold prefab, and RebuildWidget uses
    /// it for the GoldRacer child.
    /// </summary>
    public bool IsGoldRacer(uint uRacerID)
    {
        if (uRacerID == 20012)
        {
            return true;
        }

        return false;
    }

    void Awake()
    {
    }

    /// <summary>
    /// The button's parent is the racer item, which Init named with the racer id; UInt32.Parse
    /// throws if that name is not a number.
    /// </summary>
    void OnBuyRacer(GameObject sender)
    {
        m_BuyRacerID = System.UInt32.Parse(sender.transform.parent.name);
        // MenuPopUp.Create gets this object and the string "BuyRacer", the name of the method that
        // reads m_BuyRacerID.
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, gameObject, "BuyRacer", string.Empty, Localization.instance.Get("BuyRacer"));
    }

    public void Init()
    {
        // Every call starts from an empty grid, so repeated RebuildWidget calls do not stack
        // duplicate items.
        foreach (KeyValuePair<int, GameObject> p in m_RacerItemList)
        {
            NGUITools.Destroy(p.Value);
        }
        m_RacerItemList.Clear();

        if (MoreRacer != null)
        {
            NGUITools.Destroy(MoreRacer);
        }

        UnityEngine.Object objRacerItem = Resources.Load("UI/Belrilio/ItemRacer");
        UnityEngine.Object objGoldRacerItem = Resources.Load("UI/Belrilio/ItemGoldRacer");

        ssPlayerProfile playerProfile = ssPlayerProfile.Instance;
        List<ssPlayerProfile.RacerPriority> m_list = playerProfile.m_RacerPriority;

        // Items are created in the order of the profile's priority list.
        foreach (ssPlayerProfile.RacerPriority r in m_list)
        {
            SSRes.Commodity commodity = playerProfile.GetCommodity((uint)r.id);

            // A racer is listed if its commodity exists, it is in m_ThingData, it is not tagged
            // CLOSE and it passes the platform check, or else if it is in m_RacerList with
            // m_ValidTime -1.
            if ((commodity != null && ssGame.Instance.m_PlayerProfile.m_ThingData.ContainsKey((uint)r.id) &&
                !ssUtil.CompareSaileTag(commodity.dwSaleTag, SSRes.SaleTagType.SALE_TAG_TYPE_CLOSE)
                && ssUtil.CanShowThisPlatForm(commodity.dwSaleTag))
                || (ssPlayerInfo.m_RacerList.ContainsKey((uint)r.id) && ssPlayerInfo.m_RacerList[(uint)r.id].m_ValidTime == -1))
            {
                // The ownership branch can pass with no commodity; such racers are skipped,
                // because RebuildWidget reads commodity.dwSaleTag for every item.
                if (commodity == null)
                    continue;

                GameObject goRacerItem = null;
                if (IsGoldRacer((uint)r.id))
                {
                    goRacerItem = MonoBehaviour.Instantiate(objGoldRacerItem) as GameObject;
                }
                else
                {
                    goRacerItem = MonoBehaviour.Instantiate(objRacerItem) as GameObject;
                }

                // The parent is set first, so the scale and position below are relative to the
                // grid.
                goRacerItem.transform.parent = m_Grid.transform;
                goRacerItem.transform.localScale = Vector3.one;
                goRacerItem.transform.localPosition = Vector3.zero;
                // The id as a name is the only link back from a clicked button to its racer; the
                // handlers and RebuildWidget parse it.
                goRacerItem.name = r.id.ToString();

                UILabel Lable = goRacerItem.transform.FindChild("RoleName").gameObject.GetComponent<UILabel>();
                Lable.text = ssUtil.GetRacerName(r.id);

                Lable = goRacerItem.transform.FindChild("DetailLabel").gameObject.GetComponent<UILabel>();
                Lable.text = ssUtil.GetCommodityDesc(r.id);

                UISprite sprite = goRacerItem.transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                sprite.spriteName = r.id.ToString();

                // This uses the indexer rather than Add, so a repeated id replaces the tracked
                // entry instead of throwing.
                m_RacerItemList[r.id] = goRacerItem;
            }
        }

        MoreRacer = MonoBehaviour.Instantiate(Resources.Load("UI/Belrilio/ItemRacerDefault")) as GameObject;
        MoreRacer.transform.parent = m_Grid.transform;
        MoreRacer.transform.localScale = Vector3.one;
        MoreRacer.transform.localPosition = Vector3.zero;
        MoreRacer.name = "100000";

        m_Grid.GetComponent<UIGrid>().Reposition();

        // This runs after all items exist, so every button under the grid, including the default
        // item's, sends its message to this component.
        UIButtonMessage[] msgArr = m_Grid.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage msg in msgArr)
        {
            msg.target = gameObject;
        }
    }

    void BuyRacer()
    {
        // This starting value is always overwritten below: a gold price of 0 means trophies are
        // paid; for example, iGoldPrice 0 gives PAYTYPE_TROPHY.
        Protocol.ENMPAYTYPE type = Protocol.ENMPAYTYPE.PAYTYPE_GOLD;
        int gold = ssGame.Instance.m_PlayerProfile.m_CommodityData[m_BuyRacerID].iGoldPrice;

        if (gold == 0)
            type = Protocol.ENMPAYTYPE.PAYTYPE_TROPHY;
        else
            type = Protocol.ENMPAYTYPE.PAYTYPE_GOLD;

        // VIP-tagged racers need VIP level above 0; otherwise a popup offers OpenVipPanel instead
        // of buying.
        if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[m_BuyRacerID], SSRes.SaleTagType.SALE_TAG_TYPE_VIP))
        {
            if (ssVipData.m_VipLevel > 0)
            {
                // When CanAffordCommodity returns false, nothing further happens here.
                if (ssItemData.CanAffordCommodity(m_BuyRacerID, type))
                {
                    ssItemData.RequestBuyCommodity(m_BuyRacerID, type);
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo,
                    new MenuPopUp.DelegateOKCancelCallBack(OpenVipPanel), null,
                    Localization.instance.Get("BuyRacerVipOnly"));
            }
        }
        else
        {
            if (ssItemData.CanAffordCommodity(m_BuyRacerID, type))
            {
                ssItemData.RequestBuyCommodity(m_BuyRacerID, type);
            }
        }
    }

    void OpenVipPanel()
    {
        // The return state is set before the switch, so the VIP screen goes back to GARAGE.
        MenuBuyVIPMod.m_From = ViewGarage.UIState.GARAGE;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    void OnSelect(GameObject sender)
    {
        uint rid = System.UInt32.Parse(sender.transform.parent.name);
        // Only racers for which QueryRacerInfo returns info can be selected; clicking the current
        // racer changes nothing.
        if (ssPlayerInfo.Instance.QueryRacerInfo(rid) != null)
        {
            if (rid != ssPlayerInfo.CurRacerID)
            {
                // The old racer is reset before CurRacerID is overwritten, since the old id is
                // still needed here.
                SetSelectState(ssPlayerInfo.CurRacerID, false);
                SetSelectState(rid, true);

                ssPlayerInfo.CurRacerID = rid;
            }
        }
    }

    /// <summary>
    /// Selected and unselected use different sprite sets; gold and normal racers get the same names
    /// in each case.
    /// </summary>
    void SetSelectState(uint id, bool selected)
    {
        if (IsGoldRacer(id))
        {
            if (selected)
            {
                SetRacerSprite(id, "GarageShop_BG02", "GarageShop_BGname2", "GarageShop_BG002");
            }
            else
            {
                SetRacerSprite(id, "RacerShopBG2", "GarageShop_BGname", "GarageShop_BG01");
            }
        }
        else
        {
            if (selected)
            {
                SetRacerSprite(id, "GarageShop_BG02", "GarageShop_BGname2", "GarageShop_BG002");
            }
            else
            {
                SetRacerSprite(id, "RacerShopBG2", "GarageShop_BGname", "GarageShop_BG01");
            }
        }
    }

    /// <summary>
    /// Ids that are not in m_RacerItemList are ignored. Note the order: racer_background goes to
    /// the "Background" child and background goes to "BG".
    /// </summary>
    private void SetRacerSprite(uint uRacerID, string racer_background, string top_background, string background)
    {
        if (!m_RacerItemList.ContainsKey((int)uRacerID))
        {
            return;
        }
        GameObject coupleUnit = m_RacerItemList[(int)uRacerID];

        UISlicedSprite Background = coupleUnit.transform.FindChild("BG").gameObject.GetComponent<UISlicedSprite>();
        UISlicedSprite TopBackground = coupleUnit.transform.FindChild("BGTop").gameObject.GetComponent<UISlicedSprite>();
        UISprite item_background = coupleUnit.transform.FindChild("Background").gameObject.GetComponent<UISprite>();

        Background.spriteName = background;
        item_background.spriteName = racer_background;
        TopBackground.spriteName = top_background;

    }

    void OnUpgrade(GameObject sender)
    {
        uint rid = 0;
        // While the racer tutorial runs, the id is fixed at 20001, the item that selectRacer
        // points the tutorial at.
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.RACER)
        {
            rid = 20001;
        }
        else
        {
            rid = System.UInt32.Parse(sender.transform.parent.name);
        }

        // The current state is recorded before switching, so the power-up screen can return here.
        MenuPowerUp.SetFromState(ViewGarage.m_CurrentUIState);
        MenuPowerUp.Instance.SetRacerID(rid);
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.POWERUP);
    }

    void OnBackHome()
    {
        // This goes back to the stored state, then sets later back presses to go home.
        ViewGarage.Instance.SetUIState(fromState);
        fromState = ViewGarage.UIState.HOME;
    }

    void OnBuyVIP()
    {
        // The VIP screen is told to return to the RACER state.
        MenuBuyVIPMod.m_From = ViewGarage.UIState.RACER;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }

    public override void RebuildWidget()
    {
        // Init rebuilds the items, so the loop below sees only racers that Init listed; MoreRacer
        // is not in m_RacerItemList.
        Init();

        foreach (GameObject coupleUnit in m_RacerItemList.Values)
        {
            uint RacerKey = System.UInt32.Parse(coupleUnit.name);
            Transform goldRacer = coupleUnit.transform.FindChild("GoldRacer");
            if (goldRacer)
            {
                goldRacer.gameObject.SetActiveRecursively(IsGoldRacer(RacerKey));
            }

            UISlicedSprite Background = coupleUnit.transform.FindChild("BG").gameObject.GetComponent<UISlicedSprite>();
            UISlicedSprite TopBackground = coupleUnit.transform.FindChild("BGTop").gameObject.GetComponent<UISlicedSprite>();

            GameObject Button_Buy = coupleUnit.transform.FindChild("ButtonBuyRacer").gameObject;
            // Every optional widget is hidden first, so each branch below only turns on what
            // applies to this racer.
            Button_Buy.SetActiveRecursively(false);
            GameObject Button_Upgrade = coupleUnit.transform.FindChild("ButtonUpgrade").gameObject;
            Button_Upgrade.SetActiveRecursively(false);
            GameObject Button_Buy_VIP = coupleUnit.transform.FindChild("ButtonGiftShop").gameObject;
            Button_Buy_VIP.SetActiveRecursively(false);
            GameObject Button_Off = coupleUnit.transform.FindChild("ButtonOff").gameObject;
            Button_Off.SetActiveRecursively(false);
            GameObject Date_Text = coupleUnit.transform.FindChild("DataSpec").gameObject;
            Date_Text.SetActiveRecursively(false);
            UILabel lab_price = coupleUnit.transform.FindChild("ButtonBuyRacer/BuyLabel").gameObject.GetComponent<UILabel>();

            GameObject VIP_Text = coupleUnit.transform.FindChild("VIP").gameObject;
            VIP_Text.SetActiveRecursively(false);
            GameObject VIP2_Text = coupleUnit.transform.FindChild("VIP2").gameObject;
            VIP2_Text.SetActiveRecursively(false);

            GameObject gold = coupleUnit.transform.FindChild("ButtonBuyRacer/Gold").gameObject;
            GameObject trade = coupleUnit.transform.FindChild("ButtonBuyRacer/Trophy").gameObject;
            GameObject Effect = coupleUnit.transform.FindChild("Effect").gameObject;
            Effect.SetActiveRecursively(false);
            //selectedMask
            GameObject selectMask = coupleUnit.transform.FindChild("SelectedMask").gameObject;
            selectMask.SetActive(false);

            int maxLv = ssGame.Instance.m_PlayerProfile.GetRacerMaxLevel(RacerKey);
            UILabel mMaxLevel = coupleUnit.transform.FindChild("MaxLv/MaxLevel").gameObject.GetComponent<UILabel>();
            // The shown maximum is maxLv - 1; for example, maxLv 10 shows 9. This matches the
            // current level shown by _SetLvAndBar.
            mMaxLevel.text = string.Format(Localization.instance.Get("MenuRacer_MaxLv"), (maxLv - 1));

            SSRes.Commodity commodity = ssPlayerProfile.Instance.GetCommodity(RacerKey);
            GameObject WEI = coupleUnit.transform.FindChild("WeiSpec").gameObject;
            // commodity is not null here, because Init skipped racers without one.
            WEI.SetActiveRecursively(ssUtil.CompareSaileTag(commodity.dwSaleTag, SSRes.SaleTagType.SALE_TAG_TYPE_WEI));

            // Racers in m_RacerList with m_ValidTime -1 get the upgrade button and their real
            // level; if there is no runtime info, level 1 is used.
            if (ssPlayerInfo.m_RacerList.ContainsKey(RacerKey) && ssPlayerInfo.m_RacerList[RacerKey].m_ValidTime == -1)
            {
                Button_Upgrade.SetActiveRecursively(true);
                SetSelectState(RacerKey, ssPlayerInfo.CurRacerID == RacerKey);

                Protocol.RacerInfo racerInfo = ssPlayerInfo.Instance.GetRacerRTInfo(RacerKey);
                int CurLevel = 1;
                if (racerInfo != null)
                {
                    CurLevel = racerInfo.bLevel;
                }
                _SetLvAndBar(coupleUnit, CurLevel, maxLv);
            }
            else
            {
                SetSelectState(RacerKey, ssPlayerInfo.CurRacerID == RacerKey);

                // A racer that is held but not with m_ValidTime -1 shows its remaining time from
                // m_ObtainTime and m_ValidTime.
                if (ssPlayerInfo.m_RacerList.ContainsKey(RacerKey))
                {
                    Date_Text.SetActiveRecursively(true);
                    UILabel Spec_Lab = Date_Text.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
                    Spec_Lab.text = ssUtil.GetRestTime(ssPlayerInfo.m_RacerList[RacerKey].m_ObtainTime, ssPlayerInfo.m_RacerList[RacerKey].m_ValidTime);
                }

                if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[RacerKey], SSRes.SaleTagType.SALE_TAG_TYPE_VIP))
                {
                    VIP2_Text.SetActiveRecursively(true);
                }

                Button_Buy.SetActiveRecursively(true);
                int gold_price = ssGame.Instance.m_PlayerProfile.m_CommodityData[RacerKey].iGoldPrice;
                int trophy_price = ssGame.Instance.m_PlayerProfile.m_CommodityData[RacerKey].iTrophyPrice;
                // The choice of currency matches BuyRacer: when the gold price is 0, the trophy
                // price is shown and the gold icon is hidden; otherwise gold is shown and the
                // trophy icon is hidden.
                if (gold_price == 0)
                {
                    lab_price.text = trophy_price.ToString();
                    gold.active = false;
                }
                else
                {
                    lab_price.text = gold_price.ToString();
                    trade.active = false;
                }
                // Level 0 makes _SetLvAndBar draw the bar as level 1 and hide the upgrade button.
                int level_default = 0;
                _SetLvAndBar(coupleUnit, level_default, maxLv);
                // For a racer not in m_RacerList, the gift shop button replaces the buy button
                // when both BUY and GIFT tags match; if only BUY matches, ButtonOff replaces it.
                if (!ssPlayerInfo.m_RacerList.ContainsKey(RacerKey) &&
                    ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[RacerKey], SSRes.SaleTagType.SALE_TAG_TYPE_BUY) && ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[RacerKey], SSRes.SaleTagType.SALE_TAG_TYPE_GIFT))
                {
                    Button_Buy_VIP.SetActiveRecursively(true);
                    Button_Buy.SetActiveRecursively(false);

                }
                else
                {
                    if (!ssPlayerInfo.m_RacerList.ContainsKey(RacerKey) &&
                        ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[RacerKey], SSRes.SaleTagType.SALE_TAG_TYPE_BUY))
                    {
                        Button_Off.SetActiveRecursively(true);
                        Button_Buy.SetActiveRecursively(false);

                    }
                }
                // RefreshDiscountInfo may turn on the VIP object that was hidden above.
                RefreshDiscountInfo(RacerKey,VIP_Text);
            }


            UILabel txt = coupleUnit.transform.FindChild("DetailLabel").gameObject.GetComponent<UILabel>();
            // In force-skill mode, a racer with exactly one skill shows that skill's description;
            // any other count falls back to the commodity description.
            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GAME_MODE_FORCESKILL)
            {
                byte bSkill = 0;
                Protocol.RacerDFSkillInfo[] skill = ssRacerInfo.GetDFRacerSkill(RacerKey, ref bSkill);
                if (bSkill == 1)
                {
                    txt.text = ssRacerInfo.GetDFRacerSkillDesc(skill[0]);
                }
                else
                {
                    txt.text = ssUtil.GetCommodityDesc((int)RacerKey);
                }
            }
            else
            {
                txt.text = ssUtil.GetCommodityDesc((int)RacerKey);
            }
            
        }

        // Layout runs again after the activation changes above.
        m_Grid.GetComponent<UIGrid>().Reposition();
        
        int flag = ssUtil.GetUITutorFlag(UserTutorialView.UITutor.RACER);
        // The tutorial starts only when no tutorial is running, the overall flag is nonzero, and
        // the RACER flag is not yet set.
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.NONE && ssPlayerInfo.UITutorialFlag != 0 && flag == 0)
        {
            StartCoroutine(selectRacer());
        }
        
    }

    /// <summary>
    /// Callback for the guide-status report; it only logs the result code.
    /// </summary>
    private void UpdateServRes(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssLogger.Log((int)result);
    }

    System.Collections.IEnumerator selectRacer()
    {
        yield return new WaitForSeconds(0.3f);
        // The grid and center component are checked again after the wait, since either may be gone
        // by then.
        if (m_Grid == null)
        {
            yield break;
        }

        UICenterItemOnGrid center = m_Grid.GetComponent<UICenterItemOnGrid>();
        if (center == null)
        {
            yield break;
        }

        center.Recenter(1);

        
        // The tutorial targets the item named 20001 and calls OnUpgrade on this menu, which uses
        // that same id.
        UserTutorialView UITutor = UserTutorialView.initUITutorial("ViewGarage", "MenuRacer(Clone)/UIPanel (Clipped View)/UIGrid/20001", UserTutorialView.TutoType.BUTTON, MenuRacer.Instance.gameObject, "OnUpgrade");

        UITutor.setBlackCurtain("20001", 0.7f);

        UITutor.setClickHand(0, 0, -65f);
        UITutor.setTipFrame(286f, -183f, Localization.instance.Get("UITutorial_RacerTips1"), 0, -65f);

        UserTutorialView.currentUITutor = UserTutorialView.UITutor.RACER;
        // The RACER bit is stored in the flag so this block does not start again, then reported to
        // the server and saved in PlayerPrefs under a key made from the player's open id.
        ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.currentUITutor);

        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.MSG_REP_REPORT_GUIDE_STATUS_OF_UI);
        msg.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
        Network.Instance.SendCSMsg(ref msg, UpdateServRes);

        PlayerPrefs.SetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id, (int)ssPlayerInfo.UITutorialFlag);
    }

    /// <summary>
    /// Level 0 means not held: it is drawn as level 1 and the upgrade button is hidden. The shown
    /// number is level - 1; for example, level 3 of max 10 fills 0.3 of the bar and shows "2".
    /// </summary>
    void _SetLvAndBar(GameObject objRacer, int iCurLevel, int iMaxLevel)
    {
        GameObject coupleUnit = objRacer;
        int level = iCurLevel;
        if (level == 0)
        {
            level = 1;
        }
        coupleUnit.transform.FindChild("RacerLvBar").GetComponent<UIFilledSprite>().fillAmount = ((float)level / (float)iMaxLevel);

        UILabel levelLabel = coupleUnit.transform.FindChild("LevelStr").GetComponent<UILabel>();
        UILabel CurrentLvNum = coupleUnit.transform.FindChild("Level").GetComponent<UILabel>();
        UILabel CurrentLvNumMax = coupleUnit.transform.FindChild("LevelMax").GetComponent<UILabel>();

        GameObject svbutton = coupleUnit.transform.FindChild("ButtonUpgrade").gameObject;
        GameObject label = svbutton.transform.Find("SelectLabel").gameObject;
        GameObject viewlabel = svbutton.transform.Find("ViewLabel").gameObject;
        int level2 = iCurLevel;
        if (level2 == 0)
            level2 = 1;
        // At or above the maximum, the max label and ViewLabel replace the level number and
        // SelectLabel.
        if (level2 >= iMaxLevel)
        {
            CurrentLvNumMax.gameObject.SetActiveRecursively(true);
            CurrentLvNum.gameObject.SetActiveRecursively(false);
            levelLabel.gameObject.SetActiveRecursively(false);
            viewlabel.SetActiveRecursively(true);
            label.SetActiveRecursively(false);
        }
        else
        {
            CurrentLvNumMax.gameObject.SetActiveRecursively(false);
            CurrentLvNum.gameObject.SetActiveRecursively(true);
            levelLabel.gameObject.SetActiveRecursively(true);
            CurrentLvNum.text = (level2 - 1).ToString();
            viewlabel.SetActiveRecursively(false);
            label.SetActiveRecursively(true);
        }
        // This tests the raw argument, not level2, so a real level 1 keeps its button.
        if (iCurLevel == 0)
        {
            svbutton.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Does nothing unless a VIP or normal discount applies. The first discount, read with true,
    /// fills the percentage label; the second, read with false, prices the cost label.
    /// </summary>
    private void RefreshDiscountInfo(uint id, GameObject goVipAndDiscountCost)
    {
        if (ssUtil.IsVipDiscount(id) || ssUtil.IsNormalDiscount(id))
        {
            goVipAndDiscountCost.SetActiveRecursively(true);
            SSRes.Commodity c = ssPlayerProfile.Instance.m_CommodityData[id];
            if (c != null)
            {
                float dis = ssUtil.GetCommodityDiscount(c, true);
                GameObject goDisUnit = goVipAndDiscountCost.transform.FindChild("NormalDiscount").gameObject;
                UILabel disLabel = goDisUnit.transform.FindChild("LabelDiscount").GetComponent<UILabel>();
                if (dis < 1.0f)
                {
                    // The factor is shown times ten; for example, 0.8 shows "8.0". A factor of 1
                    // or more hides the label.
                    disLabel.text = string.Format(Localization.instance.Get("MenuRacer_Discount"), (dis * 10.0f).ToString("F1"));
                }
                else
                {
                    goDisUnit.SetActiveRecursively(false);
                }

                dis = ssUtil.GetCommodityDiscount(c, false);
                GameObject goDiscount = goVipAndDiscountCost.transform.Find("Dis").gameObject;
                GameObject goVip = goVipAndDiscountCost.transform.Find("Vip").gameObject;
                // Each of the Dis and Vip markers stays visible only if its own kind of discount
                // applies.
                if (!ssUtil.IsNormalDiscount(id))
                    goDiscount.active = false;
                if (!ssUtil.IsVipDiscount(id))
                    goVip.active = false;
                float gold = c.iGoldPrice * dis;
                float trophy = c.iTrophyPrice * dis;

                UILabel cost = goVipAndDiscountCost.transform.FindChild("LabelCost").GetComponent<UILabel>();
                // The gold price is used when it comes out above 0, otherwise the trophy price;
                // for example, gold 500 at 0.8 shows "400".
                if (gold > 0)
                {
                    cost.text = gold.ToString("F0");
                }
                else
                {
                    cost.text = trophy.ToString("F0");
                }

            }
        }
        
    }

    void OnGiftShop()
    {
        // Unlike OnBuyVIP, this records the return state in MenuTopNav.m_StateFrom rather than
        // MenuBuyVIPMod.m_From.
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
    }
	
}
