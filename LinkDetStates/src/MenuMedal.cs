/*
 * Builds a grid of achievement medals from the current player's profile record and forwards
 * achievement unlocks and leaderboard scores to the iMSDK game service. RebuildWidget empties the
 * grid and creates one item prefab for each achievement that has a config with a non-negative
 * display priority. It fills each item's sprites and value label, then points the buttons found
 * under the grid at this menu so their messages reach its handlers. The three static
 * OnCheckAchievement methods map an achievement index and tier to ID strings, and each ID goes
 * through UnlockAchieveReport. Results come back through static callbacks that overwrite the
 * shared achievementInfo and leaderBoardInfo strings, and the report methods include those strings
 * in their log lines.
 */
using UnityEngine;
using System;
using Tencent.iMSDK;

public class MenuMedal : MenuComponent<MenuMedal>
{
	private const string	ACHIEVEMENT_TITLE_KEYPREFIX	= "AchievementTitle_";
	
	/// <summary>
	/// Parent of the medal items. RebuildWidget destroys every child of this transform on each
	/// call, so anything else placed under the grid is removed along with the old items.
	/// </summary>
	public UIGrid			m_Grid;
	
	/// <summary>
	/// RebuildWidget deactivates this object and its children every time it runs, after the null
	/// check on the player record.
	/// </summary>
	public GameObject 		m_ShareFirend;
	public GameObject 		m_ShareTimeline;


    /// <summary>
    /// One string shared by all achievement reports. It starts as label text, but
    /// OnAchievementResult replaces the whole value with a space plus the latest result code, so
    /// the label is gone after the first callback. Inside RebuildWidget's loop, a local variable
    /// with the same name hides this field.
    /// </summary>
    public static string achievementInfo = "AchievementReport result is:  ";
    /// <summary>
    /// The leaderboard counterpart of achievementInfo. OnSetLeaderBoardScoreResult overwrites it
    /// with a space and the result code, and the two leaderboard log lines print whatever it holds
    /// at that moment.
    /// </summary>
    public static string leaderBoardInfo = "LeaderBoard result is:  ";


    public static string LeaderBoardInternationalKeyString = "GOOGLE_PLAY_LEADERBOARD_ID";
    public static string LeaderBoardLanmezaKeyString = "LANMEZA_LEADERBOARD_ID";

	/// <summary>
	/// Rebuilds the whole medal list from MenuPlayerInfo.m_PlayerInfo rather than updating items in
	/// place. Every call destroys the old items and creates new ones, so calling it twice in a row
	/// produces the same grid twice, not duplicates.
	/// </summary>
	public override void RebuildWidget()
	{
		// With no player record the method returns before touching anything. The old items and the
		// share buttons then stay exactly as they were.
		Protocol.PlayerVisibleBaseInfo authInfo = MenuPlayerInfo.m_PlayerInfo;
		if (authInfo == null)
		{
			return;
		}
		m_ShareFirend.SetActiveRecursively(false);
        m_ShareTimeline.SetActiveRecursively(false);
        // Object.Destroy only takes effect at the end of the frame, so the old items would still
        // count as grid children during this call. DetachChildren removes them from the grid at
        // once, so Reposition and GetComponentsInChildren below see only the new items.
        foreach(Transform child in m_Grid.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
		m_Grid.transform.DetachChildren();
		// Reads the first wNum entries of astInfo. The record's count, not the array length, sets
		// how many are shown; an empty record (wNum 0) leaves the grid empty.
		for (ushort i = 0; i < authInfo.stAchievementArray.wNum; i++)
		{
            // This local hides the static achievementInfo string. Every use of the name inside the
            // loop refers to the protocol entry.
            Protocol.AchievementInfo achievementInfo = authInfo.stAchievementArray.astInfo[i];
			// An entry whose ID has no config is skipped entirely. No item is created for it and
			// the loop moves on.
			SSRes.AchievementCfg cfg = ssPlayerProfile.Instance.GetAchievement(achievementInfo.wID);
			if (cfg == null) {
				continue;
			}
			int priority = cfg.iDisplayPriority;
			// A negative display priority hides the achievement from the grid. Zero and positive
			// values are shown.
			if (priority < 0) {
				continue;
			}
			// Loads and instantiates the prefab once per shown entry; it must carry the
			// Scale/Icon, Scale/BG, Name, Mask and Value children and an ItemAchievement
			// component.
			GameObject obj = Instantiate(Resources.Load("UI/Normal/ItemAchievement0")) as GameObject;
			// The item is named by its display priority. For example, priority 12 gives the name
			// "12". If the grid orders children by name, that order is a string order, so "12"
			// sorts before "9".
			obj.name = priority.ToString();
			Transform achievement = obj.transform;
			// Assigning parent keeps the item's world transform, so the local scale and position
			// are reset right after. Without the reset, items could come out scaled wrongly before
			// Reposition places them.
			achievement.parent = m_Grid.transform;
			achievement.localScale = Vector3.one;
			achievement.localPosition = Vector3.zero;
			// Each FindChild path must exist in the prefab. If one is missing, the GetComponent or
			// gameObject access on its result fails for that item.
			UISymmetricSprite icon 		= achievement.FindChild("Scale/Icon").GetComponent<UISymmetricSprite>();
			UISymmetricSprite bg 		= achievement.FindChild("Scale/BG").GetComponent<UISymmetricSprite>();
			UISprite name 		= achievement.FindChild("Name").GetComponent<UISprite>();
			GameObject	mask = achievement.FindChild("Mask").gameObject;
			// A level above zero means the tier is earned. The mask is hidden and the background
			// and title use that level. For example, ID 3 at level 2 gives background
			// AchievementBG2 and title AchievementTitle3_2. At level 0 the mask and background
			// stay as in the prefab, and the title falls back to the tier-1 sprite
			// AchievementTitle3_1.
			if (achievementInfo.bLevel > 0) {
				mask.SetActiveRecursively(false);
				bg.spriteName = "AchievementBG" + achievementInfo.bLevel;
				name.spriteName = "AchievementTitle" + achievementInfo.wID + "_" +achievementInfo.bLevel;
			} else {
				name.spriteName = "AchievementTitle" + achievementInfo.wID + "_1";
			}
			// Both sizes are fitted only after the sprite names are set, so each widget takes the
			// size of the sprite it now shows.
			name.MakeSizePerfect();
			bg.MakeSizePerfect();
			// The icon follows the same rule as the title. For example, ID 3 at level 2 uses
			// Achievement3_2, and level 0 falls back to Achievement3_1.
			if (achievementInfo.bLevel > 0) {
				icon.spriteName = "Achievement" + achievementInfo.wID + "_" + achievementInfo.bLevel;
			} else {
				icon.spriteName = "Achievement" + achievementInfo.wID + "_1";
			}
			// The flag is chosen from the outer width of the icon's atlas sprite. An icon wider
			// than 70 (say 96) turns m_Symmetric off, while one of 70 or less (say 64) turns it
			// on. This is set before the icon's MakeSizePerfect call below.
			if (icon.GetAtlasSprite().outer.width > 70) {
				icon.m_Symmetric = false;
			} else {
				icon.m_Symmetric = true;
			}
			icon.MakeSizePerfect();
			// From 10000 upward the value is divided by 10000 and shown with a W suffix, so a
			// whole value of 25000 shows as 2W. Below that the value shows in full, so 9999 stays
			// 9999.
			if (achievementInfo.dwValue >= 10000) {
				achievement.FindChild("Value").GetComponent<UILabel>().text = (achievementInfo.dwValue / 10000) + "W";
			} else {
				achievement.FindChild("Value").GetComponent<UILabel>().text = achievementInfo.dwValue.ToString();
			}
            
			// Stores the entry's ID, level and value on the item itself. The item's GameObject is
			// what OnSelectAchievement passes on as the selected achievement.
			ItemAchievement item = achievement.GetComponent<ItemAchievement>();
			item.ID = achievementInfo.wID;
			item.Level = achievementInfo.bLevel;
			item.Value = achievementInfo.dwValue;
		}
		// Runs once, after all items exist, so the grid lays out only the new set.
		m_Grid.Reposition();
		
		// GetComponentsInChildren returns only active components here, so buttons on items that
		// start inactive are not retargeted. Pointing each button at this GameObject sends its
		// message to this menu's handlers, not to the button's default target.
		UIButtonMessage[] buttons = m_Grid.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage button in buttons)
		{
            button.target = this.gameObject;
		}
	}
	
	protected override void AfterVisible()
	{
	}
	
	protected override void AfterInvisible()
	{
	}

	/// <summary>
	/// Leaves the medal view by switching the garage UI back to the player info state.
	/// </summary>
	private void OnClose()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.PLAYER_INFO);
	}
	
    /// <summary>
    /// Receives the item GameObject whose button was pressed. The item is handed to the achievement
    /// info menu before that menu is made visible, so it already has its subject when it appears.
    /// </summary>
    private void OnSelectAchievement(GameObject sender)
	{
		MenuAchievementInfo instance = MenuAchievementInfo.Instance;
		instance.Achievement = sender;
		instance.Visable(true);
	}
	
	private void OnShareFirend()
	{
		
	}

	private void OnShareTimeline()
	{
		
	}

    /// <summary>
    /// Reports one achievement tier to the game service for the Lanmeza store variant. Level 1, 2 and
    /// 3 stand for bronze, silver and gold. A higher tier also reports every lower tier, highest
    /// first, so the service state holds all tiers even if an earlier report was never made. Any
    /// level outside 1 to 3 reports nothing. Indices 6 and 10 to 12 are accepted but report
    /// nothing. Any other index is only logged.
    /// </summary>
    public static void OnCheckAchievementGooglePlayLanmeza(int level, int achievementIndex)
    {
        // Each case from 0 to 9 except 6 reports tiers from the given level down to 1. For
        // example, index 0 at level 3 sends LANMEZA_ACHIEVEMENT_ID_0_3, then _0_2, then _0_1. Each
        // send writes two log lines, one from UnlockAchieveReport and one here, so a gold report
        // logs six lines.
        switch(achievementIndex)
        {
            // Any level other than 1, 2 or 3, such as 0 or 4, matches no branch here. The case
            // then breaks without a report or a log line.
            case 0:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: LANMEZA_ACHIEVEMENT_ID_0_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: LANMEZA_ACHIEVEMENT_ID_0_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: LANMEZA_ACHIEVEMENT_ID_0_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_3");
                    ssLogger.Log("UnlockAchieve Master of race-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_0_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: LANMEZA_ACHIEVEMENT_ID_0_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: LANMEZA_ACHIEVEMENT_ID_0_1");
                }
                break;
            // Index 1 follows the same pattern as index 0, with keys LANMEZA_ACHIEVEMENT_ID_1_1 to
            // _1_3. Level 2 sends _1_2 and then _1_1.
            case 1:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_1_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_1_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_1_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_3");
                    ssLogger.Log("UnlockAchieve Combo Maker-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_1_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_1_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_1_1");
                }
                break;
            case 2:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_2_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_2_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_2_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_3");
                    ssLogger.Log("UnlockAchieve Conqueror-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_2_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_2_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_2_1");
                }
                break;
            case 3:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_3_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_3_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_3_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_3");
                    ssLogger.Log("UnlockAchieve Warrior-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_3_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_3_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_3_1");
                }
                break;
            // The keys keep the pattern LANMEZA_ACHIEVEMENT_ID_ followed by index, underscore and
            // level. Index 4 at level 1 sends only LANMEZA_ACHIEVEMENT_ID_4_1.
            case 4:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_4_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_4_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_4_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_3");
                    ssLogger.Log("UnlockAchieve Expert Racer-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_4_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_4_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_4_1");
                }
                break;
            case 5:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_5_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_2");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_5_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_5_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_3");
                    ssLogger.Log("UnlockAchieve Wrecker-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_5_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_2");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_5_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_5_1");
                }
                break;
            // Index 6 is accepted without a report or a log line, unlike an index outside 0 to 12.
            case 6:
                break;
            // There is no index 6 key in this table. Index 7 still uses its own number, so level 3
            // sends LANMEZA_ACHIEVEMENT_ID_7_3, _7_2 and _7_1.
            case 7:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_7_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_7_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_7_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_3");
                    ssLogger.Log("UnlockAchieve Super Star-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_7_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_7_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_7_1");
                }
                break;
            case 8:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_8_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_8_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_8_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_3");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_8_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_8_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_8_1");
                }
                break;
            case 9:
                if(1==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_9_1");
                }
                else if(2==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_9_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_9_1");
                }
                else if(3==level)
                {
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_3");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Gold, the id is: LANMEZA_ACHIEVEMENT_ID_9_3");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: LANMEZA_ACHIEVEMENT_ID_9_2");
                    UnlockAchieveReport("LANMEZA_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: LANMEZA_ACHIEVEMENT_ID_9_1");
                }
                break;
            // Indices 10 to 12 also end quietly, with no report and no log line.
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            // Only an index outside 0 to 12, such as -1 or 13, reaches this log line; the level is
            // not checked on this path.
            default:
                ssLogger.Log("achievementIndex is out of bound");
                break;
        }
    }

    /// <summary>
    /// This follows the same tier rules as the Lanmeza variant, using the Google Play ID keys. A gold
    /// report sends three unlock calls in total, each with its own callback.
    /// </summary>
    public static void OnCheckAchievementGooglePlay(int level, int achievementIndex)
    {
        // Same dispatch as the Lanmeza table, with GOOGLE_PLAY_ACHIEVEMENT_ID_ keys built from
        // index and level. For example, index 2 at level 2 sends GOOGLE_PLAY_ACHIEVEMENT_ID_2_2
        // and then _2_1.
        switch (achievementIndex)
        {
            // Levels outside 1 to 3 fall through every branch, so index 0 with level 0 reports
            // nothing and logs nothing.
            case 0:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_3");
                    ssLogger.Log("UnlockAchieve Master of race-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_0_1");
                }
                break;
            case 1:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_3");
                    ssLogger.Log("UnlockAchieve Combo Maker-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_1_1");
                }
                break;
            case 2:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_3");
                    ssLogger.Log("UnlockAchieve Conqueror-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_2_1");
                }
                break;
            case 3:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_3");
                    ssLogger.Log("UnlockAchieve Warrior-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_3_1");
                }
                break;
            case 4:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_3");
                    ssLogger.Log("UnlockAchieve Expert Racer-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_4_1");
                }
                break;
            case 5:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_2");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_3");
                    ssLogger.Log("UnlockAchieve Wrecker-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_2");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_5_1");
                }
                break;
            // Index 6 is a silent no-op here as well, so the Google Play table also has no key
            // with index 6.
            case 6:
                break;
            // Index 7 keeps its own number in the key, for example GOOGLE_PLAY_ACHIEVEMENT_ID_7_1
            // for level 1.
            case 7:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_3");
                    ssLogger.Log("UnlockAchieve Super Star-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_7_1");
                }
                break;
            case 8:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_3");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_8_1");
                }
                break;
            case 9:
                if (1 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_3");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Gold, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_3");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_2");
                    UnlockAchieveReport("GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: GOOGLE_PLAY_ACHIEVEMENT_ID_9_1");
                }
                break;
            // Indices 10 to 12 are accepted and do nothing, matching the other two tables.
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            // Only indices below 0 or above 12 are logged as out of bound.
            default:
                ssLogger.Log("achievementIndex is out of bound");
                break;
        }
    }

    /// <summary>
    /// Reports an achievement tier with short keys of the form ach, then index, underscore and
    /// level. As in the other tables, a tier above 1 also reports each lower tier, highest first.
    /// Indices 6 and 10 to 12 do nothing, other indices outside 0 to 12 are only logged, and levels
    /// outside 1 to 3 do nothing.
    /// </summary>
    public static void OnCheckAchievementGameCenter(int level, int achievementIndex)
    {
        switch (achievementIndex)
        {
            // For example, index 0 at level 3 sends ach0_3, ach0_2 and ach0_1 in that order, with
            // six log lines in total.
            case 0:
                if (1 == level)
                {
                    UnlockAchieveReport("ach0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: ach0_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: ach0_2");
                    UnlockAchieveReport("ach0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: ach0_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach0_3");
                    ssLogger.Log("UnlockAchieve Master of race-Gold, the id is: ach0_3");
                    UnlockAchieveReport("ach0_2");
                    ssLogger.Log("UnlockAchieve Master of race-Silver , the id is: ach0_2");
                    UnlockAchieveReport("ach0_1");
                    ssLogger.Log("UnlockAchieve Master of race-Bronze , the id is: ach0_1");
                }
                break;
            // Index 1 uses ach1_1 to ach1_3 in the same top-down order.
            case 1:
                if (1 == level)
                {
                    UnlockAchieveReport("ach1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: ach1_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: ach1_2");
                    UnlockAchieveReport("ach1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: ach1_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach1_3");
                    ssLogger.Log("UnlockAchieve Combo Maker-Gold, the id is: ach1_3");
                    UnlockAchieveReport("ach1_2");
                    ssLogger.Log("UnlockAchieve Combo Maker-Silver, the id is: ach1_2");
                    UnlockAchieveReport("ach1_1");
                    ssLogger.Log("UnlockAchieve Combo Maker-Bronze, the id is: ach1_1");
                }
                break;
            case 2:
                if (1 == level)
                {
                    UnlockAchieveReport("ach2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: ach2_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: ach2_2");
                    UnlockAchieveReport("ach2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: ach2_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach2_3");
                    ssLogger.Log("UnlockAchieve Conqueror-Gold, the id is: ach2_3");
                    UnlockAchieveReport("ach2_2");
                    ssLogger.Log("UnlockAchieve Conqueror-Silver, the id is: ach2_2");
                    UnlockAchieveReport("ach2_1");
                    ssLogger.Log("UnlockAchieve Conqueror-Bronze, the id is: ach2_1");
                }
                break;
            case 3:
                if (1 == level)
                {
                    UnlockAchieveReport("ach3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: ach3_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: ach3_2");
                    UnlockAchieveReport("ach3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: ach3_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach3_3");
                    ssLogger.Log("UnlockAchieve Warrior-Gold, the id is: ach3_3");
                    UnlockAchieveReport("ach3_2");
                    ssLogger.Log("UnlockAchieve Warrior-Silver, the id is: ach3_2");
                    UnlockAchieveReport("ach3_1");
                    ssLogger.Log("UnlockAchieve Warrior-Bronze, the id is: ach3_1");
                }
                break;
            case 4:
                if (1 == level)
                {
                    UnlockAchieveReport("ach4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: ach4_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: ach4_2");
                    UnlockAchieveReport("ach4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: ach4_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach4_3");
                    ssLogger.Log("UnlockAchieve Expert Racer-Gold, the id is: ach4_3");
                    UnlockAchieveReport("ach4_2");
                    ssLogger.Log("UnlockAchieve Expert Racer-Silver, the id is: ach4_2");
                    UnlockAchieveReport("ach4_1");
                    ssLogger.Log("UnlockAchieve Expert Racer-Bronze, the id is: ach4_1");
                }
                break;
            case 5:
                if (1 == level)
                {
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: ach5_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: ach5_1");
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: ach5_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Gold, the id is: ach5_1");
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Silver, the id is: ach5_1");
                    UnlockAchieveReport("ach5_1");
                    ssLogger.Log("UnlockAchieve Wrecker-Bronze, the id is: ach5_1");
                }
                break;
            // Index 6 ends without a report, the same as in the other tables.
            case 6:
                break;
            // From here the key number is one lower than the index, because index 6 has no key.
            // Index 7 sends ach6_ keys, so level 2 reports ach6_2 and then ach6_1.
            case 7:
                if (1 == level)
                {
                    UnlockAchieveReport("ach6_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: ach6_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach6_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: ach6_2");
                    UnlockAchieveReport("ach6_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: ach6_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach6_3");
                    ssLogger.Log("UnlockAchieve Super Star-Gold, the id is: ach6_3");
                    UnlockAchieveReport("ach6_2");
                    ssLogger.Log("UnlockAchieve Super Star-Silver, the id is: ach6_2");
                    UnlockAchieveReport("ach6_1");
                    ssLogger.Log("UnlockAchieve Super Star-Bronze, the id is: ach6_1");
                }
                break;
            // Index 8 sends ach7_ keys, for example ach7_3, ach7_2 and ach7_1 for level 3.
            case 8:
                if (1 == level)
                {
                    UnlockAchieveReport("ach7_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: ach7_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach7_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: ach7_2");
                    UnlockAchieveReport("ach7_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: ach7_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach7_3");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Gold, the id is: ach7_3");
                    UnlockAchieveReport("ach7_2");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Silver, the id is: ach7_2");
                    UnlockAchieveReport("ach7_1");
                    ssLogger.Log("UnlockAchieve Talent Shooter-Bronze, the id is: ach7_1");
                }
                break;
            // Index 9 sends ach8_ keys, so level 1 reports only ach8_1.
            case 9:
                if (1 == level)
                {
                    UnlockAchieveReport("ach8_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: ach8_1");
                }
                else if (2 == level)
                {
                    UnlockAchieveReport("ach8_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: ach8_2");
                    UnlockAchieveReport("ach8_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: ach8_1");
                }
                else if (3 == level)
                {
                    UnlockAchieveReport("ach8_3");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Gold, the id is: ach8_3");
                    UnlockAchieveReport("ach8_2");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Silver, the id is: ach8_2");
                    UnlockAchieveReport("ach8_1");
                    ssLogger.Log("UnlockAchieve Talent Adventuror-Bronze, the id is: ach8_1");
                }
                break;
            // Indices 10 to 12 end quietly, like index 6.
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            // Indices outside 0 to 12 are only logged, with no report.
            default:
                ssLogger.Log("achievementIndex is out of bound");
                break;
        }
    }
    /// <summary>
    /// Callback for every UnlockAchieveReport call. All calls share this one field, so after a gold
    /// report's three unlocks it holds whichever result arrived last, and earlier codes are lost.
    /// </summary>
    public static void OnAchievementResult(IMResult result)
    {
        // Replaces the whole string, including the initial label text, with a space followed by
        // the result code.
        achievementInfo = " " + result.RetCode;
    }

    /// <summary>
    /// Callback for SetLeaderBoardScore. It stores the result code in the shared leaderBoardInfo
    /// field and logs the new value right away, so this line always shows the code for this result.
    /// </summary>
    public static void OnSetLeaderBoardScoreResult(IMResult result)
    {
        leaderBoardInfo = " " + result.RetCode;
        ssLogger.Log("SetLeaderBoardScore,the leaderBoardResult is: " + leaderBoardInfo);
    }

    /// <summary>
    /// Sends a single unlock request for the given ID string and registers OnAchievementResult as
    /// its callback. Every path in the three OnCheckAchievement tables goes through here.
    /// </summary>
    public static void UnlockAchieveReport(string achievement_id)
    {
        Tencent.iMSDK.IMSDKApi.GameService.UnlockAchieve(achievement_id, new Tencent.iMSDK.GameCallback(OnAchievementResult));
        // Logs achievementInfo as it stands when this line runs. The value reflects this request
        // only if its callback has already run; otherwise it shows an earlier result or the
        // initial label text.
        ssLogger.Log("UnlockAchieve: " + achievement_id + "and the achievementResult is: " + achievementInfo);
    }

    /// <summary>
    /// Passes the leaderboard ID and score to the game service unchanged, with
    /// OnSetLeaderBoardScoreResult as the callback.
    /// </summary>
    public static void SetLeaderBoardScore(string leaderboardId, int score)
    {
        
        Tencent.iMSDK.IMSDKApi.GameService.SetScore(leaderboardId, score, new Tencent.iMSDK.GameCallback(OnSetLeaderBoardScoreResult));
        // Like the unlock log, this prints leaderBoardInfo as it is at this moment. The callback's
        // own log line is the one that always carries this call's result code.
        ssLogger.Log("SetLeaderBoardScore: " + leaderboardId + "and the score is:" + score+" leaderBoardResult is: " + leaderBoardInfo);
    }
}
