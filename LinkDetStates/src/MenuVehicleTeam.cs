/*
 * Drives the relay team screen, which shows the car slots, the team skills those cars unlock and a
 * first-time guide, and sends the player on to the shop. RebuildWidget is the entry point: it
 * refreshes slot state in ssVehicleRelayData, then redraws the slot list, then the skill list,
 * whose checks read the cars now placed. RefreshSkillList also rebuilds the shared selected-skill
 * list in ssVehicleRelayData. Clicks on a slot, a leader flag or the start button lead to the
 * relay car picker, a leader change, or the start checks and then the shop. Auto-fill reruns both
 * refreshes, and the leaderID counter steps the guide from slot to leaders to the start button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SSRes;

public class MenuVehicleTeam : MenuComponent<MenuVehicleTeam>
{
    /// <summary>
    /// Number of "Skill1".."Skill4" widgets hidden on each refresh; the config's bSkillNum decides
    /// how many are shown again.
    /// </summary>
    private const uint MAX_SKILL_NUM = 4;

	public GameObject m_CarSlotList = null;
	public GameObject m_Skills = null;
	public UILabel	  m_MasterInfo = null;
	public GameObject m_ButtonStart = null;
	public int[] m_SpecialCars;

    /// <summary>
    /// Counts calls to ShowGuideOnLeader: values 1 and 2 point at the leader buttons of Car1 and
    /// Car2, 3 and above at the start button. Nothing in this class resets it.
    /// </summary>
    private uint leaderID;

	public override void RebuildWidget()
	{
		// Without the relay config the whole menu is hidden and nothing else runs.
		if (!ssVehicleRelayData.m_bConfigReady)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}

		// Slot state is brought up to date first because both refreshes and the skill checks read
		// it.
		ssVehicleRelayData.UpdateCarSlotStateList();

		RefreshCarSlotList();
		RefreshSkillList();

        // A team not yet finished gets the hand on the first slot; a finished one gets the leader
        // step.
        if (ssVehicleRelayData.m_NeedShowGuide)
        {
            if (!ssVehicleRelayData.m_IsTeamFinished)
            {
                ShowGuideOnSlot();
            }
            else
            {
                ShowGuideOnLeader();
            }
        }
	}

	private void RefreshCarSlotList()
	{
		// Every slot widget is hidden first, so slots beyond the config's bCarMaxNum stay hidden;
		// e.g. with 5 widgets and a max of 3, Car4 and Car5 remain off.
		for (uint k =   1; k <= ssVehicleRelayData.MAX_SLOT_NUM; ++k)
		{
			m_CarSlotList.transform.Find("Car" + k).gameObject.SetActiveRecursively(false);
		}

		for (uint k = 1; k <= ssVehicleRelayData.MAX_SLOT_NUM && k <= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum; ++k)
		{
			Transform trans = m_CarSlotList.transform.Find("Car" + k);
			RefreshCarSlot(trans, k);
		}

		// The master-car value is divided by 10 before it fills the localized format, so 150 shows
		// as 15.
		m_MasterInfo.text = String.Format(Localization.instance.Get("MasterInfo"), (ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bMasterCarPara / 10));
	}

	/// <summary>
	/// Fills one slot widget from the car id stored for its 1-based slot key; an id of 0 means the
	/// slot is empty.
	/// </summary>
	private void RefreshCarSlot(Transform trans, uint key)
	{
		// Activating the whole slot first restores any children hidden by an earlier refresh,
		// which lets the branches below hide only what does not apply.
		trans.gameObject.SetActiveRecursively(true);
		UILabel name  = trans.Find("Name").GetComponent<UILabel>();
		UISprite iCon = trans.Find("CarIcon/CarIcon").GetComponent<UISprite>();
		UISprite mClass = trans.Find("Class").GetComponent<UISprite>();
		GameObject leadButton = trans.Find("ButtonLeader").gameObject;
		GameObject enhace = trans.Find("Enhance").gameObject;

		uint vid = ssVehicleRelayData.m_carSlotStateList[key];
		if (vid > 0)
		{
			// A car id the profile does not know leaves the slot active with the contents from its
			// last refresh.
			if (!ssPlayerProfile.Instance.m_VehicleData.ContainsKey(vid))
			{
				return;
			}

			VehicleParam car = ssPlayerProfile.Instance.m_VehicleData[vid];

			name.text = StringUtility.UTF8BytesToString(ref car.szName);

            uint combat = ssVehicleRelayData.GetCarCombat(vid);
            // A combat value of 0 hides the Enhance badge instead of showing 0.
            if (combat > 0)
            {
                UILabel lab = enhace.transform.Find("Enhance").GetComponent<UILabel>();
                lab.text = ssVehicleRelayData.GetCarCombat(vid).ToString();
            }
            else
            {
                enhace.SetActiveRecursively(false);
            }

			iCon.spriteName = vid.ToString();
			iCon.MakePixelPerfect();

			// The class sprite name is a prefix chosen by vehicle type plus the rate, e.g. a robot
			// of rate 3 gets "FriendClassR3" and an ordinary car of rate 2 gets "FriendClass2".
			uint carClass = (byte)car.chRate;
			VEHICLE_TYPE type = (VEHICLE_TYPE)car.bVehicleType;
			if (type == VEHICLE_TYPE.VEHICLE_TYPE_ROBOT)
			{
				mClass.spriteName = "FriendClassR" + carClass;
			}
			else if (type == VEHICLE_TYPE.VEHICLE_TYPE_TCAR)
			{
				mClass.spriteName = "FriendClassT" + carClass;
			}
			else
			{
				mClass.spriteName = "FriendClass" + carClass;
			}

			// The leader flag shows a checkmark only on the slot holding the leader car.
			if (ssVehicleRelayData.IsLeaderCar(vid))
			{
				trans.Find("ButtonLeader/Background").GetComponent<UISprite>().spriteName = "TeamRelay_Flag_Checkmark";
			}
			else
			{
				trans.Find("ButtonLeader/Background").GetComponent<UISprite>().spriteName = "TeamRelay_Flag_BG";
			}

			trans.Find("IDpic").gameObject.SetActiveRecursively(false);
			trans.Find("IDpicLit").gameObject.SetActiveRecursively(false);
		}
		else
		{
			// An empty slot hides its name, icon, class, leader button and badge, leaving the rest
			// of the slot widget visible.
			name.gameObject.SetActiveRecursively(false);
			iCon.gameObject.SetActiveRecursively(false);
			mClass.gameObject.SetActiveRecursively(false);
			leadButton.SetActiveRecursively(false);
			enhace.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Hides all skill widgets, empties the shared selected-skill list and rebuilds it by checking
	/// each configured skill in order; call it after the slots change, since fitness depends on the
	/// cars placed.
	/// </summary>
	private void RefreshSkillList()
	{
		for(uint k = 1; k <= MAX_SKILL_NUM; ++k)
		{
			m_Skills.transform.Find("Skill" + k).gameObject.SetActiveRecursively(false);
		}

		ssVehicleRelayData.m_selectedSkillList.Clear();

		for (uint k = 0; k < ssVehicleRelayData.m_RelayModeCfg.bSkillNum; ++k)
		{
			RefreshSkill(k);
		}
	}

	private void RefreshSkill(uint index)
	{
		// Skill widgets are 1-based ("Skill1" for index 0) while the config array is 0-based.
		Transform trans = m_Skills.transform.Find("Skill" + (index + 1));
		trans.gameObject.SetActiveRecursively(true);

		VehicleSkill skill = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[index].stSkillInfo;

		trans.Find("Name").GetComponent<UILabel>().text = Localization.instance.Get("SkillName" + skill.wID);
		// Skills 1 and 2 divide the parameter by 1000 and skills 3 and 4 by 10 before formatting,
		// e.g. 5000 becomes 5 and 150 becomes 15; any other id leaves the description text as it
		// was.
		if (skill.wID == 1 || skill.wID == 2)
		{
			trans.Find("Desc").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("SkillDesc" + skill.wID), (skill.iPara1 / 1000));
		}
		else if (skill.wID ==3 || skill.wID == 4)
		{
			trans.Find("Desc").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("SkillDesc" + skill.wID), (skill.iPara1 / 10));
		}

		UISprite iCon = trans.Find("Sprite").GetComponent<UISprite>();
		iCon.spriteName = "Relay_" + skill.wID;
		iCon.MakePixelPerfect();

		// The mask is turned off here and switched on again by RefreshSkillMask only when the
		// skill fits.
		trans.Find("Mask").gameObject.SetActiveRecursively(false);

		RelayModeSkillCondCfg cond = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[index].stSkillCond;

		// A fitting skill is recorded in the shared list and drawn at full brightness; the others
		// are dimmed to 35%.
		if(RefreshSkillMask(trans, cond))
		{
			ssVehicleRelayData.m_selectedSkillList.Add(skill.wID);
			iCon.color = new Color(1.0f, 1.0f, 1.0f);
		}
		else
		{
			iCon.color = new Color(0.35f, 0.35f, 0.35f);
		}
	}

	/// <summary>
	/// Counts the placed cars per class (S, A, B, C) and tests them against the skill's condition;
	/// below the config's minimum car number no skill fits.
	/// </summary>
	private bool RefreshSkillMask(Transform transSkill, RelayModeSkillCondCfg cond)
	{
		uint sCar = 0;
		uint aCar = 0;
		uint bCar = 0;
		uint cCar = 0;
		uint selected = ssVehicleRelayData.GetVehicleSelected(ref sCar, ref aCar, ref bCar, ref cCar);

		bool bCondFit = false;

		ENMTEAMVEHICLESKILLFLAG FlagCond = (ENMTEAMVEHICLESKILLFLAG)cond.bCondFlag;
        if (selected >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
        {
            // Single: all placed cars must share one class that the condition asks for; e.g. 3
            // placed, all A, with bACarNum 1 fits, while 2 A and 1 B does not.
            if (FlagCond == ENMTEAMVEHICLESKILLFLAG.ENMTEAMVEHICLESKILLFLAG_SINGLE)
            {
                if ((cond.bSCarNum > 0 && sCar == selected) || (cond.bACarNum > 0 && aCar == selected) ||
                      (cond.bBCarNum > 0 && bCar == selected) || (cond.bCCarNum > 0 && cCar == selected))
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bCondFit = true;
                }
            }
            else if (FlagCond == ENMTEAMVEHICLESKILLFLAG.ENMTEAMVEHICLESKILLFLAG_TOGETHER)
            {
                // Together: each class needs at least its required count; e.g. needing 1 S and 2
                // A, a team of 1 S, 2 A and 1 B fits.
                if (sCar >= cond.bSCarNum && aCar >= cond.bACarNum &&
                      bCar >= cond.bBCarNum && cCar >= cond.bCCarNum)
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bCondFit = true;
                }
            }
            else if (FlagCond == ENMTEAMVEHICLESKILLFLAG.ENMTEAMVEHICLESKILLFLAG_ALL)
            {
                // All: each required class must match its count exactly, and classes set to 0 are
                // ignored; e.g. needing 2 A, a team with 3 A fails.
                if ((cond.bSCarNum == 0 || sCar == cond.bSCarNum) &&
                      (cond.bACarNum == 0 || aCar == cond.bACarNum) &&
                      (cond.bBCarNum == 0 || bCar == cond.bBCarNum) &&
                      (cond.bCCarNum == 0 || cCar == cond.bCCarNum))
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bCondFit = true;
                }
            }
        }

		return bCondFit;
	}

	/// <summary>
	/// Remembers the clicked slot and opens the relay car picker for it.
	/// </summary>
	private void OnSelectSlot(GameObject sender)
	{
        uint slotid = FindSlotIDSelected(sender);
        ssVehicleRelayData.m_SlotIDSelected = slotid;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.VEHICLE_RELAY);
	}

	private void OnSelectLeaderCar(GameObject sender)
	{
        // The sender is the leader button, so its parent is the slot object that
        // FindSlotIDSelected matches.
        uint slotid = FindSlotIDSelected(sender.transform.parent.gameObject);
        ssVehicleRelayData.SetLeaderCar(slotid);

		// Flags of the shown slots are set to the background sprite before the clicked slot's flag
		// gets the checkmark, so at most one checkmark remains.
		for (uint k = 1; k <= ssVehicleRelayData.MAX_SLOT_NUM && k <= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum; ++k)
		{
			Transform trans = m_CarSlotList.transform.Find("Car" + k);

            if (trans.gameObject != sender)
            {
                trans.Find("ButtonLeader/Background").GetComponent<UISprite>().spriteName = "TeamRelay_Flag_BG";
            }
		}

		sender.transform.parent.Find("ButtonLeader/Background").GetComponent<UISprite>().spriteName = "TeamRelay_Flag_Checkmark";

        // The leader is stored only after SetLeaderCar has changed it.
        ssVehicleRelayData.SaveLeaderCar();

        // During the guide, each leader click advances ShowGuideOnLeader one step.
        if (ssVehicleRelayData.m_NeedShowGuide)
        {
            ShowGuideOnLeader();
        }
	}

    /// <summary>
    /// Maps a slot object back to its 1-based number by comparing it with "Car1".."CarN"; an object
    /// that matches none yields slot 1.
    /// </summary>
    private uint FindSlotIDSelected(GameObject sender)
    {
        for (uint k = 1; k <= ssVehicleRelayData.MAX_SLOT_NUM; ++k)
        {
            GameObject obj = m_CarSlotList.transform.Find("Car" + k).gameObject;
            if (obj == sender)
            {
                return k;
            }
        }

        return 1;
    }

	/// <summary>
	/// Too few cars leads to an offer to auto-fill, a special car that is placed but not last leads
	/// to a confirmation first, and otherwise the shop opens directly.
	/// </summary>
	private void OnStart(GameObject sender)
	{
		uint carNum = ssVehicleRelayData.GetVehicleSelectedNum();
		if (carNum < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(AutoFillRelayCars), null,
				String.Format(Localization.instance.Get("RelayCarNotEnough"), ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum));
		}
		else if (NeedShowSpecialCarTip())
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(GotoShop), null,
				Localization.instance.Get("SpecialCarAtLastTip"));
		}
		else
		{
			GotoShop();
		}
	}

	/// <summary>
	/// True when any configured special car is in a slot but not in the last position; an empty
	/// array gives false.
	/// </summary>
	private bool NeedShowSpecialCarTip()
	{
		for (int k = 0; k < m_SpecialCars.Length; ++k)
		{
			uint carID = (uint)m_SpecialCars[k];
			if (ssVehicleRelayData.IsCarInSlot(carID) && !ssVehicleRelayData.IsSpecialCarAtLast(carID))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Sets the shop to return to this screen; if the guide is running, it ends it by clearing the
	/// guided collider, removing the hand and tip, and setting the CarRelayGuid option flag.
	/// </summary>
	private void GotoShop()
	{
		MenuShop.m_BackTo = ViewGarage.UIState.VEHICLE_TEAM;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);

        if (ssVehicleRelayData.m_NeedShowGuide)
        {
            UICamera.ClearTargetCollider();
            ssUtil.HelpTips.DestroyHelpHand();
            ssUtil.HelpTips.DestroyHelpGuid();

            ssVehicleRelayData.m_NeedShowGuide = false;
            ssPlayerInfo.Instance.SetOptionFlag(ssPlayerInfo.OptionFlagType.CarRelayGuid, true);
        }
	}

	/// <summary>
	/// Fills slots from the sorted candidate list: assist cars always qualify, while owned cars
	/// need a rate of at least bCarLowRate and combat of at least dwCarLowCombatValue.
	/// </summary>
	private void AutoFillRelayCars()
	{
		List<uint> list = new List<uint>();
		SortCarList(ref list);

		uint k = 0;
		for (int i = 0; i<list.Count; ++i)
		{
			uint carID = list[i];
			// Assist cars added by SortCarList may be missing from the profile, so the lookup
			// does not assume the id is present.
			VehicleParam car;
			bool owned = ssPlayerProfile.Instance.m_VehicleData.TryGetValue(carID, out car);

			if (ssVehicleRelayData.IsAssistCar(carID) || (owned && ((byte)car.chRate >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarLowRate) &&  ssVehicleRelayData.GetCarCombat(carID) >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.dwCarLowCombatValue))
			{
				// Only successful additions count toward the maximum; e.g. with a max of 3, if the
				// second qualifying car is refused, the loop stops after the fourth.
				if (ssVehicleRelayData.AddCarSlotStateAuto(list[i]))
				{
					k++;
				}

				if (k >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum)
				{
					break;
				}
			}
		}

        // A leader id of 0 means none is set, so the default leader is chosen.
        if (ssVehicleRelayData.m_LeaderCar == 0)
        {
            ssVehicleRelayData.m_LeaderCar = ssVehicleRelayData.GetDefaultLeaderCar();
        }

		// Slots are redrawn before skills because skill fitness reads the new cars.
		RefreshCarSlotList();
		RefreshSkillList();
	}

	/// <summary>
	/// Builds candidates from known vehicles that are in the profile, not of TCAR type and not
	/// period cars, appends the config's assist vehicles, then sorts them all with Garage's
	/// SortCars comparison.
	/// </summary>
	private void SortCarList(ref List<uint> cars)
	{
		foreach (uint iKey in ssVehicleData.m_VehicleList.Keys)
		{
			if (!ssPlayerProfile.Instance.m_VehicleData.ContainsKey(iKey)) continue;
			if (ssPlayerProfile.Instance.m_VehicleData[iKey].bVehicleType == (byte)VEHICLE_TYPE.VEHICLE_TYPE_TCAR) continue;
			if (ssVehicleRelayData.IsPeriodCar(iKey)) continue;

			cars.Add(iKey);
		}

		if (ssVehicleRelayData.m_RelayModeCfg != null)
		{
			for (int k = 0; k < ssVehicleRelayData.m_RelayModeCfg.bAssistVehicleNum; ++k)
			{
				cars.Add(ssVehicleRelayData.m_RelayModeCfg.AssistVehicleIDArray[k]);
			}
		}

		cars.Sort(Garage.Instance.SortCars);
	}

    private void ShowGuideOnSlot()
    {
        // Points the guide hand at the first slot with the first tip and sets the camera's target
        // collider to that slot, which GotoShop clears when the guide ends.
        Transform target = m_CarSlotList.transform.Find("Car1");
        ssUtil.HelpTips.CreateHelpHand(target, 0, 55);
        ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTip1"), 0, 0);
        UICamera.TargetCollider = target.collider;
    }

    private void ShowGuideOnLeader()
    {
        ++leaderID;

        // After two leader steps the guide moves on to the start button.
        if (leaderID > 2)
        {
            ShowGuideOnButtonStart();
        }
        else
        {
            Transform car = m_CarSlotList.transform.Find("Car" + leaderID);
            Transform target = car.Find("ButtonLeader");

            // Without a ButtonLeader child no hand or tip is created, though leaderID has still
            // advanced.
            if (null != target)
            {
                ssUtil.HelpTips.CreateHelpHand(target, 0, 0);
                ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTipOnLeader" + leaderID), 0, 0);
                UICamera.TargetCollider = target.collider;
            }
        }

    }

    private void ShowGuideOnButtonStart()
    {
        ssUtil.HelpTips.CreateHelpHand(m_ButtonStart.transform, 0, 0);
        // This tip is offset by a fifth of the screen height.
        ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTip5"), 0, Screen.height * 0.2f);
        UICamera.TargetCollider = m_ButtonStart.transform.collider;
    }

}
