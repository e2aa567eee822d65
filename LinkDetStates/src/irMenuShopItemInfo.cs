/*
 * Shows a popup describing one PVP shop item, and keeps at most one such popup alive. Create
 * destroys any earlier popup, instantiates the prefab under the UI camera, stores it in the static
 * m_Current, records the shop and item indexes, and calls Refresh. Refresh looks up the item and
 * fills in the cost label and icon. It then passes the award to RefreshItemInfo, which fills the
 * name, description, owned count and icon only for PVP skill fragments. OnClose and OnBuyItem both
 * remove the popup through ReleaseObject, and buying then sends the purchase request with the
 * stored indexes.
 */
using System;
using UnityEngine;
using Protocol;
using SSRes;

public class irMenuShopItemInfo : MonoBehaviour
{
	public UISprite m_ItemIcon;
	public UILabel m_ItemName;
	public UILabel m_ItemHave;
	public UILabel m_BuyNum;
	public UILabel m_ItemDesc;

	public UILabel m_LabelCost;
	public UISprite m_SpriteCost;

	public UIAtlas m_AtlasPVPSkill;


	/// <summary>
	/// Static handle to the popup made by Create; ReleaseObject destroys it and clears the handle.
	/// </summary>
	private static irMenuShopItemInfo m_Current = null;

	private int m_ShopIndex;
	private uint m_ItemIndex = 0;

	public static irMenuShopItemInfo Create(int shopIndex, uint itemIndex)
	{
        ReleaseObject();

		GameObject GShopItemInfo = (GameObject)GameObject.Instantiate( Resources.Load("UI/ItemRace/" + "irMenuShopItemInfo"));

		GameObject goCamera =  ssGame.UICamera.gameObject ;
		if (goCamera != null)
		{
			GShopItemInfo.transform.parent = goCamera.transform;
			GShopItemInfo.transform.localPosition = new Vector3(48, 0, -15.0f); 
			GShopItemInfo.transform.localRotation= Quaternion.identity;
			GShopItemInfo.transform.localScale = Vector3.one;
		}

		irMenuShopItemInfo shopItemInfoRef = GShopItemInfo.GetComponent<irMenuShopItemInfo>();
		m_Current = shopItemInfoRef;

		if (null != m_Current)
		{
			m_Current.m_ShopIndex = shopIndex;
			m_Current.m_ItemIndex = itemIndex;
			m_Current.Refresh();	
		}
		
		return shopItemInfoRef;
	}

	void Refresh()
	{
		ShopItemInfo  shopItemInfo = irPVPShopData.GetPVPShopItemInfo(m_ShopIndex, m_ItemIndex);

		if (null != shopItemInfo)
		{

			// The trophy cost wins: a ticket cost is shown only when the trophy cost is zero. If
			// both are zero, the cost widgets keep their prefab values.
			if (shopItemInfo.wNeedTrophy > 0)
			{
				 m_LabelCost.text = string.Format(Localization.instance.Get("irShopCost"),  shopItemInfo.wNeedTrophy);

				 m_SpriteCost.spriteName = "FriendBounsDiamond1";
				 m_SpriteCost.MakePixelPerfect();
				 // Scaling after MakePixelPerfect shrinks the icon to 60% of its native size; the
				 // ticket branch uses 35%.
				 m_SpriteCost.transform.localScale = Vector3.Scale( new Vector3(0.6f,0.6f,1.0f),
																	m_SpriteCost.transform.localScale);
			}
			else if ( shopItemInfo.wNeedPVPTicket > 0)
			{
				 m_LabelCost.text = string.Format(Localization.instance.Get("irShopCost"),  shopItemInfo.wNeedPVPTicket);
				 m_SpriteCost.spriteName = "ThingPVPTicket";
				 m_SpriteCost.MakePixelPerfect();
				 m_SpriteCost.transform.localScale = Vector3.Scale( new Vector3(0.35f,0.35f,1.0f),
																	m_SpriteCost.transform.localScale);
			}

			RefreshItemInfo(shopItemInfo.stAwardItem);
		}
	}

	void RefreshItemInfo( AwardInfo awardInfo)
	{
		int count = 0;
		 ENMAWARDCONTENTTYPE awardType  = ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_NULL ;
		THINGTYPE	 thingType;
		string itemPicture = ssUtil.GetAwardTypeAndCount(awardInfo, out count, out awardType, out thingType);

		// A null picture means the award could not be resolved, and every label keeps its prefab
		// text.
		if (null != itemPicture)
		{
			m_BuyNum.text = string.Format(Localization.instance.Get("irShopItemCount"), count);

			switch(awardType)
			{
				case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
				{
					uint itemID = awardInfo.stContent.stItemValue.dwItemID;

					switch(thingType)
					{
						case THINGTYPE.THING_PVPSKILL_PIECE:
						{
							if(irPVPSkillData.IsSkillFrag(itemID))
							{
								SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParamByFragID(itemID);
								if (null != skillParam)
								{
									m_ItemDesc.text = string.Format(Localization.instance.Get("irFragDesc"), StringUtility.UTF8BytesToString(ref skillParam.szPVPSkillName));
									m_ItemName.text = string.Format(Localization.instance.Get("irFragName"), StringUtility.UTF8BytesToString(ref skillParam.szPVPSkillName));
								}

								// The fragment index is the item ID minus a fixed offset, and the
								// owned-count label is written only when that result is nonzero.
								uint fragIndex = itemID - 10000020;
								if (fragIndex > 0)
								{
									m_ItemHave.text = string.Format(Localization.instance.Get("irFragHave"), irPVPPlayerInfo.GetPlayerSkillFragNum(fragIndex));
								}

								m_ItemIcon.atlas = m_AtlasPVPSkill;
								m_ItemIcon.spriteName = itemPicture;
								m_ItemIcon.MakePixelPerfect();
								m_ItemIcon.transform.localScale = Vector3.Scale(new Vector3(0.862f, 0.862f, 1.0f), m_ItemIcon.transform.localScale);
							}

						}
						break;
					}
				}
				break;
			}
		}
	}

	static public void ReleaseObject()
	{
		if( m_Current != null)
		{
			UnityEngine.Object.Destroy(m_Current.gameObject);
			m_Current = null;
		}
	}

	void OnClose()
	{
		ReleaseObject();
	}

	void OnBuyItem()
	{
		ReleaseObject();
		// The indexes can still be read after ReleaseObject because Unity's Destroy takes effect
		// at the end of the frame, not immediately.
		irPVPShopData.ReqBuyPVPShopItem (m_ShopIndex, m_ItemIndex);
	}


}
