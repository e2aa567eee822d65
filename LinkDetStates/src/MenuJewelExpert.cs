/*
 * Shows a panel comparing the player's current jewel combat level with the next one. Show fetches
 * a two-entry config array for the current combat value from ssPlayerProfile. Entry 0 fills the
 * current-level labels and entry 1 the next-level labels; when both entries are the same object,
 * the next-level labels show the max-level text instead. Every label text is a Localization key
 * built from LocIdPrefix plus a suffix.
 */
using System;
using UnityEngine;

using SSRes;

public class MenuJewelExpert : MonoBehaviour
{
    [Serializable]
    public class ExpertLevelInfo
    {
        public UILabel title;

        public UILabel combatValue;

        public UILabel scoreAddition;

        /// <summary>
        /// The current level shows the player's actual combat value, while the next level shows
        /// that level's dwCombatValueLow threshold. The score ratio is scaled by 0.1, so 125
        /// displays as 12.5.
        /// </summary>
        public void Fill(CombatValueCfg _cfg, bool _isNext, string _locIdPrefix)
        {
            if (_cfg != null)
            {
                if (title)
                {
                    string locSuffix = _isNext ? "NextTitle" : "CurrentTitle";
                    title.text = string.Format(Localization.instance.Get(_locIdPrefix + locSuffix), _cfg.bCombatLevel);
                }

                if (combatValue)
                {
                    string locSuffix = _isNext ? "NextCombatValue" : "CurrentCombatValue";
                    uint numStr = _isNext ? _cfg.dwCombatValueLow : GemsDataManager.Instance.CurrentCombatValue;
                    combatValue.text = string.Format(Localization.instance.Get(_locIdPrefix + locSuffix), numStr);
                }

                if (scoreAddition)
                {
                    string locSuffix = _isNext ? "NextScoreAddition" : "CurrentScoreAddition";
                    scoreAddition.text = string.Format(Localization.instance.Get(_locIdPrefix + locSuffix), _cfg.dwScoreRatio * 0.1f);
                }
            }
        }

        /// <summary>
        /// The title is formatted with an empty string, and the combat label shows the max-level
        /// text.
        /// </summary>
        public void MaxLevel(string _locIdPrefix)
        {
            if (title)
            {
                title.text = string.Format(Localization.instance.Get(_locIdPrefix + "NextTitle"), string.Empty);
            }

            if (combatValue)
            {
                combatValue.text = string.Format(Localization.instance.Get(_locIdPrefix + "MaxLevel"));
            }

            if (scoreAddition)
            {
                scoreAddition.text = string.Empty;
            }
        }
    }

    public ExpertLevelInfo currentLevel;

    public ExpertLevelInfo nextLevel;

    public UILabel description;

    /// <summary>
    /// Key prefix formed from the class name, such as "MenuJewelExpert_" followed by "Desc".
    /// </summary>
    public readonly string LocIdPrefix = typeof(MenuJewelExpert).ToString() + "_";

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        if (ssPlayerProfile.Instance != null && GemsDataManager.Instance != null)
        {
            CombatValueCfg[] cfgs = ssPlayerProfile.Instance.GetJewelCombatValueCfgByCombatValue(GemsDataManager.Instance.CurrentCombatValue);
            // A null array or one of any other length leaves the labels unchanged, although the
            // panel has already been activated.
            if (cfgs != null && cfgs.Length == 2)
            {
                if (currentLevel != null)
                {
                    currentLevel.Fill(cfgs[0], false, LocIdPrefix);
                }

                if (nextLevel != null)
                {
                    // Comparison is by reference, so identical entries mean there is no next
                    // level.
                    if (cfgs[0] != cfgs[1])
                    {
                        nextLevel.Fill(cfgs[1], true, LocIdPrefix);
                    }
                    else
                    {
                        nextLevel.MaxLevel(LocIdPrefix);
                    }
                }

                if (description)
                {
                    description.text = Localization.instance.Get(LocIdPrefix + "Desc");
                }
            }
        }
    }

	public void Hide()
	{
        gameObject.SetActiveRecursively(false);
    }
}
