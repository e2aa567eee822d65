using UnityEngine;

/// <summary>
/// Popup for a missing gem advance material: its name, how many are held and needed, and a
/// shortcut to the levels that drop it.
/// </summary>
public class GemAdvanceGetTips : MonoBehaviour
{
    public UILabel m_Name;
    public UISprite m_Icon;
    public UILabel m_Count;

    static GemAdvanceGetTips m_Instance = null;

    public static void Popup(uint itemID)
    {
        // Any open popup is destroyed first, so at most one exists at a time.
        ReleaseObject();
        Camera cam = ssGame.UICamera;
        // The popup is parented to the UI camera when there is one, otherwise it is created at the
        // scene root.
        GameObject go = ssUtil.InstantiateResource("UI/Normal/GemAdvanceGetTips", new Vector3(0f, 0f, -90f), Quaternion.identity, Vector3.one, cam != null ? cam.transform : null);
        if (go == null)
        {
            return;
        }
        m_Instance = go.GetComponent<GemAdvanceGetTips>();
        if (m_Instance != null)
        {
            m_Instance.Show(itemID);
        }
    }

    void Show(uint itemID)
    {
        if (m_Name != null)
        {
            // The item ID forms both the localization key and the sprite name.
            m_Name.text = Localization.instance.Get("Thing_Name_" + itemID);
        }
        if (m_Icon != null)
        {
            m_Icon.spriteName = itemID.ToString();
            m_Icon.MakePixelPerfect();
        }
        if (m_Count != null)
        {
            m_Count.text = GemsDataManager.Instance.GetAdvanceResourceNum(itemID).ToString();
        }
    }

    public static void ReleaseObject()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    void OnGotoLevel()
    {
        ReleaseObject();
        // The current state is stored before SetUIState changes it, so the level screen knows
        // where to return.
        MenuLevelTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
    }

    void OnClose()
    {
        ReleaseObject();
    }
}
