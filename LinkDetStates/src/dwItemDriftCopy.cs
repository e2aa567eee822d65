/*
 * Fills one drift-copy card from a DCopyCfg and decides whether the player may enter it.
 * ShouldLock returns a three-way code: 0 open, 1 team level too low, 2 not an open weekday. That
 * code drives both the lock overlay and the text built by GetLockReasonDesc. Drop-item rows and
 * the award multiplier badge come from localization keys and the config. Entering an unlocked card
 * hands the copy config and type to static fields and sets the lineup source, then the garage
 * switches to difficulty selection.
 */
using UnityEngine;
using System;

public class dwItemDriftCopy : MonoBehaviour
{	
	public UILabel CarRequireLabel;
	public UITexture BkgTexture;
	public UILabel	 TitleLabel;
	
    public Transform LockTrans;
    public UILabel   LockReasonLabel;
    
    public UILabel DoubleLabel;
    public Transform DoubleRoot;
    
    public DropItemInfo[] DropItems = new DropItemInfo[0]; // 掉落的物资；
    
    private Protocol.DCopyCfg m_copyCfg;
    private Protocol.ENMDRIFTCOPYTYPE m_copyType = Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_DRIFT_DEBUFF;
    /// <summary>
    /// Set by FillData from ShouldLock; any nonzero lock code counts as locked.
    /// </summary>
    private bool m_Locked = true;
	
	[Serializable]
	public class DropItemInfo
	{
		public Transform RootTrans;
		public UILabel ItemLabel;
	}
	
	public void FillData(Protocol.ENMDRIFTCOPYTYPE type, Protocol.DCopyCfg copyCfg)
	{
		if(copyCfg != null)
		{
			m_copyType = type;
			m_copyCfg = copyCfg;
			
			if(CarRequireLabel)
			{
				int typeID = 0;
				// The car requirement is taken from the first level config only; if that slot is
				// null the type falls back to 0.
				if(copyCfg.astCopyLevelCfgs[0] != null)
				{
					typeID = copyCfg.astCopyLevelCfgs[0].bSpecCarType;
				}
				
				if(Localization.instance.IsKeyValid("dwCarType" + typeID))
				{
					string typeName = Localization.instance.Get("dwCarType" + typeID);
					
					CarRequireLabel.text = typeName;
				}
				else
				{
					// The label is hidden when no localized name exists for the type.
					ssUtil.SetObjActive(CarRequireLabel.gameObject, false);
				}
			}
			
        	if(BkgTexture != null)
            {
            	BkgTexture.mainTexture = Resources.Load("UI/dwGarage/dwGarageLevel_T" + copyCfg.wPictureID) as Texture;
            }
            
            if(TitleLabel != null)
            {
                TitleLabel.text = StringUtility.UTF8BytesToString(ref copyCfg.szTitle);
            }
            
            m_Locked = ShouldLock(copyCfg) != 0;
            
            if(LockTrans != null)
            {
            	ssUtil.SetObjActive(LockTrans, m_Locked);
            }
            
            if(LockReasonLabel != null)
            {
            	LockReasonLabel.text = GetLockReasonDesc();
            }
            
            // 显示下掉落的道具；
            for(int i=0; i<DropItems.Length; i++)
            {
            	DropItemInfo item = DropItems[i];
            	if(item != null)
            	{
		            // Each slot looks up its own key built from the copy type and slot index, e.g.
		            // type 3 slot 1 gives dwCopyDropItem3_1; a slot without a key is hidden.
		            string key = "dwCopyDropItem" + (int)type + "_" + i;
		            if(Localization.instance.IsKeyValid(key))
		            {
		            	string text = Localization.instance.Get(key);

	                	if(item.ItemLabel != null)
	                	{
	                		item.ItemLabel.text = text;
	                	}
	                	ssUtil.SetObjActive(item.RootTrans, true);
	                }
	                else
	                {
	                	ssUtil.SetObjActive(item.RootTrans, false);
	                }
                	
            	}
            }
            
            if(DoubleLabel != null && DoubleRoot != null)
            {
            	DoubleLabel.text = copyCfg.bAwardRatio.ToString();
            	// The multiplier badge appears only for ratios above 1 on unlocked cards.
            	ssUtil.SetObjActive(DoubleRoot, copyCfg.bAwardRatio > 1 && !m_Locked);
            }
		}
	}
	
	private string GetLockReasonDesc()
	{
		string text = string.Empty;
		int lockType = ShouldLock(m_copyCfg);
		// Codes 0 and 2 both list the open weekdays, so an open card shows the same schedule text
		// as a day-locked one.
		if(lockType == 2 || lockType == 0)
		{
			text = Localization.instance.Get("dwCopyOpenDayBegin");
			for(int i=0; i<7; i++)
			{
				int day = m_copyCfg.szOpenDay[i];
				if(day != 0)
				{
					text += ConvertDay2String(day);
				}
				
				// A separator is appended whenever the next slot is nonzero, so {1,3,5,0,0,0,0}
				// yields begin, day 1, dot, day 3, dot, day 5, end.
				if(i+1 < 7 && m_copyCfg.szOpenDay[i+1] != 0)
				{
					text += Localization.instance.Get("dwCopyOpenDayDot");
				}
			}
			
			text += Localization.instance.Get("dwCopyOpenDayEnd");
		}
		else if(lockType == 1)
		{
			text = string.Format(Localization.instance.Get("dwCopyUnLockLevel"), m_copyCfg.bUnlockLevel);
		}
		
		return text;
	}
	
	private int ShouldLock(Protocol.DCopyCfg copyCfg)
	{
		// The level check comes first, so a card that is both above the team level and closed
		// today reports code 1.
		if(ssPlayerInfo.dwCarTeamLv < copyCfg.bUnlockLevel)
		{
			return 1;
		}
		
		// 服务器时间前移5小时后再判断当天是星期几；
        const uint usefulTime = 5 * 60 * 60;
        // Subtracting 18000 seconds moves the day rollover to 05:00 instead of midnight: 03:00 on
        // a Tuesday still counts as Monday.
        DateTime now = ssUtil.ConvertServerTime2LocalDataTime((uint)ssUtil.GetCurrentServerTime() - usefulTime);
		int today = ConvertDayOfWeek2Day(now.DayOfWeek);
		for(int i=0; i<7; i++)
		{
			// A match in any of the seven slots opens the card.
			if(copyCfg.szOpenDay[i] == today)
			{
				return 0;
			}
		}
		
		return 2;
	}
	
	private int ConvertDayOfWeek2Day(DayOfWeek day)
	{
		if(day == DayOfWeek.Sunday)
		{
			// DayOfWeek numbers Sunday as 0; this maps Monday to Saturday onto 1 to 6 and Sunday
			// onto 7, the numbering compared against szOpenDay.
			return 7;
		}
		else
		{
			return (int)day;
		}
	}
	
	private string ConvertDay2String(int dayIndex)
	{
		return Localization.instance.Get("dwCopyDay" + dayIndex);
	}
	
    //进入难度选择界面
    private void OnEnterDiffcult()
    {
    	if(m_Locked)
    	{
	        DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform,
	                GetLockReasonDesc(),
	                0.5f, 1.0f, 0.5f);        		
    	}
    	else
        {
    		// The copy config and type are written to static fields before the state change.
    		dwStationCfg.m_CopyTpe = m_copyType;
    		dwDialogDiffcultSelect.m_copyCfg = m_copyCfg;
    		dwDialogDiffcultSelect.m_copyType = m_copyType;
    		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY_DIFFCULT);
    		
            // Each copy type selects where the lineup menu was entered from; a type not listed
            // leaves MenuLineup.m_lineUpFrom unchanged.
            switch (m_copyType)
            {
                case Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_SILVER:
                    {
                        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromSilver;
                    }
                    break;
                case Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_EXPMTL:
                    {
                        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromExpMtl;
                    }
                    break;
                case Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_SPEED:
                    {
                        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromSpeed;
                    }
                    break;
                case Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_DRIFT_BUFF:
                    {
                        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromBuff;
                    }
                    break;
                case Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_DRIFT_DEBUFF:
                    {
                        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromDeBuff;
                    }
                    break;
            }
    	}        
    }
}
