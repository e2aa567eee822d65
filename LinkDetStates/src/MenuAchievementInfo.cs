/*
 * Fills the achievement detail popup from the ItemAchievement on the Achievement object. It uses
 * that item's ID and level to pick the localized title, the description text and the icon sprites.
 */
using UnityEngine;

public class MenuAchievementInfo : MenuComponent<MenuAchievementInfo>
{
	public UILabel m_Desc;
	public UILabel m_Title;
	public UISymmetricSprite m_IconBG;
	public UISymmetricSprite m_Icon;
	[HideInInspector]
	public UnityEngine.GameObject Achievement;
	readonly string[] DescPrefix = {
		"AchievementDesc_None_",
		"AchievementDesc_Bronze_",
		"AchievementDesc_Silver_",
		"AchievementDesc_Gold_"
	};
	public override void RebuildWidget()
	{
		ItemAchievement item=Achievement.GetComponent<ItemAchievement>();
		SSRes.AchievementCfg ats = ssPlayerProfile.Instance.GetAchievement(item.ID);
		uint[] os = new uint[] { ats.dwBronceThreshold, ats.dwSilverThreshold, ats.dwGoldThreshold, item.Value };
		// Level indexes both arrays, so it must be 0 to 3. Each level shows the next threshold,
		// and Gold shows the current value; e.g. level 1 formats the Bronze text with the silver
		// threshold.
		m_Desc.text = string.Format(Localization.instance.Get(DescPrefix[(int)item.Level] + item.ID), os[(int)item.Level]);
        m_Title.text = Localization.instance.Get("AchievementTitle_" + item.ID);
        // Level 0 has no sprite of its own and reuses the level 1 background and icon.
        if (item.Level > 0)
            m_IconBG.spriteName = "AchievementBG" + item.Level;
        else
            m_IconBG.spriteName = "AchievementBG" + 1;
		m_IconBG.MakeSizePerfect();
		
		m_Icon.spriteName = "Achievement" + item.ID;
        if (item.Level > 0)
            m_Icon.spriteName = "Achievement" + item.ID + "_" + item.Level;
        else
            m_Icon.spriteName = "Achievement" + item.ID + "_" + 1;
		// Icons wider than 70 pixels are drawn without mirroring; narrower ones are mirrored.
		if(m_Icon.GetAtlasSprite().outer.width > 70)
			m_Icon.m_Symmetric = false;
		else
			m_Icon.m_Symmetric = true;
		m_Icon.MakeSizePerfect();
		
	}
	
	void OnClose()
	{
		Visable(false);
	}
}
