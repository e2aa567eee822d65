/*
 * Renders one award entry of a gift package: an icon, a count, a description, a background and a
 * boost tag. Init hides the optional overlays and gets the sprite name, count, award type and
 * thing type from ssUtil.GetAwardTypeAndCount. It then picks an atlas and scale per type, hands
 * parts and tank vehicles to a dwItem child, and shows gems through a separate icon with quality
 * and level. RefreshCarClass, RefreshGemQuality and FillLevelInfo add details during Init. After
 * Init sets m_bInited, Update calls RefreshBoostTag every frame to show or hide the boost tag.
 */
using System;
using Protocol;
using UnityEngine;

public class ItemGiftAwardInfo : MonoBehaviour
{
	/// <summary>
	/// Atlases chosen per award type; m_AtlasCar serves both vehicles and decorations.
	/// </summary>
	public UIAtlas		m_AtlasCar;
	public UIAtlas 		m_AtlasRacer;
	public UIAtlas 		m_AtlasThing;
	public UIAtlas 		m_AtlasGem;
	public UIAtlas      m_AtlasPVPSkill;
	public UIAtlas      m_AtlasFireSeed;
	public UIAtlas		m_AtlasIDCurrency;

    public UISprite    m_Thing = null;
	public UILabel     m_Num = null;
	public GameObject  m_goSkillMask = null;
	public UILabel     m_Desc = null;
	public GameObject  m_BlueBG = null;
	public GameObject  m_RedBG = null;
	public GameObject  m_goNumPrefix = null;
	
	public GameObject  m_goMaxRefit;
	public UISprite    m_CarClass;
	
	// gem
	public GameObject m_goGem = null;
	public UISprite   m_GemIcon = null;
	public UILabel    m_GemLevel = null;
    public UILabel    m_BoostTag = null;

    public GameObject m_goQuality;
    public UILabel m_labelQualityLevel;

    public UnityEngine.Transform LevelTrans = null;
    public UILabel               LevelLabel = null;

    public GameObject m_goDwItem;

	/// <summary>
	/// Gift ID and boost flag are kept from Init for RefreshBoostTag, which runs every frame.
	/// </summary>
	private UInt32   m_GiftID;
    private UInt32   m_boostItemFlag;
    /// <summary>
    /// Update does nothing until Init has run once.
    /// </summary>
    private bool m_bInited = false;

	public void Init(AwardInfo award, UInt32 boostItemFlag, bool bRandom, UInt32 giftID)
	{
		m_GiftID = giftID;
        m_boostItemFlag = boostItemFlag;
        m_bInited = true;
        // All optional overlays are hidden first, so a reused entry shows only what the current
        // award turns back on.
        m_BoostTag.gameObject.SetActiveRecursively(false);

        m_goSkillMask.SetActiveRecursively(false);
		m_goMaxRefit.SetActiveRecursively(false);
		m_CarClass.gameObject.SetActiveRecursively(false);
		m_goGem.SetActiveRecursively(false);
		m_GemLevel.gameObject.SetActiveRecursively(false);

        m_goDwItem.SetActiveRecursively(false);
	
        // AwardType and itemType are out parameters, so they hold values even when no resource
        // name comes back. The level, count and description steps below read them in both cases.
        ENMAWARDCONTENTTYPE AwardType;
		SSRes.THINGTYPE itemType;

        int cnt = 0;
		string resourceName = ssUtil.GetAwardTypeAndCount(award, out cnt, out AwardType, out itemType);
		// A null sprite name falls to the default icon at half scale.
		if (null != resourceName)
		{
			switch (AwardType)
			{
				case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
					UInt32 itemid = award.stContent.stItemValue.dwItemID;
					var thing = ssPlayerProfile.Instance.GetThing(itemid);
					switch (itemType)
					{
						case SSRes.THINGTYPE.THING_TYPE:
							// Skill fragments use the PVP skill atlas and turn on the skill mask
							// overlay.
							if(irPVPSkillData.IsSkillFrag(itemid))
							{
								m_Thing.atlas = m_AtlasPVPSkill;
								m_Thing.spriteName = resourceName;
                            	m_Thing.MakePixelPerfect();
                            	// Each factor multiplies the scale MakePixelPerfect just set, so
                            	// MakePixelPerfect must come first. For example, a 128x128 sprite
                            	// at 0.5 becomes 64x64.
                            	m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), m_Thing.transform.localScale);

								m_goSkillMask.SetActiveRecursively(true);
							}
							else if(itemid == 10000104
                                || itemid == 10000105
                                || itemid == 10000109)
							{
								// These three item IDs use the currency atlas at 0.6 scale.
								m_Thing.atlas = m_AtlasIDCurrency;
								m_Thing.spriteName = resourceName;
								m_Thing.MakePixelPerfect();
								m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), m_Thing.transform.localScale);
							}
							else
							{
								m_Thing.atlas = m_AtlasThing;
								m_Thing.spriteName = resourceName;
								m_Thing.MakePixelPerfect();
								
								// Within the general thing atlas, one ID gets 0.6, one keeps full
								// size and the rest get 0.5.
								if(itemid == 10000102)
								{
									m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), m_Thing.transform.localScale);
								}
								else if(itemid == 10000014)
								{
									m_Thing.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1), m_Thing.transform.localScale);
								}
								else
								{
									m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), m_Thing.transform.localScale);
								}
							}

							break;
						case SSRes.THINGTYPE.EXPRESSION_TYPE:
							m_Thing.atlas = m_AtlasThing;
							m_Thing.spriteName = resourceName;
							m_Thing.MakePixelPerfect();
							m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), m_Thing.transform.localScale);
							break;
						case SSRes.THINGTYPE.RACER_TYPE:
							m_Thing.atlas = m_AtlasRacer;
							m_Thing.spriteName = resourceName;
                            m_Thing.MakePixelPerfect();
							m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), m_Thing.transform.localScale);
							break;
						case SSRes.THINGTYPE.VEHICLE_TYPE:
							m_Thing.atlas = m_AtlasCar;
							m_Thing.spriteName = resourceName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_Thing.transform.localScale);
							
							// Vehicles also show the max-refit marker when ssVehicleInfo reports
							// max refit, plus a class badge from RefreshCarClass.
							bool bCarMaxRefit = ssVehicleInfo.IsVehicleMaxRefit(award.stContent.stItemValue);
							m_goMaxRefit.SetActiveRecursively(bCarMaxRefit);
							RefreshCarClass(award.stContent.stItemValue);
							break;
                        case SSRes.THINGTYPE.DECORATION_TYPE:
                            m_Thing.atlas = m_AtlasCar;
                            m_Thing.spriteName = resourceName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.56f, 0.56f, 1), m_Thing.transform.localScale);
                            break;
                        case SSRes.THINGTYPE.FIRESEED_TYPE:
                        case SSRes.THINGTYPE.FIRESINGLE_TYPE:
                            // Both fire seed types share one atlas at unchanged scale.
                            m_Thing.atlas = m_AtlasFireSeed;
                            m_Thing.spriteName = resourceName;
                            m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(1, 1, 1), m_Thing.transform.localScale);
                            break; 
						case SSRes.THINGTYPE.GEM_TYPE:
						case SSRes.THINGTYPE.GEMRESOURCE_TYPE:
						case SSRes.THINGTYPE.GEMRESOURCE_DIRECT_TYPE:
						case SSRes.THINGTYPE.GEMRESOURCE_ACCELERATE_TYPE:
							// Gems hide the main icon and use the separate gem icon; its atlas is
							// not changed here, only its sprite and scale.
							m_Thing.gameObject.SetActiveRecursively(false);
							
							m_GemIcon.spriteName = resourceName;
							m_GemIcon.MakePixelPerfect();
							m_GemIcon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_GemIcon.transform.localScale);
							m_goGem.SetActiveRecursively(true);
							
							// quality
							RefreshGemQuality(itemType, award);
							
							// level info
							if (itemType == SSRes.THINGTYPE.GEM_TYPE)
							{
								// Only GEM_TYPE shows a level, taken from iExtraPara2 and inserted
								// into the localized GiftGemLevel format.
								m_GemLevel.text = String.Format(Localization.instance.Get("GiftGemLevel"), award.stContent.stItemValue.iExtraPara2.ToString());
								m_GemLevel.gameObject.SetActiveRecursively(true);
							}
							break;
                        case SSRes.THINGTYPE.TANK_VEHICLE_TYPE:
							// Tank vehicles and the part types below hide the main icon and hand
							// the award to the dwItem child. The second InitItem argument is 1 for
							// tanks and 0 for parts; nothing is drawn if the child has no dwItem.
							m_Thing.gameObject.SetActiveRecursively(false);
							m_goDwItem.SetActiveRecursively(true);
                            dwItem NewItem1 = m_goDwItem.GetComponent<dwItem>();
                            if (null != NewItem1)
                            {
                                NewItem1.InitItem(award,1,false,false,false);                  
                            }
							break;
                        case SSRes.THINGTYPE.BODY_TYPE:
                        case SSRes.THINGTYPE.ENGINE_TYPE:
                        case SSRes.THINGTYPE.CHASSIS_TYPE:
                        case SSRes.THINGTYPE.WHEEL_TYPE:
                        case SSRes.THINGTYPE.WPN_TYPE:
							m_Thing.gameObject.SetActiveRecursively(false);
							m_goDwItem.SetActiveRecursively(true);
                            dwItem NewItem = m_goDwItem.GetComponent<dwItem>();
                            if (null != NewItem)
                            {
                                NewItem.InitItem(award, 0,false,false,false);
                            }
							break;	
					}						
					break;
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_FRIENDVAL:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_PURCHASE_STAMINA:
                default:
                    // Gold, friend value, trophy, stamina and any other non-item type share the
                    // thing atlas at 0.6.
                    m_Thing.atlas = m_AtlasThing;
                    m_Thing.spriteName = resourceName;
                    m_Thing.MakePixelPerfect();
                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), m_Thing.transform.localScale);
					break;
			}
		}
		else
		{
			m_Thing.atlas = m_AtlasThing;
            m_Thing.spriteName = "DefaultThingIcon";
            m_Thing.MakePixelPerfect();
            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), m_Thing.transform.localScale);
		}

        // change fan & ren level label
        ssUtil.SetObjActive(LevelTrans, false);
        // The level label is hidden first; only vehicle items can turn it back on through
        // FillLevelInfo.
        if ((ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM == AwardType)
            && (SSRes.THINGTYPE.VEHICLE_TYPE == itemType))
        {
            FillLevelInfo(award.stContent.stItemValue);
        }

        // The count shows only when above 1; a count of 1 or 0 hides both the number and its
        // prefix.
        if (cnt > 1)
        {
            m_Num.text = cnt.ToString();
        }
        else
        {
            m_Num.gameObject.SetActiveRecursively(false);
            m_goNumPrefix.SetActiveRecursively(false);
        }

        m_BlueBG.SetActiveRecursively(false);
        m_RedBG.SetActiveRecursively(false);

        // bRandom picks the blue background, otherwise red, so exactly one is active.
        if ( bRandom )
        {
            m_BlueBG.SetActiveRecursively(true);
        }
        else
        {
            m_RedBG.SetActiveRecursively(true);
        }

        // Item names use a localization key built from the item ID: Racer_Name_ for racers and
        // Thing_Name_ for everything else, so item 42 gives Thing_Name_42. Friend value, stamina
        // and other types leave m_Desc unchanged.
        if (AwardType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
		{
			UInt32 itemid = award.stContent.stItemValue.dwItemID;			
			if (itemType == SSRes.THINGTYPE.RACER_TYPE)
			{
				m_Desc.text = Localization.instance.Get("Racer_Name_" + itemid);
			}
			else
			{
				m_Desc.text = Localization.instance.Get("Thing_Name_" + itemid);
			}
		}
		else if (AwardType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD)
		{
            m_Desc.text = Localization.instance.Get("Gold");
        }
		else if (AwardType == ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TROPHY)
		{
			m_Desc.text = Localization.instance.Get("Trophy");
		}
        else if (AwardType == ENMAWARDCONTENTTYPE._ENMAWARDCONTENTTYPE_TIRE)
        {
            m_Desc.text = Localization.instance.Get("EACT_TIRE_AwardName");
        }
    }

    void FillLevelInfo(ItemValueInfo info)
    {
        if (null != info)
        {
            // Shows Lv.N only for a car that ssUtil.IsTCar accepts, that is not at max refit, and
            // that has iExtraPara2 above 0; for example, iExtraPara2 = 3 shows Lv.3. In every
            // other case the label stays hidden as Init left it.
            if (ssUtil.IsTCar(info.dwItemID))
            {
                if (!ssVehicleInfo.IsVehicleMaxRefit(info))
                {
                    if (info.iExtraPara2 > 0)
                    {
                        ssUtil.SetObjActive(LevelTrans, true);

                        if (null != LevelLabel)
                        {
                            LevelLabel.text = "Lv." + info.iExtraPara2;
                        }
                    }
                }
            }
        }
    }

	void RefreshCarClass(ItemValueInfo itemInfo)
	{
		// The badge sprite name is the rate appended to a prefix chosen by vehicle type:
		// FriendClass by default, FriendClassR for sports and FriendClassT for tanks. A tank with
		// rate 4 therefore uses FriendClassT4. Without a profile entry for the vehicle ID, the
		// badge stays hidden.
		UInt32 vehicleID = ssVehicleInfo.GetActualVehicleID(itemInfo);
		
		SSRes.VehicleParam vehicleParam = null;
		if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(vehicleID, out vehicleParam))
		{
			sbyte rate = vehicleParam.chRate;
			VEHICLE_TYPE vehicleType = (VEHICLE_TYPE)vehicleParam.bVehicleType;
			
			string strSprite = "FriendClass" + rate;
			if (vehicleType == VEHICLE_TYPE.VT_SPORT)
			{
				strSprite = "FriendClassR" + rate;
			}
			else if (vehicleType == VEHICLE_TYPE.VT_TANK)
			{
				strSprite = "FriendClassT" + rate;
			}
			
			m_CarClass.spriteName = strSprite;
			m_CarClass.MakePixelPerfect();
			m_CarClass.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1), m_CarClass.transform.localScale);
			m_CarClass.gameObject.SetActiveRecursively(true);
		}
	}
	
	void RefreshGemQuality(SSRes.THINGTYPE itemType, AwardInfo award)
	{
        // The quality overlay is hidden first. GEMRESOURCE_ACCELERATE_TYPE reaches this method but
        // matches no case, so it changes nothing.
        m_goQuality.SetActiveRecursively(false);
		switch (itemType)
		{
			case SSRes.THINGTYPE.GEM_TYPE:
				// The cast to byte wraps values above 255, so 260 becomes 4.
				byte quality = (byte)award.stContent.stItemValue.iExtraPara1;
                ssUtil.SetFrameworkColor(m_goGem.transform, quality);

                // The extra-level label shows only when quality is above 0 and the returned text
                // is not empty.
                if (quality > 0)
                {
                    // quality level display
                    m_labelQualityLevel.text = GemsDataManager.Instance.GetQualityExtraLevel(quality);
                    if (m_labelQualityLevel.text.Length != 0)
                    {
                        m_goQuality.SetActiveRecursively(true);
                    }
                }
				
				break;
			case SSRes.THINGTYPE.GEMRESOURCE_TYPE:
			case SSRes.THINGTYPE.GEMRESOURCE_DIRECT_TYPE:
                // Resource gems color the frame from the quality looked up by item ID, not from
                // the award's extra parameters.
                byte resQuality = GemsDataManager.Instance.GetResourceQuality(award.stContent.stItemValue.dwItemID);
                ssUtil.SetFrameworkColor(m_goGem.transform, resQuality);
				
				break;
		}
	}

    void RefreshBoostTag()
    {
        // Flags 2 to 99 show a quantity tag with the flag value; 101 to 199 show a rate tag with
        // the flag minus 100, so 125 shows 25. Flags 0, 1, 100 and 200 or above hide the tag, as
        // does a gift whose boost is not valid. Checking active before each toggle avoids
        // repeating SetActiveRecursively every frame.
        if (ssGiftPackageCfg.IsBoostValidated(m_GiftID))
        {
            if (m_boostItemFlag > 1 && m_boostItemFlag < 100)
            {
                if (!m_BoostTag.gameObject.active)
                {
                    m_BoostTag.text = String.Format(Localization.instance.Get("GiftBoostTag_Quantity"), m_boostItemFlag);
                    m_BoostTag.gameObject.SetActiveRecursively(true);
                }
            }
            else if(m_boostItemFlag > 100 && m_boostItemFlag < 200)
            {
                if (!m_BoostTag.gameObject.active)
                {
                    m_BoostTag.text = String.Format(Localization.instance.Get("GiftBoostTag_Rate"), m_boostItemFlag - 100);
                    m_BoostTag.gameObject.SetActiveRecursively(true);
                }
            }
            else
            {
                if (m_BoostTag.gameObject.active)
                {
                    m_BoostTag.gameObject.SetActiveRecursively(false);
                }
            }
        }
        else
        {
            if (m_BoostTag.gameObject.active)
            {
                m_BoostTag.gameObject.SetActiveRecursively(false);
            }
        }
    }

    void Update()
    {
        // Runs every frame after Init, so the tag follows changes in the boost validity of
        // m_GiftID.
        if (m_bInited)
        {
            RefreshBoostTag();
        }
    }
}
