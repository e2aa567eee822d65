/*
 * Runs a single gold shop panel under the UI camera, tracked by the static m_Current. Create
 * destroys any earlier panel, spawns the prefab, fills the trophy label and noble VIP block, saves
 * the garage UI state to return to, and switches to SHOP_GOLD. Refresh requests product data once,
 * and the static callback OnResponseProductData builds six diamond items whose one-based index
 * drives ShowPurchaseDialog and BuyProduct. Closing goes through ReleaseObject, and OnDestroy then
 * restores the saved state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class dwMenuShopGold : MonoBehaviour
{
	public static dwMenuShopGold m_Current;

	public UILabel m_LabelTropy;

	public GameObject m_ItemsAndroid;

	public GameObject m_ItemsIOS;

	public UISlicedSprite m_InsideBG;

	public AudioClip m_SwitchAudio;

	public GameObject m_CurrentVIP;

	public GameObject m_NextVIP;

	public GameObject m_goNobleVip;

	private uint mProductId;

	private int mProductIndex;

	private ProductInfo[] mProductInfoArray;

	private List<GameObject> m_ObjListDiamond = new List<GameObject>();

	/// <summary>
	/// Garage UI state restored when the shop is destroyed; it is static, so it survives one panel
	/// replacing another.
	/// </summary>
	private static ViewGarage.UIState m_OldState = ViewGarage.UIState.STATE_NULL;

	/// <summary>
	/// Left edge of the first diamond item; items step 152 to the right, so x runs -319, -167, -15,
	/// 137, 289, 441.
	/// </summary>
	private static float X = -319f;

	private static float Y = -1f;

	public static dwMenuShopGold Create()
	{
		// Releasing first keeps only one live panel; the old panel's deferred destroy later finds
		// a different m_Current and leaves the UI state alone.
		ReleaseObject();
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/DriftWorld/dwMenuShopGold")) as GameObject;
		GameObject uiCameraObject = ssGame.UICamera.gameObject;
		if (uiCameraObject != null)
		{
			gameObject.transform.parent = uiCameraObject.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
		}
		dwMenuShopGold component = gameObject.GetComponent<dwMenuShopGold>();
		m_Current = component;
		component.m_LabelTropy.text = ssPlayerInfo.Trophy.ToString();
		component.m_ItemsAndroid.SetActiveRecursively(false);
		component.m_ItemsIOS.SetActiveRecursively(false);
		if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMTAG_DRIFT_NOBLE_SWITCH))
		{
			if (ssVipData.m_DriftNobleCfg != null)
			{
				component.m_goNobleVip.SetActiveRecursively(true);
				// m_Current is already assigned above, which RefreshNobleVIP needs because it
				// works only through the static instance.
				RefreshNobleVIP();
			}
			else
			{
				component.m_goNobleVip.SetActiveRecursively(false);
			}
		}
		else
		{
			component.m_goNobleVip.SetActiveRecursively(false);
		}
		// Reopening while already in SHOP_GOLD keeps the earlier return state instead of saving
		// SHOP_GOLD itself.
		if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.SHOP_GOLD)
		{
			m_OldState = ViewGarage.m_CurrentUIState;
		}
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP_GOLD);
		return component;
	}

	public static void RefreshNobleVIP()
	{
		if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMTAG_DRIFT_NOBLE_SWITCH))
		{
			m_Current.m_NextVIP.SetActiveRecursively(false);
			m_Current.m_CurrentVIP.SetActiveRecursively(true);
			m_Current.m_CurrentVIP.transform.Find("Label_VIPLv").GetComponent<UILabel>().text = ssVipData.m_DriftNobleVipLevel.ToString();
			// Levels below the top show the next level and the diamonds still missing, e.g. level
			// 2 of 5 with 500 needed and 320 saved shows X180; the comparison keeps the remainder
			// from going below zero. The top level, bLevelNum - 1, shows the localized top label
			// and hides the count and charge button.
			if (ssVipData.m_DriftNobleVipLevel >= 0 && ssVipData.m_DriftNobleVipLevel < ssVipData.m_DriftNobleCfg.bLevelNum - 1)
			{
				m_Current.m_NextVIP.SetActiveRecursively(true);
				m_Current.m_NextVIP.transform.Find("Label_VIPLv").GetComponent<UILabel>().text = (ssVipData.m_DriftNobleVipLevel + 1).ToString();
				if (ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue > ssVipData.m_DriftNobleAccSaveValue)
				{
					m_Current.m_NextVIP.transform.Find("Label_DimondNum").GetComponent<UILabel>().text = "X" + (ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue - ssVipData.m_DriftNobleAccSaveValue);
				}
				else
				{
					m_Current.m_NextVIP.transform.Find("Label_DimondNum").GetComponent<UILabel>().text = "X" + 0;
				}
			}
			else if (ssVipData.m_DriftNobleVipLevel == ssVipData.m_DriftNobleCfg.bLevelNum - 1)
			{
				m_Current.m_NextVIP.SetActiveRecursively(true);
				UILabel component = m_Current.m_NextVIP.transform.Find("Label_VIPLv").GetComponent<UILabel>();
				component.text = string.Format(Localization.instance.Get("MostTopNobleVIP"));
				component.transform.localPosition = new Vector3(300f, component.transform.localPosition.y, component.transform.localPosition.z);
				m_Current.m_NextVIP.transform.Find("Label_DimondNum").gameObject.SetActiveRecursively(false);
				m_Current.m_NextVIP.transform.Find("Charge").gameObject.SetActiveRecursively(false);
			}
		}
	}

	private void OnNobleVIP()
	{
		// Set before the release so that OnDestroy, which runs later and applies m_OldState again,
		// also lands on the VIP screen.
		m_OldState = ViewGarage.UIState.DRIFTWORLD_VIP;
		ReleaseObject();
		if (ViewGarage.Instance != null)
		{
			ViewGarage.Instance.SetUIState(m_OldState);
		}
	}

	public static void OnResponseProductData(ProductInfo[] data)
	{
		if (!(m_Current != null))
		{
			return;
		}
		m_Current.mProductInfoArray = data;
		float num = 0f;
		// Expects at least six products; each item is named 1 to 6 and sends its button messages
		// to the shop.
		for (int i = 0; i < 6; i++)
		{
			ProductInfo productInfo = data[i];
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/DriftWorld/dwItemBuyDiamond")) as GameObject;
			gameObject.name = (i + 1).ToString();
			gameObject.transform.parent = m_Current.m_ItemsAndroid.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = new Vector3(X + 152f * (float)i, Y, 0f);
			gameObject.transform.Find("Label").GetComponent<UILabel>().text = "x" + productInfo.Money;
			gameObject.transform.Find("LabelQB").GetComponent<UILabel>().text = productInfo.Price;
			// The first item's money-per-price ratio is the baseline, and later items show their
			// gain over it, e.g. 60 for 6 and then 130 for 12 gives (10.83 - 10) / 10 * 100, shown
			// as 8%.
			if (num == 0f)
			{
				num = float.Parse(productInfo.Money) / float.Parse(productInfo.Price);
			}
			else
			{
				gameObject.transform.Find("Rate").GetComponent<UILabel>().text = Localization.instance.Get("Discount") + ((float.Parse(productInfo.Money) / float.Parse(productInfo.Price) - num) / num * 100f).ToString("F0") + "%";
			}
			gameObject.GetComponent<UIButtonMessage>().target = m_Current.gameObject;
			m_Current.m_ObjListDiamond.Add(gameObject);
		}
	}

	private void OnDestroy()
	{
		// Destroying the shop restores the state saved on open, unless a newer shop has replaced it.
		if (m_Current != null && m_Current != this)
		{
			return;
		}
		ReleaseObject();
		if (ViewGarage.Instance != null)
		{
			ViewGarage.Instance.SetUIState(m_OldState);
		}
	}

	public static dwMenuShopGold Instance
	{
		get
		{
			return m_Current;
		}
	}

	public static void ReleaseObject(float delay = 0f)
	{
		if (m_Current != null)
		{
			// m_Current is cleared at once while the destroy may be delayed, so OnDestroy then
			// sees null and goes on to restore the state.
			UnityEngine.Object.Destroy(m_Current.gameObject, delay);
			m_Current = null;
		}
	}

	public void RefreshGoldTrophyHeart()
	{
		m_LabelTropy.text = ssPlayerInfo.Trophy.ToString();
		if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMTAG_DRIFT_NOBLE_SWITCH))
		{
			if (ssVipData.m_DriftNobleCfg != null)
			{
				m_goNobleVip.SetActiveRecursively(true);
				RefreshNobleVIP();
			}
			else
			{
				m_goNobleVip.SetActiveRecursively(false);
			}
		}
		else
		{
			m_goNobleVip.SetActiveRecursively(false);
		}
	}

	private void OnBuyTrophy(GameObject sender)
	{
		WGPlatform.Instance.LaunchAndroidPay();
	}

	private void ShowPurchaseDialog(int productIndex)
	{
		// productIndex is one-based, matching the item names; both the hint lookup and
		// mProductInfoArray use productIndex - 1.
		mProductIndex = productIndex;
		if (RechargeManager.Instance.IsAvaiable())
		{
			string rechargeHint = RechargeManager.Instance.GetRechargeHint(productIndex - 1);
			// With no hint the purchase starts at once; otherwise a YesNo popup receives this
			// object and the method name BuyProduct.
			if (string.IsNullOrEmpty(rechargeHint))
			{
				BuyProduct();
				return;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.YesNo, m_Current.gameObject, "BuyProduct", string.Empty, RechargeManager.Instance.GetRechargeHint(productIndex - 1));
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, m_Current.gameObject, string.Empty, string.Empty, RechargeManager.Instance.GetStoreNotAvialableHint());
		}
	}

	private void BuyProduct()
	{
		RechargeManager.Instance.BuyProduct(mProductInfoArray[mProductIndex - 1].ProductId);
		// The shop closes after buying unless the store still needs the in-game purchase page.
		if (!RechargeManager.Instance.NeedInGamePurchasePage())
		{
			OnExit();
		}
	}

	private void OnExit()
	{
		ReleaseObject();
	}

	private void SelectThory()
	{
		NGUITools.PlaySound(m_SwitchAudio);
		Refresh();
	}

	public void Refresh()
	{
		m_LabelTropy.text = ssPlayerInfo.Trophy.ToString();
		// Product data is requested only while none has arrived; the callback stores it and builds
		// the items.
		if (mProductInfoArray == null)
		{
			RechargeManager.Instance.RequestProductData(OnResponseProductData);
		}
		m_ItemsAndroid.SetActiveRecursively(true);
		m_ItemsIOS.SetActiveRecursively(false);
		if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMTAG_DRIFT_NOBLE_SWITCH))
		{
			if (ssVipData.m_DriftNobleCfg != null)
			{
				m_goNobleVip.SetActiveRecursively(true);
				RefreshNobleVIP();
			}
			else
			{
				m_goNobleVip.SetActiveRecursively(false);
			}
		}
		else
		{
			m_goNobleVip.SetActiveRecursively(false);
		}
	}
}
