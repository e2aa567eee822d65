/*
 * Shows a points shop that offers two background commodities, a short and a long lifespan one, and
 * buys them for the player. Awake collects the commodities whose first item is a thing of chType
 * 5, sorts them by that item's value and fills the fixed labels. RebuildWidget then fills the
 * point total and, for each slot, the name, day count, return points, price and VIP discount
 * badge, all found by BgType index into that sorted list. A buy click stores the chosen commodity
 * id and pay type in fields and opens a confirm popup; OnBuyComfire sends the request from those
 * fields and clears them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuGetPoint : MenuComponent<MenuGetPoint>
{
	public UILabel labelTitle;
	public UILabel labelGivePointSLS;
	public UILabel labelGivePointLLS;
	public UILabel labelBuySLS;
	public UILabel labelBuyLLS;
	public UILabel labelCurrentPoint;
	public UILabel labelBgNameSLS;
	public UILabel labelBgNameLLS;
	public UILabel labelLifeSpinSLS;
	public UILabel labelLifeSpinLLS;
	public UILabel labelGivePointNumSLS;
	public UILabel labelGivePointNumLLS;
	public UILabel labelConsumNumSLS;
	public UILabel labelConsumNumLLS;

	/// <summary>
	/// Indexed by BgType value in FillVipDiscountInfo, so it needs EBT_Count (2) entries; a null
	/// slot is skipped.
	/// </summary>
	public UnityEngine.GameObject[] goVip = new UnityEngine.GameObject[ 2 ];

	/// <summary>
	/// Filled once in Awake and sorted, so index 0 holds the smaller first-item value and index 1
	/// the next; BgType values index into it.
	/// </summary>
	private List<SSRes.Commodity> commodityList;

	/// <summary>
	/// Prefix for localization keys, so "Title" is looked up as "MenuGetPoint_Title".
	/// </summary>
	private string locIdPrefix = typeof( MenuGetPoint ).ToString( ) + "_";

	/// <summary>
	/// curComId and curPayType carry the pending purchase from the buy click to the confirm
	/// callback; 0 and ENMPAYTYPE_NONE mean nothing is pending.
	/// </summary>
	private uint curComId = 0;
	private Protocol.ENMPAYTYPE curPayType;

	protected void Awake( ) {
		// The list is built only while it is still null, so a list that is already filled is kept.
		if ( null == commodityList ) {
			commodityList = new List<SSRes.Commodity>( );

			// Gathers the distinct ids of things with chType 5; the Contains check drops repeated
			// ids.
			List<int> thingIdList = new List<int>( );
			foreach ( KeyValuePair<uint, SSRes.Thing> kvp in ssPlayerProfile.Instance.m_ThingData ) {
				SSRes.Thing t = kvp.Value;
				if ( null != t && 5 == t.chType && !thingIdList.Contains( t.iID ) ) {
					thingIdList.Add( t.iID );
				}
			}

			foreach ( KeyValuePair<uint, SSRes.Commodity> kvp in ssPlayerProfile.Instance.m_CommodityData ) {
				SSRes.Commodity c = kvp.Value;
				// A commodity is kept when its first item is one of those thing ids; empty
				// astItems is skipped because index 0 is read.
				if ( null != c && 0 < c.astItems.Length && thingIdList.Contains( c.astItems[ 0 ].iItemID ) && null != c
						&& !commodityList.Contains( c ) ) {
					commodityList.Add( c );
				}
			}

			// Sorting gives the slots their meaning, e.g. first-item values 604800 and 86400 put
			// 86400 at index 0 (EBT_Start) and 604800 at index 1 (EBT_LongLifeSpin).
			commodityList.Sort( new BgCommodityComparer( ) );
		}

		// Static text is set once here; values that change wait for RebuildWidget.
		FillStaticText( );
	}

	public override void RebuildWidget( ) {
		FillDynamicText( );
		FillVipDiscountInfo( );
	}

	private void FillStaticText( ) {
		// Each label is optional; Unity's bool test is false for a missing or destroyed label, so
		// the prefab may leave any of them unset.
		if ( labelTitle ) {
			labelTitle.text = Localization.instance.Get( locIdPrefix + "Title" );
		}

		if ( labelGivePointSLS ) {
			labelGivePointSLS.text = Localization.instance.Get( locIdPrefix + "GivePoint" );
		}

		if ( labelGivePointLLS ) {
			labelGivePointLLS.text = Localization.instance.Get( locIdPrefix + "GivePoint" );
		}

		if ( labelBuySLS ) {
			labelBuySLS.text = Localization.instance.Get( locIdPrefix + "Buy" );
		}

		if ( labelBuyLLS ) {
			labelBuyLLS.text = Localization.instance.Get( locIdPrefix + "Buy" );
		}
	}

	private void FillDynamicText( ) {
		if ( labelCurrentPoint ) {
			labelCurrentPoint.text = ssPlayerInfo.Point.ToString( );
		}

		// When the slot is missing, the name shows empty and the numbers show 0 instead of
		// failing.
		SSRes.Commodity commodity = TryGetBgCommodity( BgType.EBT_Start );
		if ( labelBgNameSLS ) {
			labelBgNameSLS.text = null != commodity ? StringUtility.UTF8BytesToString( ref commodity.szName ) : string.Empty;
		}

		if ( labelLifeSpinSLS ) {
			// Integer division drops any partial day, so a value below one SECONDS_PER_DAY shows 0
			// days.
			int dayCount = null != commodity && 0 < commodity.astItems.Length ? commodity.astItems[ 0 ].iItemValue / ConstInGame.SECONDS_PER_DAY : 0;
			labelLifeSpinSLS.text = dayCount.ToString( ) + Localization.instance.Get( locIdPrefix + "LifeSpin" );
		}

		if ( labelGivePointNumSLS ) {
			labelGivePointNumSLS.text = ( null != commodity ? commodity.iRetBackLuckPoint : 0 ).ToString( );
		}

		if ( labelConsumNumSLS ) {
			// Shows the larger of the two prices, without any discount.
			int t1 = null != commodity ? Mathf.Max( commodity.iGoldPrice, commodity.iTrophyPrice ) : 0;
			labelConsumNumSLS.text = t1.ToString( );
		}

		// The same variable is reused for the long lifespan slot at index 1.
		commodity = TryGetBgCommodity( BgType.EBT_LongLifeSpin );
		if ( labelBgNameLLS ) {
			labelBgNameLLS.text = null != commodity ? StringUtility.UTF8BytesToString( ref commodity.szName ) : string.Empty;
		}

		if ( labelLifeSpinLLS ) {
			int dayCount = null != commodity && 0 < commodity.astItems.Length ? commodity.astItems[ 0 ].iItemValue / ConstInGame.SECONDS_PER_DAY : 0;
			labelLifeSpinLLS.text = dayCount.ToString( ) + Localization.instance.Get( locIdPrefix + "LifeSpin" );
		}

		if ( labelGivePointNumLLS ) {
			labelGivePointNumLLS.text = ( null != commodity ? commodity.iRetBackLuckPoint : 0 ).ToString( );
		}

		if ( labelConsumNumLLS ) {
			int t1 = null != commodity ? Mathf.Max( commodity.iGoldPrice, commodity.iTrophyPrice ) : 0;
			labelConsumNumLLS.text = t1.ToString( );
		}
	}

	private void FillVipDiscountInfo( ) {
		// Walks the slots 0 and 1, pairing each badge object with the commodity at the same index.
		for ( int idx = 0, iEnd = (int)BgType.EBT_Count; idx < iEnd; ++idx ) {
			GameObject go = goVip[ idx ];
			if ( go ) {
				SSRes.Commodity c = TryGetBgCommodity( (BgType)idx );
				float discount = ssUtil.GetCommodityDiscount( c, false );
				// The discount is a price multiplier; only values strictly between 0 and 1 count,
				// so 1 (no discount) and 0 both hide the badge.
				bool hasDiscount = 0 < discount && 1 > discount;
				go.SetActiveRecursively( hasDiscount );
				if ( hasDiscount ) {
					Transform child = go.transform.FindChild( "Label" );
					if ( child ) {
						UILabel label = child.GetComponent< UILabel >( );
						if ( label ) {
							// The discounted price is written as a float, e.g. 100 × 0.8 gives
							// "80" and 99 × 0.85 gives "84.15".
							label.text = ( Mathf.Max( c.iGoldPrice, c.iTrophyPrice ) * discount ).ToString( );
						}
					}

					child = go.transform.FindChild( "Sprite (VIP_L)" );
					if ( child ) {
						// The VIP sprite shows only when the sale tag matches and the player's VIP
						// level is not 0.
						bool flag = ssUtil.CompareSaileTag( c, SSRes.SaleTagType.SALETAGTYPE_VIP_PROBLEM ) && ssVipData.m_VipLevel != 0;
						child.gameObject.SetActiveRecursively( flag );
					}
				}
			}
		}
	}

	private void OnClickBuyBtnShort( ) {
		OnClickBuyBtn( BgType.EBT_Start );
	}

	private void OnClickBuyBtnLong( ) {
		OnClickBuyBtn( BgType.EBT_LongLifeSpin );
	}

	private void OnClickBuyBtn( BgType _bgType ) {
		SSRes.Commodity c = TryGetBgCommodity( _bgType );
		float discount = ssUtil.GetCommodityDiscount( c, false );
		bool hasDiscount = 0 < discount && 1 > discount;
		if ( null != c ) {
			int price = 0;
			Protocol.ENMPAYTYPE payType = Protocol.ENMPAYTYPE.ENMPAYTYPE_NONE;

			// A positive trophy price wins over the gold price; when neither is positive, the pay
			// type stays NONE and the click does nothing.
			if ( 0 < c.iTrophyPrice ) {
				payType = Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY;
				price = c.iTrophyPrice;
			} else if ( 0 < c.iGoldPrice ) {
				payType = Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD;
				price = c.iGoldPrice;
			}

			if ( hasDiscount ) {
				// The cast truncates, e.g. 150 × 0.9 gives 135 and 99 × 0.85 gives 84.
				price = (int)( price * discount );
			}

			// The popup opens only when a pay type was found and the player can afford the
			// commodity.
			if ( Protocol.ENMPAYTYPE.ENMPAYTYPE_NONE < payType && ssItemData.CanAffordCommodity( (uint)c.iID, payType, false ) ) {
				curComId = (uint)c.iID;
				curPayType = payType;
				object[] args = new object[] {
					price,
					StringUtility.UTF8BytesToString( ref c.szName ),
					c.iRetBackLuckPoint
				};
				MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, OnBuyComfire, null, Localization.instance.Get( locIdPrefix + "PopUpComfireText" ), args );
			}
		}
	}

	/// <summary>
	/// The popup callback takes no arguments, so it reads the stored id and pay type and then
	/// resets them.
	/// </summary>
	private void OnBuyComfire( ) {
		ssItemData.RequestBuyCommodity( curComId, curPayType, null, 1 );
		curComId = 0;
		curPayType = Protocol.ENMPAYTYPE.ENMPAYTYPE_NONE;
	}

	private SSRes.Commodity TryGetBgCommodity( BgType _bgType ) {
		// Returns null when the list has fewer entries than the index asks for.
		return null != commodityList && (int)_bgType < commodityList.Count ? commodityList[ (int)_bgType ] : null;
	}

	/// <summary>
	/// Records the current UI state as the menu's origin before switching to GET_POINT, and only
	/// logs an error when ViewGarage is absent.
	/// </summary>
	public static void GotoGetPointMenu( ) {
		if ( null != ViewGarage.Instance ) {
			MenuComponentBase.MenuGo_SetFrom( ViewGarage.m_CurrentUIState );
			ViewGarage.Instance.SetUIState( ViewGarage.UIState.GET_POINT );
		} else {
			ssLogger.LogErrorFinalDistribution( "ViewGarage.Instance is null!!!" );
		}
	}

	public void OnBuySuccess( uint _commodityId ) {
		// Does nothing while this menu is inactive. The done popup appears only for commodities in
		// this menu's list, matched by iID; the point label is updated for any purchase.
		if ( gameObject.active ) {
			if ( ssPlayerProfile.Instance.m_CommodityData.ContainsKey( _commodityId ) ) {
				SSRes.Commodity c = ssPlayerProfile.Instance.m_CommodityData[ _commodityId ];
				if ( null != c ) {
					bool isBg = false;
					for ( int idx = 0; idx < commodityList.Count; ++idx ) {
						if ( null != commodityList[ idx ] && commodityList[ idx ].iID == c.iID ) {
							isBg = true;
							break;
						}
					}

					if ( isBg ) {
						object[] args = {
							StringUtility.UTF8BytesToString( ref c.szName ),
							c.iRetBackLuckPoint
						};

						MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( locIdPrefix + "PopUpText" ), args );
					}
				}
			}

			if ( labelCurrentPoint ) {
				labelCurrentPoint.text = ssPlayerInfo.Point.ToString( );
			}
		}
	}

	/// <summary>
	/// EBT_Start and EBT_ShortLifeSpin are both 0 and EBT_LongLifeSpin is 1, so EBT_Count is 2;
	/// each value is an index into commodityList and goVip.
	/// </summary>
	private enum BgType
	{
		EBT_Start = 0,
		EBT_ShortLifeSpin = 0,
		EBT_LongLifeSpin,
		EBT_Count
	}

	/// <summary>
	/// Orders by the first item's value, smaller first; nulls sort before non-null entries, and a
	/// commodity with no items compares equal to any other.
	/// </summary>
	private class BgCommodityComparer : IComparer<SSRes.Commodity>
	{
		public int Compare( SSRes.Commodity _left, SSRes.Commodity _right ) {
			if ( null == _left && null == _right ) {
				return 0;
			} else if ( null == _left && null != _right ) {
				return -1;
			} else if ( null != _left && null == _right ) {
				return 1;
			} else {
				if ( 0 >= _left.astItems.Length || 0 >= _right.astItems.Length ) {
					return 0;
				} else {
					return _left.astItems[ 0 ].iItemValue - _right.astItems[ 0 ].iItemValue;
				}
			}
		}
	}
}
