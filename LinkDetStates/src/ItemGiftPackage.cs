/*
 * Drives one gift package entry in a shop list. Init stores the protocol config and package ID,
 * then Refresh draws the name, quality frame, limit flag, discount and return-back panels and the
 * price row once. Every refresh helper reads the shared m_giftCfg and m_GiftPackageID, and most
 * numbers come from static ssGiftPackageCfg lookups keyed by that ID. Once Init has set m_bInited,
 * Update re-evaluates only the boost marker each frame. The other panels keep their drawn state
 * until Init runs again.
 */
using UnityEngine;

public class ItemGiftPackage : MonoBehaviour
{
    public UILabel m_GiftName;
    public GameObject m_QualityBlue;
    public GameObject m_QualityGold;
    public GameObject m_QualityPurple;
    public GameObject m_goLimitDailyNum;
    public GameObject m_goLimitTime;
    public GameObject m_goLimitTotalNum;
    public GameObject m_goSecondKill;
    public GameObject m_ButtonBuy;
    public UILabel m_AlreadyBuy;
    public GameObject m_goPrice;
    public UILabel m_LabelCost;
    public UISprite m_CostIcon;
    public UISlicedSprite m_ButtonBuyBG;
    public GameObject m_goRetBack;
    public UILabel m_retBackNum;
    public UISprite m_goldIcon;
    public UISprite m_trophyIcon;
    public UISprite m_luckyPointIcon;
    public GameObject m_goDiscount;
    public UILabel m_labelDiscount;
    public UILabel m_discountPrice;
    public UILabel m_DailyNumLimit;
    public UILabel m_TotalNumLimit;
    public GameObject m_goBoost;

    [HideInInspector]
    public uint m_GiftPackageID;
    Protocol.STOneGiftPackageCfg m_giftCfg;

    /// <summary>
    /// Keeps Update from calling RefreshBoostInfo before Init has supplied a package ID.
    /// </summary>
    bool m_bInited = false;

    /// <summary>
    /// giftCfg must be non-null, because dwGiftID is read from it before Refresh makes any null
    /// check.
    /// </summary>
    public void Init(Protocol.STOneGiftPackageCfg giftCfg)
    {
        m_GiftPackageID = giftCfg.dwGiftID;
        m_giftCfg = giftCfg;
        m_bInited = true;

        Refresh();
    }

    // 刷新界面
    void Refresh()
    {
        // Names the object after the package ID, so ID 1203 gives an object named "1203".
        this.name = m_GiftPackageID.ToString();
        if (m_giftCfg != null)
        {
            // RefreshDiscountReturnBackInfo must run before RefreshPriceInfo. A sold-out package
            // has those panels hidden again in RefreshPriceInfo, and the reverse order would leave
            // them showing.
            RefreshName();
            RefreshQuality();
            RefreshVisibleFlag();
            RefreshDiscountReturnBackInfo();
            RefreshPriceInfo();
        }
        // The boost marker always starts hidden here. Update's RefreshBoostInfo turns it on in a
        // later frame if the boost is valid.
        m_goBoost.SetActiveRecursively(false);
    }

    // 刷新品质数据
    void RefreshQuality()
    {
        // All three frames are cleared first so at most one shows; a quality outside these three
        // values leaves none visible.
        m_QualityBlue.SetActiveRecursively(false);
        m_QualityPurple.SetActiveRecursively(false);
        m_QualityGold.SetActiveRecursively(false);
        Protocol.ENMGIFTQUALITYFLAG quality = ssGiftPackageCfg.GetGiftPackageQuality(m_GiftPackageID);

        if (quality == Protocol.ENMGIFTQUALITYFLAG.ENMQUALITY_FLAG_BLUE)
        {
            m_QualityBlue.SetActiveRecursively(true);
        }
        else if (quality == Protocol.ENMGIFTQUALITYFLAG.ENMQUALITY_FLAG_PURPLE)
        {
            m_QualityPurple.SetActiveRecursively(true);
        }
        else if (quality == Protocol.ENMGIFTQUALITYFLAG.ENMQUALITY_FLAG_GOLD)
        {
            m_QualityGold.SetActiveRecursively(true);
        }
    }

    //刷新限时、秒杀、限量、限购标签
    void RefreshVisibleFlag()
    {
        // All four flags are cleared first, so exactly one flag shows for a known limit type and
        // none for any other type.
        m_goLimitDailyNum.SetActiveRecursively(false);
        m_goLimitTime.SetActiveRecursively(false);
        m_goLimitTotalNum.SetActiveRecursively(false);
        m_goSecondKill.SetActiveRecursively(false);

        // Time-limited packages show only the time-limit flag.
        if (m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_TIME)
        {
            m_goLimitTime.SetActiveRecursively(true);
            return;
        }
        else if (m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_SECONDS)
        {
            m_goSecondKill.SetActiveRecursively(true);
        }
        else if (m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_TOTAL_NUM)
        {
            m_goLimitTotalNum.SetActiveRecursively(true);
            // The format receives limit, used and limit again, and the localized template decides
            // which of the three it shows. For example, a limit of 5 with 2 used gives {0}=5,
            // {1}=2, {2}=5.
            m_TotalNumLimit.text = string.Format(Localization.instance.Get("GiftTotalLimitNum"), ssGiftPackageCfg.GetLimitTotalNum(m_GiftPackageID), ssGiftPackageCfg.GetTotalNumUsed(m_GiftPackageID), ssGiftPackageCfg.GetLimitTotalNum(m_GiftPackageID));
            return;

        }
        else if (m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_DAILY_NUM)
        {
            m_goLimitDailyNum.SetActiveRecursively(true);
            // Same argument layout as the total limit, using the daily counts.
            m_DailyNumLimit.text = string.Format(Localization.instance.Get("GiftDailyLimitNum"), ssGiftPackageCfg.GetLimitDailyNum(m_GiftPackageID), ssGiftPackageCfg.GetDailyNumUsed(m_GiftPackageID), ssGiftPackageCfg.GetLimitDailyNum(m_GiftPackageID));
        }
        return;

    }

    // 刷新礼包价格信息
    void RefreshPriceInfo()
    {
        uint originCost = 0;
        float discountCost = 0;
        ssGiftPackageCfg.GiftPayType payType = ssGiftPackageCfg.GiftPayType.GiftPayType_Invalid;
        float discount = 1.0f;
        // Only originCost and payType are used here; the discounted values are fetched again and
        // shown by RefreshDiscountInfo.
        ssGiftPackageCfg.GetGiftCost(m_GiftPackageID, out originCost, out discountCost, out payType, out discount);

        // 根据支付类型，设置图片
        if (payType == ssGiftPackageCfg.GiftPayType.GiftPayType_Gold)
        {
            // The icon depends on the pay type; an invalid or unlisted type keeps the sprite name
            // the prefab already had.
            m_CostIcon.spriteName = "ThingGold";
        }
        else if (payType == ssGiftPackageCfg.GiftPayType.GiftPayType_Trophy)
        {
            m_CostIcon.spriteName = "FriendBounsDiamond1";
        }
        else if (payType == ssGiftPackageCfg.GiftPayType.GiftPayType_LuckyPoint)
        {
            m_CostIcon.spriteName = "Thing10000007";
        }
        // MakePixelPerfect resets the icon to its native size, and the next line shrinks it to 56%
        // of that. A 50x50 sprite ends at 28x28, and doing the scale first would be lost.
        m_CostIcon.MakePixelPerfect();
        m_CostIcon.transform.localScale = Vector3.Scale(new Vector3(0.56f, 0.56f, 1), m_CostIcon.transform.localScale);

        //价格
        m_LabelCost.text = originCost.ToString();

        // Only total-limited and daily-limited packages can be sold out; every other type hides
        // the already-bought label.
        if (m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_TOTAL_NUM ||
            m_giftCfg.stControlInfo.bType == (int)ssGiftPackageCfg.GiftLimitType.GIFT_LIMIT_DAILY_NUM)
        {
            // When sold out, the price and buy button are greyed or hidden, and the discount and
            // return panels turned on earlier are hidden too. m_AlreadyBuy is not touched on this
            // path, so it keeps its prefab state, while every other path hides it.
            if (ssGiftPackageCfg.IsLimitNumUsedOut(m_GiftPackageID))
            {
                m_goPrice.SetActiveRecursively(false);
                m_ButtonBuyBG.spriteName = "GarageShop_BtnGrey";
                m_ButtonBuy.GetComponent<UIButton>().isEnabled = false;

                m_goRetBack.SetActiveRecursively(false);
                m_goDiscount.SetActiveRecursively(false);
            }
            else
            {
                m_AlreadyBuy.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            m_AlreadyBuy.gameObject.SetActiveRecursively(false);
        }
    }

    // 刷新折扣和返还数据
    void RefreshDiscountReturnBackInfo()
    {
        // Both panels are reset, so a package with no buy flags, or only unknown flag types, shows
        // neither.
        m_goRetBack.SetActiveRecursively(false);
        m_goDiscount.SetActiveRecursively(false);

        // Reads the first bBuyFlagNum entries of astBuyFlagInfo and skips null entries; a repeated
        // flag type just redraws the same panel.
        for (int i = 0; i < m_giftCfg.stGiftInfo.bBuyFlagNum; i++)
        {
            Protocol.STBuyFlagInfo buyFlagInfo = m_giftCfg.stGiftInfo.astBuyFlagInfo[i];
            if (buyFlagInfo != null)
            {
                if (buyFlagInfo.bType == (int)ssGiftPackageCfg.GiftBuyFlagType.GIFT_BUYFLAG_RETURNSAWARD)
                {
                    // The package count is passed so the shown return is multiplied by how many
                    // packages the gift bundles.
                    RefreshReturnBackInfo(buyFlagInfo.stGiftBuyFlagInfo.stRetAwardInfo, m_giftCfg.stGiftInfo.bPackageNum);
                }
                else if (buyFlagInfo.bType == (int)ssGiftPackageCfg.GiftBuyFlagType.GIFT_BUYFLAG_DISCOUNT)
                {
                    RefreshDiscountInfo();
                }
            }
        }
    }

    // 刷新折扣信息
    void RefreshDiscountInfo()
    {
        uint originCost = 0;
        float discountCost = 0;
        ssGiftPackageCfg.GiftPayType payType = ssGiftPackageCfg.GiftPayType.GiftPayType_Invalid;
        float discount = 1.0f;
        ssGiftPackageCfg.GetGiftCost(m_GiftPackageID, out originCost, out discountCost, out payType, out discount);

        // discount is a fraction of the original price, and the panel shows only below 1.0. For
        // example, 0.75 shows "7.5" and a discounted cost of 149.6 shows "150".
        if (discount < 1.0f)
        {
            m_goDiscount.SetActiveRecursively(true);
            m_labelDiscount.text = string.Format(Localization.instance.Get("GiftDiscount"), (discount * 10).ToString("F1"));
            m_discountPrice.text = discountCost.ToString("F0");
        }
    }

    // 刷新返回数据
    void RefreshReturnBackInfo(Protocol.AwardInfo award, int count)
    {
        // The panel is shown before the type is checked. An unlisted type, or an item that is not
        // the small lucky point, leaves it visible with no icon and the old number.
        m_goRetBack.SetActiveRecursively(true);

        m_goldIcon.gameObject.SetActiveRecursively(false);
        m_trophyIcon.gameObject.SetActiveRecursively(false);
        m_luckyPointIcon.gameObject.SetActiveRecursively(false);

        switch (award.bContentType)
        {
            case (byte)Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                {
                    m_goldIcon.gameObject.SetActiveRecursively(true);
                    // Per-package amount times package count, so 100 gold in a 3-package gift
                    // shows "300".
                    m_retBackNum.text = (award.stContent.dwGoldNum * count).ToString();
                }
                break;
            case (byte)Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY:
                {
                    m_trophyIcon.gameObject.SetActiveRecursively(true);
                    m_retBackNum.text = (award.stContent.dwTrophyNum * count).ToString();
                }
                break;
            case (byte)Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                {
                    uint resID = award.stContent.stItemValue.dwItemID;
                    var thing = ssPlayerProfile.Instance.GetThing(resID);
                    // Only the small lucky point resource gets an icon and number; a missing thing
                    // or any other item shows nothing inside the panel.
                    if (thing != null && thing.chType == (ushort)SSRes.THINGTYPE.THING_LUCKPOINT
                        && thing.iID == (uint)SSRes.LUCKTPOINT_RES_ID.LUCKTPOINT_RES_SMALL)
                    {
                        m_luckyPointIcon.gameObject.SetActiveRecursively(true);
                        m_retBackNum.text = (award.stContent.stItemValue.iItemValue * count).ToString();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called every frame from Update. The active check means SetActiveRecursively runs only when
    /// the boost state actually changes.
    /// </summary>
    void RefreshBoostInfo()
    {
        if (ssGiftPackageCfg.IsBoostValidated(m_GiftPackageID))
        {
            if (!m_goBoost.active)
            {
                m_goBoost.SetActiveRecursively(true);
            }
        }
        else
        {
            if (m_goBoost.active)
            {
                m_goBoost.SetActiveRecursively(false);
            }
        }
    }

    // 刷新名字数据
    void RefreshName()
    {
        if (m_giftCfg != null)
        {
            // Multi-package gifts use the GiftMulti template with the name and the count, for
            // example a count of 3; single packages show the bare name.
            if (m_giftCfg.stGiftInfo.bPackageNum > 1)
            {
                // szGiftName is a UTF-8 byte buffer converted to a string before formatting.
                m_GiftName.text = string.Format(Localization.instance.Get("GiftMulti"), StringUtility.UTF8BytesToString(ref m_giftCfg.szGiftName), m_giftCfg.stGiftInfo.bPackageNum);
            }
            else
            {
                m_GiftName.text = StringUtility.UTF8BytesToString(ref m_giftCfg.szGiftName);
            }
        }
    }

    void Update()
    {
        if (m_bInited == false)
        {
            return;
        }
        RefreshBoostInfo();
    }
}
