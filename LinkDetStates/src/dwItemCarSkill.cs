/*
 * Fills one skill row of a car: the icon, the name, and either the level-up controls for an active
 * skill or an unlock tip for a locked one. RefreshSkillItem activates the row and stores all of
 * its arguments on the component. It then picks one of the two layouts from _bIsActive and sets
 * both backgrounds so that at most one of them shows.
 */
using UnityEngine;
using System;
using SSRes;
using Protocol;

public class dwItemCarSkill : MonoBehaviour
{
    public UISprite         m_spriteSkillIcon;
    public UILabel          m_labelSkillName;
    public UILabel          m_labelSkillLevel;

    public GameObject       m_goLevelUp;
    public UILabel          m_labelLevelUpCost;
    public UILabel          m_labelLevelTip;

    /// <summary>
    /// Values copied from RefreshSkillItem's arguments, kept on the row along with the flag below.
    /// </summary>
    public UInt64           m_instanceID;
    public UInt32           m_itemID;
    public UInt32           m_skillID;
    public UInt16           m_skillLevel;
    public UInt32           m_upgradeCost;

    public UISlicedSprite   m_cannotUpgradeBG;
    public UISlicedSprite   m_lockedBG;

    [HideInInspector]
    public bool             m_bIsActive        = false;

    

    public void RefreshSkillItem(UInt64 _instanceID, UInt32 _itemID, UInt32 _skillID, UInt16 _skillLevel, UInt32 _upgradeCost, bool _bIsActive)
    {
        gameObject.SetActiveRecursively(true);

        m_instanceID                                = _instanceID;
        m_itemID                                    = _itemID;
        m_skillID                                   = _skillID;
        m_skillLevel                                = _skillLevel;
        m_upgradeCost                               = _upgradeCost;
        m_bIsActive                                 = _bIsActive;

        

        // The sprite name for the icon is looked up through localization by skill ID.
        m_spriteSkillIcon.spriteName                = Localization.instance.Get("dwCarSkillID_" + _skillID);
        m_spriteSkillIcon.MakePixelPerfect();

        m_labelSkillName.text                       = dwDriftCarQualityCfg.GetSkillName(_itemID, _skillID);

        if (_bIsActive)
        {
            m_goLevelUp.SetActiveRecursively(true);
            m_labelLevelUpCost.text                 = _upgradeCost.ToString();

            m_labelSkillLevel.gameObject.SetActiveRecursively(true);
            m_labelSkillLevel.text                  = string.Format(Localization.instance.Get("dwCarSkillLevel"), _skillLevel);

            m_labelLevelTip.gameObject.SetActiveRecursively(false);

            m_lockedBG.gameObject.SetActiveRecursively(false);

            dwPlayerDriftCarMgr.CarSkillLevelUpResult skillResult = dwPlayerDriftCarMgr.CanSkillLevelUp(m_instanceID, m_skillID);
            // The cannot-upgrade background shows when the skill is at its maximum level, or when
            // the check returns any result other than None or SkillPointZero. Having no skill
            // points left does not turn it on by itself.
            if ((m_skillLevel >= dwDriftCarSkillValueCfg.GetMaxSkillLevel(m_itemID, m_skillID))
                || (skillResult != dwPlayerDriftCarMgr.CarSkillLevelUpResult.None
                && skillResult != dwPlayerDriftCarMgr.CarSkillLevelUpResult.SkillPointZero))
            {
                m_cannotUpgradeBG.gameObject.SetActiveRecursively(true);
            }
            else
            {
                m_cannotUpgradeBG.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            m_goLevelUp.SetActiveRecursively(false);
            m_labelSkillLevel.gameObject.SetActiveRecursively(false);

            m_labelLevelTip.gameObject.SetActiveRecursively(true);
            // The tip names the quality at which the car unlocks this skill, taken from the car
            // quality configuration.
            UInt32 unlockQualityLevel               = dwDriftCarQualityCfg.GetCarQualityEnabelSkill(_itemID, _skillID);
            m_labelLevelTip.text                    = string.Format(Localization.instance.Get("dwCarSkillEnableTip"), dwDriftWorldColorMgr.Instance.GetQulityLevelText((Byte)unlockQualityLevel));

            m_lockedBG.gameObject.SetActiveRecursively(true);
            // A locked row shows only the locked background, never the cannot-upgrade one.
            m_cannotUpgradeBG.gameObject.SetActiveRecursively(false);
        }
    }
}
