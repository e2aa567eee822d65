/*
 * Builds the refit screen for the car selected in the garage. On each RebuildWidget it reads the
 * car's refit level, its max level and the level configs, then fills up to eight stat rows, their
 * lock overlays, the level label, and either the upgrade button or the max-level panel. A stat
 * whose value at max level is 0 gets no row, so rows are packed from SkillIndex1 in enum order and
 * unused rows are hidden at the end. When bUpgradeRefresh is set before a rebuild, a stat unlocked
 * exactly at the current level plays a timed unlock sequence, driven by two Invoke timers and two
 * queues of row indexes. Upgrade and charge clicks are passed to ssVehicleData and
 * MenuVChangePower.
 */
using System;

using System.Collections.Generic;




using UnityEngine;
using SSRes;

/// <summary>
/// Row widgets are looked up by name under m_objSkill, m_objLock and m_objNextSkill, numbered from
/// 1, so the prefab child names must match the strings built here.
/// </summary>
public class MenuRefittingMod : MenuComponent<MenuRefittingMod>
{
	/// <summary>
	/// Number of SkillIndex and LockIndex rows, numbered 1 to 8; the literal 9 bounds in
	/// _FillData's loops rely on this same count.
	/// </summary>
	public const int MAX_SKILL_NUM = 8;
	/// <summary>
	/// Number of NextSkillIndex rows under NextSkillDes, numbered 1 to 4.
	/// </summary>
	public const int MAX_NEXT_SKILL_NUM = 4;
	
	/// <summary>
	/// _FillData loops i from 0 to 7 and casts i to this enum, so these numeric values fix the
	/// order in which rows are filled and must stay 0 to 7, with MAX equal to MAX_SKILL_NUM.
	/// </summary>
	public enum SPERCARSKILLREADTYPE	//特性车的技能类型
	{
		SPEED		= 0,	//极速
		ACCEL		= 1,	//加速
		GAS			= 2,	//电量
		EXTRAGOLDRATIO = 3,	//黄金额外加成
	    WEIGHT 		= 4,
    	CHANGEROADSPEED	= 5,	//氮气
        MILEGEEXTRASCORE = 6,//里程积分额外加成
        SPECIALSKILL    = 7,//新增技能
        MAX = 8,
	};
	private uint m_dwCarID;
    private uint m_dwCurLevel;
    private uint m_dwMaxLevel;
    /// <summary>
    /// Row (1-based) of the last stat whose next-level value exceeds its current one; _FillData
    /// does not reset it first, so it keeps its previous value when no stat grows.
    /// </summary>
    public int  LevelUpIndex = 0;            //当前要显示升级效果的Index,
    
    /// <summary>
    /// Set from outside before a rebuild to request unlock animations; _FillData clears it at the
    /// end, so it applies to one rebuild only.
    /// </summary>
    public bool bUpgradeRefresh =false;
    
    public GameObject m_objSkill;		    //技能
	public GameObject m_objLock;		    //锁定
    public GameObject m_objNextSkill;       //下一级技能
    public GameObject m_objMaxTips;		    //满级Tips

    public UILabel m_labLevelLabel;        //显示当前的等级
    
    /// <summary>
    /// Static, so every instance and other classes see the result of the latest _FillData, which
    /// sets it to whether the current level has reached the max.
    /// </summary>
    public static bool  IsRCarMaxLevel = false;
    
    public GameObject m_UpgradeButton;    //改装按钮
    public GameObject m_ChargeMaxButton;  //加注按钮
	
	private UILabel tempLabel;
	
	/// <summary>
	/// Row index last taken by an unlock timer; it is reused when a timer fires while its queue is
	/// empty.
	/// </summary>
	private int m_iUnLockWidgetIndex=0;
	/// <summary>
	/// Each PlayUnLockEffect pushes the same index to both queues and each of the two timers pops
	/// one, so the nth show and the nth end handle the same row.
	/// </summary>
	private Queue<int> m_ShowUnLockQueue = new Queue<int>();
	private Queue<int> m_EndUnLockQueue = new Queue<int>();
	
    /// <summary>
    /// Also true when the max level is 0, since 0 &gt;= 0.
    /// </summary>
    public bool m_bIsMaxLevel          //特性车是否满级
    {   
        get
        {
            return (m_dwCurLevel >= m_dwMaxLevel);
        }           
    }
    
	/// <summary>
	/// Sends the request with the car id cached by the last _FillData; nothing here changes the
	/// display.
	/// </summary>
	public void OnUpgrade( GameObject sender ) //车辆升级
	{
        ssVehicleData.RequestVehicleRefitting( m_dwCarID );
	}

	public void OnChargePower( GameObject sender )		//加注
	{
        MenuVChangePower.OnEntryBtnClick();
	}

    /// <summary>
    /// Writes the next-level value into the row's Target child and activates the whole row, then
    /// hides Target on every lower row; strSkillName is not written. With iWidgetIndex 3, rows 1
    /// and 2 lose their Target. Nothing happens if m_objSkill is missing.
    /// </summary>
    private void _FillNextStrAndVal(int iWidgetIndex, string strSkillName, string strSkillVal)
    {
        if (m_objSkill)
        {
            Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex" + iWidgetIndex.ToString());
            TSkillIndex.gameObject.SetActiveRecursively(true);
			
			tempLabel=TSkillIndex.FindChild("Target").FindChild("TargetValue").GetComponent<UILabel>();
			tempLabel.text=strSkillVal;
			
			for(int i=1;i<iWidgetIndex;i++)
			{
				Transform tempTrans = m_objSkill.transform.FindChild("SkillIndex" + i).FindChild("Target");
				tempTrans.gameObject.SetActive(false); 
			}
        }
    }

    /// <summary>
    /// Hides NextSkillIndex rows from iWidgetIndex through 4; _FillData passes 1 here, so all four
    /// are hidden.
    /// </summary>
    private void _HideNextSkillWidegtLeft(int iWidgetIndex)
    {
        for (int i = iWidgetIndex; i <= MAX_NEXT_SKILL_NUM; i++)
        {
            Transform TNextSkillDes = m_objNextSkill.transform.FindChild("NextSkillDes");
           if (TNextSkillDes)
           {   
                Transform NextSkillIndex = TNextSkillDes.FindChild("NextSkillIndex" + i.ToString());
                if (NextSkillIndex)
                {
                    NextSkillIndex.gameObject.SetActiveRecursively(false);
                }
           }
        }
    }

    /// <summary>
    /// _FillData calls this near its end, so effects turned on by PlayLevelUpEffect stay visible
    /// only if it is called after the rebuild.
    /// </summary>
    private void _HideAllLevelUpEffect()
    {
        //隐藏升级效果
        for (int i = 1; i <= MAX_SKILL_NUM; i++)
        {
            Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex" + i.ToString());
            if (TSkillIndex)
            {
              
                Transform EffectPanel = TSkillIndex.FindChild("Effect");
                if (EffectPanel)
                {
                      EffectPanel.gameObject.SetActiveRecursively(false);
                }
                
            }
        }
    }

    /// <summary>
    /// An index of 0 or below is ignored, and a missing row or Effect child is skipped.
    /// </summary>
    public void PlayLevelUpEffect(int iWidgetIndex)
    {
        if (iWidgetIndex > 0)
        {
            Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex" + iWidgetIndex.ToString());
            if (TSkillIndex)
            {
                Transform EffectPanel = TSkillIndex.FindChild("Effect");
 
                if (EffectPanel)
                {
                    EffectPanel.gameObject.SetActiveRecursively(true);
                }
            }
        }

    }

    /// <summary>
    /// Plays the lock row's default animation from the pose _FillCruSkillLock left it in, then
    /// schedules the row's stat display and the lock's removal.
    /// </summary>
    public void PlayUnLockEffect( int iWidgetIndex )
    {
        if( iWidgetIndex > 0 )
        {
			m_iUnLockWidgetIndex=iWidgetIndex;
			m_ShowUnLockQueue.Enqueue(iWidgetIndex);
			m_EndUnLockQueue.Enqueue(iWidgetIndex);
            Transform TLockIndex = m_objLock.transform.FindChild("LockIndex"+iWidgetIndex.ToString());
            if (TLockIndex)
            {
                TLockIndex.gameObject.animation.Play();
            }
            
			// The two timers must keep this order. Stat info shows at 0.7s, partway through the
			// lock animation, and the lock widget is removed at 1.7s. Each takes the next
			// queued index when it fires, so overlapping unlocks each keep their own row.
			Invoke("_ShowUnLockWidgetInfo",0.7f);
			Invoke("_EndUnLockEffect",1.7f);
        }
    }
	
	/// <summary>
	/// Redraws the row under the opening lock: it activates the row, hides Target and Effect and
	/// sets the bar head. The bar width is the one _FillCurIndexData set before the row was hidden.
	/// The stat type is taken as the row index minus 1.
	/// </summary>
	private void _ShowUnLockWidgetInfo()
	{
		if(m_ShowUnLockQueue.Count>0) m_iUnLockWidgetIndex=m_ShowUnLockQueue.Dequeue();
		if(m_iUnLockWidgetIndex>0)
		{
			uint curMaxData = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNumMod( m_dwCarID, (SPERCARSKILLREADTYPE)(m_iUnLockWidgetIndex-1), m_dwMaxLevel );
    		uint curSkillData = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNumMod( m_dwCarID, (SPERCARSKILLREADTYPE)(m_iUnLockWidgetIndex-1), m_dwCurLevel );
			
				
			Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex" + m_iUnLockWidgetIndex.ToString());
			if(TSkillIndex)
			{
				TSkillIndex.gameObject.SetActiveRecursively(true);
				TSkillIndex.FindChild("Target").gameObject.SetActive(false);
                Transform EffectPanel = TSkillIndex.FindChild("Effect");
                if (EffectPanel)
                {
                    EffectPanel.gameObject.SetActiveRecursively(false);
                }
				// The bar head shows only when the value lies strictly between 0 and the max-level
				// value.
				if(curSkillData==curMaxData)
				{
					TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(false);
				}
				else
				{
					if(curSkillData==0)
					{
						TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(false);
					}
					else
					{
						TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(true);
					}		
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the lock overlay from the popped row, ending the sequence started 1.7s earlier.
	/// </summary>
	private void _EndUnLockEffect()
	{
		if(m_EndUnLockQueue.Count>0) m_iUnLockWidgetIndex=m_EndUnLockQueue.Dequeue();
		if(m_iUnLockWidgetIndex>0)
		{
			_HideCruSkillLock(m_iUnLockWidgetIndex);
		}
	}

    /// <summary>
    /// Fills one row's icon, name and value, and sizes its bar by the ratio of the stat at the
    /// current level to the stat at the max level.
    /// </summary>
    private void _FillCurIndexData(int iCurUsedWidget, SPERCARSKILLREADTYPE enmRCARInfoType, string strSkillIcon, string strSkillName, string strSkillVal)
    {
        uint curMaxData = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNumMod(m_dwCarID, enmRCARInfoType, m_dwMaxLevel);
        uint curSkillData = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNumMod(m_dwCarID, enmRCARInfoType, m_dwCurLevel);
		
        Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex"+iCurUsedWidget.ToString());	//相应技能数据填充
		if( TSkillIndex )
		{
			TSkillIndex.gameObject.SetActiveRecursively(true);
			TSkillIndex.FindChild("Icon").GetComponent<UISprite>().spriteName = strSkillIcon;
			TSkillIndex.FindChild("SkillName").GetComponent<UILabel>().text = strSkillName;
			TSkillIndex.FindChild("Value").GetComponent<UILabel>().text = strSkillVal;
			
			// 470 is the full bar width: with current 30 and max 60 the bar scales to 235.
			// _FillData calls this only when the max-level value is above 0, so the divisor is
			// nonzero.
			float x = (float)curSkillData / (float)curMaxData * 470f;
 
    		float y = TSkillIndex.FindChild("ProcessPanel").FindChild("ProPattern").localScale.y;
    		float z = TSkillIndex.FindChild("ProcessPanel").FindChild("ProPattern").localScale.z;
            TSkillIndex.FindChild("ProcessPanel").FindChild("ProPattern").localScale = new Vector3( x, y, z );
            // Pattern and bar get the same scale, keeping the y and z of ProPattern.
            TSkillIndex.FindChild("ProcessPanel").FindChild("ProBar").localScale = new Vector3( x, y, z );
			if(curSkillData==curMaxData)
			{
				TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(false);
			}
			else
			{
				if(curSkillData==0)
				{
					TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(false);
				}
				else
				{
					TSkillIndex.FindChild("ProcessPanel").FindChild("ProBarHead").gameObject.SetActive(true);
				}		
			}
		}
    }

    private void _HideCurSkillInfo(int index)
    {
        Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex" + index.ToString()); //隐藏此Index里面的信息
        if (TSkillIndex)
        {
            TSkillIndex.gameObject.SetActiveRecursively(false);
        }    
    }

    /// <summary>
    /// Shows the lock overlay for a row, holds it at the start pose of Refit_Unlock, and writes the
    /// unlock level into the localized tip.
    /// </summary>
    private void _FillCruSkillLock(int index, uint dwUnlockLevel)
    {
        Transform TLockIndex = m_objLock.transform.FindChild("LockIndex" + index.ToString());
        if (TLockIndex)
        {
            TLockIndex.gameObject.SetActiveRecursively(true);
            // Play, then time 0, Sample and Stop apply the clip's first frame and halt it, so the
            // lock waits at its start pose until PlayUnLockEffect runs it.
            TLockIndex.gameObject.animation.Play();
            TLockIndex.gameObject.animation["Refit_Unlock"].time = 0;
            TLockIndex.gameObject.animation.Sample();
            TLockIndex.gameObject.animation.Stop();

            Transform TLock = TLockIndex.FindChild("Lock");
            if( TLock )
            {
                string lvText = string.Format(Localization.instance.Get("SpeCarSkill_UnLockTips"), dwUnlockLevel);
                TLock.FindChild("WaitUnlockLevel").GetComponent<UILabel>().text = lvText;
            }

        }
    }

    private void _HideCruSkillLock(int index)
    {
        Transform TLockIndex = m_objLock.transform.FindChild("LockIndex" + index.ToString());
        if (TLockIndex)
        {
            TLockIndex.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Clears both the stat info and the lock of rows iCurUsedWidget through 8, so with fewer than
    /// eight stats no stale row stays visible.
    /// </summary>
    private void _HideSkillWidegtLeft(int iCurUsedWidget)
    {
        for (int i = iCurUsedWidget; i <= MAX_SKILL_NUM; i++)
        {
            _HideCurSkillInfo(i);
            _HideCruSkillLock(i);
        }
    }
    
    
    /// <summary>
    /// With chRate 3 the Button child is hidden and the ChargeMaxButton child is shown. Otherwise
    /// Button shows "power level/max", such as "2/5", where the max comes from GetMaxChangePowerLv.
    /// Nothing changes if the Button child is missing.
    /// </summary>
    private void _FillMaxSkillWidegt(int iCurPowerLv, int iMaxPowerLv)
    {
        sbyte bRateValue = ssGame.Instance.m_PlayerProfile.m_VehicleData[m_dwCarID].chRate;
        
        string strMaxTipsAttr = string.Empty;
        Transform TButton = m_objMaxTips.transform.FindChild("Button");
        int MaxLvl = GetMaxChangePowerLv(m_dwCarID);
        
        if( TButton )
        {
			if( bRateValue==3 )
			{
                TButton.gameObject.SetActiveRecursively(false);
                m_objMaxTips.transform.FindChild("ChargeMaxButton").gameObject.SetActive(true);
			}        		
			else
			{
                TButton.gameObject.SetActiveRecursively(true);
                strMaxTipsAttr = Localization.instance.Get("SpeCarSkillName_Max_Tips_R_A");
                TButton.FindChild("Count").GetComponent<UILabel>().text = iCurPowerLv.ToString() + "/" + MaxLvl.ToString();
			}
 
        }
    }
    
    /// <summary>
    /// Shows the gold cost when it is above 0, else the trophy cost when that is above 0; gold wins
    /// if both are set. With both at 0, or with a null config, the button is left as it was.
    /// </summary>
    private void _FillUpgradeButton( SSRes.RCarLevelCfg NextRCarCfg )
    {

		Transform TUpgradeButton = m_UpgradeButton.transform;
		if( NextRCarCfg != null && TUpgradeButton )
		{
			if( NextRCarCfg.dwUpgrateGold > 0 )
			{
				TUpgradeButton.FindChild("Count").GetComponent<UILabel>().text = NextRCarCfg.dwUpgrateGold.ToString();
				TUpgradeButton.FindChild("Gold").gameObject.SetActiveRecursively(true);
				TUpgradeButton.FindChild("Trophy").gameObject.SetActiveRecursively(false);
			}
			else if( NextRCarCfg.dwUpgrateTrophy > 0 )
			{
				TUpgradeButton.FindChild("Count").GetComponent<UILabel>().text = NextRCarCfg.dwUpgrateTrophy.ToString();
				TUpgradeButton.FindChild("Gold").gameObject.SetActiveRecursively(false);
				TUpgradeButton.FindChild("Trophy").gameObject.SetActiveRecursively(true);
			}
        }
    }
    
    /// <summary>
    /// Gives "Lv.Max" at or above the max level, otherwise for example "Lv.7".
    /// </summary>
    private void _FillCurLevel()
    {
        if( m_bIsMaxLevel )
        {
            m_labLevelLabel.text = "Lv." + "Max";
        }
        else
        {
            m_labLevelLabel.text = "Lv." + m_dwCurLevel.ToString();
        }
    }
    
    /// <summary>
    /// Returns the vehicle's bChangePowerLvl, or 0 when no parameter is found for the id.
    /// </summary>
    private int GetMaxChangePowerLv(uint carId)
    {
       SSRes.VehicleParam vp = ssPlayerProfile.Instance.GetVehicleParam(carId);
       if(vp != null)
       {
           return vp.bChangePowerLvl;
       }
       return 0;
    }
    
	private void _FillData() 
    {
		List<uint> currCarList = Garage.Instance.m_TotalCarsList;
        
		// The profile entry is indexed before the vehicle-list check. If the car is not in
		// m_VehicleList, the method returns with every widget unchanged.
		SSRes.VehicleParam playerSingleVehicleParam = ssPlayerProfile.Instance.m_VehicleData[currCarList[Garage.Instance.m_CurrentIndex]];
		if (!ssVehicleData.m_VehicleList.ContainsKey(currCarList[Garage.Instance.m_CurrentIndex]))
			return;
		
		ssVehicleInfo singleVehicleInfo = ssVehicleData.m_VehicleList[currCarList[Garage.Instance.m_CurrentIndex]];

        m_dwCarID = (uint)playerSingleVehicleParam.iVehicleID;
        m_dwCurLevel =  singleVehicleInfo.bRefitLevel;
        m_dwMaxLevel = ssGame.Instance.m_PlayerProfile.GetRCarMaxLevel(m_dwCarID);
        if(m_dwCurLevel >= m_dwMaxLevel)
        {
            IsRCarMaxLevel = true;
        }
        else
        {
            IsRCarMaxLevel = false;
        }
        // The level 0 config supplies the divisor for the special skill, the current level config
        // the shown values, and the next level config the target values and upgrade cost; the next
        // config is null-checked at each use.
        SSRes.RCarLevelCfg CruRCarCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, 0);
        SSRes.RCarLevelCfg PreRCarCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, m_dwCurLevel);
        SSRes.RCarLevelCfg NextRCarCfg = ssGame.Instance.m_PlayerProfile.GetRCarLevelInfo(m_dwCarID, m_dwCurLevel + 1);
        
        _FillCurLevel();
        if( m_bIsMaxLevel )
        {
        	
			m_objMaxTips.SetActiveRecursively(true);    //设置为满级
        	m_objNextSkill.SetActiveRecursively(false);
            // These set defaults that _FillMaxSkillWidegt then overrides according to chRate.
            m_objMaxTips.transform.FindChild("Button").gameObject.SetActive(true);
            m_ChargeMaxButton.SetActive(false);
            _FillMaxSkillWidegt(singleVehicleInfo.bPowerLvl, playerSingleVehicleParam.bChangePowerLvl);
            m_UpgradeButton.SetActive(false);
			
			// At max level no target value applies, so every row's Target is hidden. The same loop
			// repeats after the rows are filled, because filling reactivates them.
			for(int i=1;i<9;i++)
			{
				Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex"+i);
				TSkillIndex.FindChild("Target").gameObject.SetActive(false);
			}
        }
        else
        {
        	
        	m_objMaxTips.SetActiveRecursively(false);
        	m_objNextSkill.SetActiveRecursively(true);
            _FillUpgradeButton(NextRCarCfg);
        }
        
        int iCurUsedWidget = 1;                     //hide used Index Widget or show
        int iNextWidget = 1;
        for (int i = 0; i < MAX_SKILL_NUM; i++)   
        {

            SPERCARSKILLREADTYPE enmRCARInfoType = (SPERCARSKILLREADTYPE)i;
            if (iCurUsedWidget > MAX_SKILL_NUM)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("RCarSkillPowerUpNumOver"), new object[] { });
                break;
            }
            if (iNextWidget > MAX_NEXT_SKILL_NUM)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("RCarNextSkillPowerUpNumOver"), new object[] { });
                break;
            }
            // Uses the max-level value, so a stat still locked at the current level still gets a
            // row; a value of 0 means the car never has the stat and no row index is used.
            uint curSkillData = ssGame.Instance.m_PlayerProfile.CalcRCarSkillPowerUpNumMod(m_dwCarID, enmRCARInfoType, m_dwMaxLevel);
            if (curSkillData > 0)
            {
                string strIconPathName = string.Empty;
                string strSkillName = string.Empty;
                string strSkillVal = string.Empty;
                string strSkillNextVal = string.Empty;


                switch (enmRCARInfoType)
                {
                    case SPERCARSKILLREADTYPE.SPEED:
                        strIconPathName = "ItemFlagSpeed";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_SPEED");
                        // Speed uses default float formatting; the other stats use one decimal.
                        strSkillVal = PreRCarCfg.fSpeedShow + "Km/h";
                        if( NextRCarCfg!=null && NextRCarCfg.fSpeedShow-PreRCarCfg.fSpeedShow > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = NextRCarCfg.fSpeedShow + "Km/h";
                        }
                        break;
                    case SPERCARSKILLREADTYPE.ACCEL:
                        strIconPathName = "ItemFlagAccel";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_ACCEL");
                        strSkillVal = PreRCarCfg.fAcclerateShow.ToString("f1") + "Km/s";
                        if( NextRCarCfg!=null && NextRCarCfg.fAcclerateShow-PreRCarCfg.fAcclerateShow > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = NextRCarCfg.fAcclerateShow.ToString("f1") + "Km/s";
                        }
                        break;
                    case SPERCARSKILLREADTYPE.GAS:
                        strIconPathName = "ItemFlagGas";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_GAS");
                        strSkillVal = PreRCarCfg.fGasShow.ToString("f1") + "Km";
                        if( NextRCarCfg!=null && NextRCarCfg.fGasShow-PreRCarCfg.fGasShow > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = NextRCarCfg.fGasShow.ToString("f1") + "Km";
                        }
                        break;
                    case SPERCARSKILLREADTYPE.WEIGHT:
                        strIconPathName = "ItemFlagWeight";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_WEIGHT");
                        // Weight is divided by 1000 to give tons: 1500 shows "1.5" plus the
                        // localized ton unit.
                        strSkillVal = (PreRCarCfg.fWeightShow/1000).ToString("f1") + Localization.instance.Get("Weight_Ton");
                        if( NextRCarCfg!=null && NextRCarCfg.fWeightShow-PreRCarCfg.fWeightShow > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = (NextRCarCfg.fWeightShow/1000).ToString("f1") + Localization.instance.Get("Weight_Ton");
                        }
                        break;
                    case SPERCARSKILLREADTYPE.CHANGEROADSPEED:
                        strIconPathName = "ItemFlagChangeRoadSpeed";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_CHANGEROADSPEED");
                        // Stored in tenths of a percent: 125 shows "+12.5%". The gold and mileage
                        // bonuses below use the same scale.
                        strSkillVal = "+" + (PreRCarCfg.fChangeRoadSpeedShow / 10).ToString("f1") + "%";
                        if( NextRCarCfg!=null && NextRCarCfg.fChangeRoadSpeedShow-PreRCarCfg.fChangeRoadSpeedShow > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = "+" + (NextRCarCfg.fChangeRoadSpeedShow / 10).ToString("f1") + "%";
                        }

                        break;
                    case SPERCARSKILLREADTYPE.EXTRAGOLDRATIO:            	
                        strIconPathName = "ItemFlagExtraGoldRatio";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_EXTRAGOLDRATIO");
                        strSkillVal = "+" + ((float)PreRCarCfg.dwExtraGoldRatio / 10).ToString("f1") + "%";
                        if( NextRCarCfg!=null && NextRCarCfg.dwExtraGoldRatio-PreRCarCfg.dwExtraGoldRatio > 0 )
                        {
							LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = "+" + ((float)NextRCarCfg.dwExtraGoldRatio / 10).ToString("f1") + "%";
                        }
                        break;
                        case SPERCARSKILLREADTYPE.MILEGEEXTRASCORE:
                        strIconPathName = "ItemFlagMilegeExtraScore";
                        strSkillName = Localization.instance.Get("SpeCarSkillName_MILEGEEXTRASCORE");
                        strSkillVal = "+" + ((float)PreRCarCfg.dwMilegeExtraScore / 10).ToString("f1") + "%";
                        if (NextRCarCfg != null && NextRCarCfg.dwMilegeExtraScore - PreRCarCfg.dwMilegeExtraScore > 0)
                        {
                            LevelUpIndex = iCurUsedWidget;
                            strSkillNextVal = "+" + ((float)NextRCarCfg.dwMilegeExtraScore / 10).ToString("f1") + "%";
                        }

                        break;
						
						
					case SPERCARSKILLREADTYPE.SPECIALSKILL:
                        uint idSp = ssGame.Instance.m_PlayerProfile.GetRCarSpecialSkillId(m_dwCarID);
                                                
                        strIconPathName = "ItemFlagSpecialSkill";
                        strSkillName = Localization.instance.Get("RCarSkill_RefittingName_"+m_dwCarID.ToString());
                        // The shown value is this level's parameter divided by the level 0
                        // config's dwSkillParaTranslated, placed into a per-car localized format
                        // string; 300 over 100 gives 3.
                        float value = ((float)PreRCarCfg.dwSkillPara1/(float)CruRCarCfg.dwSkillParaTranslated);
                        string key = "RCarSkill_Unit_"+m_dwCarID.ToString();
                       
                        strSkillVal = string.Format(Localization.instance.Get(key), value);
                       

                        // A next value appears only if the parameter grows and the current one is
                        // not 0.
                        if( NextRCarCfg!=null && NextRCarCfg.dwSkillPara1-PreRCarCfg.dwSkillPara1>0 && PreRCarCfg.dwSkillPara1!=0)
                        {
							LevelUpIndex = iCurUsedWidget;
                            float v = ((float)NextRCarCfg.dwSkillPara1/(float)CruRCarCfg.dwSkillParaTranslated);
                            strSkillNextVal = string.Format(Localization.instance.Get(key), v);
                            
                        }
                        
                        break;
                    default:

                        break;

                }

				// An upgrade refresh that lands exactly on the unlock level fills the row, hides
				// it behind the lock and starts the unlock sequence. An unlock level above the
				// current one shows the lock with that level. Otherwise the row shows and the lock
				// is hidden.
				uint curSkillUnlockLevel = ssGame.Instance.m_PlayerProfile.GetRCarSkillUnLockLevelMod( m_dwCarID, enmRCARInfoType );
				if( curSkillUnlockLevel == m_dwCurLevel && bUpgradeRefresh)
				{
					// The order matters: the fill sets the bar width that _ShowUnLockWidgetInfo
					// later relies on, and the hide keeps the row out of sight until the timer
					// shows it.
					_FillCurIndexData(iCurUsedWidget, enmRCARInfoType, strIconPathName, strSkillName, strSkillVal);
					_HideCurSkillInfo(iCurUsedWidget);
					_FillCruSkillLock(iCurUsedWidget, curSkillUnlockLevel);
					PlayUnLockEffect(iCurUsedWidget);
				}
				else if( curSkillUnlockLevel > m_dwCurLevel )
				{
					_FillCruSkillLock(iCurUsedWidget, curSkillUnlockLevel);
					_HideCurSkillInfo(iCurUsedWidget);
				}
				else
				{
                    _FillCurIndexData(iCurUsedWidget, enmRCARInfoType, strIconPathName, strSkillName, strSkillVal);
                    _HideCruSkillLock(iCurUsedWidget);
				}

                ++iCurUsedWidget;
                if (strSkillNextVal != string.Empty)
                {
                    // The target row is the one just filled, iCurUsedWidget-1, which differs
                    // from i+1 whenever an earlier stat was skipped because its max-level
                    // value is 0.
                    _FillNextStrAndVal(iCurUsedWidget-1, strSkillName, strSkillNextVal);
                }
            }
        }
        // Runs after the loop so rows past the last used index, all next-skill rows and all
        // level-up effects are hidden; bUpgradeRefresh is then cleared.
        _HideSkillWidegtLeft(iCurUsedWidget);
        _HideNextSkillWidegtLeft(iNextWidget);
        _HideAllLevelUpEffect();
        bUpgradeRefresh =false;
		if( m_bIsMaxLevel )
		{
			for(int i=1;i<9;i++)				//满级隐藏
			{
				Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex"+i);				
				TSkillIndex.FindChild("Target").gameObject.SetActive(false);
			}
		}
		
		for(int i=1;i<9;i++)				//隐藏多余的目标值
		{
			// Only row m_dwCurLevel/10+1 keeps its Target, using integer division: level 23 keeps
			// row 3, and level 5 keeps row 1.
			if( i != m_dwCurLevel/10+1 )
			{
				Transform TSkillIndex = m_objSkill.transform.FindChild("SkillIndex"+i);
				TSkillIndex.FindChild("Target").gameObject.SetActive(false);
			}
		}
	
	}

	#region MenuComponent overrides

	/// <summary>
	/// All refresh work is in _FillData, which rereads the selected car each time.
	/// </summary>
	public override void RebuildWidget()
	{
		_FillData();
	}
	
	#endregion MenuComponent overrides
}
