using UnityEngine;

/// <summary>
/// HUD popup of a perfect dodge with its score; playing while shown.
/// </summary>
public class GameUIPerfectDodge : MonoBehaviour
{
    public UILabel ScoreLabel;
    public float ShowTime = 1.5f;

    float mEndTime;

    public bool IsPlaying
    {
        get { return gameObject.active && Time.time < mEndTime; }
    }

    public void ShowPerfectDodgeScore(int score)
    {
        gameObject.SetActiveRecursively(true);
        if (ScoreLabel != null)
        {
            ScoreLabel.text = score.ToString();
        }
        mEndTime = Time.time + ShowTime;
    }

    void Update()
    {
        if (Time.time >= mEndTime)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
