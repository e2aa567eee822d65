/*
 * Fills one result cell for an award. Init asks ssUtil.GetAwardTypeAndCount for the icon name,
 * award type, model type and count, then picks an atlas and scale per model type, routing gems and
 * custom items to their own child objects. Helper methods add the car class badge, the gem frame
 * colour and quality badge, and the car level tag. Finally the description label shows a localized
 * name for cars, vehicle fragments and racers and a count string for everything else.
 */
using UnityEngine;
using Protocol;
using SSRes;

public class ItemBuyGiftResult : MonoBehaviour
{
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGem;
    public UIAtlas m_AtlasPVPSkill;
    public UIAtlas m_AtlasFireSeed;
    public UIAtlas m_AtlasIDCurrency;
    public UISprite m_Icon;
    public UILabel m_Desc;
    public UISprite m_CarClass;
    public GameObject m_goSkillMask;
    public GameObject m_goGem;
    public UISprite m_GemIcon;
    public GameObject m_goMaxRefit;
    public GameObject m_goQuality;
    public UILabel m_labelQualityLevel;
    public GameObject m_goBestItem;
    public GameObject m_goDwItem;
    public Transform LevelTrans;
    public UILabel LevelLabel;

    public void Init(Protocol.AwardInfo award, int index)
    {
        // The object name carries the index; best items are renamed to index − 10000, so index 3
        // becomes "-9997".
        name = index.ToString();
        // Every optional piece is hidden first so that only the branch taken below turns on its
        // own parts.
        m_goGem.SetActiveRecursively(false);
        m_CarClass.gameObject.SetActiveRecursively(false);
        m_goMaxRefit.SetActiveRecursively(false);
        m_goBestItem.SetActiveRecursively(false);
        m_goDwItem.SetActiveRecursively(false);

        ENMAWARDCONTENTTYPE iAwardType;
        THINGTYPE iModelType;
        int iCount;

        string icon = ssUtil.GetAwardTypeAndCount(award, out iCount, out iAwardType, out iModelType);
        // With a null icon the visual setup is skipped, but the level, mask and description steps
        // below still run on the returned types.
        if (icon != null)
        {
            switch (iAwardType)
            {
                case ENMAWARDCONTENTTYPE.ENMAWARD_ITEM:
                    // Best-item status is checked by item ID against ssGiftPackageCfg before the
                    // model type is looked at, so any model type can get the best-item marker.
                    uint itemId = award.stContent.stItemValue.dwItemID;
                    if (ssGiftPackageCfg.IsBestItem(itemId))
                    {
                        m_goBestItem.SetActiveRecursively(true);
                        name = (index - 10000).ToString();
                    }
                    switch (iModelType)
                    {
                        case THINGTYPE.TT_THING:
                            if (irPVPSkillData.IsSkillFrag(itemId))
                            {
                                m_Icon.atlas = m_AtlasPVPSkill;
                                m_Icon.spriteName = icon;
                                // MakePixelPerfect restores the sprite's native size and the
                                // following scale multiplies it; 0.7 turns a 100-pixel icon into
                                // 70.
                                m_Icon.MakePixelPerfect();
                                m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.7f, 0.7f, 1), m_Icon.transform.localScale);
                                m_goSkillMask.SetActiveRecursively(true);
                            }
                            else if (itemId == 10000104u || itemId == 10000105u || itemId == 10000109u)
                            {
                                // These three item IDs use the currency atlas at 0.87 scale
                                // instead of the thing atlas.
                                m_Icon.atlas = m_AtlasIDCurrency;
                                m_Icon.spriteName = icon;
                                m_Icon.MakePixelPerfect();
                                m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.87f, 0.87f, 1), m_Icon.transform.localScale);
                            }
                            else
                            {
                                m_Icon.atlas = m_AtlasThing;
                                m_Icon.spriteName = icon;
                                m_Icon.MakePixelPerfect();

                                // Within the thing atlas, one ID gets 0.87, one keeps native size
                                // and all others are halved.
                                if (itemId == 10000102u)
                                {
                                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.87f, 0.87f, 1), m_Icon.transform.localScale);
                                }
                                else if (itemId == 10000014u)
                                {
                                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1), m_Icon.transform.localScale);
                                }
                                else
                                {
                                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), m_Icon.transform.localScale);
                                }
                            }
                            break;
                        case THINGTYPE.TT_PET:
                            m_Icon.atlas = m_AtlasThing;
                            m_Icon.spriteName = icon;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.TT_RACER:
                            m_Icon.atlas = m_AtlasRacer;
                            m_Icon.spriteName = icon;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.TT_CAR:
                            // Cars keep native size; the class badge and max-refit marker are
                            // added instead.
                            m_Icon.atlas = m_AtlasCar;
                            m_Icon.spriteName = icon;
                            m_Icon.MakePixelPerfect();
                            RefreshCarClass(award.stContent.stItemValue);
                            bool bMaxRefit = ssVehicleInfo.IsVehicleMaxRefit(award.stContent.stItemValue);
                            m_goMaxRefit.SetActiveRecursively(bMaxRefit);
                            break;
                        case THINGTYPE.TT_VEHICLE_FRAG:
                            m_Icon.atlas = m_AtlasCar;
                            m_Icon.spriteName = icon;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_Icon.transform.localScale);
                            break;

                        case THINGTYPE.TT_SEED_LOW:
                        // Both fire-seed tiers share the fire-seed atlas at native size.
                        case THINGTYPE.TT_SEED_HIGH:
                            m_Icon.atlas = m_AtlasFireSeed;
                            m_Icon.spriteName = icon;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.TT_GEM_START:
                        case THINGTYPE.TT_GEM_SKILL:
                        case THINGTYPE.TT_GEM_ATTRIBUTE:
                        case THINGTYPE.TT_GEM_END:
                            // Gems hide the main icon and draw through m_GemIcon inside m_goGem,
                            // whose frame colour RefreshGemQuality then sets.
                            m_Icon.gameObject.SetActiveRecursively(false);
                            m_GemIcon.spriteName = icon;
                            m_GemIcon.MakePixelPerfect();
                            m_GemIcon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_GemIcon.transform.localScale);
                            m_goGem.SetActiveRecursively(true);
                            RefreshGemQuality(iModelType, award);
                            break;
                        case THINGTYPE.TT_CUSTOMCARINFO:
                            // Custom car info shows through the dwItem child, initialised with 1
                            // as its second argument, where the other custom types below pass 0.
                            m_Icon.gameObject.SetActiveRecursively(false);
                            m_goDwItem.SetActiveRecursively(true);
                            dwItem DwItemScript = m_goDwItem.GetComponent<dwItem>();
                            if (null != DwItemScript)
                            {
                                DwItemScript.InitItem(award, 1, false, false, false);
                            }
                            break;

                        case THINGTYPE.TT_CUSTOMTAG:
                        case THINGTYPE.TT_CUSTOMBODY:
                        case THINGTYPE.TT_CUSTOMCOLOR:
                        case THINGTYPE.TT_CUSTOMNEON:
                        case THINGTYPE.TT_CUSTOMWING:

                            m_Icon.gameObject.SetActiveRecursively(false);
                            m_goDwItem.SetActiveRecursively(true);
                            dwItem DwItemScript2 = m_goDwItem.GetComponent<dwItem>();
                            if (null != DwItemScript2)
                            {
                                DwItemScript2.InitItem(award, 0, false, false, false);
                            }
                            break;
                    }
                    break;
                case ENMAWARDCONTENTTYPE.ENMAWARD_CASH:
                case ENMAWARDCONTENTTYPE.ENMAWARD_MONEY:
                case ENMAWARDCONTENTTYPE.ENMAWARD_EXPERIENCE:
                // Cash, money, experience and any unlisted award type all use the thing atlas at
                // native size.
                default:
                    m_Icon.atlas = m_AtlasThing;
                    m_Icon.spriteName = icon;
                    m_Icon.MakePixelPerfect();
                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1), m_Icon.transform.localScale);
                    break;
            }
        }

        // The level tag is hidden by default and only FillLevelInfo can show it, and only for car
        // items.
        ssUtil.SetObjActive(LevelTrans,false);
        if (iAwardType == ENMAWARDCONTENTTYPE.ENMAWARD_ITEM && iModelType == THINGTYPE.TT_CAR)
        {
            FillLevelInfo(award.stContent.stItemValue);
        }

        // This decides the mask's final state for every award type, overriding whatever the switch
        // set.
        if (iModelType == THINGTYPE.TT_THING && irPVPSkillData.IsSkillFrag(award.stContent.stItemValue.dwItemID))
        {
            m_goSkillMask.SetActiveRecursively(true);
        }
        else
        {
            m_goSkillMask.SetActiveRecursively(false);
        }

        // Names come from the localization keys "Racer_Name_" or "Thing_Name_" plus the item ID;
        // non-item awards keep an empty name.
        string strNameDesc = string.Empty;
        if (iAwardType == ENMAWARDCONTENTTYPE.ENMAWARD_ITEM)
        {
            uint itemId = award.stContent.stItemValue.dwItemID;
            if (iModelType == THINGTYPE.TT_RACER)
            {
                strNameDesc = Localization.instance.Get("Racer_Name_" + itemId);
            }
            else
            {
                strNameDesc = Localization.instance.Get("Thing_Name_" + itemId);
            }
        }

        // Count text defaults to the helper's count; item and die containers use iItemValue
        // instead (iItemValue 5 gives "x5"), reward containers show nothing, and other containers
        // keep the default.
        string strCountDesc = "x" + iCount.ToString();
        if (iAwardType == ENMAWARDCONTENTTYPE.ENMAWARD_ITEM)
        {
            byte containerType = award.stContent.stItemValue.bItemType;
            int iItemValue = award.stContent.stItemValue.iItemValue;
            if (containerType == (byte)EM_ItemContainerType.ITEM_CONTAINER_ITEM)
            {
                strCountDesc = "x" + iItemValue;
            }
            else if (containerType == (byte)EM_ItemContainerType.ITEM_CONTAINER_DIE)
            {
                strCountDesc = "x" + iItemValue;
            }
            else if (containerType == (byte)EM_ItemContainerType.ITEM_CONTAINER_RWD)
            {
                strCountDesc = string.Empty;
            }
        }

        // Only these three model types show the name; every other award shows the count string,
        // which may be empty.
        if (iModelType == THINGTYPE.TT_CAR || iModelType == THINGTYPE.TT_VEHICLE_FRAG ||
            iModelType == THINGTYPE.TT_RACER)
        {
            m_Desc.text = strNameDesc;
        }
        else
        {
            m_Desc.text = strCountDesc;
        }

    }

    private void FillLevelInfo(Protocol.ItemValueInfo info)
    {
        // The level tag appears only for items ssUtil.IsTCar accepts that are not max-refit and
        // have a positive iExtraPara2; iExtraPara2 of 7 shows "Lv.7".
        if (info!=null &&ssUtil.IsTCar(info.dwItemID)
             && !ssVehicleInfo.IsVehicleMaxRefit(info)
             && info.iExtraPara2>0)
        {
            ssUtil.SetObjActive(LevelTrans, true);
            if (LevelLabel != null)
            {
                LevelLabel.text = "Lv." + info.iExtraPara2;
            }
        }
    }

    void RefreshGemQuality(THINGTYPE itemType, Protocol.AwardInfo award)
    {
        // The quality badge starts hidden and is shown only when a start-type gem yields non-empty
        // extra-level text.
        m_goQuality.SetActiveRecursively(false);
        switch (itemType)
        {
            case THINGTYPE.TT_GEM_START:
                // The (byte) cast keeps only the low eight bits of iExtraPara1; a quality of 0
                // still colours the frame but shows no badge.
                byte iQuality = (byte)(award.stContent.stItemValue.iExtraPara1);
                ssUtil.SetFrameworkColor(m_goGem.transform, iQuality);
                if (iQuality > 0)
                {
                    m_labelQualityLevel.text = GemsDataManager.Instance.GetQualityExtraLevel(iQuality);
                    if (m_labelQualityLevel.text.Length > 0)
                    {
                        m_goQuality.SetActiveRecursively(true);
                    }
                }
                break;

            case THINGTYPE.TT_GEM_SKILL:
            case THINGTYPE.TT_GEM_ATTRIBUTE:
                // Skill and attribute gems take their quality from resource data by item ID
                // instead; TT_GEM_END matches no case, so its frame colour is left as it was.
                byte res_quality = GemsDataManager.Instance.GetResourceQuality(award.stContent.stItemValue.dwItemID);
                ssUtil.SetFrameworkColor(m_goGem.transform, res_quality);
                break;
        }
    }

    void RefreshCarClass(Protocol.ItemValueInfo itemInfo)
    {
        // Class data is looked up by the ID from ssVehicleInfo.GetActualVehicleID; if the profile
        // has no entry, the badge stays hidden as Init left it.
        uint id = ssVehicleInfo.GetActualVehicleID(itemInfo);
        SSRes.VehicleParam carParam = null;

        if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(id, out carParam))
        {
            sbyte carClass = carParam.chRate;
            VEHICLE_TYPE carType = (VEHICLE_TYPE)carParam.bVehicleType;

            // The badge sprite is "FriendClass" plus the rate, with R or T inserted for racer and
            // taxi types: a rate 3 racer gives "FriendClassR3".
            string spriteName = "FriendClass" + carClass;
            if (carType == VEHICLE_TYPE.ENM_VEHICLE_TYPE_RACER)
            {
                spriteName = "FriendClassR" + carClass;
            }
            else if (carType == VEHICLE_TYPE.ENM_VEHICLE_TYPE_TAXI)
            {
                spriteName = "FriendClassT" + carClass;
            }

            m_CarClass.gameObject.SetActiveRecursively(true);
            m_CarClass.gameObject.GetComponent<UISprite>().spriteName = spriteName;
        }
    }
}
