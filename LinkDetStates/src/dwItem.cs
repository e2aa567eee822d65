/*
 * Displays one item icon cell: the icon, count, level, chip mark, quality color, stars and
 * effects. The ten-argument InitItem is the core entry point. It resets ItemProperty and fills it
 * from its arguments, then a type-specific Process method adds the resource path, star level or
 * quality from configuration. ShowItem then draws every widget from ItemProperty. The AwardInfo
 * overload first turns an award into an ID, a type and a count. Every widget reference is optional
 * and is skipped when unset. ItemProperty stays on the component, so callers such as click
 * handlers can read the item's ID and type back.
 */
using UnityEngine;
using System;
using System.Collections;
using Protocol;
using SSRes;

public class dwItem : MonoBehaviour
{
    /// <summary>
    /// Display state for the cell, rebuilt on every InitItem call and read by ShowItem.
    /// </summary>
    public class ItemProperty
    {
        public string resourcePath;
        public int level            = 0;
        public Byte qualityLevel    = 0;
        public int startLevel       = 0;
        public string name;
        public int num              = 0;
        public bool isChip          = false;
        public bool isHighLevel     = false;
        public UInt32 itemID        = 0;
        public THINGTYPE itemType   = 0;
        public bool bShowName;
        public bool bShowSpriteIcon;

        /// <summary>
        /// Resets every field except bShowName and bShowSpriteIcon, which InitItem sets right after
        /// this call.
        /// </summary>
        public void Clear()
        {
            resourcePath            = string.Empty;
            level                   = 0;
            qualityLevel            = 0;
            startLevel              = 0;
            name                    = string.Empty;
            num                     = 0;
            isChip                  = false;
            isHighLevel             = false;
            itemID                  = 0;
            itemType                = 0;
        }
    }

    /// <summary>
    /// Used instead of textureItem when bShowSpriteIcon is set; its sprite name is the item ID as
    /// text.
    /// </summary>
    public UISprite             m_spriteIcon;
    public UITexture            textureItem;            //道具图标将会在这里
    public UILabel              labelName;              //道具名称
    public UILabel              labelNum;               //道具数量
    public UILabel              labelLevel;             //道具等级
    public UILabel              labelExtraQuality;
    public UISprite             spriteChip;             //是否是碎片标志
    public UISprite             spriteFrame;  //高级物品是绿/蓝/紫色的框,如果不需要框,将这个属性设为空
    public UISprite             m_spriteCorner;         //物品右下角的职业标志
    public UISprite             spriteExtraQualityBg;
    public UITiledSprite        tiledSpriteStarLevel;
    public GameObject           highRankEffGo;
    public GameObject           m_allFrame;
    public GameObject           selectedFlag;
    /// <summary>
    /// Horizontal scale per star for tiledSpriteStarLevel. With the default of 26, three stars give
    /// a width of 78.
    /// </summary>
    public float                startLevelWidth         = 26;
    /// <summary>
    /// Question-mark icon loaded on the first missing texture and reused for later ones.
    /// </summary>
    Texture2D                   defaultTex              = null;


    public ItemProperty   itemProperty              = new ItemProperty();

    public THINGTYPE InitItem(AwardInfo _awardInfo, int _itemLevel = 0, bool _selected = false, bool _isHighLevel = false, bool _showName = false)
    {
        if (selectedFlag)
        {
            selectedFlag.SetActiveRecursively(_selected);
        }

        ENMAWARDCONTENTTYPE awardContentType;
        // The ID is read directly from the award's item value, while GetAwardTypeAndCount fills
        // the type and count through out arguments and overwrites the THING_CARTYPE default.
        UInt32 itemID       = _awardInfo.stContent.stItemValue.dwItemID;
        THINGTYPE itemType  = THINGTYPE.THING_CARTYPE;
        int itemNum         = 0;
        string itemDesc     = ssUtil.GetAwardTypeAndCount(_awardInfo, out itemNum, out awardContentType, out itemType);
        // Forwards the values with quality 0 and the mail-award flag off.
        InitItem(itemID, itemType, itemNum, _itemLevel, false, 0, _isHighLevel, false, _showName);

        return itemType;
    }
    /// <summary>
    /// 初始化物品信息 最核心的接口
    /// </summary>
    /// <param name="_itemID">物品的ID</param>
    /// <param name="_itemType">物品的类型</param>
    /// <param name="_itemNum">物品的数量</param>
    /// <param name="_itemLevel">物品的等级</param>
    /// <param name="_qualityLevel">物品的品质(颜色)</param>
    /// <param name="_isHighLevel">物品是否显示特效</param>
    /// <param name="_isMailAward">物品是否是邮件奖励</param>
    /// <param name="_showName">物品是否显示名称</param>
    public void InitItem(uint _itemID, THINGTYPE _itemType, int _itemNum = 0, int _itemLevel = 0, bool selected = false, Byte _qualityLevel = 0, bool _isHighLevel = false, bool _isMailAward = false, bool _showName = false, bool _showSpriteIcon = false)
    {
        if (selectedFlag)
        {
            selectedFlag.SetActiveRecursively(selected);
        }

        // Clearing first stops values from an earlier item, such as resourcePath, startLevel or
        // isChip, from carrying over when the cell is reused.
        itemProperty.Clear();
        itemProperty.num     = _itemNum;
        itemProperty.level   = _itemLevel;
        itemProperty.qualityLevel    = _qualityLevel;
        itemProperty.isHighLevel     = _isHighLevel;
        itemProperty.itemID          = _itemID;
        itemProperty.itemType        = _itemType;
        itemProperty.bShowName       = _showName;
        itemProperty.bShowSpriteIcon = _showSpriteIcon;

        switch (_itemType)
        {
            case THINGTYPE.THING_CARTYPE:          //Car
                ProcessCar(_itemID);
                break;
            case THINGTYPE.THING_CARCHIP:          //CarChip
                {
                    // A car chip shows its car's icon and stars. The chip ID is mapped to the car
                    // ID, then the cell is marked as a chip and the quality passed in is replaced
                    // by 0.
                    UInt32 realID       = dwDriftCarCfg.GetDriftCarIdByChipId(_itemID);
                    ProcessCar(realID);
                    itemProperty.isChip = true;
                    itemProperty.qualityLevel   = 0;
                }
                break;
            case THINGTYPE.THING_FEATURE:      //Reform
            case THINGTYPE.THING_FEATURECHIP:
                ProcessReformsAndAdmixs(_itemID);     //Reform and Admixs
                // Both feature types share one path; only the chip type sets isChip.
                itemProperty.isChip         = (_itemType == THINGTYPE.THING_FEATURECHIP);
                break;
            case THINGTYPE.THING_CARPART: //Part
                ProcessParts(_itemID);
                break;
            case THINGTYPE.THING_ITEM:
                ProcessConsumeable(_itemID);
                break;
            case THINGTYPE.THING_SP:    //VirtualThing
                ProcessVirtual(_itemID);
                break;
            // Unknown types use the virtual-item folder and log a warning.
            default:
                ProcessDefault(_itemID);
                ssLogger.LogWarning("unknow thing type " + _itemID);
                break;
        }

        // Every type except THING_SP shows the outer frame.
        ShowItem(_isMailAward, _itemType != THINGTYPE.THING_SP);
    }

    /// <summary>
    /// Shows the level label only for a level above 0. An argument of 0 or more first replaces the
    /// stored level, while the default of -1 keeps it. For example, RefreshLevel(0) hides the label
    /// and RefreshLevel(5) shows level 5.
    /// </summary>
    public void RefreshLevel(int _overWriteLv = -1)
    {
        if (labelLevel)
        {
            bool overWrote      = (_overWriteLv >= 0);
            if (overWrote)
            {
                itemProperty.level = _overWriteLv;
            }

            if (itemProperty.level > 0)
            {
                labelLevel.text = string.Format(Localization.instance.Get("dwItemLevel"), itemProperty.level);
                labelLevel.gameObject.SetActiveRecursively(true);
            }
            else
            {
                labelLevel.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Disables and re-enables the texture widget one frame after its texture was assigned.
    /// </summary>
    IEnumerator ShowTextureCo(UITexture tex)
    {
        yield return null;
        tex.enabled     = false;
        tex.enabled     = true;
    }

    void ShowTexture(UITexture tex)
    {
        // StartCoroutine needs an active object, so an inactive cell skips this step.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ShowTextureCo(tex));
        }
    }



    void ShowItem(bool _isMailAward = false, bool _isNeedFrame = true)
    {
        // Sprite mode hides the texture widget, and texture mode hides the sprite, so only one
        // icon shows.
        if (itemProperty.bShowSpriteIcon)
	    {
            /////////显示Sprite//////////

            if (m_spriteIcon)
            {
                m_spriteIcon.spriteName     = itemProperty.itemID.ToString();
                m_spriteIcon.MakePixelPerfect();
            }

            if (textureItem)
            {
                textureItem.gameObject.active = false;
            }
	    }
        else
        {
            /////////显示Texture/////////
            if (textureItem)
            {
                // When the texture cannot be loaded, for example because the Process step set no
                // path, the cell shows the question-mark icon and logs a warning.
                Texture2D texture = Resources.Load(itemProperty.resourcePath) as Texture2D;
                if (texture)
                {
                    textureItem.mainTexture = texture;
                }
                else
                {
                    ssLogger.LogWarning("can not find icon for " + itemProperty.resourcePath);
                    if (!defaultTex)
                    {
                        defaultTex = Resources.Load("UI/DefaultQuestionMark/IconQuestionMark") as Texture2D;
                    }
                    textureItem.mainTexture = defaultTex;
                }
                
                ShowTexture(textureItem);
            }

            if (m_spriteIcon)
            {
                m_spriteIcon.gameObject.active = false;
            }
            
        }

        //ItemNum
        if (labelNum)
        {
            // The count shows only when it is above 1, so a single item has no number.
            if (itemProperty.num > 1)
            {
                labelNum.text = itemProperty.num.ToString();
                labelNum.gameObject.SetActiveRecursively(true);
            }
            else
            {
                labelNum.gameObject.SetActiveRecursively(false);
            }
        }

        RefreshLevel();

        //IsChip
        if (spriteChip)
        {
            spriteChip.gameObject.SetActiveRecursively(itemProperty.isChip);
        }

        // One quality color is used for the name, the frame, the corner mark and the extra-quality
        // background.
        Color qualityColor  = dwDriftWorldColorMgr.Instance.GetQualityColor(itemProperty.qualityLevel);
        //ItemName
        if (labelName)
        {
            if (itemProperty.bShowName)
            {
                labelName.text  = Localization.instance.Get("Thing_Name_" + itemProperty.itemID);
                labelName.color = qualityColor;
            }
            else
            {
                labelName.gameObject.SetActiveRecursively(false);
            }
        }

        //ItemExtraQualityLevel
        if (spriteFrame)
        {
            spriteFrame.color   = qualityColor;
        }
        if (m_spriteCorner)
        {
            m_spriteCorner.color = qualityColor;
        }
        string qualityDesc  = dwDriftWorldColorMgr.Instance.GetQulityLevelDesc(itemProperty.qualityLevel);
        // The extra-quality background and label show only when the quality description contains a
        // '+'; otherwise both are hidden.
        if (qualityDesc.Contains("+"))
        {
            if (spriteExtraQualityBg)
            {
                spriteExtraQualityBg.gameObject.SetActiveRecursively(true);
                spriteExtraQualityBg.color      = qualityColor;
            }
            if (labelExtraQuality)
            {
                labelExtraQuality.gameObject.SetActiveRecursively(true);
                labelExtraQuality.text          = qualityDesc;
            }
            
        }
        else
        {
            if (spriteExtraQualityBg)
            {
                spriteExtraQualityBg.gameObject.SetActiveRecursively(false);
            }
            if (labelExtraQuality)
            {
                labelExtraQuality.gameObject.SetActiveRecursively(false);
            }
        }

        //ItemStarLevel
        if (tiledSpriteStarLevel)
        {
            if (itemProperty.startLevel > 0)
            {
                Vector3 scale   = tiledSpriteStarLevel.transform.localScale;
                // Width grows linearly with stars: 4 stars × 26 gives 104.
                scale.x         = startLevelWidth * itemProperty.startLevel;
                tiledSpriteStarLevel.transform.localScale = scale;
                tiledSpriteStarLevel.gameObject.SetActiveRecursively(true);
            }
            else
            {
                tiledSpriteStarLevel.gameObject.SetActiveRecursively(false);
            }
        }

        //IsHighRank
        if (highRankEffGo)
        {
            highRankEffGo.SetActiveRecursively(itemProperty.isHighLevel);
        }

        //IsMailAward
        if (_isMailAward)
        {
            // For mail awards the count label is hidden and the name label shows "X" plus the
            // count instead, moved to y -71 at scale 24 in white. Because this runs after the name
            // step, it overrides that step; a count of 0 hides the name label.
            if (labelNum)
            {
                labelNum.gameObject.SetActiveRecursively(false);
            }
            
            if (labelName)
            {
                if (itemProperty.num > 0)
                {
                    labelName.text = "X" + itemProperty.num.ToString();
                    labelName.gameObject.SetActiveRecursively(true);
                    labelName.transform.localPosition = new Vector3(labelName.transform.localPosition.x, -71, labelName.transform.localPosition.z);
                    labelName.transform.localScale = new Vector3(24, 24, 1);
                    labelName.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    labelName.gameObject.SetActiveRecursively(false);
                }
            }
        }

        if (m_allFrame)
        {
            // The outer frame follows the flag from InitItem, which is off only for THING_SP.
            m_allFrame.SetActiveRecursively(_isNeedFrame);
        }
    }



    /// <summary>
    /// Stars come from the car's base configuration. Without an entry, startLevel stays 0 from
    /// Clear and no stars show.
    /// </summary>
    void ProcessCar(uint _itemId)
    {
        itemProperty.resourcePath       = GetDriftItemResPath(_itemId, "UI/ID_dwCar/");

        DriftCarBase carBase            = dwDriftCarCfg.GetDriftCarBase(_itemId);
        if (null != carBase)
        {
            itemProperty.startLevel     = carBase.bStar;
        }
    }

    void ProcessReformsAndAdmixs(uint _itemId)
    {
        itemProperty.resourcePath       = GetDriftItemResPath(_itemId, "UI/ID_dwReformAndAdmix/");
        itemProperty.qualityLevel       = GetDriftItemQuality(_itemId);
    }

    /// <summary>
    /// Parts take their name from the player's profile entry and a path of folder plus ID. Parts
    /// not found in the profile keep the empty path and name set by Clear.
    /// </summary>
    void ProcessParts(uint _itemId)
    {
        Thing thing                     = ssPlayerProfile.Instance.GetThing(_itemId);
        if (null != thing)
        {
            itemProperty.name           = StringUtility.UTF8BytesToString(ref thing.szName);
            itemProperty.resourcePath   = "UI/ID_dwCarParts/" + _itemId;
        }
    }

    void ProcessConsumeable(uint _itemId)
    {
        itemProperty.resourcePath       = GetDriftItemResPath(_itemId, "UI/ID_dwCarConsumeable/");
        itemProperty.qualityLevel       = GetDriftItemQuality(_itemId);
    }

    void ProcessVirtual(uint _itemId)
    {
        itemProperty.resourcePath       = GetDriftItemResPath(_itemId, "UI/ID_dwViretual/");
    }

    void ProcessDefault(uint _itemId)
    {
        itemProperty.resourcePath       = GetDriftItemResPath(_itemId, "UI/ID_dwViretual/");
    }



    /// <summary>
    /// Quality comes from the material description configuration, or 0 when there is no entry.
    /// </summary>
    Byte GetDriftItemQuality(uint _itemId)
    {
        DriftCarMaterialDesc materialDes    = dwDriftCarMaterialDescCfg.GetDriftCarMaterialDesc(_itemId);
        if (null != materialDes)
        {
            return materialDes.bQuality;
        }

        return 0;
    }

    /// <summary>
    /// Returns the folder plus the ID, for example "UI/ID_dwCar/" and 1001 give "UI/ID_dwCar/1001".
    /// Feature types instead use a localized file name keyed by the ID. When the profile has no
    /// entry for the ID, the result is an empty string.
    /// </summary>
    string GetDriftItemResPath(uint _itemId, string _relativePath)
    {
        Thing thing     = ssPlayerProfile.Instance.GetThing(_itemId);
        if (null != thing)
        {
            if (thing.chType == (byte)THINGTYPE.THING_FEATURE || thing.chType == (byte)THINGTYPE.THING_FEATURECHIP)
            {
                return _relativePath + Localization.instance.Get("dwCarMeterialID_" + _itemId);
            }
            else
            {
                return _relativePath + _itemId;
            }
        }

        return string.Empty;
    }
}
