using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using MiniJSON;
#if IgnoreGame_Contest
#else
#endif
using Tencent;

#if !UNITY_WEBPLAYER && !UNITY_EDITOR
#endif

public class MenuShopGoldMod : MonoBehaviour
{
    public enum DisplayType {
		HEART,
		GOLD,
		DIAMOND,
        SPEAKER,
	}

    private const uint ProductCount = 6;

    public string showStore = "nothing";

	public static MenuShopGoldMod m_Current;
	public UIRadioGroup topTabs;
	public HeartBar			heartBar;
	public UILabel			diamondTotal;
	public UILabel			coinTotal;
	public UIGrid			grid;
	public UIDraggablePanel panel;
	public Transform		recycleBin;
	public AudioClip		m_SwitchAudio;

    public UIButton otherPaymentObj;

	public static bool m_bSketchCarmActive;
	private DisplayType		m_CurrentDisplay;
	public UnityAction        onExitEvent;

	private UInt32		mProductId;
	private Int32		mProductIndex;
    private ProductInfo[] mProductInfoArray;
    private ProductInfo[] diamondData;

    private static ViewGarage.UIState m_OldState = ViewGarage.UIState.STATE_NULL;

	public void OnTabChanged() {
		m_CurrentDisplay = (DisplayType)topTabs.State;
        NGUITools.PlaySound(m_SwitchAudio, 1.0f, 1.0f);

        NGUITools.SetActive(otherPaymentObj.gameObject, false) ;
		Refresh();
	}

	public void BuyHeartView() {
		topTabs.State = (int)DisplayType.HEART;
		OnTabChanged();
	}

	public void BuyCoinView() {
		topTabs.State = (int)DisplayType.GOLD;
		OnTabChanged();
	}

	public void BuyDiamondView() {
		topTabs.State = (int)DisplayType.DIAMOND;
		OnTabChanged();
	}
    public void BuySpeakerView() {
        topTabs.State = (int)DisplayType.SPEAKER;
        OnTabChanged();
    }
	public static MenuShopGoldMod Create()
	{
		ReleaseObject();
        if (ViewGarage.Instance != null) {
            if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.SHOP_GOLD) {
                m_OldState = ViewGarage.m_CurrentUIState;
            }
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP_GOLD);
        }

        GameObject pWidget = Instantiate(Resources.Load("UI/Ieod/MenuShopGold")) as GameObject;
		GameObject obj = ssGame.UICamera.gameObject;
		if( obj != null )
		{
			pWidget.transform.parent = obj.transform;
			pWidget.transform.localPosition = new Vector3(0,0,-10.0f);
			pWidget.transform.localRotation = Quaternion.identity;
			pWidget.transform.localScale = Vector3.one;
		}

		MenuShopGoldMod pMenu 			= pWidget.GetComponent<MenuShopGoldMod>();
        m_Current = pMenu;

        m_Current.RefreshGoldTrophyHeart();

		m_bSketchCarmActive = Garage.m_SketchCamera != null && Garage.m_SketchCamera.activeSelf;
		if (Garage.m_SketchCamera != null)
		{
			Garage.m_SketchCamera.SetActive(false);
		}

		return pMenu;
	}

	public  void OnDestroy()
    {
        if (onExitEvent != null) {
            onExitEvent();
        }
        if (m_Current != null && m_Current != this) {
            return;
        }
		ReleaseObject();

        if (ViewGarage.Instance != null) {
            ViewGarage.Instance.SetUIState(m_OldState);
        }
	}

    public string Extend {
        get {
            return string.Format("{{\"showChannel\":\"{0}\"}}", showStore);
        }
    }

	public void Start()
	{
    }

    public void OnOtherPay() {
        if (diamondData == null) {
            return;
        }
        if (diamondData.Length == 0) {
            return;
        }

        PayManager.ClickBuyTrophy(diamondData[0], afterPurachse, true);
    }

	public static MenuShopGoldMod Instance
	{
		get
		{
			return m_Current;
		}
	}

	public static void ReleaseObject(float delay = 0.0f)
	{
		if (m_Current != null)
		{
			Destroy(m_Current.gameObject, delay);
			m_Current = null;

			if (Garage.m_SketchCamera != null)
			{
				Garage.m_SketchCamera.SetActive(m_bSketchCarmActive);
			}
		}
	}

	public void RefreshGoldTrophyHeart()
	{
        heartBar.currentHeart = ssPlayerInfo.Tire;
        diamondTotal.text = ssPlayerInfo.Trophy.ToString();
        coinTotal.text = ssPlayerInfo.Gold.ToString();
	}
    private void OnBuyGold(GameObject sender)
    {
        if (UInt32.TryParse(sender.name, out mProductId))
        {
            SSRes.Commodity item = ssPlayerProfile.Instance.m_CommodityData[mProductId];
            object[] userData = new object[] { item.iTrophyPrice, item.astItems[0].iItemValue };
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "OnBuyOk", string.Empty, Localization.instance.Get("Trophy2Gold"), userData);
        }
    }

    private void OnBuyOk()
    {
        if (ssItemData.CanAffordCommodity(mProductId,ENMPAYTYPE.ENMPAYTYPE_CHARGECARD))
        {
            ssItemData.RequestBuyCommodity(mProductId, ENMPAYTYPE.ENMPAYTYPE_CHARGECARD);
        }
    }
    private void OnBuyHeart(GameObject sender)
    {
        if (UInt32.TryParse(sender.name, out mProductId))
        {
            mProductId += 19;
            SSRes.Commodity item = ssPlayerProfile.Instance.m_CommodityData[mProductId];
            object[] userData = new object[] { item.iTrophyPrice, item.astItems[0].iItemValue };
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "OnBuyOk", string.Empty, Localization.instance.Get("Trophy2Heart"), userData);
        }
    }


    private void OnBuyTrophy(GameObject sender)
    {
        WGPlatform.Instance.LaunchAndroidPay();
    }

    private void ShowPurchaseDialog(int productIndex)
	{
		mProductIndex = productIndex;
		if (RechargeManager.Instance.IsAvaiable())
		{
			string message = RechargeManager.Instance.GetRechargeHint(productIndex - 1);
			if (string.IsNullOrEmpty(message))
			{
				BuyProduct();
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "BuyProduct", string.Empty, RechargeManager.Instance.GetRechargeHint(productIndex - 1), new object[]{});
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, m_Current.gameObject, string.Empty, string.Empty, RechargeManager.Instance.GetStoreNotAvialableHint(), new object[]{});
		}
	}

	private void BuyProduct()
	{
		RechargeManager.Instance.BuyProduct(mProductInfoArray[mProductIndex - 1].ProductId);
		if (!RechargeManager.Instance.NeedInGamePurchasePage())
		{
			OnExit();
		}
	}

	private void OnExit()
	{
		ReleaseObject();
	}

	public void Refresh()
	{
		RefreshGoldTrophyHeart();
		RecycleAllListItems();
        if (m_CurrentDisplay == DisplayType.GOLD || m_CurrentDisplay == DisplayType.HEART || m_CurrentDisplay == DisplayType.SPEAKER) {
            BuildList(m_CurrentDisplay);
            NGUITools.SetActive(otherPaymentObj.gameObject, false);
        } else {
            RechargeManager.Instance.RequestProductData(OnResponseProductData);
        }
    }

	public GameObject getFromRecycleBin()
	{
		if (recycleBin != null && recycleBin.childCount > 0)
		{
			Transform child = recycleBin.GetChild(0);
			child.parent = null;
			NGUITools.SetActive(child.gameObject, true);
			return child.gameObject;
		}

		return Instantiate(Resources.Load("UI/Ieod/PurchasableItem")) as GameObject;
	}

	public void RecycleAllListItems()
	{
		while (grid.transform.childCount > 0)
		{
			Transform child = grid.transform.GetChild(0);
			NGUITools.SetActive(child.gameObject, false);
			child.parent = recycleBin;
		}
	}

	void OnPurchase(SSRes.Commodity item, int type)
	{
		if (item != null && type>= 0&& type!=2)
		{
			mProductId = (UInt32)item.iID;
			object[] userData = new object[] { item.iTrophyPrice, item.astItems[0].iItemValue };
            if (type == (int)DisplayType.SPEAKER) {
                if (ssChatData.m_SpeakerCnt + item.astItems[0].iItemValue> 
                ssChatData.GetCommonConfIntVal(SSRes.CHAT_COMM_CONF.SSRes_CHAT_COMM_CONF_SPEAKER_MAX)) {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("Chat_Speaker_Too_Many"));
                    return;
                }
            }
            string key = string.Empty;
            if (type == (int)DisplayType.HEART) {
                key = "Trophy2Heart";
            } else if (type == (int)DisplayType.GOLD) {
                key = "Trophy2Gold";
            } else if(type == (int)DisplayType.SPEAKER) {
                key = "Trophy2Speaker";
            }
            string message = Localization.instance.Get(key);
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "OnBuyOk", string.Empty, message, userData);
		}
	}
    void OnDmPurchase(ProductInfo item, int type) {
        if (item != null && type == (int)DisplayType.DIAMOND) {
            BuyDiamond(item);
        }
    }

	public void BuildList(DisplayType type)
	{
		UInt32 uiStart = 1;
		switch (type)
		{
		case DisplayType.DIAMOND:
			showDiamondData();
		  return;
		case DisplayType.HEART:
			uiStart = 20;
			break;
		case DisplayType.GOLD:
			uiStart = 1;
			break;
        case DisplayType.SPEAKER:
            uiStart = 70;
            break;
		default:
		  return;
		}
		if (ssPlayerProfile.Instance != null)
		{
			for (UInt32 i = 0; i < ProductCount; i++)
			{
				SSRes.Commodity item = null;
				if (ssPlayerProfile.Instance.m_CommodityData.TryGetValue((uint)(uiStart + i), out item)) 
				{
					GameObject obj = getFromRecycleBin();
                    ItemPurchasable pItemPurchasable = obj.GetComponent<ItemPurchasable>();
                    pItemPurchasable.OnPurchase = OnPurchase;
                    obj.name = (i+1).ToString();
					obj.transform.parent = grid.transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					float height = 0;
					pItemPurchasable.Init(item, (int)type, i, ref height);
				}
			}
		}
		else 
		{
			for (UInt32 j = 0; j < ProductCount; j++)
			{
				GameObject obj = getFromRecycleBin();
				ItemPurchasable pItemPurchasable = obj.GetComponent<ItemPurchasable>();
				pItemPurchasable.OnPurchase = OnPurchase;
				obj.name = (j+1).ToString();
				obj.transform.parent = grid.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				float height = 0;
				pItemPurchasable.Init((SSRes.Commodity)null, (int)type, j, ref height);
			}
		}
		grid.Reposition();
		panel.ResetPosition();
	}

    public void OnResponseProductData(ProductInfo[] data) {

        diamondData = data;
        if (Instance && NGUITools.GetActive(Instance.gameObject)) {
            BuildList(DisplayType.DIAMOND);
        }
    }

    private void showDiamondData() {
        TransScr.ReportEvent("show_diamond_shop", true);
        if (diamondData == null) {
            return;
        }
        for (UInt32 i = 0; i < diamondData.Length; i++) {
            GameObject obj = getFromRecycleBin();
            ItemPurchasable pItemPurchasable = obj.GetComponent<ItemPurchasable>();
            pItemPurchasable.OnDimPurchase = OnDmPurchase;
            obj.name = (i + 1).ToString();
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            float height = 0;

            pItemPurchasable.InitDiamond(diamondData[i], i, ref height);
            if (i >= ProductCount) {
                break;
            }
        }
        grid.enabled = true;
        grid.Reposition();
        panel.ResetPosition();
    }

	void BuyDiamond(ProductInfo item)
	{
        TransScr.ReportEvent("buy_diamond_click", true);
        TransScr.TrackEventBegin("buy_diamond_click_time", string.Empty);
		MenuLoading.Create(Localization.instance.Get("ConnectToServer")); 
        ssLogger.Log("id:" + item.ProductId + " item:" + item.Money);
		PayManager.ClickBuyTrophy(item, afterPurachse, false);
	}

    void afterPurachse(Tencent.iMSDK.IMResult result) {
        ssLogger.LogWarning("The afterPurachse retcode is" + result.RetCode);
        if (result.RetCode == 1) {
            ssPlayerInfo.RequestGetTrophy(true);
            StartCoroutine(refreshDm());
            MenuTip.ShowTip(Localization.instance.Get("BuySuccess"), UIAnchor.Side.Center,Color.white, UILabel.Effect.Shadow, Color.black);
        } else {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("BuyFail") + " ["+ result.RetCode + "]");
        }
        MenuLoading.ReleaseObject();
    }

	IEnumerator refreshDm() {
		yield return new WaitForSeconds(3);
        Refresh();
    }

    void OnApplicationPause(bool pause)
    {
        ssPlayerInfo.RequestGetTrophy(false);
        StartCoroutine(refreshDm());
    }

    public void Awake() {
        PayManager.prepare();
    }
}
