using UnityEngine;

/// <summary>
/// A row of the full player ranking: place, name, score of the week, and the heart or
/// challenge button of the row's player.
/// </summary>
public class ItemAllRank : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UILabel ScoreLabel;
    public PlayerPortrait Portrait;
    /// <summary>
    /// Shown on other players' rows that take hearts.
    /// </summary>
    public GameObject HeartButton;
    /// <summary>
    /// Shown on friends' rows to challenge them.
    /// </summary>
    public GameObject PVPButton;

    [System.NonSerialized]
    public PlayerItemData itemData;

    public int DisplayIndex
    {
        get { return itemData != null ? itemData.displayRank : -1; }
    }

    public bool IsSelf
    {
        get { return itemData != null && itemData.IsSelf; }
    }

    public void Init(PlayerItemData data)
    {
        itemData = data;
        Refresh();
    }

    public void Refresh()
    {
        if (itemData == null)
        {
            return;
        }
        if (RankLabel != null)
        {
            RankLabel.text = itemData.displayRank.ToString();
        }
        if (NameLabel != null)
        {
            NameLabel.text = itemData.IsSelf ? ssPlayerInfo.NickName : itemData.Name;
        }
        if (ScoreLabel != null)
        {
            ScoreLabel.text = ssUtil.FmtNum((long)itemData.Score(true));
        }
        if (Portrait != null)
        {
            Portrait.Set(itemData.IsSelf ? ssPlayerInfo.Portrait : itemData.PortraitURL, itemData.PlayerID, itemData.IsSelf);
        }
        RefreshHeartOrPVP();
    }

    public void RefreshHeartOrPVP()
    {
        bool other = itemData != null && !itemData.IsSelf;
        bool friend = other && ssFriendData.IsFriend(itemData.PlayerID);
        if (HeartButton != null)
        {
            NGUITools.SetActive(HeartButton, other && itemData.AcceptHeart);
        }
        if (PVPButton != null)
        {
            NGUITools.SetActive(PVPButton, friend);
        }
    }
}
