/*
 * Handles back navigation for the motorcade screens by reading ViewGarage's current UI state and
 * asking ViewGarage to switch to that screen's parent state. It also fades the garage music's
 * second track in on enable and out on disable while multi-track garage music is playing.
 */
using UnityEngine;
using Protocol;

public class MenuMotorcadeTop : MenuComponent<MenuMotorcadeTop>
{
	public override void RebuildWidget()
	{
		
	}
	
	public void OnBackToGarage()
	{
	    ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
	}
	
	/// <summary>
	/// MOTORCADE_HOME and MOTORCADE_JOIN return to HOME. MGR, RANK and RAID return to
	/// MOTORCADE_HOME. CREATE and FIND return to MOTORCADE_JOIN. Any other state leaves the view
	/// unchanged.
	/// </summary>
	void OnBack()
	{
		if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_HOME)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
			// Only leaving the motorcade home sends this message-push request with the NONE type;
			// the JOIN-to-HOME path does not.
			ssMotorcadeData.ReqDisableMsgPush(GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_NONE);
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_MGR)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
		}
		else if(ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_RANK)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_JOIN)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_CREATE)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_FIND)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);			
		}
		else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_RAID)
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);	
		}
	}
	
	void OnEnable()
	{
		// Uses the same condition as OnDisable, so the true and false fades pair up as long as the
		// music state does not change in between.
		if(ssAudioManager.CurBGStatus == BGStatus.BGS_GARAGE && ssAudioManager.CurBGMultiTrack == true)
		{
			ssAudioManager.FadeBGM(ssAudioManager.BGMTrack.EBT_Track2, true);
		}
	}
	
	void OnDisable()
	{
		if(ssAudioManager.CurBGStatus == BGStatus.BGS_GARAGE && ssAudioManager.CurBGMultiTrack == true)
		{
			ssAudioManager.FadeBGM(ssAudioManager.BGMTrack.EBT_Track2, false);
		}
	}

}
