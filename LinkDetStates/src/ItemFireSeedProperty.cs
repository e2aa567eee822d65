using Protocol;
using UnityEngine;

/// <summary>
/// One fire seed on the upgrade screen: its level, its fragments against what the next level
/// needs, and whether it is owned yet (a seed is found after the one before it).
/// </summary>
public class ItemFireSeedProperty : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel DebrisLabel;
    public Transform LockRoot;
    public Transform MaxLevelRoot;
    /// <summary>
    /// Played when the seed gains levels.
    /// </summary>
    public GameObject UpdateEffect;
    public GameObject UnableUpdateEffect;
    public float EffectTime = 1.0f;

    private uint m_FireSeedID;

    public uint FireSeedID
    {
        get { return m_FireSeedID; }
    }

    public void Init(FireInfo curInfo, FireInfo previous)
    {
        if (curInfo == null)
        {
            return;
        }
        m_FireSeedID = curInfo.dwFireID;
        uint maxLevel = ssPlayerProfile.Instance.GetFireSeedMaxLevel(m_FireSeedID);
        bool owned = curInfo.wFireLevel > 0;
        bool isMax = curInfo.wFireLevel >= maxLevel;

        if (NameLabel != null)
        {
            NameLabel.text = ssUtil.GetThingItemName(m_FireSeedID);
        }
        if (LevelLabel != null)
        {
            LevelLabel.text = curInfo.wFireLevel + "/" + maxLevel;
        }
        // Not owned and the one before not owned either: shown locked.
        ssUtil.SetObjActive(LockRoot, !owned && previous != null && previous.wFireLevel == 0);
        ssUtil.SetObjActive(MaxLevelRoot, isMax);

        if (DebrisLabel != null)
        {
            int have = ssFireSeedData.GetFireSeedDebrisNum(m_FireSeedID);
            SSRes.FireSeedLevel levelCfg = ssPlayerProfile.Instance.GetFireSeedLevel(m_FireSeedID, owned ? curInfo.wFireLevel : 1u);
            if (isMax || levelCfg == null)
            {
                DebrisLabel.text = have.ToString();
            }
            else
            {
                bool enough = have >= levelCfg.dwUpdateNeedDebrisNum;
                string color = string.Empty;
                MenuFireSeedProperty menu = MenuComponent<MenuFireSeedProperty>.Instance;
                if (menu != null)
                {
                    color = enough ? menu.FireSeedDebrisNumEnoughColor : menu.FireSeedDebrisNumNotEnoughColor;
                }
                DebrisLabel.text = color + have + "[-]/" + levelCfg.dwUpdateNeedDebrisNum;
            }
        }
    }

    private void ShowEffect(GameObject template)
    {
        if (template == null)
        {
            return;
        }
        GameObject effect = Instantiate(template) as GameObject;
        ssUtil.Attach2Parent(effect.transform, transform);
        Destroy(effect, EffectTime);
    }

    public void PlayUpdateEffect(int levelUp)
    {
        if (levelUp > 0)
        {
            ShowEffect(UpdateEffect);
        }
    }

    public void PlayUnableUpdateEffect()
    {
        ShowEffect(UnableUpdateEffect);
    }
}
