/*
 * Displays one gift package tile in the shop grid, filled from a package configuration entry. Init
 * hides every object in hidden and then runs Refresh. Refresh sets the name, quality colour,
 * purchase limit label, return and discount badges, and finally the price. The price step must
 * come last, because a used-up limit hides the badges set by the steps before it. Prices, limits
 * and usage counts are read from ssGiftPackageCfg by the gift id.
 */
using System;
using Protocol;
using UnityEngine;

public class ItemPackShop : MonoBehaviour, IGridItem<STOneGiftPackageCfg>
{
    /// <summary>
    /// The member order matters: the values are cast to int and used as indices into returnIcon.
    /// </summary>
    public enum Icon
    {
        Gold,

        Diamod,

        LuckyPoint,

        Unknown
    }

    /// <summary>
    /// The member order matters: the values are cast to int and used as indices into both giftIcon
    /// and giftBackground.
    /// </summary>
    public enum GiftColor
    {
        Red,

        Purple,

        Blue
    }

    public UISpriteGroup giftIcon;

    public UISpriteGroup giftBackground;

    public UILabel giftName;

    public GameObjectGroup buyButton;

    public UILabel priceTag;

    public UISprite priceIcon;

    public UISprite buyBackground;

    public UnityEngine.GameObject limitTime;

    public UILabel limitTimeNum;

    public UnityEngine.GameObject limitTotal;

    public UILabel limitTotalNum;

    public UnityEngine.GameObject limitDaily;

    public UILabel limitDailyNum;

    public UnityEngine.GameObject fundReturn;

    public GameObjectGroup returnIcon;

    public UILabel returnAmount;

    public UnityEngine.GameObject discount;

    public UILabel lanmezaActualPrice;

    public UILabel otherActualPrice;

    public UILabel lanmezaOffValue;

    public UILabel otherOffValue;

    /// <summary>
    /// Objects hidden on every Init, before the refresh steps turn the relevant ones back on.
    /// </summary>
    public UnityEngine.GameObject[] hidden;

    private STOneGiftPackageCfg item;

    /// <summary>
    /// The discount labels always point at the Lanmeza variants; the "other" labels are never filled
    /// here.
    /// </summary>
    public UILabel actualPrice => this.lanmezaActualPrice;

    public UILabel offValue => this.lanmezaOffValue;

    /// <summary>
    /// Returns uint.MaxValue when no entry has been set.
    /// </summary>
    public uint ItemID
    {
        get
        {
            if (this.item != null)
            {
                return this.item.dwGiftID;
            }
            return uint.MaxValue;
        }
    }

    private void Awake()
    {
        UnityEngine.Object.Destroy(base.GetComponent<UIPanel>());
    }

    public void Init(STOneGiftPackageCfg item)
    {
        this.Reset();
        this.item = item;
        this.Refresh();
    }

    public void Reset()
    {
        this.HideObjects();
    }

    public void Refresh()
    {
        if (this.item != null)
        {
            // The GameObject is renamed to the gift id, so the tile can be found by its id.
            base.name = this.item.dwGiftID.ToString();
            this.RefreshName();
            this.RefreshQuality();
            this.RefreshVisibleFlag();
            this.RefreshDiscountReturnBackInfo();
            this.RefreshPriceInfo();
        }
    }

    private void RefreshName()
    {
        if (this.item != null)
        {
            // A package count above 1 uses the "GiftMulti" format, with the name and the count as
            // its arguments.
            if (this.item.stGiftInfo.bPackageNum > 1)
            {
                this.giftName.text = string.Format(Localization.instance.Get("GiftMulti"), StringUtility.UTF8BytesToString(ref this.item.szGiftName), this.item.stGiftInfo.bPackageNum);
            }
            else
            {
                this.giftName.text = StringUtility.UTF8BytesToString(ref this.item.szGiftName);
            }
        }
    }

    private void RefreshQuality()
    {
        // This runs only from Refresh, after its null check on item. A quality that is not
        // recognised keeps the blue default.
        ENMGIFTQUALITYFLAG giftPackageQuality = ssGiftPackageCfg.GetGiftPackageQuality(this.item.dwGiftID);
        GiftColor giftColor = GiftColor.Blue;
        // Red quality is mapped to the red colour; any unknown quality falls back to blue.
        if (giftPackageQuality == ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_RED)
        {
            giftColor = GiftColor.Red;
        }
        else if (giftPackageQuality == ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_PURPLE)
        {
            giftColor = GiftColor.Purple;
        }
        else if (giftPackageQuality == ENMGIFTQUALITYFLAG.ENMGIFTQUALITYFLAG_BLUE)
        {
            giftColor = GiftColor.Blue;
        }
        if (this.giftIcon != null)
        {
            this.giftIcon.SetCurrent((int)giftColor);
        }
        if (this.giftBackground != null)
        {
            this.giftBackground.SetCurrent((int)giftColor);
        }
    }

    private void RefreshVisibleFlag()
    {
        NGUITools.SetActive(this.limitTime, false);
        NGUITools.SetActive(this.limitTotal, false);
        NGUITools.SetActive(this.limitDaily, false);
        // Both limit labels are hidden first. Control types 1 and 2 show no limit, type 3 shows
        // the total limit and type 4 shows the daily limit. Each format receives the limit, then
        // the used count, then the limit again.
        if (this.item.stControlInfo.bType == 1)
        {
            return;
        }
        if (this.item.stControlInfo.bType == 2)
        {
            return;
        }
        if (this.item.stControlInfo.bType == 3)
        {
            NGUITools.SetActive(this.limitTotal, true);
            this.limitTotalNum.text = string.Format(Localization.instance.Get("GiftTotalLimitNum"), ssGiftPackageCfg.GetLimitTotalNum(this.item.dwGiftID), ssGiftPackageCfg.GetTotalNumUsed(this.item.dwGiftID), ssGiftPackageCfg.GetLimitTotalNum(this.item.dwGiftID));
        }
        else if (this.item.stControlInfo.bType == 4)
        {
            NGUITools.SetActive(this.limitDaily, true);
            this.limitDailyNum.text = string.Format(Localization.instance.Get("GiftDailyLimitNum"), ssGiftPackageCfg.GetLimitDailyNum(this.item.dwGiftID), ssGiftPackageCfg.GetDailyNumUsed(this.item.dwGiftID), ssGiftPackageCfg.GetLimitDailyNum(this.item.dwGiftID));
        }
    }

    private void RefreshDiscountReturnBackInfo()
    {
        NGUITools.SetActive(this.fundReturn, false);
        NGUITools.SetActive(this.discount, false);
        // Only the first bBuyFlagNum flags are read. Flag type 1 fills the return badge and type 2
        // the discount badge. A later flag of the same type overwrites the labels written by an
        // earlier one.
        for (int i = 0; i < this.item.stGiftInfo.bBuyFlagNum; i++)
        {
            STBuyFlagInfo buyFlagInfo = this.item.stGiftInfo.astBuyFlagInfo[i];
            if (buyFlagInfo != null)
            {
                if (buyFlagInfo.bType == 1)
                {
                    this.RefreshReturnBackInfo(buyFlagInfo.stGiftBuyFlagInfo.stRetAwardInfo, this.item.stGiftInfo.bPackageNum);
                }
                else if (buyFlagInfo.bType == 2)
                {
                    this.RefreshDiscountInfo();
                }
            }
        }
    }

    /// <summary>
    /// The reward amount is multiplied by the package count; for example, 100 gold in a package of
    /// 3 shows "300". Item rewards get the lucky point icon only for the one thing type and id
    /// checked below. Any other item keeps the Unknown icon and an empty text.
    /// </summary>
    private void RefreshReturnBackInfo(AwardInfo award, int count)
    {
        NGUITools.SetActive(this.fundReturn, true);
        Icon icon = Icon.Unknown;
        string text = string.Empty;
        switch ((ENMAWARDCONTENTTYPE)award.bContentType)
        {
            case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                icon = Icon.Gold;
                text = (award.stContent.dwGoldNum * count).ToString();
                break;
            case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY:
                icon = Icon.Diamod;
                text = (award.stContent.dwTrophyNum * count).ToString();
                break;
            case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                {
                    uint dwItemID = award.stContent.stItemValue.dwItemID;
                    SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(dwItemID);
                    if (thing != null && thing.chType == 4 && thing.iID == 10000007)
                    {
                        icon = Icon.LuckyPoint;
                        text = (award.stContent.stItemValue.iItemValue * count).ToString();
                    }
                    break;
                }
        }
        this.returnIcon.SetCurrent((int)icon);
        this.returnAmount.text = text;
    }

    private void RefreshDiscountInfo()
    {
        uint originalPrice = 0u;
        float discountPrice = 0f;
        ssGiftPackageCfg.GiftPayType giftPayType = ssGiftPackageCfg.GiftPayType.GiftPayType_Invalid;
        float discountRate = 1f;
        ssGiftPackageCfg.GetGiftCost(this.item.dwGiftID, out originalPrice, out discountPrice, out giftPayType, out discountRate);
        // The discount badge appears only when the rate is below 1. The rate minus 1 is formatted
        // as a percentage, so a rate of 0.8 becomes -0.2 and shows as about "-20%", depending on
        // culture. The discounted price is written as a whole number.
        if (discountRate < 1f)
        {
            NGUITools.SetActive(this.discount, true);
            this.offValue.text = string.Format(Localization.instance.Get("GiftDiscount"), (discountRate - 1f).ToString("P0"));
            this.actualPrice.text = discountPrice.ToString("F0");
        }
    }

    private void RefreshPriceInfo()
    {
        uint originalPrice = 0u;
        float discountPrice = 0f;
        ssGiftPackageCfg.GiftPayType giftPayType = ssGiftPackageCfg.GiftPayType.GiftPayType_Invalid;
        float discountRate = 1f;
        // The button is set to state 1 first and switched to state 0 only when the package can
        // still be bought.
        this.buyButton.SetCurrent(1);
        ssGiftPackageCfg.GetGiftCost(this.item.dwGiftID, out originalPrice, out discountPrice, out giftPayType, out discountRate);
        if (giftPayType == ssGiftPackageCfg.GiftPayType.GiftPayType_Gold)
        {
            this.priceIcon.spriteName = "ThingGold";
        }
        else if (giftPayType == ssGiftPackageCfg.GiftPayType.GiftPayType_Trophy)
        {
            this.priceIcon.spriteName = "FriendBounsDiamond1";
        }
        else if (giftPayType == ssGiftPackageCfg.GiftPayType.GiftPayType_LuckyPoint)
        {
            this.priceIcon.spriteName = "Thing10000007";
        }
        this.priceIcon.MakePixelPerfect();
        // Scales the icon down to 0.375 of its pixel-perfect size.
        this.priceIcon.transform.localScale = Vector3.Scale(new Vector3(0.375f, 0.375f, 1f), this.priceIcon.transform.localScale);
        // The price tag always shows the original price; any discounted price appears only in the
        // discount badge.
        this.priceTag.text = originalPrice.ToString();
        // A type 3 or type 4 package whose limit is used up gets a grey, disabled button, and its
        // discount and return badges are hidden again.
        if ((this.item.stControlInfo.bType == 3 || this.item.stControlInfo.bType == 4) && ssGiftPackageCfg.IsLimitNumUsedOut(this.item.dwGiftID))
        {
            this.buyBackground.spriteName = "GarageShop_BtnGrey";
            this.buyButton.GetComponent<UIButton>().isEnabled = false;
            NGUITools.SetActive(this.discount, false);
            NGUITools.SetActive(this.fundReturn, false);
            this.buyButton.SetCurrent(1);
        }
        else
        {
            this.buyButton.SetCurrent(0);
        }
    }

    private void HideObjects()
    {
        GameObject[] array = this.hidden;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject go = array[i];
            NGUITools.SetActive(go, false);
        }
    }
}
