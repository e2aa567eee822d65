using UnityEngine;

/// <summary>
/// One product row of the quick shop (hearts, gold, speakers or diamonds): name, description,
/// price and icon; its buy button hands the product back to the shop. Without product data the
/// row shows as unavailable.
/// </summary>
public class ItemPurchasable : MonoBehaviour
{
    public delegate void PurchaseDelegate(SSRes.Commodity item, int type);
    public delegate void DiamondPurchaseDelegate(ProductInfo item, int type);

    public PurchaseDelegate OnPurchase;
    public DiamondPurchaseDelegate OnDimPurchase;

    public UILabel m_Name;
    public UILabel m_Desc;
    public UILabel m_Price;
    public UISprite m_Icon;
    public GameObject m_BuyButton;
    /// <summary>Row background; its height is what the row takes in the list.</summary>
    public Transform m_Background;

    /// <summary>Display type of MenuShopGoldMod of the diamond rows.</summary>
    const int DiamondType = 2;

    private SSRes.Commodity m_Item;
    private ProductInfo m_Product;
    private int m_Type;

    /// <summary>Fills the row with a commodity; height receives the row height.</summary>
    public void Init(SSRes.Commodity item, int type, uint index, ref float height)
    {
        m_Item = item;
        m_Product = null;
        m_Type = type;
        if (item != null)
        {
            SetText(m_Name, StringUtility.UTF8BytesToString(ref item.szName));
            SetText(m_Desc, StringUtility.UTF8BytesToString(ref item.szDesc));
            SetText(m_Price, (item.iTrophyPrice > 0 ? item.iTrophyPrice : item.iGoldPrice).ToString());
            if (m_Icon != null)
            {
                m_Icon.spriteName = "Commodity" + item.iID;
            }
        }
        else
        {
            SetText(m_Name, Localization.instance.Get("Commodity_Name_" + (index + 1)));
            SetText(m_Desc, string.Empty);
            SetText(m_Price, "-");
        }
        if (m_BuyButton != null)
        {
            NGUITools.SetActive(m_BuyButton, item != null);
        }
        height = RowHeight;
    }

    /// <summary>Fills the row with a diamond pack of the store; height receives the row height.</summary>
    public void InitDiamond(ProductInfo product, uint index, ref float height)
    {
        m_Item = null;
        m_Product = product;
        m_Type = DiamondType;
        if (product != null)
        {
            SetText(m_Name, product.Description);
            SetText(m_Desc, string.Empty);
            SetText(m_Price, product.Price);
            if (m_Icon != null)
            {
                m_Icon.spriteName = "Diamond" + (index + 1);
            }
        }
        if (m_BuyButton != null)
        {
            NGUITools.SetActive(m_BuyButton, product != null && product.Valid);
        }
        height = RowHeight;
    }

    float RowHeight
    {
        get { return m_Background != null ? m_Background.localScale.y : 0f; }
    }

    static void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }

    void OnBuy()
    {
        if (m_Product != null)
        {
            if (OnDimPurchase != null)
            {
                OnDimPurchase(m_Product, m_Type);
            }
        }
        else if (m_Item != null && OnPurchase != null)
        {
            OnPurchase(m_Item, m_Type);
        }
    }
}
