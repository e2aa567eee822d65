using UnityEngine;

/// <summary>
/// HUD button of the car's combo skills (crazy pass, combo accumulate): the fill shows how far the
/// combos have charged the skill; while a combo skill runs the button shows its active state and
/// the ready effect.
/// </summary>
public class GameUIVehicleSkillCD : GameUISkillCD
{
    public UIFilledSprite ChargeSprite;

    private float mFillment = 0f;

    static bool ComboSkillActive
    {
        get
        {
            return ssBufferMgr.Instance != null
                && (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS)
                    || ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE));
        }
    }

    /// <summary>Redraws the button from the combo skills' state.</summary>
    public void RefreshButton()
    {
        bool active = ComboSkillActive;
        if (Background_NoCD != null)
        {
            NGUITools.SetActive(Background_NoCD, active);
        }
        if (Background_CD != null)
        {
            NGUITools.SetActive(Background_CD, !active);
        }
        RefreshFillment(active ? 1f : mFillment);
    }

    /// <summary>Charge share from 0 to 1; the ready effect plays when it is full.</summary>
    public void RefreshFillment(float ratio)
    {
        mFillment = Mathf.Clamp01(ratio);
        if (ChargeSprite != null)
        {
            ChargeSprite.fillAmount = mFillment;
        }
        if (m_Effect != null)
        {
            NGUITools.SetActive(m_Effect, mFillment >= 1f);
        }
    }

    protected override bool CanUpdate()
    {
        return false;
    }
}
