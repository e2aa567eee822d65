/*
 * Module contract for the drift race's in-game view: show or hide the in-game, start-skill and
 * pause menus, show bubbles, and release or destroy the view.
 */
using UnityEngine;

// View Control For Game Drift
public interface IViewInGameDrift : IModule
{
	void Release();
	//showMenu
	void ShowMenuInGame(bool bShow);
	/// <summary>
	/// bDestory defaults to false, so a caller may pass only the show flag.
	/// </summary>
	void ShowMenuStartSkill(bool bShow, bool bDestory = false);
	void ShowPauseMenu(bool pause);
    bool CanShowPauseMenu();
    void ShowBubble(EDriftWorldBubbleType eBubbleType);
	void DestoryViewInGame();
}
