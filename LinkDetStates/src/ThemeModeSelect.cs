/*
 * Switches between a theme-track mode and a normal mode, storing the choice in PlayerPrefs under
 * "ThemeTrackModeSelect". Each switch shows the matching object, hides the other, refreshes
 * MenuQuickStart, and shows a change effect for two seconds.
 */
using UnityEngine;

public class ThemeModeSelect : MonoBehaviour {

	public GameObject goThemeMode;
	public UISprite themeSprite;
	public GameObject goNormalMode;
	public UISprite normalSprite;
	public GameObject goChangeEffect;
	private SpriteRenderer themeIcon;
	private SpriteRenderer normalIcon;

	/// <summary>
	/// SELECT_THEME and SelectCurMode_Theme are aliases with the same value as ThemeTrackMode,
	/// which is 0.
	/// </summary>
	public enum SelectCurMode
	{
		ThemeTrackMode,
		Normal,
		SELECT_THEME = ThemeTrackMode,
		SelectCurMode_Theme = ThemeTrackMode,
	}
		
	private SelectCurMode curMode = SelectCurMode.ThemeTrackMode;
	void Awake()
	{

	}

	void Start () {
	
	}
	
	/// <summary>
	/// The saved mode is reloaded only when the garage is in the SHOP state; a missing key gives 0,
	/// the theme mode. Any running effect is hidden.
	/// </summary>
	void OnEnable()
	{
		if(ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
		{
			curMode = (SelectCurMode)PlayerPrefs.GetInt("ThemeTrackModeSelect", 0);
			CheckCurMode();
			HideChangeEffect();
		}
	}
	
	void OnSelectThemeMode()
	{
		// Choosing the mode already active does nothing: no save, no refresh, no effect.
		if(curMode != SelectCurMode.ThemeTrackMode)
		{
			curMode  = SelectCurMode.ThemeTrackMode;
			PlayerPrefs.SetInt("ThemeTrackModeSelect",(int)curMode);
			CheckCurMode();
			MenuComponent<MenuQuickStart>.Refresh();
			ShowChangeEffect();
		}

	}

	void OnSelectNormalMode()
	{
		if(curMode != SelectCurMode.Normal)
		{
			curMode  = SelectCurMode.Normal;
			PlayerPrefs.SetInt("ThemeTrackModeSelect",(int)curMode);
			CheckCurMode();
			MenuComponent<MenuQuickStart>.Refresh();
			ShowChangeEffect();
		}

	}

	/// <summary>
	/// Anything but ThemeTrackMode counts as normal; unassigned objects are skipped.
	/// </summary>
	void CheckCurMode()
	{
		if(curMode == SelectCurMode.ThemeTrackMode)
		{
			if(goThemeMode)
			{
				goThemeMode.SetActiveRecursively(true);
			}
			
			if(goNormalMode)
			{
				goNormalMode.SetActiveRecursively(false);
			}
		}
		else
		{
			if(goThemeMode)
			{
				goThemeMode.SetActiveRecursively(false);
			}
			
			if(goNormalMode)
			{
				goNormalMode.SetActiveRecursively(true);
			}
		}
	}

	void ShowChangeEffect()
	{
		if(goChangeEffect)
		{
			goChangeEffect.SetActiveRecursively(true);
			// Cancelling first restarts the timer, so switching twice within two seconds keeps the
			// effect for two seconds after the last switch.
			CancelInvoke("HideChangeEffect");
			Invoke("HideChangeEffect",2f);
		}
	}

	void HideChangeEffect()
	{
		if(goChangeEffect)
		{
			goChangeEffect.SetActiveRecursively(false);
		}
	}
}
