/*
 * Builds and runs a shop panel with three tabs. Hearts and gold are bought with trophies from
 * fixed commodity entries, and diamonds through a recharge store whose product list arrives
 * asynchronously. Create instantiates the panel, fills the heart and gold rows, saves the garage
 * UI state to return to and switches the garage to the shop state; OnDestroy restores that state.
 * The static m_Current tracks one panel at a time, and ReleaseObject destroys and clears it. Row
 * clicks store a product id or index, and the Yes callbacks of the confirmation popups (OnBuyOk,
 * BuyProduct) read that stored value.
 */
using UnityEngine;

public class MenuShopGold : MonoBehaviour {
    /// <summary>
    /// The panel that the static methods act on; set by Create and cleared by ReleaseObject.
    /// </summary>
    public static MenuShopGold m_Current;
    public UILabel m_Label1;

    public UILabel m_Label2;

    public UILabel m_Label3;
    public GameObject m_Items1;

    public GameObject m_Items3;

    public GameObject m_ItemsAndroid;
    public GameObject m_ItemsIOS;

    public GameObject m_Switch1;

    public GameObject m_Switch2;

    public GameObject m_Switch3;

    public UISlicedSprite m_InsideBG;

    public AudioClip m_SwitchAudio;
    public GameObject m_CurrentVIP;
    public GameObject m_NextVIP;

    public GameObject m_goNobleVip;

    /// <summary>
    /// Selected tab, HEART by default; only the Select methods change it, and Refresh reads it.
    /// </summary>
    private DisplayType m_CurrentDisplay;
    /// <summary>
    /// Commodity id from the last gold or heart click; OnBuyOk buys whatever id is stored here, so
    /// the popup's Yes relies on the click that opened it.
    /// </summary>
    private uint mProductId;
    /// <summary>
    /// 1-based product index set by ShowPurchaseDialog; BuyProduct subtracts one to index
    /// mProductInfoArray.
    /// </summary>
    private int mProductIndex;
    /// <summary>
    /// Store products from OnResponseProductData; while this is null, opening the diamond tab
    /// requests them.
    /// </summary>
    private ProductInfo[] mProductInfoArray;

    private System.Collections.Generic.List<GameObject> m_ObjListHeart = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> m_ObjListGold = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> m_ObjListDiamond = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Garage UI state restored when the panel is destroyed; static so it is kept when Create
    /// replaces one panel with another.
    /// </summary>
    static ViewGarage.UIState m_OldState = ViewGarage.UIState.STATE_NULL;

    /// <summary>
    /// Left x of the first row item; each item sits 127 units further right, so six items span x =
    /// -319 to 316.
    /// </summary>
    static float X = -319;
    static float Y = -1;

    /// <summary>
    /// Invoked by OnExit just before release; ReleaseObject on its own does not call it.
    /// </summary>
    public UnityEngine.Events.UnityAction onExitEvent;

    private enum DisplayType
    {
        HEART = 0,
        GOLD,
        DIAMOND,
    };

    public static MenuShopGold Create()
    {
        // Destroy is deferred, so the replaced panel's OnDestroy later finds a different m_Current
        // and returns without touching the garage state.
        MenuShopGold.ReleaseObject();

        GameObject root = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/MenuShopGold")) as GameObject;
        GameObject parent = ssGame.UICamera.gameObject;
        // Without a parent the panel keeps its prefab transform.
        if (parent != null)
        {
            root.transform.parent = parent.transform;
            root.transform.localPosition = new Vector3(0, 0, -10);
            root.transform.localRotation = Quaternion.identity;
            root.transform.localScale = Vector3.one;
        }
        MenuShopGold shopGold = root.GetComponent<MenuShopGold>();
        m_Current = shopGold;
        shopGold.m_Label1.text = ssPlayerInfo.Tire.ToString();
        shopGold.m_Label2.text = ssPlayerInfo.Trophy.ToString();
        shopGold.m_Label3.text = ssPlayerInfo.Gold.ToString();
		
		float baseRate = 0;
        // Heart rows use commodity entries 20 to 25; OnBuyHeart maps a row name back by adding 19
        // (row "1" → 20).
        for (uint i = 0; i < 6; i++)
        {
            SSRes.Commodity com = ssPlayerProfile.Instance.m_CommodityData[20 + i];
            GameObject buyHeart = UnityEngine.Object.Instantiate((GameObject)Resources.Load("UI/Normal/ItemBuyHeart")) as GameObject;
            buyHeart.name = (i + 1).ToString();
            buyHeart.transform.parent = shopGold.m_Items1.transform;
            buyHeart.transform.localScale = Vector3.one;
            buyHeart.transform.localPosition = new Vector3(X + 127 * i, Y, 0);
            buyHeart.transform.Find("Label").GetComponent<UILabel>().text = "x" + com.astItems[0].iItemValue;
            buyHeart.transform.Find("LabelQB").GetComponent<UILabel>().text = com.iTrophyPrice.ToString(); 
			// The first item with a nonzero amount/price ratio sets the base and shows no
			// discount; later items show their extra amount per trophy. Example: base 10 for 1
			// gives 10; 55 for 5 gives 11, so (11 - 10) / 10 * 100 → "10%".
			if(baseRate==0){
				baseRate = (float)com.astItems[0].iItemValue/ (float)com.iTrophyPrice;
			}else{				
				buyHeart.transform.Find("Rate").GetComponent<UILabel>().text = Localization.instance.Get("Discount") + (((float)com.astItems[0].iItemValue/ (float)com.iTrophyPrice - baseRate)/baseRate * 100).ToString("F0") + "%";
			}
            // Button messages go to the panel object, and the row name (1 to 6) identifies the
            // item.
            buyHeart.GetComponentInChildren<UIButtonMessage>().target = m_Current.gameObject;
            shopGold.m_ObjListHeart.Add(buyHeart);
        }
		
		// Reset so the gold row computes its own base rate.
		baseRate=0;
        // Gold rows use commodity entries 1 to 6, so OnBuyGold can use the row name directly as
        // the id.
        for (uint i = 0; i < 6; i++)
        {
            SSRes.Commodity com = ssPlayerProfile.Instance.m_CommodityData[1 + i];
            GameObject buyGold = UnityEngine.Object.Instantiate((GameObject)Resources.Load("UI/Normal/ItemBuyGold")) as GameObject;
            buyGold.name = (i + 1).ToString();
            buyGold.transform.parent = shopGold.m_Items3.transform;
            buyGold.transform.localScale = Vector3.one;
            buyGold.transform.localPosition = new Vector3(X + 127 * i, Y, 0);
            buyGold.transform.Find("Label").GetComponent<UILabel>().text = "x" + com.astItems[0].iItemValue;
            buyGold.transform.Find("LabelQB").GetComponent<UILabel>().text = com.iTrophyPrice.ToString();
			if(baseRate==0){
				baseRate = (float)com.astItems[0].iItemValue/ (float)com.iTrophyPrice;
			}else{				
				buyGold.transform.Find("Rate").GetComponent<UILabel>().text = Localization.instance.Get("Discount") + (((float)com.astItems[0].iItemValue/ (float)com.iTrophyPrice - baseRate)/baseRate * 100).ToString("F0") + "%";
			}
            buyGold.GetComponentInChildren<UIButtonMessage>().target = m_Current.gameObject;
            shopGold.m_ObjListGold.Add(buyGold);
        }

        // All item groups start hidden; Refresh shows the group for the selected tab.
        shopGold.m_Items1.SetActiveRecursively(false);
        shopGold.m_ItemsAndroid.SetActiveRecursively(false);
        shopGold.m_ItemsIOS.SetActiveRecursively(false);
        shopGold.m_Items3.SetActiveRecursively(false);

        // The noble VIP block is shown only when its config is loaded and a client tag has not
        // closed the noble feature.
        if (ssVipData.m_NobleCfg != null && (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.TAG_NOBLE) == false))
        {
            RefreshNobleVIP();
        }
        else
        {
            shopGold.m_goNobleVip.SetActiveRecursively(false);
        }

        // Reopening the shop over itself must not save SHOP_GOLD, or closing would return to the
        // shop state.
        if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.SHOP_GOLD)
        {
            m_OldState = ViewGarage.m_CurrentUIState;
        }
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP_GOLD);

        return shopGold;
    }

    /// <summary>
    /// 刷新贵族显示表现
    /// </summary>
    public static void RefreshNobleVIP()
    {
        // Both variants are hidden, then one is shown. Progress toward the next level is shown
        // while the level is in [0, bLevelNum); otherwise the current level is shown alone.
        // Requires m_Current and ssVipData.m_NobleCfg to be set.
        m_Current.m_NextVIP.SetActiveRecursively(false);
        m_Current.m_CurrentVIP.SetActiveRecursively(false);
        if (ssVipData.m_NobleVipLevel >= 0 && ssVipData.m_NobleVipLevel < ssVipData.m_NobleCfg.bLevelNum)
        {
            m_Current.m_NextVIP.SetActiveRecursively(true);
            m_Current.m_NextVIP.transform.Find("Vip1").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("NobleVIPLevel"), ssVipData.m_NobleVipLevel);
            m_Current.m_NextVIP.transform.Find("Vip2").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("NobleVIPLevel"), ssVipData.m_NobleVipLevel + 1);
            // The remaining amount is the current level's entry threshold minus the accumulated
            // value; e.g. level 2 reads astNobleInfo[2], and the labels show level 2 → 3.
            m_Current.m_NextVIP.transform.Find("DimondNum").GetComponent<UILabel>().text = (ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel].dwNeedSaveValue - ssVipData.m_NobleAccSaveValue).ToString();
        }
        else
        {
            m_Current.m_CurrentVIP.SetActiveRecursively(true);
            m_Current.m_CurrentVIP.transform.Find("Vip").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("NobleVIPLevel"), ssVipData.m_NobleVipLevel);
        }
    }

    /// <summary>
    /// 点击贵族。
    /// </summary>
    private void OnNobleVIP()
    {
        // Overwriting the saved state makes OnDestroy switch the garage to BUYVIP instead of the
        // previous view.
        m_OldState = ViewGarage.UIState.BUYVIP;
        ReleaseObject();
    }

	/// <summary>
	/// Callback for the product request made in Refresh; ignored if the panel was released
	/// meanwhile. It reads data[0] to data[5] and parses Money and Price as floats for the same
	/// discount formula the trophy rows use.
	/// </summary>
	public static void OnResponseProductData(ProductInfo[] data)
	{
		if(m_Current != null)
		{
			m_Current.mProductInfoArray = data;
			float baseRate=0;
			for (int i = 0; i < 6; i++)
			{
				ProductInfo pInfo = data[i];
				GameObject buyDiamond = UnityEngine.Object.Instantiate((GameObject)Resources.Load("UI/Normal/ItemBuyDiamond")) as GameObject;
				buyDiamond.name = (i + 1).ToString();
				buyDiamond.transform.parent = m_Current.m_ItemsAndroid.transform;
				buyDiamond.transform.localScale = Vector3.one;
				buyDiamond.transform.localPosition = new Vector3(X + 127 * i, Y, 0);
				buyDiamond.transform.Find("Label").GetComponent<UILabel>().text = "x" + pInfo.Money;
				buyDiamond.transform.Find("LabelQB").GetComponent<UILabel>().text = pInfo.Price;
				if(baseRate==0){
					baseRate = float.Parse(pInfo.Money)/ float.Parse(pInfo.Price);
				}else{					
					buyDiamond.transform.Find("Rate").GetComponent<UILabel>().text = Localization.instance.Get("Discount") + ((float.Parse(pInfo.Money)/ float.Parse(pInfo.Price) - baseRate)/baseRate * 100).ToString("F0") + "%";
				}
				// Unlike the other rows, the button message component is taken from the row root
				// itself.
				buyDiamond.GetComponent<UIButtonMessage>().target = m_Current.gameObject;
				m_Current.m_ObjListDiamond.Add(buyDiamond);
			}
		}
	}

    void OnDestroy()
    {
        // Only the tracked panel restores the garage state. A panel replaced by Create returns
        // here, while a released panel (m_Current null) carries on.
        if (m_Current != null && m_Current != this)
            return;
        // If the panel was destroyed without going through ReleaseObject, this clears the static
        // reference.
        ReleaseObject();

        if (ViewGarage.Instance != null)
        {
            ViewGarage.Instance.SetUIState(m_OldState);
        }
    }

    public static MenuShopGold Instance
    {
        get { return m_Current; }
    }

    /// <summary>
    /// delay is passed to Destroy, but m_Current is cleared at once, so a new panel can be created
    /// before the old one is gone.
    /// </summary>
    public static void ReleaseObject(float delay = 0)
    {
        if (m_Current != null)
        {
            Destroy(m_Current.gameObject, delay);
            m_Current = null;
        }
    }

    public void RefreshGoldTrophyHeart()
    {
        m_Label1.text = ssPlayerInfo.Tire.ToString();
        m_Label2.text = ssPlayerInfo.Trophy.ToString();
        m_Label3.text = ssPlayerInfo.Gold.ToString();
    }

    void OnBuyGold(GameObject sender)
    {

        // Row names 1 to 6 equal the gold commodity ids; a name that is not numeric is ignored.
        if (uint.TryParse(sender.name, out mProductId))
        {
            var com = ssPlayerProfile.Instance.m_CommodityData[mProductId];
            // Price and amount are the format arguments of the localized confirmation text; Yes
            // calls OnBuyOk.
            object[] objs = { com.iTrophyPrice, com.astItems[0].iItemValue };
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "OnBuyOk", string.Empty, Localization.instance.Get("Trophy2Gold"), objs);
        }
    }

    void OnBuyOk()
    {
        // Serves both gold and heart purchases, always paid in trophies; nothing happens if the
        // player cannot afford it.
        if (ssItemData.CanAffordCommodity(mProductId, Protocol.ENMPAYTYPE.ENMPAYTYPE_TRIPHY))
        {
            ssItemData.RequestBuyCommodity(mProductId, Protocol.ENMPAYTYPE.ENMPAYTYPE_TRIPHY, null);
        }
    }

    void OnBuyHeart(GameObject sender)
    {
        if (uint.TryParse(sender.name, out mProductId))
        {
            // Shifts the row number to a heart commodity id: row 1 → 20, row 6 → 25.
            mProductId += 19;
            var com = ssPlayerProfile.Instance.m_CommodityData[mProductId];
            object[] objs = { com.iTrophyPrice, com.astItems[0].iItemValue };
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "OnBuyOk", string.Empty, Localization.instance.Get("Trophy2Heart"), objs);
        }
    }

    void OnBuyTrophy(GameObject sender)
    {
        WGPlatform.Instance.LaunchAndroidPay();
    }

	/// <summary>
	/// productIndex is 1-based like the row names; recharge hints and the product array are indexed
	/// from 0.
	/// </summary>
	void ShowPurchaseDialog(int productIndex)
	{
	    mProductIndex = productIndex;
        if (RechargeManager.Instance.IsAvaiable())
        {
            string hint = RechargeManager.Instance.GetRechargeHint(productIndex - 1);
            // With no hint the purchase starts at once; otherwise a Yes/No popup calls BuyProduct
            // on Yes.
            if (string.IsNullOrEmpty(hint))
            {
                BuyProduct();
            }
            else
            {          
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "BuyProduct", string.Empty, RechargeManager.Instance.GetRechargeHint(productIndex - 1));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, m_Current.gameObject, string.Empty, string.Empty, RechargeManager.Instance.GetStoreNotAvialableHint());
        }
	}

    void BuyProduct()
    {
        RechargeManager.Instance.BuyProduct(mProductInfoArray[mProductIndex - 1].ProductId);
        // The panel closes after starting a purchase, unless the store needs its in-game purchase
        // page.
        if (!RechargeManager.Instance.NeedInGamePurchasePage())
        {
            OnExit();
        }
    }

    void OnExit()
    {
        // The exit callback runs before release, while the panel still exists.
        if (onExitEvent != null)
            onExitEvent();
        ReleaseObject();
    }

    /// <summary>
    /// Each tab handler sets the tab, plays the switch sound and redraws.
    /// </summary>
    void Select1()
    {
        m_CurrentDisplay = DisplayType.HEART;
        NGUITools.PlaySound(this.m_SwitchAudio);
        Refresh();
    }
    void Select2()
    {
        m_CurrentDisplay = DisplayType.GOLD;
        NGUITools.PlaySound(this.m_SwitchAudio);
        Refresh();
    }
    void Select3()
    {
        m_CurrentDisplay = DisplayType.DIAMOND;
        NGUITools.PlaySound(this.m_SwitchAudio);
        Refresh();
    }
    public void Refresh()
    {
        // Currency labels are refreshed on every tab switch, as well as by RefreshGoldTrophyHeart.
        m_Label1.text = ssPlayerInfo.Tire.ToString();
        m_Label2.text = ssPlayerInfo.Trophy.ToString();
        m_Label3.text = ssPlayerInfo.Gold.ToString();

        switch (m_CurrentDisplay)
        {
            // Each tab shows one switch highlight and one item group and hides the others.
            case DisplayType.HEART:
                m_Switch1.active = true;
                m_Switch2.active = false;
                m_Switch3.active = false;
                m_Items1.SetActiveRecursively(true);
                m_ItemsAndroid.SetActiveRecursively(false);
                m_ItemsIOS.SetActiveRecursively(false);
                m_Items3.SetActiveRecursively(false);
                m_InsideBG.spriteName = "InsidePanelBG";
                break;
            case DisplayType.GOLD:
                m_Switch1.active = false;
                m_Switch2.active = true;
                m_Switch3.active = false;
                m_Items1.SetActiveRecursively(false);
                m_ItemsAndroid.SetActiveRecursively(false);
                m_ItemsIOS.SetActiveRecursively(false);
                m_Items3.SetActiveRecursively(true);
                m_InsideBG.spriteName = "InsidePanelBG";
                break;
            case DisplayType.DIAMOND:
                m_Switch1.active = false;
                m_Switch2.active = false;
                m_Switch3.active = true;
                m_Items1.SetActiveRecursively(false);
                m_Items3.SetActiveRecursively(false);
				// Product data is requested only once. The reply fills m_ItemsAndroid, which this
				// tab activates.
				if(mProductInfoArray == null)
				{
					RechargeManager.Instance.RequestProductData(OnResponseProductData);
				}
                // Activated even before the product reply arrives; rows built later are parented
                // under this group.
                m_ItemsAndroid.SetActiveRecursively(true);
                m_ItemsIOS.SetActiveRecursively(false);
                m_InsideBG.spriteName = "InsidePanelBG3";
                break;
            default:
                break;
        }
    }
}
