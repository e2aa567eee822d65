/*
 * Fills the info panel for an elite level that is still locked. RebuildWidget reads the selected
 * level's config from the shared level data, shows its title and unlock condition, and lays out
 * the awards of its first rate entry. Slots Award1 to Award6 are hidden first, clear awards fill
 * them from Award1, and treasure awards take the slots right after. Treasure slots keep their show
 * ID and level in hidden labels, which OnAwardInfo reads back to open a MenuGemTip.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class MenuEliteLockLevelInfo : MenuComponent<MenuEliteLockLevelInfo> {

	public UILabel m_LabelLevelName;		//剧情名称
	public UILabel m_LabelUnlockCondition;	//剧情解锁条件
	public GameObject m_Award;				// 剧情奖励

	public UIAtlas	m_AtlasGemItem;

	private ssBaseLevelData m_LevelData = null;
	/// <summary>
	/// Atlas each award sprite had the first time it was filled, so a slot switched to the gem
	/// atlas can be put back before it is reused.
	/// </summary>
	private Dictionary<UISprite, UIAtlas> m_DefaultAtlas = new Dictionary<UISprite, UIAtlas>();
	
	void Awake() {
		m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
	}

	public override void RebuildWidget() {
		Protocol.SingleStationCfg cfg = m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
		if(null != cfg) {
			m_LabelLevelName.text = StringUtility.UTF8BytesToString(ref cfg.szTitle);
			m_LabelUnlockCondition.text = string.Format(Localization.instance.Get("EliteLevelInfo_UnlockValue"), cfg.dwUnlockValue);
			
			// Only the first rate entry is shown on this locked panel.
			Protocol.SingleRateCfg rateCfg = cfg.astRateCfgs[0];
						
			//奖励
			RefreshLevelAward(rateCfg);
		}
	}
	
	
	private void RefreshLevelAward(Protocol.SingleRateCfg rateCfg) {
		
		for(int i = 1; i <= 6; i++) {
			string name = "Award" + i;
			// Every slot is hidden first so slots left from a level with more awards do not stay
			// visible.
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
			
			RefreshCommonAwardItem(awardInfo, trans, name);
		}
	}
	
	private void RefreshCommonAwardItem(Protocol.AwardInfo awardInfo, Transform trans, string name) {
		trans.gameObject.SetActiveRecursively(true);
		
		string labelName = "MenuEliteLockLevelInfo_" + name + "_Label";
		trans.Find(labelName).GetComponent<UILabel>().text = Localization.instance.Get("EliteLevelInfo_ProbablyDrop");
		
		// These children belong to treasure slots; they are hidden here because the slot may have
		// held a treasure award on an earlier rebuild.
		trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);
		trans.Find("id").gameObject.SetActiveRecursively(false);
		trans.Find("level").gameObject.SetActiveRecursively(false);
		trans.Find("Checkmark").gameObject.SetActiveRecursively(false);
		
		Protocol.ENMAWARDCONTENTTYPE enmAwardType;
		THINGTYPE thingType;
		int iThingId;
		string spriteName = ssUtil.GetEliteAwardType(awardInfo, out iThingId, out enmAwardType, out thingType);
		UISprite sprite = trans.Find("AwardBG").GetComponent<UISprite>();
		// Restoring before any change means a slot that earlier showed a gem starts again from its
		// default atlas.
		MenuEliteUnlockLevelInfo.RestoreDefaultAtlas(m_DefaultAtlas, sprite);
		if(null != spriteName) {
			// Gem-type items take their sprite from the gem atlas. Otherwise the slot keeps its
			// own atlas.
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
		// Treasure awards follow the clear awards: with three clear awards the first treasure goes
		// to Award4 and the second to Award5; if only the second treasure has a show ID, it takes
		// Award4.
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
		MenuEliteUnlockLevelInfo.RestoreDefaultAtlas(m_DefaultAtlas, AwardBGSprite);
		// Treasure sprites are named from the show ID, e.g. show ID 12 gives "Big12", then scaled
		// to 45% of pixel-perfect size.
		AwardBGSprite.spriteName = "Big" + showID.ToString();
		AwardBGSprite.MakePixelPerfect();
		AwardBGSprite.transform.localScale = Vector3.Scale(new Vector3(0.45f, 0.45f, 1.0f), AwardBGSprite.transform.localScale);

		
		// 获得奖励, 副本通过
		string labelKey = "MenuEliteLockLevelInfo_" + trans.gameObject.name + "_Label";
		trans.Find(labelKey).GetComponent<UILabel>().text = Localization.instance.Get("EliteLevelInfo_Drop");
		
		trans.Find("ButtonAward").gameObject.SetActiveRecursively(true);
		trans.Find("id").gameObject.SetActiveRecursively(false);
		// The id and level labels stay inactive and serve only as storage that OnAwardInfo reads
		// back.
		trans.Find("id").gameObject.GetComponent<UILabel>().text = showID.ToString();
		trans.Find("level").gameObject.SetActiveRecursively(false);
		trans.Find("level").gameObject.GetComponent<UILabel>().text = level.ToString();
		trans.Find("Checkmark").gameObject.SetActiveRecursively(true);
		
	}	
	
	// 升级
	private void OnUpgrade() {
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
		MenuTopNav.m_StateFrom = ViewGarage.UIState.ELITE_LOCK_LEVEL_INFO;
	}
	
	private void OnAwardInfo(GameObject sender) {
		// The sender is the slot's ButtonAward, which only treasure slots activate, so its
		// parent's hidden labels hold numbers; uint.Parse throws on any other text.
		string strId = sender.transform.parent.Find("id").GetComponent<UILabel>().text;
		uint id = uint.Parse(strId);
		
		string strLevel = sender.transform.parent.Find("level").GetComponent<UILabel>().text;
		uint level = uint.Parse(strLevel);
		
		MenuGemTip.Create(id, level);
	}
}
