/*
 * Fills one grid cell for an award with a name label, an "x" count label and an icon sprite. The
 * icon's atlas and scale depend on the award's content type and, for items, on its thing type.
 * Init(uint) first builds a bare AwardInfo from an ID, and both Init overloads then run
 * RefreshIcon before RefreshNumber. Each refresh asks ssUtil.GetAwardTypeAndCount for the sprite
 * name, count, content type and thing type, so that one call decides what gets drawn. Both
 * refreshes do nothing when the award or the icon sprite is null.
 */
using UnityEngine;
using Protocol;
using SSRes;

public class CommonGridItem : MonoBehaviour
{
    /// <summary>
    /// There is one atlas per icon family, and RefreshIcon assigns exactly one of them to m_Thing.
    /// Each atlas must be set in the inspector for the types it can show.
    /// </summary>
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGem;
    public UIAtlas m_AtlasPVPSkill;
    public UIAtlas m_AtlasFireSeed;
    public UISprite m_Thing;
    public UILabel  NameLabel;
    public UILabel  NumberLabel;
    
    /// <summary>
    /// Builds an AwardInfo from the ID alone and passes it to the virtual AwardInfo overload. A
    /// subclass that overrides that overload therefore also handles this path.
    /// </summary>
    public virtual void Init(uint itemID)
    {
        AwardInfo award = CreateAwardInfo(itemID);
        this.Init(award);
    }

    /// <summary>
    /// The icon goes first, and RefreshIcon also sets the name label; the count follows.
    /// </summary>
    public virtual void Init(AwardInfo info)
    {
        RefreshIcon(info);
        RefreshNumber(info);
    }
    
    /// <summary>
    /// Four fixed IDs map to the COIN, GOLD, SKILLPOINT and ACHIEVEPOINT content types, and any
    /// other ID is treated as an item. In every case the ID is also stored in stItemValue.dwItemID,
    /// which the item paths read later. No count field is set here.
    /// </summary>
    private AwardInfo CreateAwardInfo(uint itemID)
    {
        AwardInfo award = new AwardInfo();
        if (award != null)
        {
            switch (itemID)
            {
                case 10000000:
                    award.bContentType = (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_COIN;                                
                    break;
                case 10000001:
                    award.bContentType = (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD;                    
                    break;
                case 10000003:
                    award.bContentType = (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_SKILLPOINT;                                
                    break;
                case 10000004:
                    award.bContentType = (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ACHIEVEPOINT;                                                    
                    break;
                default:
                    award.bContentType = (byte)ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM;                                                                        
                    break;
            }

            award.stContent = new AwardContent();
            if (award.stContent != null)
            {
                award.stContent.stItemValue = new ItemValueInfo();
                if (award.stContent.stItemValue != null)
                {
                    award.stContent.stItemValue.dwItemID = itemID;                    
                }
            }
            
            return award;
        }
        
        return null;
    }

    /// <summary>
    /// An item takes its name from the Thing record for its ID, decoded from UTF-8 bytes, and gets
    /// an empty string when no record exists. Other types build a localization key by appending the
    /// content-type byte as a decimal number, so a byte of 3 gives "Thing_Name_10000003".
    /// </summary>
    private string _GetAwardName(AwardInfo award)
    {
        string name = string.Empty;
        
        if (award.bContentType == (byte)Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM)
        {
            uint id = award.stContent.stItemValue.dwItemID;
            SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(id);
			if (thing != null)
			{
           		name = StringUtility.UTF8BytesToString(ref thing.szName);			
			}
        }
        else
        {
            name = Localization.instance.Get("Thing_Name_1000000" + award.bContentType);
        }

        return name;
    }
    
    /// <summary>
    /// Protected and virtual so a subclass can draw the count differently. The count is written as
    /// "x" plus the number, so 5 becomes "x5". m_Thing must be set even though only NumberLabel is
    /// touched.
    /// </summary>
    protected virtual void RefreshNumber(AwardInfo info)
    {
        if (info != null && m_Thing != null)
        {
			int 	count;
			ENMAWARDCONTENTTYPE type;
			SSRes.THINGTYPE		thtype;			
			
			string atlasItem = ssUtil.GetAwardTypeAndCount(info, out count, out type, out thtype);		
			
			if (NumberLabel != null)
			{
				NumberLabel.text = "x" + count;				
			}
        }        
    }
	
    private void RefreshIcon(AwardInfo info)
    {		
        if (info != null && m_Thing != null)
        {
			ENMAWARDCONTENTTYPE	type;
			SSRes.THINGTYPE		thtype;				
			int count;
			string atlasItem;
			
			atlasItem = ssUtil.GetAwardTypeAndCount(info, out count, out type, out thtype);		
			// The name is set before the atlasItem check, so an award without a sprite name still
			// shows its name.
			if (NameLabel != null)
			{
				NameLabel.text = _GetAwardName(info);
			}
			
            // If atlasItem is null, or an item has a thing type not listed below, the sprite keeps
            // whatever atlas and sprite name it already had.
            if (atlasItem != null)
            {
                switch (type)
                {
                    case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
						switch(thtype)
						{
							case THINGTYPE.THINGTYPE_SKILL:
								// Skill fragments and other skill things come from different
								// atlases, but both then get the same sprite name and scaling.
								if(irPVPSkillData.IsSkillFrag(info.stContent.stItemValue.dwItemID))
								{
									m_Thing.atlas = m_AtlasPVPSkill;
								}
								else
								{
									m_Thing.atlas = m_AtlasThing;
								}
                                m_Thing.spriteName = atlasItem;
                                m_Thing.MakePixelPerfect();
                                // One specific item ID keeps factor 1 while other skill items get
                                // 0.6. The factor multiplies the localScale left after
                                // MakePixelPerfect, so a scale of 100 becomes 60 on x and y, with
                                // z unchanged.
                                if (info.stContent.stItemValue.dwItemID == 10000014u)
                                {
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(1.0f,1.0f,1.0f),m_Thing.transform.localScale);
                                }
                                else
                                {
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f,0.6f,1.0f),m_Thing.transform.localScale);
                                }
								break;
							case THINGTYPE.THINGTYPE_ATTACH:
								m_Thing.atlas = m_AtlasThing;
								m_Thing.spriteName = atlasItem;
								m_Thing.MakePixelPerfect();	
                                // Same pattern as the skill case: this one ID keeps factor 1 and
                                // other attachments get 0.6.
                                if (info.stContent.stItemValue.dwItemID == 35000u)
                                {
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(1.0f,1.0f,1.0f),m_Thing.transform.localScale);
                                }
                                else
                                {
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f,0.6f,1.0f),m_Thing.transform.localScale);
                                }
							    break;
							// Racer icons use a factor of 0.8.
							case THINGTYPE.THINGTYPE_RACER:
								m_Thing.atlas = m_AtlasRacer;
								m_Thing.spriteName = atlasItem;
                                m_Thing.MakePixelPerfect();
								m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f,0.8f,1.0f),m_Thing.transform.localScale);
								break;
							// Cars and gifts both draw from the car atlas and keep their
							// pixel-perfect scale with no extra factor.
							case THINGTYPE.THINGTYPE_CAR:
                                m_Thing.atlas = m_AtlasCar;
                                m_Thing.spriteName = atlasItem;
                                m_Thing.MakePixelPerfect();
								break;
							case THINGTYPE.THINGTYPE_GIFT:
								m_Thing.atlas = m_AtlasCar;
								m_Thing.spriteName = atlasItem;
								m_Thing.MakePixelPerfect();
								break;
							case THINGTYPE.THINGTYPE_GEM_AIDS:
							case THINGTYPE.THINGTYPE_GEM_ANALYZE:
							case THINGTYPE.THINGTYPE_GEM_INSPIRE:
							case THINGTYPE.THINGTYPE_GEM_SPEEDUP:
								m_Thing.atlas = m_AtlasGem;
							    m_Thing.spriteName = atlasItem;
                                m_Thing.MakePixelPerfect();
								break;								
							case THINGTYPE.THINGTYPE_FIRESEED_BIG:
							case THINGTYPE.THINGTYPE_FIRESEED_SMALL:
								m_Thing.atlas = m_AtlasFireSeed;
							    m_Thing.spriteName = atlasItem;
                                m_Thing.MakePixelPerfect();
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(1.0f,1.0f,1.0f),m_Thing.transform.localScale);
								break;	
						}
                        break;
                        
                    case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_COIN:
                    case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                    case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_SKILLPOINT:
                    case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ACHIEVEPOINT:                        
                    // The four non-item types and any unknown type share the general thing atlas
                    // at 0.6 scale.
                    default:
                        m_Thing.atlas = m_AtlasThing;
                        m_Thing.spriteName = atlasItem;
                        m_Thing.MakePixelPerfect();
                        m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f,0.6f,1.0f),m_Thing.transform.localScale);
                        break;
                }
            }
        }               
    }
}
