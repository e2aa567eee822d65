using UnityEngine;

// View Control For Game Drift
public interface IViewGameEndDrift : IModule
{
	void Release();
    /// <summary>
    /// Fills the end screen from the end-of-round response message.
    /// </summary>
    void ShowViewGameEndUI(Protocol.CSResDriftEndRound para);
	//showMenu
	void ShowMenuRank(bool bShow);
	void ShowMenuEndRound(bool bShow);
}
