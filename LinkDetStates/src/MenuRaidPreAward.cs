/*
 * Previews a raid level's awards in fixed, pre-placed slots and provides the static FillAward that
 * both this menu and MenuRaidAward use to render one award. PreShowAward shows the menu and, when
 * there are 1 or 2 awards, hides the surplus slots and shifts all slots right. It then fills as
 * many stAward entries as both arrays allow. FillAward obtains the sprite name, count and types
 * from ssUtil.GetAwardTypeAndCount and hides all three icon holders. It then enables at most one
 * holder, sets its atlas, sprite and name by content and thing type, and finally tints the gem
 * frame by quality.
 */
using UnityEngine;
using System;
using Protocol;

public class MenuRaidPreAward : MenuComponent<MenuRaidPreAward>
{
	[Serializable]
	public class AwardDate
	{
		public GameObject GemItem = null;
		public GameObject SkillItem = null;
		public GameObject Thing = null;
		public UILabel m_AwardName = null;
		public UILabel m_AwardNum = null;
	}
	public UIAtlas m_AtlasThing;
	public UIAtlas m_AtlasGem;
	public UIAtlas m_AtlasPVPSkill;
	
	
	/// <summary>
	/// Slot roots used only for hiding and shifting; stAward supplies the content.
	/// </summary>
	public GameObject[] objectAward;
	public AwardDate[] stAward;
	public UILabel m_title;
	
	/// <summary>
	/// The total shift is split by the award count: with 192, one award moves +192 and two awards
	/// move +96 each.
	/// </summary>
	public float PosX = 192;
	
	public override void RebuildWidget()
	{
	}
	
	public void PreShowAward(RaidLevel m_RaidLevel)
	{
		Visable(true);
		Transform obj =  gameObject.transform.FindChild("Center");
		if(obj)
		{
			// The offset is relative, so each call moves Center a further 100 units down.
			obj.localPosition = obj.localPosition + new Vector3(0,-100,0);;
		}
		if(m_title)
		{
			m_title.text = Localization.instance.Get("TitlePreRaidAward");
		}
		// The layout changes only for 1 or 2 awards; zero or three or more keep the prefab
		// positions.
		if(m_RaidLevel.bAwardNum < 3 && m_RaidLevel.bAwardNum > 0)
		{
			// Hides slots from the end down to index bAwardNum. For example, with 4 slots and 2
			// awards it hides indices 3 and 2.
			for(int i = objectAward.Length; i> m_RaidLevel.bAwardNum && i >= 0; i--)
			{	
				objectAward[i-1].SetActiveRecursively(false);
			}
			for(int m = 0; m < objectAward.Length; m++)
			{
				// Every slot is shifted, including the hidden ones.
				objectAward[m].transform.localPosition = objectAward[m].transform.localPosition + new Vector3(PosX/m_RaidLevel.bAwardNum, 0, 0);
			}
		}
		
		// Stops at whichever is shorter, stAward or the award count.
		for(int l = 0; l < stAward.Length && l < m_RaidLevel.bAwardNum; l++)
		{
			FillAward(m_RaidLevel.astAwards[l],stAward[l],m_AtlasGem,m_AtlasPVPSkill,m_AtlasThing);
		}
	}
	
	public static void FillAward(Protocol.AwardInfo awardInfo, AwardDate m_awardDate, UIAtlas gemAtlas, UIAtlas PVPSkillAtlas, UIAtlas thingAtals)
	{
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE thingType;
		int nCount;
        // A null sprite name means the award could not be resolved, and the slot's holders and
        // labels are left untouched.
        string spriteName = ssUtil.GetAwardTypeAndCount(awardInfo, out nCount, out awardType, out thingType);

        string LanguageStr = string.Format("UnkonwLoginAward");
		if (spriteName != null && m_awardDate != null)
		{
			// All holders are hidden first so that a reused slot shows only the one chosen below.
			m_awardDate.GemItem.SetActiveRecursively(false);
			m_awardDate.SkillItem.SetActiveRecursively(false);
			m_awardDate.Thing.SetActiveRecursively(false);
			
			// For example, a count of 5 shows "x5".
			m_awardDate.m_AwardNum.text = "x"+nCount.ToString();
			switch (awardType)
            {
            	case ENMAWARDCONTENTTYPE.EACT_THING:
            		{
            			// The generic thing-name key is overwritten below by the gem-level,
            			// advance and exp material keys.
            			string strThingName = "Thing_Name_"+awardInfo.stContent.stItemValue.dwItemID.ToString();
						m_awardDate.m_AwardName.text = Localization.instance.Get(strThingName);
						switch(thingType)
						{
							// Weapon-type things that are PVP skill fragments use the skill holder
							// with the PVP atlas; the others use the thing holder and thing atlas.
							case SSRes.THINGTYPE.THING_TYPE_GEM_WEAPON:
							if(irPVPSkillData.IsSkillFrag(awardInfo.stContent.stItemValue.dwItemID))
							{
								m_awardDate.SkillItem.SetActiveRecursively(true);
		 						UISprite icon = m_awardDate.SkillItem.transform.FindChild("Icon").GetComponent<UISprite>();
		            			icon.atlas = PVPSkillAtlas;
		            			icon.spriteName = spriteName;
							}
							else
							{
								m_awardDate.Thing.SetActiveRecursively(true);
		 						UISprite icon = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            			icon.atlas = thingAtals;
		            			icon.spriteName = spriteName;
							}
							break;
							case SSRes.THINGTYPE.THING_TYPE_BUY:
							m_awardDate.Thing.SetActiveRecursively(true);
		 					UISprite icon1 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon1.atlas = thingAtals;
		            		icon1.spriteName = spriteName;
							break;
							//Gems
							case SSRes.THINGTYPE.THING_TYPE_GEM_MATERIAL:
							m_awardDate.Thing.SetActiveRecursively(true);
		 					UISprite icon2 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon2.atlas = gemAtlas;
		            		icon2.spriteName = spriteName;
							break;
							case SSRes.THINGTYPE.THING_TYPE_GEM_GOLD_KEY:
							m_awardDate.Thing.SetActiveRecursively(true);
		 					UISprite icon3 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon3.atlas = gemAtlas;
		            		icon3.spriteName = spriteName;
							break;
							// Gem-level and gem-material types use the GemItem holder and their
							// own name keys. Thing types not listed here leave every holder
							// hidden, with only the name and count set.
							case SSRes.THINGTYPE.THING_TYPE_GEM_LEVEL:
							m_awardDate.GemItem.SetActiveRecursively(true);
		 					UISprite icon4 = m_awardDate.GemItem.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon4.atlas = gemAtlas;
		            		icon4.spriteName = spriteName;
							LanguageStr = "TT_JEWEL_Name_"+awardInfo.stContent.stItemValue.dwItemID.ToString();
							m_awardDate.m_AwardName.text = Localization.instance.Get(LanguageStr);
							break;
							case SSRes.THINGTYPE.THING_TYPE_GEM_ADVANCE_MATERIAL:
							m_awardDate.GemItem.SetActiveRecursively(true);
		 					UISprite icon5 = m_awardDate.GemItem.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon5.atlas = gemAtlas;
		            		icon5.spriteName = spriteName;
							LanguageStr = "TT_ADVANCE_MATERIAL_Name_"+awardInfo.stContent.stItemValue.dwItemID.ToString();
							m_awardDate.m_AwardName.text = Localization.instance.Get(LanguageStr);
							break;
							case SSRes.THINGTYPE.THING_TYPE_GEM_EXP_MATERIAL:
							m_awardDate.GemItem.SetActiveRecursively(true);
		 					UISprite icon6 = m_awardDate.GemItem.transform.FindChild("Icon").GetComponent<UISprite>();
		            		icon6.atlas = gemAtlas;
		            		icon6.spriteName = spriteName;
							LanguageStr = "TT_EXP_MATERIAL_Name_"+awardInfo.stContent.stItemValue.dwItemID.ToString();
							m_awardDate.m_AwardName.text = Localization.instance.Get(LanguageStr);
							break;
						}	
            			break;
            		}
				
				// Currency-like types use the Thing holder and thing atlas with fixed name keys.
				// Content types not listed leave the holders hidden and the name label unchanged.
				case ENMAWARDCONTENTTYPE.EACT_GOLD:
		 			m_awardDate.Thing.SetActiveRecursively(true);
		 			UISprite icon7 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            icon7.atlas = thingAtals;
		            icon7.spriteName = spriteName;
				m_awardDate.m_AwardName.text = Localization.instance.Get("EACT_GOLD_AwardName");
            	break;
            	case ENMAWARDCONTENTTYPE.EACT_POWER:
		 			m_awardDate.Thing.SetActiveRecursively(true);
		 			UISprite icon8 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            icon8.atlas = thingAtals;
		            icon8.spriteName = spriteName;
					m_awardDate.m_AwardName.text = Localization.instance.Get("EACT_TIRE_AwardName");
            		break;
            	case ENMAWARDCONTENTTYPE.EACT_JAM:
		 			m_awardDate.Thing.SetActiveRecursively(true);
		 			UISprite icon9 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            icon9.atlas = thingAtals;
		            icon9.spriteName = spriteName;
					m_awardDate.m_AwardName.text = Localization.instance.Get("EACT_TROPHY_AwardName");
            		break;
            	case ENMAWARDCONTENTTYPE.EACT_EXP:
		 			m_awardDate.Thing.SetActiveRecursively(true);
		 			UISprite icon10 = m_awardDate.Thing.transform.FindChild("Icon").GetComponent<UISprite>();
		            icon10.atlas = thingAtals;
		            icon10.spriteName = spriteName;
					m_awardDate.m_AwardName.text = Localization.instance.Get("EACT_EXP_AwardName");
            		break;
			}	
		}
		
		// 替换框的颜色
		if (spriteName != null)
		{
			// Only thingType is read here, not awardType.
			switch (thingType)
			{
				// 宝石
				case SSRes.THINGTYPE.THING_TYPE_GEM_LEVEL:
					{
						// A gem level's frame quality is the award's iExtraPara1 truncated to a
						// byte.
						MenuLoginAward.SetFrameworkColor(m_awardDate.GemItem.transform, (byte)awardInfo.stContent.stItemValue.iExtraPara1);
					}
					break;
					
				// 经验宝石或强化宝石
				case SSRes.THINGTYPE.THING_TYPE_GEM_ADVANCE_MATERIAL:
				case SSRes.THINGTYPE.THING_TYPE_GEM_EXP_MATERIAL:
				{
					// Material quality is looked up by item id rather than taken from the award.
					byte quality = GemsDataManager.Instance.GetResourceQuality(awardInfo.stContent.stItemValue.dwItemID);
					MenuLoginAward.SetFrameworkColor(m_awardDate.GemItem.transform, quality);
				}
				break;	
			}
		}
	}
	
	void OnClose()
	{
		Destroy(gameObject);
	}
}
