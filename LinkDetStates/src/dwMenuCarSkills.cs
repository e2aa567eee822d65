/*
 * A screen that lists a drift car's skills with their levels and upgrade costs, the player's skill
 * points and the time until the next refill, and handles skill upgrade presses. When the static
 * m_bHaveThisCar is true it reads the car selected in Garage and its owned skill levels. Otherwise
 * it shows the config car in m_carItemID as a demo, with default skills and zero combat.
 * RebuildWidget redraws every section and hides the upgrade effects and attribute-change label,
 * which ShowUpgradeEffect and ShowSkillLevelAttrChanged turn back on. Upgrade presses are checked
 * on the client first, then sent as a request or answered with a pop-up.
 */
using UnityEngine;

public class dwMenuCarSkills : MenuComponent<dwMenuCarSkills>
{
	public GameObject m_goCar;
	public UILabel m_labelCombat;

	// skill point
	public UILabel m_labelSkillPoint;
	public UILabel m_labelSkillPointFull;

	// skil
	public GameObject[] m_Skills;

	// Up arrow
	public GameObject m_goArrow;

	// Audio
	public AudioClip m_audioClip;

	// have this car
	public static bool m_bHaveThisCar;

	// callback
	public dwTutorialMgr.TutorialCallBack UpgradeSkillLevelCallBack = null;

	// skill point refresh time
	public GameObject m_goCDTime;
	public UILabel m_labelCDTime;

	// effect
	public GameObject[] m_goUpgradeEffect;

	public AudioClip m_audioClipUpgrade;
	public UILabel m_labelAttrChange;

	/////////////////////////////////////////////////
	// Data
	/////////////////////////////////////////////////
	// cfg car item id
	public static uint m_carItemID = 0;

	/// <summary>
	/// In owned mode RefreshCarSkills overwrites m_carItemID from the selected car, and
	/// OnClickSkillItem and ShowSkillLevelAttrChanged read that value later.
	/// </summary>
	public override void RebuildWidget()
	{
		RefreshCarInfo();
		RefreshSkillPoint();
		RefreshCarSkills();
		RefreshArrow();
		HideAllEffects();
		m_labelAttrChange.gameObject.SetActiveRecursively(false);
	}

	void HideAllEffects()
	{
		for (int i = 0; i < m_goUpgradeEffect.Length; i++)
		{
			m_goUpgradeEffect[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Effects are matched to skills by slot index, so m_goUpgradeEffect[i] belongs to m_Skills[i];
	/// only the first slot showing _skillID lights up.
	/// </summary>
	public void ShowUpgradeEffect(uint _skillID)
	{
		for (int i = 0; i < m_Skills.Length; i++)
		{
			dwItemCarSkill itemSkill = m_Skills[i].GetComponent<dwItemCarSkill>();
			if (null != itemSkill && itemSkill.m_skillID == _skillID)
			{
				m_goUpgradeEffect[i].SetActiveRecursively(true);
				break;
			}
		}
	}
	
	void RefreshCarInfo()
	{
		dwItem itemCarIcon = m_goCar.GetComponent<dwItem>();
		if (null != itemCarIcon)
		{
			// Owned cars show their own level, quality and combat; the demo shows m_carItemID at
			// level 1, quality 1 and combat 0.
			if (m_bHaveThisCar)
			{
				ulong instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
				Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(instanceID);
				if (null != carInfo)
				{
					itemCarIcon.InitItem(carInfo.dwCarID, SSRes.THINGTYPE.SSCOMMODITY_DRIFT_WORLD_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(instanceID), false, carInfo.bCarQuality, false, false, true);
				}
				// car force
				m_labelCombat.text =  dwPlayerDriftCarMgr.GetCarCombat(instanceID).ToString();
			}
			else
			{
				// Demo
				// cfg item id
				itemCarIcon.InitItem(m_carItemID, SSRes.THINGTYPE.SSCOMMODITY_DRIFT_WORLD_CAR, 0, 1, false, 1, false, false, true);
				// car force
				m_labelCombat.text =  "0";
			}
		}
	}

	void RefreshCarSkills()
	{
		// hide all skills first
		for (int i = 0; i < m_Skills.Length; i++)
		{
			m_Skills[i].SetActiveRecursively(false);
		}

		ulong instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
		// have this car
		if (m_bHaveThisCar)
		{
			m_carItemID = dwPlayerDriftCarMgr.GetItemID(instanceID);
		}

		// Cfg
		SSRes.DriftCarSkillValue skillCfg = dwDriftCarSkillValueCfg.GetCarSkillValue(m_carItemID);
		if (null != skillCfg)
		{
			// Config entries with a zero skill ID are skipped and the rest are packed into
			// consecutive slots. Example: skills in config entries 0, 2 and 3 fill slots 0, 1 and
			// 2, and slot 3 stays hidden.
			int activeSkillIndex = 0;
			// Exactly four config entries are read, so astSkillAttrValueArray needs at least four
			// elements, and m_Skills needs a slot for each non-zero skill.
			for (int i = 0; i < 4; i++)
			{
				SSRes.DriftCarSkillAttrValue skillAttr = skillCfg.astSkillAttrValueArray[i];
				if (null != skillAttr && skillAttr.dwSkillID > 0)
				{
					// Init
					dwItemCarSkill itemSkill = m_Skills[activeSkillIndex].GetComponent<dwItemCarSkill>();
					if (null != itemSkill)
					{
						if (m_bHaveThisCar)
						{
							Protocol.DriftCarSkillInfo skillInfo = dwPlayerDriftCarMgr.QueryDriftCarSkillInfo(instanceID, skillAttr.dwSkillID);
							if (null != skillInfo)
							{
								// At max level the cost shown comes from the current level's
								// config, since there is no next level; below max, the next
								// level's dwNeedSilver is the upgrade price.
								if (skillInfo.wSkillLevel >= dwDriftCarSkillValueCfg.GetMaxSkillLevel(dwPlayerDriftCarMgr.GetItemID(instanceID), skillAttr.dwSkillID))
								{
									SSRes.DriftCarSkillAttrValue newSkillAttr = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(m_carItemID, skillAttr.dwSkillID, skillInfo.wSkillLevel);
									if (null != newSkillAttr)
									{
										itemSkill.RefreshSkillItem(instanceID, m_carItemID, skillAttr.dwSkillID, skillInfo.wSkillLevel, newSkillAttr.dwNeedSilver, true);
									}
								}
								else
								{
									SSRes.DriftCarSkillAttrValue newSkillAttr = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(m_carItemID, skillAttr.dwSkillID, (ushort)(skillInfo.wSkillLevel + 1));
									if (null != newSkillAttr)
									{
										itemSkill.RefreshSkillItem(instanceID, m_carItemID, skillAttr.dwSkillID, skillInfo.wSkillLevel, newSkillAttr.dwNeedSilver, true);
									}
								}
							}
							else
							{
								// An owned car with no data for this skill is shown the same way
								// as the demo: instance 0, level 1, no cost and the last argument
								// false.
								itemSkill.RefreshSkillItem(0, m_carItemID, skillAttr.dwSkillID, 1, 0, false);
							}
						}
						else
						{
							// diplay default skill info
							itemSkill.RefreshSkillItem(0, m_carItemID, skillAttr.dwSkillID, 1, 0, false);							
						}
						// The slot index only advances when the slot has a dwItemCarSkill, so a
						// slot without one is retried for the next skill.
						activeSkillIndex++;
					}
				}
			}
		}
	}

	void RefreshSkillPoint()
	{
		// label
		m_labelSkillPoint.text = dwPlayerDriftCarMgr.m_curCarSkillPoint.ToString();
		// The full marker appears once the points reach the limit from dwSkillPointData.
		if (dwPlayerDriftCarMgr.m_curCarSkillPoint >= dwSkillPointData.GetSkillPointLimit())
		{
			m_labelSkillPointFull.gameObject.SetActiveRecursively(true);
		}
		else
		{
			m_labelSkillPointFull.gameObject.SetActiveRecursively(false);
		}
	}

	void RefreshArrow()
	{
		// have this car
		if (m_bHaveThisCar)
		{
			m_goArrow.SetActiveRecursively(true);
		}
		else
		{
			m_goArrow.SetActiveRecursively(false);
		}
	}

	void OnUpgradeSkillLevel(GameObject sender)
	{
		// item
		dwItemCarSkill itemSkill = sender.transform.parent.parent.GetComponent<dwItemCarSkill>();
		if (null != itemSkill && itemSkill.m_bIsActive)
		{
			// check client first
			dwPlayerDriftCarMgr.CarSkillLevelUpResult result = dwPlayerDriftCarMgr.CanSkillLevelUp(itemSkill.m_instanceID, itemSkill.m_skillID);
			switch (result)
			{
				case dwPlayerDriftCarMgr.CarSkillLevelUpResult.CanLevelUp:
					// The price sent with the request is the next level's dwNeedSilver; no request
					// is sent if that config is missing.
					SSRes.DriftCarSkillAttrValue skillAttrCfg = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(itemSkill.m_itemID, itemSkill.m_skillID, (ushort)(itemSkill.m_skillLevel + 1));
					if (null != skillAttrCfg)
					{
						// req server to upgrade
						dwPlayerDriftCarMgr.ReqUpgradeDriftCarSkill(itemSkill.m_instanceID, itemSkill.m_skillID, (ushort)(itemSkill.m_skillLevel + 1), skillAttrCfg.dwNeedSilver);
					}
					break;
				case dwPlayerDriftCarMgr.CarSkillLevelUpResult.SkillLevelMax:
					MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwSkillLevelMax"));
					break;
				case dwPlayerDriftCarMgr.CarSkillLevelUpResult.EqualCarLevel:
					MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwSkillLevelReachCarLevel"));
					break;
				case dwPlayerDriftCarMgr.CarSkillLevelUpResult.SkillPointZero:
					// Once the purchase count reaches the daily limit, the pop-up offers the VIP
					// screen; otherwise it offers to buy points, showing the red trophy price and
					// point amount from the buy config.
					if (dwSkillPointData.m_skillPointBuyNum >= dwSkillPointData.GetDailyBuyNumLimit())
					{
						MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoBuyVip, null, Localization.instance.Get("dwSkillPointBuyNumZero"));
					}
					else
					{
						Protocol.DriftTechPointBuyCfg buyCfg = dwSkillPointData.GetBuySkillPointBuyCfg();
						if (null != buyCfg)
						{
							string tip = string.Format(Localization.instance.Get("dwSkillPointZero"), buyCfg.dwRedTrophy, buyCfg.bTechPointValue);
							MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, dwSkillPointData.ReqBuyTechnologyPoint, null, tip);
						}
					}
					break;
				case dwPlayerDriftCarMgr.CarSkillLevelUpResult.SilverNotEnough:
					MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchange, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
					break;
				default:
					break;
			}


			// Runs for every press on an active skill item, whatever the check returned.
			if (null != UpgradeSkillLevelCallBack)
			{
				UpgradeSkillLevelCallBack();
			}
		}
	}

	void GotoBuyVip()
	{
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_VIP);
	}

	void GotoSilverCoinExchange()
	{
		dwMenuSilverExchange.m_OldState = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);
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
	
	void Update()
	{
		float leftTime = dwSkillPointData.GetLeftRefillTime();
		// Checked every frame: the countdown shows only while a refill is pending and the points
		// are below the limit.
		if (leftTime > 0 && dwPlayerDriftCarMgr.m_curCarSkillPoint < dwSkillPointData.GetSkillPointLimit())
		{
			m_goCDTime.SetActiveRecursively(true);
			m_labelCDTime.text = string.Format(Localization.instance.Get("dwSkillPointUpdateTime"), ssUtil.GetTimeString(leftTime));
		}
		else
		{
			m_goCDTime.SetActiveRecursively(false);
		}
	}

	public void PlayUpgradeAudio()
	{
		NGUITools.PlaySound(m_audioClipUpgrade);
	}

	void OnClickSkillItem(GameObject sender)
	{
		dwItemCarSkill itemSkill = sender.transform.GetComponent<dwItemCarSkill>();
		if (null != itemSkill)
		{
			// m_carItemID holds the value from the last RefreshCarSkills, so the info pop-up uses
			// the same config car as the list.
			dwMenuCarSkillInfo.Create(m_carItemID, itemSkill.m_skillID, itemSkill.m_skillLevel);
		}
	}

	public void ShowSkillLevelAttrChanged(uint _skillID, ushort _newLevel)
	{
		if (IsPassiveSkill(_skillID))
		{
			// Compares the new level with the one below it and shows the gain in attribute value 1
			// after the attribute's name. Example: shown values of 120 at the old level and 135 at
			// the new one put 15 into the format.
			SSRes.DriftCarSkillAttrValue oldSkillAttr = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(m_carItemID, _skillID, (ushort)(_newLevel - 1));
			SSRes.DriftCarSkillAttrValue newSkillAttr = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(m_carItemID, _skillID, _newLevel);
			if (null != oldSkillAttr && null != newSkillAttr)
			{
				string AttrDescTmp = string.Empty;
				// An ID in the passive range without its own case gets no name, only the value
				// text.
				switch (_skillID)
				{
					case (uint)Protocol.DriftCarSkillID.DWSI_SPEED_MAX:
						AttrDescTmp += Localization.instance.Get("dwTopSpeedShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_ACCELERATION:
						AttrDescTmp += Localization.instance.Get("dwAccelerationShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_DRIFTSPEED:
						AttrDescTmp += Localization.instance.Get("dwDriftSpeedShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_DRIFTGATHERGAS:
						AttrDescTmp += Localization.instance.Get("dwDriftGatherGasShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_RECOVERY:
						AttrDescTmp += Localization.instance.Get("dwRecoveryShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_GASCONSUME:
						AttrDescTmp += Localization.instance.Get("dwGasConsumeShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_GASACCELER:
						AttrDescTmp += Localization.instance.Get("dwGasAccelerShow");
						break;
					case (uint)Protocol.DriftCarSkillID.DWSI_JETACCELERATION:
						AttrDescTmp += Localization.instance.Get("dwJetAccelerationShow");
						break;
					default:
						break;
				}
				AttrDescTmp += string.Format(Localization.instance.Get("dwAttributeValueAdd"), newSkillAttr.dwAttrValue1Show - oldSkillAttr.dwAttrValue1Show);
				
				m_labelAttrChange.text = AttrDescTmp;
				m_labelAttrChange.gameObject.SetActiveRecursively(true);
			}
		}
	}

	bool IsPassiveSkill(uint _skillID)
	{
		// Passive skills are those whose IDs fall in the inclusive range from DWSI_SPEED_MAX to
		// DWSI_JETACCELERATION, which relies on the numeric order of the enum.
		return _skillID >= (uint)Protocol.DriftCarSkillID.DWSI_SPEED_MAX && _skillID <= (uint)Protocol.DriftCarSkillID.DWSI_JETACCELERATION;
	}
}
