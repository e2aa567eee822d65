/*
 * Shows the details of the gift package whose id is in the static m_giftPackageID, which must be
 * set before a rebuild. RebuildWidget loads that package's config; when none is found, nothing is
 * refreshed and the old content stays. Otherwise it fills the name and description, then the
 * quality frame, the return and discount badges, the price and buy state, and the award grid, in
 * that order. The price step comes after the badges because an already-bought package hides both
 * badges again. Award rows are made from a prefab and kept in m_ItemList, so each rebuild destroys
 * the old rows first.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuGiftInfo : MenuComponent<MenuGiftInfo>
{
	public UILabel m_giftName;
	public UILabel m_giftDesc;

	public GameObject m_QualityBlue;
	public GameObject m_QualityGold;
	public GameObject m_QualityPurple;

	public UILabel m_LabelCost;
	public UISprite m_CostIcon;

	public UIGrid m_Grid;
	public UIPanel m_Panel;

	public UILabel m_AlreadyBuy;
	public GameObject m_goPrice;
	public UISlicedSprite m_ButtonBuyBG;
	public GameObject m_ButtonBuy;

	public GameObject m_goRetBack;
	public UILabel m_retBackNum;
	public UISprite m_goldIcon;
	public UISprite m_trophyIcon;
	public UISprite m_luckyPointIcon;

	public GameObject m_goDiscount;
	public UILabel m_discountPrice;

	public UISlicedSprite m_spriteLine;
	public UILabel m_labelConfirm;

	[HideInInspector]
	public static uint m_giftPackageID = 0;
	private Protocol.STOneGiftPackageCfg m_giftCfg;
    /// <summary>
    /// Start values that ResetPanelStartPos restores to the scroll panel's y position and clip
    /// range y.
    /// </summary>
    public float startPanelY = -88.18848f;
    public float startPanelClipRangeY;

    List<GameObject> m_ItemList = new List<GameObject>();

	public override void RebuildWidget()
	{
		m_giftCfg = ssGiftPackageCfg.GetGiftPackageCfg( m_giftPackageID );

		if( m_giftCfg != null )
		{
			m_giftName.text = StringUtility.UTF8BytesToString( ref m_giftCfg.szGiftName );
			m_giftDesc.text = StringUtility.UTF8BytesToString( ref m_giftCfg.szGiftDescInfo );

			RefreshQuality();
			RefreshDiscountReturnBackInfo();
			RefreshPriceInfo();
			RefreshGiftAwardInfo();
		}
	}

	void RefreshQuality()
	{
		// All three frames are hidden first, so at most one shows; any other quality shows none.
		m_QualityBlue.SetActiveRecursively( false );
		m_QualityPurple.SetActiveRecursively( false );
		m_QualityGold.SetActiveRecursively( false );

		Protocol.ENMGIFTQUALITYFLAG quality = ssGiftPackageCfg.GetGiftPackageQuality( m_giftPackageID );

		if( quality == Protocol.ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_NORMAL )
		{
			m_QualityBlue.SetActiveRecursively( true );
		}
		else if( quality == Protocol.ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_GOOD )
		{
			m_QualityPurple.SetActiveRecursively( true );
		}
		else if( quality == Protocol.ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_EXCELLENT )
		{
			m_QualityGold.SetActiveRecursively( true );
		}
	}

	void RefreshDiscountReturnBackInfo()
	{
		// Both badges are hidden first. Each buy flag of type 1 then shows the return badge and
		// type 2 shows the discount badge; other types and null entries are skipped.
		m_goRetBack.SetActiveRecursively( false );
		m_goDiscount.SetActiveRecursively( false );

		for( int i = 0; i < m_giftCfg.stGiftInfo.bBuyFlagNum; i++ )
		{
			Protocol.STBuyFlagInfo buyFlagInfo = m_giftCfg.stGiftInfo.astBuyFlagInfo[ i ];
			if( buyFlagInfo != null )
			{
				if( buyFlagInfo.bType == 1 )
				{
					// The return amount is scaled by bPackageNum.
					RefreshReturnBackInfo( buyFlagInfo.stGiftBuyFlagInfo.stRetAwardInfo, (int)m_giftCfg.stGiftInfo.bPackageNum );
				}
				else if( buyFlagInfo.bType == 2 )
				{
					RefreshDiscountInfo();
				}
			}
		}
	}

	void RefreshDiscountInfo()
	{
		uint costThingId;
		float price;
		ssGiftPackageCfg.GiftPayType payType;
		float Discount;

		ssGiftPackageCfg.GetGiftCost( m_giftPackageID, out costThingId, out price, out payType, out Discount );

		// The badge shows only for a discount below 1; the price is rounded by "F0", e.g. 79.6
		// becomes "80".
		if( Discount < 1f )
		{
			m_goDiscount.SetActiveRecursively( true );
			m_discountPrice.text = price.ToString( "F0" );
		}
	}

	void RefreshReturnBackInfo( Protocol.AwardInfo award, int count )
	{
		m_goRetBack.SetActiveRecursively( true );

		m_goldIcon.gameObject.SetActiveRecursively( false );
		m_trophyIcon.gameObject.SetActiveRecursively( false );
		m_luckyPointIcon.gameObject.SetActiveRecursively( false );

		// The badge shows one icon and the amount times count, e.g. 50 gold with count 3 gives
		// "150". An item return shows an icon and number only for thing id 10000007 with chType 4.
		switch( (Protocol.ENMAWARDCONTENTTYPE)award.bContentType )
		{
		case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
			m_goldIcon.gameObject.SetActiveRecursively( true );
			m_retBackNum.text = ( award.stContent.dwGoldNum * count ).ToString();
			break;
		case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY:
			m_trophyIcon.gameObject.SetActiveRecursively( true );
			m_retBackNum.text = ( award.stContent.dwTrophyNum * count ).ToString();
			break;
		case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
            uint itemID = award.stContent.stItemValue.dwItemID;
			SSRes.Thing thing = ssPlayerProfile.Instance.GetThing( itemID );
			if( thing != null )
			{
                if( thing.chType == 4 )
				{
                    if( thing.iID == 10000007 )
					{
						m_luckyPointIcon.gameObject.SetActiveRecursively( true );
                        m_retBackNum.text = ( award.stContent.stItemValue.iItemValue * count ).ToString();
					}
				}
			}
			break;
		default:
			break;
		}
	}

	void RefreshPriceInfo()
	{
        uint costThingId;
        float price;
        ssGiftPackageCfg.GiftPayType payType;
        float Discount;

        ssGiftPackageCfg.GetGiftCost( m_giftPackageID, out costThingId, out price, out payType, out Discount );

		// Any other pay type leaves the sprite set by the previous rebuild.
		if( payType == ssGiftPackageCfg.GiftPayType.GiftPayType_Gold )
		{
			m_CostIcon.spriteName = "ThingGold";
		}
		else if(payType == ssGiftPackageCfg.GiftPayType.GiftPayType_Trophy)
		{
			m_CostIcon.spriteName = "FriendBounsDiamond1";
		}
		else if(payType == ssGiftPackageCfg.GiftPayType.GiftPayType_LuckyPoint)
		{
			m_CostIcon.spriteName = "Thing10000007";
		}

		// MakePixelPerfect resets the scale to the sprite's native size, so halving x and y
		// afterwards gives half size on every rebuild instead of shrinking it again each time.
		m_CostIcon.MakePixelPerfect();
		m_CostIcon.transform.localScale = Vector3.Scale( new Vector3(0.5f,0.5f,1f), m_CostIcon.transform.localScale );
		m_LabelCost.text = costThingId.ToString();

        // A control type of 3 or 4 whose purchase limit is used up counts as already bought.
        if ((m_giftCfg.stControlInfo.bType == 3
            || m_giftCfg.stControlInfo.bType == 4)
            && ssGiftPackageCfg.IsLimitNumUsedOut(m_giftPackageID) )
        {
             ProcessAreadyBuy( true );
        }
        else
        {
             ProcessAreadyBuy( false );
        }
	}

	void ProcessAreadyBuy( bool buyed )
	{
		if( buyed )
		{
			m_ButtonBuyBG.spriteName = "GarageShop_BtnGrey";
		}
		else
		{
			m_ButtonBuyBG.spriteName = "GarageShop_Btn";
		}

		// Bought: shows the already-bought label, hides the price, line and confirm text and
		// disables the buy button.
		m_AlreadyBuy.gameObject.SetActiveRecursively( buyed );
		m_goPrice.SetActiveRecursively( !buyed );
		m_ButtonBuy.GetComponent<UIButton>().isEnabled = !buyed;
		m_spriteLine.gameObject.SetActiveRecursively( !buyed );
		m_labelConfirm.gameObject.SetActiveRecursively( !buyed );

		if( buyed )
		{
			m_goRetBack.SetActiveRecursively( false );
			m_goDiscount.SetActiveRecursively( false );
		}
	}

	void Reset()
	{
		foreach( GameObject go in m_ItemList )
		{
			// Destroy only takes effect at the end of the frame, so each row is detached first to
			// keep the grid reposition in this same frame from counting it.
			go.transform.parent = null;
			Destroy( go );
		}

		m_ItemList.Clear();
	}

	void RefreshGiftAwardInfo()
	{
		Reset();

		// Fixed items come first, then random items. Random item i gets boost flag
		// szRandomItemFlag[i] and index bItemNum + i, e.g. with 3 fixed items the random rows are
		// named 3, 4 and so on.
		for( uint i = 0; i < m_giftCfg.stGiftInfo.bItemNum; i++ )
		{
			AddGiftAwardInfoItem( m_giftCfg.stGiftInfo.astItemArray[ i ], 0, false, i );
		}

		for( uint i = 0; i < m_giftCfg.stGiftInfo.bRandomItemNum; i++ )
		{
			AddGiftAwardInfoItem( m_giftCfg.stGiftInfo.astRandomItemArray[ i ], m_giftCfg.stGiftInfo.stBoostInfo.szRandomItemFlag[ i ], true, m_giftCfg.stGiftInfo.bItemNum + i );
		}

		m_Grid.Reposition();
		m_Panel.Reposition();
	}

	void AddGiftAwardInfoItem( Protocol.AwardInfo award, uint boostItemFlag, bool bRandom, uint index )
	{
		GameObject go = Instantiate( Resources.Load( "UI/Normal/ItemGiftAwardInfo" ) )as GameObject;
		go.transform.parent = m_Grid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;

		go.name = index.ToString();

		go.GetComponent<ItemGiftAwardInfo>().Init( award, boostItemFlag, bRandom, m_giftPackageID );
	
		m_ItemList.Add( go );
	}

    public void ResetPanelStartPos()
    {
        // The spring is stopped first so it does not pull the panel away again; then the panel
        // goes back to x 167 and the start y, and the clip range gets its start y.
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_Panel.transform.localPosition = new Vector3( 167f, startPanelY, m_Panel.transform.localPosition.z );
        m_Panel.clipRange = new Vector4( m_Panel.clipRange.x, startPanelClipRangeY, m_Panel.clipRange.z, m_Panel.clipRange.w );
    }

	void OnBuy()
	{
        // The buy goes ahead only when IsPackageAwardItemFull is false; otherwise the click does
        // nothing.
        if (!ssGiftPackageCfg.IsPackageAwardItemFull(m_giftPackageID))
        {
            ssGiftPackageCfg.ConfirmBuyGift(m_giftPackageID);
        }
	}

	void Close()
	{
		MenuGiftInfo.ReleaseObject();
	}
}
