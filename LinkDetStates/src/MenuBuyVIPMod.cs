using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// VIP screen with three pages: the VIP state and recharge entry, the gift-package shop and the
/// coupon lottery (the same draw flow as MenuLottery, with the card flip of LotteryFlipProc).
/// </summary>
public class MenuBuyVIPMod : MenuComponent<MenuBuyVIPMod>
{
    /// <summary>
    /// The order matters: RebuildWidget lights m_TabSelected[(int)state], so VIP is tab 0, Shop tab
    /// 1 and Lottery tab 2.
    /// </summary>
    public enum ViewState
    {
        VIP,
        Shop,
        Lottery,
    }

    /// <summary>
    /// This is derived from what a draw consumes. Gold is checked first, then trophy, then luck
    /// points.
    /// </summary>
    public enum DrawType
    {
        None,
        Gold,
        Trophy,
        Lucky,
    }

    public enum LotteryPanelState
    {
        BeforeDraw = 1,
        AfterDraw,
    }

    /// <summary>Page shown on the next rebuild; it goes back to VIP when the screen is left.</summary>
    public static ViewState TargetViewState = ViewState.VIP;
    /// <summary>
    /// This is where OnBack goes from the VIP and Shop pages. It is reset to HOME once used.
    /// </summary>
    public static ViewGarage.UIState m_From = ViewGarage.UIState.HOME;
    /// <summary>
    /// One-shot: SelectTargetLottery reads it and clears it on the next lottery rebuild.
    /// </summary>
    static DrawType sTargetDrawType = DrawType.None;

    public GameObject m_VipPage;
    public GameObject m_ShopPage;
    public GameObject m_LotteryPage;
    public GameObject[] m_TabSelected = new GameObject[3];

    public UILabel m_VipLevel;
    public UILabel m_VipEndTime;
    public UILabel m_VipDiscount;

    public UIGrid m_GiftGrid;
    public GameObject m_GiftItemTemplate;

    public UIGrid m_LotteryGrid;
    public GameObject[] m_DrawBtns;
    public GameObject m_DrawAgainBtn;
    public UILabel m_BeforeDrawTips;
    public GameObject m_AfterDrawTips;
    public GameObject m_DragTips;
    public GameObject m_DrawEff;
    public GameObject m_ForbidMoveItems;
    public GameObject m_ForbidInput;

    /// <summary>
    /// This is kept across rebuilds, so Draw Again stays on the same lottery. It is reset to 0 only
    /// if it runs past the list.
    /// </summary>
    int mLotteryIndex = 0;
    /// <summary>
    /// The key is the display award index. Skipped awards leave gaps, so the keys can be 0, 2, 3.
    /// </summary>
    readonly Dictionary<int, GameObject> m_LotteryList = new Dictionary<int, GameObject>();
    readonly List<GameObject> m_GiftItems = new List<GameObject>();
    /// <summary>
    /// Results that arrive during a flip wait here. mShowingDrawResult stays true until the queue
    /// is drained.
    /// </summary>
    readonly Queue<CSResDrawLotteryPara> mDrawResultQueue = new Queue<CSResDrawLotteryPara>();
    bool mShowingDrawResult = false;

    public override void RebuildWidget()
    {
        NGUITools.SetActive(m_VipPage, TargetViewState == ViewState.VIP);
        NGUITools.SetActive(m_ShopPage, TargetViewState == ViewState.Shop);
        NGUITools.SetActive(m_LotteryPage, TargetViewState == ViewState.Lottery);
        for (int i = 0; i < m_TabSelected.Length; ++i)
        {
            NGUITools.SetActive(m_TabSelected[i], i == (int)TargetViewState);
        }

        switch (TargetViewState)
        {
            case ViewState.VIP:
                RefreshVip();
                break;
            case ViewState.Shop:
                RefreshShop();
                break;
            case ViewState.Lottery:
                RefreshLottery();
                break;
        }
    }

    void RefreshVip()
    {
        if (m_VipLevel != null)
        {
            m_VipLevel.text = ssVipData.m_VipLevel.ToString();
        }
        if (m_VipDiscount != null)
        {
            // m_VipDiscount is per mille, as DrawCost divides it by 1000. For example, 850 shows
            // "85%".
            m_VipDiscount.text = string.Format("{0}%", ssVipData.m_VipDiscount / 10);
        }
        if (m_VipEndTime != null)
        {
            long left = ssVipData.m_VipEndTime - (long)ssUtil.GetCurrentServerTime();
            // Partial days round up. For example, 90000 seconds left shows 2, 1 second shows 1,
            // and an expired VIP shows "0".
            m_VipEndTime.text = left > 0 ? ((left + 86399) / 86400).ToString() : "0";
        }
    }

    void RefreshShop()
    {
        for (int i = 0; i < m_GiftItems.Count; ++i)
        {
            // Items are detached before Destroy, which only takes effect at frame end. Otherwise
            // Reposition below would still lay out the old items.
            m_GiftItems[i].transform.parent = null;
            Destroy(m_GiftItems[i]);
        }
        m_GiftItems.Clear();
        if (m_GiftItemTemplate == null || m_GiftGrid == null)
        {
            return;
        }
        // The template is hidden so it does not show up as an item. Each clone is activated below.
        NGUITools.SetActive(m_GiftItemTemplate, false);

        List<uint> ids = new List<uint>(ssGiftPackageCfg.m_GiftPackageCfgList.Keys);
        // Sorting by id gives a fixed order, since dictionary key order is not defined.
        ids.Sort();
        for (int i = 0; i < ids.Count; ++i)
        {
            uint giftID = ids[i];
            // Packages that fail validation or whose purchase limit is used up are not listed.
            if (!ssGiftPackageCfg.IsGiftValidated(giftID) || ssGiftPackageCfg.IsLimitNumUsedOut(giftID))
            {
                continue;
            }
            STOneGiftPackageCfg cfg = ssGiftPackageCfg.GetGiftPackageCfg(giftID);
            GameObject item = Instantiate(m_GiftItemTemplate) as GameObject;
            // OnSelectGift parses this name back as the gift id.
            item.name = giftID.ToString();
            item.transform.parent = m_GiftGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            NGUITools.SetActive(item, true);

            uint originalPrice;
            float discountPrice;
            ssGiftPackageCfg.GiftPayType payType;
            float discount;
            ssGiftPackageCfg.GetGiftCost(giftID, out originalPrice, out discountPrice, out payType, out discount);

            Transform name = item.transform.Find("Name");
            if (name != null)
            {
                name.GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref cfg.szGiftName);
            }
            Transform price = item.transform.Find("Price");
            if (price != null)
            {
                // The discount price is truncated, so 12.9 shows "12".
                price.GetComponent<UILabel>().text = ((int)discountPrice).ToString();
            }
            UIButtonMessage msg = item.GetComponent<UIButtonMessage>();
            if (msg != null)
            {
                msg.target = gameObject;
                msg.functionName = "OnSelectGift";
            }
            m_GiftItems.Add(item);
        }
        m_GiftGrid.Reposition();
    }

    void OnSelectGift(GameObject sender)
    {
        uint giftID;
        // A name that is not a number is ignored.
        if (uint.TryParse(sender.name, out giftID))
        {
            MenuGiftInfo.m_giftPackageID = giftID;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GIFT_INFO);
        }
    }

    void OnVipPage()
    {
        TargetViewState = ViewState.VIP;
        RebuildWidget();
    }

    void OnShopPage()
    {
        TargetViewState = ViewState.Shop;
        RebuildWidget();
    }

    void OnLotteryPage()
    {
        OnLotteryBtnClick(DrawType.None);
    }

    void OnCharge()
    {
        MenuShopGold shop = MenuShopGold.Create();
        shop.SendMessage("Select3");
    }

    public void OnBack()
    {
        ViewState page = TargetViewState;
        // The page is read before the reset, so the next open always starts on VIP.
        TargetViewState = ViewState.VIP;
        if (page == ViewState.Lottery)
        {
            // The lottery page leaves through the path stored by MenuGo_SetFrom, so m_From is kept
            // for the VIP page.
            MenuGo_OnBack();
            return;
        }
        ViewGarage.UIState to = m_From;
        m_From = ViewGarage.UIState.HOME;
        ViewGarage.Instance.SetUIState(to);
    }

    // ---- lottery page ----

    static DrawType GetDrawType(LotteryDrawInfo drawInfo)
    {
        if (drawInfo.dwConsumeGold > 0)
        {
            return DrawType.Gold;
        }
        if (drawInfo.dwConsumeTrophy > 0)
        {
            return DrawType.Trophy;
        }
        if (drawInfo.dwConsumeLuckPoint > 0)
        {
            return DrawType.Lucky;
        }
        return DrawType.None;
    }

    /// <summary>
    /// Opens the lottery page; with a draw type the first open lottery paid that way is selected.
    /// </summary>
    public static void OnLotteryBtnClick(DrawType targetDrawType)
    {
        CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        if (lotteryInfoPara == null)
        {
            return;
        }
        if (lotteryInfoPara.bIsOpen == 0)
        {
            // While the lottery is closed, only the popup shows and the page does not change.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "", Localization.instance.Get("Lottery_NotOpen"));
            return;
        }
        // When opened from this screen, the lottery returns to where the VIP screen came from, not
        // to BUYVIP itself.
        MenuGo_SetFrom(ViewGarage.m_CurrentUIState == ViewGarage.UIState.BUYVIP ? m_From : ViewGarage.m_CurrentUIState);
        sTargetDrawType = targetDrawType;
        TargetViewState = ViewState.Lottery;
        if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.BUYVIP && HasInstance)
        {
            Instance.RebuildWidget();
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
        }
    }

    void SelectTargetLottery(CSResGetLotteryInfoPara lotteryInfoPara)
    {
        DrawType target = sTargetDrawType;
        // This is cleared before the search, so later rebuilds keep the current lottery. If no
        // lottery matches, mLotteryIndex is unchanged.
        sTargetDrawType = DrawType.None;
        if (target == DrawType.None)
        {
            return;
        }
        for (int i = 0; i < lotteryInfoPara.astLotteryInfo.Length; ++i)
        {
            LotteryInfo info = lotteryInfoPara.astLotteryInfo[i];
            // Only the single-draw entry decides a lottery's type.
            if (info.bIsOpen > 0 && GetDrawType(info.astDrawInfo[(int)EAWARD_DRAW_TYPE.AWARD_DRAW_TYPE_ONCE]) == target)
            {
                mLotteryIndex = i;
                return;
            }
        }
    }

    void RefreshLottery()
    {
        CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        if (lotteryInfoPara == null)
        {
            return;
        }
        SelectTargetLottery(lotteryInfoPara);
        // This guards against a list that has shrunk since the last visit.
        if (mLotteryIndex >= lotteryInfoPara.astLotteryInfo.Length)
        {
            mLotteryIndex = 0;
        }
        LotteryInfo lotteryInfo = lotteryInfoPara.astLotteryInfo[mLotteryIndex];

        // Blockers and the effect are reset in case an earlier draw was still showing.
        ForbidMoveItems(false);
        NGUITools.SetActive(m_ForbidInput, false);
        PlayDrawEff(false);
        SwitchLotteryPanelState(LotteryPanelState.BeforeDraw);

        ClearLotteryItems();
        FillAwardItems(lotteryInfo);
        // Passing -1 always hides the drag hint.
        CheckDragTips(-1);
        FillDrawButtons(lotteryInfo);
        if (m_BeforeDrawTips != null)
        {
            m_BeforeDrawTips.text = Localization.instance.Get(mLotteryIndex == 0 ? "BeforeDrawTips" : "BeforeDrawTips2");
        }
    }

    void ClearLotteryItems()
    {
        foreach (GameObject item in m_LotteryList.Values)
        {
            item.transform.parent = null;
            Destroy(item);
        }
        m_LotteryList.Clear();
    }

    void FillAwardItems(LotteryInfo lotteryInfo)
    {
        // Only item awards whose item the profile knows are shown. Each keeps its display index as
        // name and key.
        for (int i = 0; i < lotteryInfo.bDisplayAwardNum; i++)
        {
            AwardInfo awardInfo = lotteryInfo.astDisplayAwardInfo[i];
            if (awardInfo.bContentType != (int)EAWARD_CONTENT_TYPE.AWARD_CONTENT_TYPE_ITEM)
            {
                continue;
            }
            if (ssPlayerProfile.Instance.GetThing(awardInfo.stContent.stItemValue.dwItemID) == null)
            {
                continue;
            }
            GameObject item = Instantiate(Resources.Load("UI/Normal/ItemLottery")) as GameObject;
            item.transform.parent = m_LotteryGrid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.name = i.ToString();
            m_LotteryList[i] = item;
            item.GetComponent<ItemLotteryData>().FillAwardItem(awardInfo);
        }
        m_LotteryGrid.Reposition();
    }

    void FillDrawButtons(LotteryInfo lotteryInfo)
    {
        for (int i = 0; i < m_DrawBtns.Length; ++i)
        {
            // Buttons beyond bDrawInfoNum are hidden.
            bool used = i < lotteryInfo.bDrawInfoNum;
            NGUITools.SetActive(m_DrawBtns[i], used);
            if (!used)
            {
                continue;
            }
            LotteryDrawInfo drawInfo = lotteryInfo.astDrawInfo[i];
            Transform count = m_DrawBtns[i].transform.Find("Label_LotteryCount");
            if (count != null)
            {
                count.GetComponent<UILabel>().text = string.Format(Localization.instance.Get("Lottery_DrawNum"), drawInfo.bDrawNum);
            }
            Transform cost = m_DrawBtns[i].transform.Find("Label_Cost");
            if (cost != null)
            {
                cost.GetComponent<UILabel>().text = DrawCost(drawInfo).ToString();
            }
        }
    }

    static bool VipDiscountApplies
    {
        get { return ssVipData.m_VipLevel > 0 && ssLotteryData.m_IsVipDisCount; }
    }

    static int DrawCost(LotteryDrawInfo drawInfo)
    {
        if (drawInfo.dwConsumeGold > 0)
        {
            // For example, 300 gold at m_VipDiscount 800 costs 240. The fraction is truncated.
            return VipDiscountApplies ? (int)(drawInfo.dwConsumeGold * ssVipData.m_VipDiscount / 1000f) : (int)drawInfo.dwConsumeGold;
        }
        if (drawInfo.dwConsumeTrophy > 0)
        {
            return VipDiscountApplies ? (int)(drawInfo.dwConsumeTrophy * ssVipData.m_VipDiscount / 1000f) : (int)drawInfo.dwConsumeTrophy;
        }
        // Luck point draws never get the VIP discount.
        return (int)drawInfo.dwConsumeLuckPoint;
    }

    void OnDrawClick(int drawIndex)
    {
        CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        // Clicks are ignored while a result is being shown.
        if (lotteryInfoPara == null || mShowingDrawResult)
        {
            return;
        }
        LotteryInfo lotteryInfo = lotteryInfoPara.astLotteryInfo[mLotteryIndex];
        LotteryDrawInfo drawInfo = lotteryInfo.astDrawInfo[drawIndex];
        int cost = DrawCost(drawInfo);
        bool enough;
        // The currency check follows the same order as DrawCost. If the player cannot afford the
        // draw, no request is sent.
        if (drawInfo.dwConsumeGold > 0)
        {
            enough = ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_GOLD, cost);
        }
        else if (drawInfo.dwConsumeTrophy > 0)
        {
            enough = ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_TROPHY, cost);
        }
        else
        {
            enough = ssItemData.CanAffordPointCost(cost);
        }
        if (enough)
        {
            ssLotteryData.RequestDrawLottery(lotteryInfo.bType, drawInfo);
        }
    }

    /// <summary>
    /// Button messages carry no index, so each draw button has its own entry.
    /// </summary>
    void OnDrawClick0() { OnDrawClick(0); }
    void OnDrawClick1() { OnDrawClick(1); }
    void OnDrawClick2() { OnDrawClick(2); }

    void OnDrawAgain()
    {
        RebuildWidget();
    }

    public void SwitchLotteryPanelState(LotteryPanelState state)
    {
        bool before = state == LotteryPanelState.BeforeDraw;
        if (m_DrawBtns != null)
        {
            for (int i = 0; i < m_DrawBtns.Length; ++i)
            {
                NGUITools.SetActive(m_DrawBtns[i], before);
            }
        }
        if (m_BeforeDrawTips != null)
        {
            NGUITools.SetActive(m_BeforeDrawTips.gameObject, before);
        }
        NGUITools.SetActive(m_AfterDrawTips, !before);
        NGUITools.SetActive(m_DrawAgainBtn, !before);
    }

    public void PlayDrawEff(bool bPlay)
    {
        NGUITools.SetActive(m_DrawEff, bPlay);
    }

    public void ForbidMoveItems(bool bForbid)
    {
        NGUITools.SetActive(m_ForbidMoveItems, bForbid);
    }

    /// <summary>The drag hint shows when more awards than fit the row are shown.</summary>
    public void CheckDragTips(int iShowAwardNum)
    {
        NGUITools.SetActive(m_DragTips, iShowAwardNum > 5);
    }

    /// <summary>Called after a draw; results arriving while one is shown wait their turn.</summary>
    public void ShowResAwardItems(CSResDrawLotteryPara para)
    {
        // Results reaching a disabled screen are dropped, not queued.
        if (!enabled)
        {
            return;
        }
        if (mShowingDrawResult)
        {
            mDrawResultQueue.Enqueue(para);
        }
        else
        {
            StartShowResult(para);
        }
    }

    void StartShowResult(CSResDrawLotteryPara para)
    {
        // Input stays blocked until OnEndShowResult finds the queue empty.
        NGUITools.SetActive(m_ForbidInput, true);
        mShowingDrawResult = true;
        SimpMonoSingleton<LotteryFlipProc>.Instance.StartShowResItems(m_LotteryList, para);
    }

    public void OnEndShowResult()
    {
        // Null entries are skipped. The first real result returns early and keeps
        // mShowingDrawResult true.
        while (mDrawResultQueue.Count > 0)
        {
            CSResDrawLotteryPara para = mDrawResultQueue.Dequeue();
            if (para != null)
            {
                StartCoroutine(DelayShowResult(para));
                return;
            }
        }
        NGUITools.SetActive(m_ForbidInput, false);
        mShowingDrawResult = false;
    }

    IEnumerator DelayShowResult(CSResDrawLotteryPara para)
    {
        // The current result stays visible for 1.5 seconds. Then the award items are rebuilt
        // before the next flip.
        yield return new WaitForSeconds(1.5f);
        ClearLotteryItems();
        CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        if (lotteryInfoPara != null)
        {
            FillAwardItems(lotteryInfoPara.astLotteryInfo[mLotteryIndex]);
        }
        StartShowResult(para);
    }

    /// <summary>Answer to the "lottery info is stale" popup: fetch it again.</summary>
    public void OkUpdate()
    {
        ssLotteryData.RequestGetLotteryInfo(ssLotteryData.m_LotteryVer);
    }
}
