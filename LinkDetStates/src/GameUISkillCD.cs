using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the skill buttons of the race HUD: the cool-down fill and seconds, the cool-down and
/// ready backgrounds and effect, the uses left, and fading the button in and out (no press while
/// fading).
/// </summary>
public class GameUISkillCD : MonoBehaviour
{
    public UIFilledSprite CDSprite;
    public UILabel CDTimeLabel;
    public GameObject Background_CD;
    public GameObject Background_NoCD;
    /// <summary>
    /// Effect played while the skill is ready.
    /// </summary>
    public GameObject m_Effect;
    public UILabel SurplusNumLabel;
    /// <summary>
    /// Uses left; negative for no limit.
    /// </summary>
    public int SurplusNum = -1;
    public float FadeTime = 0.3f;

    [System.NonSerialized]
    public bool FadeInOut;

    protected float mCurCDTime;
    protected float mSkillCDTime;

    /// <summary>
    /// Binds the button to a car skill and its sprites.
    /// </summary>
    public virtual void RefreshButton(VehicleSkillBuffer skill, string spriteNameSkillOn, string spriteNameSkillOff)
    {
        if (skill != null)
        {
            mSkillCDTime = skill.SkillCDTime;
            mCurCDTime = skill.CurCDTime;
        }
    }

    protected virtual bool CanUpdate()
    {
        return gameObject.active;
    }

    protected virtual float GetCurCDTime()
    {
        return mCurCDTime;
    }

    protected virtual float GetSkillCDTime()
    {
        return mSkillCDTime;
    }

    protected virtual void Update()
    {
        if (!CanUpdate())
        {
            return;
        }
        mCurCDTime = Mathf.Max(0f, mCurCDTime - Time.deltaTime);
        float cur = GetCurCDTime();
        float total = GetSkillCDTime();
        bool inCD = cur > 0f && total > 0f;
        if (CDSprite != null)
        {
            CDSprite.gameObject.SetActive(inCD);
            CDSprite.fillAmount = inCD ? cur / total : 0f;
        }
        if (CDTimeLabel != null)
        {
            CDTimeLabel.text = inCD ? Mathf.CeilToInt(cur).ToString() : string.Empty;
        }
        if (Background_CD != null && Background_CD.activeSelf != inCD)
        {
            Background_CD.SetActive(inCD);
        }
        if (Background_NoCD != null && Background_NoCD.activeSelf == inCD)
        {
            Background_NoCD.SetActive(!inCD);
        }
    }

    /// <summary>
    /// One use spent.
    /// </summary>
    protected void UpdateSurplusNum()
    {
        if (SurplusNum > 0)
        {
            SurplusNum--;
        }
        if (SurplusNumLabel != null)
        {
            SurplusNumLabel.text = SurplusNum >= 0 ? SurplusNum.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Fades the button in (enable) or out; it takes no press until the fade is over.
    /// </summary>
    public void SetDisplayState(bool enable)
    {
        if (enable)
        {
            gameObject.SetActive(true);
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine(Fade(enable));
    }

    IEnumerator Fade(bool enable)
    {
        FadeInOut = true;
        yield return new WaitForSeconds(FadeTime);
        FadeInOut = false;
        if (!enable)
        {
            gameObject.SetActive(false);
        }
    }
}
