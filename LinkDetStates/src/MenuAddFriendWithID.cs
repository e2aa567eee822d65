using UnityEngine;

/// <summary>
/// Popup to send a friend request to a player by the ID the player types in.
/// </summary>
public class MenuAddFriendWithID : MonoBehaviour
{
    public UIInput m_Input;

    private static MenuAddFriendWithID m_Instance = null;

    public static bool IsShow
    {
        get { return m_Instance != null; }
    }

    public static void Create()
    {
        // Close first so only one popup exists and m_Instance points to the newest.
        Close();
        GameObject go = Instantiate(Resources.Load("UI/Normal/MenuAddFriendWithID")) as GameObject;
        // If the prefab fails to load, m_Instance stays null and IsShow reports false.
        if (go == null)
        {
            return;
        }
        go.transform.parent = ViewGarage.Instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -15);
        m_Instance = go.GetComponent<MenuAddFriendWithID>();
    }

    void OnOK()
    {
        uint uid;
        string text = m_Input != null ? m_Input.text.Trim() : string.Empty;
        // Empty, non-numeric, negative, out-of-range and zero IDs are all rejected and the popup
        // stays open.
        if (!uint.TryParse(text, out uid) || uid == 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("CodeInvalid"));
            return;
        }
        ssFriendData.AddFriend(uid);
        Close();
    }

    void OnClose()
    {
        Close();
    }

    public static void Close()
    {
        if (m_Instance != null)
        {
            NGUITools.Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }
}
