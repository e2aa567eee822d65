using UnityEngine;
using Protocol;

/// <summary>
/// One slot of the item-race PVP shop: the award it sells with its count and price (trophies or
/// PVP tickets), the sold-out and locked marks (a locked slot shows its unlock cost). An award whose
/// item this client does not know is flagged as a version error.
/// </summary>
public class irItemPVPShop : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Name;
    public UILabel m_Num;
    public UILabel m_Price;
    public GameObject m_TrophyIcon;
    public GameObject m_TicketIcon;
    public GameObject m_SellOut;
    public GameObject m_Lock;
    public UILabel m_UnlockCost;

    [HideInInspector]
    public int m_ShopIndex;
    [HideInInspector]
    public uint m_ItemIndex;
    [HideInInspector]
    public bool m_VersionError;

    public void Init(int shopIndex, uint itemIndex)
    {
        m_ShopIndex = shopIndex;
        m_ItemIndex = itemIndex;
        m_VersionError = false;

        bool opened = irPVPShopData.IsItemOpened(shopIndex, itemIndex);
        NGUITools.SetActive(m_Lock, !opened);
        if (m_UnlockCost != null)
        {
            m_UnlockCost.text = opened ? string.Empty : irPVPShopData.GetUnlockCost(shopIndex, itemIndex).ToString();
        }

        ShopItemInfo itemInfo = irPVPShopData.GetPVPShopItemInfo(shopIndex, itemIndex);
        if (itemInfo == null)
        {
            NGUITools.SetActive(m_SellOut, false);
            return;
        }
        NGUITools.SetActive(m_SellOut, itemInfo.bSellOut == 1);

        AwardInfo award = itemInfo.stAwardItem;
        int count;
        ENMAWARDCONTENTTYPE contentType;
        SSRes.THINGTYPE thingType;
        string typeName = ssUtil.GetAwardTypeAndCount(award, out count, out contentType, out thingType);
        uint itemID = award.stContent.stItemValue != null ? award.stContent.stItemValue.dwItemID : 0;
        if (itemID != 0 && ssPlayerProfile.Instance.GetThing(itemID) == null)
        {
            m_VersionError = true;
        }
        if (m_Icon != null)
        {
            m_Icon.spriteName = itemID != 0 ? itemID.ToString() : typeName;
            m_Icon.MakePixelPerfect();
        }
        if (m_Name != null)
        {
            m_Name.text = itemID != 0 ? Localization.instance.Get("Thing_Name_" + itemID) : typeName;
        }
        if (m_Num != null)
        {
            m_Num.text = "x" + count;
        }
        bool byTrophy = itemInfo.wNeedTrophy > 0;
        if (m_Price != null)
        {
            m_Price.text = (byTrophy ? itemInfo.wNeedTrophy : itemInfo.wNeedPVPTicket).ToString();
        }
        NGUITools.SetActive(m_TrophyIcon, byTrophy);
        NGUITools.SetActive(m_TicketIcon, !byTrophy);
    }
}
