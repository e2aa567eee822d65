using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// Opened from a friend marker on the level map (the marker is named after its station): lists the
/// friends whose latest unlocked station is that one.
/// </summary>
public class MenuFriendPlayLevel : MonoBehaviour
{
    public UIGrid m_Grid;
    /// <summary>Row template with a "Name" and a "Level" label.</summary>
    public GameObject m_ItemTemplate;

    /// <summary>
    /// Only one list exists at a time. Create closes any open one first, and IsShow is true exactly
    /// while m_Instance is set.
    /// </summary>
    private static MenuFriendPlayLevel m_Instance = null;

    public static bool IsShow
    {
        get { return m_Instance != null; }
    }

    public static void Create(GameObject sender)
    {
        // Close runs before the name is parsed, so a sender with a non-numeric name still closes
        // the open list and leaves none showing.
        Close();
        uint stationID;
        if (sender == null || !uint.TryParse(sender.name, out stationID))
        {
            return;
        }
        GameObject go = Instantiate(Resources.Load("UI/Normal/MenuFriendPlayLevel")) as GameObject;
        if (go == null)
        {
            return;
        }
        go.transform.parent = ViewGarage.Instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -15);
        m_Instance = go.GetComponent<MenuFriendPlayLevel>();
        if (m_Instance != null)
        {
            m_Instance.Fill(stationID);
        }
    }

    void Fill(uint stationID)
    {
        if (m_ItemTemplate == null || m_Grid == null)
        {
            return;
        }
        // The template stays hidden. Only the clones made from it are activated, so the template
        // never appears as an extra row.
        NGUITools.SetActive(m_ItemTemplate, false);
        List<PlayerVisibleBaseInfoForFriendList> friends = new List<PlayerVisibleBaseInfoForFriendList>();
        foreach (PlayerVisibleBaseInfoForFriendList info in ssFriendData.m_FriendList.Values)
        {
            if (info.dwLatestUnlockedStationID == stationID)
            {
                friends.Add(info);
            }
        }
        // Rows run from the highest level to the lowest. List.Sort is not stable, so friends on
        // the same level have no fixed order.
        friends.Sort((a, b) => b.wLevel.CompareTo(a.wLevel));
        for (int i = 0; i < friends.Count; ++i)
        {
            PlayerVisibleBaseInfoForFriendList info = friends[i];
            GameObject row = Instantiate(m_ItemTemplate) as GameObject;
            // Each row is named after the friend's UID.
            row.name = info.dwUID.ToString();
            row.transform.parent = m_Grid.transform;
            row.transform.localPosition = Vector3.zero;
            row.transform.localScale = Vector3.one;
            NGUITools.SetActive(row, true);
            Transform name = row.transform.Find("Name");
            if (name != null)
            {
                name.GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref info.szName);
            }
            Transform level = row.transform.Find("Level");
            if (level != null)
            {
                level.GetComponent<UILabel>().text = "Lv." + info.wLevel;
            }
        }
        // The grid is repositioned once, after every row has been parented, so all rows are laid
        // out together.
        m_Grid.Reposition();
    }

    void OnClose()
    {
        Close();
    }

    public static void Close()
    {
        if (m_Instance != null)
        {
            // m_Instance is cleared after the destroy call so that IsShow reads false at once.
            NGUITools.Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }
}
