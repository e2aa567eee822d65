using UnityEngine;

/// <summary>
/// HUD combo counter of a car skill: the number bounces in when shown or raised, and the skill's
/// score can be shown under it.
/// </summary>
public class GameUIBouncingCombo : MonoBehaviour
{
    public UILabel NumLabel;
    public UILabel ScoreLabel;
    /// <summary>
    /// Scale the number starts from when it bounces.
    /// </summary>
    public float BounceScale = 1.5f;

    int mNum;
    float mBounceTime;
    float mBounceDuration = 0.1f;

    /// <summary>
    /// Shows the count, bouncing over bounceTime seconds.
    /// </summary>
    public void Show(int num, float bounceTime)
    {
        gameObject.SetActiveRecursively(true);
        if (ScoreLabel != null)
        {
            ScoreLabel.gameObject.SetActiveRecursively(false);
        }
        mNum = num;
        mBounceDuration = Mathf.Max(0.01f, bounceTime);
        Refresh();
    }

    public void AddTargetNum(int added)
    {
        mNum += added;
        Refresh();
    }

    public void ShowSkillComboScore(int score, bool finishShow)
    {
        if (ScoreLabel == null)
        {
            return;
        }
        ScoreLabel.gameObject.SetActiveRecursively(true);
        ScoreLabel.text = score.ToString();
        if (finishShow)
        {
            Invoke("Hide", 1f);
        }
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        gameObject.SetActiveRecursively(false);
    }

    void Refresh()
    {
        if (NumLabel != null)
        {
            NumLabel.text = mNum.ToString();
        }
        mBounceTime = mBounceDuration;
    }

    void Update()
    {
        if (NumLabel == null || mBounceTime <= 0f)
        {
            return;
        }
        mBounceTime = Mathf.Max(0f, mBounceTime - Time.deltaTime);
        float scale = Mathf.Lerp(1f, BounceScale, mBounceTime / mBounceDuration);
        NumLabel.transform.localScale = new Vector3(scale, scale, 1f);
    }
}
