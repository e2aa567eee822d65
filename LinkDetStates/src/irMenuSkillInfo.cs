/*
 * Fills and drives the detail panel for the PVP skill whose ID is held in the static
 * irPVPSkillData.m_SelectedSkillID. RebuildWidget sets the icon, name and description, then calls
 * RefreshSkillInfo. That shows the level, the current-level attributes, the next-level attributes
 * with the upgrade cost or a max-level tip, and finally the buttons that fit the skill's state.
 * The button handlers check fragment counts or slot compatibility before sending compose, upgrade,
 * install or uninstall requests. When fragments fall short, they open a popup that leads to the
 * get-pieces menu. Every refresh reads that shared static selection, so it reflects whatever skill
 * ID is set when it runs.
 */
using System;
using SSRes;
using Protocol;
using UnityEngine;

public class irMenuSkillInfo : MenuComponent<irMenuSkillInfo>
{
    public UISprite m_SkillIcon;
    public UILabel m_SkillName;
    public UILabel m_SkillLevel;
    public UILabel m_SkillDesc;
    public GameObject m_CurrentMainAttribute;
    public GameObject m_CurrentExtraAttribute;
    public GameObject m_NextMainAttribute;
    public GameObject m_NextExtraAttribute;
    public GameObject m_NextLevel;
    public UILabel m_InShort;
    public UISprite m_ConsumeIcon;
    public UILabel m_ConsumeNum;
    public GameObject m_goConsume;
    public UILabel m_MaxLevelTip;

    public GameObject m_goEffect;
    public GameObject m_goEffectUpper;
    public GameObject m_goEffectLower;
    public GameObject m_goEffectSuccess;

    public GameObject m_ButtonCompose;
    public GameObject m_ButtonUpgrade;
    public GameObject m_ButtonEquip;
    public GameObject m_ButtonUnEquip;
    public UILabel m_UnLockTip;
    public GameObject m_Equiped;
    public UILabel m_CarName;
    public UILabel m_PieceNum;
    public GameObject m_Warning;
    public UILabel m_InstallTip;

    public override void RebuildWidget()
    {
        // The icon sprite name is the IR_PLAYER_SKILL enum name of the selected ID; the consume
        // icon uses the same lookup.
        m_SkillIcon.spriteName = ((Protocol.IR_PLAYER_SKILL)(int)irPVPSkillData.m_SelectedSkillID).ToString();
        m_SkillIcon.MakePixelPerfect();

        SSRes.PVPSkillParam curSkillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);
        if (null != curSkillParam)
        {
            m_SkillName.text = StringUtility.UTF8BytesToString(ref curSkillParam.szPVPSkillName);
            m_SkillDesc.text = StringUtility.UTF8BytesToString(ref curSkillParam.szDesc);
        }

        RefreshSkillInfo();
		// Runs after RefreshSkillInfo, so every rebuild ends with the effect object switched off.
		m_goEffect.SetActiveRecursively(false);
    }

	public void RefreshSkillInfo()
	{
        m_PieceNum.text = irPVPPlayerInfo.GetPlayerSkillFragNum(irPVPSkillData.m_SelectedSkillID).ToString();

		uint skillLevel = irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID);
		uint skillLevelNum = irPVPSkillLevelData.GetSkillLevelNum(irPVPSkillData.m_SelectedSkillID);
        m_SkillLevel.text = string.Format(Localization.instance.Get("irPVPSkillLevel"),skillLevel, skillLevelNum);
		RefreshCurrentLevelAttrbute();

		// Three cases. Level 0 means the skill is not owned, so there is no next-level block.
		// Below max shows the next-level attributes and upgrade cost. At max shows only the tip
		// and hides the cost.
		if (0 == skillLevel)
		{
			m_MaxLevelTip.gameObject.SetActiveRecursively(false);
			m_NextLevel.SetActiveRecursively(false);
		}
		else if (!irPVPSkillLevelData.IsSkillMaxLevel(irPVPSkillData.m_SelectedSkillID))
		{
			m_MaxLevelTip.gameObject.SetActiveRecursively(false);
			m_NextLevel.SetActiveRecursively(true);
			RefreshNextLevelAttrbute();
			RefreshNextLevelConsumeInfo();
		}
		else
		{
			m_MaxLevelTip.gameObject.SetActiveRecursively(true);
			m_NextLevel.SetActiveRecursively(false);
            m_goConsume.SetActiveRecursively(false);
		}

		RefreshButtonsAndState();
	}

	void RefreshCurrentLevelAttrbute()
	{
		// Both rows of the main and extra groups are hidden first, so rows this level does not
		// fill stay hidden.
		for (uint loop = 1; loop <= 2; ++loop)
		{
			m_CurrentMainAttribute.transform.Find("Attribute" + loop).gameObject.SetActiveRecursively(false);
			m_CurrentExtraAttribute.transform.Find("Attribute" + loop).gameObject.SetActiveRecursively(false);
		}

		PVPSkillLevel curSkillLevel = null;
		uint curSkillLevelCur = irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID);
		// An unowned skill at level 0 previews its level 1 attributes.
		if (0 == curSkillLevelCur)
		{
			curSkillLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, 1);
		}
		else
		{
			curSkillLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, curSkillLevelCur);
		}

		if (null != curSkillLevel)
		{
			uint mainCount = 0;
			uint extraCount = 0;
			// Eight entries are checked, and bit n of wAttrDisplay marks entry n as visible; a
			// mask of 5 (binary 101) shows entries 0 and 2. Types 1 to 99 go to the main group and
			// types above 100 go to the extra group; types 0 and 100 get no row.
			for (byte loop = 0; loop < 8; ++loop)
			{
				SSRes.SkillAttr attr = curSkillLevel.astSkillAttrs[loop];		
				bool isShow = (0 != (curSkillLevel.wAttrDisplay & (byte)(1<<loop)));
				if (isShow)
				{
					Transform trans = null;
					if (attr.bAttrType > 0 && attr.bAttrType < 100)
					{
						// A third entry in either group ends the whole loop, so later entries of
						// the other group are not shown either.
						if (++mainCount > 2)
							break;

						trans = m_CurrentMainAttribute.transform.Find("Attribute" + mainCount);
					}
					else if (attr.bAttrType > 100)
					{
						if(++extraCount > 2)
							break;
						trans = m_CurrentExtraAttribute.transform.Find("Attribute" + extraCount);
					}

					if (null != trans)
					{
						RefreshAttribute(trans, attr);
					}
				}
			}
		}
	}

	void RefreshNextLevelAttrbute()
	{
		for (uint loop = 1; loop <= 2; ++loop)
		{
            m_NextMainAttribute.transform.Find("Attribute" + loop).gameObject.SetActiveRecursively(false);
            m_NextExtraAttribute.transform.Find("Attribute" + loop).gameObject.SetActiveRecursively(false);
		}

        // Called only when the level is at least 1 and below max. Each row shows the next level's
        // full value, not the difference.
        SSRes.PVPSkillLevel curSkillLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID));
        SSRes.PVPSkillLevel nextSkillLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID) + 1);

        if (null != nextSkillLevel && null != curSkillLevel)
		{
			uint mainCount = 0;
			uint extraCount = 0;
			for (byte loop = 0; loop < 8; ++loop)
			{
				SSRes.SkillAttr attr = nextSkillLevel.astSkillAttrs[loop];		
				bool isShow = (0 != (nextSkillLevel.wAttrDisplay & (byte)(1<<loop)));
                // This unsigned difference is nonzero exactly when the parameter differs between
                // the two levels, so unchanged attributes are skipped.
                uint value = attr.dwAttrParam - curSkillLevel.astSkillAttrs[loop].dwAttrParam;
				if (isShow && value > 0)
				{
					Transform trans = null;
					if (attr.bAttrType > 0 && attr.bAttrType < 100)
					{
						if (++mainCount > 2)
							break;
						trans = m_NextMainAttribute.transform.Find("Attribute" + mainCount);
					}
					else if (attr.bAttrType > 100)
					{
						if(++extraCount > 2)
							break;

						trans = m_NextExtraAttribute.transform.Find("Attribute" + extraCount);
					}

					if (null != trans)
					{
						RefreshAttribute(trans, attr);
					}
				}
			}
		}
	}


	void RefreshAttribute( Transform trans, SSRes.SkillAttr attr)
	{
		trans.gameObject.SetActiveRecursively(true);

		// Scaling depends on the type. Types 1, 2 and 4 divide by 1000 (2500 gives "2.5"). Types
		// 101 to 104 divide by 10 (155 gives "15.5"). Type 3 divides by 1000 and multiplies by 3.6
		// (50000 gives "180.0"). Any other type leaves the para label untouched, but still sets
		// the type label.
		switch(attr.bAttrType)
		{
			case 1:
			case 2:
			case 4:
				trans.Find("para").GetComponent<UILabel>().text = string.Format( Localization.instance.Get("irSkillAttriPara" + attr.bAttrType), ((float)attr.dwAttrParam / 1000f).ToString("f1"));
				break;

			case 101:
			case 102:
			case 103:
			case 104:
				trans.Find("para").GetComponent<UILabel>().text = string.Format( Localization.instance.Get("irSkillAttriPara" + attr.bAttrType), ((float)attr.dwAttrParam / 10f).ToString("f1"));
				break;

			case 3:
				trans.Find("para").GetComponent<UILabel>().text = string.Format( Localization.instance.Get("irSkillAttriPara" + attr.bAttrType), ((((float)attr.dwAttrParam) / 1000f) * 3.6f).ToString("f1"));
				break;
		}

        trans.Find("type").GetComponent<UILabel>().text = Localization.instance.Get("irSkillAttriType" + attr.bAttrType);
	}

	void RefreshNextLevelConsumeInfo()
	{
		SSRes.PVPSkillLevel nextLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID) + 1);
		
		// Nothing is updated when there is no next level or it needs no fragments, so the consume
		// widgets keep their earlier values.
		if ( null != nextLevel && nextLevel.wNeedFrag > 0)
		{
			uint fragNum = irPVPPlayerInfo.GetPlayerSkillFragNum(irPVPSkillData.m_SelectedSkillID);

			// m_InShort shows only when owned fragments fall below the requirement; the format key
			// switches on the same test.
			if (fragNum < nextLevel.wNeedFrag)
			{
				m_InShort.gameObject.SetActiveRecursively(true);
				m_ConsumeNum.text = string.Format(Localization.instance.Get("irSkillFragLess"), fragNum, nextLevel.wNeedFrag);
			}
			else
			{
				m_InShort.gameObject.SetActiveRecursively(false);
				m_ConsumeNum.text = string.Format(Localization.instance.Get("irSkillFragEnough"), fragNum, nextLevel.wNeedFrag);
			}

			m_ConsumeIcon.spriteName = ((Protocol.IR_PLAYER_SKILL)(int)irPVPSkillData.m_SelectedSkillID).ToString();
			m_ConsumeIcon.MakePixelPerfect();
			m_ConsumeIcon.transform.localScale = Vector3.Scale(new Vector3(0.569f, 0.569f, 1.0f), m_ConsumeIcon.transform.localScale);
		}
	}

	/// <summary>
	/// Same display as RefreshNextLevelConsumeInfo, but the requirement is the skill's bFragNum for
	/// composing rather than the next level's wNeedFrag.
	/// </summary>
	void RefreshComposeConsumeInfo()
	{
        uint fragNum = irPVPPlayerInfo.GetPlayerSkillFragNum(irPVPSkillData.m_SelectedSkillID);
        SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);

        if (null != skillParam)
        {
            if (fragNum < skillParam.bFragNum)
			{
				m_InShort.gameObject.SetActiveRecursively(true);
                m_ConsumeNum.text = string.Format(Localization.instance.Get("irSkillFragLess"), fragNum, skillParam.bFragNum);
			}
			else
			{
				m_InShort.gameObject.SetActiveRecursively(false);
				m_ConsumeNum.text = string.Format(Localization.instance.Get("irSkillFragEnough"), fragNum, skillParam.bFragNum);
			}

			m_ConsumeIcon.spriteName = ((Protocol.IR_PLAYER_SKILL)(int)irPVPSkillData.m_SelectedSkillID).ToString();
			m_ConsumeIcon.MakePixelPerfect();
			m_ConsumeIcon.transform.localScale = Vector3.Scale(new Vector3(0.569f, 0.569f, 1.0f), m_ConsumeIcon.transform.localScale);
        }
	}

	void RefreshButtonsAndState()
	{
		// Every button and marker is hidden first. The switch then turns on only those that fit
		// the state, and any state not listed leaves them all hidden.
		m_ButtonUpgrade.SetActiveRecursively(false);
		m_ButtonEquip.SetActiveRecursively(false);
		m_ButtonUnEquip.SetActiveRecursively(false);
        m_ButtonCompose.SetActiveRecursively(false);
        m_UnLockTip.gameObject.SetActiveRecursively(false);
        m_Equiped.SetActiveRecursively(false);
        m_Warning.SetActiveRecursively(false);

		irPVPPlayerInfo.SkillState skillState = irPVPPlayerInfo.GetSkillState(irPVPSkillData.m_SelectedSkillID);
		switch(skillState)
		{
			case irPVPPlayerInfo.SkillState.HAS_GOT:
			{
				if (!irPVPSkillLevelData.IsSkillMaxLevel(irPVPSkillData.m_SelectedSkillID))
				{
					m_ButtonUpgrade.SetActiveRecursively(true);
				}

                uint skillEquipVehicleID = 0;
                uint skillEquipSlot = 0;
				// hasEquiped only decides whether the equipped marker and car name appear; the
				// vehicle ID and slot it fills drive the equip or unequip choice.
				bool hasEquiped = irPVPPlayerInfo.GetSkillEquipedPos(irPVPSkillData.m_SelectedSkillID, ref skillEquipVehicleID, ref skillEquipSlot);
				
				bool canEquip = CanEquipSkill(irPVPSkillData.m_SelectedSkillID);
				if (canEquip)
				{
					// Unequip is offered when the skill sits in the current vehicle's current PVP
					// skill slot. Otherwise Equip is offered, even if the skill is equipped
					// elsewhere.
					if (skillEquipVehicleID == ssPlayerInfo.CurVehicleID && skillEquipSlot == ssPlayerInfo.CurVehiclePVPSkillSlot)
					{
						m_ButtonUnEquip.SetActiveRecursively(true);
					}
					else
					{
						m_ButtonEquip.SetActiveRecursively(true);
					}

					if (hasEquiped)
					{
						m_Equiped.SetActiveRecursively(true);

                        VehicleParam carParam = ssPlayerProfile.Instance.GetVehicleParam(skillEquipVehicleID);
						if (null != carParam)
						{
							m_CarName.text = StringUtility.UTF8BytesToString(ref carParam.szName);
						}
					}
				}
				else
				{
					// When the slot type does not accept this skill, only a warning naming the
					// skill is shown, with the tip key chosen by slot type.
					PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);
					if (null != skillParam)
					{
						m_Warning.SetActiveRecursively(true);
						m_InstallTip.text = string.Format(Localization.instance.Get("irSkillInstallTip" + irPVPPlayerInfo.m_SkillSlotType), StringUtility.UTF8BytesToString(ref skillParam.szPVPSkillName));
					}
				}
			}
			break;

			case irPVPPlayerInfo.SkillState.NEED_COMPOSE:
			case irPVPPlayerInfo.SkillState.CAN_COMPOSE:
			{
				RefreshComposeConsumeInfo();
				m_ButtonCompose.SetActiveRecursively(true);
				// Both compose states show an enabled yellow button; IsFragEnoughForCompose checks
				// on click whether fragments suffice.
				m_ButtonCompose.GetComponent<UIButton>().isEnabled = true;
				m_ButtonCompose.transform.Find("Background").GetComponent<UISlicedSprite>().spriteName = "ButtonCommonYellow";
			}
			break;

			case irPVPPlayerInfo.SkillState.NEED_UNLOCK:
			{
				SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);
				if( null != skillParam)
				{
                    Protocol.SingleGrade grade = irPVPConfigData.GetPVPGrade(skillParam.bUnlockLv);
					if (null != grade)
					{
                        m_UnLockTip.gameObject.SetActiveRecursively(true);
						m_UnLockTip.text = string.Format(Localization.instance.Get("irSkillState_NeedUnlock"), StringUtility.UTF8BytesToString(ref grade.szGradeName));
					}
				}
				RefreshComposeConsumeInfo();
				m_ButtonCompose.SetActiveRecursively(true);
				// A locked skill still shows the fragment cost, but its compose button is disabled
				// and grey. The tip names the grade looked up from bUnlockLv.
				m_ButtonCompose.GetComponent<UIButton>().isEnabled = false;
				m_ButtonCompose.transform.Find("Background").GetComponent<UISlicedSprite>().spriteName = "ButtonCommonGrey";
			}
			break;
		}
	}

	void OnEquipSkill()
	{
        bool canEquip = CanEquipSkill(irPVPSkillData.m_SelectedSkillID);
		if (canEquip)
		{
            // Sends the install request, then switches the garage back to the skill list.
            irPVPSkillLevelData.ReqInstallPVPSkill();
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
		}
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("irSkillCannotEquip"));
        }
	}

	bool CanEquipSkill(uint skillID)
	{
		SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(skillID);
		if (null != skillParam)
		{
			// Slot type 100 accepts every skill; any other slot type accepts only skills whose
			// bPVPSkillType equals it.
			return (irPVPPlayerInfo.m_SkillSlotType == 100 || (skillParam.bPVPSkillType == irPVPPlayerInfo.m_SkillSlotType));
		}
		return false;
	}


	void OnUnEquipSkill()
	{
		irPVPSkillLevelData.ReqUnInstallPVPSkill();
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
	}

	void OnUpgradeSkill()
	{
		if (IsFragEnoughForUpgrade())
		{
			// 合成升级技能请求
			irPVPSkillLevelData.ReqUpgradePVPSkill();

            ShowEffect(true);
		}
		else
		{
			// Button keys are overridden just before Create and cleared right after, so the
			// override brackets only this popup call; OK runs OnGetPieces.
			MenuPopUp.OverrideBtnKey("irGetPiecesOk", "irGetPiecesCancel");
			MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, OnGetPieces, null, Localization.instance.Get("irFragNotEnough4Upgrade"));
			MenuPopUp.OverrideBtnKey(null, null);
		}
	}

	bool IsFragEnoughForUpgrade()
	{
        uint fragNum = irPVPPlayerInfo.GetPlayerSkillFragNum(irPVPSkillData.m_SelectedSkillID);
        SSRes.PVPSkillLevel nextLevel = irPVPSkillLevelData.GetSkillLevelPara(irPVPSkillData.m_SelectedSkillID, irPVPPlayerInfo.GetPlayerSkillLevel(irPVPSkillData.m_SelectedSkillID) + 1);

        // Returns false when there is no next level or it needs no fragments, so such an upgrade
        // goes to the not-enough popup instead.
        if (null != nextLevel && nextLevel.wNeedFrag > 0 )
        {
            if (fragNum < nextLevel.wNeedFrag)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
	}

    void OnComposeSkill()
    {
        if (IsFragEnoughForCompose())
        {
            // 合成技能请求
            irPVPSkillLevelData.ReqComposePVPSkill();

            ShowEffect(true);
        }
        else
        {
            MenuPopUp.OverrideBtnKey("irGetPiecesOk", "irGetPiecesCancel");
            MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, OnGetPieces, null, Localization.instance.Get("irFragNotEnough4Compose"));
            MenuPopUp.OverrideBtnKey(null, null);
        }
    }

	bool IsFragEnoughForCompose()
	{
        uint fragNum = irPVPPlayerInfo.GetPlayerSkillFragNum(irPVPSkillData.m_SelectedSkillID);
        SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);

        if (null != skillParam)
        {
            // For example, 9 fragments against a bFragNum of 10 gives false, and 10 gives true.
            return fragNum >= skillParam.bFragNum;
        }

        return false;
	}

    void OnGetPieces()
    {
        // 如何获取碎片界面
        SSRes.PVPSkillParam skillParam = irPVPSkillData.GetPVPSkillParam(irPVPSkillData.m_SelectedSkillID);
        if (null != skillParam)
        {
            irMenuGetPieces.Create(skillParam.dwFragID);
        }
    }

	public void OnDestroy()
	{
		// Only the object that is the current instance releases it, so destroying another copy
		// leaves the registered instance alone.
		if (HasInstance && MenuComponent<irMenuSkillInfo>.Instance == this)
			ReleaseObject();
	}

	public static void ReleaseObject()
	{
		if (HasInstance && MenuComponent<irMenuSkillInfo>.Instance != null)
		{
			// Destroy receives the component instance itself.
			GameObject.Destroy(MenuComponent<irMenuSkillInfo>.Instance);
		}
	}

	void ShowEffect(bool bShow)
	{
        // Called with true right after a compose or upgrade request is sent; both effect objects
        // switch together.
        m_goEffectUpper.SetActiveRecursively(bShow);
        m_goEffectLower.SetActiveRecursively(bShow);
	}

	public void ShowUpgradeSuccessEffect()
	{
        // Both success methods share m_goEffectSuccess and its Parent/Label child, and differ only
        // in the localized text key.
        m_goEffectSuccess.SetActiveRecursively(true);
        m_goEffectSuccess.transform.Find("Parent/Label").GetComponent<UILabel>().text = Localization.instance.Get("irUpgradeSuccess");
	}

	public void ShowComposeSuccessEffect()
	{
        m_goEffectSuccess.SetActiveRecursively(true);
        m_goEffectSuccess.transform.Find("Parent/Label").GetComponent<UILabel>().text = Localization.instance.Get("irComposeSuccess");
	}
}
