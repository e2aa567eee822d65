using UnityEngine;

/// <summary>
/// HUD button of a transforming car's cool-down skill: its icons come from the skill, the
/// cool-down fill and seconds follow the skill's own cool-down, and the ready effect plays once
/// the cool-down is over.
/// </summary>
public class GameUITCarSkillCD : GameUISkillCD
{
    public VehicleSkillBuffer VehicleSkill = null;

    public override void RefreshButton(VehicleSkillBuffer skill, string spriteNameSkillOn, string spriteNameSkillOff)
    {
        VehicleSkill = skill;
        base.RefreshButton(skill, spriteNameSkillOn, spriteNameSkillOff);
        SetSprite("Skill_On", spriteNameSkillOn);
        SetSprite("Skill_Off", spriteNameSkillOff);
        RefreshStatus();
    }

    void SetSprite(string child, string spriteName)
    {
        Transform t = transform.Find(child);
        if (t != null)
        {
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = spriteName;
            }
        }
    }

    protected override float GetCurCDTime()
    {
        return VehicleSkill != null ? VehicleSkill.CurCDTime : base.GetCurCDTime();
    }

    protected override float GetSkillCDTime()
    {
        return VehicleSkill != null ? VehicleSkill.SkillCDTime : base.GetSkillCDTime();
    }

    /// <summary>Plays the ready effect when the skill is out of cool-down, stops it otherwise.</summary>
    public void RefreshStatus()
    {
        if (m_Effect == null)
        {
            return;
        }
        bool ready = GetCurCDTime() <= 0f;
        m_Effect.SendMessage(ready ? "Play" : "Stop");
    }
}
