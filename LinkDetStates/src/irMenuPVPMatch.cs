/*
 * Drives the PVP matchmaking screen from request to result. RebuildWidget shows the layout for
 * irPVPMatchData.m_PlayerNum players, fills in the local player and schedules two timers by method
 * name. ShowCancel reveals the cancel bar, and MatchTimeOut ends in a relogin popup. When a result
 * arrives, RefreshRivalInfo cancels both timers and fills the rival seats. On failure, EnableRetry
 * cancels them and offers retry or cancel, and from the second failure on it switches the
 * requested player count through setPVPMatchType.
 */
using UnityEngine;
using Protocol;

public class irMenuPVPMatch: MenuComponent<irMenuPVPMatch>
{
	public GameObject m_Bottom;
	public GameObject m_BottomRetry;
	public GameObject m_Center;
	public UILabel m_LabelMatching;
	public UILabel m_LabelMatchSuccess;
	public UILabel m_LabelMatchFail;
	
	public GameObject m_VSEffect;
	public SoundEffectType m_SoundVSEffect = SoundEffectType.NONE;
	
	public UILabel m_WifiTip;
	public GameObject m_goWifiTip;
	
	/// <summary>
	/// Counts failures across screens. Only OnCancel resets it, so it survives closing and
	/// reopening this screen.
	/// </summary>
	private static int m_alreadyFailTimes = 0;
	
	void ShowCancel()
	{
		MenuLoading.ReleaseObject();
		m_Bottom.SetActiveRecursively(true);
	}
	
	void MatchTimeOut()
	{
		EnableRelogin();
	}

	public override void RebuildWidget()
	{
		m_Bottom.SetActiveRecursively(false);
		m_BottomRetry.SetActiveRecursively(false);
		m_LabelMatchSuccess.gameObject.SetActiveRecursively(false);
		m_LabelMatchFail.gameObject.SetActiveRecursively(false);
		m_VSEffect.SetActiveRecursively(false);
		
		ShowMatching();
		
		RefreshSelfInfo();
		
		ShowWifiTip();
		// Invoke and CancelInvoke find these methods by their string names, so renaming ShowCancel
		// or MatchTimeOut silently breaks the timers.
		Invoke("ShowCancel", 5f);
		Invoke("MatchTimeOut", 60);
	}
	
	void ShowMatching()
	{
		// Only the Match2 to Match4 group whose number equals m_PlayerNum stays visible, and
		// inside it the filled rival views are hidden while matching. For example, an m_PlayerNum
		// of 3 hides Match2 and Match4, plus the Rival child of Rival1 and Rival2.
		for (uint u = 2; u <= 4; ++u)
		{
			if (u != irPVPMatchData.m_PlayerNum)
			{
				m_Center.transform.Find("Match" + u).gameObject.SetActiveRecursively(false);
			}
			else
			{
				Transform match = m_Center.transform.Find("Match" + u);
				for (uint i = 1; i < irPVPMatchData.m_PlayerNum; ++i)
				{
					Transform rival = match.Find("Rival" + i);
					rival.Find("Rival").gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	void RefreshSelfInfo()
	{
		Transform match = m_Center.transform.Find("Match" + irPVPMatchData.m_PlayerNum);
		Transform self = match.Find("Self");
		self.Find("Name1").GetComponent<UILabel>().text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
		UITexture portrait = self.Find("Portrait1").GetComponent<UITexture>();
		ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref portrait, true);
		// The grade and skill slots are filled only once the multi-PVP record has been received.
		if (null != irPVPPlayerInfo.m_SelfMultiPVPRecord)
		{
			Protocol.SingleGrade grade = irPVPConfigData.GetPlayerPVPGrade(irPVPPlayerInfo.m_SelfMultiPVPRecord.dwCurrPVPScore);
			if (grade != null)
			{
				UISprite gradeSprite = self.Find("Grade").GetComponent<UISprite>();
				gradeSprite.spriteName = grade.bGradeID.ToString();
				gradeSprite.MakePixelPerfect();
			}
			
			RefreshSelfPVPSkillInfo(self);
		}
		
		uint vehicleID = ssPlayerInfo.CurVehicleID;
		// When this applies, the icon, class and name below show the vehicle from iRandItemPara1
		// rather than CurVehicleID.
		if (ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID != 0 
			&& ssPlayerInfo.m_SelfPlayerBaseInfo.dwRandItemID == 35
			) // 租车体验
		{
			vehicleID = (uint)ssPlayerInfo.m_SelfPlayerBaseInfo.iRandItemPara1;
		}
		
		UISprite vehicleIcon = self.Find("CarIcon").GetComponent<UISprite>();
		vehicleIcon.spriteName = vehicleID.ToString();
		vehicleIcon.MakePixelPerfect();
		
		sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].chRate;
		VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].bVehicleType;
		// The class sprite is "FriendClass" plus the rate, with R or T inserted for racing cars
		// and trucks. For example, a truck rated 3 gives "FriendClassT3".
		string spriteName = "FriendClass" + rate;
		if (type == VEHICLE_TYPE.ENMVT_RACINGCAR)
			spriteName = "FriendClassR" + rate;
		else if (type == VEHICLE_TYPE.ENMVT_TRUCK)
			spriteName = "FriendClassT" + rate;
		UISprite vehicleLevel = self.Find("CarClass").GetComponent<UISprite>();
		vehicleLevel.spriteName = spriteName;
		UILabel vehicleName = self.Find("CarName").GetComponent<UILabel>();
		vehicleName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].szName);
	}
	
	void RefreshSelfPVPSkillInfo(Transform TransSelf)
	{
		// First hides whole slots the current vehicle lacks, then fills or empties the name and
		// icon of slot 0 and slot 1. A skill ID of 0 means the slot is empty.
		RefreshCarSkillSlot(TransSelf, ssPlayerInfo.CurVehicleID);
		Transform skill1 = TransSelf.Find("PVPSkill/Skill1");
		Transform skill2 = TransSelf.Find("PVPSkill/Skill2");
		uint skillId1 = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, 0);
		if (skillId1 > 0)
		{
			RefreshPVPSkillInfo(skill1, skillId1);
		}
		else
		{
			HideSkill(skill1);
		}
		uint skillId2 = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, 1);
		if (skillId2 > 0)
		{
			RefreshPVPSkillInfo(skill2, skillId2);
		}
		else
		{
			HideSkill(skill2);
		}
	}
	
	void HideSkill(Transform trans)
	{
		trans.Find("SkillName").gameObject.SetActiveRecursively(false);
		trans.Find("SkillIcon").gameObject.SetActiveRecursively(false);
	}
	
	void RefreshCarSkillSlot(Transform trans, uint carID)
	{
		SSRes.VehicleParam param = ssPlayerProfile.Instance.GetVehicleParam(carID);
		if (param != null)
		{
			// A slot type of 0 or less hides that slot's whole view.
			if (param.bPVPSlot1Type <= 0)
			{
				trans.Find("PVPSkill/Skill1").gameObject.SetActiveRecursively(false);
			}
			if (param.bPVPSlot2Type <= 0)
			{
				trans.Find("PVPSkill/Skill2").gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	void RefreshPVPSkillInfo(Transform transSkill, uint skillID)
	{
		// If the skill has no config entry, the slot keeps whatever the prefab showed.
		SSRes.PVPSkillParam param = irPVPSkillData.GetPVPSkillParam(skillID);
		if (param != null)
		{
			transSkill.Find("SkillName").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref param.szPVPSkillName);
			UISprite skillIcon = transSkill.Find("SkillIcon").GetComponent<UISprite>();
			skillIcon.spriteName = ((IR_PLAYER_SKILL)skillID).ToString();
			skillIcon.MakePixelPerfect();
			// Sizes the icon pixel-perfect first, then shrinks x and y to 0.4 of that size.
			skillIcon.transform.localScale = Vector3.Scale(new Vector3(0.4f, 0.4f, 1f), skillIcon.transform.localScale);
			transSkill.Find("UnEquip").gameObject.SetActiveRecursively(false);
		}
	}


	void refreshMatchInfo()
	{
		// Recursive activation also brings back the matching indicators and rival views hidden by
		// an earlier result. That is why OnRetry calls this before ShowMatching hides the unused
		// groups again.
		for (uint u = 2; u <= 4; ++u)
		{
			m_Center.transform.Find("Match" + u).gameObject.SetActiveRecursively(true);
		}
	}

	void OnRetry()
	{
		m_Bottom.SetActiveRecursively(false);
		m_BottomRetry.SetActiveRecursively(false);
		m_LabelMatchFail.gameObject.SetActiveRecursively(false);
		m_LabelMatching.gameObject.SetActiveRecursively(true);
		refreshMatchInfo();
		ShowMatching();
		
		RefreshSelfInfo();
		
		// On retry the cancel bar returns after 3 seconds, compared with 5 on first open.
		Invoke("ShowCancel", 3f);
		Invoke("MatchTimeOut", 60);
		irPVPMatchData.ReqMulMatching();
	}
	
	public void OnCancel()
	{
		setPVPMatchType(true);
		m_alreadyFailTimes = 0;

		irPVPMatchData.ReqCancelMulMatching();
		CancelInvoke("ShowCancel");
	}
	
	public void CancelMatchTimeOut()
	{
		CancelInvoke("MatchTimeOut");
	}

	/// <summary>
	/// Called when a match result is ready. It stops both timers so that neither the cancel bar nor
	/// the relogin popup fires afterwards.
	/// </summary>
	public void RefreshRivalInfo()
	{
		CancelInvoke("ShowCancel");
		CancelInvoke("MatchTimeOut");

		TransScr.TrackEventEnd("begin_racer_match", string.Empty);

		if (null != irPVPMatchData.MatchingResult)
		{
			Transform match = m_Center.transform.Find("Match" + irPVPMatchData.m_PlayerNum);
			// Rival seats are 1-based in the view names but 0-based in astSTPVPPlayerGameData, so
			// seat u reads entry u - 1.
			for (uint u = 1; u <= irPVPMatchData.MatchingResult.dwRivalNum; ++u)
			{
				Protocol.STPVPPlayerGameData stPVPRivalGameData = irPVPMatchData.MatchingResult.astSTPVPPlayerGameData[u - 1];
				Transform rival = match.Find("Rival" + u);
				rival.Find("matching").gameObject.SetActiveRecursively(false);
				Transform TransRival = rival.Find("Rival");
				// A UID of 0 marks an empty seat, and that seat's rival view is hidden.
				if (stPVPRivalGameData.dwPlayerUID == 0)
				{
					NGUITools.SetActive(TransRival.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(TransRival.gameObject, true);
					TransRival.Find("Name1").GetComponent<UILabel>().text = ssUtil.ShortName(ref stPVPRivalGameData.szName, 6);
					UITexture portrait = TransRival.Find("Portrait1").GetComponent<UITexture>();
					string strUrl = StringUtility.UTF8BytesToString(ref stPVPRivalGameData.szPlayerPotraitURL);
					ssNetTextureMgr.Instance.GetPortraitByUrl(strUrl, stPVPRivalGameData.dwPlayerUID, ref portrait);
					// The rival's grade comes from dwPVPInteral through the same grade lookup the
					// local player uses with its current score.
					Protocol.SingleGrade grade = irPVPConfigData.GetPlayerPVPGrade(stPVPRivalGameData.dwPVPInteral);
					if (grade != null)
					{
						UISprite gradeSprite = TransRival.Find("Grade").GetComponent<UISprite>();
						gradeSprite.spriteName = grade.bGradeID.ToString();
						gradeSprite.MakePixelPerfect();
					}
					
					UISprite vehicleIcon = TransRival.Find("CarIcon").GetComponent<UISprite>();
					vehicleIcon.spriteName = stPVPRivalGameData.dwPVPGameVehicleID.ToString();
					vehicleIcon.MakePixelPerfect();
					
					sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[stPVPRivalGameData.dwPVPGameVehicleID].chRate;
					VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[stPVPRivalGameData.dwPVPGameVehicleID].bVehicleType;
					string spriteName = "FriendClass" + rate;
					if (type == VEHICLE_TYPE.ENMVT_RACINGCAR)
						spriteName = "FriendClassR" + rate;
					else if (type == VEHICLE_TYPE.ENMVT_TRUCK)
						spriteName = "FriendClassT" + rate;
					UISprite vehicleLevel = TransRival.Find("CarClass").GetComponent<UISprite>();
					vehicleLevel.spriteName = spriteName;
					UILabel vehicleName = TransRival.Find("CarName").GetComponent<UILabel>();
					vehicleName.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[stPVPRivalGameData.dwPVPGameVehicleID].szName);

					RefreshRivalPVPSkillInfo(TransRival, stPVPRivalGameData);
				}
			}
		}
		// The success label is shown even when MatchingResult is null.
		m_Bottom.SetActiveRecursively(false);
		m_BottomRetry.SetActiveRecursively(false);
		m_LabelMatching.gameObject.SetActiveRecursively(false);
		m_LabelMatchSuccess.gameObject.SetActiveRecursively(true);
	}
	
	void RefreshRivalPVPSkillInfo(Transform transRival, Protocol.STPVPPlayerGameData info)
	{
		RefreshCarSkillSlot(transRival, info.dwPVPGameVehicleID);
		// Skill entry u fills the view Skill(u + 1), so entry 0 goes to Skill1.
		for (uint u = 0; u < info.bPVPSkillNum; ++u)
		{
			Transform skill = transRival.Find("PVPSkill/Skill" + (u + 1));
			if (info.astPVPSkill[u].bPVPSkillID > 0)
			{
				RefreshPVPSkillInfo(skill, (uint)info.astPVPSkill[u].bPVPSkillID);
			}
			else
			{
				HideSkill(skill);
			}
		}
	}

    public void EnableRetry()
	{
		m_Bottom.SetActiveRecursively(false);
		m_LabelMatching.gameObject.SetActiveRecursively(false);
		m_LabelMatchFail.gameObject.SetActiveRecursively(true);
		CancelInvoke("ShowCancel");
		CancelInvoke("MatchTimeOut");
		
		// The first failure keeps the default player count. The second and later failures switch
		// to the first button's count and show a different message.
		m_alreadyFailTimes++;
		if (m_alreadyFailTimes >= 2)
		{
			setPVPMatchType(false);
			
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
				new MenuPopUp.DelegateOKCancelCallBack(OnRetry),
				new MenuPopUp.DelegateOKCancelCallBack(OnCancel),
				Localization.instance.Get("irPVPMatchTypeChange"));
		}
		else
		{
			setPVPMatchType(true);
			
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
				new MenuPopUp.DelegateOKCancelCallBack(OnRetry),
				new MenuPopUp.DelegateOKCancelCallBack(OnCancel),
				Localization.instance.Get("irPVPMatchFail"));
		}
	}

	public void setPVPMatchType(bool bDefaultNum)
	{
		// Acts only when the friend menu instance exists and has at least one button. Each
		// button's GameObject name must parse as a player count, or uint.Parse throws. True picks
		// the last button and false the first; for example, if the last button is named "4",
		// m_PlayerNum becomes 4.
		if (MenuComponent<MenuFriendIR>.Instance)
		{
			int nNum = MenuFriendIR.Instance.m_TransButtons.Length;
			if (nNum >= 1)
			{
				int nIndex = bDefaultNum ? (nNum - 1) : 0;
				GameObject goObj = MenuComponent<MenuFriendIR>.Instance.m_TransButtons[nIndex].gameObject;
				uint unPlayNum = uint.Parse(goObj.name);
				irPVPMatchData.m_PlayerNum = unPlayNum;
			}
		}
	}
	
	public void ShowVSEffect()
	{
		m_VSEffect.SetActiveRecursively(true);
		if (m_SoundVSEffect != SoundEffectType.NONE)
		{
			ssAudioManager.Instance.playEffect(m_SoundVSEffect, Vector3.zero, false);
		}
	}
	
	public void ShowWifiTip()
	{
		// Shown whenever the device is not on a local area network, then hidden again after 3
		// seconds.
		if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			m_WifiTip.text = Localization.instance.Get("irWifiTip");
			m_goWifiTip.SetActiveRecursively(true);
			Invoke("HideWifiTip", 3f);
		}
		else
		{
			HideWifiTip();
		}
	}
	
	void HideWifiTip()
	{
		m_goWifiTip.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Reached through the 60-second match timeout. The popup's only button calls
	/// ssPlayerInfo.Relogin.
	/// </summary>
	void EnableRelogin()
	{
		m_Bottom.SetActiveRecursively(false);
		m_LabelMatching.gameObject.SetActiveRecursively(false);
		m_LabelMatchFail.gameObject.SetActiveRecursively(true);
		CancelInvoke("ShowCancel");
		CancelInvoke("MatchTimeOut");
		
		MenuPopUp.Create(MenuPopUp.eStyle.Done,
			new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin),
			null,
			Localization.instance.Get("irPVPMatchFailRelogin"));
	}
}
