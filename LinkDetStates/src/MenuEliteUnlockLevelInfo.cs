/*
 * Drives the info panel for an unlocked elite level, where the player picks the common or hard
 * difficulty and starts a run. Awake and BeforeVisible set m_RateIndex from the recorded clear
 * result. RebuildWidget then redraws the difficulty buttons, reads that rate's config for energy
 * cost, goals and awards, and stores the chosen rate star on the shared level data. OnCommon and
 * OnHard change m_RateIndex and refresh, and OnChallenge sets the static game-mode fields before
 * requesting a game start. Award slots are filled the same way as in the locked panel, and both
 * panels share RestoreDefaultAtlas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SSRes;


public class MenuEliteUnlockLevelInfo : MenuComponent<MenuEliteUnlockLevelInfo> {

	public UILabel m_LabelLevelName;		//剧情名称
	
	public GameObject m_ButtonCommon;		//普通
	public GameObject m_ButtonHard;			//困难
	public UILabel m_EnergyConsume;			//能量消耗
	public GameObject m_Award;				// 剧情奖励
	public UILabel m_LabelLevelDesc;		//剧情介绍
	
	public UIAtlas	m_AtlasGemItem;
	public GameObject m_target;

	private ssBaseLevelData m_LevelData = null;
	private Dictionary<UISprite, UIAtlas> m_DefaultAtlas = new Dictionary<UISprite, UIAtlas>();
	/// <summary>
	/// This also decides which button shows its Select marker; only 0 and 1 have one.
	/// </summary>
	private byte m_RateIndex = 0;					//0：初级；1：中级；2：高级
	
	protected override void BeforeVisible() {
		base.BeforeVisible();
		
		// This is recalculated on every show, so a result recorded since the last visit moves the
		// default. A record of 2 or more drops by one, so 2 selects index 1; records 0 and 1 are
		// used as they are.
		byte rateIndex = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
		// 如果困难通过了，则默认困难
		if(rateIndex >= 2) {
			m_RateIndex = (byte)(rateIndex - 1);	
		} else {
			m_RateIndex = rateIndex;
		}
	}
		
	void Awake() {
		// 用于标记界面状态（需要初始化、更新……）
		LevelDataFactory.Instance().ChangeLevelDataState();
		m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
		m_LevelData.m_stationType = 1; // 精英关卡
		
		// 如果困难通过了，则默认困难
		byte rateIndex = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
		if(rateIndex >= 2) {
			m_RateIndex = (byte)(rateIndex - 1);	
		} else {
			m_RateIndex = rateIndex;
		}
	}
	
	public override void RebuildWidget() {
		// The buttons are redrawn first because their Pass, UnPass and Lock states clear the
		// Select markers that RefreshSelectedState sets at the end.
		RefreshStarButtons();
		
		Protocol.SingleStationCfg cfg = m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
		if(null != cfg) {
			m_LabelLevelName.text = StringUtility.UTF8BytesToString(ref cfg.szTitle);
			m_LabelLevelDesc.text = StringUtility.UTF8BytesToString(ref cfg.szDesc);
			
			// The index must fall below the config's rate count; otherwise cost, goals and awards
			// keep their previous values.
			if(m_RateIndex >= 0 && m_RateIndex < cfg.bRateNum) {
				Protocol.SingleRateCfg rateCfg = cfg.astRateCfgs[m_RateIndex];
					
				// 能量消耗
				m_EnergyConsume.text = rateCfg.wEnergyCost.ToString();
				
				// 通过目标
				RefreshGoals(rateCfg);
				
				// Stores the star of the shown rate on the shared level data, so it follows the
				// difficulty picked here.
				m_LevelData.m_SelectedRateID = rateCfg.bRateStar;
				
				//奖励
				RefreshLevelAward(rateCfg);
			}
		}
		
		// 设置选中状态（如果有的话）
		RefreshSelectedState();
	}
	
	// 通关条件（三个目标）
	private void RefreshGoals(Protocol.SingleRateCfg rateCfg) 
	{
		for(int i = 1; i <= 3; i++) {
			string name = "Target" + i;
			m_target.transform.Find(name).gameObject.SetActiveRecursively(false);
		}
		
		// Goals come as one ';'-separated string: "a;b" fills Target1 with "a" and Target2 with
		// "b", and Target3 stays hidden.
		string[] allGoals = StringUtility.UTF8BytesToString(ref rateCfg.szGoalDesc).Split(';');
		int index = 1;
		foreach(string goal in allGoals) {
			string name = "Target" + index;
			Transform trans = m_target.transform.Find(name);
			trans.gameObject.SetActiveRecursively(true);
			string cmpName = "MenuEliteUnlockLevelInfo_" + trans.name + "_Target";
			trans.Find(cmpName).GetComponent<UILabel>().text = goal;
			
			index++;			
		}
	}
	
	// 刷新按钮
	private void RefreshStarButtons() {
		// Both buttons start disabled, so the unpassed branch leaves the hard button disabled
		// while it shows its lock.
		m_ButtonCommon.GetComponent<UIButton>().isEnabled = false;	// 关闭
		m_ButtonHard.GetComponent<UIButton>().isEnabled = false;	// 关闭
		
		byte rateIndex = m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID);
		
		// 困难通过
		if(rateIndex == 2) {
			m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			m_ButtonHard.GetComponent<UIButton>().isEnabled = true;
			
			ShowPassState(m_ButtonCommon);
			ShowPassState(m_ButtonHard);	
			
		} else if(rateIndex == 1) {		// 普通通过
			m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			
			ShowPassState(m_ButtonCommon);	
			
			m_ButtonHard.GetComponent<UIButton>().isEnabled = true;
			ShowUnPassState(m_ButtonHard);
			
		} else {						// 未通过
			m_ButtonCommon.GetComponent<UIButton>().isEnabled = true;
			
			ShowUnPassState(m_ButtonCommon);	
			
			ShowLockState(m_ButtonHard);	
		}
	}
	
	private void RefreshSelectedState() 
	{
		// Only the Select child is turned on; any other index value selects neither button.
		if(m_RateIndex == 0) {
			ShowSelectState(m_ButtonCommon);
		} else if(m_RateIndex == 1) {
			ShowSelectState(m_ButtonHard);	
		}
	}

	private void RefreshLevelAward(Protocol.SingleRateCfg rateCfg) {
		
		// All six slots are hidden first so a difficulty with fewer awards leaves no slots from
		// the previous one.
		for(int i = 1; i <= 6; i++) {
			string name = "Award" + i;
			m_Award.transform.Find(name).gameObject.SetActiveRecursively(false);
		}
		
		RefreshCommonAward(rateCfg);
		
		RefreshTreasureAward(rateCfg);
	}
	
	private void RefreshCommonAward(Protocol.SingleRateCfg rateCfg) {
		// 有可能
		for(int i = 0; i < rateCfg.stClearAwards.bAwardNum; i++) {
			string name = "Award" + (i + 1);
			Transform trans = m_Award.transform.Find(name);
			Protocol.AwardInfo awardInfo = rateCfg.stClearAwards.astAwards[i];
			
			RefreshCommonAwardItem(awardInfo, trans);
		}
	}
	
	private void RefreshCommonAwardItem(Protocol.AwardInfo awardInfo, Transform trans) {
		trans.gameObject.SetActiveRecursively(true);
		
		string labelName = "MenuEliteUnlockLevelInfo_" + trans.gameObject.name + "_Label";
		trans.Find(labelName).GetComponent<UILabel>().text = Localization.instance.Get("EliteLevelInfo_ProbablyDrop");
		
		// Treasure-only children are hidden because the slot may have shown a treasure award for
		// the other difficulty.
		trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);
		trans.Find("id").gameObject.SetActiveRecursively(false);
		trans.Find("level").gameObject.SetActiveRecursively(false);
		trans.Find("Checkmark").gameObject.SetActiveRecursively(false);
		
		Protocol.ENMAWARDCONTENTTYPE enmAwardType;
		THINGTYPE thingType;
		int iThingId;
		string spriteName = ssUtil.GetEliteAwardType(awardInfo, out iThingId, out enmAwardType, out thingType);
		UISprite sprite = trans.Find("AwardBG").GetComponent<UISprite>();
		// Resetting first keeps a slot that showed a gem from carrying the gem atlas into a
		// non-gem award.
		RestoreDefaultAtlas(m_DefaultAtlas, sprite);
		if(null != spriteName) {
			if(enmAwardType == Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM) {
				if(thingType == THINGTYPE.THINGTYPE_MYSTICS || thingType == THINGTYPE.THINGTYPE_CARDGEM) {	// 魔晶和碎片
					sprite.atlas = m_AtlasGemItem;
				}
			}
			
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect();
			
			if(enmAwardType == Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM) {
				if(thingType == THINGTYPE.THINGTYPE_MYSTICS || thingType == THINGTYPE.THINGTYPE_CARDGEM) {	// 魔晶和碎片
					// This is applied after MakePixelPerfect, so gem sprites end at 80% of their
					// pixel-perfect size on x and y.
					sprite.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1.0f), sprite.transform.localScale);
				}	
			}
		}
	}
	
	private void RefreshTreasureAward(Protocol.SingleRateCfg rateCfg) {
		// With two clear awards the first treasure lands in Award3 and the second in Award4; when
		// only the second has a show ID, it takes Award3.
		int index = rateCfg.stClearAwards.bAwardNum + 1;
		// 一定
		if(rateCfg.stTreasureAwards.dwShowID > 0) {
			string nameFirst = "Award" + index;
			Transform trans = m_Award.transform.Find(nameFirst);
			RefreshTreasureAwardItem(trans, rateCfg.stTreasureAwards.dwShowID, rateCfg.stTreasureAwards.dwParam1);
			
			if(rateCfg.stTreasureAwards2.dwShowID > 0) {		// 有可能
				string nameSecond = "Award" + (index + 1);
				Transform transSecond = m_Award.transform.Find(nameSecond);
				RefreshTreasureAwardItem(transSecond, rateCfg.stTreasureAwards2.dwShowID, rateCfg.stTreasureAwards2.dwParam1);
			}
			
		} else if(rateCfg.stTreasureAwards2.dwShowID > 0) {
			string name = "Award" + index;
			Transform trans = m_Award.transform.Find(name);
			RefreshTreasureAwardItem(trans, rateCfg.stTreasureAwards2.dwShowID, rateCfg.stTreasureAwards2.dwParam1);
		}
	}
	
	private void RefreshTreasureAwardItem(Transform trans, uint showID, uint level) {
		
		trans.gameObject.SetActiveRecursively(true);
		
		UISprite AwardBGSprite = trans.Find("AwardBG").GetComponent<UISprite>();
		RestoreDefaultAtlas(m_DefaultAtlas, AwardBGSprite);
		AwardBGSprite.spriteName = "Big" + showID.ToString();
		AwardBGSprite.MakePixelPerfect();
		AwardBGSprite.transform.localScale = Vector3.Scale(new Vector3(0.45f, 0.45f, 1.0f), AwardBGSprite.transform.localScale);

		trans.Find("ButtonAward").gameObject.SetActiveRecursively(true);
		// Hidden labels hold the show ID and level for OnAwardInfo to read back when ButtonAward
		// is pressed.
		trans.Find("id").gameObject.SetActiveRecursively(false);
		trans.Find("id").gameObject.GetComponent<UILabel>().text = showID.ToString();
		trans.Find("level").gameObject.SetActiveRecursively(false);
		trans.Find("level").gameObject.GetComponent<UILabel>().text = level.ToString();
		trans.Find("Checkmark").gameObject.SetActiveRecursively(true);
		
	}


	void OnChallenge() {
		// Marks the run as an elite race; these assignments come before RequestStartGame is
		// called.
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;

		ssPlayerInfo.m_RaceMode = Protocol.GameMode.ENMGAMEMODE_ELITERACE;
		ssPlayerInfo.m_LevelType = ssPlayerInfo.LevelType.LevelType_ELITE;
		ssGameData.RequestStartGame();
	}
	
	////////////////////////////////////////////////////
	
	private void OnCommon() {
		// Clicking the difficulty already shown returns early and skips a redraw.
		if(m_RateIndex == 0) {
			return;
		}
		
		m_RateIndex = 0;
		Refresh();
	}
	
	private void OnHard() {
		if(m_RateIndex == 1) {
			return;
		}
		
		m_RateIndex = 1;
		Refresh();
	}
	
	/////////////////////////////////////////////////////
	
	private void ShowUnPassState(GameObject obj) {
		// Each state helper turns on one marker and clears the others, except ShowSelectState,
		// which only adds Select on top.
		obj.transform.Find("UnPass").gameObject.SetActiveRecursively(true);
		obj.transform.Find("Lock").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Select").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Pass").gameObject.SetActiveRecursively(false);		
	}
	
	private void ShowLockState(GameObject obj) {
		obj.transform.Find("Lock").gameObject.SetActiveRecursively(true);
		obj.transform.Find("UnPass").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Select").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Pass").gameObject.SetActiveRecursively(false);	
	}
	
	private void ShowSelectState(GameObject obj) {
		obj.transform.Find("Select").gameObject.SetActiveRecursively(true);
	}
	
	private void ShowPassState(GameObject obj) {
		obj.transform.Find("Pass").gameObject.SetActiveRecursively(true);
		obj.transform.Find("Select").gameObject.SetActiveRecursively(false);
		obj.transform.Find("Lock").gameObject.SetActiveRecursively(false);
		obj.transform.Find("UnPass").gameObject.SetActiveRecursively(false);		
	}
	
	// Puts back the atlas a slot had when first filled; MenuEliteLockLevelInfo uses it too.
	internal static void RestoreDefaultAtlas(Dictionary<UISprite, UIAtlas> defaults, UISprite sprite) {
		UIAtlas atlas;
		if(defaults.TryGetValue(sprite, out atlas)) {
			sprite.atlas = atlas;
		} else {
			// Entries are keyed per sprite, so each slot remembers the atlas it held on its first
			// call.
			defaults[sprite] = sprite.atlas;
		}
	}
	
	private void OnAwardInfo(GameObject sender) {
		// Only treasure slots activate ButtonAward, so the parent's hidden labels hold numbers
		// written by RefreshTreasureAwardItem; uint.Parse throws on any other text.
		string strId = sender.transform.parent.Find("id").GetComponent<UILabel>().text;
		uint id = uint.Parse(strId);
		
		string strLevel = sender.transform.parent.Find("level").GetComponent<UILabel>().text;
		uint level = uint.Parse(strLevel);
		
		MenuGemTip.Create(id, level);
	}
}
