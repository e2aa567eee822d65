/*
 * Drives the end-of-race results panel. It reads the server's end-game result in
 * ssGameData.m_SingleEndGameResult and the local counters in GameDataStaticMgr. RebuildWidget
 * hides every step panel, then uses the race mode and level type to open one first panel: the
 * score summary, the star-mode summary, the level clear or fail panel, the elite level panel, or a
 * copy of the prix station prefab. Button handlers such as OnNext1, OnNext2 and OnNextLevel,
 * reached through NGUI button messages or the Escape key in Update, move on to the friend-rank,
 * experience, level-up, chest and boss-map steps. Leaving goes through PressEndGame, which records
 * the target garage UI state and arms a short timer that Update turns into a scene load, while
 * bPressedEnd ignores any further press until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

//---------------------------------
//描述:结束面板
//---------------------------------
public class MenuEndNormal : MenuComponent<MenuEndNormal>
{
	public float CloseTime = 3;
	//-------------------------------------------------
	//StepNormal1：玩家得分
	//-------------------------------------------------
	public GameObject shareBtn;
	public GameObject NextBtn;

	//飞车站点齿轮
	public GameObject m_Station_Gear;

	public GameObject m_NormalEnd_Level_Gear;
	public GameObject m_NormalEnd_LevelUp;

	public GameObject m_Step1ScoreAdd;
	public UIAtlas m_AtlasThing;
	public UIAtlas m_AtlasGemItem;

	public UITexture m_RacerIcon;
	public UILabel m_Score1;
	public UILabel m_Score2;
	public UILabel m_Score3;
	public UILabel m_Score4;
	public GameObject m_TaskLabel;
	public UILabel m_Count1;
	public UILabel m_Count2;
	public UILabel m_TotalScore;
	public UILabel m_TotalScoreDF;
	public UILabel m_DistenceDF;
	/// <summary>
	/// Final score of the race as a signed number. Only ShowStep1 assigns it, on the signed-in,
	/// non-diving-flight path. The share texts, both friend surpass lists and the exceeded-friend
	/// report all read it, so on other paths it keeps its earlier value, which is zero on a fresh
	/// panel.
	/// </summary>
	private long mTotalScore;

	//经验，等级
	public UILabel m_PreLevel;
	public UILabel m_CurLevel;

	/// <summary>
	/// Experience before the race, copied from the result by ShowStep4. NonSerialized and
	/// HideInInspector keep it out of the scene data and the Inspector, so each panel starts at
	/// zero.
	/// </summary>
	[HideInInspector]
	[NonSerialized]
	public ulong mPreExp = 0;

	/// <summary>
	/// Experience after the race, set together with mPreExp. ShowStep4 derives the player level
	/// from this value, not from the earlier one.
	/// </summary>
	[HideInInspector]
	[NonSerialized]
	public ulong mCurExp = 0;

	public GameObject m_BestRecordObj1;
	public GameObject m_BestRecordObj2;
	public GameObject m_BestRecordObj3;
	public GameObject m_BestRecordObj1DF;
	public GameObject m_BestRecordObj2DF;
	public GameObject m_BestRecordObj3DF;
	public GameObject m_Step4Button1;
	public GameObject m_Step4Button2;

	/// <summary>
	/// 经验条指标
	/// </summary>
	public GameObject m_Cursor;
	//-------------------------------------------------
	//StepNormal2：超越排名显示
	//-------------------------------------------------
	public GameObject m_Step1Share;
	public GameObject m_Step1Next;
	public GameObject m_Step2Share;
	/// <summary>
	/// Rank row for the player in step 2; the next three rows hold the passed friends, filled from
	/// the end of the surpass list.
	/// </summary>
	public ItemRank m_Rank1;
	public ItemRank m_Rank2;
	public ItemRank m_Rank3;
	public ItemRank m_Rank4;

	/// <summary>
	/// 步骤1：结束进度1
	/// </summary>
	public GameObject m_Step1;
	public GameObject m_Step1DF;
	public GameObject m_Step1Normal;

	/// <summary>
	/// 飞车结束面板
	/// </summary>
	public GameObject m_Step1PrixStation;

	/// <summary>
	/// 步骤2：超越排名
	/// </summary>
	public GameObject m_Step2;

	/// <summary>
	/// 步骤3：精彩瞬间
	/// </summary>
	public GameObject m_Step3;

	/// <summary>
	/// 步骤4：结束进度2
	/// </summary>
	public GameObject m_Step4;

	/// <summary>
	/// 步骤5：结束进度3
	/// </summary>
	public GameObject m_Step5;

	/// <summary>
	/// 步骤7：地图轨迹
	/// </summary>
	public GameObject m_Step7;

	/// <summary>
	/// 步骤6：精英关卡宝箱奖励
	/// </summary>
	public GameObject m_Step6EliteLevelAward;

	/// <summary>
	/// Red dot on the chest step's gem bag button, shown once the last chest slot is revealed if
	/// gems or the free lottery need attention.
	/// </summary>
	public UISprite m_GemBagRedPoint;
	/// <summary>
	/// Share page created from the MenuEndGameShare resource in Awake. RebuildWidget,
	/// OnOpenSharePage and OnCloseSharePage toggle it, so it must exist before any of them runs.
	/// </summary>
	private GameObject m_StepShare;

	/// <summary>
	/// Serializable so Unity shows and saves the nested array of award objects in the Inspector.
	/// </summary>
	[Serializable]
	public class GemBoxGroup
	{
		public GameObject[] m_Award;
	}

	public GemBoxGroup[] m_Step6Award6;

	/// <summary>
	/// 地图
	/// </summary>
	public GameObject m_Step7Map;

	/// <summary>
	/// Red VIP bonus row of the score summary. It is the first row in the stack that ShowStep1 lays
	/// out, followed by the gem bonus row and the QQ VIP row.
	/// </summary>
	public GameObject m_Step1VIP;

	public GameObject m_Step1GemScoreAdd;

	public GameObject m_Step1QQVIP;

	public GameObject m_Step4VIP;

	public GameObject m_Step4VIPQQ;

	public GameObject m_Step4VIPWo;

	public GameObject m_Step4TaskFinish;

	/// <summary>
	/// Grid holding the step 4 task rows. RefreshTaskList and AddTaskItem create the rows, and
	/// RemoveTask takes them out with an animation.
	/// </summary>
	public UIGrid m_Step4TaskGrid;

	//步骤5
	public UILabel Step5Level;
	public UILabel Step5Gold;

	/// <summary>
	/// Experience bar of step 4. MoveCursor uses its horizontal scale as the bar width when placing
	/// the cursor.
	/// </summary>
	public UIFilledSprite m_Exp;
	public UISprite m_Unit1;
	public UISprite m_Unit2;
	public UISprite m_LevelIcon;

	//添加载具正常速度
	//---------------------
	public GameObject m_VehicleAdd;
	public UILabel m_VehicleAddDisc;
	//---------------------

	//相关参数
	//---------------------
	private ssBaseLevelData m_LevelData = null;
	/// <summary>
	/// Bit flags copied from the result's dwFlag and tested with ssUtil.HasCertainInfo. Each
	/// first-panel method copies them in, and the share handlers and ShowStep4 read whatever was
	/// stored last.
	/// </summary>
	private UInt32 mEndGameFlag = 0;
	/// <summary>
	/// Set by PressEndGame so only the first leave request counts. Update counts pressEndTimer down
	/// while it is set, and InvokeCallEnd clears both after starting the garage load.
	/// </summary>
	private bool bPressedEnd = false;
	private float pressEndTimer = 0f;
	/// <summary>
	/// When true, the score share button is drawn grey and OnOpenSharePage returns at once.
	/// </summary>
	private bool bIsSharedScore = false;
	/// <summary>
	/// Set by OnShare2 on its first use on a supported platform, so later presses return without
	/// sending again.
	/// </summary>
	private bool bIsSharedExcceeded = false;
	/// <summary>
	/// Task rows shown in the step 4 grid, keyed by task id. RefreshTaskList rebuilds the map,
	/// AddTaskItem adds to it, and RemoveTask deletes from it and shows the finished marker when it
	/// becomes empty.
	/// </summary>
	private Dictionary<UInt32, ItemQuest> m_TaskItemList = new Dictionary<UInt32, ItemQuest>();
	/// <summary>
	/// Layout offsets for the level reward slots in ShowStep1Level: an upward shift and a downward
	/// shift for the two-row layout, and the horizontal step per missing slot.
	/// </summary>
	private float f_UpDistance = 55f;
	private float f_DownDistance = 15f;
	private float f_LeftDistance = 65f;
	/// <summary>
	/// Number of reward slots that fit in one row before ShowStep1Level splits them into two rows.
	/// </summary>
	private int SingleMaxNum = 6;

	//关卡结算
	public GameObject m_Step1_Level;
	public GameObject m_LevelSuccess;
	public GameObject m_LevelFail;
	public UILabel m_LabelUpdateEquip;
	public GameObject m_levelStar0;
	public GameObject m_levelStar1;
	public GameObject m_levelStar2;
	public GameObject m_levelStar3;
	public GameObject m_LevelAward;
	public UILabel m_LevelID;
	public UILabel m_LevelName;

	//星级结算
	public GameObject m_Step1_Star;
	public GameObject m_Step1VIP_Star;
	public UILabel m_StarScore;
	public UILabel m_StarGoldNum;
	public GameObject m_StarGoldLabel;
	public GameObject m_StarLevel;
	public GameObject m_StarShowData;
	public GameObject m_StarShare;
	public GameObject m_StarNext;
	public GameObject m_StarBestRecordObj1;
	public GameObject m_StarBestRecordObj2;
	public GameObject m_StarBestRecordObj3;

	//宝箱奖励
	public GameObject m_EliteAwardButtonNext;
	public GameObject m_EliteAwrdButtonGemBag;
	public UILabel m_ChestNum;

	/// <summary>
	/// Cache behind the lazy playerInfo property.
	/// </summary>
	private ssPlayerInfo _playerInfo;

	/// <summary>
	/// Fetches ssPlayerInfo.Instance on first read and returns the cached reference after that.
	/// </summary>
	private ssPlayerInfo playerInfo
	{
		get
		{
			if (_playerInfo == null)
			{
				_playerInfo = ssPlayerInfo.Instance;
			}
			return _playerInfo;
		}
	}

	/// <summary>
	/// Runs before any step is shown. The null check keeps a second Awake from creating another
	/// copy of the share page.
	/// </summary>
	private void Awake()
	{
		if (m_StepShare == null)
		{
			// The copy is parented under this panel and given zero local position and unit scale,
			// so it sits over the panel in NGUI local space instead of keeping its prefab
			// transform.
			m_StepShare = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/MenuEndGameShare")) as GameObject;
			m_StepShare.transform.parent = this.transform;
			m_StepShare.transform.localPosition = Vector3.zero;
			m_StepShare.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Returns from the share page to the first panel this race mode uses. ShowStep1 or
	/// ShowStep1Star rebuilds its labels from the result before the share page is hidden.
	/// </summary>
	public void OnCloseSharePage()
	{
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION)
		{
			ShowStep1Star();
		}
		else
		{
			ShowStep1();
		}
		m_StepShare.SetActiveRecursively(false);
	}

	/// <summary>
	/// Sends the score to a friend. With the NEW_RANK flag it uses the record-surpass tip type,
	/// otherwise the plain score share type. Both types take their title and content from the
	/// profile's share data for that type, put mTotalScore into the content's {0} slot, and attach
	/// the image at ShareScoreController.mSavedFilePath.
	/// </summary>
	public void OnShareToFriend()
	{
		if (ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.NEW_RANK))
		{
			// The enum goes through int into a UInt32 for the profile lookups and is cast back to
			// the enum for the share call.
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_RECORD_SURPASS;
			Share.ShareToFriend((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);		
		}
		else
		{
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_SHARE;
			Share.ShareToFriend((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);
		}
	}

	/// <summary>
	/// Same type choice and text as OnShareToFriend, but posted through Share.ShareToTimeline.
	/// </summary>
	public void OnShareToAll()
	{
		if (ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.NEW_RANK))
		{
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_RECORD_SURPASS;
			Share.ShareToTimeline((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);
		}
		else
		{
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_SHARE;
			Share.ShareToTimeline((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);
		}
	}

	/// <summary>
	/// Same share type rule and the same timeline call as OnShareToAll.
	/// </summary>
	public void OnShareFB()
	{
		if (ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.NEW_RANK))
		{
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_RECORD_SURPASS;
			Share.ShareToTimeline((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);
		}
		else
		{
			UInt32 type = (int)Protocol.ENMOPENPLATTIPSTYPE.SCORE_SHARE;
			Share.ShareToTimeline((Protocol.ENMOPENPLATTIPSTYPE)type,
				ssPlayerProfile.Instance.GetShareDataTitle(type),
				string.Format(ssPlayerProfile.Instance.GetShareDataContent(type), mTotalScore.ToString()),
				ShareScoreController.mSavedFilePath);
		}
	}

	//curStep=1:
	public override void RebuildWidget()
	{
	
		//显示步骤1
		m_Step1.SetActiveRecursively(false);
		// Every step panel starts hidden, along with the share page and the level, star and chest
		// panels, so only the first panel chosen below shows.
		m_StepShare.SetActiveRecursively(false);
		m_Step2.SetActiveRecursively(false);
		m_Step3.SetActiveRecursively(false);
		m_Step4.SetActiveRecursively(false);
		m_Step5.SetActiveRecursively(false);
		m_Step7.SetActiveRecursively(false);
		m_Step1_Level.SetActiveRecursively(false);
		m_Step1_Star.SetActiveRecursively(false);
		m_Step6EliteLevelAward.SetActiveRecursively(false);

        // The single-race result from the server that every step reads.
        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
        // A race entered from the power raid clears the raid challenge marker here. ShowStep4 and
        // ShowStep5 later relabel the again button as the way back to the raid when the same flag
        // is set.
        bool isChallengeInRaid = ssUtil.HasCertainInfo(gameResult.dwFlag,Protocol.ENMENDGAMEFLAG.IN_POWER_RAID);
		if ( isChallengeInRaid )
		{
			MenuMotorcadeRaid.isChallengeInRaid = false;
		}

		//飞车
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.STATION && ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
		{
			// Prix races in station mode use a separate prefab. A fresh copy is parented under
			// this panel and asked to fill itself through a Refresh message, and none of this
			// class's step panels are turned on.
			GameObject item = UnityEngine.Object.Instantiate(m_Step1PrixStation) as GameObject;
			item.transform.parent = this.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.SendMessage("Refresh");
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.STATION)
		{
			// Normal station levels get the level clear or fail panel; every other level type
			// takes the elite path.
			if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				ShowStep1Level();
			}
			else
			{
				// ShowStep1LevelElict reads the selected level's title from this level data, so it
				// is fetched before the call.
				m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
				ShowStep1LevelElict();
			}

		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION)
		{
			// Star station races use their own summary with a star rating and awards.
			ShowStep1Star();
		}
        else
        {
            // Every other race mode uses the general score summary.
            ShowStep1();
        }



        // The gear and level-up decorations and the score-add marker are hidden after the first
        // panel is built. ShowStep4 and ShowStep5 hide the gear and level-up objects again.
        m_Station_Gear.SetActive(false);
        m_NormalEnd_Level_Gear.SetActive(false);
        m_NormalEnd_LevelUp.SetActive(false);
        m_Step1ScoreAdd.SetActive(false);
	}

	/// <summary>
	/// Called from ShowStep1 on the signed-in, non-relay path; it only starts the player info
	/// request.
	/// </summary>
	public void OnReportAchievement()
	{
		RequestGetPlayerInfo();
	}

	public void RequestGetPlayerInfo()
	{
		// Asks for the player's own visible info by UID, with the reply going to
		// ResponseGetPlayerInfo.
		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.GET_PLAYER_VISIBLE_INFO);
		Protocol.CSReqGetPlayerVisibleInfoPara para = msg.stMsgPara.stReqGetPlayerVisibleInfoPara;
		para.dwUID = ssPlayerInfo.ID;
		Network.Instance.SendCSMsg(ref msg, ResponseGetPlayerInfo, null);
	}
	/// <summary>
	/// Last visible info received, which holds the achievement array used for reporting.
	/// </summary>
	Protocol.PlayerVisibleBaseInfo m_PlayerInfo;

	/// <summary>
	/// A network failure goes to the default error handler, and a reply whose result info is not
	/// successful is dropped. On success, if Google Play is logged in and achievement reporting is
	/// open, each achievement level is passed on with its array index. GameDataStaticMgr.Score is
	/// then posted to the leaderboard as an int. Any exception in that reporting is logged and not
	/// rethrown.
	/// </summary>
	private void ResponseGetPlayerInfo(CSMsgResult result, Protocol.CSMsg msg)
	{
		if (result == CSMsgResult.Normal)
		{
			Protocol.CSResGetPlayerVisibleInfoPara resPara = msg.stMsgPara.stResGetPlayerVisibleInfoPara;
			if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
			{
				ssLogger.LogWarning("Start to Report Achievement……");
				m_PlayerInfo = msg.stMsgPara.stResGetPlayerVisibleInfoPara.stInfo;
				ssLogger.LogWarning("m_PlayerInfo is:" + m_PlayerInfo);
				ssLogger.LogWarning("ssGame.isGooglePlayHasLogined is:" + ssGame.isGooglePlayHasLogined);
				ssLogger.LogWarning("ssGame.isReportAchievementOpen is:" + ssGame.isReportAchievementOpen);
				if (ssGame.isGooglePlayHasLogined && ssGame.isReportAchievementOpen)
				{
					try
					{
							ssLogger.LogWarning("m_PlayerInfo is:" + m_PlayerInfo);
							if (m_PlayerInfo != null)
							{
								// The loop index passed along is the achievement's position in
								// astInfo, sent together with its level.
								for (UInt16 i = 0; i < m_PlayerInfo.stAchievementArray.wNum; i++)
								{
									Protocol.AchievementInfo ai = m_PlayerInfo.stAchievementArray.astInfo[i];
									ssLogger.LogWarning("OnCheckAchievementGooglePlay ai.bLevel is:" + ai.bLevel + "and Index is: " + i);
									MenuMedal.OnCheckAchievementGooglePlayLanmeza(ai.bLevel, i);
								}
								ssLogger.LogWarning("SetLeaderBoardScore: " + MenuMedal.LeaderBoardLanmezaKeyString);
								MenuMedal.SetLeaderBoardScore(MenuMedal.LeaderBoardLanmezaKeyString, (int)GameDataStaticMgr.Score);
							}
					}
					catch (Exception ex)
					{
						ssLogger.LogWarning("OnCheckAchievement error:" + ex.ToString());
					}
				}
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}

	//显示步骤1
	private void ShowStep1()
	{
		// Builds the general score summary. Diving flight uses the DF sub-panel and hides the
		// normal one; every other mode hides the DF sub-panel.
		m_Step1.SetActiveRecursively(true);
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_DIVING_FLIGHT)
		{
			m_Step1Normal.SetActiveRecursively(false);
		}
		else
		{
			m_Step1DF.SetActiveRecursively(false);
		}
		// Both buttons must exist as children of m_Step1. Find returns null for a missing child,
		// and reading gameObject from it then throws.
		GameObject btn1 = m_Step1.transform.Find("ButtonNormal").gameObject;
		GameObject btn2 = m_Step1.transform.Find("ButtonBackToLogin").gameObject;
		// Guests get the back-to-login button instead of Next and no bonus rows. Their labels are
		// filled from the local GameDataStaticMgr counters rather than from the server result, and
		// mTotalScore and mEndGameFlag are not updated on this path.
		if (ssGame.m_IsGuest)
		{
			btn1.SetActiveRecursively(false);
			btn2.SetActiveRecursively(true);
			m_VehicleAdd.SetActiveRecursively(false);
			m_Step1VIP.SetActiveRecursively(false);
			m_Step1GemScoreAdd.SetActiveRecursively(false);
			m_Step1QQVIP.SetActive(false);
			m_Step1Normal.transform.FindChild("Relay").gameObject.SetActiveRecursively(false);
			// Index 3 shows only the fourth mission text entry, the same one the signed-in path
			// uses when no task bonus applies.
			setMissionText(3);
			m_TotalScore.text = string.Format("{0}", GameDataStaticMgr.Score);
			m_Score1.text = GameDataStaticMgr.TotalCoinCount.ToString();
			m_Score2.text = string.Format("{0}", GameDataStaticMgr.PassedCheckPointScore);
			m_Score3.text = string.Format("{0}", GameDataStaticMgr.TotalChaScore);
			m_Count1.text = GameDataStaticMgr.PassedCheckPointNum.ToString();
			m_Count2.text = GameDataStaticMgr.TotalChaCount.ToString();

            // The racer icon is loaded from Resources at UI/RacerIcon/ plus the id, so racer 12
            // loads UI/RacerIcon/12. A racer id of 0 hides the icon instead.
            if ( null != m_RacerIcon )
            {
                if (ssPlayerInfo.CurRacerID > 0)
                {
                    m_RacerIcon.mainTexture = Resources.Load("UI/RacerIcon/" + ssPlayerInfo.CurRacerID.ToString()) as Texture;
                }
                else
                {
                    m_RacerIcon.gameObject.SetActiveRecursively(false);
                }
            }
		}
		else
		{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(false);

			ssLogger.LogWarning("GameDataStaticMgr.Score is:" + GameDataStaticMgr.Score);

			Protocol.PlayerBaseInfo player = ssPlayerInfo.m_SelfPlayerBaseInfo;

            Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

			// Stored so the share handlers and ShowStep4 see this race's flags.
			mEndGameFlag = gameResult.dwFlag;
			bool is1stNewRecord;
			bool is12ndNewRecord;
			//联机飞车模式

			if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
			{
				// Relay races treat a world record as the first tier and a personal record as the
				// second; other modes use NEW_RANK and ACHIEVEMENT.
				is1stNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.PVP_WORLDRECORD);
				is12ndNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.SELF_RECORD);
			}
			else
			{
				is1stNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.NEW_RANK);
				is12ndNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.ACHIEVEMENT);
			}
			//是否显示增加时速
			m_VehicleAdd.SetActiveRecursively(false);
            // The speed bonus row needs an activity entry for the current vehicle. Its text uses
            // the key VehicleSkillEnd followed by the first skill id, formatted with the first
            // skill parameter, so skill id 5 reads the key VehicleSkillEnd5.
            var skillInfo = ssVehicleActivityData.GetVehicleActivityInfo(ssPlayerInfo.CurVehicleID);
			if (skillInfo != null)
			{
				uint endTime = (uint)(skillInfo.m_EndTime - ssUtil.GetCurrentServerTime());
				if (endTime > 0)
				{
					m_VehicleAdd.SetActiveRecursively(true);
					m_VehicleAddDisc.text = string.Format(Localization.instance.Get("VehicleSkillEnd" + skillInfo.m_SkillID[0].ToString()), skillInfo.m_SkillPara[0]);
				}
			}

			// Gold comes from the server result. The total is formatted by ssUtil.FmtNum and
			// written to both the normal and the DF labels.
			m_Score1.text = string.Format("{0}", gameResult.dwFinalGold);
            m_TotalScore.text = ssUtil.FmtNum((long)gameResult.ullEnlareFinalScore);
            m_TotalScoreDF.text = ssUtil.FmtNum((long)gameResult.ullEnlareFinalScore);

			if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_DIVING_FLIGHT)
			{
				// The distance is shown with no decimals plus an m, so 1234.6 becomes 1235m.
				m_DistenceDF.text = ssGameWorld.Instance.fCurDistance.ToString("f0") + "m";
				// Exactly one of the three badges stays on. The first shows when the first-tier
				// flag is set, even if the second is set too; the second shows when only it is
				// set; the third shows when neither is.
				if (!is1stNewRecord && !is12ndNewRecord)
				{
					m_BestRecordObj1DF.SetActiveRecursively(false);
					m_BestRecordObj2DF.SetActiveRecursively(false);
					m_BestRecordObj3DF.SetActiveRecursively(true);
				}
				else if (is1stNewRecord)
				{
					m_BestRecordObj1DF.SetActiveRecursively(true);
					m_BestRecordObj2DF.SetActiveRecursively(false);
					m_BestRecordObj3DF.SetActiveRecursively(false);
				}
				else if (is12ndNewRecord)
				{
					m_BestRecordObj1DF.SetActiveRecursively(false);
					m_BestRecordObj2DF.SetActiveRecursively(true);
					m_BestRecordObj3DF.SetActiveRecursively(false);
				}
			}
			else
			{
                if ( null != m_RacerIcon )
                {
                    if (ssPlayerInfo.CurRacerID > 0)
                    {
                        m_RacerIcon.mainTexture = Resources.Load("UI/RacerIcon/" + ssPlayerInfo.CurRacerID.ToString()) as Texture;
                    }
                    else
                    {
                        m_RacerIcon.gameObject.SetActiveRecursively(false);
                    }
                }
					
				// Kept for the share texts, the friend rank step and the exceeded-friend report.
				mTotalScore = (long)gameResult.ullEnlareFinalScore;
                if (!is1stNewRecord && !is12ndNewRecord)
				{
					m_BestRecordObj1.SetActiveRecursively(false);
					m_BestRecordObj2.SetActiveRecursively(false);
					m_BestRecordObj3.SetActiveRecursively(true);
				}
				else if (is1stNewRecord)
				{
					m_BestRecordObj1.SetActiveRecursively(true);
					m_BestRecordObj2.SetActiveRecursively(false);
					m_BestRecordObj3.SetActiveRecursively(false);
				}
				else if (is12ndNewRecord)
				{
					m_BestRecordObj1.SetActiveRecursively(false);
					m_BestRecordObj2.SetActiveRecursively(true);
					m_BestRecordObj3.SetActiveRecursively(false);
				}
				//------------------------
				//显示联机竞速结算
				//------------------------
				if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
				{
					// Relay: the normal block is hidden and the relay block is filled instead.
					m_Step1Normal.transform.FindChild("Normal").gameObject.SetActiveRecursively(false);

					GameObject Relay = m_Step1Normal.transform.FindChild("Relay").gameObject;
					GameObject TeamLayout=null;
					// More than two vehicles use the four-car layout, otherwise the two-car one.
					// Both layouts are first hidden recursively, so the SetActive call below turns
					// on only the chosen root, and each slot stays off until RefreshCarSlot
					// activates it. For example, three vehicles fill Car_01 to Car_03 of Car_4 and
					// leave its fourth slot hidden.
					if (gameResult.bRMVehicleNum > 2)
					{
						TeamLayout = Relay.transform.FindChild("Car_4").gameObject;
						Relay.transform.FindChild("Car_2").gameObject.SetActiveRecursively(false);
						Relay.transform.FindChild("Car_4").gameObject.SetActiveRecursively(false);
					}
					else
					{
						TeamLayout = Relay.transform.FindChild("Car_2").gameObject;
						Relay.transform.FindChild("Car_4").gameObject.SetActiveRecursively(false);
						Relay.transform.FindChild("Car_2").gameObject.SetActiveRecursively(false);
					}
					TeamLayout.SetActive(true);
					// Slots are named Car_01 onward and fed result index i-1. The loop stops at
					// the smaller of MAX_SLOT_NUM and the reported vehicle count.
					for (uint i = 1; i <= ssVehicleRelayData.MAX_SLOT_NUM && i <= gameResult.bRMVehicleNum; i++)
					{
						Transform carSlot = TeamLayout.transform.Find("Car_0" + i.ToString());						
						RefreshCarSlot(carSlot, i-1);
					}

					// These three labels must exist under the relay block.
					UILabel Count3 = Relay.transform.Find("Count3").GetComponent<UILabel>();
					UILabel Count2 = Relay.transform.Find("Count2").GetComponent<UILabel>();
					UILabel Count1 = Relay.transform.Find("Count1").GetComponent<UILabel>();

					// Count3 shows perfect combos, Count1 checkpoints passed and Count2
					// challenges.
					Count3.text = RelayModeManager.TotalPerfectComboNum.Value.ToString();
					Count1.text = GameDataStaticMgr.PassedCheckPointNum.ToString();
					Count2.text = GameDataStaticMgr.TotalChaCount.ToString();
				}
				else
				{
					// Non-relay: the task bonus label stays hidden unless one of the branches
					// below fills it.
					m_Step1Normal.transform.FindChild("Relay").gameObject.SetActiveRecursively(false);
					m_Score4.gameObject.SetActiveRecursively(false);
					// Multiplayer mech mode shows no task text: index -1 matches no entry, so
					// setMissionText hides them all.
					if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_MULTI)
					{
						if (m_TaskLabel)
						{
							m_TaskLabel.SetActiveRecursively(false);
						}
						setMissionText(-1);
					}
					else if (gameResult.dwSingleGameTaskBonusGold > 0)
					{
						// Only one bonus is shown, checked in the order gold, score ratio, exp
						// ratio, so a score ratio of 20 reads 20%. Indexes 0, 1 and 2 pick the
						// matching mission text, and 3 is used when there is no bonus.
						setMissionText(0);
						m_Score4.text = string.Format("{0}", gameResult.dwSingleGameTaskBonusGold.ToString());
						m_Score4.gameObject.SetActiveRecursively(true);
					}
					else if (gameResult.bSingleGameTaskBonusScoreRatio > 0)
					{
						setMissionText(1);
						m_Score4.text = string.Format("{0}%", gameResult.bSingleGameTaskBonusScoreRatio.ToString());
						m_Score4.gameObject.SetActiveRecursively(true);
					}
					else if (gameResult.bSingleGameTaskBonusExpRatio > 0)
					{
						setMissionText(2);
						m_Score4.text = string.Format("{0}%", gameResult.bSingleGameTaskBonusExpRatio.ToString());
						m_Score4.gameObject.SetActiveRecursively(true);
					}
					else
					{
						setMissionText(3);
					}

					m_Score3.text = string.Format("{0}", GameDataStaticMgr.TotalChaScore);
					m_Score2.text = string.Format("{0}", GameDataStaticMgr.PassedCheckPointScore);
					m_Count1.text = GameDataStaticMgr.PassedCheckPointNum.ToString();

					m_Count2.text = GameDataStaticMgr.TotalChaCount.ToString();

                    // The share button is hidden here and Next is moved to x 0 so it sits centred.
                    shareBtn.SetActive(false);
                    NextBtn.transform.localPosition = new Vector3(0, NextBtn.transform.localPosition.y, NextBtn.transform.localPosition.z);

					//1次上传勋章列表
					ssLogger.LogWarning("Start to Report Achievement…… OnReportAchievement……");
					// Achievement and leaderboard reporting starts only from this signed-in,
					// non-relay path.
					OnReportAchievement();
				}
			}

			// Bonus rows stack downward from the VIP row's position. Each row that is shown takes
			// the current position and moves it 70 units down, so with the VIP, gem and QQ rows
			// all shown they sit at y, y-70 and y-140. Without the VIP row, the gem row takes y.
			Vector3 localPositon = m_Step1VIP.transform.localPosition;
			float vipOfset = -70f;
			//有VIP
			if (ssVipData.m_VipLevel > 0)
			{
				// Both VIP labels use the RedVip_Exp format with the award value in its {0} slot.
				m_Step1VIP.transform.FindChild("Gold").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bVipGoldAward);
				m_Step1VIP.transform.FindChild("Score").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bVipScoreAward);
				m_Step1VIP.transform.localPosition = localPositon;
				localPositon.y += vipOfset;
			}
			else
			{
				m_Step1VIP.SetActiveRecursively(false);
			}

			//宝石加成激活
			bool bHasVehicle = false;
			// A relay race counts if any raced vehicle is not an assist car and is in the player's
			// vehicle list; other modes check only the current vehicle.
			if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
			{				
				for (uint i = 1; i <= ssVehicleRelayData.MAX_SLOT_NUM && i <= gameResult.bRMVehicleNum; i++)
				{
					uint vehicleID = gameResult.astRMEachVehicleResInfo[i - 1].dwVehicleID;
                    if (!ssVehicleRelayData.IsAssistCar(vehicleID) && ssVehicleData.m_VehicleList.ContainsKey(vehicleID)
                        && ssVehicleData.m_VehicleList[vehicleID] != null)
					{
						bHasVehicle = true;
						break;
					}
				}
			}
			else
			{
				if (ssVehicleData.m_VehicleList.ContainsKey(ssPlayerInfo.CurVehicleID)
					&& ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID] != null)
				{
					bHasVehicle = true;
				}
			}
			if (bHasVehicle)
			{
				//显示加成
				SSRes.CombatValueCfg[] combatCfgs = ssPlayerProfile.Instance.GetJewelCombatValueCfgByCombatValue(GemsDataManager.Instance.CurrentCombatValue);
				// Only the first matching combat config is used, and its score ratio is shown
				// scaled by 0.1, so 150 reads 15%. An empty array leaves the label text unchanged,
				// although the row still shows.
				if (combatCfgs.Length > 0)
				{
					m_Step1GemScoreAdd.transform.FindChild("Gold").GetComponent<UILabel>().text = ((float)combatCfgs[0].dwScoreRatio * 0.1f).ToString() + "%";
				}
				m_Step1GemScoreAdd.transform.localPosition = localPositon;
				localPositon.y += vipOfset;
			}
			else
			{
				m_Step1GemScoreAdd.SetActiveRecursively(false);
			}

			// The QQ VIP row shows only when its close tag is off and the result carries the
			// normal or super QQ VIP flag. The super flag wins for both the icon sprite and the
			// text key.
			bool QQVipClosed = ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.QQVIP);
            m_Step1QQVIP.SetActive(false);
            if (!QQVipClosed)
            {
                bool normal = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.QQVIP);
                bool super = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.SUPER_QQVIP);
                //是QQVIP会员
                if (normal || super)
                {
                    m_Step1QQVIP.SetActive(true);
                    m_Step1QQVIP.transform.localPosition = localPositon;
                    localPositon.y += vipOfset;
                    m_Step1QQVIP.transform.FindChild("VIP1").GetComponent<UISprite>().spriteName = super ? "VipIcon_S" : "VipIcon";
                    string text = super ? "SuperQQVipScoreAdd" : "QQVipScoreAdd";
                    m_Step1QQVIP.transform.FindChild("Score").GetComponent<UILabel>().text = Localization.instance.Get(text);
                }
            }
		}
	}

	/// <summary>
	/// Fills one relay car slot from result entry key. A vehicle id of 0 hides the score, icon and
	/// class; an id missing from the profile's vehicle data leaves the slot's contents as they
	/// were.
	/// </summary>
	void RefreshCarSlot(Transform trans, uint key)
	{
		trans.gameObject.SetActiveRecursively(true);
		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

		UILabel Score = trans.Find("Score").GetComponent<UILabel>();
		UITexture carIcon = trans.Find("Icon/CarIcon").GetComponent<UITexture>();
		UISprite carClass = trans.Find("Class").GetComponent<UISprite>();

		uint VId = gameResult.astRMEachVehicleResInfo[key].dwVehicleID;
		if (VId > 0)
		{
			if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(VId))
			{
				SSRes.VehicleParam vp = ssPlayerProfile.Instance.m_VehicleData[VId];

				Score.text = gameResult.astRMEachVehicleResInfo[key].dwScore.ToString();
				// The icon loads from UI/CarIconPic/ plus the id, and the class sprite is Class
				// followed by the rate, so rate 3 uses Class3.
				carIcon.mainTexture = Resources.Load("UI/CarIconPic/" + VId.ToString()) as Texture;
				UInt32 rate = (byte)vp.chRate;
				Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)vp.bVehicleType;
				carClass.spriteName = "Class" + rate.ToString();
			}
		}
		else
		{
			Score.gameObject.SetActiveRecursively(false);
			carIcon.gameObject.SetActiveRecursively(false);
			carClass.gameObject.SetActiveRecursively(false);
		}
	}


	/// <summary>
	/// Share appears only when the flags show an old rank or a rank rise and the live score share
	/// close tag is off. Without it, Next moves to x 0. With it, the button sprite is grey once
	/// bIsSharedScore is set and blue before that.
	/// </summary>
	private void ShowSharedScoreButton(GameObject ShareButton, GameObject NextButton)
	{
		bool isShare = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.OLD_RANK)
			|| ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.RANK_UP);
		isShare = isShare && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.LIVE_SCORE_SHARE);
		ShareButton.SetActiveRecursively(isShare);
		if (!isShare)
		{
			NextButton.transform.localPosition = new Vector3(0f, NextButton.transform.localPosition.y, 0f);
		}
		if (isShare)
		{
			if (bIsSharedScore)
			{
				ShareButton.GetComponentInChildren<UISlicedSprite>().spriteName = "ButtonCommonGrey";
			}
			else
			{
				ShareButton.GetComponentInChildren<UISlicedSprite>().spriteName = "ButtonCommonBlue";
			}
		}
	}

	//星际飞船
	private void ShowStep1Star()
	{
		// Builds the star station summary: score, star rating, three stat rows, awards, share
		// button, record badges and VIP row. It reads the same NEW_RANK and ACHIEVEMENT flags as
		// ShowStep1 and does not set mTotalScore.
		m_Step1_Star.SetActiveRecursively(true);
        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		mEndGameFlag = gameResult.dwFlag;
		bool is1stNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.NEW_RANK);
		bool is12ndNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.ACHIEVEMENT);

        // The score is shown unformatted, without ssUtil.FmtNum.
        m_StarScore.text = gameResult.ullEnlareFinalScore.ToString();

		//星级计算过程
		{
            // The star area is hidden first and turned back on only if a child named Starlevel
            // plus the rating exists, for example Starlevel2 for two stars. A rating with no such
            // child leaves the whole area hidden.
            m_StarLevel.SetActiveRecursively(false);
            Int32 level = gameResult.bStarRate;
			Transform mode = m_StarLevel.transform.Find("Starlevel" + level);
			if (mode)
			{
				m_StarLevel.SetActive(true);
				mode.gameObject.SetActiveRecursively(true);
			}
		}

		// RefreshStarAward sets bNeedShowAwardInStarMode, which OnNext1 reads later.
		RefreshStarData();
		RefreshStarAward();

		ShowSharedScoreButton(m_StarShare, m_StarNext);

		if (!is1stNewRecord && !is12ndNewRecord)
		{
			m_StarBestRecordObj1.SetActiveRecursively(false);
			m_StarBestRecordObj2.SetActiveRecursively(false);
			m_StarBestRecordObj3.SetActiveRecursively(true);
		}
		else if (is1stNewRecord)
		{
			m_StarBestRecordObj1.SetActiveRecursively(true);
			m_StarBestRecordObj2.SetActiveRecursively(false);
			m_StarBestRecordObj3.SetActiveRecursively(false);
		}
		else if (is12ndNewRecord)
		{
			m_StarBestRecordObj1.SetActiveRecursively(false);
			m_StarBestRecordObj2.SetActiveRecursively(true);
			m_StarBestRecordObj3.SetActiveRecursively(false);
		}
		//有VIP
		if (ssVipData.m_VipLevel > 0)
		{
			// Same VIP award text as in ShowStep1, written to the star panel's own VIP row.
			m_Step1VIP_Star.transform.FindChild("Gold").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bVipGoldAward);
			m_Step1VIP_Star.transform.FindChild("Score").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bVipScoreAward);
		}
		else
		{
			m_Step1VIP_Star.SetActiveRecursively(false);
		}
	}


	/// <summary>
	/// 步骤1 刷新结算数据展示
	/// </summary>
	private void RefreshStarData()
	{
		// The score type defaults to combo and is taken from the station start parameters when
		// they exist. Each of the three rows DataN gets the localized caption
		// StarDataShow_<type>_<N>, such as StarDataShow_STAR_COMBO_1, and the Nth value from
		// GetStarData. Missing rows are skipped.
		Protocol.ENMSTARSCORETYPE starGameMode = Protocol.ENMSTARSCORETYPE.STAR_COMBO;
		if (ssPlayerInfo.Instance.StartGameDataParam != null && ssPlayerInfo.Instance.StartGameDataParam.bHasStationStartParam > 0)
		{
			starGameMode = (Protocol.ENMSTARSCORETYPE)(int)ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg.dwScoreType;
		}
		int[] starData = new int[3];
		GetStarData(starGameMode, ref starData);
		for (int i = 1; i <= 3; i++)
		{
			Transform dataTrans = m_StarShowData.transform.Find("Data" + i);
			if (dataTrans)
			{
				string labelName = "MenuEndNormal_Data" + i + "_Str";
				dataTrans.Find(labelName).GetComponent<UILabel>().text = (Localization.instance.Get("StarDataShow_" + starGameMode + "_" + i));
				dataTrans.Find("Num").GetComponent<UILabel>().text = (starData[i - 1].ToString());
			}
		}
	}

	private void GetStarData(Protocol.ENMSTARSCORETYPE StarGameMode, ref int[] Data)
	{
		// Combo mode shows the max combo challenge count, the real combo count and the top speed.
		// NOS mode shows the carried count in the first row instead. Speed is multiplied by 3.6
		// and truncated, so 50.5 gives 181. Any other type fills zeros.
		switch (StarGameMode)
		{
			case Protocol.ENMSTARSCORETYPE.STAR_COMBO:
				{
					Data[0] = GameDataStaticMgr.MaxComboChaCount;
					Data[1] = GameDataStaticMgr.RealComboCount;
					Data[2] = ((Int32)(GameDataStaticMgr.fTotalMaxSpeed * 3.6));
				}
				break;
			case Protocol.ENMSTARSCORETYPE.STAR_NOS:
				{
					Data[0] = ssPlayerVehicle.Instance.CarryNo2Num.Value;
					Data[1] = GameDataStaticMgr.RealComboCount;
					Data[2] = ((Int32)(GameDataStaticMgr.fTotalMaxSpeed * 3.6));
				}
				break;
			default:
				Data[0] = 0;
				Data[1] = 0;
				Data[2] = 0;
				break;
		}
	}

	/// <summary>
	/// True when star mode awards need the chest step instead of the inline gold label.
	/// </summary>
	bool bNeedShowAwardInStarMode = false;
	private void RefreshStarAward()
	{
		// Reset first so a value from an earlier race does not carry over.
		bNeedShowAwardInStarMode = false;

        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		if (gameResult != null)
		{
			m_StarGoldLabel.SetActiveRecursively(false);
			// A single jewel box with no fragment box and content type 1 is shown inline as its
			// gold amount. Any other non-empty mix of boxes leaves the label hidden and sends
			// OnNext1 to the chest step.
			if (gameResult.bJewelStoneBoxNum == 1
				&& gameResult.bVehicleFragBoxNum == 0
				&& gameResult.astJewelStoneBoxAward[0].bContentType == 1)
			{
				m_StarGoldLabel.SetActiveRecursively(true);
				m_StarGoldNum.text = gameResult.astJewelStoneBoxAward[0].stContent.dwGoldNum.ToString();
			}
			else if (gameResult.bJewelStoneBoxNum > 0 || gameResult.bVehicleFragBoxNum > 0)
			{
				bNeedShowAwardInStarMode = true;
			}
		}
	}

	private void AddDebugAwardInfo()
	{
	}

	private void ShowStep1Level()
	{
		// Builds the normal level panel. A win shows the level number, stars, gem bag dot and
		// reward slots; a loss shows the goals, a fail button and a fail tip.
		m_Step1_Level.SetActiveRecursively(true);

		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

		mEndGameFlag = gameResult.dwFlag;
		bool isWin = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.STATION_SUCCESS);
		//成功
		if (isWin)
		{
			m_LevelFail.SetActiveRecursively(false);
			//关卡属性
			Protocol.SingleStationGameCfg cfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
			if (cfg != null)
			{
				// Station ids count from 0 in the config and from 1 on screen, so id 4 shows 5.
				m_LevelID.text = (cfg.dwStationID + 1).ToString();
			}
			m_levelStar0.SetActiveRecursively(false);
			m_levelStar1.SetActiveRecursively(false);
			m_levelStar2.SetActiveRecursively(false);
			m_levelStar3.SetActiveRecursively(false);

            // Start rate 1 and 2 show the matching star object, any higher value shows the third,
            // and 0 shows none of them. m_levelStar0 is turned on afterwards on every win.
            if (ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.bStartRateID > 0)
            {
                if (ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.bStartRateID == 1)
                {
                    m_levelStar1.SetActiveRecursively(true);
                }
                else if (ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.bStartRateID == 2)
                {
                    m_levelStar2.SetActiveRecursively(true);
                }
                else
                {
                    m_levelStar3.SetActiveRecursively(true);
                }
            }

            // Clearing the latest unlocked station sets the first-pass flag for the level select
            // menu.
            if (cfg.dwStationID == ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID)
            {
                MenuSelectLevel.m_FirstPassCommonLevel = true;
            }
			

			m_levelStar0.SetActiveRecursively(true);

			GameObject m_JewelBag = m_LevelSuccess.transform.Find("ButtonGemBag").gameObject;
			if (m_JewelBag != null)
			{
				UISprite gemRedSprite = m_JewelBag.transform.Find("BG").gameObject.GetComponent<UISprite>();
				// The dot shows when the gem manager reports one or when server time has passed
				// the free jewel lottery time.
				if (GemsDataManager.Instance.IsEnableRedPoint() || ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
				{
					gemRedSprite.gameObject.SetActiveRecursively(true);
				}
				else
				{
					gemRedSprite.gameObject.SetActiveRecursively(false);
				}
			}

			Protocol.SingleRateCfg rateCfg = cfg.stRateCfg;

			mEndGameFlag = gameResult.dwFlag;
			bool is1stNewRecord = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.STATION_FIRST_SUCCESS);

			int totalNum;

			Transform transAward = m_LevelSuccess.transform.Find("Award1");

			// Reward slots Award1 to Award12 sit under the Award1 object and are filled in order:
			// first-reach awards, clear awards, jewel boxes, then sweep tickets unless sweep is
			// closed. The rest are hidden. For example, 2 first-reach, 3 clear, 1 jewel and 1
			// sweep ticket use slots 1-2, 3-5, 6 and 7, and hide 8 to 12.
			if (is1stNewRecord)
			{
				totalNum = rateCfg.stFirstReachAwards.bAwardNum
					+ rateCfg.stClearAwards.bAwardNum
					+ gameResult.bJewelStoneBoxNum;

				int endIndex = rateCfg.stFirstReachAwards.bAwardNum + rateCfg.stClearAwards.bAwardNum;
				RefreshFirstReachLevelAward(transAward, rateCfg);
				RefreshClearLevelAward(rateCfg.stFirstReachAwards.bAwardNum, endIndex, transAward, rateCfg);
				RefreshJewelLevelAward(endIndex, endIndex + gameResult.bJewelStoneBoxNum, transAward, gameResult);
				//显示梦幻扫荡券
				if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.SWEEP))
				{
					totalNum += gameResult.bSweepTicketBoxNum;
					// The end index of 12 caps the sweep tickets at the last slot.
					RefreshSweepTicketAward(endIndex + gameResult.bJewelStoneBoxNum, 12, transAward, gameResult);
				}

				for (int i = totalNum + 1; i <= 12; i++)
				{
					string awardName = "Award" + i;
					transAward.Find(awardName).gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				// Repeat clears skip the first-reach awards, so the clear awards start at slot 1.
				totalNum = rateCfg.stClearAwards.bAwardNum + gameResult.bJewelStoneBoxNum;

				RefreshClearLevelAward(0, rateCfg.stClearAwards.bAwardNum, transAward, rateCfg);
				RefreshJewelLevelAward(rateCfg.stClearAwards.bAwardNum, rateCfg.stClearAwards.bAwardNum + gameResult.bJewelStoneBoxNum, transAward, gameResult);

				//显示梦幻扫荡券
				if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.SWEEP))
				{
					totalNum += gameResult.bSweepTicketBoxNum;
					RefreshSweepTicketAward(rateCfg.stClearAwards.bAwardNum + gameResult.bJewelStoneBoxNum, 12, transAward, gameResult);
				}

				for (int i = totalNum + 1; i <= 12; i++)
				{
					string awardName = "Award" + i;
					transAward.Find(awardName).gameObject.SetActiveRecursively(false);
				}
			}
			//背景微调
			if (totalNum <= SingleMaxNum)
			{
				// Offsets are added to the current positions rather than set. Up to six rewards
				// stay on one row, shifted right by 65 per empty place, so four rewards move 130.
				for (int i = 1; i <= totalNum; i++)
				{
					string awardName = "Award" + i;
					Transform transAwardTemp = transAward.Find(awardName);
					transAwardTemp.localPosition = transAwardTemp.localPosition + new Vector3(f_LeftDistance * (SingleMaxNum - totalNum), 0f, 0f);
				}
			}
			else
			{
				// More than six rewards split into two rows. The first down = total - total/2
				// slots move up 55 and the rest move down 15; the stars and centre circle also
				// move up 55. For seven rewards, up is 3 and down is 4: slots 1-4 shift right 130,
				// and slots 5-7 shift by 65*3 - 130*4 = -325.
				int up = totalNum / 2;
				int down = totalNum - up;
				Transform centerCircle = m_LevelSuccess.transform.Find("CenterCircle");
				m_levelStar0.transform.localPosition = m_levelStar0.transform.localPosition + new Vector3(0f, f_UpDistance, 0f);
				m_levelStar1.transform.localPosition = m_levelStar1.transform.localPosition + new Vector3(0f, f_UpDistance, 0f);
				m_levelStar2.transform.localPosition = m_levelStar2.transform.localPosition + new Vector3(0f, f_UpDistance, 0f);
				m_levelStar3.transform.localPosition = m_levelStar3.transform.localPosition + new Vector3(0f, f_UpDistance, 0f);
				centerCircle.localPosition = centerCircle.localPosition + new Vector3(0f, f_UpDistance, 0f);
				for (int i = 1; i <= down; i++)
				{
					string awardName = "Award" + i;
					Transform transAwardTemp = transAward.Find(awardName);
					transAwardTemp.localPosition = transAwardTemp.localPosition + new Vector3(f_LeftDistance * (SingleMaxNum - down), f_UpDistance, 0f);
				}
				for (int i = down + 1; i <= totalNum; i++)
				{
					string awardName = "Award" + i;
					Transform transAwardTemp = transAward.Find(awardName);
					transAwardTemp.localPosition = transAwardTemp.localPosition + new Vector3(f_LeftDistance * (SingleMaxNum - up) - 2 * f_LeftDistance * down, -f_DownDistance, 0f);
				}
			}
		}
		else
		{
			// Loss: the goal rows show progress, and the fail button depends on the station's
			// bFailButton. A value of 2 gives the weapon text, 1 gives the car text, and anything
			// else hides the button.
			m_LevelSuccess.SetActiveRecursively(false);
			RefreshGoals(m_LevelFail);
			Protocol.SingleStationCfg stationCfg = StationModeManager.GetCurSingleStationLocalCfg();
			if (stationCfg.bFailButton == 2)
			{
				m_LabelUpdateEquip.text = Localization.instance.Get("GameEnd_UpdateWeapon");
			}
			else if (stationCfg.bFailButton == 1)
			{
				m_LabelUpdateEquip.text = Localization.instance.Get("GameEnd_UpdateCar");
			}
			else
			{
				m_LevelFail.transform.Find("ButtonUpdate").gameObject.SetActiveRecursively(false);
			}
			// The fail tip is stored as UTF-8 bytes in the station config.
			m_LevelFail.transform.Find("MenuEndNormal_Fail_FailTip").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref stationCfg.szFailTips);
		}
	}

	private void ShowStep1LevelElict()
	{
		// Elite variant of the level panel; the gem bag button is hidden from the start.
		m_Step1_Level.SetActiveRecursively(true);

		GameObject m_JewelBag = m_LevelSuccess.transform.Find("ButtonGemBag").gameObject;
		m_JewelBag.SetActiveRecursively(false);

		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

		mEndGameFlag = gameResult.dwFlag;
		bool isWin = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.STATION_SUCCESS);
		//成功
		if (isWin)
		{
			m_LevelFail.SetActiveRecursively(false);
			Protocol.SingleStationGameCfg cfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
			// The title comes from the level data fetched in RebuildWidget, so m_LevelData must be
			// set before this runs.
			Protocol.SingleStationCfg stationCfg = (Protocol.SingleStationCfg)m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
			if (cfg != null)
			{
				// With a name label, the title replaces the number and the level icon; without
				// one, the 1-based number is shown.
				if (m_LevelName != null)
				{
					m_LevelName.text = StringUtility.UTF8BytesToString(ref stationCfg.szTitle);
					m_LevelID.gameObject.SetActiveRecursively(false);
					m_LevelIcon.gameObject.SetActiveRecursively(false);
				}
				else
				{
					m_LevelID.text = (cfg.dwStationID + 1).ToString();
				}
			}
			// Stars 1-3, Next and the reward slots are hidden. After 1.5 seconds,
			// ShowEliteLevelAward replaces the panel with the chest step; Invoke finds that method
			// by name.
			m_levelStar1.SetActiveRecursively(false);
			m_levelStar2.SetActiveRecursively(false);
			m_levelStar3.SetActiveRecursively(false);

			m_LevelSuccess.transform.Find("ButtonNext").gameObject.SetActiveRecursively(false);
			m_LevelSuccess.transform.Find("Award1").gameObject.SetActiveRecursively(false);
			Invoke("ShowEliteLevelAward", 1.5f);
		}
		else
		{
			// Loss handling is the same as in ShowStep1Level.
			m_LevelSuccess.SetActiveRecursively(false);
			RefreshGoals(m_LevelFail);
			Protocol.SingleStationCfg stationCfg = StationModeManager.GetCurSingleStationLocalCfg();
			if (stationCfg.bFailButton == 2)
			{
				m_LabelUpdateEquip.text = Localization.instance.Get("GameEnd_UpdateWeapon");
			}
			else if (stationCfg.bFailButton == 1)
			{
				m_LabelUpdateEquip.text = Localization.instance.Get("GameEnd_UpdateCar");
			}
			else
			{
				m_LevelFail.transform.Find("ButtonUpdate").gameObject.SetActiveRecursively(false);
			}
			m_LevelFail.transform.Find("MenuEndNormal_Fail_FailTip").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref stationCfg.szFailTips);
		}
	}

	private void RefreshGoals(GameObject obj)
	{
		// All three goal groups start hidden, and only GoalN for the chosen count is shown again.
		for (int i = 1; i <= 3; i++)
		{
			string goalName = "Goal" + i;
			obj.transform.Find(goalName).gameObject.SetActiveRecursively(false);
		}

		Protocol.SingleStationGameCfg cfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
		if (cfg != null)
		{
			Protocol.SingleRateCfg rateCfg = cfg.stRateCfg;
			if (rateCfg != null)
			{
				// DF and boss stations use the single-goal group and fill no progress rows. A
				// count of 0 or less also uses one goal.
				int condNum = rateCfg.stWinConds.bCondNum;
				bool isDFMode = cfg.bIsDFMode > 0 || (cfg.dwBossID != 0);
				if (isDFMode)
				{
					condNum = 1;
				}
				if (condNum <= 0)
				{
					condNum = 1;
				}
				// For example, two win conditions show Goal2 with LabelGoal1-2 and LabelFinish1-2.
				string targets = "Goal" + condNum;
				Transform trsTargets = obj.transform.Find(targets);
				if (trsTargets)
				{
					trsTargets.gameObject.SetActiveRecursively(true);
					//清除上一次的目标标签
					for (int i = 1; i <= condNum; i++)
					{
						// Labels are cleared first so values from a previous race do not remain.
						string target = "LabelGoal" + i;
						string finish = "LabelFinish" + i;
						Transform trsTarget = trsTargets.Find(target);
						Transform trsFinish = trsTargets.Find(finish);
						if (trsTarget)
						{
							trsTarget.GetComponent<UILabel>().text = string.Empty;
						}
						if (trsFinish)
						{
							trsFinish.GetComponent<UILabel>().text = string.Empty;
						}
					}
				}
				else
				{
					ssLogger.LogWarning("MenuEndNormal can not find " + targets);
				}

				// condNum now numbers the labels from 1 as the conditions are written.
				condNum = 1;
				//非梦幻模式
				if (!isDFMode)
				{
					// The loop runs over the real condition count from the config, not over the
					// clamped value used to pick the group.
					for (int i = 0; i < rateCfg.stWinConds.bCondNum; i++)
					{
						Protocol.JudgeCond target = rateCfg.stWinConds.astConds[i];
						Protocol.ENMCONDPARAMTYPE type = (Protocol.ENMCONDPARAMTYPE)target.bParamType;
						Protocol.ENMPARAMRELATYPE act = (Protocol.ENMPARAMRELATYPE)target.bParamOp;
						string sTarget = "LabelGoal" + condNum;
						string sFinish = "LabelFinish" + condNum;
						condNum++;
						int total = 0;
						int cur = 0;
						int curValue = (int)ssGameWorld.Instance.StationModeMgr.GetStationData(type);
						// For greater-than conditions the target is value+1, and the number shown
						// is what is still missing, never below 0: value 9 with 4 reached gives
						// 6/10. Other operators show the reached value against the raw target.
						if (act == Protocol.ENMPARAMRELATYPE.GT)
						{
							total = (int)target.dwParamValue + 1;
							cur = total - curValue;
							if (cur < 0)
							{
								cur = 0;
							}
						}
						else
						{
							total = (int)target.dwParamValue;
							cur = curValue;
						}

						switch (type)
						{
							// Time values are divided by 1000 for display, so 45000 becomes 45;
							// the target keeps its raw value.
							case Protocol.ENMCONDPARAMTYPE.TIME:
								cur /= 1000;
								break;
							default:
								break;
						}
						Transform trsTarget = trsTargets.Find(sTarget);
						Transform trsFinish = trsTargets.Find(sFinish);

						if (trsTarget)
						{
							// The condition caption uses the enum name as its localization key.
							trsTarget.GetComponent<UILabel>().text = Localization.instance.Get(type.ToString());
						}
						if (trsFinish)
						{
							trsFinish.GetComponent<UILabel>().text = string.Concat(cur.ToString(), "/", total.ToString());
						}

					}
				}
			}
		}
	}

	private void RefreshFirstReachLevelAward(Transform transAward, Protocol.SingleRateCfg rateCfg)
	{
		// First-reach awards fill slots from Award1. Their info button is hidden, and the id label
		// is set to 0 and hidden.
		for (int i = 0; i < rateCfg.stFirstReachAwards.bAwardNum; i++)
		{
			string awardName = "Award" + (i + 1);
			Transform trans = transAward.transform.Find(awardName);

			Protocol.AwardInfo awardInfo = rateCfg.stFirstReachAwards.astAwards[i];
			RefreshAwardItem(awardInfo, trans);

			trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);

			trans.Find("id").GetComponent<UILabel>().text = string.Format("{0}", 0);
			trans.Find("id").gameObject.SetActiveRecursively(false);
		}
	}

	private void RefreshClearLevelAward(int startIndex, int endIndex, Transform transAward, Protocol.SingleRateCfg rateCfg)
	{
		// Fills slots from startIndex up to endIndex, taking clear awards from index 0 and
		// stopping early when they run out.
		for (int i = startIndex, j = 0; i < endIndex && j < rateCfg.stClearAwards.bAwardNum; i++, j++)
		{
			string awardName = "Award" + (i + 1);
			Transform trans = transAward.transform.Find(awardName);

			Protocol.AwardInfo awardInfo = rateCfg.stClearAwards.astAwards[j];
			RefreshAwardItem(awardInfo, trans);

			trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);

			trans.Find("id").GetComponent<UILabel>().text = string.Format("{0}", 0);
			trans.Find("id").gameObject.SetActiveRecursively(false);
		}
	}

	private void RefreshSweepTicketAward(int startIndex, int endIndex, Transform transAward, Protocol.CSResEndGamePara gameResult)
	{
		// Sweep ticket slots keep their info button visible, and every button message in it is
		// pointed at OnSweepTips.
		for (int i = startIndex, j = 0; i < endIndex && j < gameResult.bSweepTicketBoxNum; i++, j++)
		{
			string awardName = "Award" + (i + 1);
			Transform trans = transAward.transform.Find(awardName);

			Protocol.AwardInfo awardInfo = gameResult.astSweepTicketBoxAward[j];
			RefreshAwardItem(awardInfo, trans);

			trans.Find("id").GetComponent<UILabel>().text = string.Format("{0}", 0);
			trans.Find("id").gameObject.SetActiveRecursively(false);

			Transform subTrans = trans.Find("ButtonAward");
			subTrans.gameObject.SetActiveRecursively(true);
			UIButtonMessage[] allMsg = subTrans.gameObject.GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage it in allMsg)
			{
				it.functionName = "OnSweepTips";
			}
		}
	}

	private void OnSweepTips()
	{
		// Shows a fixed localized tip in a popup.
		MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuSweepKey_tip"));
	}

	private void RefreshAwardItem(Protocol.AwardInfo awardInfo, Transform trans)
	{
		// Fills one reward slot's icon and count. Elite levels and the star, couple, relay and
		// multiplayer mech modes use slots with two variants. Items other than TOILET_PAPER use
		// the Gem child and hide IconP; everything else does the reverse. trans is moved into the
		// chosen child so AwardBG and Label are found there. Other modes read them directly under
		// the slot.
		trans.gameObject.SetActiveRecursively(true);
		int awardCount;
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE thingsType;
		string idIcon = null;

		//梦幻彩蛋
		if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE
			|| ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION
            || ssPlayerInfo.m_RaceMode == Protocol.GameMode.COUPLE_RACE 
            || ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING
            || ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_MULTI)
		{
			idIcon = ssUtil.GetEliteAwardType(awardInfo, out awardCount, out awardType, out thingsType);
			if (awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && thingsType != SSRes.THINGTYPE.TOILET_PAPER)
			{
				trans.Find("IconP").gameObject.SetActiveRecursively(false);
				trans = trans.transform.Find("Gem");
			}
			else
			{
				trans.Find("Gem").gameObject.SetActiveRecursively(false);
				trans = trans.transform.Find("IconP");
			}
		}
		else
		{
			idIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out awardCount, out awardType, out thingsType);
		}


		// Icon setup runs only when an icon name came back.
		UISprite awardBg = trans.Find("AwardBG").GetComponent<UISprite>();
		if (idIcon != null)
		{
			switch (awardType)
			{
				case Protocol.ENMAWARDCONTENTTYPE.ITEM:
					switch (thingsType)
					{
						case SSRes.THINGTYPE.TOILET_PAPER:
							{
								// MakePixelPerfect sets the sprite to its native size, and the
								// factor is applied to that size. Item 10000102 gets 0.5; other
								// items of this type get 0.6.
								awardBg.atlas = m_AtlasThing;
								awardBg.spriteName = idIcon;
								awardBg.MakePixelPerfect();
								if (awardInfo.stContent.stItemValue.dwItemID == 10000102)
								{
									awardBg.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1), awardBg.transform.localScale);
								}
								else
								{
									awardBg.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), awardBg.transform.localScale);
								}
							}
							break;
						case SSRes.THINGTYPE.GEM:
							{
								awardBg.atlas = m_AtlasGemItem;
								awardBg.spriteName = idIcon;
								awardBg.MakePixelPerfect();
								awardBg.transform.localScale = Vector3.Scale(new Vector3(0.9f, 0.9f, 1), awardBg.transform.localScale);
							}
							break;
						case SSRes.THINGTYPE.COMMON_MATERIAL:
						case SSRes.THINGTYPE.DROP_MATERIAL:
							{
								awardBg.atlas = m_AtlasGemItem;
								// Material icons take the drop parameter's icon name; without an
								// entry the sprite name is left unchanged. Normal levels scale
								// them by 0.6, other level types by 0.9.
								SSRes.DropMaterial info = GemsDataManager.Instance.GetResourceDropParam(awardInfo.stContent.stItemValue.dwItemID);
								if (info != null)
								{
									awardBg.spriteName = StringUtility.UTF8BytesToString(ref info.szIcon);
								}
								awardBg.MakePixelPerfect();
								if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
								{
									awardBg.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), awardBg.transform.localScale);
								}
								else
								{
									awardBg.transform.localScale = Vector3.Scale(new Vector3(0.9f, 0.9f, 1), awardBg.transform.localScale);
								}
							}
							break;
						default:
							break;
					}
					break;
				case Protocol.ENMAWARDCONTENTTYPE.COIN:
				case Protocol.ENMAWARDCONTENTTYPE.VEHICLE:
				case Protocol.ENMAWARDCONTENTTYPE.TROPHY:
				default:
					awardBg.atlas = m_AtlasThing;
					awardBg.spriteName = idIcon;
					awardBg.MakePixelPerfect();
					awardBg.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), awardBg.transform.localScale);
					// A trophy reward also asks the player info for a trophy refresh.
					if (awardType == Protocol.ENMAWARDCONTENTTYPE.TROPHY)
					{
						ssPlayerInfo.RequestGetTrophy(false);
					}
					break;
			}
		}

		// The count label is chosen by the raw content type, separately from the icon branch
		// above.
		switch (awardInfo.bContentType)
		{
			case (byte)Protocol.ENMAWARDCONTENTTYPE.TIRE:
				trans.Find("Label").GetComponent<UILabel>().text = awardInfo.stContent.dwTireNum.ToString();
				break;
			case (byte)Protocol.ENMAWARDCONTENTTYPE.COIN:
				trans.Find("Label").GetComponent<UILabel>().text = awardInfo.stContent.dwGoldNum.ToString();
				break;
			case (byte)Protocol.ENMAWARDCONTENTTYPE.ITEM:
				{
					// Gems show their name, or the UnkownGem text when the id is not in the gem
					// table.
					if (thingsType == SSRes.THINGTYPE.GEM)
					{
						SSRes.JewelList gem = GemsDataManager.Instance.GetGemDescByGemId(awardInfo.stContent.stItemValue.dwItemID);
						if (gem != null)
						{
							trans.Find("Label").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref gem.szJewelName);
						}
                        else
                        {
                            trans.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("UnkownGem");
                        }
					}
					else
					{
						// On elite levels, materials show their name, and the break leaves the
						// switch before any count is written. An unknown material leaves the label
						// as it was.
						if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
						{
							if (thingsType == SSRes.THINGTYPE.COMMON_MATERIAL
							|| thingsType == SSRes.THINGTYPE.DROP_MATERIAL)
							{
								SSRes.DropMaterial info = GemsDataManager.Instance.GetResourceDropParam(awardInfo.stContent.stItemValue.dwItemID);
								if (info != null)
								{
									trans.Find("Label").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref info.szName);
								}
								break;
							}
						}
						// Item 10000102 shows its count with an X prefix, such as X3; other items
						// show the bare count.
						if (thingsType == SSRes.THINGTYPE.TOILET_PAPER && awardInfo.stContent.stItemValue.dwItemID == 10000102)
						{
							trans.Find("Label").GetComponent<UILabel>().text = "X" + awardInfo.stContent.stItemValue.iItemValue.ToString();
						}
						else
						{
							trans.Find("Label").GetComponent<UILabel>().text = awardInfo.stContent.stItemValue.iItemValue.ToString();
						}
					}
				}
				break;
			case (byte)Protocol.ENMAWARDCONTENTTYPE.TROPHY:
                trans.Find("Label").GetComponent<UILabel>().text = awardInfo.stContent.dwTrophyNum.ToString();
				break;
			default:
				break;
		}
	}

	private void OnCommonAwardInfo(GameObject obj)
	{
		// Reads the item id from the clicked object's sibling id label. Text that is not a number
		// gives 0, and nothing opens.
		string s = obj.transform.parent.Find("id").GetComponent<UILabel>().text;
		uint resourceItemId;

		if (uint.TryParse(s, out resourceItemId))
		{
			resourceItemId = uint.Parse(s);
		}
		if (resourceItemId != 0)
		{
			GemsTips.Create(resourceItemId, GemsTips.eMateriaType.Material, 0, "UI1");
		}
	}

	private void OnEliteAwardInfo(GameObject obj)
	{
		// The slot index comes from the parent's name after its first five characters, so the
		// parent must be named AwardN; Award3 gives 2. Tips open only for a non-zero id while the
		// chest panel is active.
		int index = int.Parse(obj.transform.parent.name.Substring(5)) - 1;
		string s = obj.transform.parent.Find("id").GetComponent<UILabel>().text;
		uint id;

		if (uint.TryParse(s, out id))
		{
			id = uint.Parse(s);
		}
		if (id != 0 && m_Step6EliteLevelAward.active)
		{
			//判断是否是碎片
			if (id == 10000102)
			{
				MenuVehicleFragInfo.Create();
			}
			else
			{
				GemsTips.Create(id, GemsTips.eMateriaType.AccessoryAward, index, "UI1");
			}
		}
	}

	//--------------------------
	//curStep=2：超越排名显示
	//--------------------------
	private void ShowStep2()
	{
		// Relay races rank on the relay record, other modes on the single-game score.
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
		{
			ShowStepRelay2();
		}
		else
		{
			ShowStepNormal2();
		}
	}

	private void ShowStepRelay2()
	{
		List<Protocol.PlayerVisibleBaseInfoForFriendList> surpassList = new List<Protocol.PlayerVisibleBaseInfoForFriendList>();
		// The list holds the friends this score passes, and selfRank is the player's new rank. Row
		// 1 is the player. Up to three more rows take friends from the end of the list, ranked
		// selfRank+sum, then selfRank+sum-1, then selfRank+sum-2. With selfRank 3 and two friends,
		// the rows show ranks 3, 5 and 4, and animation Rank_Switch02 plays. Only the player and
		// the first friend row shorten names to 6 characters.
		int selfRank = ssFriendData.GetSurpassListRelay(mTotalScore, out surpassList);
		if (surpassList.Count > 0)
		{
			m_Step2.SetActiveRecursively(true);
			// The step 2 share button starts hidden.
			NGUITools.SetActive(m_Step2Share, false);

			Protocol.PlayerVisibleBaseInfoForFriendList player = null;
			int index = 0;
			int sum = surpassList.Count;
			if (sum > 0)
			{
				m_Rank1.rank.text = selfRank.ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref m_Rank1.portrait, true);
				m_Rank1.nickName.text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
				m_Rank1.score.text = ssUtil.FmtNum(mTotalScore);
				player = surpassList[sum - 1];
				m_Rank2.rank.text = (selfRank + sum).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank2.portrait, true);
				m_Rank2.nickName.text = ssUtil.ShortName(ref player.szName, 6);
				m_Rank2.score.text = ssUtil.FmtNum((long)player.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek);
				index = 1;
			}
			if (sum > 1)
			{
				player = surpassList[sum - 2];
				m_Rank3.rank.text = (selfRank + sum - 1).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank3.portrait, true);
				m_Rank3.nickName.text = StringUtility.UTF8BytesToString(ref player.szName);
				m_Rank3.score.text = ssUtil.FmtNum((long)player.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek);
				index = 2;
			}
			if (sum > 2)
			{
				player = surpassList[sum - 3];
				m_Rank4.rank.text = (selfRank + sum - 2).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank4.portrait, true);
				m_Rank4.nickName.text = StringUtility.UTF8BytesToString(ref player.szName);
				m_Rank4.score.text = ssUtil.FmtNum((long)player.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek);
				index = 3;
			}
			// The last friend written is kept for OnShare2.
			m_LastSurpass = player;
			m_Step2.transform.FindChild("ClipPannel").animation.Play("Rank_Switch0" + index.ToString());
		}
		else
		{
			// If no friend was passed, the flow goes straight to the experience step.
			OnNext2();
		}
	}
	private void ReportTestFriendlist(List<Protocol.ScoreExceededFriendInfo> scoreExceededFriendList)
	{
		Protocol.ScoreExceededFriendInfo test1 = new Protocol.ScoreExceededFriendInfo();
		test1.dwFriendUID = (UInt32)(int.Parse("123456"));
		test1.bFriendLanguage = 1;
		test1.szFriendName = StringUtility.StringToUTF8Bytes("Test1");
		scoreExceededFriendList.Add(test1);

		Protocol.ScoreExceededFriendInfo test2 = new Protocol.ScoreExceededFriendInfo();
		test2.dwFriendUID = (UInt32)(int.Parse("1234567"));
		test2.bFriendLanguage = 1;
		test2.szFriendName = StringUtility.StringToUTF8Bytes("Test2");
		scoreExceededFriendList.Add(test2);
		RequesReportScoreExceededFriendList(scoreExceededFriendList);
	}
	private void ShowStepNormal2()
	{
		List<Protocol.PlayerVisibleBaseInfoForFriendList> surpassList = new List<Protocol.PlayerVisibleBaseInfoForFriendList>();
		int selfRank = ssFriendData.GetSurpassList(mTotalScore, out surpassList);

		// Same layout and rank numbering as ShowStepRelay2, but using weekly best single-game
		// scores.
		if (surpassList.Count > 0)
		{
			m_Step2.SetActiveRecursively(true);
			NGUITools.SetActive(m_Step2Share, false);

			//列表排名
			Protocol.PlayerVisibleBaseInfoForFriendList player = null;
			int index = 0;
			int sum = surpassList.Count;
			if (sum > 0)
			{
                // 解决刚显示分数的时候，还是去取最高单场积分，所以导致排名异常
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScoreThisWeek = (ulong)mTotalScore;
				m_Rank1.rank.text = selfRank.ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref m_Rank1.portrait, true);
                m_Rank1.nickName.text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
                // Row 1 shows the value just written, so it equals mTotalScore.
                m_Rank1.score.text = ssUtil.FmtNum((long)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScoreThisWeek);
				player = surpassList[sum - 1];
				m_Rank2.rank.text = (selfRank + sum).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank2.portrait, true);
				m_Rank2.nickName.text = ssUtil.ShortName(ref player.szName, 6);
				m_Rank2.score.text = ssUtil.FmtNum((long)player.ullEnlareMaxSingleGameScoreThisWeek);
				index = 1;
			}
			if (sum > 1)
			{
				player = surpassList[sum - 2];
				m_Rank3.rank.text = (selfRank + sum - 1).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank3.portrait, true);
				m_Rank3.nickName.text = StringUtility.UTF8BytesToString(ref player.szName);
				m_Rank3.score.text = ssUtil.FmtNum((long)player.ullEnlareMaxSingleGameScoreThisWeek);
				index = 2;
			}
			if (sum > 2)
			{
				player = surpassList[sum - 3];
				m_Rank4.rank.text = (selfRank + sum - 2).ToString();
				ssNetTextureMgr.Instance.GetPortraitByID(player.dwUID, ref m_Rank4.portrait, true);
				m_Rank4.nickName.text = StringUtility.UTF8BytesToString(ref player.szName);
				m_Rank4.score.text = ssUtil.FmtNum((long)player.ullEnlareMaxSingleGameScoreThisWeek);
				index = 3;
			}
			m_LastSurpass = player;
			m_Step2.transform.FindChild("ClipPannel").animation.Play("Rank_Switch0" + index.ToString());
		}
		else
		{
			OnNext2();
		}
	}

	public static void RequesReportScoreExceededFriendList(System.Collections.Generic.List<Protocol.ScoreExceededFriendInfo> scoreExceededFriendList)
	{
		// Shows the loading overlay, which the response handler releases, and sends the whole list
		// in one message with its count as a 16-bit value.
		Debug.LogWarning("Report RequesReportScoreExceededFriendList, the count of list is: " + scoreExceededFriendList.Count);
		MenuLoading.Create(string.Empty);
		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.REPORT_SCOREEXCEEDED_FRIEND_LIST);
		Protocol.CSReqReportScoreExceededFriendList para = msg.stMsgPara.stReqReportScoreExceededFriendList;
		para.astScoreExceededFriendInfo = scoreExceededFriendList.ToArray();
		// The UID is TransScr.OpenId parsed as the unsigned account id, so ids above the int range
		// fit.
		para.dwUID = UInt32.Parse(TransScr.OpenId);
		para.wFriendNum = (UInt16)scoreExceededFriendList.Count;
		Network.Instance.SendCSMsg(ref msg, ResponseReportScoreExceededFriendList, null);
	}

	public static void ResponseReportScoreExceededFriendList(CSMsgResult result, Protocol.CSMsg msg)
	{
		// The loading overlay is released on every outcome; the results are only logged.
		MenuLoading.ReleaseObject();
		if (result == CSMsgResult.Normal)
		{
			Protocol.CSResReportScoreExceededFriendList resPara = msg.stMsgPara.stResReportScoreExceededFriendList;
			if (ssUtil.IsSuccessfulResponse(resPara.stResultInfo))
			{
				Debug.LogWarning("RequesReportScoreExceededFriendList Sucess!");
			}
			else
			{
				Debug.LogWarning("RequesReportScoreExceededFriendList fail!");
			}
		}
		else
		{
			Debug.LogWarning("RequesReportScoreExceededFriendList error!");
		}
	}

	//--------------------------
	//curStep=4：比赛结算：任务（如果有）、升级、分享(只是为了让体验更好：一套下发的体系)
	//--------------------------
	//任务（如果有）
	public void RefreshTaskList()
	{
		// DestroyImmediate removes each child at once, so childCount drops and the loop ends. A
		// deferred Destroy would leave the count unchanged within this frame.
		while (m_Step4TaskGrid.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(m_Step4TaskGrid.transform.GetChild(0).gameObject);
		}

		m_TaskItemList.Clear();
		List<Protocol.TaskInfo> tasks = ssTaskData.m_EndGameTaskList;
		// Takes up to three tasks from the front of the shared end-game list and removes each one
		// as it goes. Whatever is left waits for AddTaskItem, so five tasks leave two.
		for (int i = tasks.Count < 3 ? tasks.Count : 3; i > 0; --i)
		{
			int index = ssTaskData.m_NormalTaskIDList.IndexOf(tasks[0].dwID);
			if (index != -1)
			{
				Protocol.TaskInfoForClient info = ssTaskData.m_NormalTaskList[index];

				GameObject item = GameObject.Instantiate(Resources.Load("UI/Normal/ItemQuest_Result")) as GameObject;
				item.transform.parent = m_Step4TaskGrid.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				ItemQuest quest = item.GetComponent<ItemQuest>();
				quest.m_Index = m_TaskItemList.Count;
				quest.m_TaskID = info.stTaskInfo.dwID;
				quest.m_TaskInfo = info;

				quest.m_Button.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("ItemQuestCollect");

				// Button messages are sent to this panel so that OnGetAward handles the collect
				// buttons.
				UIButtonMessage[] allmsg = item.GetComponentsInChildren<UIButtonMessage>();
				foreach (UIButtonMessage msg in allmsg)
				{
					msg.target = this.gameObject;
				}

				quest.Refresh();
				// ShowProgress gets the end-game task record before that record is removed at the
				// end of the iteration.
				quest.ShowProgress(tasks[0]);
				// Rows are keyed by task id so RemoveTask can find them; a repeated id replaces
				// the earlier entry in the map.
				m_TaskItemList[quest.m_TaskID] = quest;
			}
			// The head is removed even when no row was made, so tasks[0] is always the next task.
			tasks.RemoveAt(0);
		}
		// The grid is enabled and repositioned only after all rows exist.
		m_Step4TaskGrid.enabled = true;
		m_Step4TaskGrid.Reposition();
	}

	private void ShowStep4()
	{
		m_Step3.SetActiveRecursively(false);

		// Experience step. The bar spans the current level's range, from GetExp(level) to
		// GetExp(level+1).
		ssPlayerProfile profile = ssPlayerProfile.Instance;
        
        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		mPreExp = gameResult.ullPreExp;
		mCurExp = gameResult.ullCurExp;

		// The level is computed from the new experience, so the labels show the level the player
		// is in now and the one after it.
		int level = profile.CalcLevel((long)mCurExp);
		m_PreLevel.text = level.ToString();
		m_CurLevel.text = (level + 1).ToString();

		ulong curMin = (ulong)profile.GetExp(level);
		ulong curMax = (ulong)profile.GetExp(level + 1);

		bool isWin = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.LOOSE);
		//未动画播放升级，就直接显示升级面板
		if (isWin || curMin > mPreExp)
		{
			// When the LOOSE flag is set, or when the old experience is below the current level's
			// floor because the race crossed a level, the level-up panel is shown instead of the
			// bar.
			ShowStep5();
		}
		else
		{
			m_Step4.SetActiveRecursively(true);
			m_Step4TaskFinish.SetActiveRecursively(false);

			// With a range of 1000 to 2000, old experience 1200 and new 1500, the bar starts at
			// 0.2 and tweens to 0.5 over 0.3 seconds, calling MoveCursor. curMin is at most
			// mPreExp in this branch, so the unsigned subtractions do not wrap.
			m_Exp.fillAmount = (float)(mPreExp - curMin) / (float)(curMax - curMin);
            TweenFillAmount.Begin(m_Exp.gameObject, 0.3f, (float)(mCurExp - curMin) / (float)(curMax - curMin), MoveCursor);

			// New medals take priority over the task list. They play through the ShowMedal
			// coroutine, with the level bar moved down 120 and the task grid hidden.
			bool bShowMedal = false;
            for (UInt16 i = 0; i < gameResult.stUpdatedAchievement.wNum; i++)
            {
                Protocol.AchievementInfo ai = gameResult.stUpdatedAchievement.astInfo[i];
				if (ai.bLevel > 0)
				{
					bShowMedal = true;
				}
			}

			if (bShowMedal)
			{
                CoroutineManager.StartCoroutine(ShowMedal(), "ShowMedal");
				m_Step4.transform.Find("LevelupBar").localPosition = new Vector3(0, -120, 0);
				m_Step4TaskGrid.gameObject.SetActiveRecursively(false);

			}
			else if (ssTaskData.m_EndGameTaskList.Count > 0)
			{
				// Without medals, pending end-game tasks fill the grid; with no tasks either, the
				// bar returns to its default position and the grid is hidden.
				RefreshTaskList();

			}
			else
			{
				m_Step4.transform.Find("LevelupBar").localPosition = Vector3.zero;
				m_Step4TaskGrid.gameObject.SetActiveRecursively(false);
			}
			//QQVIP经验值奖励
			if (ssVipData.IsRedVip())
			{
				// Each VIP row shows its own experience award in the RedVip_Exp format, or hides
				// when the player lacks that VIP type.
				m_Step4VIPQQ.transform.Find("Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), gameResult.bQQVipExpAward);
				bool isSuperVIP = ssUtil.HasCertainInfo(mEndGameFlag, Protocol.ENMENDGAMEFLAG.SUPER_QQVIP);
				m_Step4VIPQQ.transform.FindChild("VipIcon").GetComponent<UISprite>().spriteName = isSuperVIP ? "VipIcon_S" : "VipIcon";
				
			}
			else
			{
				m_Step4VIPQQ.SetActiveRecursively(false);
			}
			//VIP经验值加成
			if (ssVipData.m_VipLevel > 0)
			{
				m_Step4VIP.transform.Find("Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bVipExpAward);
			}
			else
			{
				m_Step4VIP.SetActiveRecursively(false);
			}
			//微信VIP	
			if (ssVipData.m_VipWo)
			{
				m_Step4VIPWo.transform.Find("Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("RedVip_Exp"), ssGameData.m_SingleEndGameResult.bWXCUUExpAward);
			}
			else
			{
				m_Step4VIPWo.SetActiveRecursively(false);
			}

			// Same gem bag dot rule as on the level panel.
			GameObject m_JewelBag = m_Step4.transform.Find("ButtonGemBag").gameObject;
			UISprite gemRedSprite = m_JewelBag.transform.Find("BG").gameObject.GetComponent<UISprite>();
			if (GemsDataManager.Instance.IsEnableRedPoint() || ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
			{
				gemRedSprite.gameObject.SetActiveRecursively(true);
			}
			else
			{
				gemRedSprite.gameObject.SetActiveRecursively(false);
			}
			// In a power raid, the again button is relabelled and its message is switched to
			// OnBackToRaid.
			GameObject buttonAgainObj = m_Step4.transform.FindChild("ButtonAgain").gameObject;
			bool isChallengeInRaid = ssUtil.HasCertainInfo(
				gameResult.dwFlag ,
				Protocol.ENMENDGAMEFLAG.IN_POWER_RAID );
			if ( buttonAgainObj && isChallengeInRaid)
			{
                MenuMotorcadeRaid.isChallengeInRaid = false;
                UILabel labelBackToRaid = buttonAgainObj.transform.FindChild("Label").GetComponent<UILabel>();
                labelBackToRaid.text = Localization.instance.Get("BackToRaid");
                UIButtonMessage buttonAgainMsg = buttonAgainObj.GetComponent<UIButtonMessage>();
                buttonAgainMsg.functionName = "OnBackToRaid";
			}

			m_NormalEnd_Level_Gear.SetActive(false);
			m_NormalEnd_LevelUp.SetActive(false);
		}
	}

	private void MoveCursor(float fill)
	{
		// The cursor's x is the bar's x plus its horizontal scale times the fill. The label shows
		// the fill as a percentage, so 0.5 gives 50%.
		float boardScaleX = m_Exp.transform.localScale.x;
		m_Cursor.transform.localPosition = new Vector3(m_Exp.transform.localPosition.x + boardScaleX * fill, m_Cursor.transform.localPosition.y, 0);
		m_Cursor.GetComponentInChildren<UILabel>().text = (fill * 99.9f).ToString("F0") + "%";
	}

	private void ShowStep5()
	{
		// Level-up panel, shown in place of the experience bar.
		m_Step4.SetActiveRecursively(false);
		m_Step5.SetActiveRecursively(true);

		ssPlayerProfile profile = ssPlayerProfile.Instance;
        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		Step5Level.text = profile.CalcLevel((long)gameResult.ullCurExp).ToString();

		GameObject m_JewelBag = m_Step5.transform.Find("ButtonGemBag").gameObject;
		UISprite gemRedSprite = m_JewelBag.transform.Find("BG").gameObject.GetComponent<UISprite>();
		if (GemsDataManager.Instance.IsEnableRedPoint() || ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
		{
			gemRedSprite.gameObject.SetActiveRecursively(true);
		}
		else
		{
			gemRedSprite.gameObject.SetActiveRecursively(false);
		}
		//如果有升级奖励
		for (int i = 0; i < gameResult.bLevelUpAwardNum; i++)
		{
			// Level-up awards are credited here on the client: type 1 adds gold and shows it in
			// the label, and type 0 adds tires. With two gold awards, both are added and the label
			// shows the last one.
			if (gameResult.astLevelUpAward[i].bContentType == 1)
			{
				Step5Gold.text = gameResult.astLevelUpAward[i].stContent.dwGoldNum.ToString();
				ssPlayerInfo.Gold += (int)gameResult.astLevelUpAward[i].stContent.dwGoldNum;
			}
			else if (gameResult.astLevelUpAward[i].bContentType == 0)
			{
				ssPlayerInfo.Tire += (int)gameResult.astLevelUpAward[i].stContent.dwTireNum;
			}
		}
		// Same raid relabelling as in ShowStep4.
		GameObject buttonAgainObj = m_Step5.transform.FindChild("ButtonAgain").gameObject;
		bool isChallengeInRaid = ssUtil.HasCertainInfo(
			gameResult.dwFlag ,
			Protocol.ENMENDGAMEFLAG.IN_POWER_RAID );
		if ( buttonAgainObj && isChallengeInRaid)
		{
            MenuMotorcadeRaid.isChallengeInRaid = false;
            UILabel labelBackToRaid = buttonAgainObj.transform.FindChild("Label").GetComponent<UILabel>();
            labelBackToRaid.text = Localization.instance.Get("BackToRaid");
            UIButtonMessage buttonAgainMsg = buttonAgainObj.GetComponent<UIButtonMessage>();
            buttonAgainMsg.functionName = "OnBackToRaid";
		}
		
		m_NormalEnd_Level_Gear.SetActive(false);
		m_NormalEnd_LevelUp.SetActive(false);
	}

	private void OnBackToRaid()
	{
		// Stops the medal coroutine before leaving for the raid screen.
		CoroutineManager.RemoveCoroutine("ShowMedal");
        PressEndGame(ViewGarage.UIState.MOTORCADE_RAID);
	}

	private void ShowStep6()
	{
		// Step 6 starts from the treasure box.
		OnPickCheat();
	}

	//梦幻彩蛋
	private void ShowEliteLevelAward()
	{
		// Hides the first panels and the gem bag dot, then builds the chest step.
		m_Step1_Level.SetActiveRecursively(false);
		m_Step1_Star.SetActiveRecursively(false);
		m_GemBagRedPoint.gameObject.SetActiveRecursively(false);
		ShowChestAward();
	}

	//动画播放模式
	private UInt32 eliteAwardParent = 1;
	/// <summary>
	/// eliteAwardParent is the N of the AwardN group holding the chest slots, which ShowChestAward
	/// sets to the shown chest count. This field is the next slot to reveal, counted up by
	/// ShowEliteAwardOneByOne.
	/// </summary>
	private UInt32 eliteAwardNumber = 1;
	private void ShowEliteAwardOneByOne()
	{
		// Each call reveals slot eliteAwardNumber of group eliteAwardParent and schedules the next
		// call 0.5 seconds later.
		Protocol.SingleStationGameCfg cfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
		Protocol.SingleRateCfg rateCfg = cfg.stRateCfg;

		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		string awardName = "Award" + eliteAwardParent;
		Transform transAward = m_Step6EliteLevelAward.transform.Find(awardName);
		// Once the slot number passes the group size, the call returns without rescheduling, which
		// ends the chain.
		if (eliteAwardNumber > eliteAwardParent)
		{
			return;
		}
		awardName = "Award" + eliteAwardNumber;
		Transform trans = transAward.transform.Find(awardName);
		trans.gameObject.SetActiveRecursively(true);

		Int32 totalIndex = (Int32)eliteAwardNumber - 1;

		Protocol.AwardInfo awardInfo = null;
		// Slot numbers map to jewel boxes first and then to fragment boxes. With 2 jewel boxes and
		// 1 fragment box, slots 1 and 2 take jewel entries 0 and 1, and slot 3 takes fragment
		// entry 0.
		if (gameResult.bJewelStoneBoxNum > 0 && totalIndex < gameResult.bJewelStoneBoxNum)
		{
			awardInfo = gameResult.astJewelStoneBoxAward[totalIndex];
		}
		else if (gameResult.bVehicleFragBoxNum > 0 && totalIndex >= gameResult.bJewelStoneBoxNum && totalIndex < (gameResult.bVehicleFragBoxNum + gameResult.bJewelStoneBoxNum))
		{
			awardInfo = gameResult.astVehicleFragBoxAward[totalIndex - gameResult.bJewelStoneBoxNum];
		}

		int awardCount;
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE thingsType;
		string idIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out awardCount, out awardType, out thingsType);
		// Items other than TOILET_PAPER get the gem frame, and the item id goes into the hidden id
		// label for the info handlers.
		if (awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && thingsType != SSRes.THINGTYPE.TOILET_PAPER)
		{
			trans.transform.FindChild("IconP").gameObject.SetActiveRecursively(false);
			GameObject gem = trans.transform.FindChild("Gem").gameObject;
			byte itemQuality = (byte)(awardInfo.stContent.stItemValue.iExtraPara1);
            trans.transform.Find("id").gameObject.SetActiveRecursively(false);
			trans.transform.Find("id").gameObject.GetComponent<UILabel>().text = awardInfo.stContent.stItemValue.dwItemID.ToString();

			SSRes.JewelList info = GemsDataManager.Instance.GetGemDescByGemId(awardInfo.stContent.stItemValue.dwItemID);
            if (info != null)
            {
                // The quality level text comes from iExtraPara1; an empty text hides the level
                // label.
                gem.transform.Find("Level").gameObject.GetComponent<UILabel>().text = GemsDataManager.Instance.GetQualityExtraLevel(itemQuality);
                if (gem.transform.Find("Level").gameObject.GetComponent<UILabel>().text == string.Empty)
                {
                    gem.transform.Find("Level").gameObject.SetActiveRecursively(false);
                }

                // Gems are coloured by their own quality, and materials by the quality from the
                // resource table.
                if (thingsType == SSRes.THINGTYPE.GEM)
                {
                    SetFrameworkColor(trans.gameObject, (byte)(awardInfo.stContent.stItemValue.iExtraPara1));
                }
                else if (thingsType == SSRes.THINGTYPE.DROP_MATERIAL || thingsType == SSRes.THINGTYPE.COMMON_MATERIAL)
                {
                    byte quality = GemsDataManager.Instance.GetResourceQuality(awardInfo.stContent.stItemValue.dwItemID);
                    SetFrameworkColor(trans.gameObject, quality);
                }

                gem.transform.Find("Label").gameObject.SetActiveRecursively(true);
            }
            else
            {
                //备选加入未知宝石显示
                gem.transform.Find("Level").gameObject.SetActiveRecursively(false);
                // Items missing from the gem table get the quality 0 colours, no name, and an info
                // button whose messages go to OnUnknowGem.
                SetFrameworkColor(trans.gameObject, 0);
                gem.transform.Find("Label").gameObject.SetActiveRecursively(false);
                Transform subTrans = trans.Find("ButtonAward");
                subTrans.gameObject.SetActiveRecursively(true);
                UIButtonMessage[] allMsg = subTrans.gameObject.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage it in allMsg)
                {
                    it.functionName = "OnUnknowGem";
                }
            }
		}
		else if (awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && awardInfo.stContent.stItemValue.dwItemID == 10000102)
		{
			// Item 10000102 keeps its info button visible.
			trans.transform.FindChild("Gem").gameObject.SetActiveRecursively(false);
			trans.transform.FindChild("ButtonAward").gameObject.SetActiveRecursively(true);
		}
		else
		{
			trans.transform.FindChild("Gem").gameObject.SetActiveRecursively(false);
            trans.transform.FindChild("ButtonAward").gameObject.SetActiveRecursively(false);
		}

		trans.transform.Find("id").gameObject.SetActiveRecursively(false);

		// After the last slot, the Next and gem bag buttons appear, with the dot following the
		// same rule as the other gem bag buttons.
		if (eliteAwardNumber == eliteAwardParent)
		{
			m_EliteAwrdButtonGemBag.SetActiveRecursively(true);
			m_EliteAwardButtonNext.SetActiveRecursively(true);
			if (GemsDataManager.Instance.IsEnableRedPoint() || ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
			{
				m_GemBagRedPoint.gameObject.SetActiveRecursively(true);
			}
			else
			{
				m_GemBagRedPoint.gameObject.SetActiveRecursively(false);
			}
		}
		eliteAwardNumber++;

		// Rescheduled even after the last slot; the next call returns at the bound check.
		Invoke("ShowEliteAwardOneByOne", 0.5f);
	}

	private void OnUnknowGem()
	{
		MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("NewGems_tip"));
	}

	/// <summary>
	/// 地图轨迹
	/// </summary>
	private const int m_FirstPointPosX = 130;
	/// <summary>
	/// Points on the boss map sit 170 apart, starting at x 300 (130 plus one spacing).
	/// </summary>
	private const int m_PointSpace = 170;
	/// <summary>
	/// Index into MeetBossList of the next point the cursor reaches.
	/// </summary>
	private int m_MoveMapCurrentIndex = 0;
	/// <summary>
	/// Number of bosses passed in the race, one fewer when the run ended at a boss.
	/// </summary>
	private int m_MoveMapStep = 0;
	/// <summary>
	/// Cursor moves before the map starts scrolling, at most three. m_MoveMapCount holds the map
	/// scroll moves that follow, which is the step count minus three.
	/// </summary>
	private int m_MoveMapCursorCount = 0;
	//X轴偏移值
	private int m_MoveMapCount = 0;
	/// <summary>
	/// Target x of the cursor's next move; ShowStep7 starts it at 300, and every move adds 170.
	/// </summary>
	private int m_MoveMapCursorOffest = 130;
	/// <summary>
	/// Target x for the map's next scroll.
	/// </summary>
	private int m_MoveMapOffest = 0;
	private GameObject m_PervPoint = null;
	/// <summary>
	/// The last friend shown in step 2, used as the recipient in OnShare2.
	/// </summary>
	private Protocol.PlayerVisibleBaseInfoForFriendList m_LastSurpass;

	/// <summary>
	/// Points not yet reached, in order; when a move ends, the head point is marked passed and
	/// removed.
	/// </summary>
	private List<GameObject> m_MapPoints = new List<GameObject>();

	private void PlayMapPointEffect()
	{
		// Plays the head point's effect; the message does not need a receiver.
		m_MapPoints[0].transform.FindChild("Effect").gameObject.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
	}

	private void MoveMapCursor(UITweener tween)
	{
		// A non-null tween means a move just ended, so the head point gets its boss sprite and
		// passed mark and is dropped. The first call passes null and skips this.
		if (tween != null)
		{
			m_MapPoints[0].transform.FindChild("Boss").GetComponent<UISprite>().spriteName = GameDataStaticMgr.MeetBossList[m_MoveMapCurrentIndex].BossID.ToString();
			m_MapPoints[0].transform.FindChild("Future").gameObject.SetActiveRecursively(false);
			m_MapPoints[0].transform.FindChild("Passed").gameObject.SetActiveRecursively(true);
			m_MapPoints.RemoveAt(0);
			m_MoveMapCurrentIndex += 1;
		}
		//开始移动步数小于0时，停止移动
		if (m_MoveMapCursorCount <= 0)
		{
			// Once the cursor moves are used up and more than three bosses were passed, the map
			// scroll takes over, starting from 170 left of the map's current x.
			if (m_MoveMapStep > 3)
			{
				m_MoveMapOffest = (int)(m_Step7Map.transform.localPosition.x - 170);
				MoveMap(null);
			}
			return;
		}

		//开始指针移动
		GameObject cursor = m_Step7Map.transform.FindChild("Cursor").gameObject;
		// Each move tweens the cursor to the next point over one second and chains back here when
		// finished. It plays the point effect halfway and stretches the line to the cursor offset
		// minus 130.
		TweenPosition tp = TweenPosition.Begin(cursor, 1.0f, new Vector3(m_MoveMapCursorOffest, 0, 0));
		tp.onFinished = MoveMapCursor;
		tp.method = UITweener.Method.EaseOut;
		Invoke("PlayMapPointEffect", 0.5f);

		//连线
		GameObject line = m_Step7Map.transform.FindChild("Line").gameObject;
		TweenScale ts = TweenScale.Begin(line, 0.8f, new Vector3(m_MoveMapCursorOffest - m_FirstPointPosX, 15, 1));
		tp.method = UITweener.Method.EaseOut;
		// Starting at 300, the cursor targets run 300, 470, 640, matching the point x values.
		m_MoveMapCursorOffest += m_PointSpace;
		m_MoveMapCursorCount -= 1;
	}

	private void MoveMap(UITweener tween)
	{
		// Same marking of the reached point as in MoveMapCursor.
		if (tween != null)
		{
			m_MapPoints[0].transform.FindChild("Boss").GetComponent<UISprite>().spriteName = GameDataStaticMgr.MeetBossList[m_MoveMapCurrentIndex].BossID.ToString();
			m_MapPoints[0].transform.FindChild("Future").gameObject.SetActiveRecursively(false);
			m_MapPoints[0].transform.FindChild("Passed").gameObject.SetActiveRecursively(true);
			m_MapPoints.RemoveAt(0);
			m_MoveMapCurrentIndex += 1;
		}
		//开始移动步数小于0时，停止移动

		if (m_MoveMapCount <= 0)
		{
			return;
		}

		//地图背景移动
		TweenPosition tp = TweenPosition.Begin(m_Step7Map, 1.0f, new Vector3(m_MoveMapOffest, 0, 0));
		// The map shifts 170 further left on each step while the cursor moves 170 further right.
		// The chain continues through MoveMap's own finish callback until m_MoveMapCount reaches
		// 0.
		tp.onFinished = MoveMap;
		tp.method = UITweener.Method.EaseOut;

		//开始指针移动
		GameObject cursor = m_Step7Map.transform.FindChild("Cursor").gameObject;
		TweenPosition tp2 = TweenPosition.Begin(cursor, 1.0f, new Vector3(m_MoveMapCursorOffest, 0, 0));
		tp2.method = UITweener.Method.EaseOut;
		Invoke("PlayMapPointEffect", 0.5f);

		//连线
		GameObject line = m_Step7Map.transform.FindChild("Line").gameObject;
		TweenScale ts = TweenScale.Begin(line, 0.8f, new Vector3(m_MoveMapCursorOffest - m_FirstPointPosX, 15, 1));
		tp.method = UITweener.Method.EaseOut;
		m_MoveMapCursorOffest += m_PointSpace;
		m_MoveMapOffest = m_MoveMapOffest - m_PointSpace;
		m_MoveMapCount -= 1;
	}

	private void ShowStep7()
	{
			// Boss map step for diving flight. Dying in a boss battle or meeting no boss shows the
			// lose side; otherwise the win side shows, with Next moved to y -198.
			m_Step7.SetActiveRecursively(true);
			GameObject win = m_Step7.transform.Find("Win").gameObject;
			GameObject lose = m_Step7.transform.Find("Lose").gameObject;
			GameObject tips = m_Step7.transform.Find("Tips").gameObject;
			GameObject upgrade = m_Step7.transform.Find("ButtonUpgrade").gameObject;
			GameObject next = m_Step7.transform.Find("ButtonNext").gameObject;
			if (ssPlayerVehicle.Instance.HasDieInBossBattle || GameDataStaticMgr.MeetBossList.Count == 0)
			{
				win.SetActiveRecursively(false);
			}
			else
			{
				lose.SetActiveRecursively(false);
				tips.SetActiveRecursively(false);
				upgrade.SetActiveRecursively(false);
				next.transform.localPosition = new Vector3(0f, -198f, 0f);
			}

			// A run that ends at its last boss does not count that boss as passed, so three met
			// bosses with the last one killing the player give two steps.
			if (GameDataStaticMgr.MeetBossList.Count > 0
				&& GameDataStaticMgr.MeetBossList[GameDataStaticMgr.MeetBossList.Count - 1].DieInBoss)
			{
				m_MoveMapStep = GameDataStaticMgr.MeetBossList.Count - 1;
			}
			else
			{
				m_MoveMapStep = GameDataStaticMgr.MeetBossList.Count;
			}

			for (int i = 0; i < GameDataStaticMgr.MeetBossList.Count; i++)
			{
				// One point per met boss, at x = 170*i + 300. The boss sprite name uses the id
				// rounded down to a multiple of 10, so 1234 gives OutLine1230. The stars follow
				// the assess star count, and values outside 1 to 3 show none.
				GameObject obj = GameObject.Instantiate(Resources.Load("UI/Normal/ItemEndMapPoint")) as GameObject;
				obj.transform.parent = m_Step7Map.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(m_PointSpace * i + m_FirstPointPosX + m_PointSpace, 0f, 0f);

				GameObject passedIcon = obj.transform.FindChild("Passed").gameObject;
				passedIcon.SetActiveRecursively(false);

				UISprite icon = obj.transform.FindChild("Boss").GetComponent<UISprite>();
				uint bossIconID = GameDataStaticMgr.MeetBossList[i].BossID / 10;
				bossIconID *= 10;
				icon.spriteName = "OutLine" + bossIconID.ToString();
				icon.MakePixelPerfect();

				m_MapPoints.Add(obj);

				GameObject star1 = obj.transform.FindChild("RankStar/1").gameObject;
				GameObject star2 = obj.transform.FindChild("RankStar/2").gameObject;
				GameObject star3 = obj.transform.FindChild("RankStar/3").gameObject;
				switch (GameDataStaticMgr.MeetBossList[i].AssessStar)
				{
					case 1:
						star1.SetActiveRecursively(true);
						star2.SetActiveRecursively(false);
						star3.SetActiveRecursively(false);
						break;
					case 2:
						star1.SetActiveRecursively(false);
						star2.SetActiveRecursively(true);
						star3.SetActiveRecursively(false);
						break;
					case 3:
						star1.SetActiveRecursively(false);
						star2.SetActiveRecursively(false);
						star3.SetActiveRecursively(true);
						break;
					default:
						star1.SetActiveRecursively(false);
						star2.SetActiveRecursively(false);
						star3.SetActiveRecursively(false);
						break;
				}
			}

			//获取小于当前里程的
			List<SSRes.FlightModeEvent> flightModeEventListBeforeMile = ssPlayerProfile.Instance.GetNextBossEventInfo((UInt32)(ssGameWorld.Instance.fCurDistance), 3);
			// Up to three upcoming boss events, looked up from the current distance, follow the
			// met bosses, with no stars and no effect.
			for (int i = 0; i < flightModeEventListBeforeMile.Count; i++)
			{
				GameObject obj = GameObject.Instantiate(Resources.Load("UI/Normal/ItemEndMapPoint")) as GameObject;
				obj.transform.parent = m_Step7Map.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(m_PointSpace * (i + GameDataStaticMgr.MeetBossList.Count) + m_FirstPointPosX + m_PointSpace, 0f, 0f);

				GameObject passedIcon = obj.transform.FindChild("Passed").gameObject;
				passedIcon.SetActiveRecursively(false);

				UISprite icon = obj.transform.FindChild("Boss").GetComponent<UISprite>();
				uint bossIconID = flightModeEventListBeforeMile[i].MechaID[0] / 10;
				bossIconID *= 10;
				icon.spriteName = "OutLine" + bossIconID.ToString();
				icon.MakePixelPerfect();

				GameObject rankStar = obj.transform.FindChild("RankStar").gameObject;
				rankStar.SetActiveRecursively(false);

				Transform shine = obj.transform.FindChild("Effect");
				shine.gameObject.SetActiveRecursively(false);
			}

			//自定义初始化
			m_MoveMapCursorCount = m_MoveMapStep <= 3 ? m_MoveMapStep : 3;
			// Five steps give three cursor moves followed by two map scrolls; three or fewer steps
			// give only cursor moves.
			if (m_MoveMapStep > 3)
			{
				m_MoveMapCount = m_MoveMapStep - 3;
			}

			//主角旗帜图像
			GameObject cursor = m_Step7Map.transform.FindChild("Cursor").gameObject;
			// The cursor flag shows the player's portrait.
			UITexture portrait = cursor.transform.FindChild("Head/portrait").GetComponent<UITexture>();
			ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref portrait, true);
			// The index and offset are reset before the first move, which runs with no tween.
			m_MoveMapCurrentIndex = 0;
			m_MoveMapCursorOffest = 300;
			MoveMapCursor(null);
	}

	//步骤1
	private void OnOpenSharePage()
	{
		// Only the FACEBOOK and WX platforms can open the share page, and only while the score is
		// unshared. Other platforms report a button event and show the guest text, with an
		// _IosVerify key suffix while the user verify close tag is set.
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			if (bIsSharedScore)
			{
				return;
			}
			m_Step1.SetActiveRecursively(false);
			m_Step1_Star.SetActiveRecursively(false);
			m_StepShare.SetActiveRecursively(true);
			m_StepShare.GetComponent<ShareScoreController>().Init();
		}
		else
		{
            TransScr.ReportEvent("btn_qkshare_game", true);
			//苹果屏蔽真实说明
			bool HasAppStoreVerify = ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ACTIVITY_SCORE_USER_VERIFY);
			string verifyExplain = HasAppStoreVerify ? "_IosVerify" : System.String.Empty;
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("GuestCantShare" + verifyExplain));
		}
	}

	private void OnNext1()
	{
		// Order of the next step. Outside star mode, passed friends are reported first. Then any
		// treasure, jewel or fragment box outside star mode goes to OnNext2 and the experience
		// step. Star mode with awards goes to the chest step, diving flight goes to the boss map,
		// and anything else goes to the friend rank step.
		m_Step1.SetActiveRecursively(false);
		m_Step1_Star.SetActiveRecursively(false);
		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

		if (ssPlayerInfo.m_RaceMode != Protocol.GameMode.PK_STAR_STATION)
		{
			reportChangeRankFriendList();
		}
		//有任意宝箱
		if (ssPlayerInfo.m_RaceMode != Protocol.GameMode.PK_STAR_STATION
			&& (gameResult.bHasTreasureBoxAward > 0 || gameResult.bJewelStoneBoxNum > 0 || gameResult.bVehicleFragBoxNum > 0))
		{
			OnNext2();
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION && bNeedShowAwardInStarMode)
		{
			ShowEliteLevelAward();
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_DIVING_FLIGHT)
		{
			ShowStep7();
		}
		else
		{
			ShowStep2();
		}
	}
	void reportChangeRankFriendList()
	{
		// The report is sent only when at least one friend was passed.
		List<Protocol.ScoreExceededFriendInfo> scoreExceededFriendList = new List<Protocol.ScoreExceededFriendInfo>();
		int selfRank = ssFriendData.GetSurpassTotalList(mTotalScore, out scoreExceededFriendList);
		if (scoreExceededFriendList.Count != 0)
		{
			RequesReportScoreExceededFriendList(scoreExceededFriendList);
		}
	}

	private void OnBackToLogin()
	{
		// Goes to the entry scene directly, not through PressEndGame.
		ssSceneLoader.LoadEntryScene(null, null);
	}

	//步骤2
	private void OnNextLevel()
	{
		// With jewel or fragment boxes, non-normal levels go to the chest step and normal ones go
		// back to level select. Without boxes, normal levels go to level select and elite ones to
		// elite select; other level types do nothing.
		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		if (gameResult.bJewelStoneBoxNum > 0 || gameResult.bVehicleFragBoxNum > 0)
		{
			if (ssPlayerInfo.m_LevelType != ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				ShowStep6();
			}
			else
			{
				PressEndGame(ViewGarage.UIState.SELECT_LEVEL);
			}
		}
		else
		{
			if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				PressEndGame(ViewGarage.UIState.SELECT_LEVEL);
			}
			else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
			{
				PressEndGame(ViewGarage.UIState.SELECT_ELITE_LEVEL);
			}
		}
	}

	private void OnLevelAgain()
	{
		// Normal levels return to level info, elite ones to elite select.
		if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
		{
			PressEndGame(ViewGarage.UIState.LEVEL_INFO);
		}
		else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
		{
			PressEndGame(ViewGarage.UIState.SELECT_ELITE_LEVEL);
		}
	}
	private void OnGemBag()
	{
		// The race mode is switched to free driving before leaving for the gems menu.
		ssPlayerInfo.m_RaceMode = Protocol.GameMode.FREE_DRIVING;
		PressEndGame(ViewGarage.UIState.MENU_GEMS);
	}

	private void OnUpdateEquipment()
	{
		// Boss or DF stations send the player to the arsenal, others to the garage. The top bar
		// and quick start both record level select or elite select as where to return.
		Protocol.SingleStationGameCfg cfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
		if (cfg.dwBossID > 0 || cfg.bIsDFMode == 1)
		{
			PressEndGame(ViewGarage.UIState.ARSENAL);
			if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				MenuArsenalTopNav.m_StateFrom = ViewGarage.UIState.SELECT_LEVEL;
				MenuQuickStart.m_StateFrom = ViewGarage.UIState.SELECT_LEVEL;
			}
			else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
			{
				MenuArsenalTopNav.m_StateFrom = ViewGarage.UIState.SELECT_ELITE_LEVEL;
				MenuQuickStart.m_StateFrom = ViewGarage.UIState.SELECT_ELITE_LEVEL;
			}
		}
		else
		{
			PressEndGame(ViewGarage.UIState.GARAGE);
			if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				MenuTopNav.m_StateFrom = ViewGarage.UIState.SELECT_LEVEL;
				MenuQuickStart.m_StateFrom = ViewGarage.UIState.SELECT_LEVEL;
			}
			else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
			{
				MenuTopNav.m_StateFrom = ViewGarage.UIState.SELECT_ELITE_LEVEL;
				MenuQuickStart.m_StateFrom = ViewGarage.UIState.SELECT_ELITE_LEVEL;
			}
		}
	}

    void OnShare2(GameObject sender)
	{
		// On FACEBOOK or WX, the first press sends a record-exceed tip to the last friend shown in
		// step 2, if there is one, and turns the button grey; later presses return. Other
		// platforms get the guest invite text, with the same _IosVerify rule as OnOpenSharePage.
		if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
		{
			if (bIsSharedExcceeded)
			{
				return;
			}
			bIsSharedExcceeded = true;
			if (m_LastSurpass != null)
			{
				Share.RequestSendOpenPlatformTips(Protocol.ENMOPENPLATTIPSTYPE.SCORE_RECORD_EXCEED, m_LastSurpass.dwUID, m_LastSurpass.szName, m_LastSurpass.bLanguage, false, 0u);
				MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("ShareToFriendDone"));
			}
			sender.GetComponentInChildren<UISlicedSprite>().spriteName = "ButtonCommonGrey";
		}
		else
		{
	        bool HasAppStoreVerify = ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ACTIVITY_SCORE_USER_VERIFY);
	        string verifyExplain = HasAppStoreVerify ? "_IosVerify" : System.String.Empty;
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("GuestCantInvite" + verifyExplain));
		}
	}

	private void OnNext2()
	{
		// Leaving step 2 always goes to the experience step.
		m_Step2.SetActiveRecursively(false);
		ShowStep4();
	}

	private void OnNext3()
	{
		ShowStep4();
	}

	private void OnHome4()
	{
        // Stops the medal coroutine so no medals appear after leaving.
        CoroutineManager.RemoveCoroutine("ShowMedal");

		PressEndGame(ViewGarage.UIState.HOME);
	}

	private void OnAgain4()
	{
        // A pending task display comes first and returns through the shop. Otherwise relay goes to
        // the vehicle team, star mode to mode select, and other modes to the shop.
        CoroutineManager.RemoveCoroutine("ShowMedal");

		if (ssTaskData.needShowTask())
		{
            MenuQuest.m_BackTo = ViewGarage.UIState.SHOP;
            PressEndGame(ViewGarage.UIState.QUEST);
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
		{
			PressEndGame(ViewGarage.UIState.VEHICLE_TEAM);
		}
		//梦幻飞车
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION)
		{
			PressEndGame(ViewGarage.UIState.GAME_MODE_SELECT);
		}
		else
		{
			PressEndGame(ViewGarage.UIState.SHOP);
		}
	}

	private void OnHome5()
	{
		// Same destinations as the step 4 buttons, without stopping the medal coroutine or setting
		// the quest return state.
		if (ssTaskData.needShowTask())
		{
			PressEndGame(ViewGarage.UIState.QUEST);
		}
		else
		{
			PressEndGame(ViewGarage.UIState.HOME);
		}
	}

	private void OnAgain5()
	{
		if (ssTaskData.needShowTask())
		{
			PressEndGame(ViewGarage.UIState.QUEST);
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING)
		{
			PressEndGame(ViewGarage.UIState.VEHICLE_TEAM);
		}
		//梦幻飞车
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PK_STAR_STATION)
		{
			PressEndGame(ViewGarage.UIState.GAME_MODE_SELECT);
		}
		else
		{
			PressEndGame(ViewGarage.UIState.SHOP);
		}
	}

	private void OnNext6()
	{
		// Leaving the chest step: diving flight goes to the boss map, station races go back to
		// level select by level type, and other modes go to the friend rank step.
		m_Step6EliteLevelAward.SetActiveRecursively(false);
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_DIVING_FLIGHT)
		{
			ShowStep7();
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.STATION)
		{
			if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_NORMAL)
			{
				PressEndGame(ViewGarage.UIState.SELECT_LEVEL);
			}
			else if (ssPlayerInfo.m_LevelType == ssPlayerInfo.LevelType.LevelType_ELITE)
			{
				PressEndGame(ViewGarage.UIState.SELECT_ELITE_LEVEL);
			}
		}
		else
		{
			ShowStep2();
		}
	}

	private void OnPickCheat()
	{
		// A treasure box with a positive count is shown alone in slot Award1 of group Award1, and
		// the gem bag button is hidden with Next centred. Items other than TOILET_PAPER appear as
		// a gem-style icon without a label; anything else appears as an icon with an xN count.
		// Without a treasure box, the jewel and fragment chests are shown instead.
		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;
		int awardCount;
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE thingsType;
		string idIcon = ssUtil.GetEliteAwardType(gameResult.stTreasureBoxAward, out awardCount, out awardType, out thingsType);

		if (awardCount > 0)
		{
			m_Step6EliteLevelAward.SetActiveRecursively(true);
			for (int i = 1; i <= 5; i++)
			{
				string awardName = "Award" + i;
				m_Step6EliteLevelAward.transform.Find(awardName).gameObject.SetActiveRecursively(false);
			}

			GameObject obj = m_Step6EliteLevelAward.transform.Find("Award1").gameObject;
			obj = obj.transform.Find("Award1").gameObject;
			obj.SetActiveRecursively(true);
			if (awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && thingsType != SSRes.THINGTYPE.TOILET_PAPER)
			{
				obj.transform.Find("IconP").gameObject.SetActiveRecursively(false);
				UISprite awardBg = obj.transform.Find("Gem/AwardBG").GetComponentInChildren<UISprite>();
				awardBg.spriteName = idIcon;
				awardBg.MakePixelPerfect();
				awardBg.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), awardBg.transform.localScale);
				obj.transform.Find("Gem/Label").GetComponentInChildren<UILabel>().gameObject.SetActiveRecursively(false);
                obj.transform.Find("ButtonAward").gameObject.SetActiveRecursively(false);
				obj.transform.Find("id").gameObject.SetActiveRecursively(false);
			}
			else
			{
				obj.transform.Find("ButtonAward").gameObject.SetActiveRecursively(false);
				obj.transform.Find("id").gameObject.SetActiveRecursively(false);
				obj.transform.Find("Gem").gameObject.SetActiveRecursively(false);
				obj.transform.Find("UI_Light").gameObject.SetActiveRecursively(false);
				UISprite awardBg = obj.transform.Find("IconP/AwardBG").GetComponentInChildren<UISprite>();
				awardBg.spriteName = idIcon;
				awardBg.MakePixelPerfect();
				awardBg.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1), awardBg.transform.localScale);
				obj.transform.Find("IconP/Label").GetComponentInChildren<UILabel>().text = "x" + awardCount.ToString();
			}
			m_Step6EliteLevelAward.transform.Find("ButtonGemBag").gameObject.SetActiveRecursively(false);
			Transform Bn2 = m_Step6EliteLevelAward.transform.Find("ButtonNext");
			Bn2.localPosition = new Vector3(0, Bn2.localPosition.y, 0);
		}
		else
		{
			ShowChestAward();
		}

		//领取完宝箱以后的操作（如果是掉落碎片宝箱）
		if (gameResult.stTreasureBoxAward.bContentType == 4)
		{
			// A treasure box of content type 4 also asks for a trophy refresh.
			ssPlayerInfo.RequestGetTrophy(false);
		}
	}

	private void OnNext7()
	{
		// The boss map leads to the friend rank step.
		m_Step7.SetActiveRecursively(false);
		ShowStep2();
	}

	private void OnUpgradeWeapon()
	{
		PressEndGame(ViewGarage.UIState.ARSENAL);
	}

	private void InvokeCallEnd()
	{
		// Loads the garage scene and clears the latch set by PressEndGame.
		ssSceneLoader.LoadGarageScene(null, null);
		bPressedEnd = false;
		pressEndTimer = 0f;
	}

	private void PressEndGame(ViewGarage.UIState state)
	{
		// Only the first request is taken. The game is unpaused and the garage target chosen: prix
		// races go to the prix rank screen for any target other than NONE, ARSENAL and MENU_GEMS.
		// QUEST only sets the delayed quest flag and leaves the current garage state unchanged.
		// Update loads the scene 0.3 seconds later.
		if (bPressedEnd)
		{
			return;
		}

		bPressedEnd = true;

		ssGame.Instance.SetPause(false);

		//本局也是飞车联赛
		if (state != ViewGarage.UIState.NONE
			&& state != ViewGarage.UIState.ARSENAL
            && state != ViewGarage.UIState.MENU_GEMS
		    && ssGameData.m_StartGameMode == ssGameData.StartGameMode.Prix)
		{
			ViewGarage.m_CurrentUIState = ViewGarage.UIState.PRIX_RANK;
		}
		else if (state == ViewGarage.UIState.QUEST)
		{
			MenuQuest.sDelayShowMenuQuest = true;
		}
		else
		{
			ViewGarage.m_CurrentUIState = state;
		}

		pressEndTimer = 0.3f;
	}

	private void setMissionText(int index)
	{
		// Shows only the entry at index and hides the rest; an index outside the array hides them
		// all.
		if (missionText.Length > 0)
		{
			for (int i = 0; i < missionText.Length; i++)
			{
				if (i == index)
				{
					missionText[i].SetActiveRecursively(true);
				}
				else
				{
					missionText[i].SetActiveRecursively(false);
				}
			}
		}
	}

	/// <summary>
	/// Mission text objects chosen by index in ShowStep1: 0 gold bonus, 1 score ratio, 2 exp ratio,
	/// 3 no bonus.
	/// </summary>
	public GameObject[] missionText;

	IEnumerator ShowMedal()
	{
		// For each achievement with a level above 0, spawns a medal from ItemEndGameMedal under
		// step 4 at y 150 with zero scale. Its icon, background and title sprites are named from
		// the id and level, such as Achievement7_2, and its text joins three localized keys. Each
		// medal except the last fades out before the next one.
		yield return 0.2f;

		UnityEngine.Object medalPrefab = Resources.Load("UI/Normal/ItemEndGameMedal");
        Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

        for (int i = 0; i < gameResult.stUpdatedAchievement.wNum; ++i)
		{
            Protocol.AchievementInfo ai = gameResult.stUpdatedAchievement.astInfo[i];
			if (ai.bLevel > 0)
			{
				GameObject medal = GameObject.Instantiate(medalPrefab) as GameObject;
				medal.transform.parent = m_Step4.transform;
				medal.transform.localPosition = new Vector3(0f, 150f, 0f);
				medal.transform.localScale = Vector3.zero;
				UISymmetricSprite icon = medal.transform.FindChild("Anim/Medal/Icon").GetComponent<UISymmetricSprite>();
				UISymmetricSprite bg = medal.transform.FindChild("Anim/Medal/BG").GetComponent<UISymmetricSprite>();
				if (ai.bLevel > 0)
				{
					icon.spriteName = "Achievement" + ai.wID.ToString() + "_" + ai.bLevel.ToString();
				}
				else
				{
					icon.spriteName = "Achievement" + ai.wID.ToString() + "_1";
				}
				// Icons wider than 70 in the atlas turn the symmetric mode off; narrower ones keep
				// it on.
				if (icon.GetAtlasSprite().outer.width > 70)
				{
					icon.m_Symmetric = false;
				}
				else
				{
					icon.m_Symmetric = true;
				}
				icon.MakeSizePerfect();

				medal.transform.FindChild("Anim/Content").GetComponent<UILabel>().text = Localization.instance.Get("AchievementTextPart1") + Localization.instance.Get("AchievementTitle_" + ai.wID.ToString()) + Localization.instance.Get("AchievementLevel_" + ai.bLevel.ToString());

				if (ai.bLevel > 0)
				{
					bg.spriteName = "AchievementBG" + (ai.bLevel).ToString();
					bg.MakeSizePerfect();

					medal.transform.FindChild("Anim/Name").GetComponent<UISprite>().spriteName = "AchievementTitle" + ai.wID.ToString() + "_" + ai.bLevel.ToString();
				}
				else
				{
					medal.transform.FindChild("Anim/Name").GetComponent<UISprite>().spriteName = "AchievementTitle" + ai.wID.ToString() + "_1";
				}
				medal.transform.FindChild("Anim/Name").GetComponent<UISprite>().MakePixelPerfect();

				yield return 2.0f;
				if (i < gameResult.stUpdatedAchievement.wNum - 1)
				{
					MultiTweenAlpha.Begin(medal, 0.2f, 0.0f, -1.0f);
				}
				yield return 0.2f;
			}
		}
	}

	private void SetFrameworkColor(GameObject award, byte quality)
	{
		// Colours the sprites under Gem/BG/Framework by quality: the background with the
		// background colour, and both frame parts with the frame colour.
		GameObject framework = award.transform.Find("Gem").gameObject;
		framework = framework.transform.Find("BG").gameObject;
		framework = framework.transform.Find("Framework").gameObject;

		if (framework != null)
		{
			UISlicedSprite backgroundSprite = framework.transform.FindChild("Background").GetComponent<UISlicedSprite>();
			UISlicedSprite frameDownSprite = framework.transform.FindChild("FrameDown").GetComponent<UISlicedSprite>();
			UISlicedSprite frameUpSprite = framework.transform.FindChild("FrameUp").GetComponent<UISlicedSprite>();

			backgroundSprite.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
			frameDownSprite.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
			frameUpSprite.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		}
	}

	private void OnGetAward(GameObject sender)
	{
		// Ignored while an award request is pending. The grandparent's name must split on '_' into
		// exactly two parts, the second being the task id, so Quest_1024 gives 1024. The pending
		// flag clears when the row's removal animation ends.
		if (!m_IsTaking)
		{
			string[] array = sender.transform.parent.parent.name.Split('_');
			if (array.Length == 2)
			{
				string id = array[1];
				UInt32 taskID = 0;
				if (UInt32.TryParse(id, out taskID))
				{
					m_IsTaking = true;
					ssTaskData.RequestGetTaskAward(taskID);
				}
			}
		}
	}

	/// <summary>
	/// Set while a task award request is in flight.
	/// </summary>
	private bool m_IsTaking = false;

	private void RemoveTaskItemAnimOver()
	{
		m_IsTaking = false;
	}

	public void RemoveTask(UInt32 taskID)
	{
		// Removes the row with an animation that clears m_IsTaking when it ends; when the last row
		// goes, the finished marker shows.
		if (m_TaskItemList.ContainsKey(taskID))
		{
			m_Step4TaskGrid.RemoveItem(m_TaskItemList[taskID].transform, RemoveTaskItemAnimOver);
			m_TaskItemList.Remove(taskID);
			if (m_TaskItemList.Count == 0)
			{
				m_Step4TaskFinish.SetActiveRecursively(true);
			}
		}
	}

	public void AddTaskItem()
	{
		// Adds the next task from the front of the end-game list. An id not in the normal list is
		// removed and nothing is added. It uses the ItemQuest prefab rather than ItemQuest_Result,
		// and the grid's AddItem.
		if (ssTaskData.m_EndGameTaskList.Count > 0)
		{
			int index = ssTaskData.m_NormalTaskIDList.IndexOf(ssTaskData.m_EndGameTaskList[0].dwID);
			if (index == -1)
			{
				ssTaskData.m_EndGameTaskList.RemoveAt(0);
				return;
			}
			Protocol.TaskInfoForClient info = ssTaskData.m_NormalTaskList[index];

			GameObject item = GameObject.Instantiate(Resources.Load("UI/Normal/ItemQuest")) as GameObject;
			ItemQuest quest = item.GetComponent<ItemQuest>();
			quest.m_Index = m_TaskItemList.Count;
			quest.m_TaskID = info.stTaskInfo.dwID;
			quest.m_TaskInfo = info;
			UIButtonMessage[] allmsg = item.GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage msg in allmsg)
			{
				msg.target = this.gameObject;
			}

			m_TaskItemList[quest.m_TaskID] = quest;

			quest.Refresh();
			quest.ShowProgress(ssTaskData.m_EndGameTaskList[0]);
			m_Step4TaskGrid.AddItem(item.transform);
			ssTaskData.m_EndGameTaskList.RemoveAt(0);
		}
	}

	private void ShowChestAward()
	{
		// Opens the chest step. Groups Award1 to Award5 start hidden. The chest count is capped at
		// 5 and names the group used, so 3 jewel and 4 fragment boxes give group Award5, with
		// jewel boxes in slots 1-3 and fragments in slots 4-5.
		m_Step6EliteLevelAward.SetActiveRecursively(true);

		for (int i = 1; i <= 5; i++)
		{
			string awardNameTemp = "Award" + i;
			Transform trans = m_Step6EliteLevelAward.transform.Find(awardNameTemp);
			if (trans)
			{
				trans.gameObject.SetActiveRecursively(false);
			}
		}
		Protocol.CSResEndGamePara gameResult = ssGameData.m_SingleEndGameResult;

		int totalNum = gameResult.bJewelStoneBoxNum + gameResult.bVehicleFragBoxNum;
		int endIndex = totalNum > 5 ? 5 : totalNum;
		//计数显示
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.PRODUCE_DRIVING || ssPlayerInfo.m_RaceMode == Protocol.GameMode.COUPLE_RACE ||  ssPlayerInfo.m_RaceMode == Protocol.GameMode.MECHAWARS_MULTI)
		{
			// Multiplayer modes show the race's chest counters, which can exceed 5; other modes
			// show the capped count.
			m_ChestNum.gameObject.GetComponent<UILabel>().text = "x" + (GameDataStaticMgr.GemBoxCount + GameDataStaticMgr.VehicleFragCount).ToString();
		}
		else
		{
			m_ChestNum.gameObject.GetComponent<UILabel>().text = "x" + endIndex.ToString();
		}

		string awardName = "Award" + endIndex;
		eliteAwardParent = (uint)endIndex;
		Transform transAward = m_Step6EliteLevelAward.transform.Find(awardName);

		//多人模式一把全下
		if (transAward)
		{
			// Slots are filled first, then hidden, then revealed one by one from 0.5 seconds on.
			// With no chests, group Award0 is not found, eliteAwardParent is 0, and nothing plays.
			RefreshJewelLevelAward(0, 5, transAward, gameResult);
		}

		//按列表播放
		if (eliteAwardParent > 0)
		{
			m_EliteAwardButtonNext.SetActiveRecursively(false);
			m_EliteAwrdButtonGemBag.SetActiveRecursively(false);
			for (int i = 1; i <= endIndex; i++)
			{
				string name = "Award" + i;
				transAward.FindChild(name).gameObject.SetActiveRecursively(false);
			}
			Invoke("ShowEliteAwardOneByOne", 0.5f);
		}
	}

	/// <summary>
	/// 展示精英关卡宝箱奖励
	/// </summary>
	private void RefreshJewelLevelAward(int startIndex, int endIndex, Transform transAward, Protocol.CSResEndGamePara gameResult)
	{
		// Jewel boxes fill from startIndex, then fragment boxes continue from where they stopped,
		// up to endIndex.
		transAward.gameObject.SetActive(true);

		//先播放装备奖励
		int outValue = startIndex;
		for (int j = 0; outValue < endIndex && j < gameResult.bJewelStoneBoxNum; outValue++, j++)
		{
			string awardName = "Award" + (outValue + 1);
			Transform trans = transAward.transform.Find(awardName);

			Protocol.AwardInfo awardInfo = gameResult.astJewelStoneBoxAward[j];
			RefreshChestAwardItem(awardInfo, trans);
		}
		//再播放碎片奖励
		for (int i = outValue, j = 0; i < endIndex && j < gameResult.bVehicleFragBoxNum; i++, j++)
		{
			string awardName = "Award" + (i + 1);
			Transform trans = transAward.transform.Find(awardName);

			Protocol.AwardInfo awardInfo = gameResult.astVehicleFragBoxAward[j];
			RefreshChestAwardItem(awardInfo, trans);
		}
	}

	private void RefreshChestAwardItem(Protocol.AwardInfo awardInfo, Transform trans)
	{
		// For items other than TOILET_PAPER, and for item 10000102, the info button shows and the
		// hidden id label holds the item id for OnEliteAwardInfo; otherwise the label holds 0.
		RefreshAwardItem(awardInfo, trans);

		trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);
		int awardCount;
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE thingsType;
		string idIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out awardCount, out awardType, out thingsType);

		trans.Find("id").GetComponent<UILabel>().text = string.Format("{0}", 0);
		if ((awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && thingsType != SSRes.THINGTYPE.TOILET_PAPER) || (awardType == Protocol.ENMAWARDCONTENTTYPE.ITEM && awardInfo.stContent.stItemValue.dwItemID == 10000102))
		{
			trans.Find("ButtonAward").gameObject.SetActiveRecursively(true);
			trans.Find("id").gameObject.SetActiveRecursively(false);
			trans.Find("id").gameObject.GetComponent<UILabel>().text = awardInfo.stContent.stItemValue.dwItemID.ToString();
		}
	}

	void Update()
	{
		// Counts down the leave delay started by PressEndGame.
		if (bPressedEnd)
		{
			pressEndTimer -= Time.deltaTime;
			if (pressEndTimer <= 0)
			{
				InvokeCallEnd();
			}
		}

		// Escape acts like the main button of whichever step is active, checked from the first
		// step onward.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (NGUITools.GetActive(m_Step1) || NGUITools.GetActive(m_Step1_Star))
			{
				OnNext1();
			}
			else if (NGUITools.GetActive(m_Step1_Level))
			{
				OnNextLevel();
			}
			else if (NGUITools.GetActive(m_Step2))
			{
				OnNext2();
			}
			else if (NGUITools.GetActive(m_Step3))
			{
				OnNext3();
			}
			else if (NGUITools.GetActive(m_Step4))
			{
				OnHome4();
			}
			else if (NGUITools.GetActive(m_Step5))
			{
				OnHome5();
			}
			else if (NGUITools.GetActive(m_Step6EliteLevelAward))
			{
				OnNext6();
			}
		}
	}
}
