/*
 * Drives one gem socket widget, switching its icon, lock, add marker, red point, level label,
 * quality badge and frame colours. For the player's own socket, assigning gemsInstanceID does all
 * the work: a nonzero id looks the gem up in GemsDataManager and shows it, while zero shows either
 * an empty socket or a locked one, depending on m_bOwn. For another player's socket,
 * SetOtherGemData fills the same widget from a JewelVisibleInfo and keeps that info so a click can
 * open a tip. The level and type labels are found by child name under this object, and the frame
 * parts by child name under m_uiFramework.
 */
using UnityEngine;
using Protocol;


public class GemNotch : MonoBehaviour
{
    /// <summary>
    /// 是不是自己的孔
    /// </summary>
    public bool m_bOwn;

    /// <summary>
    /// 是否可以打孔
    /// </summary>
    public bool m_bCanPunch;

    /// <summary>
    /// 是否有宝石
    /// </summary>
    public bool m_bHasGem;

    /// <summary>
    /// Socket type passed to GemsDataManager to count matching gems and punch tools, and used by
    /// the setter to build the type label key.
    /// </summary>
    public byte m_notchType;

    public UISprite m_uiICON;

    public UISprite m_uiICONShadow;

    public UISprite m_uiAddFlag;

    public GameObject m_uiLock;

    public GameObject m_uiFramework;

    public GameObject m_uiRedPoint;

    public UILabel m_uiQualityLevel;

    public GameObject m_uiQualityLevelBG;

    /// <summary>
    /// Backing value for gemsInstanceID; 0 means no gem is inlaid.
    /// </summary>
    private ulong m_gemsInstanceID;
    
    /// <summary>
    /// Looked up lazily by GetGemLevelLabel from the child named "Level"; it stays null if there is
    /// no such child, and every use checks it first.
    /// </summary>
    private UILabel m_uiLevel;

    /// <summary>
    /// Set only when SetOtherGemData receives a nonzero jewel id; OnClickOtherGemNotch opens tips
    /// only when it is set.
    /// </summary>
    private JewelVisibleInfo otherJewelInfo;

    private void OnEnable()
    {
        // Each enable resets the socket to the empty layout through the setter, but only when the
        // icon, add flag and lock are all assigned.
        if (null != m_uiICON && null != m_uiAddFlag && null != m_uiLock)
        {
            gemsInstanceID = 0;
        }
    }

    /// <summary>
    /// The setter rebuilds every widget, so assigning the same id again still refreshes the red
    /// point, badge and add marker from current data.
    /// </summary>
    public ulong gemsInstanceID
    {
        get
        {
            return m_gemsInstanceID;
        }

        set
        {
            m_gemsInstanceID = value;
            // Resolves the level label before either branch shows or hides it.
            GetGemLevelLabel();

            // 已经镶嵌宝石
            if (m_gemsInstanceID > 0)
            {
                if (null != m_uiLock)
                {
                    m_uiLock.gameObject.SetActiveRecursively(false);
                }

                if (null != m_uiAddFlag)
                {
                    m_uiAddFlag.gameObject.SetActiveRecursively(false);
                }

                if (null != m_uiFramework)
                {
                    m_uiFramework.gameObject.SetActiveRecursively(true);
                }

                if (null != m_uiICONShadow)
                {
                    m_uiICONShadow.gameObject.SetActiveRecursively(false);
                }

                // If GemInfo is null, the level, frame colour, red point and quality badge keep
                // their previous state, while the icon below is still set.
                GemInfo gemInfo = GemsDataManager.Instance.GetOwnGemInfo(m_gemsInstanceID);
                if (gemInfo != null)
                {
                    if (null != m_uiLevel)
                    {
                        SetGemLevel(gemInfo.level);
                        m_uiLevel.gameObject.SetActiveRecursively(true);
                    }

                    SetFrameworkColor(gemInfo.gemServerInfo.bStoneQuality);

                    // On a filled socket the red point marks a gem that CanAdvanceByCond allows to
                    // advance.
                    if (GemsDataManager.Instance.CanAdvanceByCond(m_gemsInstanceID))
                    {
                        if (null != m_uiRedPoint)
                        {
                            m_uiRedPoint.SetActiveRecursively(true);
                        }
                    }
                    else if (null != m_uiRedPoint)
                    {
                        m_uiRedPoint.SetActiveRecursively(false);
                    }
                    
                    if(null != m_uiQualityLevel)
                    {
                        m_uiQualityLevel.gameObject.SetActiveRecursively(true);  
                        m_uiQualityLevel.text = GemsDataManager.Instance.GetQualityExtraLevel(gemInfo.gemServerInfo.bStoneQuality);
                        if (null != m_uiQualityLevelBG)
                        {
                            // The badge background is shown only when GetQualityExtraLevel
                            // returned non-empty text; an empty string hides it.
                            if (m_uiQualityLevel.text.Length > 0)
                            {
                                m_uiQualityLevelBG.SetActiveRecursively(true);
                            }
                            else
                            {
                                m_uiQualityLevelBG.SetActiveRecursively(false);
                            }
                        }
                    }
                }

                m_uiICON.gameObject.SetActiveRecursively(true);

                // A null description makes SetGemIcon fall back to a fixed sprite name instead of
                // the jewel id.
                SSRes.JewelList gemDesc = GemsDataManager.Instance.GetGemDesc(m_gemsInstanceID);
                SetGemIcon(gemDesc);

            }
            else // 没镶嵌
            {
                if (null != m_uiLevel)
                {
                    m_uiLevel.gameObject.SetActiveRecursively(false);
                }

                if (null != m_uiICON)
                {
                    m_uiICON.gameObject.SetActiveRecursively(false);
                }
                if (null != m_uiFramework)
                {
                    m_uiFramework.gameObject.SetActiveRecursively(true);
                }

                if (null != m_uiQualityLevel)
                {
                    m_uiQualityLevel.gameObject.SetActiveRecursively(false);
                }

                if (null != m_uiQualityLevelBG)
                {
                    m_uiQualityLevelBG.gameObject.SetActiveRecursively(false);
                }

                // Quality 0 turns off BGLight and takes the zero-quality colours for the empty
                // socket.
                SetFrameworkColor(0);

                // Own empty socket: the add marker and shadow are shown, the lock is hidden and
                // the red point is cleared.
                if (m_bOwn)
                {
                    if (null != m_uiAddFlag)
                    {
                        m_uiAddFlag.gameObject.SetActiveRecursively(true);
                    }
                    if (null != m_uiICONShadow)
                    {
                        m_uiICONShadow.gameObject.SetActiveRecursively(true);
                    }
                    if (null != m_uiLock)
                    {
                        m_uiLock.gameObject.SetActiveRecursively(false);
                    }
                    if (null != m_uiRedPoint)
                    {
                        m_uiRedPoint.SetActiveRecursively(false);
                    }

                    // 拥有对应宝石
                    if (GemsDataManager.Instance.GetGemsNumByNothType(m_notchType, true) > 0)
                    {
                        if (null != m_uiAddFlag)
                        {
                            m_uiAddFlag.spriteName = "jjj1";
                        }
                    }
                    else if (null != m_uiAddFlag)
                    {
                        m_uiAddFlag.spriteName = "jjj2";
                    }
                }
                else
                {
                    // A socket that is not owned shows the lock; its red point is lit only when at
                    // least one punch tool for this notch type exists.
                    if (null != m_uiLock)
                    {
                        m_uiLock.gameObject.SetActiveRecursively(true);
                    }

                    if (null != m_uiAddFlag)
                    {
                        m_uiAddFlag.gameObject.SetActiveRecursively(false);
                    }

                    if (null != m_uiICONShadow)
                    {
                        m_uiICONShadow.gameObject.SetActiveRecursively(false);
                    }

                    // 拥有打孔工具
                    if (GemsDataManager.Instance.GetPunchNotchToolNum(m_notchType) > 0)
                    {
                        if (null != m_uiRedPoint)
                        {
                            m_uiRedPoint.SetActiveRecursively(true);
                        }
                    }
                    else if (null != m_uiRedPoint)
                    {
                        m_uiRedPoint.SetActiveRecursively(false);
                    }
                }
            }

            // Runs for both branches, so the type label always follows m_notchType here.
            SetGemType(m_notchType);
        }
    }

    /// <summary>
    /// 显示其他玩家的宝石
    /// </summary>
    /// <param name="_jewelVisibleInfo"></param>
    public void SetOtherGemData(JewelVisibleInfo _jewelVisibleInfo)
    {
        // Null info or a jewel id of 0 falls to the reset branch, which clears the level, colour
        // and type and shows a fixed icon.
        if (null != _jewelVisibleInfo && _jewelVisibleInfo.dwJewelID != 0)
        {
            if (null != m_uiICONShadow)
            {
                m_uiICONShadow.gameObject.SetActiveRecursively(false);
            }
            
            GetGemLevelLabel();
            SetGemLevel(_jewelVisibleInfo.bJewelLvl);
            SetFrameworkColor(_jewelVisibleInfo.bJewelQuality);

            SSRes.JewelList gemDesc = GemsDataManager.Instance.GetGemDescByGemId(_jewelVisibleInfo.dwJewelID);
            if(null != gemDesc)
            {
                // The table's bJewelType is one higher than the label index; for example, type 3
                // looks up "GemNotchType_2".
                SetGemType((byte)(gemDesc.bJewelType - 1));
                SetGemIcon(gemDesc);
            }
            else
            {
                SetGemType(0);
                // If the id has no description, the type label uses index 0 and the icon gets a
                // fixed sprite name.
                m_uiICON.spriteName = "7001";
            }
            otherJewelInfo = _jewelVisibleInfo;
        }
        else
        {
            if (null != m_uiICONShadow)
            {
                m_uiICONShadow.gameObject.SetActiveRecursively(false);
            }

            GetGemLevelLabel();
            SetGemLevel(0);
            SetFrameworkColor(0);
            SetGemType(0);
            m_uiICON.spriteName = "7001";
        }
    }

    /// <summary>
    /// Expects children named Background, FrameDown, FrameUp and BGLight under m_uiFramework;
    /// FrameDown and FrameUp share the FRAMEWORK colour, while Background gets the BACKGROUND
    /// colour for the same quality.
    /// </summary>
    private void SetFrameworkColor(byte quality)
    {
        if(m_uiFramework)
        {
            UISlicedSprite m_uiBackGround = m_uiFramework.transform.FindChild("Background").GetComponent<UISlicedSprite>();
            UISlicedSprite m_uiFrameDown = m_uiFramework.transform.FindChild("FrameDown").GetComponent<UISlicedSprite>();
            UISlicedSprite m_uiFrameUp = m_uiFramework.transform.FindChild("FrameUp").GetComponent<UISlicedSprite>();
            GameObject m_uiBGLight = m_uiFramework.transform.FindChild("BGLight").gameObject;

            if (quality == 0)
            {
                m_uiBGLight.SetActiveRecursively(false);
            }
            else
            {
                m_uiBGLight.SetActiveRecursively(true);
            }

            m_uiBackGround.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
            m_uiFrameDown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
            m_uiFrameUp.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        }
    }

    private void GetGemLevelLabel()
    {
        // Once a label has been found it is cached, and later calls do nothing.
        if (!m_uiLevel)
        {
            Transform levelTransform = transform.FindChild("Level");
            if(null != levelTransform)
            {
                m_uiLevel = levelTransform.gameObject.GetComponent<UILabel>();
            }
            
        }
    }

    private void SetGemLevel(byte _level)
    {
        if (m_uiLevel)
        {
            // Uses NGUI inline colour codes; for example, level 5 renders as "[FFFFFF]Lv.
            // [FFD100]5", so the prefix and the number take different colours.
            m_uiLevel.text = string.Format("[FFFFFF]Lv. [FFD100]{0}", _level);
        }
    }

    private void SetGemType(byte _type)
    {
        Transform nameTransform = transform.FindChild("Name");
        if(null != nameTransform)
        {
            UILabel uiGemType = nameTransform.GetComponent<UILabel>();
            if (null != uiGemType)
            {
                // Builds the localization key from the type; for example, 2 gives
                // "GemNotchType_2". Nothing happens if the "Name" child or its UILabel is absent.
                uiGemType.text = Localization.instance.Get(string.Format("GemNotchType_{0}", _type));
            }
        }
    }

    private void SetGemIcon(SSRes.JewelList _desc)
    {
        if (null != _desc)
        {
            if (null != m_uiICON)
            {
                // Atlas sprite names are the jewel id as decimal text; UpdateUVs(true) makes the
                // sprite recompute its UVs for the new name.
                m_uiICON.spriteName = _desc.dwJewelID.ToString();
                m_uiICON.UpdateUVs(true);
            }

        }
        else
        {
            if (null != m_uiICON)
            {
                m_uiICON.spriteName = "ButtonLottery";
            }
            
        }
    }

    /// <summary>
    /// Opens GemsTips for the stored info with "UI2" and does nothing until SetOtherGemData has
    /// stored one.
    /// </summary>
    private void OnClickOtherGemNotch()
    {
        if(null != otherJewelInfo)
        {
            GemsTips.Create(otherJewelInfo, "UI2");
        }
    }
}
