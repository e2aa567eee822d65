/*
 * Failure dialog after a drift round. Closing it destroys the dialog and returns to the state
 * dwStationCfg picks for the end of a game; the three upgrade buttons all return to the car atlas
 * without destroying the dialog.
 */
using System;
using UnityEngine;
using SSRes;

public class dwDialogDriftEndRoundFailure : MenuComponent<dwDialogDriftEndRoundFailure>
{
	public override void RebuildWidget()
	{
	}
	
	void OnClose()
	{
		UnityEngine.Object.Destroy(this.gameObject);
        dwNetWorkManager.Return2DriftWorld(dwStationCfg.GetNextUIStateOnEndGame());
	}

	/// <summary>
	/// The end-of-round data passed in is ignored.
	/// </summary>
	public void FillData( Protocol.CSResDriftEndRound para)
    {}

	void OnSkillUpgrade()
    {
        dwNetWorkManager.Return2DriftWorld(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
	}
	
	void OnCarUpgrade()
    {
        dwNetWorkManager.Return2DriftWorld(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
    }

    void OnCarEquip()
    {
        dwNetWorkManager.Return2DriftWorld(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
    }
}
