/*
 * Shows the level and experience progress of the drift car currently selected in the garage, and
 * turns level-up button presses into upgrade requests or explanatory pop-ups. RebuildWidget reads
 * the selected instance ID from Garage and passes it to RefreshCarLevelInfo, which redraws the car
 * icon, then the experience bar, then the level-up effect. Both upgrade handlers first ask
 * dwPlayerDriftCarMgr whether the car can level up. Only a CanLevelUp result sends a request; the
 * other results open a MenuPopUp whose OK button may switch the garage view to the daily task or
 * car trunk screens. OnLeft and OnRight step through the cars via Garage.
 */
using UnityEngine;

public class dwMenuCarLevelUp : MenuComponent<dwMenuCarLevelUp>
{
	public GameObject m_goCar;

	// Right
	public UILabel m_labelExpNeed;
	public UILabel m_labelExpRemain; 

	// Down Left
	public UILabel m_labelExpCur;
	public UIFilledSprite m_spriteExpProcess;
	public UILabel m_labelExpFull;

	// Effect
	public GameObject m_goLevelUpEffect;

	// Audio
	public AudioClip m_audioClip;

	// CallBack
	public dwTutorialMgr.TutorialCallBack updateOneLevelCallBack = null;

	public AudioClip m_audioClipUpgrade;

	/// <summary>
	/// Called when the widget is rebuilt; it refreshes for whichever car Garage has selected, with
	/// the effect flag left at its default of false.
	/// </summary>
	public override void RebuildWidget()
	{
		ulong instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
		RefreshCarLevelInfo(instanceID);
	}

	/// <summary>
	/// _bShowEffect both shows and hides the effect, so a call with false, as from RebuildWidget,
	/// turns off an effect left active by an earlier level-up.
	/// </summary>
	public void RefreshCarLevelInfo(ulong _instanceID, bool _bShowEffect = false)
	{
		RefreshCarInfo(_instanceID);
		RefreshExpProgressInfo(_instanceID);
		ShowLevelUpEffect(_bShowEffect);
	}

	void RefreshCarInfo(ulong _instanceID)
	{
		// The level is read separately from carInfo and passed to the icon as an int; nothing is
		// drawn when QueryDriftCarInfo returns null.
		uint carLevel = dwPlayerDriftCarMgr.GetCarLevel(_instanceID);
		Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(_instanceID);
		if (null != carInfo)
		{
			dwItem itemCarIcon = m_goCar.GetComponent<dwItem>();
			if (null != itemCarIcon)
			{
				itemCarIcon.InitItem(carInfo.dwCarID, SSRes.THINGTYPE.SSCOMMODITY_DRIFT_WORLD_CAR, 0, (int)carLevel, false, carInfo.bCarQuality, false, false, true);
			}
		}
	}

	void RefreshExpProgressInfo(ulong _instanceID)
	{
		// This label shows the shared m_curCarExp value from dwPlayerDriftCarMgr, not the selected
		// car's own experience, and it is set before the max-level branch so it appears in both
		// cases.
		m_labelExpRemain.text = dwPlayerDriftCarMgr.m_curCarExp.ToString();
		// At max level the bar is full, the current/total label is swapped for the localized full
		// text, and zero experience is needed.
		if (dwPlayerDriftCarMgr.IsCarMaxLevel(_instanceID))
		{
			m_labelExpCur.gameObject.SetActiveRecursively(false);
			m_labelExpFull.gameObject.SetActiveRecursively(true);
			m_spriteExpProcess.fillAmount = 1;
			m_labelExpFull.text = Localization.instance.Get("dwCarExpFull");
			m_labelExpNeed.text = "0";
		}
		else
		{
			m_labelExpFull.gameObject.SetActiveRecursively(false);
			m_labelExpCur.gameObject.SetActiveRecursively(true);
			// Despite its name this holds the car's current level; the configs for this level and
			// the one above it bound the bar.
			uint nextLevel = dwPlayerDriftCarMgr.GetCarLevel(_instanceID);
			Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(_instanceID);
			if (null != carInfo)
			{
				SSRes.DriftCarLevel currentLevelCfg = dwDriftCarLevelCfg.GetCarLevelCfg(carInfo.dwCarID, nextLevel);
				SSRes.DriftCarLevel nextLevelCfg = dwDriftCarLevelCfg.GetCarLevelCfg(carInfo.dwCarID, nextLevel + 1);
				// If either level config is missing, the labels and bar keep whatever they showed
				// before.
				if (null != currentLevelCfg && null != nextLevelCfg)
				{
					// Config experience values are cumulative thresholds, so progress is measured
					// from the current level's threshold. Example: thresholds 100 and 250 with car
					// experience 160 give expCur 60, expTotal 150, 90 needed and a fill of 0.4.
					uint expCur = (uint)carInfo.ullCarExp - currentLevelCfg.dwCurExp;
					uint expTotal = nextLevelCfg.dwCurExp - currentLevelCfg.dwCurExp;
					m_labelExpNeed.text = (expTotal - expCur).ToString();
					m_labelExpCur.text = string.Format(Localization.instance.Get("dwCarExpProcess"), expCur, expTotal);
					m_spriteExpProcess.fillAmount = (float)expCur/(float)expTotal;
				}
			}
		}
	}

	public void ShowLevelUpEffect(bool _bShow)
	{
		m_goLevelUpEffect.SetActiveRecursively(_bShow);
	}
	
	void OnUpgradeLevels()
	{
		// GoGoGo!
		ulong instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;		
		// Upgrades as many levels as allowed in one go: GetLevelUpAllCost fills in the target
		// level and total cost, and the request narrows the target to ushort.
		dwPlayerDriftCarMgr.CarLevelUpResult result = dwPlayerDriftCarMgr.CanCarLevelUpAll(instanceID);
		switch (result)
		{
			case dwPlayerDriftCarMgr.CarLevelUpResult.CanLevelUp:
				uint targetlevel = 0;
				uint cost = 0;
				dwPlayerDriftCarMgr.GetLevelUpAllCost(instanceID, ref targetlevel, ref cost);
				dwPlayerDriftCarMgr.ReqUpgradeDriftCar(instanceID, dwPlayerDriftCarMgr.GetItemID(instanceID), (ushort)targetlevel, cost);
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.LevelMax:
				MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwCarLevelFull"));
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.EqualTeamLevel:
				// OK on this pop-up runs OnGotoTeamLevelUp; Cancel has no handler.
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGotoTeamLevelUp, null, Localization.instance.Get("dwCarLevelEqualTeamLevel"));
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.ExpNotEnough:
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGetExp, null, Localization.instance.Get("dwGetExpTip"));
				break;
			default:
				break;
		}
	}

	void OnGotoTeamLevelUp()
	{
		// m_BackTo is set before the state change so the daily task screen knows to return to this
		// level-up view.
		dwMenuDailyTask.m_BackTo = ViewGarage.UIState.DRIFTWORLD_CAR_LEVELUP;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_DAILYTASK);
	}

	void OnGetExp()
	{
		// Both statics are set before SetUIState switches views, so the trunk opens on its
		// consume-material page and the top navigation knows where it came from.
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		dwMenuCarTrunk.m_PageType = dwMenuCarTrunk.TrunkPageType.PageType_ConsumeMaterial;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_TRUNK);
	}

	void OnUpgradeOneLevel()
	{
		ulong instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
		uint currentLevel = dwPlayerDriftCarMgr.GetCarLevel(instanceID);		
		dwPlayerDriftCarMgr.CarLevelUpResult result = dwPlayerDriftCarMgr.CanCarLevelUpOne(instanceID);
		switch (result)
		{
			case dwPlayerDriftCarMgr.CarLevelUpResult.CanLevelUp:
				// Requests exactly one level above the current one, priced by GetLevelUpOneCost.
				dwPlayerDriftCarMgr.ReqUpgradeDriftCar(instanceID, dwPlayerDriftCarMgr.GetItemID(instanceID), (ushort)(currentLevel + 1), dwPlayerDriftCarMgr.GetLevelUpOneCost(instanceID));
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.LevelMax:
				MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwCarLevelFull"));
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.EqualTeamLevel:
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGotoTeamLevelUp, null, Localization.instance.Get("dwCarLevelEqualTeamLevel"));
				break;
			case dwPlayerDriftCarMgr.CarLevelUpResult.ExpNotEnough:
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGetExp, null, Localization.instance.Get("dwGetExpTip"));
				break;
			default:
				break;
		}

		// The callback runs after every press, whatever the result, even when no request was sent.
		if (null != updateOneLevelCallBack)
		{
			updateOneLevelCallBack();
		}
	}

	void OnLeft()
	{
		NGUITools.PlaySound(m_audioClip);
		
		// Show last car
		Garage.Instance.NextDriftCar(-1);
	}
	
	void OnRight()
	{
		NGUITools.PlaySound(m_audioClip);
		
		// Show next car
		Garage.Instance.NextDriftCar(1);
	}

	public void PlayUpgradeAudio()
	{
        NGUITools.PlaySound(m_audioClipUpgrade);
	}
}
