/*
 * Holds the ready toggle for the two- and three-player buttons and the back navigation of this
 * menu. Setting ReadyState rewrites the button labels, and OnEnable resets it to not ready each
 * time the menu is shown.
 */
using UnityEngine;

public class irMenuIR : MenuComponent<irMenuIR> {
	
	public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;

	public UIButton ReadyButton2;
	public UIButton ReadyButton3;
	public UILabel ReadyLabel2;
	public UILabel ReadyLabel3;

	bool _ReadyState = false;
	bool ReadyState
	{
		get
		{
			return _ReadyState;
		}
		set
		{
			_ReadyState = value;
			if (_ReadyState)
			{
				ReadyLabel2.text = "取消";
				// ReadyLabel3 may be unassigned, but ReadyLabel2 is expected to be set.
				if (ReadyLabel3)
				{
					ReadyLabel3.text = "取消";
				}
			}
			else
			{
				ReadyLabel2.text = "2人对战";
				if (ReadyLabel3)
				{
					ReadyLabel3.text = "3人对战";
				}
			}
		}
	}

	[HideInInspector]
	public byte PlayerNum = 0;

	void OnEnable () {
		ReadyState = false;
	}
	
	
	protected void OnBackHome()
	{
		// A recorded origin state is used once and then cleared. Without one, only ARSENAL maps
		// back to GARAGE, and any other state does nothing.
		if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
		{
			ViewGarage.Instance.SetUIState(m_StateFrom);
			m_StateFrom = ViewGarage.UIState.STATE_NULL;
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
		}
	}

	public void SetReadyState (bool ready) {
		ReadyState = ready;
	}
	
	public override void RebuildWidget()
	{

	}
		
}
