/*
 * Forwards a press on an in-game control to the in-game menu, choosing the handler from this
 * GameObject's name; presses on objects with any other name, or while no menu instance exists, are
 * ignored.
 */
using UnityEngine;

public class dwUIMessageInGame : MonoBehaviour
{
	IDwInGameTutorialMgr _mTutorialMgr;
	IDwInGameTutorialMgr mTutorialMgr
	{
		get
		{
			if( _mTutorialMgr == null )
			{
				_mTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
			}
			return _mTutorialMgr;
		}
	}

	void OnPress(bool isPressed)
	{
		if(MenuComponent<dwMenuInGame>.HasInstance)
		{
			if(mTutorialMgr != null && !mTutorialMgr.CanInPutUIMessage())
			{
				// While the tutorial blocks input, any press is passed on as a release, so the
				// handler sees the button as not held.
				isPressed = false;
			}
			
			if(name == "LeftMoveButton")
			{
				MenuComponent<dwMenuInGame>.Instance.OnLeftBtnPress(isPressed);
			}
			else if(name == "RightMoveButton")
			{
				MenuComponent<dwMenuInGame>.Instance.OnRightBtnPress(isPressed);
			}
			else if(name == "LeftDriftButton")
			{
				MenuComponent<dwMenuInGame>.Instance.OnLeftDriftBtnPress(isPressed);
			}
			else if(name == "RightDriftButton")
			{
				MenuComponent<dwMenuInGame>.Instance.OnRightDriftBtnPress(isPressed);
			}
		}
	}
}
