/*
 * Holds the PVP shop configuration and live shop state in static lists indexed by shop number. It
 * answers bounds-checked queries about items, costs and refresh counts, and sends buy, refresh and
 * unlock requests to the server. Each request shows a loading overlay and registers a private
 * handler. The handler releases the overlay, checks transport and server results, asks
 * irPVPPlayerInfo for PVP info again, and updates the trophy count from the money-use entry at
 * index 1. Buying stores the chosen shop and slot in static fields so the handler can find the
 * same item again, grant its award and switch to a newly bought vehicle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;

public class irPVPShopData
{
	/// <summary>
	/// Configuration per shop, indexed by shop number; every cost and refresh lookup pairs entry N
	/// here with entry N of m_PVPShopInfoList.
	/// </summary>
	public static List<PVPShopCfg> m_PVPShopCfgList = new List<PVPShopCfg>();
	public static List<PVPShopInfo> m_PVPShopInfoList = new List<PVPShopInfo>();
	/// <summary>
	/// Shop and slot of the last buy request, set just before sending and read back in
	/// ResBuyPVPShopItem, so a second buy sent before the first reply overwrites them.
	/// </summary>
	public static int m_buyShopIndex = 0;
	public static uint m_buyItemIndex = 0;
	/// <summary>
	/// Set to true after a successful refresh; nothing in this class clears it.
	/// </summary>
	public static bool m_NeedRefreshData = false;
	
	public static PVPShopCfg GetPVPShopCfg( int ShopIndex )
	{
		if ( ShopIndex >= 0 && ShopIndex < m_PVPShopCfgList.Count )
		{
			return m_PVPShopCfgList[ShopIndex];
		}
		return null;
	}
	
	public static PVPShopInfo GetPVPShopInfo( int ShopIndex )
	{
		if ( ShopIndex >= 0 && ShopIndex < m_PVPShopInfoList.Count )
		{
			return m_PVPShopInfoList[ShopIndex];
		}
		return null;
	}

	/// <summary>
	/// The slot is bounded by the shop's bShopItemNum rather than by the array length, and an
	/// unknown shop gives null.
	/// </summary>
	public static ShopItemInfo GetPVPShopItemInfo( int ShopIndex, uint itemIndex )
	{
		PVPShopInfo shop = GetPVPShopInfo( ShopIndex );
		if ( shop != null && itemIndex < shop.bShopItemNum )
		{
			return shop.astShopItemInfo[itemIndex];
		}
		return null;
	}
	
	public static bool IsItemOpened( int ShopIndex, uint itemIndex )
	{
		PVPShopInfo shop = GetPVPShopInfo( ShopIndex );
		if ( shop != null )
		{
			// With bOpenPos 3, slots 0 to 3 count as opened and slot 4 does not; an unknown shop
			// gives false.
			return itemIndex <= shop.bOpenPos;	// 此处如果改为 == 则无法显示可以解锁的空格子
		}
		return false;
	}
	
	public static uint GetRefreshCost( int ShopIndex )
	{
		PVPShopInfo shop = GetPVPShopInfo( ShopIndex );
		PVPShopCfg cfg = GetPVPShopCfg( ShopIndex );
		if ( shop != null && cfg != null )
		{
			// The cost is picked by how many refreshes are already used: with bRefreshNum 3 and
			// two used, RefreshCost[2] is returned, while at three used, or for an unknown shop,
			// the result is 0.
			if ( shop.bShopRefreshNum < cfg.bRefreshNum )
			{
				return cfg.RefreshCost[shop.bShopRefreshNum];
			}
		}
		return 0;
	}
	
	public static uint GetUnlockCost( int ShopIndex, uint ItemIndex )
	{
		PVPShopCfg cfg = GetPVPShopCfg( ShopIndex );
		if ( cfg != null && ItemIndex < cfg.bShopSpaceNum )
		{
			return cfg.ShopSpaceCost[ItemIndex];
		}
		return 0;
	}

	public static int GetLeftRefreshNum( int ShopIndex )
	{
		PVPShopInfo shop = GetPVPShopInfo( ShopIndex );
		PVPShopCfg cfg = GetPVPShopCfg( ShopIndex );
		if ( shop != null && cfg != null )
		{
			// Example: the config allows 5 refreshes and 2 are used, so 3 remain; the result is 0
			// when either record is missing.
			return cfg.bRefreshNum - shop.bShopRefreshNum;
		}
		return 0;
	}

	/// <summary>
	/// 购买PVP商店item
	/// </summary>
	public static void ReqBuyPVPShopItem(int ShopIndex, uint itemIndex)
	{
		ShopItemInfo sel = GetPVPShopItemInfo( ShopIndex, itemIndex );
		if ( sel != null )
		{
			// Trophy shortfall is checked before ticket shortfall. The trophy popup offers the
			// charge callback, the ticket popup only a Done button, and either one stops the
			// request.
			if ( sel.wNeedTrophy > 0 && ssPlayerInfo.Trophy < sel.wNeedTrophy )
			{
				MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack( ssPlayerInfo.ChargeTrophy ), null, Localization.instance.Get( "NotEnoughTrophy" ) );
				return;
			}
			else if ( sel.wNeedPVPTicket > 0 && ssPlayerInfo.PVPTicket < sel.wNeedPVPTicket )
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irPVPTicketLess" ) );
				return;
			}
		
			// Saved before sending because the response handler receives only the message, not
			// these arguments.
			m_buyShopIndex = ShopIndex;
			m_buyItemIndex = itemIndex;
			
			CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_BUY_SHOP_ITEM );
			CSReqBuyPVPShopItem req = m.stMsgPara.stCSReqBuyPVPShopItem;
			req.bShopID = (byte)ShopIndex;
			req.stShopItemInfo = sel;
			// Shop and slot are narrowed to byte, so only values up to 255 reach the server
			// unchanged.
			req.bPos = (byte)itemIndex;
			
			Network.Instance.SendCSMsg( ref m, ResBuyPVPShopItem );
			MenuLoading.Create(string.Empty);
		}
	}
	private static void ResBuyPVPShopItem( CSMsgResult result, CSMsg msg )
	{
		// The loading overlay opened by the request is released first on every path, including
		// transport failure.
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResBuyPVPShopItem res = msg.stMsgPara.stCSResBuyPVPShopItem;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				irPVPPlayerInfo.ReqGetMultiPVPInfo();

				// 更新奖杯数
				if ( res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0 )
				{
					// The local trophy count is replaced only when some were spent, using the
					// remaining value the server reports.
					ssPlayerInfo.Trophy = (int)res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
				}

				ShopItemInfo shopItem = GetPVPShopItemInfo( m_buyShopIndex, m_buyItemIndex );
				if ( shopItem != null )
				{
					ssMailData.AddAwardToMe( shopItem.stAwardItem );
					// 如果刚刚购买的是载具, 则车辆发生了变化
					if ( IsCarItem(shopItem.stAwardItem) )
					{
						// The garage selection changes only when the awarded vehicle differs from
						// the current one.
						if ( ssPlayerInfo.CurVehicleID != shopItem.stAwardItem.stContent.stItemValue.dwItemID )
						{
							Garage.Instance.SelectCar( shopItem.stAwardItem.stContent.stItemValue.dwItemID );
						}
					}
				}
				if ( MenuComponent<MenuTopNav>.HasInstance )
				{
					MenuComponent<MenuTopNav>.Refresh();
				}
			}
			else
			{
				// 购买道具失败
				// irPVPBuyFail_JewelBagFull = 5194 ("irBuyFail_JewelBagFull"),	// "头盔背包已满"
				if ( 5194 == res.stResultInfo.wID )
				{
					MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irBuyFail_JewelBagFull" ) );
				}
				// irPVPShopSellOut = 15039 ("irPVPShopSellOut"),	//对应的(商店ID、位置)商品已售出
				// irPVPShopInvalidPos = 15045 ("irPVPShopInvalidPos"),	//位置索引非法
				else if ( 15039 == res.stResultInfo.wID || 15045 == res.stResultInfo.wID )
				{
					// These two codes show the server's own tip text; any other failure uses a
					// generic localized message.
					MenuPopUp.Create( MenuPopUp.eStyle.Done, null, null, ssUtil.GetTipsString( res.stResultInfo ) );
				}
				else
				{
					MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irBuyPVPShopItemFail" ) );
				}
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irBuyPVPShopItemFail" ) );
		}
	}
	
	/// <summary>
	/// 刷新PVP Shop
	/// </summary>
	public static void ReqRefreshPVPShop(int ShopIndex)
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_REFRESH_SHOP );	
		CSReqRefreshPVPShop req = m.stMsgPara.stCSReqRefreshPVPShop;
		req.bShopID = (byte)ShopIndex;
		req.bIsFree = (byte)( GetRefreshCost( ShopIndex ) > 0 ? 1 : 0 );
		
		Network.Instance.SendCSMsg( ref m, ResRefreshPVPShop );
		MenuLoading.Create(string.Empty);
	}
	private static void ResRefreshPVPShop( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResRefreshPVPShop res = msg.stMsgPara.stCSResRefreshPVPShop;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				m_NeedRefreshData = true;
				irPVPPlayerInfo.ReqGetMultiPVPInfo();

				// 更新奖杯数
				if ( res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0 )
				{
					// Unlike the buy handler, this handler refreshes the top navigation bar only
					// when trophies were spent.
					ssPlayerInfo.Trophy = (int)res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
					if ( MenuComponent<MenuTopNav>.HasInstance )
					{
						MenuComponent<MenuTopNav>.Refresh();
					}
				}	
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irRefreshPVPShopFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irRefreshPVPShopFail" ) );
		}
	}
	
	/// <summary>
	/// 解锁PVP商店pos
	/// </summary>
	public static void ReqUnlockPVPShopItem(int ShopIndex, uint itemIndex)
	{
		CSMsg m = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CS_DUEL_REQ_UNLOCK_SHOP_POS );
		CSReqUnlockPVPShopItem req = m.stMsgPara.stCSReqUnlockPVPShopItem;
		// No cost is sent with an unlock; the amount charged comes back in the response's
		// money-use info.
		req.bShopID = (byte)ShopIndex;
		req.bPos = (byte)itemIndex;
		
		Network.Instance.SendCSMsg( ref m, ResUnlockPVPShopItem );
		MenuLoading.Create(string.Empty);
	}
	private static void ResUnlockPVPShopItem( CSMsgResult result, CSMsg msg )
	{
		MenuLoading.ReleaseObject();
		if ( result == CSMsgResult.Success )
		{
			CSResUnlockPVPShopItem res = msg.stMsgPara.stCSResUnlockPVPShopItem;
			if ( ssUtil.IsSuccessfulResponse( res.stResultInfo ) )
			{
				irPVPPlayerInfo.ReqGetMultiPVPInfo();
				
				// 更新奖杯数
				if ( res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwUseValue > 0 )
				{
					ssPlayerInfo.Trophy = (int)res.stMoneyUseInfoArray.astMoneyUseInfo[1].dwRemainValue;
					if ( MenuComponent<MenuTopNav>.HasInstance )
					{
						MenuComponent<MenuTopNav>.Refresh();
					}
				}	
			}
			else
			{
				MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUnlockPVPShopItemFail" ) );
			}
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irUnlockPVPShopItemFail" ) );
		}
	}
	
	public static bool IsCarItem( AwardInfo awardInfo )
	{
		// True only when the award's content type is 2 and the item record has chType 1; a missing
		// record or any other content type gives false.
		if ( awardInfo.bContentType == 2 )
		{
			uint itemId = awardInfo.stContent.stItemValue.dwItemID;
			SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemId);
			if (thing != null)
				return ( 1 == thing.chType );
		}
		return false;
	}
};
