using UnityEngine;
using Protocol;

/// <summary>
/// One recommended player in the friend recommendation popup: name and portrait, and a button that
/// sends a friend request (after which the entry counts as handled and leaves the list).
/// </summary>
public class ItemRecommended : MonoBehaviour
{
    public UILabel m_Name;
    public UITexture m_Portrait;

    private RecommendFriendInfo m_Info;

    public void Init(RecommendFriendInfo info)
    {
        m_Info = info;
        if (info == null)
        {
            return;
        }
        if (m_Name != null)
        {
            m_Name.text = StringUtility.UTF8BytesToString(ref info.szName);
        }
        if (m_Portrait != null)
        {
            ssNetTextureMgr.Instance.GetPortraitByID(info.dwUID, ref m_Portrait);
        }
    }

    void OnAddFriend()
    {
        if (m_Info == null)
        {
            return;
        }
        ssFriendData.AddFriend(m_Info.dwUID);
        m_Info.bStatus = 1;
        UIGrid grid = NGUITools.FindInParents<UIGrid>(gameObject);
        transform.parent = null;
        Destroy(gameObject);
        if (grid != null)
        {
            grid.Reposition();
        }
    }
}
