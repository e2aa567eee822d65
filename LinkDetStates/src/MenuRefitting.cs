/*
 * Drives a vehicle refit screen: _FillData, run through RebuildWidget, reads the current garage
 * car's refit level and level configs, then fills up to eight left-hand skill slots with current
 * values and up to four right-hand slots with next-level values. Skill types whose power-up count
 * at max level is zero get no slot, so used slots are packed in enum order and the rest are
 * hidden. At max level a tips panel replaces the next-level list and upgrade button. A skill
 * unlocked at exactly the current level after an upgrade plays a timed sequence, where
 * PlayUnLockEffect queues the slot index for two delayed Invoke callbacks that reveal the skill
 * and then hide its lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuRefitting : MenuComponent<MenuRefitting>
{
    /// <summary>
    /// Number of left-hand slots, looked up by name as SkillIndex1 to SkillIndex8 and LockIndex1 to
    /// LockIndex8; loops treat these names as 1-based up to this value inclusive, and _FillData
    /// also walks this many skill types.
    /// </summary>
    public const int MAX_SKILL_NUM = 8;
    /// <summary>
    /// Number of right-hand next-level slots, NextSkillIndex1 to NextSkillIndex4; a fifth
    /// next-level value triggers a popup and stops filling.
    /// </summary>
    public const int MAX_NEXT_SKILL_NUM = 4;
    /// <summary>
    /// Car, current level and max level are set by _FillData and then read by _FillCurIndexData and
    /// _FillCurLevel, so those helpers give meaningful results only after it has run.
    /// </summary>
    private uint m_dwCarID;
    private uint m_dwCurLevel;
    private uint m_dwMaxLevel;
    /// <summary>
    /// The 1-based slot of the last skill in the loop whose next-level value is higher than its
    /// current one; written during _FillData, not read here.
    /// </summary>
    public int LevelUpIndex;
    /// <summary>
    /// When true, the next _FillData animates skills whose unlock level equals the current level;
    /// _FillData clears it at the end, so the animation plays on one refresh only.
    /// </summary>
    public bool bUpgradeRefresh;

    /// <summary>
    /// Before the first _FillData both levels are zero, so this already reads as true.
    /// </summary>
    public bool m_bIsMaxLevel
    {
        get { return m_dwCurLevel >= m_dwMaxLevel; }
    }

    /// <summary>
    /// _FillData casts its loop counter to this type, so the numeric order here decides which slot
    /// each skill lands in.
    /// </summary>
    public enum SPERCARSKILLREADTYPE
    {
        SPEED = 0,                          //极速
        ACCEL = 1,                          //冲刺
        GAS = 2,                            //续航
        EXTRAGOLDRATIO = 3,                 //金果子加成
        WEIGHT = 4,                         //重量
        CHANGEROADSPEED = 5,                //变速
        MILEGEEXTRASCORE = 6,               //路程分数加成
        SPECIALSKILL = 7,                   //特技
        MAX = 8,
    }

    //升级
    public void OnUpgrade(GameObject sender)
    {
        // Only sends the refit request for the car cached by the last _FillData; nothing on screen
        // changes here.
        ssVehicleData.RequestVehicleRefitting(m_dwCarID);    //请求升级
    }

    public void OnChargePower(GameObject sender)
    {
        MenuVChangePower.OnEntryBtnClick();
    }

	//左边技能图标
	public GameObject m_objSkill;

	//左边技能未解锁标签
	public GameObject m_objLock;

	//右边下一级信息列表
	public GameObject m_objNextSkill;

	//右边满级提示
	public GameObject m_objMaxTips;
	public UILabel m_labLevelLabel;

	/// <summary>
	/// Last index passed to PlayUnLockEffect; the delayed callbacks fall back to it when their
	/// queue is empty.
	/// </summary>
	private int m_iUnLockWidgetIndex;
	private Queue<int> m_ShowUnLockQueue = new Queue<int>();
	private Queue<int> m_EndUnLockQueue = new Queue<int>();

	//右边下一级格字技能信息
	private void _FillNextStrAndVal(int iWidgetIndex, string strSkillName, string strSkillVal)
	{
		// Widgets are looked up by name under NextSkillDes; if that child is missing, nothing is
		// filled.
		Transform NextSkillDes = m_objNextSkill.transform.FindChild("NextSkillDes");
		if (NextSkillDes)
		{
            Transform WidgetIndex = NextSkillDes.FindChild("NextSkillIndex" + iWidgetIndex.ToString());
            // Activates the whole slot, undoing an earlier hide by _HideNextSkillWidegtLeft.
            WidgetIndex.gameObject.SetActiveRecursively(true);
            WidgetIndex.FindChild("Name").GetComponent<UILabel>().text = strSkillName;
            WidgetIndex.FindChild("Value").GetComponent<UILabel>().text = strSkillVal;
		}
	}

	//右边剩余下一级格子影藏
	private void _HideNextSkillWidegtLeft(int iWidgetIndex)
	{
		// Hides slots from the given index through MAX_NEXT_SKILL_NUM inclusive; e.g. after two
		// slots are filled the index is 3, so slots 3 and 4 are hidden, and passing 1 hides all
		// four.
		for (int i = iWidgetIndex; i <= MAX_NEXT_SKILL_NUM;i++ )
		{
			Transform NextSkillDes = m_objNextSkill.transform.FindChild("NextSkillDes");
			if (NextSkillDes)
			{
				Transform WidgetIndex = NextSkillDes.FindChild("NextSkillIndex" + i.ToString());
				if (WidgetIndex)
				{
					WidgetIndex.gameObject.SetActiveRecursively(false);
				}
			}
		}
		
	}

	//所有技能升星影藏
	private void _HideAllLevelUpEffect()
	{
		// Needed because activating a slot recursively also turns on its Effect child; this turns
		// those off again for all eight slots.
		for (int i = 1; i <= MAX_SKILL_NUM;i++ )
		{
			Transform WidgetIndex = m_objSkill.transform.FindChild("SkillIndex" + i.ToString());
			if (WidgetIndex)
			{
				Transform EffectTinderBox = WidgetIndex.FindChild("Effect");
				if (EffectTinderBox)
				{
					EffectTinderBox.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}

	//播放升星效果
	public void PlayLevelUpEffect(int iWidgetIndex)
	{
		// Index 0 or below is ignored, matching the 1-based slot names.
		if (iWidgetIndex > 0)
		{
			Transform WidgetIndex = m_objSkill.transform.FindChild("SkillIndex" + iWidgetIndex.ToString());
			if (WidgetIndex)
			{
				Transform EffectTinderBox = WidgetIndex.FindChild("Effect");
				if (EffectTinderBox)
				{
					EffectTinderBox.gameObject.SetActiveRecursively(true);
				}
			}
		}
	}

	//播放解锁效果
	public void PlayUnLockEffect(int iWidgetIndex)
	{
		if (iWidgetIndex > 0)
		{
			// The delayed callbacks below take no arguments, so the widget index is queued for
			// each of them. Every call adds its own entry, handled in call order.
			m_iUnLockWidgetIndex = iWidgetIndex;
			m_ShowUnLockQueue.Enqueue(iWidgetIndex);
			m_EndUnLockQueue.Enqueue(iWidgetIndex);
			// _FillCruSkillLock posed this overlay at the first frame; playing its default
			// animation runs the unlock visual from there.
			Transform WidgetLock = m_objLock.transform.FindChild("LockIndex" + iWidgetIndex.ToString());
			if (WidgetLock)
			{
				WidgetLock.gameObject.animation.Play();
			}

			//播放技能信息出现效果，暂定0.7s
			this.Invoke("_ShowUnLockWidgetInfo", 0.7f);

			//结束解锁效果, 预计每次播放时间为1.7s
			this.Invoke("_EndUnLockEffect", 1.7f);
		}
	}

	//播放完解锁效果显示技能信息
	private void _ShowUnLockWidgetInfo()
	{
		// Falls back to the last index if the queue is already empty.
		int iIndex = m_ShowUnLockQueue.Count > 0 ? m_ShowUnLockQueue.Dequeue() : m_iUnLockWidgetIndex;
		if (iIndex > 0)
		{
			Transform WidgetIndex = m_objSkill.transform.FindChild("SkillIndex" + iIndex.ToString());
			if (WidgetIndex)
			{
				// The slot was hidden by _FillData before the effect started; reactivating it
				// recursively also turns on Effect, which the next step turns off.
				WidgetIndex.gameObject.SetActiveRecursively(true);

				Transform EffectTinderBox = WidgetIndex.FindChild("Effect");
				if (EffectTinderBox)
				{
					EffectTinderBox.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}

	private void _EndUnLockEffect()
	{
		int iIndex = m_EndUnLockQueue.Count > 0 ? m_EndUnLockQueue.Dequeue() : m_iUnLockWidgetIndex;
		if (iIndex > 0)
		{
			// Hiding the lock overlay ends the sequence; the skill slot stays visible.
			_HideCruSkillLock(iIndex);
		}
	}

	//当前级格字技能信息
	private void _FillCurIndexData(int iCurUsedWidget, SPERCARSKILLREADTYPE enmRCARInfoType, string strSkillIcon, string strSkillName, string strSkillVal)
	{
		//计算升星格子总数和当前星数
		uint dwMaxPowerUpNum = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNum(m_dwCarID, enmRCARInfoType, m_dwMaxLevel);
		uint dwCruPowerUpNum = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNum(m_dwCarID, enmRCARInfoType, m_dwCurLevel);


		Transform WidgetIndex = m_objSkill.transform.FindChild("SkillIndex" + iCurUsedWidget.ToString());
		if (WidgetIndex)
		{
			WidgetIndex.gameObject.SetActiveRecursively(true);
			// strSkillIcon is a sprite name such as ItemFlagSpeed.
			WidgetIndex.FindChild("Icon").GetComponent<UISprite>().spriteName = strSkillIcon;
			WidgetIndex.FindChild("SkillName").GetComponent<UILabel>().text = strSkillName;
			WidgetIndex.FindChild("Value").GetComponent<UILabel>().text = strSkillVal;

			WidgetIndex.FindChild("SlotFill").GetComponent<UIFilledSprite>().fillAmount = (float)dwCruPowerUpNum / (float)dwMaxPowerUpNum;
		}
	}

	private void _HideCurSkillInfo(int index)
	{
		Transform WidgetIndex = m_objSkill.transform.FindChild("SkillIndex" + index.ToString());
		if (WidgetIndex)
		{
			WidgetIndex.gameObject.SetActiveRecursively(false);
		}
	}

	//当前技能未解锁
	private void _FillCruSkillLock(int index, uint dwUnlockLevel)
	{
		// Shows the lock overlay for a skill not yet reachable, with a localized tip formatted
		// with its unlock level.
		Transform WidgetLock = m_objLock.transform.FindChild("LockIndex" + index.ToString());
		if (WidgetLock)
		{
			WidgetLock.gameObject.SetActiveRecursively(true);
			// Play, rewinding Refit_Unlock to time 0, Sample and Stop together pose the overlay at
			// the animation's first frame without running it, so a later Play in PlayUnLockEffect
			// starts from the locked look.
			WidgetLock.gameObject.animation.Play();
            WidgetLock.gameObject.animation["Refit_Unlock"].time = 0;
            WidgetLock.gameObject.animation.Sample();
			WidgetLock.gameObject.animation.Stop();

			Transform Lock = WidgetLock.FindChild("Lock");
			if (Lock)
			{
				string strTips = string.Format(Localization.instance.Get("SpeCarSkill_UnLockTips"), dwUnlockLevel);
				Lock.FindChild("WaitUnlockLevel").GetComponent<UILabel>().text = strTips;
			}
		}
	}

	private void _HideCruSkillLock(int index)
	{
		Transform WidgetLock = m_objLock.transform.FindChild("LockIndex" + index.ToString());
		if (WidgetLock)
		{
			WidgetLock.gameObject.SetActiveRecursively(false);
		}
	}

	//剩余技能格子影藏
	private void _HideSkillWidegtLeft(int iCurUsedWidget)
	{
		// Hides both the skill info and the lock overlay of each leftover slot; e.g. five shown
		// skills leave iCurUsedWidget at 6, so slots 6, 7 and 8 are hidden.
		for (int i = iCurUsedWidget; i <= MAX_SKILL_NUM;i++ )
		{
			_HideCurSkillInfo(i);
			_HideCruSkillLock(i);
		}
	}

	//满级提示
	private void _FillMaxSkillWidegt(int iCurPowerLv, int iMaxPowerLv)
	{
        // The car's chRate from the profile vehicle data decides the layout: value 3 hides the
        // power change button and leaves the description empty.
        sbyte type = (ssGame.Instance.m_PlayerProfile.m_VehicleData[m_dwCarID]).chRate;
        string tips = string.Empty;
		Transform discript = m_objMaxTips.transform.FindChild("Discription");
        Transform buttonChange = m_objMaxTips.transform.FindChild("Button");
        if (discript && buttonChange)
		{
            if (type == 3)
            {
                buttonChange.gameObject.SetActiveRecursively(false);
            }
            else
            {
                buttonChange.gameObject.SetActiveRecursively(true);
                tips = Localization.instance.Get("SpeCarSkillName_Max_Tips_R_A");
                // The button text shows the power level as a whole percent through F0 formatting,
                // e.g. 3 of 4 gives 75.
                buttonChange.FindChild("Count").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VChangePower_BtnStr"),
                    ((float)iCurPowerLv / (float)iMaxPowerLv * 100).ToString("F0"));
            }

			discript.GetComponent<UILabel>().text = tips;
		}
	}

	//升级按钮
	private void _FillUpgradeButton(SSRes.RCarLevelCfg NextRCarCfg)
	{
		// Gold cost takes precedence over trophy cost; if both are zero or the next config is
		// null, the button is left as it was.
		Transform btnUpgrade = m_objNextSkill.transform.FindChild("UpgradeButton");
        if(null != NextRCarCfg && btnUpgrade)
        {
            if (NextRCarCfg.dwUpgrateGold > 0)
            {
                btnUpgrade.FindChild("Count").GetComponent<UILabel>().text = NextRCarCfg.dwUpgrateGold.ToString();
                btnUpgrade.FindChild("Gold").gameObject.SetActiveRecursively(true);
                btnUpgrade.FindChild("Trophy").gameObject.SetActiveRecursively(false);
            }
            else if (NextRCarCfg.dwUpgrateTrophy > 0)
            {
                btnUpgrade.FindChild("Count").GetComponent<UILabel>().text = NextRCarCfg.dwUpgrateTrophy.ToString();
                btnUpgrade.FindChild("Gold").gameObject.SetActiveRecursively(false);
                btnUpgrade.FindChild("Trophy").gameObject.SetActiveRecursively(true);
            }
        }
	}

	//刷新当前等级
	private void _FillCurLevel()
	{
		if (m_bIsMaxLevel)
		{
			m_labLevelLabel.text = "Lv.Max";
		}
		else
		{
			m_labLevelLabel.text = "Lv." + m_dwCurLevel.ToString();
		}
	}

	//刷新技能格子
	private void _FillData()
	{
        // The current car is the entry at Garage's current index in its car list; if it has no
        // refit entry, the method returns before any field or widget changes.
        List<uint> carList = Garage.Instance.m_TotalCarsList;
        SSRes.VehicleParam stVehicleParam = ssPlayerProfile.Instance.m_VehicleData[carList[Garage.Instance.m_CurrentIndex]];
        if (!ssVehicleData.m_VehicleList.ContainsKey(carList[Garage.Instance.m_CurrentIndex]))
        {
            return;
        }
            ssVehicleInfo refitData = ssVehicleData.m_VehicleList[carList[Garage.Instance.m_CurrentIndex]];
            m_dwCarID = (uint)stVehicleParam.iVehicleID;
            m_dwCurLevel = refitData.bRefitLevel;
            m_dwMaxLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(m_dwCarID);

            // The level zero config supplies the divisor for the special skill value, while the
            // current and next configs give the shown and next values; each case checks the next
            // config for null before reading it.
            SSRes.RCarLevelCfg RCarLevelZeroCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, 0);
            SSRes.RCarLevelCfg RCarCruLevelCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, m_dwCurLevel);
            SSRes.RCarLevelCfg RCarNextLevelCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, m_dwCurLevel + 1);

            //刷新当前等级
            _FillCurLevel();

            //是否满级
            if (m_bIsMaxLevel)
            {
                m_objMaxTips.SetActiveRecursively(true);
                m_objNextSkill.SetActiveRecursively(false);
                _FillMaxSkillWidegt(refitData.bPowerLvl, stVehicleParam.bChangePowerLvl);
            }
            else
            {
                m_objMaxTips.SetActiveRecursively(false);
                m_objNextSkill.SetActiveRecursively(true);
                _FillUpgradeButton(RCarNextLevelCfg);
            }

            // Both slot counters are 1-based and advance only when a slot is used, so skipped
            // skill types leave no gap; e.g. if GAS has no power-ups, EXTRAGOLDRATIO fills slot 3.
            int iCurUsedWidget = 1;
            int iNextUsedWidget = 1;
            for (int i = 0; i < MAX_SKILL_NUM; i++)
            {
                SPERCARSKILLREADTYPE enmRCARInfoType = (SPERCARSKILLREADTYPE)i;
                if (iCurUsedWidget > MAX_SKILL_NUM)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("RCarSkillPowerUpNumOver"));
                    break;
                }

                //计算技能可强化次数
				uint dwPowerUpNum = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNum(m_dwCarID, enmRCARInfoType, m_dwMaxLevel);
                if (dwPowerUpNum > 0)
                {
					//当前值
                    string ItemFlag = string.Empty;
                    string SkillName = string.Empty;
                    string SkillVal = string.Empty;
                    string NextSkillVal = string.Empty;
                    switch (enmRCARInfoType)
                    {
                        //极速
                        case SPERCARSKILLREADTYPE.SPEED:
                            ItemFlag = "ItemFlagSpeed";
                            SkillName = Localization.instance.Get("SpeCarSkillName_SPEED");
                            SkillVal = RCarCruLevelCfg.fSpeedShow.ToString() + "Km/h";
                           
                            // A next value is set only when the next level raises this stat; an
                            // empty NextSkillVal later means this skill gets no right-hand slot.
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.fSpeedShow - RCarCruLevelCfg.fSpeedShow > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = RCarNextLevelCfg.fSpeedShow.ToString() + "Km/h";
                            }
                            break;

                        //冲刺
                        case SPERCARSKILLREADTYPE.ACCEL:
                            ItemFlag = "ItemFlagAccel";
                            SkillName = Localization.instance.Get("SpeCarSkillName_ACCEL");
                            SkillVal = RCarCruLevelCfg.fAcclerateShow.ToString("f1") + "Km/s";
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.fAcclerateShow - RCarCruLevelCfg.fAcclerateShow > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = RCarNextLevelCfg.fAcclerateShow.ToString("f1") + "Km/s";
                            }
                            break;

                        //续航
                        case SPERCARSKILLREADTYPE.GAS:
                            ItemFlag = "ItemFlagGas";
                            SkillName = Localization.instance.Get("SpeCarSkillName_GAS");
                            SkillVal = RCarCruLevelCfg.fGasShow.ToString("f1") + "Km";
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.fGasShow - RCarCruLevelCfg.fGasShow > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = RCarNextLevelCfg.fGasShow.ToString("f1") + "Km";
                            }
                            break;

                        //重量
                        case SPERCARSKILLREADTYPE.WEIGHT:
                            ItemFlag = "ItemFlagWeight";
                            SkillName = Localization.instance.Get("SpeCarSkillName_WEIGHT");
                            // Weight is shown in tons with one decimal, e.g. 1500 gives 1.5
                            // followed by the localized ton unit.
                            SkillVal = (RCarCruLevelCfg.fWeightShow / 1000f).ToString("f1") + Localization.instance.Get("Weight_Ton");
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.fWeightShow - RCarCruLevelCfg.fWeightShow > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = (RCarNextLevelCfg.fWeightShow / 1000f).ToString("f1") + Localization.instance.Get("Weight_Ton");
                            }
                            break;

                        //变速
                        case SPERCARSKILLREADTYPE.CHANGEROADSPEED:
                            ItemFlag = "ItemFlagChangeRoadSpeed";
                            SkillName = Localization.instance.Get("SpeCarSkillName_CHANGEROADSPEED");
                            // Stored in tenths of a percent, so 25 shows as +2.5%; the gold ratio
                            // and mileage score cases use the same scale.
                            SkillVal = "+" + (RCarCruLevelCfg.fChangeRoadSpeedShow / 10f).ToString("f1") + "%";
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.fChangeRoadSpeedShow - RCarCruLevelCfg.fChangeRoadSpeedShow > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = "+" + (RCarNextLevelCfg.fChangeRoadSpeedShow / 10f).ToString("f1") + "%";
                            }
                            break;

                        //金果子加成
                        case SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:
                            ItemFlag = "ItemFlagExtraGoldRatio";
                            SkillName = Localization.instance.Get("SpeCarSkillName_EXTRAGOLDRATIO");
                            SkillVal = "+" + ((float)RCarCruLevelCfg.dwExtraGoldRatio / (float)10).ToString("f1") + "%";
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.dwExtraGoldRatio - RCarCruLevelCfg.dwExtraGoldRatio > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = "+" + ((float)RCarNextLevelCfg.dwExtraGoldRatio / (float)10).ToString("f1") + "%";
                            }
                            break;

                        //路程分数加成
                        case SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
                            ItemFlag = "ItemFlagMilegeExtraScore";
                            SkillName = Localization.instance.Get("SpeCarSkillName_MILEGEEXTRASCORE");
                            SkillVal = "+" + ((float)RCarCruLevelCfg.dwMilegeExtraScore / (float)10).ToString("f1") + "%";
                            if (null != RCarNextLevelCfg && (RCarNextLevelCfg.dwMilegeExtraScore - RCarCruLevelCfg.dwMilegeExtraScore > 0))
                            {
                                this.LevelUpIndex = iCurUsedWidget;
                                NextSkillVal = "+" + ((float)RCarNextLevelCfg.dwMilegeExtraScore / (float)10).ToString("f1") + "%";
                            }
                            break;

						//特技
						case SPERCARSKILLREADTYPE.SPECIALSKILL:
							uint iSpecialSkillId = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(m_dwCarID);
							ItemFlag = "ItemFlagSpecialSkill";
							SkillName = Localization.instance.Get("RCarSkill_RefittingName_" + m_dwCarID.ToString());

							// The shown value is the current parameter divided by the level zero
							// divisor, e.g. 150 over 100 gives 1.5, placed into a per-car
							// localized format string.
							float fSkillPara = (float)RCarCruLevelCfg.dwSkillPara1 / (float)RCarLevelZeroCfg.dwSkillParaTranslated;
							string strShowUnitTemp = Localization.instance.Get("RCarSkill_Unit_" + m_dwCarID.ToString());
							SkillVal = string.Format(strShowUnitTemp, fSkillPara);

							if (null != RCarNextLevelCfg && (RCarNextLevelCfg.dwSkillPara1 - RCarCruLevelCfg.dwSkillPara1 > 0))
							{
								this.LevelUpIndex = iCurUsedWidget;
								float fNextSkillPara = (float)RCarNextLevelCfg.dwSkillPara1 / (float)RCarLevelZeroCfg.dwSkillParaTranslated;
                                NextSkillVal = string.Format(strShowUnitTemp, fNextSkillPara);
							}
							break;

                        default:
                            break;
                    }

					//解锁等级
					uint dwSkillUnlockLevel = ssGame.Instance.m_PlayerProfile.GetRCarSkillUnLockLevel(m_dwCarID, enmRCARInfoType);
					//fill第几格数据
					if (dwSkillUnlockLevel == m_dwCurLevel && this.bUpgradeRefresh)
					{
						// Data is filled first so the slot is ready, then hidden behind the lock;
						// the delayed callbacks started by PlayUnLockEffect reveal it and remove
						// the lock.
						_FillCurIndexData(iCurUsedWidget, enmRCARInfoType, ItemFlag, SkillName, SkillVal);
						_HideCurSkillInfo(iCurUsedWidget);
						_FillCruSkillLock(iCurUsedWidget, dwSkillUnlockLevel);
						PlayUnLockEffect(iCurUsedWidget);
					}
					else if (dwSkillUnlockLevel > m_dwCurLevel)
					{
						_FillCruSkillLock(iCurUsedWidget, dwSkillUnlockLevel);
						_HideCurSkillInfo(iCurUsedWidget);
					}
					else
					{
						_FillCurIndexData(iCurUsedWidget, enmRCARInfoType, ItemFlag, SkillName, SkillVal);
						_HideCruSkillLock(iCurUsedWidget);
					}
					// The slot counter advances for every shown skill, locked or not.
					iCurUsedWidget++;

					//fill第几格下一级临时数据
					if (NextSkillVal != string.Empty)
					{
						// Past four next-level values a popup is shown and this break leaves the
						// whole skill loop, so later skill types get no slot.
						if (iNextUsedWidget > MAX_NEXT_SKILL_NUM)
						{
							MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("RCarNextSkillPowerUpNumOver"));
							break;
						}
						_FillNextStrAndVal(iNextUsedWidget++, SkillName, NextSkillVal);
					}
                }
            }
		// The cleanup below also runs after either popup break.
		_HideSkillWidegtLeft(iCurUsedWidget);
		_HideNextSkillWidegtLeft(iNextUsedWidget);

		// Runs before the delayed unlock callbacks fire; _ShowUnLockWidgetInfo turns its own
		// slot's Effect off again.
		_HideAllLevelUpEffect();
		this.bUpgradeRefresh = false;
    }

    public override void RebuildWidget()
    {
        _FillData();
    }
}
