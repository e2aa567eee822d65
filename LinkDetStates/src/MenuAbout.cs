/*
 * Manages a single About dialog held in a static field. Create destroys any existing dialog,
 * builds a new one from the prefab under the garage view, fills in the nickname and best
 * single-game score, and hides the top navigation and settings menus. Close or the OnClose handler
 * destroys the dialog and returns the garage to the settings state for the current play world.
 */
using UnityEngine;

public class MenuAbout : MonoBehaviour {

    private static GameObject about;
	public UILabel nickname;
	public UILabel score;   
    #region LifeTime
    public static void Create() {
        if (about != null)
        {
            NGUITools.Destroy(about);
        }
		about = Instantiate(Resources.Load("UI/Normal/about")) as GameObject;
		about.transform.parent = ViewGarage.Instance.transform;
		about.transform.localScale = ssUtil.OneVect;
		about.transform.localPosition = new Vector3(0, 0, -15);
		MenuAbout menuDialog = about.GetComponent<MenuAbout>();
		menuDialog.nickname.text = ssPlayerInfo.NickName;
		menuDialog.score.text = ssUtil.FmtNum((long)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScore);
		if(MenuComponent<MenuTopNav>.HasInstance)
		{
			MenuComponent<MenuTopNav>.Instance.Visable(false);
		}
		if(MenuComponent<MenuSetting>.HasInstance)
		{
			MenuComponent<MenuSetting>.Instance.Visable(false);
		}		
    }

    private void OnClose()
    {
        if (about != null)
            NGUITools.Destroy(about.gameObject);
        about = null;
		// The drift world has its own settings state; every other world returns to the normal one.
		if(ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SETTING);
		}
		else
		{
        	ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
		}
    }

	public static bool IsShow
	{
		get {
			// True from Create until OnClose clears the static reference.
			return null != about;
		}
	}

	/// <summary>
	/// Does nothing unless a dialog exists and carries this component.
	/// </summary>
	public static void Close()
	{
		if (null != about)
		{
			MenuAbout about_o = about.GetComponent<MenuAbout>();
			if (null != about_o)
				about_o.OnClose();
		}
	}
    #endregion
}
