using UnityEngine;

/// <summary>
/// A player skill button of the item race HUD: the skill's icon ("irSkill" + skill id unless set
/// otherwise), the broken effect shown once the skill is used, and the restore effect.
/// </summary>
public class irSkillButton : MonoBehaviour
{
    public UISprite m_SkillIcon;
    public GameObject m_BrokenEffect;
    public GameObject m_RestoreEffect;

    [System.NonSerialized]
    public int m_Index;
    [System.NonSerialized]
    public Protocol.IR_PLAYER_SKILL m_SkillType;

    public void InitSkillButton(int index, Protocol.IR_PLAYER_SKILL skillType)
    {
        m_Index = index;
        m_SkillType = skillType;
        SetSkillImge("irSkill" + (int)skillType);
        HideBrokenEffect();
        HideRestoreEffect();
    }

    public void SetSkillImge(string spriteName)
    {
        if (m_SkillIcon != null && !string.IsNullOrEmpty(spriteName))
        {
            m_SkillIcon.spriteName = spriteName;
        }
    }

    public void ShowBrokenEffect()
    {
        HideRestoreEffect();
        if (m_BrokenEffect != null)
        {
            m_BrokenEffect.SetActiveRecursively(true);
        }
    }

    public void HideBrokenEffect()
    {
        if (m_BrokenEffect != null)
        {
            m_BrokenEffect.SetActiveRecursively(false);
        }
    }

    public void HideRestoreEffect()
    {
        if (m_RestoreEffect != null)
        {
            m_RestoreEffect.SetActiveRecursively(false);
        }
    }
}
