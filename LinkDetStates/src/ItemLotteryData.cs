/*
 * Draws one lottery card for an award: the face, an icon chosen by award and thing type, a count
 * or title label, expiry text, a car class badge, a level badge and a gem quality frame.
 * FillAwardItem and FillAwardResultItem both run _FillBaseData and differ only in whether
 * resultEff shows. ShowItemFront and ShowItemBack switch the same child objects on or off and swap
 * the background sprite. _FillBaseData picks one of the atlas fields for each thing type, so the
 * atlas fields need assigning.
 */
using UnityEngine;
using Protocol;

public class ItemLotteryData : MonoBehaviour
{
    public UIAtlas m_AtlasCar      = null;
    public UIAtlas m_AtlasRacer    = null;
    public UIAtlas m_AtlasThing    = null;
    public UIAtlas m_AtlasGem      = null;
    public UIAtlas m_AtlasPVPSkill = null;
    public UIAtlas m_AtlasFireSeed = null;
	public UIAtlas m_AtlasWeapon   = null;

    /// <summary>
    /// Cleared to zero by Reset; the prefab argument is not read.
    /// </summary>
    public Vector3 m_storedPos = Vector3.zero;
    public GameObject m_goSkillMask = null;
    public GameObject MaxRefitObj = null;
    public GameObject GemFramework = null;

    public Transform LevelTrans;
    public UILabel LevelLabel;
    public UILabel lb;
    public UISprite m_Thing;
    public UISprite uiSprite_backImg;
    public GameObject resultEff;
    public UILabel AwardTimeLabel;
    public GameObject m_objCarClass;

    void OnEnable()
    {
        // Any UIPanel found on the card is destroyed each time it is enabled.
        UIPanel _panel= this.GetComponent<UIPanel>();
        if (_panel!=null)
        {
            NGUITools.Destroy(_panel);
        }
    }

    public void Reset(GameObject prefab)
    {
        m_storedPos = Vector3.zero;
    }

    public void ShowItemFront()
    {
        // LevelTrans is turned on here whether or not FillLevelInfo found a level to show.
        lb.gameObject.SetActiveRecursively(true);
        m_Thing.gameObject.SetActiveRecursively(true);
        m_objCarClass.SetActiveRecursively(true);
        AwardTimeLabel.gameObject.SetActiveRecursively(true);
        uiSprite_backImg.spriteName = "LotteryCardFront";
        m_goSkillMask.SetActiveRecursively(true);
        if(MaxRefitObj)
        {
            MaxRefitObj.SetActiveRecursively(true);
        }
        ssUtil.SetObjActive(LevelTrans, true);
    }

    public void ShowItemBack()
    {
        lb.gameObject.SetActiveRecursively(false);
        m_Thing.gameObject.SetActiveRecursively(false);
        m_objCarClass.SetActiveRecursively(false);
        AwardTimeLabel.gameObject.SetActiveRecursively(false);
        uiSprite_backImg.spriteName = "LotteryCardBack";
        m_goSkillMask.SetActiveRecursively(false);
        if (MaxRefitObj)
        {
            MaxRefitObj.SetActiveRecursively(false);
        }
        ssUtil.SetObjActive(LevelTrans, false);
    }
    /// <summary>
    /// Non-item awards use the key "Thing_Name_1000000" plus the content type, so type 2 gives
    /// "Thing_Name_10000002". Items use "Thing_Name_" plus the item ID.
    /// </summary>
    private string _GetAwardName(AwardInfo award)
    {
        string name = Localization.instance.Get("Thing_Name_1000000" + award.bContentType);

        if (award.bContentType == (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
        {
            uint iDwItemID = award.stContent.stItemValue.dwItemID;
            name = Localization.instance.Get("Thing_Name_" + iDwItemID);
        }
        return name;
    }

    private void _FillBaseData(AwardInfo fillData)
    {
        // The gem frame starts hidden and is shown again only for blue, cleavage or purple gems.
        if(GemFramework)
        {
            GemFramework.SetActiveRecursively(false);
        }

        AwardInfo data = fillData;
        ENMAWARDCONTENTTYPE oOutType;
        SSRes.THINGTYPE eCarOut;
        int OutCount;
        // Returns the sprite name and outputs the count, content type and thing type. A null name
        // skips the icon setup, but the labels and badges below are still filled.
        string fileName = ssUtil.GetAwardTypeAndCount(data, out OutCount, out oOutType, out eCarOut);

        if (fileName != null)
        {
            switch (oOutType)
            {
                // Item awards choose the atlas and scale by thing type; a thing type not listed
                // leaves the icon unchanged.
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                    switch (eCarOut)
                    {
                        case SSRes.THINGTYPE.THING_PVPSKILL:
                            // PVP skill fragments come from the skill atlas, and other PVP skill
                            // things from the general thing atlas.
                            if (irPVPSkillData.IsSkillFrag(data.stContent.stItemValue.dwItemID))
                            {
                                m_Thing.atlas = m_AtlasPVPSkill;
                            }
                            else
                            {
                                m_Thing.atlas = m_AtlasThing;
                            }
                            m_Thing.spriteName = fileName;
                            // MakePixelPerfect resets the icon to its native size, so each scale
                            // factor below applies to the native size and not to the previous
                            // card's scale.
                            m_Thing.MakePixelPerfect();
                            if (data.stContent.stItemValue.dwItemID == (uint)SSRes.CHALLENGE_TROPHY_RES_ID.CHALLENGE_TROPHY_SMALL)
                            {
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.80f, 0.80f, 1f), m_Thing.transform.localScale);
                            }
                            else if (data.stContent.stItemValue.dwItemID == (uint)SSRes.LUCKTPOINT_RES_ID.LUCKTPOINT_RES_SMALL)
                            {
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.80f, 0.80f, 1f), m_Thing.transform.localScale);
                            }
                            else if (data.stContent.stItemValue.dwItemID == (uint)SSRes.STAMINA_RES_ID.STAMINA_RES_SMALL)        // 体力换成体力瓶icon
                            {
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(1.0f, 1.0f, 1f), m_Thing.transform.localScale);
                            }
                            else
                            {
                                // Other PVP skill items are drawn at 60% of native size.
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                            }
                            break;
                        case SSRes.THINGTYPE.THING_COST:
                            m_Thing.atlas = m_AtlasThing;
                            m_Thing.spriteName = fileName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                            break;
                        case SSRes.THINGTYPE.THING_RACE:
                            m_Thing.atlas = m_AtlasRacer;
                            m_Thing.spriteName = fileName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Thing.transform.localScale);
                            break;
                        case SSRes.THINGTYPE.THING_CAR:
                            // Cars are left at native size.
                            m_Thing.atlas = m_AtlasCar;
                            m_Thing.spriteName = fileName;
                            m_Thing.MakePixelPerfect();							
							break;
						case SSRes.THINGTYPE.THING_WEAPON:
							m_Thing.atlas = m_AtlasWeapon;
							m_Thing.spriteName = fileName;
							m_Thing.MakePixelPerfect();
							m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Thing.transform.localScale);
							break;
                        case SSRes.THINGTYPE.THING_FIRESEED:
                        case SSRes.THINGTYPE.THING_TIMELIMITPROP:
                            m_Thing.atlas = m_AtlasFireSeed;
                            m_Thing.spriteName = fileName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Thing.transform.localScale);
                            break;
                        case SSRes.THINGTYPE.THING_GEM_BLUE:
                        case SSRes.THINGTYPE.THING_GEM_CLEVEAGE:
                        case SSRes.THINGTYPE.THING_GEM_PURPLE:
                        case SSRes.THINGTYPE.THING_GEM_SLIVER:
                            m_Thing.atlas = m_AtlasGem;
                            m_Thing.spriteName = fileName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Thing.transform.localScale);

                            // Silver gems get no frame. Blue gems take their quality from
                            // iExtraPara1, while cleavage and purple gems look theirs up by item
                            // ID.
                            if (eCarOut != SSRes.THINGTYPE.THING_GEM_SLIVER && GemFramework)
                            {
                                GemFramework.SetActiveRecursively(true);
                                if (eCarOut == SSRes.THINGTYPE.THING_GEM_BLUE)
                                {
                                    SetGemFrameworkColor(GemFramework, (byte)data.stContent.stItemValue.iExtraPara1);
                                }
                                else if(eCarOut == SSRes.THINGTYPE.THING_GEM_CLEVEAGE || eCarOut == SSRes.THINGTYPE.THING_GEM_PURPLE)
                                {
                                    byte quality = GemsDataManager.Instance.GetResourceQuality(data.stContent.stItemValue.dwItemID);
                                    SetGemFrameworkColor(GemFramework, quality);
                                }
                            }
                            break;
                    }
                    break;
                default:
                    m_Thing.atlas = m_AtlasThing;
                    m_Thing.spriteName = fileName;
                    m_Thing.MakePixelPerfect();
                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Thing.transform.localScale);
                    break;
            }
        }

        // The skill mask shows only for PVP skill fragments and is hidden for every other award.
        if(eCarOut == SSRes.THINGTYPE.THING_PVPSKILL && irPVPSkillData.IsSkillFrag(data.stContent.stItemValue.dwItemID))
        {
            m_goSkillMask.SetActiveRecursively(true);
        }
        else
        {
            m_goSkillMask.SetActiveRecursively(false);
        }

        string AwardTitle = string.Empty;
        // Racers take their title from the Racer_Name_ key and other items from Thing_Name_;
        // non-item awards have no title.
        if (oOutType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
        {
            uint iDwItemID = data.stContent.stItemValue.dwItemID;
                                    
            if (eCarOut == SSRes.THINGTYPE.THING_RACE)
            {
               AwardTitle = Localization.instance.Get("Racer_Name_" + iDwItemID);
            }
            else
            {
                AwardTitle = Localization.instance.Get("Thing_Name_" + iDwItemID);
            }
        }

        string timeString = string.Empty;
        // The default count label is "x" plus OutCount, so 3 gives "x3". The count-type items
        // below show iItemValue instead, and time-limited items show expiry text with an empty
        // count.
        string awardCountString = "x" + OutCount.ToString();
        
        if (oOutType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
        {
            
            byte bType = data.stContent.stItemValue.bItemType;
            int iItemValue = data.stContent.stItemValue.iItemValue;

            if (bType == (byte)THING_TIMEHAVE_TYPE.THING_TIME_HAVE_THING_NUM_TYPE)
            {
                awardCountString = "x" + iItemValue.ToString();
            }
            else if (bType == (byte)THING_TIMEHAVE_TYPE.THING_TIME_HAVE_VIHICLE_NUM_TYPE)
            {
                awardCountString = "x" + iItemValue.ToString();
            }
            else if (bType == (byte)THING_TIMEHAVE_TYPE.THING_TIME_HAVE_TIMELIMT_TIME_TYPE)
            {
                awardCountString = string.Empty;
                timeString = ssUtil.GetExpireStringEx(iItemValue);
            }
        }

        AwardTimeLabel.text = timeString;
        // Cars, weapons and racers show their title instead of a count.
        if (eCarOut == SSRes.THINGTYPE.THING_CAR || eCarOut == SSRes.THINGTYPE.THING_WEAPON || eCarOut == SSRes.THINGTYPE.THING_RACE)
        {
            lb.text = AwardTitle;
        }
        else
        {
            lb.text = awardCountString;
        }

        bool bFillRefitMark = false;
        // The class badge stays hidden unless the car's actual vehicle ID is found in the player
        // profile's vehicle data.
        m_objCarClass.SetActiveRecursively(false);
        if (eCarOut == SSRes.THINGTYPE.THING_CAR)
        {
            ItemValueInfo info = data.stContent.stItemValue;
            uint actualVehicleID = ssVehicleInfo.GetActualVehicleID(info);
            SSRes.VehicleParam vehicleData = null;
            if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(actualVehicleID, out vehicleData))
            {
                sbyte _Rate = vehicleData.chRate;
                VEHICLE_TYPE eCarType = (VEHICLE_TYPE)vehicleData.bVehicleType;
                // The badge name is "FriendClass" plus the rate, with an R or T inserted for those
                // vehicle types, so rate 3 of type T gives "FriendClassT3".
                string _IconName = "FriendClass" + _Rate;
                if (eCarType == VEHICLE_TYPE.VEHICLE_TYPE_R)
                {
                    _IconName = "FriendClassR" + _Rate;
                }
                else if (eCarType == VEHICLE_TYPE.VEHICLE_TYPE_T)
                {
                    _IconName = "FriendClassT" + _Rate;
                }
                m_objCarClass.SetActiveRecursively(true);
                UISprite _Sprite = m_objCarClass.GetComponent<UISprite>();
                if (_Sprite != null)
                {
                    _Sprite.spriteName = _IconName;
                }


                // The max-refit mark can only be set for cars found in the vehicle data;
                // everything else clears it below.
                bFillRefitMark = ssVehicleInfo.IsVehicleMaxRefit(info);
            }
        }

        if (MaxRefitObj != null)
        {
            MaxRefitObj.SetActiveRecursively(bFillRefitMark);
        }

        // The level badge is hidden first and shown again only by FillLevelInfo for item cars.
        ssUtil.SetObjActive(LevelTrans, false);
        if ((oOutType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM) && (eCarOut == SSRes.THINGTYPE.THING_CAR))
        {
            FillLevelInfo(data.stContent.stItemValue);
        }
    }

    private void FillLevelInfo(ItemValueInfo info)
    {
        // The level shows only for T cars not at max refit with a positive iExtraPara2, so 12
        // gives "Lv.12".
        if (info != null 
            && ssUtil.IsTCar(info.dwItemID)
            && !ssVehicleInfo.IsVehicleMaxRefit(info)
            && info.iExtraPara2 > 0)
        {
            ssUtil.SetObjActive(LevelTrans, true);
            if (LevelLabel != null)
            {
                LevelLabel.text = "Lv." + info.iExtraPara2;
            }
        }
    }


    /// <summary>
    /// 填充基本数据
    /// </summary>
    public void FillAwardResultItem(AwardInfo awardResultData)
    {
        _FillBaseData(awardResultData);

        // The card is filled first, then the result effect is shown; FillAwardItem hides it
        // instead.
        resultEff.SetActiveRecursively(true);
    }



    /// <summary>
    /// 填充基本数据
    /// </summary>
    public void FillAwardItem(AwardInfo awardData)
    {
        _FillBaseData(awardData);
        resultEff.SetActiveRecursively(false);
    }

    /// <summary>
    /// 设置宝石背景框颜色
    /// </summary>
    private void SetGemFrameworkColor(GameObject GemFramewrok, byte quality)
    {
        // The children are found by name. If any child, sliced sprite or the GemsDataManager
        // instance is missing, the colors are left unchanged.
        Transform tBackGround = GemFramewrok.transform.FindChild("Background");
        Transform tFrameUp = GemFramewrok.transform.FindChild("FrameUp");
        Transform tFrameDown = GemFramewrok.transform.FindChild("FrameDown");

        if(tBackGround && tFrameUp && tFrameDown)
        {
            UISlicedSprite backGround = tBackGround.GetComponent<UISlicedSprite>();
            UISlicedSprite frameUp = tFrameUp.GetComponent<UISlicedSprite>();
            UISlicedSprite frameDown = tFrameDown.GetComponent<UISlicedSprite>();

            if(backGround && frameUp && frameDown && GemsDataManager.Instance != null)
            {
                backGround.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
                // Both frame halves share the FRAMEWORK color, while the background takes its own
                // color.
                frameUp.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
                frameDown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
            }
        }
    }
}
