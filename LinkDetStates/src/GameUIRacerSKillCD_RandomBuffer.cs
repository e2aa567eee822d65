using System.Collections;
using UnityEngine;

/// <summary>
/// HUD button of the racer's random-buffer skill: on top of the cool-down display, it flashes its
/// effect for ActiveEffectTime seconds each time the skill hands out a buffer.
/// </summary>
public class GameUIRacerSKillCD_RandomBuffer : GameUISkillCD
{
    public GameObject m_ActiveEffect;
    public float ActiveEffectTime = 1f;

    public void PlayActiveEffect()
    {
        if (m_ActiveEffect == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        StopCoroutine("HideActiveEffect");
        NGUITools.SetActive(m_ActiveEffect, false);
        NGUITools.SetActive(m_ActiveEffect, true);
        StartCoroutine("HideActiveEffect");
    }

    IEnumerator HideActiveEffect()
    {
        yield return new WaitForSeconds(ActiveEffectTime);
        NGUITools.SetActive(m_ActiveEffect, false);
    }
}
