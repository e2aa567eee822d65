/*
 * Shows one of three PVP shop pages as a grid of pooled item views and handles selecting, buying,
 * unlocking and refreshing items through irPVPShopData requests. RebuildWidget rebuilds the grid
 * from the cached shop info for m_Page, and the page buttons change m_Page and trigger a refresh.
 * OnSelectItem stores the chosen shop and item index in fields that the popup callbacks
 * BuyPVPShopItem and UnlockItem read later. Update polls the page's auto refresh time every frame
 * and shows a countdown. Once that time has passed, it schedules one delayed info request at a
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SSRes;

public class irMenuPVPShop : MenuComponent<irMenuPVPShop> {
	

	/// <summary>
	/// Number of "PVPShopWords" keys. Random.Range excludes this upper bound, so keys 0 to 4 are
	/// used.
	/// </summary>
	const int MAX_WORDS_COUNT = 5;

    public enum ShopPage
    {
        ShopPage1 = 0,
        ShopPage2,
        ShopPage3,
    }

	public UIPanel m_Panel;
	public UIGrid m_Grid;
	public UILabel m_Words;
    public GameObject m_WordParent;
    public UILabel m_RefreshCost;
    public UILabel m_RefreshTime;
    public UILabel m_PVPTicket;
    public PrefabCfg m_irItemPVPShop;
    [HideInInspector]
    public ShopPage m_Page = ShopPage.ShopPage1;

    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.MENU_FRIEND_IR;
    List<GameObject> m_ItemList = new List<GameObject>();
    private int m_ShopIndex = 0;
    private uint m_ItemIndex = 0;
    /// <summary>
    /// Set while a delayed RefreshShopItem is pending, so Update schedules only one at a time.
    /// </summary>
    private bool m_sendingMsg = false;
    
    void Awake()
    {
        m_irItemPVPShop.Init();
    }

	
	public void Reset()
	{
        // Each item is detached from the grid before release. Pooled items go back to their pool,
        // and the rest are destroyed.
        foreach (GameObject continerItem in m_ItemList)
        {
            continerItem.transform.parent = null;
            ssObjectPool pool = continerItem.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
            else
            {
                Destroy(continerItem);
            }
        }
        m_ItemList.Clear();
	}

	
	public override void RebuildWidget()
	{
        // The request is sent, but the grid below is still built from the data already cached.
        if (irPVPShopData.m_NeedRefreshData)
        {
            irPVPPlayerInfo.ReqGetMultiPVPInfo();
        }
        
		RefreshPVPShopItems();
        
        ShowRandomWords();
        
        m_PVPTicket.text = ssPlayerInfo.PVPTicket.ToString();
    }

    void RefreshPVPShopItems()
    {
        Reset();
        Protocol.PVPShopInfo info = irPVPShopData.GetPVPShopInfo((int)m_Page);
        if (info != null)
        {
            uint len = 0;
            // Adds opened items in order, then adds the first locked item and stops, so at most
            // one locked item shows. For example, with six items where 0 to 2 are open and 3 is
            // locked, items 0 to 3 are shown.
            for (int i = 0; i < info.bShopItemNum; i++)
            {
                if (irPVPShopData.IsItemOpened((int)m_Page, len))
                {
                    AddPVPShopItem(len);
                }
                else
                {
                    AddPVPShopItem(len);
                    break;
                }
                len++;
            }
            m_Grid.Reposition();
        }
    }
    
    void AddPVPShopItem(uint itemIndex)
    {        
        GameObject continerItem = m_irItemPVPShop.pool.Alloc();
        continerItem.transform.parent = m_Grid.transform;
        continerItem.transform.localScale = Vector3.one;
        continerItem.transform.localPosition = Vector3.zero;
        UIButtonMessage[] btnMessages = continerItem.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage btn in btnMessages)
        {
            // Points every button message of the item at this menu, so clicks reach handlers here
            // such as OnSelectItem.
            btn.target = base.gameObject;
        }
        continerItem.GetComponent<irItemPVPShop>().Init((int)m_Page, itemIndex);
        m_ItemList.Add(continerItem);
    }
    
    void ShowRandomWords()
    {
        int i = UnityEngine.Random.Range(0, MAX_WORDS_COUNT);
        m_Words.text = Localization.instance.Get("PVPShopWords" + i);
        Invoke("HideWords", 2);
    }
    
    void HideWords()
    {
        m_WordParent.SetActiveRecursively(false);
    }

	void OnShopPage1()
	{
        // Choosing the current page again does nothing. Otherwise the page changes and the menu
        // refreshes.
        if (m_Page == ShopPage.ShopPage1)
        {
            return;
        }
        m_Page = ShopPage.ShopPage1;
        MenuComponent<irMenuPVPShop>.Refresh();
	}

	void OnShopPage2()
	{
        if (m_Page == ShopPage.ShopPage2)
        {
            return;
        }
        m_Page = ShopPage.ShopPage2;
        MenuComponent<irMenuPVPShop>.Refresh();
	}
	
	void OnShopPage3()
	{
		if (m_Page == ShopPage.ShopPage3)
		{
			return;
		}
		m_Page = ShopPage.ShopPage3;
		MenuComponent<irMenuPVPShop>.Refresh();
	}

    void OnSelectItem(GameObject sender)
    {
        irItemPVPShop item = sender.GetComponent<irItemPVPShop>();
        if (null != item)
        {
            // The checks run in this order: client version, sold out (ignored silently), locked,
            // skill fragment, owned car, then trophy price before ticket price. An item with
            // neither price does nothing.
            if (item.m_VersionError)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ssGame.Instance.gameObject, "UpdateGameVersion",
                    null, string.Format(Localization.instance.Get("irPVPShopUpdateClient"), LoginInfo.Instance.m_LatestVer));
                return;
            }
            // Kept in fields because the popup callbacks run later and read these values.
            m_ShopIndex = item.m_ShopIndex;
            m_ItemIndex = item.m_ItemIndex;
            Protocol.ShopItemInfo itemInfo = irPVPShopData.GetPVPShopItemInfo(m_ShopIndex, m_ItemIndex);
            if (itemInfo != null && itemInfo.bSellOut == (byte)1)
            {
                return;
            }
            if (!irPVPShopData.IsItemOpened(m_ShopIndex, m_ItemIndex))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                    new MenuPopUp.DelegateOKCancelCallBack(UnlockItem),
                    null, 
                    string.Format(Localization.instance.Get("irUnlockPVPShopItem"), irPVPShopData.GetUnlockCost(m_ShopIndex, m_ItemIndex)));
            }
            else if (itemInfo != null)
            {
                if (itemInfo.stAwardItem.bContentType == (byte)AwardCarrierType.TYPE_PVPSKILL
                    && irPVPSkillData.IsSkillFrag(itemInfo.stAwardItem.stContent.stItemValue.dwItemID))
                {
                    irMenuShopItemInfo.Create(m_ShopIndex, m_ItemIndex);
                }
                else if (irPVPShopData.IsCarItem(itemInfo.stAwardItem)
                    && ssVehicleData.QueryVehicleInfo(itemInfo.stAwardItem.stContent.stItemValue.dwItemID, true) != null)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("irHasCarItem"));
                }
                else if (itemInfo.wNeedTrophy > 0)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                    new MenuPopUp.DelegateOKCancelCallBack(BuyPVPShopItem),
                    null, 
                    string.Format(Localization.instance.Get("irShopBuyConfirm_Trophy"), itemInfo.wNeedTrophy));
                }
                else if (itemInfo.wNeedPVPTicket > 0)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                    new MenuPopUp.DelegateOKCancelCallBack(BuyPVPShopItem),
                    null, 
                    string.Format(Localization.instance.Get("irShopBuyConfirm_Ticket"), itemInfo.wNeedPVPTicket));
                }
            }
        }
    }
    void BuyPVPShopItem()
    {
        irPVPShopData.ReqBuyPVPShopItem(m_ShopIndex, m_ItemIndex);
    }
    void UnlockItem()
    {
        // The unlock request is sent only if the RMB-type cost can be paid; otherwise nothing is
        // sent from here.
        if (ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_RMB, (int)irPVPShopData.GetUnlockCost(m_ShopIndex, m_ItemIndex)))
        {
            irPVPShopData.ReqUnlockPVPShopItem(m_ShopIndex, m_ItemIndex);
        }
    }

    void OnRefreshShop()
    {
        // Stale data blocks refreshing, and the popup's callback returns to the friend menu.
        if (irPVPShopData.m_NeedRefreshData)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                new MenuPopUp.DelegateOKCancelCallBack(BackToMenuFriend),
                null,
                Localization.instance.Get("irPVPShopUpdateFail"));
        }
        else
        {
            int leftNum = irPVPShopData.GetLeftRefreshNum((int)m_Page);
            if (leftNum > 0)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                new MenuPopUp.DelegateOKCancelCallBack(RefreshShop),
                null,
                string.Format(Localization.instance.Get("irRefreshPVPShopTip"), 
                    irPVPShopData.GetRefreshCost((int)m_Page), irPVPShopData.GetLeftRefreshNum((int)m_Page)));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get("irShopRefreshNumFull"));
            }
        }
    }

    void RefreshShop()
    {
        if (ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_RMB, (int)irPVPShopData.GetRefreshCost((int)m_Page)))
        {   
            irPVPShopData.ReqRefreshPVPShop((int)m_Page);
        }
    }
    
    void BackToMenuFriend()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_FRIEND_IR);
    }
    
    void OnPVPTicket()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("irPVPTicketTip"));
    }
    
    void Update()
    {
        Protocol.PVPShopInfo info = irPVPShopData.GetPVPShopInfo((int)m_Page);
        if (info != null)
        {
            long now = ssUtil.GetCurrentServerTime();
            // Compares dwAutoRefreshTime with server time. For example, 90 seconds remaining is
            // passed to the formatter as 90 and shown as hours, minutes and seconds.
            if (now < info.dwAutoRefreshTime)
            {
                m_RefreshTime.text = string.Format(Localization.instance.Get("irPVPShopRefreshTime"), ssUtil.GetHourMinuteSecondTimeString(info.dwAutoRefreshTime - now));
            }
            else if (!m_sendingMsg)
            {
                // Random.Range on ints excludes 10, so the request goes out 5 to 9 seconds later.
                int timeToInvoke = UnityEngine.Random.Range(5, 10);
                Invoke("RefreshShopItem", timeToInvoke);
                m_sendingMsg = true;
                m_RefreshTime.text = Localization.instance.Get("irPVPShopRefreshing");
            }
        }
    }
    
    void RefreshShopItem()
    {
        // The flag is cleared after the request, so if the new data still shows a passed refresh
        // time, Update schedules another request.
        irPVPPlayerInfo.ReqGetMultiPVPInfo();
        m_sendingMsg = false;
    }
}
