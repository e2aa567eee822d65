/*
 * Handles the stage-mode choice. Both buttons set normal start mode and series racing, then switch
 * the garage UI state to either normal or elite stage selection. The elite button also touches its
 * red point first.
 */
using UnityEngine;
using Protocol;

/// <summary>
/// 选择关卡模式
/// </summary>
public class MenuSelectLevelMode : MenuComponent<MenuSelectLevelMode> {
	public MenuSelectLevelMode()
	{
        
	}    

	public override void RebuildWidget()
	{
		
	}

	// 普通关卡选择
	private void OnCommonLevelSelect(GameObject sender)
	{
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		ssPlayerInfo.m_RaceMode = GameMode.SERIES_RACING;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
	}

	// 精英关卡选择
	private void OnEliteLevelSelect(GameObject sender)
	{
        ssPlayerProfile.Instance.TouchRedPoint("EliteLevelButton");

		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		ssPlayerInfo.m_RaceMode = GameMode.SERIES_RACING;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_ELITE_LEVEL);
	}
}
