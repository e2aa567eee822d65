using UnityEngine;

/// <summary>
/// The banner shown when the player crosses the item race finish line, with the rank reached
/// (sprite "irRank" + rank on m_RankSprite).
/// </summary>
public class irFinishLabel : MonoBehaviour
{
    public UISprite m_RankSprite;
    public UILabel m_RankLabel;
    public Animation m_ShowAnim;

    [System.NonSerialized]
    public bool bShow = false;

    public void ShowFinishLabel(int rank)
    {
        bShow = true;
        gameObject.SetActiveRecursively(true);
        if (m_RankSprite != null)
        {
            m_RankSprite.spriteName = "irRank" + rank;
            m_RankSprite.MakePixelPerfect();
        }
        if (m_RankLabel != null)
        {
            m_RankLabel.text = rank.ToString();
        }
        if (m_ShowAnim != null)
        {
            m_ShowAnim.Play();
        }
    }

    public void HideFinishLabel()
    {
        bShow = false;
        gameObject.SetActiveRecursively(false);
    }
}
