/*
 * Populates one row of a drift-world combat ranking from a friend-list player record. Awake caches
 * the portrait's starting texture so Reset can restore it. Init picks the self or other background
 * by comparing the record's UID with ssPlayerInfo.ID, requests the portrait, writes a shortened
 * name and the team combat ability, and shows a QQ VIP icon when that level is positive. ShowIndex
 * handles the rank display: medal backgrounds for the first three positions and a number label for
 * the rest.
 */
using UnityEngine;

public class dwItemRank : MonoBehaviour
{
    public GameObject m_BackOther;
    public GameObject m_BackSelf;
    public GameObject m_BGfor1;
    public GameObject m_BGfor2;
    public GameObject m_BGfor3;
    public UILabel m_FightNum;
    public UILabel m_PlayerIndex;
    public UILabel m_PlayerName;
    public UITexture m_Portrait;
    /// <summary>
    /// Texture the portrait had at Awake, which Reset puts back.
    /// </summary>
    private Texture defaultPortrait;
    private int fight = 0xbb8;
    private int playerID;

    private void Awake()
    {
        if (m_Portrait != null)
        {
            this.defaultPortrait = m_Portrait.mainTexture;
        }
    }

    public void Init(Protocol.PlayerVisibleBaseInfoForFriendList info, int pageStartIndex)
    {
        UIPanel component = base.GetComponent<UIPanel>();
        if (component != null)
        {
            NGUITools.Destroy(component);
        }
        if (info.dwUID == ssPlayerInfo.ID)
        {
            if (m_BackOther)
            {
                m_BackOther.SetActiveRecursively(false);
            }
            if (m_BackSelf)
            {
                m_BackSelf.SetActiveRecursively(true);
            }
        }
        else
        {
            if (m_BackOther)
            {
                m_BackOther.SetActiveRecursively(true);
            }
            if (m_BackSelf)
            {
                m_BackSelf.SetActiveRecursively(false);
            }
        }
        // The row is named after the zero-based position passed in, for example "7".
        base.name = pageStartIndex.ToString();
        this.playerID = (int) info.dwUID;
        if (m_Portrait != null)
        {
            // The portrait component is passed by ref to ssNetTextureMgr, keyed by the player's
            // UID.
            ssNetTextureMgr.Instance.GetPortraitByID((uint) this.playerID, ref m_Portrait, false);
        }
        if (m_PlayerName)
        {
            // The name is shortened through ssUtil.ShortName with a limit argument of 6.
            m_PlayerName.text = ssUtil.ShortName(ref info.szName, 6);
        }
        ShowIndex(pageStartIndex);
        if (m_FightNum)
        {
            m_FightNum.text = info.stDriftWorldCombatRankInfo.dwTeamCombatAbility.ToString();
        }
       UISprite vipIcon = base.transform.Find("Icon_QQVip").GetComponent<UISprite>();
        if (vipIcon != null)
        {
           // The VIP level comes from ssUtil by UID. The sprite name is set for any level, but the
           // icon is shown only when the level is above 0.
           int qQVipLevelByUID = ssUtil.GetQQVipLevelByUID((uint) this.playerID);
           vipIcon.spriteName = ssUtil.GetQQVipSpriteName(qQVipLevelByUID);
            vipIcon.gameObject.SetActive(qQVipLevelByUID > 0);
        }
    }

    /// <summary>
    /// Restores the portrait cached in Awake, replacing any texture applied during Init. Unity also
    /// calls a MonoBehaviour method named Reset in the editor when the component is reset.
    /// </summary>
    public void Reset()
    {
        if (m_Portrait != null)
        {
            m_Portrait.mainTexture = this.defaultPortrait;
        }
    }

    /// <summary>
    /// pageStartIndex is zero-based. Values 0, 1 and 2 hide the number label and show only
    /// m_BGfor1, m_BGfor2 or m_BGfor3 respectively. From 3 on, all medal backgrounds are hidden and
    /// the label shows index + 1, so 9 shows "10". Negative values take the first branch but match
    /// no case, leaving everything hidden.
    /// </summary>
    private void ShowIndex(int pageStartIndex)
    {
        if (pageStartIndex < 3)
        {
            if (m_PlayerIndex)
            {
                m_PlayerIndex.gameObject.SetActiveRecursively(false);
            }
            if (m_BGfor1)
            {
                m_BGfor1.SetActiveRecursively(false);
            }
            if (m_BGfor2)
            {
                m_BGfor2.SetActiveRecursively(false);
            }
            if (m_BGfor3)
            {
                m_BGfor3.SetActiveRecursively(false);
            }
            switch (pageStartIndex)
            {
                case 0:
                    if (m_BGfor1)
                    {
                        m_BGfor1.SetActiveRecursively(true);
                    }
                    break;

                case 1:
                    if (m_BGfor2)
                    {
                        m_BGfor2.SetActiveRecursively(true);
                    }
                    break;

                case 2:
                    if (m_BGfor3)
                    {
                        m_BGfor3.SetActiveRecursively(true);
                    }
                    break;
            }
        }
        else
        {
            if (m_BGfor1)
            {
                m_BGfor1.SetActiveRecursively(false);
            }
            if (m_BGfor2)
            {
                m_BGfor2.SetActiveRecursively(false);
            }
            if (m_BGfor3)
            {
                m_BGfor3.SetActiveRecursively(false);
            }
            if (m_PlayerIndex)
            {
                this.m_PlayerIndex.text = (pageStartIndex + 1).ToString();
            }
        }
    }
}
