/*
 * Handles the client side of buying things with in-game currencies and looking up owned items. The
 * CanAfford* checks compare a price with the balances in ssPlayerInfo, and on a shortfall they
 * open a popup that offers a top-up. The buy flows work in three steps: a confirm popup, a
 * Request* method that sends a CSMsg and shows a loading popup, and a Response* callback. The
 * callback closes the loading popup, writes the server's balances back into ssPlayerInfo and
 * refreshes the open menus. KeyNeed and stationTicketNeed hold a quantity from the popup until its
 * OK callback runs, so the popup must come first.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using SSRes;

//各种Item的基类（Point，Tire，TireNum，Gold，勋章，碎片）
public class ssItemData
{
	/// <summary>
	/// Owned items keyed by item ID; HasThisItem looks items up here.
	/// </summary>
	public static Dictionary<uint, ssItemInfo> m_ItemList = new Dictionary<uint, ssItemInfo>();
	/// <summary>
	/// Key shortfall saved by CanAffordKeyCost for BuyKey, which runs later from the popup's OK
	/// button.
	/// </summary>
	private static int KeyNeed = 0;
	/// <summary>
	/// Ticket count saved by BuyStationTicket for RequestBuyStationTicket, which runs later from
	/// the popup's OK button.
	/// </summary>
	private static int stationTicketNeed = 0;

	/// <summary>
	/// Returns whether the player owns itemID, and puts the matching owned ID in realItemID;
	/// itemName changes only when the commodity is found.
	/// </summary>
	public static bool HasThisItem(uint itemID, ref string itemName, ref uint realItemID)
	{
		ssPlayerProfile profile = ssPlayerProfile.Instance;
		Commodity commodity = profile.GetCommodity(itemID);
		if (commodity != null) itemName = StringUtility.UTF8BytesToString(ref commodity.szName);

		if (m_ItemList.ContainsKey(itemID) == false)
		{
			//判断时装阻止显示问题
			Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
			// A tire that isn't owned under its own ID still counts if an ID in the same block of
			// ten, at offsets 0 to 3, is owned. For example, 1236 gives a first ID of 1230, so
			// 1230 to 1233 are checked, and the first owned one becomes realItemID.
			if (thing != null && thing.chType == (byte)ENMTHINGTYPE.ThingTire)
			{
				uint first = itemID - itemID % 10;
				for (uint i = 0; i < 4; i++)
				{
					if (m_ItemList.ContainsKey(first + i))
					{
						realItemID = first + i;
						return true;
					}
				}
				return false;
			}
			return false;
		}
		else
		{
			realItemID = itemID;
			return true;
		}
	}

	/// <summary>
	/// Works out the price in the chosen currency, applies the VIP and normal discounts, then hands
	/// over to CanAffordCost, which shows the top-up popup on failure. Pay types other than gold
	/// and trophy leave the cost at 0.
	/// </summary>
	public static bool CanAffordCommodity(uint id, ENMPAYTYPE type, bool normalDiscount = false)
	{
		int cost = 0;
		if (type == ENMPAYTYPE.ENMPAYTYPE_GOLD) cost = ssGame.Instance.m_PlayerProfile.m_CommodityData[id].iGoldPrice;
		else if(type == Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY) cost = ssGame.Instance.m_PlayerProfile.m_CommodityData[id].iTrophyPrice;

		// m_VipDiscount is in thousandths. For example, a cost of 200 with a discount of 800 gives
		// 200 * 800 / 1000 = 160. It applies only to VIP-tagged commodities and only when the VIP
		// level is above 0.
		if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SSRes.SaleTagType.SaleTag_Vip) && ssVipData.m_VipLevel > 0)
		{
			cost = (int)((float)cost * ssVipData.m_VipDiscount / 1000.0f);
		}

		if (normalDiscount) cost = (int) (cost*ssUtil.GetCommodityDiscount(ssPlayerProfile.Instance.m_CommodityData[id], true));

		return CanAffordCost(type, cost);
	}

	/// <summary>
	/// Only gold and trophy are checked; any other pay type returns true. On a shortfall, the OK
	/// button of the popup runs the matching charge handler.
	/// </summary>
	public static bool CanAffordCost(ENMPAYTYPE type, int iCostVal)
	{
		if (type == ENMPAYTYPE.ENMPAYTYPE_GOLD && iCostVal > ssPlayerInfo.Gold)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"));
			return false;
		}
		if (type == ENMPAYTYPE.ENMPAYTYPE_TROPHY && iCostVal > ssPlayerInfo.Trophy)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"));
			return false;
		}
		return true;
	}

	public static bool CanAffordPointCost(int _iCostVal)
	{
		if (_iCostVal > ssPlayerInfo.Point)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, ssPlayerInfo.ChargePoint, null, Localization.instance.Get("NotEnoughPoint"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// On a shortfall, the missing amount goes into KeyNeed and the priced prompt goes up; its OK
	/// button runs BuyKey. m_LevelNeedKey tells ResponseBuyCommodity to unlock the level after the
	/// purchase succeeds. For example, needing 5 keys with 2 owned gives KeyNeed 3, so the popup
	/// shows the unit cost * 3.
	/// </summary>
	public static bool CanAffordKeyCost(int iCostVal)
	{
		if (iCostVal > ssPlayerInfo.KeyNum)
		{
			MenuSelectLevel.m_LevelNeedKey = true;
			KeyNeed = iCostVal - ssPlayerInfo.KeyNum;
			ENMPAYTYPE payType = ssItemData.GetCommodityPayType(10000009);
			int cost = ssItemData.GetCommodityCost(10000009, payType);
			// The localization key ends with the pay type's enum name, so each currency needs its
			// own string.
			var stuffName = "NotEnoughKey_" + payType;
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyKey, null, string.Format(Localization.instance.Get(stuffName), iCostVal, cost*KeyNeed,KeyNeed));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Buys KeyNeed units. KeyNeed is set only by CanAffordKeyCost, so this only makes sense as
	/// that popup's OK callback.
	/// </summary>
	private static void BuyKey()
	{
		ENMPAYTYPE type = GetCommodityPayType(10000009);
		ssItemData.RequestBuyCommodity(10000009, type, new CSMsgDelegate(ssItemData.ResponseBuyCommodity), (ushort)KeyNeed);
	}

	/// <summary>
	/// Stops early if no energy purchases remain today or if energy is already 100 or more.
	/// Otherwise it asks for confirmation, and RequestBuyEnergy checks the balance again before
	/// sending.
	/// </summary>
	public static void BuyEnergy()
	{
		if (ssPlayerInfo.BuyEnergyRemainNum <= 0)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("BuyEnergyRemainNumZero"));
			return;
		}

		if (ssPlayerInfo.Energy >= 100)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("BuyEnergy_EnergyFull"));
			return;
		}
		ENMPAYTYPE type = GetCommodityPayType(10000010);
		int cost = GetCommodityCost(10000010, type);
		string stuffName = "BuyEnergyConfirm_"+type.ToString();
		MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RequestBuyEnergy, null, string.Format(Localization.instance.Get(stuffName),cost));
	}

	/// <summary>
	/// Both the price and the fuel amount come from the price tier at today's purchase count, so
	/// each purchase moves to the next tier. The remaining count is the maximum minus the purchases
	/// so far, and a value of 0 makes dwCreateBuyTip show the no-purchases-left popup instead.
	/// Nothing happens when the price config hasn't loaded.
	/// </summary>
	public static void TryBuyFuel(bool isLack)
	{
		if (dwPhysicalPointDate.PhysicalPointBuyCfgPara != null)
        {
            PhysicalPointPriceArray price = dwPhysicalPointDate.PhysicalPointBuyCfgPara.stPhysicalPointPriceArray;
            int needValue = (int)(price.astPhysicalPointPrice[ssPlayerInfo.dwTodayPhysicalPointBuyNum].dwPrice);
            int addFuel = (int)(price.astPhysicalPointPrice[ssPlayerInfo.dwTodayPhysicalPointBuyNum].dwPhysicalPointValue);
			dwCreateBuyTip(RequestBuyPhsicalPoint, needValue, "dwBuyNameFuel", addFuel, dwStationCfg.GetMaxFuelBuyNum() - ssPlayerInfo.dwTodayPhysicalPointBuyNum, isLack);
        }
	}

	public static void RequestBuyPhsicalPoint()
	{
		if (dwPhysicalPointDate.PhysicalPointBuyCfgPara != null)
        {
            PhysicalPointPriceArray price = dwPhysicalPointDate.PhysicalPointBuyCfgPara.stPhysicalPointPriceArray;
            int NumRedTrophy = (int)(price.astPhysicalPointPrice[ssPlayerInfo.dwTodayPhysicalPointBuyNum].dwPrice);
			int NumTrophy = (int)(price.astPhysicalPointPrice[ssPlayerInfo.dwTodayPhysicalPointBuyNum].dwPhysicalPointValue);

            // Splits the tier price between red trophy and trophy, as dwCreateBuyTip did for the
            // prompt. Both out values overwrite the locals.
            ssItemData.RedTrophyPay payType = ssItemData.dwNumRedTrophyAndTrophy(NumRedTrophy, out NumRedTrophy, out NumTrophy);

            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_DWBUY_PHYSICALPOINT);
            CSReqBuyPhysicalPointPara para = msg.stMsgPara.stCSReqBuyPhysicalPointPara;
            // Sends the config version, the currency split and the 1-based index of this purchase
            // today (today's count + 1).
            para.dwVersion = dwPhysicalPointDate.PhysicalPointBuyCfgPara.dwVersion;
            para.dwReqTrophyNum = (uint)NumRedTrophy;
            para.dwTrophyNum = (uint)NumTrophy;
            para.dwBuyNum = (uint)(ssPlayerInfo.dwTodayPhysicalPointBuyNum + 1);
            Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ssItemData.ResponseBuyPhsicalPoint), null);
            MenuLoading.Create(Localization.instance.Get("Buying"));
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwPhysicalPointBuyCfgPara"));
        }
	}

	public static void ResponseBuyPhsicalPoint(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();

		// Only a Succeed result carries a payload; other results produce a network error popup.
		if (result == CSMsgResult.Succeed)
		{
			// 处理返回数据
            CSResBuyPhysicalPointPara para = msg.stMsgPara.stCSResBuyPhysicalPointPara;
            if (para != null)
            {
                ssPlayerInfo.dwPhysicalPoint = (int)para.dwCurPhysicalPoint;
                ssPlayerInfo.dwTodayPhysicalPointBuyNum = para.bTodayPhysicalPointBuyNum;
            }

			

			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// 更新客户端玩家货币
				if (para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwUseValue > 0)
				{
					ssPlayerInfo.Gold = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[0].dwRemainValue;
				}
				if (para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0)
				{
					ssPlayerInfo.Trophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
				}
				if (para.stMoneyUseInfoArray.astMoneyUseInfo[2].dwUseValue > 0)
				{
					ssPlayerInfo.Point = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[2].dwRemainValue;
				}
				if (para.stMoneyUseInfoArray.astMoneyUseInfo[3].dwUseValue > 0)
				{
					ssPlayerInfo.dwSilverCoin = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[3].dwRemainValue;
				}
				if (para.stMoneyUseInfoArray.astMoneyUseInfo[4].dwUseValue > 0)
				{
					ssPlayerInfo.dwRedTrophy = (int)para.stMoneyUseInfoArray.astMoneyUseInfo[4].dwRemainValue;
				}
				MenuComponent<dwMenuTopNav>.Refresh();	//刷新页面泪币、点卷、金币显示
			}
			else if (para.stResultInfo.wID == (ushort)ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_NEED_UPDATE_SERVER_CONFIG)
			{
				ssVehicleData.CheckVehicleParamFileUpdate(para.stResultInfo, ssPlayerProfile.NetTaskType.commodity, ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_NEED_UPDATE_SERVER_CONFIG);
			}
            else if (para.stResultInfo.wID == (ushort)ResultCode.ResultCode_BuyPhysicalPointExceed)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwPhysicalPointBuyEXCEED"));
            }
			else
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
		}
		else
		{

			//检查返回码，弹不同的框
			string text = string.Empty;
			// Results not listed here leave the popup text empty.
			switch (result)
			{
				case CSMsgResult.MsgTimeOut:
					text = Localization.instance.Get("MsgTimeOut");
					break;
				case CSMsgResult.NetworkError:
					text = Localization.instance.Get("NetworkError");
					break;
				case CSMsgResult.InternalError:
					text = Localization.instance.Get("InternalError");
					break;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, text);
		}
	}

	public enum RedTrophyPay
	{
		None,
		EnoughRedTrophy, //跑马机泪币可以全部支付
		RedTrophyAndTrophy,//跑马机泪币不可以全部支付，泪币可以全部支付
		AllTrophy,//跑马机泪币为0，直接用泪币
		AllShort //都不够
	}

	/// <summary>
	/// Decides how to pay CostRedTrophy, using red trophy first and trophy for the rest. For
	/// example, with cost 50, 30 red and 40 trophy, the result is 30 red + 20 trophy
	/// (RedTrophyAndTrophy). With 0 red and 60 trophy it is AllTrophy with 50 trophy. With 0 red
	/// and 10 trophy it is AllShort, and both outs are 0. None is never returned.
	/// </summary>
	public static ssItemData.RedTrophyPay dwNumRedTrophyAndTrophy(int CostRedTrophy, out int NumRedTrophy, out int NumTrophy)
	{
		ssItemData.RedTrophyPay payMode = ssItemData.RedTrophyPay.None;

		if (CostRedTrophy <= ssPlayerInfo.dwRedTrophy) //全跑马机泪币
		{
			NumRedTrophy = CostRedTrophy;
			NumTrophy = 0;
			payMode = ssItemData.RedTrophyPay.EnoughRedTrophy;
		}
		else
		{
			NumTrophy = CostRedTrophy - ssPlayerInfo.dwRedTrophy;
			if (NumTrophy <= ssPlayerInfo.Trophy)//跑马机泪币不全，泪币全
			{
				NumRedTrophy = ssPlayerInfo.dwRedTrophy;
				if (NumRedTrophy == 0)
				{
					payMode = ssItemData.RedTrophyPay.AllTrophy;//泪币全，跑马机泪币0，直接泪币
				}
				else
				{
					payMode = ssItemData.RedTrophyPay.RedTrophyAndTrophy;//两者混合
				}
			}
			else  //都不够
			{
				NumRedTrophy = 0;
				NumTrophy = 0;
				payMode = ssItemData.RedTrophyPay.AllShort;
			}
		}

		return payMode;
	}

	//检查支付方式，弹出提示
	public static void dwCreateBuyTip(MenuPopUp.DelegateOKCancelCallBack action, int NumRedTrophy, string ItemNameKey, int BuyNum, int LeftBuyTimes, bool LackTip)
	{
		int NumRedPay = 0;
		int NumPay = 0;
		ssItemData.RedTrophyPay payMode = ssItemData.dwNumRedTrophyAndTrophy(NumRedTrophy, out NumRedPay, out NumPay);
        string ItemName = Localization.instance.Get(ItemNameKey);
		string message = string.Empty;

		if (LackTip)
		{
			message = string.Format(Localization.instance.Get("dwBuyLackTip"), ItemName);
		}
		string numMessage = string.Empty;
        if (LeftBuyTimes > 0)
        {
            numMessage = string.Format(Localization.instance.Get("dwBuyLeftTime"), LeftBuyTimes);
        }
        else if (LeftBuyTimes == 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, message + Localization.instance.Get("dwBuyNoLeftTime"));
            return;
        }

		if (payMode == ssItemData.RedTrophyPay.EnoughRedTrophy)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, action, null, message + string.Format(Localization.instance.Get("dwBuyByRedTrophy"), NumRedPay, BuyNum, ItemName)
                + numMessage);
		}
		else if (payMode == ssItemData.RedTrophyPay.RedTrophyAndTrophy)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, action, null, message + string.Format(Localization.instance.Get("dwBuyByRedTrophyAndTrophy"), NumRedPay, NumPay, BuyNum, ItemName)
                + numMessage);
		}
		else if (payMode == ssItemData.RedTrophyPay.AllTrophy)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, action, null, message + string.Format(Localization.instance.Get("dwBuyByTrophy"), NumPay, BuyNum, ItemName)
                + numMessage);
		}
		else if (payMode == ssItemData.RedTrophyPay.AllShort)
		{
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuComponent<dwMenuTopNav>.Instance.OnAddTrophy, null, message + Localization.instance.Get("dwBuyNoMoney"));
		}
	}

	/// <summary>
	/// When no energy purchases remain, offers VIP only if a VIP level adds energy purchases and
	/// the VIP shop isn't closed; otherwise it shows a plain popup. Otherwise it shows the priced
	/// not-enough-energy prompt, which leads to RequestBuyEnergy.
	/// </summary>
	public static void BuyEnergyBeforeStartGame()
	{
		if (ssPlayerInfo.BuyEnergyRemainNum <= 0)		//购买次数为0
		{
			int vipEnergyAddNum = 0;
			uint vipID = ssVipData.GetVipID_EnergyNumAdded(ref vipEnergyAddNum);
			string stuffName = string.Empty;
			if (vipID > 0 && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_VIP_SHOP))//VIP开启
			{
				stuffName = string.Format(Localization.instance.Get("EnergyNotEnoughNobleVIP"), vipID, vipEnergyAddNum);
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, BuyVIP, null, stuffName);
			}
			else
			{
				stuffName = Localization.instance.Get("EnergyNotEnoughNumZero");
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, stuffName);
			}
			return;
		}
		ENMPAYTYPE type = GetCommodityPayType(10000010);
		int cost = GetCommodityCost(10000010, type);
		string s = "NotEnoughEnergy_"+type.ToString();
		MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RequestBuyEnergy, null, string.Format(Localization.instance.Get(s),cost));
	}


	public static void BuyVIP()
	{
		// Stores the current garage state so the top nav can return to it after leaving the VIP
		// screen.
		MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState; //从当前页面过去VIP界面
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
		int vipEnergyAddNum = 0;
		uint vipID = ssVipData.GetVipID_EnergyNumAdded(ref vipEnergyAddNum);
	}

	private static void RequestBuyEnergy()
	{
		ENMPAYTYPE type = GetCommodityPayType(10000010);
		if (CanAffordCommodity(10000010, type))
		{
			RequestBuyCommodity(10000010, type);
		}
	}

	//无个位数的提示
	public static void BuyStationTicket(int buyNum)
	{
		stationTicketNeed = buyNum;
		ENMPAYTYPE type = GetCommodityPayType(10000011);
		int cost = GetCommodityCost(10000011, type);
		string stuffName = "NotEnoughTicket_"+type.ToString();
		MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RequestBuyStationTicket, null, string.Format(Localization.instance.Get(stuffName), cost*buyNum, buyNum));
	}

	private static void RequestBuyStationTicket()
	{
		ENMPAYTYPE type = GetCommodityPayType(10000011);
		if (CanAffordCommodity(10000011, type))
		{
			RequestBuyCommodity(10000011, type, new CSMsgDelegate(ResponseBuyCommodity), (ushort)stationTicketNeed);
		}
	}

	/// <summary>
	/// Uses gold when the commodity has a gold price above 0; otherwise trophy.
	/// </summary>
	private static ENMPAYTYPE GetCommodityPayType(uint id)
	{
		if (ssGame.Instance.m_PlayerProfile.m_CommodityData[id].iGoldPrice > 0)
			return Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD;
		else
			return Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY;
	}
	//优惠购买
	private static int GetCommodityCost(uint id, ENMPAYTYPE type)
	{
		int cost = 0;
		if (type == ENMPAYTYPE.ENMPAYTYPE_GOLD) cost = ssGame.Instance.m_PlayerProfile.m_CommodityData[id].iGoldPrice;
		else if (type == ENMPAYTYPE.ENMPAYTYPE_TROPHY) cost = ssGame.Instance.m_PlayerProfile.m_CommodityData[id].iTrophyPrice;

		if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SSRes.SaleTagType.SaleTag_Vip))
		{
			cost = (int)((float)cost * ssVipData.m_VipDiscount / 1000.0f);
		}

		return cost;
	}

	public static void RequestBuyCommodity(uint id, ENMPAYTYPE type, CSMsgDelegate callBack = null, ushort BuyNum = 1)
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_BUYCOMMODITY);
		CSReqBuyCommodityPara para = msg.stMsgPara.stReqBuyCommodityPara;
		para.dwCommodityID = id;
		// The commodity-list version lets the server reply NEED_UPDATE_SERVER_CONFIG, which
		// ResponseBuyCommodity handles by checking for a config file update.
		para.dwCommodityListVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.commodity);
		para.bPayType = (byte)type;
		para.bVipLevel = (byte)ssVipData.m_VipLevel;
		para.wBuyNum = BuyNum;
		// With no callback given, ResponseBuyCommodity is used. The loading popup opened below is
		// closed by whichever response handler runs.
		if (callBack == null)
			Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ssItemData.ResponseBuyCommodity));
		else
			Network.Instance.SendCSMsg(ref msg, callBack);
		MenuLoading.Create(Localization.instance.Get("Buying"));

	}

	private static void ResponseBuyCommodity(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();

		if (result == CSMsgResult.Succeed)
		{
			// 处理返回数据
			CSResBuyCommodityPara para = msg.stMsgPara.stResBuyCommodityPara;

			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				RedPoint.Touch(para.dwCommodityID.ToString(), false);
				//把商品添加到邮箱
				for (int i = 0; i < para.bUpdateItemNum; i++)
				{
					ssMailData.AddThing(para.astItemDBInfo[i], false);
				}

				// 更新客户端玩家货币
				ssPlayerInfo.Gold = (int)para.dwRemainGold;
				ssPlayerInfo.Tire = (int)para.dwCurTire;


				// Compares before Point is overwritten, so MenuGetPoint is notified only when the
				// purchase raised luck points.
				bool addPoint = ((int)para.dwRemainLuckPoint - ssPlayerInfo.Point) > 0 ? true : false;
				ssPlayerInfo.Point = (int)para.dwRemainLuckPoint;
				// Trophy is overwritten only when the purchase spent some.
				if (para.dwConsumedTrophy > 0)
					ssPlayerInfo.Trophy = (int)para.dwRemainTrophy;

				if (MenuComponent<MenuShop>.HasInstance && MenuComponent<MenuShop>.Instance.gameObject.active)
					MenuComponent<MenuShop>.Instance.NotifyBuyItem(para.dwCommodityID);

				// 刷新界面上钱数
				MenuComponent<MenuGarage>.Refresh();
				MenuComponent<MenuRacer>.Refresh();
				MenuComponent<MenuTopNav>.Refresh();
				MenuComponent<MenuQuickStart>.Refresh();
				MenuComponent<MenuLottery>.Refresh();

				if (MenuShopGoldMod.Instance != null)
				{
					MenuShopGoldMod.Instance.Refresh();
				}
				if (dwMenuShopGold.Instance != null)
				{
					dwMenuShopGold.Instance.Refresh();
				}

				if (MenuComponent<MenuGetPoint>.HasInstance && addPoint)
					MenuComponent<MenuGetPoint>.Instance.OnBuySuccess(para.dwCommodityID);

				//钥匙/体力/世界音响
				ssPlayerInfo.Energy = (int)para.dwCurEnergy;
				ssPlayerInfo.KeyNum = (int)para.dwCurStationKey;
				ssPlayerInfo.BuyEnergyRemainNum = para.bRemainBuyEnergyNum;
				ssPlayerInfo.WorldSpeakerNum = (int)para.dwCurLoudSpeakerCount;
				ssPlayerInfo.StationTicket = (int)para.dwCurStationTicket;
				if (MenuComponent<MenuLevelTopNav>.HasInstance)
					MenuComponent<MenuLevelTopNav>.Refresh();

				// Consumes the flag set by CanAffordKeyCost, so one key purchase unlocks the level
				// only once.
				if (MenuComponent<MenuSelectLevel>.HasInstance)
					if(MenuSelectLevel.m_LevelNeedKey == true)
					{
						MenuSelectLevel.m_LevelNeedKey = false;
						MenuComponent<MenuSelectLevel>.Instance.OnUnlockLevel();//购买钥匙成功后调用解锁方法
					}

			}
			else if (para.stResultInfo.wID == (ushort)ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_PLAYER_NOT_AVAILABLE_VIP)
			{
				ssVipData.m_VipLevel = 0;
				ssVipData.m_VipEndTime = 0;

				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
			}
			else if (para.stResultInfo.wID == (ushort)ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_NEED_UPDATE_SERVER_CONFIG)
			{
				ssVehicleData.CheckVehicleParamFileUpdate(para.stResultInfo, ssPlayerProfile.NetTaskType.commodity, ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_NEED_UPDATE_SERVER_CONFIG);
			}
			else
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
		}
		else
		{

			//检查返回码，弹不同的框
			string text = string.Empty;
			switch (result)
			{
				case CSMsgResult.MsgTimeOut:
					text = Localization.instance.Get("MsgTimeOut");
					break;
				case CSMsgResult.NetworkError:
					text = Localization.instance.Get("NetworkError");
					break;
				case CSMsgResult.InternalError:
					text = Localization.instance.Get("InternalError");
					break;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, text);
		}
	}



}
