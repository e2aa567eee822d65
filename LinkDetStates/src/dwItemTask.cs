/*
 * Renders one task entry and its rewards from the Protocol.TaskInfoForClient in m_TaskInfo.
 * Refresh does nothing while m_TaskInfo is null. Otherwise it derives the claim-state widgets from
 * the task status and type, fills the title, description and progress, decides whether to show the
 * go button, and then calls ShowAward and ShowTaskIcon. ShowTaskTextureIcon and ShowAward are
 * static and take their targets as parameters. Both build resource paths through
 * GetDriftItemResPath and load textures with Resources.Load, falling back to a question-mark
 * texture when a load fails.
 */
using UnityEngine;

public class dwItemTask : MonoBehaviour
{
    public UILabel m_LabelProgress;
    public UILabel m_LabelTaksDec;
    public UILabel m_LabelTaksName;
    public UISprite m_taskIcon;
    public UIAtlas m_AtlasThing;
    public GameObject m_Award;
    public GameObject m_BtnGo;
    public int m_Index = 0x3e8;
    public UISlicedSprite m_ItemIcon;
    public GameObject m_GetTask;
    public GameObject m_GTexture;
    public UISlider m_Slider;
    public UITiledSprite m_Star;
    public Protocol.TaskInfoForClient m_TaskInfo;
    public uint m_TaskID;
    public UITexture m_TextureICon;
    public GameObject m_NotGet;
    public GameObject m_NotTimeUP;
    /// <summary>
    /// Width of one star in the tiled star sprite. The sprite's x scale is this value times the
    /// star count.
    /// </summary>
    private float startLevelWidth = 17.5f;

    public void Refresh()
    {
        if (m_TaskInfo != null)
        {
            // The name is the index padded to three digits, then "_", then the task ID. For
            // example, m_Index 5 and ID 1001 give "005_1001".
            base.gameObject.name = this.m_Index.ToString("D3") + "_" + m_TaskInfo.stTaskInfo.dwID;
          if (m_NotTimeUP)
          {
              // NotTimeUP starts hidden, so only the pending type-11 case below can show it.
              m_NotTimeUP.SetActiveRecursively(false);
          }
          // Status 0 shows NotGet, 1 shows GetTask, and 2 hides both. Any other value leaves both
          // unchanged.
          if (m_TaskInfo.stTaskInfo.bStatus == 0)
          {
            if (m_NotGet)
            {
              m_NotGet.SetActiveRecursively(true);
            }
            if (m_GetTask)
            {
              m_GetTask.SetActiveRecursively(false);
            }
          }
          else if (m_TaskInfo.stTaskInfo.bStatus == 1)
          {
            if (m_NotGet)
            {
              m_NotGet.SetActiveRecursively(false);
            }
            if (m_GetTask)
            {
              m_GetTask.SetActiveRecursively(true);
            }
          }
          else if (m_TaskInfo.stTaskInfo.bStatus == 2)
          {
            if (m_NotGet)
            {
              m_NotGet.SetActiveRecursively(false);
            }
            if (m_GetTask)
            {
              m_GetTask.SetActiveRecursively(false);
            }
          }
          // Type 12 overrides the status result and always shows GetTask.
          if( m_TaskInfo.stDescInfo.bType == 12)
          {
            if (m_NotGet)
            {
              m_NotGet.SetActiveRecursively(false);
            }
            if (m_GetTask)
            {
              m_GetTask.SetActiveRecursively(true);
            }
          }
          // Type 11 depends on server time. Strictly inside the begin/end window, GetTask is
          // shown. Before the end but not after the begin, NotGet and NotTimeUP are shown. At or
          // past the end, the status-based state stands. The slider is hidden for every type-11
          // task.
          if (m_TaskInfo.stDescInfo.bType == 11)
          {
            var timeNow = (uint)ssUtil.GetCurrentServerTime();
            if (timeNow> m_TaskInfo.stDescInfo.dwActiveTaskBeginTime &&
              timeNow < m_TaskInfo.stDescInfo.dwActiveTaskEndTime)
            {
              if (m_NotGet)
              {
                m_NotGet.SetActiveRecursively(false);
              }
              if (m_GetTask)
              {
                m_GetTask.SetActiveRecursively(true);
              }
            }
            else if (timeNow<m_TaskInfo.stDescInfo.dwActiveTaskEndTime)
            {
              if (m_NotGet)
              {
                m_NotGet.SetActiveRecursively(true);
              }
              if (m_NotTimeUP)
              {
                m_NotTimeUP.SetActiveRecursively(true);
              }
              if (m_GetTask)
              {
                m_GetTask.SetActiveRecursively(false);
              }
            }

            if (m_Slider)
            {
              m_Slider.gameObject.SetActiveRecursively(false);
            }
          }         
          if (m_LabelTaksName)
          {
            this.m_LabelTaksName.text = StringUtility.UTF8BytesToString(ref m_TaskInfo.stDescInfo.szTitle);
          }
          if (m_LabelTaksDec)
          {
            this.m_LabelTaksDec.text = StringUtility.UTF8BytesToString(ref m_TaskInfo.stDescInfo.szDesc);
          }
          if (m_LabelProgress)
          {
            // Shows the raw counts, for example "3/10", even when progress exceeds the total.
            this.m_LabelProgress.text = m_TaskInfo.stTaskInfo.dwProgress + "/" + m_TaskInfo.stDescInfo.dwTotalProgress;
          }
          if (m_Slider)
          {
                // This is float division, so a zero total raises no exception. The ratio is capped
                // at 1, so 12/10 shows a full bar.
                float progressRatio = (float)m_TaskInfo.stTaskInfo.dwProgress / (float)m_TaskInfo.stDescInfo.dwTotalProgress;
                this.m_Slider.sliderValue = Mathf.Min(progressRatio, 1f);
          }
          if (m_BtnGo)
          {
            // The go button needs a jump target, a status other than finished, and a type other
            // than 12.
            if (m_TaskInfo.stDescInfo.bTaskJumpModuleType > 0 && 
              m_TaskInfo.stTaskInfo.bStatus != (byte)Protocol.TASKSTATUS.TASK_STATUS_FINISHED &&
              m_TaskInfo.stDescInfo.bType != 12)
            {
              m_BtnGo.SetActiveRecursively(true);
            }
            else
            {
              m_BtnGo.SetActiveRecursively(false);
            }
          }
          ShowAward(this.m_Award, this.m_TaskInfo);
          ShowTaskIcon();
        }
    }

    private void ShowTaskIcon()
    {
        // The texture icon starts hidden and is shown only on the non-special path below.
        if (m_GTexture)
        {
            m_GTexture.SetActiveRecursively(false);
        }
        if (m_TaskInfo != null)
        {
            // showItemIcon controls the m_ItemIcon overlay. Only car pieces set it.
            bool showItemIcon = false;
            // A non-special icon with m_GTexture present takes the texture path; otherwise the
            // sprite m_taskIcon is named after the icon ID. Type 10 tasks derive their icon from
            // the first award, while other types use the configured icon type and ID.
            if ((m_TaskInfo.stDescInfo.stTaskIconInfo.bIsSpecialIcon == 0) && m_GTexture)
            {
                if (m_taskIcon)
                {
                    this.m_taskIcon.gameObject.SetActiveRecursively(false);
                }
                m_GTexture.SetActiveRecursively(true);
                if (m_TaskInfo.stDescInfo.bType == 10)
                {
                    if (m_Star)
                    {
                        m_Star.gameObject.SetActiveRecursively(false);
                    }
                    int awardCount;
                    Protocol.ENMAWARDCONTENTTYPE enmawardcontenttype;
                    SSRes.THINGTYPE thingtype;
                    // Only the first award is inspected. Its thing type decides the star count,
                    // the item overlay and which texture is loaded.
                    string awardTypeAndCount = ssUtil.GetAwardTypeAndCount(this.m_TaskInfo.stDescInfo.astAwardInfo[0],
                        out awardCount, out enmawardcontenttype, out thingtype);
                   SSRes.DriftCarBase driftCarBase = null;
                    // If the award yields no type text or has no item value, control falls through
                    // to the configured icon below.
                    if ((awardTypeAndCount != null) && (m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue != null))
                    {
                        switch (thingtype)
                        {
                            case SSRes.THINGTYPE.THINGTYPEDRIFTCAR:
                                driftCarBase = dwDriftCarCfg.GetDriftCarBase(m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue.dwItemID);
                                if ((driftCarBase != null) && (driftCarBase.bStar > 0))
                                {
                                    // Stars scale with the car's bStar, so 3 stars give an x scale
                                    // of 52.5. A car with no stars hides the star row.
                                    Vector3 localScale = this.m_Star.transform.localScale;
                                   localScale.x = this.startLevelWidth * driftCarBase.bStar;
                                    m_Star.transform.localScale = localScale;
                                    m_Star.gameObject.SetActiveRecursively(true);
                                }
                                else
                                {
                                    m_Star.gameObject.SetActiveRecursively(false);
                                }
                                break;

                            case SSRes.THINGTYPE.THINGTYPEDRIFTCARPIECE:
                            {
                                // A car piece shows the stars of the car it belongs to, found
                                // through its chip ID.
                                uint driftCarIdByChipId = dwDriftCarCfg.GetDriftCarIdByChipId(m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue.dwItemID);
                                driftCarBase = dwDriftCarCfg.GetDriftCarBase(driftCarIdByChipId);
                                if ((driftCarBase != null) && (driftCarBase.bStar > 0))
                                {
                                    Vector3 localScale = m_Star.transform.localScale;
                                    localScale.x = this.startLevelWidth * driftCarBase.bStar;
                                    m_Star.transform.localScale = localScale;
                                    m_Star.gameObject.SetActiveRecursively(true);
                                }
                                else
                                {
                                    m_Star.gameObject.SetActiveRecursively(false);
                                }
                                showItemIcon = true;
                                break;
                            }
                            case SSRes.THINGTYPE.THINGTYPEDRIFTCONSUMABLES:
                            {
                                showItemIcon = false;
                                this.m_Star.gameObject.SetActiveRecursively(false);
                            }
                                break;
                        }
                        if (m_ItemIcon)
                        {
                            this.m_ItemIcon.gameObject.SetActiveRecursively(showItemIcon);
                        }
                        ShowTaskTextureIcon(this.m_TextureICon, thingtype,
                            m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue.dwItemID);
                        // Returning here skips the configured-icon fallback below.
                        return;
                    }
                    if (m_ItemIcon)
                    {
                        this.m_ItemIcon.gameObject.SetActiveRecursively(false);
                    }
                    if (m_Star)
                    {
                        m_Star.gameObject.SetActiveRecursively(false);
                    }
                    ShowTaskTextureIcon(this.m_TextureICon, (SSRes.THINGTYPE)((int)m_TaskInfo.stDescInfo.stTaskIconInfo.dwIconType),
                        m_TaskInfo.stDescInfo.stTaskIconInfo.dwIconID);
                }
                else
                {
                    if (m_ItemIcon)
                    {
                        m_ItemIcon.gameObject.SetActiveRecursively(false);
                    }
                    if (m_Star)
                    {
                        m_Star.gameObject.SetActiveRecursively(false);
                    }
                    ShowTaskTextureIcon(this.m_TextureICon, (SSRes.THINGTYPE)((int)m_TaskInfo.stDescInfo.stTaskIconInfo.dwIconType),
                        m_TaskInfo.stDescInfo.stTaskIconInfo.dwIconID);
                }
            }
            else if (m_taskIcon)
            {
                this.m_taskIcon.gameObject.SetActiveRecursively(true);
                this.m_taskIcon.spriteName = m_TaskInfo.stDescInfo.stTaskIconInfo.dwIconID.ToString();
            }
        }
    }

    public static void ShowTaskTextureIcon(UITexture m_UITexture, SSRes.THINGTYPE _itemType, uint _ItemId)
    {
        // Only the resourcePath member of this ItemProperty is used.
        dwItem.ItemProperty property = new dwItem.ItemProperty();
        // thing is read only in the car-part case, whose path is set only when GetThing returns a
        // value.
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(_ItemId);
        switch (_itemType)
        {
            case SSRes.THINGTYPE.THINGTYPEDRIFTCAR:
                property.resourcePath = GetDriftItemResPath(_ItemId, "UI/ID_dwCar/");
                break;

            case SSRes.THINGTYPE.THINGTYPEDRIFTCARPIECE:
            {
                // Pieces use their car's picture, so the chip ID is mapped to a car ID first.
                uint driftCarIdByChipId = dwDriftCarCfg.GetDriftCarIdByChipId(_ItemId);
                property.resourcePath = GetDriftItemResPath(driftCarIdByChipId, "UI/ID_dwCar/");
                break;
            }
            case SSRes.THINGTYPE.THINGTYPEDIRIFTMATERIAL:
                property.resourcePath = GetDriftItemResPath(_ItemId, "UI/ID_dwReformAndAdmix/");
                break;

            case SSRes.THINGTYPE.THINGTYPEDRIFTCARPART:
                if (thing != null)
                {
                    property.resourcePath = "UI/ID_dwCarParts/" + _ItemId;
                }
                break;

            case SSRes.THINGTYPE.THINGTYPEDRIFTCOMPOMATERIAL:
                property.resourcePath = GetDriftItemResPath(_ItemId, "UI/ID_dwReformAndAdmix/");
                break;

            case SSRes.THINGTYPE.THINGTYPEDRIFTCONSUMABLES:
                property.resourcePath = "UI/ID_dwCarConsumeable/" + _ItemId;
                break;

            case SSRes.THINGTYPE.THINGTYPEVIRETUAL:
                property.resourcePath = GetDriftItemResPath(_ItemId, "UI/ID_dwViretual/");
                break;

            // Unknown types log a warning and return before any load, so the texture keeps
            // whatever it showed before.
            default:
                property.resourcePath = GetDriftItemResPath(_ItemId, "UI/ID_dwViretual/");
                ssLogger.LogWarning("unknow thing type " + _ItemId);
                return;
        }
        // If nothing loads as a Texture2D, a warning is logged and the question-mark texture is
        // used instead.
        Texture2D textured = Resources.Load(property.resourcePath) as Texture2D;
        if (textured)
        {
            m_UITexture.mainTexture = textured;
        }
        else
        {
            ssLogger.LogWarning("can not find icon for " + property.resourcePath);
            Texture2D questionMarkTexture = Resources.Load("UI/DefaultQuestionMark/IconQuestionMark") as Texture2D;
            m_UITexture.mainTexture = questionMarkTexture;
        }
        // MakePixelPerfect sizes the widget to the new texture before ShowTexture toggles it.
        // ShowAward later overrides that size.
        m_UITexture.MakePixelPerfect();
        ShowTexture(m_UITexture);
    }

    public static void ShowAward(GameObject _Award, Protocol.TaskInfoForClient _TaskInfo)
    {
        if (_TaskInfo != null)
        {
            if (_Award)
            {
                // Slots from bAwardNum up to the third are hidden, so bAwardNum 1 hides Award2 and
                // Award3.
                for (int i = _TaskInfo.stDescInfo.bAwardNum; i < 3; i++)
                {
                    string name = "Award" + (i + 1);
                    _Award.transform.Find(name).gameObject.SetActiveRecursively(false);
                }
                // Fills at most three slots. Each slot must have the children LabelNum, SkillMask,
                // Texture_Icon and ItemIcon.
                for (int j = 0; (j < 3) && (j < _TaskInfo.stDescInfo.bAwardNum); j++)
                {
                    string awardName = "Award" + (j + 1);
                   GameObject gameObject = _Award.transform.Find(awardName).gameObject;
                    UILabel countLabel = gameObject.transform.Find("LabelNum").GetComponent<UILabel>();
                    UISprite sprite = gameObject.transform.Find("SkillMask").GetComponent<UISprite>();
                    UITexture texture = gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                    UISprite itemIcon = gameObject.transform.Find("ItemIcon").GetComponent<UISprite>();
                    int awardCount;
                    Protocol.ENMAWARDCONTENTTYPE enmawardcontenttype;
                    SSRes.THINGTYPE thingtype;
                    string awardTypeAndCount = ssUtil.GetAwardTypeAndCount(_TaskInfo.stDescInfo.astAwardInfo[j], out awardCount,
                        out enmawardcontenttype, out thingtype);
                    // The count label reads "X" plus the count, for example "X5".
                    countLabel.text = "X" + awardCount;
                    bool active = false;
                    Vector3 vector = Vector3.one;
                    if (awardTypeAndCount != null)
                    {
                        switch (enmawardcontenttype)
                        {
                            case Protocol.ENMAWARDCONTENTTYPE.ENM_AWARD_TYPE_THINGS:
                                switch (thingtype)
                                {
                                    // Virtual things use the SkillMask sprite named by item ID,
                                    // made pixel-perfect and then halved in x and y.
                                    case SSRes.THINGTYPE.THINGTYPEVIRETUAL:
                                        texture.gameObject.SetActiveRecursively(false);
                                        sprite.spriteName = _TaskInfo.stDescInfo.astAwardInfo[j].stContent.stItemValue.dwItemID.ToString();
                                        sprite.MakePixelPerfect();
                                        vector = sprite.transform.localScale;
                                        sprite.transform.localScale = new Vector3(0.5f * vector.x, 0.5f * vector.y, 1f * vector.z);
                                        break;

                                    // Drift item types use a loaded texture instead. Its scale is
                                    // forced to 50 by 50 after ShowTaskTextureIcon has made it
                                    // pixel-perfect.
                                    case SSRes.THINGTYPE.THINGTYPEDRIFTCAR:
                                    case SSRes.THINGTYPE.THINGTYPEDRIFTCARPIECE:
                                    case SSRes.THINGTYPE.THINGTYPEDRIFTCARPART:
                                    case SSRes.THINGTYPE.THINGTYPEDIRIFTMATERIAL:
                                    case SSRes.THINGTYPE.THINGTYPEDRIFTCOMPOMATERIAL:
                                    case SSRes.THINGTYPE.THINGTYPEDRIFTCONSUMABLES:
                                        sprite.gameObject.SetActiveRecursively(false);
                                        ShowTaskTextureIcon(texture, thingtype, _TaskInfo.stDescInfo.astAwardInfo[j].stContent.stItemValue.dwItemID);
                                        texture.transform.localScale = new Vector3(50f, 50f, 1f);
                                        break;

                                    // Any other thing type hides the texture, the sprite and the
                                    // count.
                                    default:
                                        texture.gameObject.SetActiveRecursively(false);
                                        sprite.gameObject.SetActiveRecursively(false);
                                        countLabel.gameObject.SetActiveRecursively(false);
                                        break;
                                }
                                break;

                            // Rewards that are not things keep the sprite and halve its current
                            // scale. The sprite name is set only when an item value is present.
                            default:
                                texture.gameObject.SetActiveRecursively(false);
                                if (_TaskInfo.stDescInfo.astAwardInfo[j].stContent.stItemValue != null)
                                {
                                    sprite.spriteName = _TaskInfo.stDescInfo.astAwardInfo[j].stContent.stItemValue.dwItemID.ToString();
                                }
                                vector = sprite.transform.localScale;
                                sprite.transform.localScale = new Vector3(0.5f * vector.x, 0.5f * vector.y, 1f * vector.z);
                                break;
                        }
                    }
                    else
                    {
                        // With no type text there is nothing to draw, so both icons are hidden
                        // while the count label stays.
                        texture.gameObject.SetActiveRecursively(false);
                        sprite.gameObject.SetActiveRecursively(false);
                    }
                    // The ItemIcon badge is shown only for THINGTYPEDRIFTCARPIECE and
                    // THINGTYPEDRIFTCOMPOMATERIAL.
                    switch (thingtype)
                    {
                        case SSRes.THINGTYPE.THINGTYPEDRIFTCARPIECE:
                        case SSRes.THINGTYPE.THINGTYPEDRIFTCOMPOMATERIAL:
                            active = true;
                            break;
                    }
                    itemIcon.gameObject.SetActiveRecursively(active);
                }
            }
        }
    }

    /// <summary>
    /// Builds a Resources path from a folder and an item ID. Items with chType 0x11 or 0x12 take
    /// their file name from the localization key dwCarMeterialID_&lt;id&gt;. Other items found by
    /// GetThing use the ID itself, and an item GetThing cannot find yields an empty string.
    /// </summary>
    private static string GetDriftItemResPath(uint _itemId, string _relativePath)
    {
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(_itemId);
        if (thing != null)
        {
            if ((thing.chType == 0x11) || (thing.chType == 0x12))
            {
                return (_relativePath + Localization.instance.Get("dwCarMeterialID_" + _itemId));
            }
            return (_relativePath + _itemId);
        }
        return string.Empty;
    }

    /// <summary>
    /// Disabling and then re-enabling the widget runs its OnDisable and then OnEnable, after the
    /// texture and size changes made by the caller.
    /// </summary>
    private static void ShowTexture(UITexture tex)
    {
        tex.enabled = false;
        tex.enabled = true;
    }

    
}
