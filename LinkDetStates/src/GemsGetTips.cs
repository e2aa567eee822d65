using UnityEngine;

/// <summary>
/// Popup telling where gems come from, with shortcuts to the gem lottery and to the levels.
/// </summary>
public class GemsGetTips : MonoBehaviour
{
    static GemsGetTips m_Instance = null;

    public static void Popup()
    {
        // Destroys any popup already open, so a second Popup replaces the first instead of
        // stacking.
        ReleaseObject();
        Camera cam = ssGame.UICamera;
        GameObject go = ssUtil.InstantiateResource("UI/Normal/GemsGetTips", new Vector3(0f, 0f, -90f), Quaternion.identity, Vector3.one, cam != null ? cam.transform : null);
        if (go == null)
        {
            return;
        }
        m_Instance = go.GetComponent<GemsGetTips>();
    }

    public static void ReleaseObject()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    void OnGotoLottery()
    {
        // The popup goes before the screen switch.
        ReleaseObject();
        // Read before SetUIState, so it records the screen that lay under the popup.
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_LOTTERY);
    }

    void OnGotoLevel()
    {
        ReleaseObject();
        MenuLevelTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
    }

    void OnClose()
    {
        ReleaseObject();
    }
}
