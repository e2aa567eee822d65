/*
 * Shows one racer's level-up screen. SetRacerID selects the racer, RebuildWidget fetches its
 * runtime info or a level-1 placeholder, and _FillData writes the level, name, picture,
 * description, current skill values with progress bars, and a preview of what the next level adds.
 * _FillData also caches the racer info and a max-level flag. OnUpgrade uses that cache to check
 * the selection, the next level and the gold before sending an upgrade request, and powerUpTips2
 * uses the flag to decide whether to point the tutorial at the upgrade button. fromState remembers
 * which garage state to return to.
 */
using UnityEngine;

public class MenuPowerUp : MenuComponent<MenuPowerUp> {
	public UILabel labelValueLanmeza;
	public UILabel labelValueOther;
	
	uint m_iRacerID = 0;	// 选中的车手ID
	
	public GameObject m_objPortal;
	public GameObject m_objSkill;	// 底部技能广播价板

	public GameObject m_objNextSkill;			// 预览广播价板
	public GameObject m_objNextLevelTip;			// “下个车手信息”
	public GameObject m_objMaxLevelTip;				// “已达最高等极，不能继续打暴”
    public MultipleVersionProxy upgradeProxy;
	bool isFullLvFlag = false;
	Protocol.RacerInfo m_thisRacerInfo;
		
	/// <summary>
	/// This is static so it can be set before the menu exists, and OnBackHome resets it to HOME
	/// after use.
	/// </summary>
	static ViewGarage.UIState fromState = ViewGarage.UIState.HOME;

	public UILabel labelValue { get { return labelValueLanmeza; } }

	public static void SetFromState( ViewGarage.UIState state ) { fromState = state; }

	// 飞出车手界面，返回HOME界面
	public void OnBackHome ()
	{
		ViewGarage.Instance.SetUIState ( fromState );
		// The reset makes a later visit that does not call SetFromState return to HOME.
		fromState = ViewGarage.UIState.HOME;
	}

	// 点击升级按钮
	public void OnUpgrade( GameObject sender )
	{
		TransScr.ReportEvent("btn_racer_levelup",true);
		
		Protocol.RacerInfo thisRacerInfo = m_thisRacerInfo;
		
		// The cached info must belong to the selected racer, so if SetRacerID changed the
		// selection since the last rebuild, the click does nothing.
		if( thisRacerInfo != null && m_iRacerID == thisRacerInfo.dwID )
		{
			SSRes.RacerLevel nextLevelInfo = ssGame.Instance.m_PlayerProfile.GetRacerLevelInfo( thisRacerInfo.dwID, (byte)(thisRacerInfo.bLevel+1) );
			// The request is sent only when a next level exists and its gold cost is affordable;
			// otherwise nothing happens and no message is shown.
			if( nextLevelInfo != null && ssItemData.CanAffordCost(Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD, (int)nextLevelInfo.dwUpgradeGold) )
			{
				ssPlayerInfo.Instance.ReqUpgradeRacerSkill( m_iRacerID );
			}
		}
	}	
	
	// 点击车手后设置ID
	public void SetRacerID( uint iRacerID )
	{
		m_iRacerID = iRacerID;
	}

	// 根据控件序号给预览广播设置暴值
	private void _SetNextStrAndValEx( int iWidgetIndex, string strSkillName, string strSkillVal )
	{
		// Only three preview slots, NextSkill0 to NextSkill2, are accepted, and any other index is
		// logged and ignored.
		if( 0<=iWidgetIndex && iWidgetIndex<=2 )
		{
			Transform objWidget = m_objNextSkill.transform.FindChild( "NextSkill" + iWidgetIndex.ToString() );
			// 暴说名
			objWidget.FindChild( "SkillName" ).GetComponent<UILabel>().text = strSkillName;
			// 技能值
			objWidget.FindChild( "SkillVal" ).GetComponent<UILabel>().text = strSkillVal;
		}
		else
		{
			ssLogger.LogWarning( "_SetNextStrAndValEx: error iWidgetIndex " + iWidgetIndex );
		}
	}

	// 给“预览广播价板”设置暴值	
	private void _SetNextStrAndVal( int iCurUsedWidget, Protocol.RacerInfo thisRacerInfo, int iSkillType, int iNextAddVal, string strLocKeyDesc, bool isSec = false )
	{
		// iCurUsedWidget++ below changes only this local copy, and the caller advances its own
		// counter.
		Protocol.RacerSkillInfo curSkillInfo = thisRacerInfo.astRacerSkillInfo[ iSkillType ];
		
		// 秒技能暴示
		if( isSec )
		{
			string strShowKeyDesc = "RacerLevel_SecDes";
			// Time values are in thousandths of a second, so iPara1 2500 plus 500 shows 3.0 in the
			// seconds format.
			_SetNextStrAndValEx( iCurUsedWidget++, Localization.instance.Get( strLocKeyDesc ), string.Format( Localization.instance.Get(strShowKeyDesc), ( curSkillInfo.iPara1 + iNextAddVal )/1000.0 ) );
		}
		// 百分比技能暴示
		else
		{
			string strShowKeyDesc = "RacerLevel_PercentDes";
			int iNextVal = curSkillInfo.iPara1 + iNextAddVal;
			// Score and experience bonuses are in tenths of a percent, so 150 + 5 shows 15.5.
			// Other skills show the raw sum.
			if( (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSSCORE==iSkillType || (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSEXP==iSkillType )
			{
				_SetNextStrAndValEx( iCurUsedWidget++, Localization.instance.Get( strLocKeyDesc ), string.Format( Localization.instance.Get(strShowKeyDesc), iNextVal/10.0 ) );
			}
			else
			{
				_SetNextStrAndValEx( iCurUsedWidget++, Localization.instance.Get( strLocKeyDesc ), string.Format( Localization.instance.Get(strShowKeyDesc), iNextVal ) );
			}
		}
	}
	
	// 给“底部技能广播板”设置暴值
	// objValName	(GameObject) 技能暴值控件名
	// objProgName	(GameObject) 技能进捆坦名
	private void _SetCurSkillVals( 
		Protocol.RacerInfo thisRacerInfo, 
		Protocol.ENMRACERSKILLTYPE skillType,
		string objValName, 
		string objProgName,
		bool isSec = false )
	{
		// The bar fill is iPara1 divided by this maximum, so 3000 of 6000 gives 0.5. The label
		// shows 3.0 for a seconds skill or 3000 for a percent skill.
		int iMaxVal = ssGame.Instance.m_PlayerProfile.CalcRacerLevelMaxVal( thisRacerInfo.dwID, (int)skillType );
		Protocol.RacerSkillInfo curSkillInfo = thisRacerInfo.astRacerSkillInfo[ (int)skillType ];
		
		// 技能值
		string strShowKeyDesc;
		if( isSec )
		{
			// 秒技能暴示
			strShowKeyDesc = "RacerLevel_SecDes";
			m_objSkill.transform.FindChild( objValName ).GetComponent<UILabel>().text = string.Format( Localization.instance.Get(strShowKeyDesc), curSkillInfo.iPara1 / 1000.0 );
		}
		else
		{
			// 百分比技能暴示
			strShowKeyDesc = "RacerLevel_PercentDes";
			m_objSkill.transform.FindChild( objValName ).GetComponent<UILabel>().text = string.Format( Localization.instance.Get(strShowKeyDesc), curSkillInfo.iPara1 );
		}
		// 技能进捆坦
		m_objSkill.transform.FindChild( objProgName ).FindChild( "Bar" ).GetComponent<UIFilledSprite>().fillAmount = (float)curSkillInfo.iPara1/iMaxVal;
	}
	
	// 填入数据
	private void _FillData( Protocol.RacerInfo thisRacerInfo )
	{
		// 缓存这个值，供升级时检查使用
		m_thisRacerInfo = thisRacerInfo;
        
		// 车手端口
		// 等级
		m_objPortal.transform.FindChild("LvVal").GetComponent<UILabel>().text = thisRacerInfo.bLevel.ToString();
		// 车手名
		string strRacerName = ssUtil.GetRacerName((int)thisRacerInfo.dwID);
		m_objPortal.transform.FindChild("NameStr").GetComponent<UILabel>().text = strRacerName;
		// 底图
		m_objPortal.transform.FindChild("PortalPic").GetComponent<UISprite>().spriteName = thisRacerInfo.dwID.ToString();
		// 底部描述
		string strShowDesc = ssUtil.GetCommodityDesc((int)thisRacerInfo.dwID);
		// In this mode a racer with exactly one DF skill gets that skill's description instead of
		// the commodity text; otherwise the default text stays.
		if(ssPlayerInfo.m_RaceMode == Protocol.GameMode.GAMEMODE_DUEL41)
		{
			byte skillnum = 0;
			Protocol.RacerDFSkillInfo[] skilllist = ssRacerInfo.GetDFRacerSkill((uint)thisRacerInfo.dwID,ref skillnum);
			if(skillnum == 1)
			{
				strShowDesc = ssRacerInfo.GetDFRacerSkillDesc(skilllist[0]);
			}
		}
		
		m_objPortal.transform.FindChild("ShowStr").GetComponent<UILabel>().text = strShowDesc;
		
		// 技能，底部技能广播暴值及进捆坦
		_SetCurSkillVals( thisRacerInfo, Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERINVULNERABLETIME, "DapenVal", "DapenProgres", true );
		_SetCurSkillVals( thisRacerInfo, Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERSUPERTIME, "CitieVal", "CitieProgres", true );
		_SetCurSkillVals( thisRacerInfo, Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERMAGNETTIME, "ChongjiboVal", "ChongjiboProgres" );
		_SetCurSkillVals( thisRacerInfo, Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERBOMB, "ShejiVal", "ShejiProgres" );
		_SetCurSkillVals( thisRacerInfo, Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERINVISIBLETIME, "YinshenVal", "YinshenProgres", true );
		
		// 得分奖励＋经验奖励
		// 得分
		string keyBonusDes2 = "RacerLevel_PercentDes";
		Protocol.RacerSkillInfo scoreIncSkillInfo = thisRacerInfo.astRacerSkillInfo[ (int)(Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSSCORE) ];
		// Tenths of a percent, as in the preview, so 125 shows 12.5.
		m_objSkill.transform.FindChild( "ScoreVal" ).GetComponent<UILabel>().text = string.Format( Localization.instance.Get(keyBonusDes2), scoreIncSkillInfo.iPara1 / 10.0 );
		// 经验
		string keyBonusDes = "RacerLevel_PercentDes";
		Protocol.RacerSkillInfo expIncSkillInfo = thisRacerInfo.astRacerSkillInfo[ (int)(Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSEXP) ];
		m_objSkill.transform.FindChild( "ExpVal" ).GetComponent<UILabel>().text = string.Format( Localization.instance.Get(keyBonusDes), expIncSkillInfo.iPara1 / 10.0 );
		
		
		// 取下一级属性
		SSRes.RacerLevel nextLevelInfo = ssGame.Instance.m_PlayerProfile.GetRacerLevelInfo( thisRacerInfo.dwID, (byte)(thisRacerInfo.bLevel+1) );
		
		// Having no level info for bLevel+1 means the racer is at max level.
		if( null == nextLevelInfo )
		{
			int iCurWidget = 0;

			// 预览广播
			_SetNextStrAndValEx( iCurWidget++, string.Empty, string.Empty );
			_SetNextStrAndValEx( iCurWidget++, string.Empty, string.Empty );
			_SetNextStrAndValEx( iCurWidget++, string.Empty, string.Empty );
			// The counter restarts so the two MAX rows overwrite slots 0 and 1 after all three
			// slots were blanked.
			iCurWidget = 0;

			// 得分奖励＋经验奖励
			_SetNextStrAndValEx( iCurWidget++, Localization.instance.Get( "RacerLevel_ScoreBonus" ), "MAX" );
			_SetNextStrAndValEx( iCurWidget++, Localization.instance.Get( "RacerLevel_ExpBonus" ), "MAX" );
		}
		else
		{
			int curWidget = 0;

			// 预览广播
			_SetNextStrAndValEx( curWidget++, string.Empty, string.Empty );
			_SetNextStrAndValEx( curWidget++, string.Empty, string.Empty );
			_SetNextStrAndValEx( curWidget++, string.Empty, string.Empty );
			// All three slots are blanked first, then filled from slot 0 in this order. Only
			// increments above zero take a slot, and a fourth one would be logged and dropped by
			// _SetNextStrAndValEx.
			curWidget = 0;

			// 得分奖励＋经验奖励（显示:+0.1%/0.5s）
			if( nextLevelInfo.iAddScoreBonusRatio > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSSCORE, nextLevelInfo.iAddScoreBonusRatio , "RacerLevel_ScoreBonus" );
			}
			if( nextLevelInfo.iAddExpBonusRatio > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_RACERBONUSEXP, nextLevelInfo.iAddExpBonusRatio , "RacerLevel_ExpBonus" );
			}

			// 按玩家3里的需求顺序显示下列暴的批注
			// 核弹加分
			if( nextLevelInfo.iAddEnergyBombBonusScoreRatio > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERMAGNETTIME, nextLevelInfo.iAddEnergyBombBonusScoreRatio, "RacerLevel_BombBonusScore" );
			}
			// 隐身时长
			if( nextLevelInfo.iAddInvisibleExtraTime > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERINVISIBLETIME, nextLevelInfo.iAddInvisibleExtraTime, "RacerLevel_InvisibleTime", true );
			}
			// 磁力时长
			if( nextLevelInfo.iAddMagnetExtraTime > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERSUPERTIME, nextLevelInfo.iAddMagnetExtraTime, "RacerLevel_MagnetTime", true );
			}
			// 射击加分
			if( nextLevelInfo.iAddShootBonusScoreRatio > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERBOMB, nextLevelInfo.iAddShootBonusScoreRatio, "RacerLevel_ShootBonus" );
			}
			// 超速时长
			if( nextLevelInfo.iAddSuperJetExtraTime > 0 )
			{
				_SetNextStrAndVal( curWidget++, thisRacerInfo, (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_PLAYERINVULNERABLETIME, nextLevelInfo.iAddSuperJetExtraTime, "RacerLevel_SuperJet", true );
			}
		}
			
		// 刷新显示及按钮状态，（当升级取消后，所需材料不足时，按钮处于禁用状态）
		if( nextLevelInfo != null )
		{
			//显示控制
			m_objNextLevelTip.SetActiveRecursively(true);
			m_objMaxLevelTip.SetActiveRecursively(false);

			uint needGold = nextLevelInfo.dwUpgradeGold;

			// The label shows the gold needed for the next level, which is the same cost OnUpgrade
			// checks.
			labelValue.text = needGold.ToString();

			isFullLvFlag = false;
		}
		else
		{
			//显示控制
			m_objNextLevelTip.SetActiveRecursively(false);
			m_objMaxLevelTip.SetActiveRecursively(true);

			// 30325: 新增地方，不应该有这个按钮，立马隐藏掉，升级时不判断此类情况
			m_objNextSkill.transform.FindChild( "ButtonUpgrade" ).gameObject.SetActiveRecursively(false);

			// powerUpTips2 reads this to skip the upgrade-button tutorial step.
			isFullLvFlag = true;
		}
	}

	public override void RebuildWidget()
	{
		Protocol.RacerInfo thisRacerInfo = ssPlayerInfo.Instance.GetRacerRTInfo(m_iRacerID);
		if( null == thisRacerInfo )
		{
			// Without runtime info the racer is shown at level 1 with every skill at zero, so
			// every bar is empty and the preview shows level-2 gains.
			Protocol.RacerInfo racerInfo = new Protocol.RacerInfo();
			racerInfo.dwID = m_iRacerID;
			racerInfo.bLevel = 1;
			for( int i=0; i<racerInfo.astRacerSkillInfo.Length; i++ )
			{
				racerInfo.astRacerSkillInfo[i].bID = (byte)i;
				racerInfo.astRacerSkillInfo[i].bLevel = 1;
				racerInfo.astRacerSkillInfo[i].iPara1 = 0;
			}

			_FillData( racerInfo );
		}
		else
		{
			_FillData( thisRacerInfo );
		}
		
		// The first tutorial step highlights the skill panel, with powerUpTips2 passed as its
		// callback.
		if(UserTutorialView.currentUITutor == UserTutorialView.UITutor.RACER)
		{
			UserTutorialView utv = UserTutorialView.initUITutorial(
				"ViewGarage",
				"MenuPowerUp(Clone)/Root/SkillPanel",
				UserTutorialView.TutoType.TIPS,
				null,null,powerUpTips2);
			utv.setBlackCurtain(null, 0.7f);
			utv.setTipFrame(95,-246,Localization.instance.Get("UITutorial_RacerTips2"),0,-65);
		}

        if (upgradeProxy != null)
	        upgradeProxy.Refresh();		// refresh the button and text
	}
	
	
	/// <summary>
	/// This second tutorial step points at the upgrade button unless the racer is at max level. It
	/// then sets the tutor to NONE, so the racer tutorial does not repeat on the next rebuild.
	/// </summary>
	void powerUpTips2()
	{

		if(isFullLvFlag == false)//有升级按钮
		{
			UserTutorialView utv1 = UserTutorialView.initUITutorial(
				"ViewGarage",
				"MenuPowerUp(Clone)/Root/NextSkillPanel/ButtonUpgrade/BackgroundGroup/Lanmeza/LanmezaBackground",
				UserTutorialView.TutoType.TIPS,
				null,null,null);
			
			utv1.setBlackCurtain(null, 0.7f);
			utv1.setTipFrame(104,119,Localization.instance.Get("UITutorial_RacerTips1"),0,-65);
		}
			
		UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
	}
}
