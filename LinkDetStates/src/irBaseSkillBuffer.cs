using UnityEngine;
using Protocol;

/// <summary>
/// Base of the item-race skill and item buffers: a cooldown that starts when the skill fires and
/// runs down every frame, and the skill or item parameters the server gave (times in thousandths,
/// see irItemRaceInfo.SYNC_FLOAT_PRICISE). Skill attribute type 2 is the effect time.
/// </summary>
public class irBaseSkillBuffer : BufferItem
{
    public const byte ATTR_EFFECT_TIME = 2;

    /// <summary>Cooldown in seconds after the skill fires.</summary>
    public float CDTime = 10f;
    public FloatCrypto LeftCDTime = new FloatCrypto(0f);

    protected PVPSkill m_SkillParam = null;
    protected PropParam m_PropParam = null;

    /// <summary>Share of the cooldown still to run: 1 just after firing, 0 when ready.</summary>
    public float GetCDTimeRatio()
    {
        if (CDTime <= 0f)
        {
            return 0f;
        }
        return Mathf.Clamp01(LeftCDTime.Value / CDTime);
    }

    public void UpdateCDTime()
    {
        if (LeftCDTime.Value > 0f)
        {
            LeftCDTime.Value = Mathf.Max(0f, LeftCDTime.Value - Time.deltaTime);
        }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        LeftCDTime.Value = CDTime;
    }

    /// <summary>Takes the skill's level attributes; the effect time attribute sets the buffer length.</summary>
    public void irSetSkillParam(PVPSkill skill)
    {
        m_SkillParam = skill;
        if (skill == null)
        {
            return;
        }
        float effectTime = GetSkillAttr(ATTR_EFFECT_TIME);
        if (effectTime > 0f)
        {
            BufferDuration = effectTime;
        }
    }

    /// <summary>Copies the attributes taken by irSetSkillParam into skill (none when nothing was set).</summary>
    public void irGetSkillParam(ref PVPSkill skill)
    {
        if (skill == null)
        {
            return;
        }
        if (m_SkillParam == null)
        {
            skill.bAttrNum = 0;
            return;
        }
        skill.bPVPSkillLv = m_SkillParam.bPVPSkillLv;
        skill.bAttrNum = m_SkillParam.bAttrNum;
        for (int i = 0; i < m_SkillParam.bAttrNum && i < skill.astSkillAttr.Length; ++i)
        {
            skill.astSkillAttr[i].bAttrType = m_SkillParam.astSkillAttr[i].bAttrType;
            skill.astSkillAttr[i].dwAttrValue = m_SkillParam.astSkillAttr[i].dwAttrValue;
        }
    }

    /// <summary>Value of the first attribute of the type, in game units (seconds for times); 0 when absent.</summary>
    public float GetSkillAttr(byte attrType)
    {
        if (m_SkillParam == null)
        {
            return 0f;
        }
        for (int i = 0; i < m_SkillParam.bAttrNum; ++i)
        {
            if (m_SkillParam.astSkillAttr[i].bAttrType == attrType)
            {
                return m_SkillParam.astSkillAttr[i].dwAttrValue / irItemRaceInfo.SYNC_FLOAT_PRICISE;
            }
        }
        return 0f;
    }

    /// <summary>Takes the item parameters; dwPara1 is the item's effect time.</summary>
    public void irSetPropParam(PropParam param)
    {
        m_PropParam = param;
        if (param != null && param.dwPara1 > 0)
        {
            BufferDuration = param.dwPara1 / irItemRaceInfo.SYNC_FLOAT_PRICISE;
        }
    }
}
