/*
 * Opens a language panel by instantiating a prefab under ViewGarage and hides the top nav and
 * settings menus while it is open. OnClose destroys the panel and returns the garage to the
 * settings state that matches the current play world.
 */
using UnityEngine;

public class MenuLang : MonoBehaviour
{
    /// <summary>
    /// Static handle that keeps only one panel alive; Create destroys any earlier one first.
    /// </summary>
    static GameObject lan;

    public static void Create()
    {
        if (lan != null)
        {
            NGUITools.Destroy(lan);
        }
        lan = Instantiate(Resources.Load("UI/Normal/Lan")) as GameObject;
        lan.transform.parent = ViewGarage.Instance.transform;
        lan.transform.localScale = ssUtil.OneVect;
        lan.transform.localPosition = new Vector3(0, 0, -15);
        MenuLang menuLang = lan.GetComponent<MenuLang>();

        if (MenuTopNav.HasInstance)
        {
            MenuTopNav.Instance.Visable(false);
        }

        if (MenuSetting.HasInstance)
        {
            MenuSetting.Instance.Visable(false);
        }
    }

    /// <summary>
    /// DriftWorld returns to its own settings state, and every other world returns to the general
    /// one.
    /// </summary>
    void OnClose()
    {
        if (lan != null)
        {
            NGUITools.Destroy(lan.gameObject);
        }
        lan = null;

        if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SETTING);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
        }
    }
}
