/*
 * Pause-menu component that hides button groups based on guest and tutorial status, and handles
 * the resume, quit-to-home, quit-to-shop and back-to-login actions. Most actions branch on
 * ssGame.Instance.InDriftGame. Drift paths use dwMenuInGame, the drift in-game UI module and
 * dwNetWorkManager, while normal-game paths use MenuInGame, ViewInGame and ssGameData. OnDestroy
 * unpauses the game if it is still paused when the menu goes away.
 */
using UnityEngine;
using Protocol;

public class MenuPause : MenuComponent<MenuPause>
{
	/// <summary>
	/// Button groups hidden by RebuildWidget: guest buttons for non-guests, tutorial buttons
	/// outside a tutorial, and normal buttons for guests or during a tutorial.
	/// </summary>
	public GameObject[] m_normalBtns;
	public GameObject[] m_tutBtns;
	public GameObject[] m_GuestBtns;
	
	public override void RebuildWidget()
	{
		if( !ssGame.m_IsGuest ) //非游客
		{
			for( int i = 0; i < m_GuestBtns.Length; i++ )
				m_GuestBtns[i].SetActiveRecursively(false);
		}
		
		// 检测教程
		bool isNormalTutorialMode = ssGame.bTutorial && ssGame.Instance && !ssGame.Instance.InDriftGame; 
		// Tutorial status is decided per game type: the normal game uses ssGame.bTutorial and the
		// drift game uses dwNetWorkManager.bTutorialGame. With no ssGame instance, both flags are
		// false.
		bool isDriftTutorialMode  = ssGame.Instance && ssGame.Instance.InDriftGame && dwNetWorkManager.bTutorialGame;  
		if( !( isNormalTutorialMode || isDriftTutorialMode ) ) 
		{
			for( int i = 0; i < m_tutBtns.Length; i++ )
				m_tutBtns[i].SetActiveRecursively(false);
		}
		
		// RebuildWidget only deactivates buttons. For example, a guest outside any tutorial keeps
		// just the guest buttons, and a registered player in a drift tutorial keeps just the
		// tutorial buttons.
		if( ssGame.m_IsGuest || isNormalTutorialMode ||  isDriftTutorialMode ) { //游客和引导玩家不显示这些按钮 
			for( int i = 0; i < m_normalBtns.Length; i++ )
				m_normalBtns[i].SetActiveRecursively( false );			
		}
	}
	
	private void OnBackToLogin()
	{
		// Unpauses before loading the entry scene.
		ssGame.Instance.PauseImmediatelly( false );
		ssSceneLoader.LoadEntryScene();
	}

	void Update()
	{
		// Escape acts as the continue button, but only while the game is paused.
		if( Input.GetKeyUp( KeyCode.Escape ) )
		{
			if( ssGame.Paused )
			{
				OnContinue();
			}
		}
	}

	public void OnContinue()
	{
		if (ssGame.Instance.InDriftGame)
		{			
			if( dwMenuInGame.HasInstance )
			{
				// The in-game panel's disableUpdateWhenPause is cleared before the pause menu is
				// hidden.
				dwMenuInGame.Instance.GetComponent<UIPanel>().disableUpdateWhenPause = false;
			}
			var inGameUI = GamePub.GetInstance().GetModule<IViewInGameDrift>();
			if (inGameUI != null)
			{
				inGameUI.ShowPauseMenu(false);
			}

			// In the drift game the pause UI closes at once, but the game stays paused while the
			// drift tutorial manager reports its own pause.
			bool isTutorial = dwNetWorkManager.bTutorialGame && GamePub.GetInstance ().GetModule<IDwInGameTutorialMgr>().IsPause();

			if (!isTutorial)
			{
				ssGame.Instance.PauseImmediatelly (false);
			}

		}
		else
		{
			if( MenuInGame.HasInstance )
			{
				MenuInGame.Instance.GetComponent<UIPanel>().disableUpdateWhenPause = false;
			}

			if ( ViewInGame.Instance )
			{
				ViewInGame.Instance.ShowPauseMenu(false);
			}

			// Outside the tutorial, the normal game hands resuming to MenuInGame.ShowCountDown3S
			// instead of unpausing here; in the tutorial it unpauses immediately.
			if( !ssGame.bTutorial )
			{
				MenuInGame.Instance.ShowCountDown3S();
			}
			else
			{
				ssGame.Instance.PauseImmediatelly(false);
			}
		}
	}

	public void OnBreakGameToHome ()
	{
		// quit_from_tutorial is reported only when ms_iTutorialFrom is 1.
		if (ssGame.bTutorial && ssGame.ms_iTutorialFrom == 1) {
			TransScr.ReportEvent ("quit_from_tutorial", true);
		}
		if( ssGame.Instance.InDriftGame )
		{
			if( dwMenuInGame.HasInstance )
			{
				dwMenuInGame.Instance.GetComponent<UIPanel>().disableUpdateWhenPause = false;
			}

			// The drift game hands the quit to dwNetWorkManager with DRIFTWORLD_HOME as the target
			// state.
			dwNetWorkManager.RequestQuitGameDrift( ViewGarage.UIState.DRIFTWORLD_HOME );
		}
		else
		{

			// Non-Prix level races return to normal or elite level selection, and every other
			// normal-game mode returns HOME. A level type that is neither normal nor elite leaves
			// the current state unchanged.
			if( ssPlayerInfo.m_RaceMode == Protocol.GameMode.MODE_LEVEL && ssGameData.m_StartGameMode != ssGameData.StartGameMode.Prix ) 
			{
				ssGameData.RequestQuitGame();

				if( ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL )
				{
					ViewGarage.m_CurrentUIState = ViewGarage.UIState.SELECT_LEVEL;
				} 
				else if( ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE )
				{
					ViewGarage.m_CurrentUIState = ViewGarage.UIState.SELECT_ELITE_LEVEL;
				}
			}
			else
			{
				if( MenuInGame.HasInstance )
				{
					MenuInGame.Instance.GetComponent<UIPanel>().disableUpdateWhenPause = false;
				}
				ssGameData.RequestQuitGame();
				ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;
			}
		}
	}
	
	public void OnBreakGameToShop ()
	{
		if( ssGame.Instance.InDriftGame )
		{
			if( dwMenuInGame.HasInstance )
			{
				dwMenuInGame.Instance.GetComponent<UIPanel>().disableUpdateWhenPause = false;
			}
			// The drift game quits through dwNetWorkManager and targets MENU_LV_LINEUP.
			dwNetWorkManager.RequestQuitGameDrift( ViewGarage.UIState.MENU_LV_LINEUP );
		}
		else
		{
			ssGameData.RequestQuitGame();
			// Picks the garage state after the quit request: level info for non-Prix level races,
			// then PRIX, then VEHICLE_TEAM or GAME_MODE_SELECT for the drift team and match modes,
			// and otherwise SHOP. Since the Prix test comes before the mode tests, a Prix start
			// takes precedence over race mode.
			if( ssPlayerInfo.m_RaceMode == Protocol.GameMode.MODE_LEVEL && ssGameData.m_StartGameMode != ssGameData.StartGameMode.Prix ) 
			{
				if( ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL ) 
				{
					ViewGarage.m_CurrentUIState = ViewGarage.UIState.LEVEL_INFO;
				} 
				else if( ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE ) 
				{
					ViewGarage.m_CurrentUIState = ViewGarage.UIState.ELITE_UNLOCK_LEVEL_INFO;
				}
			} 
			else if( ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix ) 
			{
				ViewGarage.m_CurrentUIState = ViewGarage.UIState.PRIX;
			}
			else if( ssPlayerInfo.m_RaceMode == Protocol.GameMode.MODE_DRIFTTEAM )
			{
				ViewGarage.m_CurrentUIState = ViewGarage.UIState.VEHICLE_TEAM;
			}
			else if( ssPlayerInfo.m_RaceMode == Protocol.GameMode.MODE_DRIFTMATCH )
			{
				ViewGarage.m_CurrentUIState = ViewGarage.UIState.GAME_MODE_SELECT;
			}
			else
			{
				ViewGarage.m_CurrentUIState = ViewGarage.UIState.SHOP;
			}
		}
	}
	
	void OnDestroy()
	{
		// If this menu is destroyed while the game is still paused, the game is unpaused so play
		// does not stay frozen without a menu to resume it.
		if (ssGame.Paused && ssGame.Instance)
			ssGame.Instance.SetPause(false);
	}
}
