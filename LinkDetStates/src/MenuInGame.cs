/*
 * Drives the in-race HUD. It shows and hides buttons, warnings, boss panels, goal widgets and gas
 * bars according to the race mode, the timeline state and the player vehicle. It also runs the
 * emergency-gas flow, which refills the tank through an item, gold, trophies or a friend invite.
 * Unity calls Awake, Start and Update, while other systems call the public Show/Hide/Start/Stop
 * methods and the RebuildWidget override to redraw from static state held in ssPlayerInfo,
 * ssGameWorld, ssPlayerVehicle and ssEmergentGasData. The nested GoldAddOil, LevelGoal and
 * EmergentGas classes are serialized sub-panels that this menu rebuilds and ticks. Short-lived
 * widgets are hidden again through Invoke by method-name strings, so those names and the strings
 * must stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.iMSDK;

using Protocol;

/// <summary>
/// 游戏内菜单。
/// </summary>
public class MenuInGame : MenuComponent<MenuInGame>, ssIWarmupIngameGoCollector
{
    /// <summary>
    /// True in either station race mode, GM_STATION or GM_STATION_SINGLE. HideUI, LevelGoal,
    /// RebuildWidget and Update all branch on it, so any mode that needs the station layout has to
    /// be covered by this test.
    /// </summary>
    public static bool bStationModeUI
    {
        get
        {
            return ssPlayerInfo.m_RaceMode == GameMode.GM_STATION ||
                   GameMode.GM_STATION_SINGLE == ssPlayerInfo.m_RaceMode;
        }
    }

    /// <summary>
    /// Switches the normal HUD to the station layout. It acts only when a station mode is active
    /// and the start parameters carry station data (flag equal to 1). It hides distance, chest,
    /// record, coin/score, single-task and milestone widgets, and it shows the milestone-level
    /// widget only when a mileage win condition exists. RebuildWidget calls it near the end of
    /// every redraw, so these hides win over earlier visibility choices.
    /// </summary>
    public void HideUI()
    {
        if (bStationModeUI && 
            ssPlayerInfo.Instance.StartGameDataParam.bHasStationStartParam == 1)
        {
            SingleStationGameCfg rateCfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
            if (rateCfg != null && rateCfg.stRateCfg != null)
            {
                Protocol.SingleRateCfg singleRateCfg = rateCfg.stRateCfg;
                if (null != singleRateCfg)
                {
                    if (null != m_Distance) m_Distance.SetActiveRecursively(false);
                    if (null != m_ChestBox) m_ChestBox.SetActiveRecursively(false);
                    m_GameRecord.SetActiveRecursively(false);
                    m_objCoinAndScore.SetActiveRecursively(false);
                    m_SingleTask.SetActiveRecursively(false);
                    m_MileStone.SetActiveRecursively(false);
                    // Mileage goals get their own milestone-level widget in place of the plain
                    // milestone; CanShowMileStoneLevel decides this from the win conditions.
                    if (CanShowMileStoneLevel())
                    {
                        if (null != m_MileStoneLevel)
                        {
                            m_MileStoneLevel.SetActiveRecursively(true);
                        }
                    }
                }
            }

            // Runs after the hides above, so in WorldPVP the game record ends up visible even
            // though the station block has just hidden it; its first effect stays off.
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
            {
                m_GameRecord.SetActiveRecursively(true);
                m_GameRecord.GetComponent<MenuGameRecord>().m_Effect1.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Scans the first bCondNum win conditions of the station rate config and returns true at the
    /// first one whose parameter type is CONDPARAMTYPE_MILAGE. It returns false when there is no
    /// config, when bCondNum is 0, or when no condition is of that type. Example: conditions of
    /// type rank, then mileage, return true on the second pass of the loop.
    /// </summary>
    private bool CanShowMileStoneLevel()
    {
        SingleStationGameCfg rateCfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
        if (rateCfg != null && rateCfg.stRateCfg != null)
        {
            Protocol.SingleRateCfg singleRateCfg = rateCfg.stRateCfg;
            if (null != singleRateCfg)
            {
                // Only the first bCondNum entries of astConds are read; the count comes from the
                // same config, not from the array length.
                for (int i = 0; i < singleRateCfg.stWinConds.bCondNum; ++i)
                {
                    JudgeCond judgeCond = singleRateCfg.stWinConds.astConds[i];
                    ENMCONDPARAMTYPE enmType = (ENMCONDPARAMTYPE)judgeCond.bParamType;
                    if (enmType == ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    // Bottom.
    public GameObject m_ButtonBoom;
    /// <summary>
    /// Cooldown overlay on the boom button: fillAmount 1 right after use, tweened down to 0 over
    /// the buffer's cooldown by OnBoom and RefreshBoomButton, and reset to 0 on each redraw in DF
    /// boss mode.
    /// </summary>
    public UIFilledSprite m_BoomCooldown;

    // Top left.
    public GameObject m_BossWarning;

    /// <summary>
    /// Rank popup shown by ShowBossBattleRank for 3 seconds; Start hides it in DF boss and station
    /// shooting modes.
    /// </summary>
    public GameObject m_BossBattleRank;

    /// <summary>
    /// Boss health panel. ShowBossBlood sets its head sprite, and Update drives m_BossBloodFill and
    /// m_BossBloodPercent from the boss mecha's HP over MaxHP.
    /// </summary>
    public GameObject m_BossBlood;
    public UIFilledSprite m_BossBloodFill;
    public UILabel m_BossBloodPercent;
    /// <summary>
    /// Left as it is only when the current boss ID modulo 10 is 9; ShowBossBlood hides it for every
    /// other ID.
    /// </summary>
    public GameObject m_BossBloodEliteFlag;
    public GameObject m_TopLeftChestEffect;
    /// <summary>
    /// Shows the count of bosses met plus one, written by UpdateBossLevel.
    /// </summary>
    public UILabel m_TopLeftDistanceBossNum;
    public GameObject m_DFBossHead;

    // Top center.
    public GameObject m_Distance;
    public GameObject m_ChestBox;

    // HP.
    public Vector3 m_HPFadeInPos;       //甘油条可见立即的位置
    public Vector3 m_HPFadeOutPos;      //甘油条消失以后的位置

    /// <summary>
    /// HP bar used in boss and shooting modes. Update sets m_HPSprite to the player's gas ratio
    /// each frame, and m_HPRedSprite trails behind it through ApplyDamageReduceHP.
    /// </summary>
    public GameObject m_ObjHP;
    public UIFilledSprite m_HPSprite;
    public UIFilledSprite m_HPRedSprite;
    public UILabel m_HPPercent;

    //StationMode
    public Transform m_TranStationCount;
    public Transform m_TranEmergent;
    public Transform m_TranRacer;
    public Transform m_TranSkillOil;
    public Transform m_TranOilStationSpot;

    // Top right.
    public GameObject m_ChangeCamera;
    /// <summary>
    /// Shows a letter for the current camera index, 'A' for index 0 upward; SetCameraText writes it
    /// and OnChangeView cycles the index.
    /// </summary>
    public UILabel m_ChangeCameraLabel;
    public GameObject m_GameRecord;
    public GameObject m_SingleTask;
    public UILabel m_SingleTaskLabel;

    // Input buttons.
    public GameObject m_ButtonLeft;
    public GameObject m_ButtonRight;
    public GameObject m_ButtonJump;
    public GameObject m_ButtonNO2;
    public GameObject m_ButtonBoost;
    public GameObject m_ButtonTurbo;

    // Left racer head
    Vector3 m_OrigRacerPos;
    /// <summary>
    /// Racer portrait that slides in during a big boost. Awake stores its editor position in
    /// m_OrigRacerPos and parks it at x = -410, the same x that StopBigBoost tweens it back to.
    /// </summary>
    public GameObject m_LeftRacerRoot;
    public UISprite m_RacerHead;

    // Friend relay.
    public GameObject m_FriendRelay;
    public GameObject m_FriendRelayProgress;
    /// <summary>
    /// Found lazily under the 'Progress' child of m_FriendRelayProgress the first time
    /// UpdateSkillProgressBar needs it, then reused.
    /// </summary>
    UIFilledSprite m_FriendRelayProgressSprite;

    // Warning.
    public GameObject m_RockWarning;
    public GameObject m_NormalWarning;
    public GameObject m_PirateShipWarning;
    public GameObject m_CloneGhostTips;

    // Combo skill.
    public GameUISlotMachine m_SkillComboNum;
    public GameUIBouncingCombo m_SkillBouncingCombo;
    public GameObject barFlyingEffect;

    /// <summary>
    /// Holds the countdown instance most recently made by ShowCountDown4S or ShowCountDown3S; each
    /// call replaces the reference.
    /// </summary>
    [HideInInspector]
    public GameObject m_CountDown;

    /// <summary>
    /// Hidden on each redraw unless its IsPlaying reports an animation still running, and hidden on
    /// pause.
    /// </summary>
    public GameUIPerfectDodge m_PerfectDodge;

    /// <summary>
    /// Indexed by RockEscType cast to int, in step with rockDodgeScore; ActiveRockEscType shows one
    /// entry and a coroutine hides it again.
    /// </summary>
    public GameObject[] rockDodge;
    public UILabel[] rockDodgeScore;

    public AudioClip PerfectDodgeSoundEffect;

    public Transform NPCPlayerNameTrans = null;

    //boss model shows
    //load
    public GameObject heliCopterAppear;
    public GameObject heliCopterDestroied;
    public GameObject heliCopterWin;
    public GameObject chaseBegin;
    public UISprite chaseBeginSpritePlayerPortrait;
    public GameObject chaseSuccess;
    public UISprite chaseSpritePlayerPortrait;
    public GameObject ChaseSuccessScore;
    public UILabel SuccessScore;
    public GameObject chaseFailed;
    public GameObject defeatBoss;

    /// <summary>
    /// Energy buttons driven by mEnergyBtnState: RebuildWidget shows mEnergyBreadTransBtn only in
    /// ES_LARGER_TRANS and mOilFreeBtn only in ES_OIL_FREE, and Update keeps them in step between
    /// redraws.
    /// </summary>
    public GameObject mEnergyBreadTransBtn;
    public GameObject mOilFreeBtn;
    public GameObject mOilFreeBtn_Grad;
    public GameObject mTransformBtn;
    public ParticleSystem wordParticle;
    public Animation wordAnim;
    public Color NewColor;
    private Vector3 wordEffectPos = new Vector3(-0.25f, 0.3f, 0.0f);
    /// <summary>
    /// Editor position of chaseSuccess read in Awake; every enemy banner tweens in to this point.
    /// </summary>
    private Vector3 m_EnemyOriginPos;
    /// <summary>
    /// Same as the origin but with x = 420; banners rest here while hidden.
    /// </summary>
    private Vector3 m_EnemyDissapearPos;
    public GameObject AwardlevelAnim;
    public GameObject SkipLevelAnim; 

    /// <summary>
    /// Becomes true the first time ShowHideSkipLevelAnim hides the skip animation. Awake shows that
    /// animation only while this is false, and RebuildWidget hides it only once this is true.
    /// </summary>
    public bool bShow;
    public UISlicedSprite awardlevelCover;
    public GameObject gasRemind;
    /// <summary>
    /// PlayerPrefs key for the gas reminder. Awake appends the player ID, and _RefreshGasRemind
    /// leaves the reminder untouched when the key ends up as 'GasRemind0'.
    /// </summary>
    string gasRemindStr = "GasRemind";

    /// <summary>
    /// Set by CancelEmergentGas; once true, RefreshGasStatus stops offering the trophy purchase for
    /// the rest of this menu's life.
    /// </summary>
    bool giveupCharge;
    /// <summary>
    /// Replaced in Awake by the player's first trophy price for gas. A value of 0 makes
    /// RefreshGasStatus offer no gas option at all.
    /// </summary>
    public uint buyInGameTrophyPrice = 999;
    /// <summary>
    /// Replaced in Awake. The gold option needs strictly more gold than this: with a price of 9999,
    /// 10000 gold qualifies and 9999 does not.
    /// </summary>
    uint buyInGameGoldPrice = 9999;

    public UISprite[] turboSrpite;
    public UILabel turboCount;
    public UISprite maxSpeed;
    public UILabel[] winScore;
    /// <summary>
    /// Byte buffer that SetCameraText reuses for the camera label letter.
    /// </summary>
    byte[] temp = new byte[2];

    public AudioClip ChallengeProvCarWin;
    public AudioClip ChallengeProvCarFailed;

    //在游戏中，按键ui是否要hide的list;
    public GameObject[] m_inputBtns;

    /// <summary>
    /// Hidden in station layout by HideUI and in DF boss mode by Start.
    /// </summary>
    public GameObject m_MileStone;
    public GameObject m_MileStoneLevel;
    public GameObject m_objCoinAndScore;
    /// <summary>
    /// Effects that SetMileGoldShowNoEff always turns off, whatever it does with m_objCoinAndScore.
    /// </summary>
    public GameObject[] m_objCoinAndScoreEffs;
    public GameObject m_objPauseBtn;
    /// <summary>
    /// Gas bar root. SetGasBarShow mirrors its local y about 0 to show or hide it, and
    /// SetGasBarFadeState tweens it between the HP fade positions.
    /// </summary>
    public GameObject m_objGasBar;
    /// <summary>
    /// Red loss overlay on the gas bar. ApplyDamageReduceGas shows it for one second while it
    /// shrinks from the old gas ratio to the new one.
    /// </summary>
    public UIFilledSprite m_GasBarRedSprite;
    public GameObject m_PlayerHitedEffect;
    public GameObject m_VehicleSkillButton;
    public GameObject m_RacerSkill_HasteFly;
    public GameObject m_RacerSkill_RandomBuffer;
    public GameObject m_RacerSkill_WarGodAngry;
    public GameObject m_RacerSkill_Npc2Oil;
    public GameObject m_RacerSkill_MonsterTruck;
    public GameObject m_RacerSkill_OilComsumeReduce;
    /// <summary>
    /// Prefab names under the Resources folder 'UI/Normal/ItemRacerSkill/'. An empty string means
    /// GetRacerSkillBtn returns null and no button is created.
    /// </summary>
    public string m_RacerSkillPath_HasteFly;
    public string m_RacerSkillPath_RandomBuffer;
    public string m_RacerSkillPath_WarGodAngry;
    public string m_RacerSkillPath_Npc2Oil;
    public string m_RacerSkillPath_MonsterTruck;
    public string m_RacerSkillPath_OilComsumeReduce;
    public GameObject m_comboSkill_Timer;
    public GameObject m_CoinLabel;
    public GameObject m_CoinCountLabel;
    public GameObject m_goTCarSkillButtons;
    //是否邀请了
    public static bool isInviteFriendsButtonClick = false;
    //邀请前端倒计时
    private static float inviteFriendsGasTimer = -1f;
    //邀请有奖励后端倒计时
    public static float emergentGasCountDownTimer = -1f;
    //邀请好友剩余次数
    public static uint remainInviteNum = 3;
    //服务器传返回的文本剩余次数
    public static int remainDescNum = 3;
    //是否邀请过
    public bool m_IsInviteFriendsFinished = false;
    //给油状态机
    EnergyState mEnergyBtnState = EnergyState.ES_NONE;

    /// <summary>
    /// Banner currently shown by Show; HideEnemyPortrait tweens it out and sets this back to null.
    /// </summary>
    GameObject curEnemyAnim;
    public GameObject barEffect;
    bool isSliding;

    /// <summary>
    /// One coin-to-oil progress slot. Slots marked bActive collect coins through curCoinCount, and
    /// the fill shows curCoinCount divided by totalCoinNeeded.
    /// </summary>
    [System.Serializable]
    public class GoldAddOilItem
    {
        public GameObject m_OilGO;
        public UIFilledSprite m_OilFillSprite;
        /// <summary>
        /// Set by GoldAddOil.RebuildWidget from the skill buffer's BufferLifeTime. NonSerialized
        /// keeps inspector values from carrying into play.
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public int totalCoinNeeded = 0;
        private int _curCoinCount = 0;
        [NonSerialized]
        public bool bActive = false;

        /// <summary>
        /// The setter stores the count and redraws the fill clamped to 0..1. It then checks the
        /// run's total coins since the skill started: once TotalCoinCount minus the start gold
        /// reaches totalCoinNeeded, it plays the skill-oil buffer effect and retires the slot.
        /// Example: start gold 100, need 50, total 150 gives 50 ≥ 50, so the slot retires. The
        /// trigger reads the global total, not curCoinCount.
        /// </summary>
        public int curCoinCount
        {
            get { return _curCoinCount; }
            set
            {
                _curCoinCount = value; ;
                m_OilFillSprite.fillAmount = Mathf.Clamp01((float)_curCoinCount / (float)totalCoinNeeded);
                int startGold = VehicleSkillBuffer.EatGoldAddOilStartGold.Value;
                if (GameDataStaticMgr.TotalCoinCount - startGold >= totalCoinNeeded)
                {
                    BufferAdded uiBuffAdded = ssGameWorld.Instance.uiBufferAdded;
                    if (uiBuffAdded)
                    {
                        uiBuffAdded.OnAddBuffer(EBufferType.EBT_SkillOil);
                    }
                    // Deactivating the slot and clearing bActive stop AddGold from feeding it
                    // until RebuildWidget activates it again.
                    m_OilGO.SetActiveRecursively(false);
                    bActive = false;
                }
            }
        }
    }

    /// <summary>
    /// Panel of coin-to-oil slots, one per EBT_EATGOLDADDOIL vehicle skill.
    /// MenuInGame.RebuildWidget calls RebuildWidget, and AddGold adds coins to every active slot.
    /// </summary>
    [System.Serializable]
    public class GoldAddOil
    {
        public GameObject m_OilSkillHead;
        public GoldAddOilItem[] mAddOilList;

        /// <summary>
        /// Matches slots to the skill list by index. Slot i is activated with totalCoinNeeded taken
        /// from buffers[i] when i &lt; buffers.Count, and hidden otherwise. With no skills the
        /// whole head is hidden and the slots are left as they were. Example: 3 slots and 2 buffers
        /// activate slots 0 and 1 and hide slot 2; buffers beyond the slot count get no slot.
        /// </summary>
        public void RebuildWidget()
        {
            List<VehicleSkillBuffer> buffers = VehicleSkillBuffer.GetSkills(EBufferType.EBT_EATGOLDADDOIL);
            if (null != buffers && buffers.Count > 0)
            {
                m_OilSkillHead.SetActiveRecursively(true);
                for (int i = 0; i < mAddOilList.Length; ++i)
                {
                    if (i < buffers.Count)
                    {
                        // The fill here is drawn from the slot's current total before that total
                        // is replaced below. A total of 0, as on a slot never set up, shows an
                        // empty fill instead of dividing.
                        if (mAddOilList[i].totalCoinNeeded > 0)
                        {
                            mAddOilList[i].m_OilFillSprite.fillAmount = Mathf.Clamp01((float)mAddOilList[i].curCoinCount / (float)mAddOilList[i].totalCoinNeeded);
                        }
                        else
                        {
                            mAddOilList[i].m_OilFillSprite.fillAmount = 0f;
                        }
                        // The buffer's BufferLifeTime is used as the coin count the slot needs,
                        // truncated to int.
                        mAddOilList[i].totalCoinNeeded = (int)buffers[i].BufferLifeTime;
                        mAddOilList[i].m_OilGO.SetActiveRecursively(true);
                        mAddOilList[i].bActive = true;
                    }
                    else
                    {
                        mAddOilList[i].m_OilGO.SetActiveRecursively(false);
                        mAddOilList[i].bActive = false;
                    }
                }
            }
            else
            {
                m_OilSkillHead.SetActiveRecursively(false);
            }
        }

        /// <summary>
        /// Adds value to each active slot through the curCoinCount setter, so every call may also
        /// retire slots whose goal the run's coin total has reached.
        /// </summary>
        public void AddGold(int value)
        {
            for (int i = 0; i < mAddOilList.Length; ++i)
            {
                if (mAddOilList[i].bActive)
                    mAddOilList[i].curCoinCount += value;
            }
        }
    }

    public GoldAddOil goldAddOil;

    /// <summary>
    /// Station-mode goals panel: one ItemGoal row per win condition that can be shown, plus a
    /// single end-condition widget (time, mileage or speed) chosen from the first end condition.
    /// Awake must run before RebuildWidget because it creates m_ItemList, and Update keeps the rows
    /// and the end widget current.
    /// </summary>
    [System.Serializable]
    public class LevelGoal
    {
        public GameObject m_Goals;
        public GameObject m_GoalsBackGround;
        public UIGrid m_goalGrid;

        /// <summary>
        /// Set once the rows are built, so later RebuildWidget calls do not add a second set.
        /// </summary>
        bool m_Showed = false;
        List<GameObject> m_ItemList;
        public GameObject m_MileType;
        public GameObject m_SpeedType;
        public GameObject m_TimeType;

        //从rateCfg拿出的数据结构
        Protocol.SingleRateCfg m_rateCfg;

        /// <summary>
        /// Called from MenuInGame.Awake. Creates the row list, hides the three end-condition
        /// widgets and the background, and leaves m_Goals visible only in station mode.
        /// </summary>
        public void Awake()
        {
            m_Showed = false;
            m_ItemList = new List<GameObject>();
            m_Goals.SetActiveRecursively(false);
            if (bStationModeUI)
            {
                m_Goals.SetActiveRecursively(true);
            }

            m_MileType.SetActiveRecursively(false);
            m_SpeedType.SetActiveRecursively(false);
            m_TimeType.SetActiveRecursively(false);

            m_GoalsBackGround.SetActiveRecursively(false);
        }

        /// <summary>
        /// Builds the rows once, in station mode with station start data. Rank and station-complete
        /// conditions get no row; every other win condition instantiates an ItemGoal prefab under
        /// the grid, a PVP variant in WorldPVP. The grid is then laid out, the background sized and
        /// the end-condition widget chosen. Outside station mode the background is hidden on every
        /// call.
        /// </summary>
        public void RebuildWidget()
        {
            //处理目标初始化
            if (bStationModeUI &&
                ssPlayerInfo.Instance.StartGameDataParam.bHasStationStartParam == 1 &&
                !m_Showed)
            {
                SingleStationGameCfg rateCfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
                if (rateCfg != null && rateCfg.stRateCfg != null)
                {
                    m_rateCfg = rateCfg.stRateCfg;
                    if (null != m_rateCfg)
                    {
                        for (int i = 0; i < m_rateCfg.stWinConds.bCondNum; ++i)
                        {
                            JudgeCond judgeCond = m_rateCfg.stWinConds.astConds[i];
                            //通关类型不给做任何显示
                            switch (judgeCond.bParamType)
                            {
                                case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONRANK:
                                case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_STATIONCOMPLETE:
                                    break;
                                default:
                                    {
                                        GameObject obj = null;
                                        // WorldPVP loads a separate row prefab; both prefabs must
                                        // carry an ItemGoal component, or the Init call below has
                                        // nothing to call on.
                                        if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
                                        {
                                            obj = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/ItemGoalPVP")) as GameObject;
                                        }
                                        else
                                        {
                                            obj = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/ItemGoal")) as GameObject;
                                        }
                                        // Parent first, then reset scale and position, so the row
                                        // starts at the grid's origin until Reposition lays it
                                        // out.
                                        obj.transform.parent = m_goalGrid.transform;
                                        obj.transform.localScale = Vector3.one;
                                        obj.transform.localPosition = Vector3.zero;
                                        obj.GetComponent<ItemGoal>().Init(judgeCond);
                                        m_ItemList.Add(obj);
                                    }
                                    break;
                            }
                        }
                        // Reposition lays out the new children; the background is then sized from
                        // the row count.
                        m_goalGrid.Reposition();
                        SetGoldBackGround();
                        m_Showed = true;
                    }
                }

                // RebuildLevelTypeWidget reads m_rateCfg, which is set only in the config branch
                // just above.
                RebuildLevelTypeWidget();
            }

            if (!bStationModeUI)
            {
                if (null != m_GoalsBackGround)
                {
                    m_GoalsBackGround.SetActiveRecursively(false);
                }
            }

            // In WorldPVP the time widget moves to a fixed local spot, keeping its own z.
            if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
            {
                m_TimeType.transform.localPosition = new Vector3(-70.0f, -180.0f, m_TimeType.transform.localPosition.z);
            }
        }
            
        /// <summary>
        /// Stretches the background's y scale to fit the rows at 33 per row plus 20; for example 3
        /// rows give 3 * 33 + 20 = 119. With no rows the background is hidden.
        /// </summary>
        void SetGoldBackGround()
        {
            if (m_GoalsBackGround != null)
            {
                int goalItemNum = m_ItemList.Count;
                if (goalItemNum <= 0)
                {
                    m_GoalsBackGround.SetActiveRecursively(false);
                }
                else
                {

                    m_GoalsBackGround.SetActiveRecursively(true);
                    Vector3 new_scale;
                    new_scale = new Vector3();
                    new_scale.x = m_GoalsBackGround.transform.localScale.x;
                    new_scale.y = goalItemNum * 33 + 20;
                    new_scale.z = m_GoalsBackGround.transform.localScale.z;
                    m_GoalsBackGround.transform.localScale = new_scale;
                }
            }
        }

        /// <summary>
        /// Hides all three end widgets, then shows the one matching the type of the first end
        /// condition. DRIVETIME shows the limit as seconds with two digits after the point, MILAGE
        /// writes the goal value, and SPEED goes through ShowSpeedWarning. Any other type leaves
        /// all three hidden.
        /// </summary>
        void RebuildLevelTypeWidget()
        {
            m_MileType.SetActiveRecursively(false);
            m_SpeedType.SetActiveRecursively(false);
            m_TimeType.SetActiveRecursively(false);

            JudgeCond judgeCond = m_rateCfg.stEndConds.astConds[0];
            switch (judgeCond.bParamType)
            {
                case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_DRIVETIME:
                    m_TimeType.SetActiveRecursively(true);
                    //警告状态消失
                    m_TimeType.transform.Find("UI_LevelType_caution").gameObject.SetActiveRecursively(false);
                    // The value is split as thousandths: 65432 gives 65 whole units and (65432 -
                    // 65000) / 10 = 43, shown as '65.43'. D2 pads a single digit, so 5 becomes
                    // '05'.
                    uint hMillSec = judgeCond.dwParamValue;
                    uint hSec = hMillSec / 1000;
                    uint tMillSec = (hMillSec - hSec * 1000) / 10;
                    m_TimeType.transform.Find("LabelLeftTime").GetComponent<UILabel>().text = hSec.ToString() + "." + tMillSec.ToString("D2");
                    break;

                case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE:
                    m_MileType.SetActiveRecursively(true);
                    uint mile = judgeCond.dwParamValue;
                    m_MileType.transform.Find("LabelGoal").GetComponent<UILabel>().text = mile.ToString();
                    break;

                case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_SPEED:
                    {
                        ShowSpeedWarning(true);
                       break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Per-frame refresh of the end widget from the station manager's live value. For time,
        /// that value is taken as time used: it is clamped to the limit, subtracted from it, and
        /// formatted as in RebuildLevelTypeWidget. For mileage, the current value is clamped to the
        /// goal, written to the label, and the arrow's y moves along a line from -88 at zero to 62
        /// at the goal.
        /// </summary>
        void UpdateLevelTypeWidget()
        {
            if (m_rateCfg != null)
            {
                JudgeCond judgeCond = m_rateCfg.stEndConds.astConds[0];

                switch (judgeCond.bParamType)
                {
                    case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_DRIVETIME:
                        float RemainTime = ssGameWorld.Instance.StationModeMgr.GetStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_DRIVETIME);
						float TotalTime = judgeCond.dwParamValue;

                        // The clamp keeps LeftTime at zero or above, so the uint casts below never
                        // get a negative input.
                        if (RemainTime > TotalTime)
                        {
                            RemainTime = TotalTime;
                        }

						float LeftTime = TotalTime - RemainTime;
                        
						// Example: LeftTime 9876 gives hSec 9.876, whole part 9, and tMillSec
						// (9876 - 9000) / 10 = 87.6, which prints as 87, so the label reads
						// '9.87'.
						float hSec = LeftTime / 1000;
                        float tMillSec = (LeftTime - (uint)hSec * 1000) / 10;
                        m_TimeType.transform.Find("LabelLeftTime").GetComponent<UILabel>().text = ((uint)hSec).ToString() + "." + ((uint)tMillSec).ToString("D2");
                        // In WorldPVP the caution child and checkpoint sound start once when 10000
                        // or fewer thousandths (10 seconds) remain; m_IsTimeWarningActive keeps
                        // them from restarting every frame.
                        if (LeftTime <= 10000 && LeftTime > 0 && !m_IsTimeWarningActive && ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
                        {
                            m_IsTimeWarningActive = true;
                            ShowTimeWarning(true); 
                        }
                        // hSec is at most zero only when LeftTime has run out, so the checkpoint
                        // sound stops at the end of the time limit.
                        if (hSec <= 0 && m_IsTimeWarningActive && ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
                        {
                            ssAudioManager.Instance.StopEffect(SoundEffectType.checkpoint);
                        }
                        break;

                    case (byte)ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE:
                        // Station mileage value cast to uint and clamped, so neither the label nor
                        // the arrow goes past the goal.
                        uint mile = (uint)ssGameWorld.Instance.StationModeMgr.GetStationData(ENMCONDPARAMTYPE.CONDPARAMTYPE_MILAGE);
                        uint totalMile = judgeCond.dwParamValue;
                        if (mile > totalMile)
                        {
                            mile = totalMile;
                        }
                        m_MileType.transform.Find("LabelCurrent").GetComponent<UILabel>().text = mile.ToString();

                        // Note: -88 and 62 are hard coded, bad!
                        Transform t = m_MileType.transform.Find("Arrow");
                        // Example: 300 of 1000 gives Lerp(-88, 62, 0.3) = -88 + 150 * 0.3 = -43
                        // for the arrow's y.
                        t.localPosition = new Vector3(t.localPosition.x, Mathf.Lerp(-88.0f, 62.0f, (float)mile / (float)totalMile), t.localPosition.z);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Latched to true by the first time warning; nothing in this class sets it back to false.
        /// </summary>
        bool m_IsTimeWarningActive = false;

        /// <summary>
        /// Ticks each row's ItemGoal.Update and then the end widget, only in station mode once the
        /// rows are built. MenuInGame.Update calls this every frame.
        /// </summary>
        public void Update()
        {
            if (bStationModeUI && m_Showed)
            {
                for (int i = 0; i < m_ItemList.Count; ++i)
                {
                    m_ItemList[i].GetComponent<ItemGoal>().Update();
                }

                UpdateLevelTypeWidget();
            }
        }

        /// <summary>
        /// Destroys each row GameObject and empties the list.
        /// </summary>
        void Reset()
        {
            for (int i = 0; i < m_ItemList.Count; ++i)
            {
                UnityEngine.Object.Destroy(m_ItemList[i]);
            }
            m_ItemList.Clear();
        }

        /// <summary>
        /// Toggles the caution child but plays the checkpoint effect whatever bShow is;
        /// UpdateLevelTypeWidget stops that sound through StopEffect.
        /// </summary>
        public void ShowTimeWarning(bool bShow)
        {
            GameObject obj = m_TimeType.transform.Find("UI_LevelType_caution").gameObject;
            obj.SetActiveRecursively(bShow);
            ssAudioManager.Instance.playEffect(SoundEffectType.checkpoint, ssPlayerVehicle.Instance.Position, true);
        }

        /// <summary>
        /// Sets up the speed widget: toggles it, writes the first end condition's value as the
        /// goal, and starts with its caution and win children hidden. ShowSpeedWarningLowSpeed and
        /// ShowSpeedWarningWin switch those children later.
        /// </summary>
        public void ShowSpeedWarning(bool bShow)
        {
            m_SpeedType.SetActiveRecursively(bShow);
            uint speed = m_rateCfg.stEndConds.astConds[0].dwParamValue;
            m_SpeedType.transform.Find("LabelGoal").GetComponent<UILabel>().text = speed.ToString();
            m_SpeedType.transform.Find("UI_LevelType_caution").gameObject.SetActiveRecursively(false);
            m_SpeedType.transform.Find("UI_LevelType_win").gameObject.SetActiveRecursively(false);
        }

        public void ShowSpeedWarningLowSpeed(bool bShow)
        {
            GameObject obj = m_SpeedType.transform.Find("UI_LevelType_caution").gameObject;
            // Toggles only on a change, so callers may call this every frame without repeating the
            // recursive activation.
            if (obj != null && obj.active != bShow)
            {
                obj.SetActiveRecursively(bShow);
            }
        }

        public void ShowSpeedWarningWin(bool bShow)
        {
            GameObject obj = m_SpeedType.transform.Find("UI_LevelType_win").gameObject;
            if (obj != null && obj.active != bShow)
            {
                obj.SetActiveRecursively(bShow);
            }
        }

    
    };

    public LevelGoal levelGoal;

   

    /// <summary>
    /// Emergency-gas prompt: a head node with an icon and a count, plus one of four action buttons.
    /// SetAddGasType is its single entry point; MenuInGame.RefreshGasStatus decides which type to
    /// show.
    /// </summary>
    [System.Serializable]
    public class EmergentGas
    {
        public GameObject nodeHead;
        public UISprite typeIcon;
        public UISprite addGasMoneyBg;
        public UILabel typeCount;
        public UISprite addGasTypeIcon;

        public GameObject btnNormalUse;
        public GameObject btnInviteFriends;
        public GameObject btnGoldBuyUse;
        public UILabel useGoldCount;
        public GameObject btnTrophyBuyUse;
        public UILabel useTrophyCount;

        //自动开启倒计时
        public GameObject countdown;
        //自动开启的UISprite倒计时
        public UIFilledSprite countdownSprite;
        //邀请的UISprite倒计时
        public UIFilledSprite inviteCountdownSprite;

        /// <summary>
        /// Starts the invite countdown that MenuInGame.Update advances. Update needs both a timer
        /// of 0 or more and the invite-progress flag before it runs the countdown.
        /// </summary>
        public void OnCountDown()
        {
            //开始读邀请条件
            inviteFriendsGasTimer = 0;
            ssEmergentGasData.InInviteFriendsForGasProgress = true;
        }

        /// <summary>
        /// First sets the head's visibility and the shared flags, then sets up buttons and texts
        /// for the type. Any type other than none marks a purchase as in progress. none hides the
        /// head, stops both countdown timers by setting them to -1, and clears the buy status
        /// unless a gas request is in flight. count feeds the count label and useCount the price
        /// label.
        /// </summary>
        public void SetAddGasType(AddGasType type, int count = 0, int useCount = 0)
        {
            if(type == AddGasType.inviteFriends)
            {
                nodeHead.SetActiveRecursively(true);
            }
            else if(type != AddGasType.none && type != AddGasType.inviteFriends)
            {
                ssEmergentGasData.InBuyEmergentGasStatus = true;
                nodeHead.SetActiveRecursively(true);
            }
            else
            {
                // While a gas request is in flight, the buy status is left set for the response
                // handlers to clear.
                if (!ssEmergentGasData.InEmergentGasProgress)
                {
                    ssEmergentGasData.InBuyEmergentGasStatus = false;
                }
                
                nodeHead.SetActiveRecursively(false);
                //取消倒计时
                inviteFriendsGasTimer = -1;
                emergentGasCountDownTimer = -1;
            }
            
                

            switch (type)
            {
                // Invite mode hides the count, the price background and the auto countdown, and
                // shows only the invite countdown and the invite button.
                case AddGasType.inviteFriends:
                    NGUITools.SetActive(typeIcon.gameObject, false);
                    NGUITools.SetActive(typeCount.gameObject, false);
                    NGUITools.SetActive(addGasMoneyBg.gameObject, false);
                    NGUITools.SetActive(countdownSprite.gameObject, false);
                    NGUITools.SetActive(inviteCountdownSprite.gameObject, true);
                    addGasTypeIcon.spriteName = "ItemIcon14";
                    btnGoldBuyUse.SetActiveRecursively(false);
                    btnTrophyBuyUse.SetActiveRecursively(false);
                    btnNormalUse.SetActive(false);
                    btnInviteFriends.SetActive(true);

                    break;
                // Free use shows a localized text in the count label; count is not written here.
                case AddGasType.freeUse:
                    //买加油同样有免费使用的次数
                    typeIcon.spriteName = "ItemIcon14";
                    typeCount.text = Localization.instance.Get("MenuInGame_count");
                    addGasTypeIcon.spriteName = "ItemIcon14";

                    btnGoldBuyUse.SetActiveRecursively(false);
                    btnTrophyBuyUse.SetActiveRecursively(false);
                    NGUITools.SetActive(inviteCountdownSprite.gameObject, false);
                    btnNormalUse.SetActive(true);
                    btnInviteFriends.SetActive(false);

                    break;
                case AddGasType.normalUseItem:
                    typeIcon.spriteName = "ItemIcon14";
                    typeCount.text = count.ToString();
                    addGasTypeIcon.spriteName = "ItemIcon14";

                    btnGoldBuyUse.SetActiveRecursively(false);
                    btnTrophyBuyUse.SetActiveRecursively(false);
                    NGUITools.SetActive(inviteCountdownSprite.gameObject, false);
                    btnNormalUse.SetActive(true);
                    btnInviteFriends.SetActive(false);
                    break;

                // count is the player's gold and useCount the gold price, both passed in by
                // RefreshGasStatus.
                case AddGasType.buyUseGold:
                    typeIcon.spriteName = "Gold";
                    addGasTypeIcon.spriteName = "ItemIcon14";
                    typeCount.text = count.ToString();
                    useGoldCount.text = useCount.ToString();

                    btnNormalUse.SetActiveRecursively(false);
                    btnTrophyBuyUse.SetActiveRecursively(false);
                    NGUITools.SetActive(inviteCountdownSprite.gameObject, false);
                    btnGoldBuyUse.SetActive(true);
                    btnInviteFriends.SetActive(false);
                    break;

                // The trophy purchase uses a different gas icon from the other types.
                case AddGasType.buyUseTrophy:
                    
                    typeIcon.spriteName = "Trophy";
                    addGasTypeIcon.spriteName = "addGas";
                    typeCount.text = count.ToString();
                    useTrophyCount.text = useCount.ToString();

                    btnNormalUse.SetActiveRecursively(false);
                    btnGoldBuyUse.SetActiveRecursively(false);
                    NGUITools.SetActive(inviteCountdownSprite.gameObject, false);
                    btnTrophyBuyUse.SetActive(true);
                    btnInviteFriends.SetActive(false);
                    break;
                default:
                    break;
            }
        }
    }

    public EmergentGas emergentGas;

    /// <summary>
    /// Chooses the localized string family in ShowBossBattleHead. Enter and Start also play the
    /// boss voice, and Enter takes its boss ID from the start animation rather than the current
    /// boss event.
    /// </summary>
    public enum BossBattleLeftHeadTipsType
    {
        Enter,
        Start,
        Percentage80,
        Percentage50,
        Percentage10,
        Death,
        Leave,
    }

    ScoreAdded _uiScoAdded;
    /// <summary>
    /// Fetched from the game UI the first time it is read and cached after that; SetCameraText is
    /// the only user in this class.
    /// </summary>
    ScoreAdded uiScoAdded
    {
        get
        {
            if (_uiScoAdded == null)
            {
                _uiScoAdded = ssGameWorld.Instance.GameUI.GetComponent<ScoreAdded>();
            }
            return _uiScoAdded;
        }
    }

    bool ForceArmoredCar;

    public bool ShouldGenerateArmoredCar
    {
        get
        {
            return ForceArmoredCar;
        }
    }

    BufferAdded uiBufferAdded;
    /// <summary>
    /// Cached copy of the world's buffer-added UI, read again while the cache is null.
    /// </summary>
    BufferAdded UIBufferAdded
    {
        get
        {
            if (uiBufferAdded == null)
            {
                uiBufferAdded = ssGameWorld.Instance.uiBufferAdded;
            }
            return uiBufferAdded;
        }
    }

    ssScoreMgr _scoreMgr;
    ssScoreMgr scoreMgr
    {
        get
        {
            if (_scoreMgr == null)
            {
                _scoreMgr = ssScoreMgr.Instance;
            }

            return _scoreMgr;
        }
    }

    //玩家是否使用过该功能
    public bool m_IsUsedEmergentGas = false;
    //玩家是否使用过了邀请得加油
    bool m_IsUsedInviteGas = false;

    /// <summary>
    /// Which gas option EmergentGas shows; none hides the prompt. RefreshGasStatus picks in order:
    /// inviteFriends, then an item (freeUse or normalUseItem) or gold, then trophies.
    /// </summary>
    public enum AddGasType
    {
        none,
        normalUseItem,
        buyUseGold,
        buyUseTrophy,
        freeUse,
        inviteFriends,
    }

    int chaseScore;

    public enum SkillType
    {
        EST_None,
        EST_FriendRelay,
        EST_GhostRider,
        EST_SummonTruck,
        EST_HasteFly,
        EST_WarGodAngry,
    }
    /// <summary>
    /// Owner of the shared skill progress bar. Update and Hide calls from any other SkillType are
    /// ignored.
    /// </summary>
    SkillType curSkillType = SkillType.EST_None;

    /// <summary>
    /// State of the energy buttons. Update moves it to ES_LARGER_TRANS when energy is full, to
    /// ES_OIL_FREE when accumulated energy reaches the oil-free minimum outside station mode, and
    /// to ES_NONE otherwise; using either button sets it back to ES_NONE.
    /// </summary>
    public enum EnergyState
    {
        ES_NONE,
        ES_OIL_FREE,
        ES_LARGER_TRANS,
    }

    ssPlayerInfo _playerInfo;
    protected ssPlayerInfo PlayerInfo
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

    ssPlayerVehicle _player;
    /// <summary>
    /// Looks the singleton up again whenever the cached vehicle's GameObject is inactive, so a
    /// replaced or disabled vehicle is not kept.
    /// </summary>
    protected ssPlayerVehicle player
    {
        get
        {
            if (_player == null || !_player.CachedGameObject.active)
            {
                _player = ssPlayerVehicle.Instance;
            }
            return _player;
        }
    }

    /// <summary>
    /// Per-frame driver. It advances the invite countdown and then the post-request gas countdown,
    /// ticks the relay skill bar, sets the energy buttons and the transform button, and in boss or
    /// shooting modes updates the distance bar, low-gas warning, HP and boss-HP bars. Outside
    /// station mode it hides the end-condition widgets, and it finishes with LevelGoal.Update.
    /// </summary>
    private void Update()
    {
        // The invite timer runs only after OnCountDown set it to 0 and while the invite flag
        // holds; -1 means stopped.
        if (inviteFriendsGasTimer >= 0 && ssEmergentGasData.InInviteFriendsForGasProgress)
        {
            if(remainInviteNum >= 1)
            { 
                // The fill falls from 1 to 0 over 3 seconds, so at 1.5 s it is 0.5. While the
                // invite dialog is open the fill is not redrawn but the timer keeps counting, so
                // after the dialog the fill is recomputed from the full elapsed time.
                inviteFriendsGasTimer += Time.deltaTime;
                 //开始邀请前端倒计时
                if(emergentGas.inviteCountdownSprite.active)
                {
                    //弹框期间冻结前段倒计时
                    if(!ssEmergentGasData.InInviteFriendsDialogProgress)
                    {
                        emergentGas.inviteCountdownSprite.fillAmount = 1f - inviteFriendsGasTimer / 3f;
                     }

                    // Escape or an empty fill ends the invite step and returns to ASK_GAS through
                    // EndInviteFriendsForGas.
                    if (Input.GetKeyUp(KeyCode.Escape) || emergentGas.inviteCountdownSprite.fillAmount <= 0)
                    {

                        EndInviteFriendsForGas();
                    }
                } 
                //表示是正在接收的状态
                else if(emergentGas.countdownSprite.active)
                {
                    // If the auto countdown is showing instead of the invite one, the invite
                    // counts as used and the post-request countdown starts from 0.
                    m_IsUsedInviteGas = true;
                    emergentGasCountDownTimer = 0;
                    ssEmergentGasData.InInviteFriendsForGasProgress = false;
                }
            }

            // With no invites left, the flow goes straight to the post-request countdown.
            if(remainInviteNum <= 0)
            {
                 emergentGasCountDownTimer = 0;
                 ssEmergentGasData.InInviteFriendsForGasProgress = false;
            }
        }

        // A timer of 0 or more means the 3-second countdown is running. It stops when
        // SetAddGasType(none) sets it to -1, which RefreshGasStatus reaches once the timeline has
        // left ASK_GAS.
        if (emergentGasCountDownTimer >= 0)
        {
            //开始进行后端倒计时
            ssLogger.LogWarning("Start to emergentGas Timer");
            emergentGasCountDownTimer += Time.deltaTime;
            // Same 3-second ramp as the invite fill: 1 at start, 0 after 3 seconds.
            emergentGas.countdownSprite.fillAmount = 1f - emergentGasCountDownTimer / 3;
            ssLogger.LogWarning("countdownSprite.fillAmount is: " + emergentGas.countdownSprite.fillAmount);
            // On escape or timeout the offer closes. Both gas flags are cleared and the timeline
            // moves to AFTER_ASK_GAS before RefreshGasStatus, so the refresh hides the prompt and
            // stops this timer.
            if (Input.GetKeyUp(KeyCode.Escape) || emergentGas.countdownSprite.fillAmount <= 0f)
            {
                ssEmergentGasData.InEmergentGasProgress = false;
                ssEmergentGasData.InBuyEmergentGasStatus = false;
                ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.AFTER_ASK_GAS;
                //邀请后端倒计时取消
                RefreshGasStatus();
            }
        }

        // Relay skill bar armed by ShowRelaySkill. The fill is 1 minus elapsed over total, so 2 s
        // of an 8 s skill gives 0.75. At zero the bar hides and both values reset, and a total of
        // 0 keeps this block from running.
        if (m_SkillExsitTime > 0)
        {
            m_SkillProgressTimer += Time.deltaTime;
            m_SpriteSkillProgress.fillAmount = 1f - (m_SkillProgressTimer / m_SkillExsitTime);

            if (m_SpriteSkillProgress.fillAmount <= 0)
            {
                m_SkillProgressTimer = 0;
                m_SkillExsitTime = 0;
                m_goSkillProgress.SetActiveRecursively(false);
            }

        }

        // Energy buttons are only managed in combo-energy mode, and only once gas consumption has
        // started or in station mode.
        if (ssGameWorld.EnableComboEnergyMode)
        {
            float AccumulateEnergy = player.AccumulateEnergy;
            if (player.StartConsumeGas || ssGameWorld.gameMode == ssGameWorld.GameMode.GAMEMODE_STATION)
            {
                // Full energy takes priority over the oil-free threshold, and station mode never
                // offers the oil-free button.
                if (ssPlayerVehicle.EnergyFull )
                {
                    TriggerFullEnergy();
                }
                else if (AccumulateEnergy >= player.minOilFreeEnergy && ssGameWorld.gameMode != ssGameWorld.GameMode.GAMEMODE_STATION)
                {
                    TriggerCanUseOilFreeBuffer();
                }
                else
                {
                    // Below the threshold the state returns to ES_NONE and both live buttons are
                    // hidden; checking active first skips the recursive toggle when they are
                    // already hidden.
                    mEnergyBtnState = EnergyState.ES_NONE;
                    if (ssGameWorld.gameMode != ssGameWorld.GameMode.GAMEMODE_STATION)
                    {
                        TriggerCanUseOilFreeGray();
                    }
                    if (mOilFreeBtn.active )
                    {
                        mOilFreeBtn.SetActiveRecursively(false);
                    }
                    if (mEnergyBreadTransBtn.active )
                    {
                        mEnergyBreadTransBtn.SetActiveRecursively(false);
                    }
                }
            }
            else
            {
                mEnergyBtnState = EnergyState.ES_NONE;
                if (mOilFreeBtn_Grad.active )
                {
                    mOilFreeBtn_Grad.SetActiveRecursively(false);
                }
                if (mOilFreeBtn.active )
                {
                    mOilFreeBtn.SetActiveRecursively(false);
                }
                if (mEnergyBreadTransBtn.active )
                {
                    mEnergyBreadTransBtn.SetActiveRecursively(false);
                }
            }
        }
        UpdateTransformBtnActive();

        if (ssGameWorld.Instance.IsInDFBossMode || ssGameWorld.Instance.IsInStationShootingMode)
        {


            // The car marker and yellow fill show progress between the previous and next boss
            // event distances, only when their difference is positive. Example: previous 1000,
            // next 2000, current 1500 give a ratio of 0.5 and a car x of 188 * 0.5 + 122 = 216.
            if (ssGameWorld.Instance.EventManager.uNextBossEventDis - ssGameWorld.Instance.EventManager.uPreBossEventDis > 0)
            {
                float Ratio = (ssGameWorld.Instance.fCurDistance - ssGameWorld.Instance.EventManager.uPreBossEventDis) / (ssGameWorld.Instance.EventManager.uNextBossEventDis - ssGameWorld.Instance.EventManager.uPreBossEventDis);
                m_Distance.transform.Find("Car").localPosition = new Vector3(188 * Ratio + 122, -41, 0);
                m_Distance.transform.FindChild("FillYellow").GetComponent<UIFilledSprite>().fillAmount = Ratio;
            }

            // Low-gas warning below 20% of tank capacity, for example below 20 in a tank of 100.
            // bInNoOilWarningStatus makes start and stop fire once per crossing rather than every
            // frame.
            float lowGasValue = 0.2f * player.MaxFuelTankCapacity;
            if (bInNoOilWarningStatus)
            {
                if (ssPlayerVehicle.Instance.Gas > lowGasValue)
                {
                    StopLowHPWarning();
                }
            }
            else
            {
                if (ssPlayerVehicle.Instance.Gas < lowGasValue)
                {
                    StartLowHPWarning();
                }
            }
           
            // The HP bar here shows the gas ratio clamped to 0..1. The percent label appears only
            // in station shooting mode and is capped at 100.
            m_HPSprite.fillAmount = Mathf.Clamp01(player.Gas / ssPlayerVehicle.Instance.MaxFuelTankCapacity);
            if (m_HPPercent)
            {
                if (ssGameWorld.Instance.IsInStationShootingMode)
                {
                    m_HPPercent.gameObject.SetActiveRecursively(true);
                    m_HPPercent.text = (int)(Mathf.Min(1f,player.Gas / ssPlayerVehicle.Instance.MaxFuelTankCapacity) * 100) + "%";
                }
                else
                {
                    m_HPPercent.gameObject.SetActiveRecursively(false);
                }
            }

            // The boss HP fill follows HP over MaxHP. The percent text appears only in station
            // boss mode while the blood panel is active, truncated to an int.
            if (ssGameWorld.Instance.EventManager.BossMecha != null)
            {
                m_BossBloodFill.fillAmount = Mathf.Clamp01(ssGameWorld.Instance.EventManager.BossMecha.HP / ssGameWorld.Instance.EventManager.BossMecha.MaxHP);
                if (m_BossBloodPercent)
                {
                    if (ssGameWorld.Instance.IsInStationBossMode && m_BossBlood.active)
                    {
                        m_BossBloodPercent.gameObject.SetActiveRecursively(true);
                        m_BossBloodPercent.text = (int)((ssGameWorld.Instance.EventManager.BossMecha.HP / ssGameWorld.Instance.EventManager.BossMecha.MaxHP) * 100) + "%";
                    }
                    else
                    {
                        m_BossBloodPercent.gameObject.SetActiveRecursively(false);
                    }
                }
            }

         
        }

        // Outside station mode the three end-condition widgets are hidden again every frame.
        if (!bStationModeUI)
        {
            levelGoal.m_MileType.SetActiveRecursively(false);
            levelGoal.m_SpeedType.SetActiveRecursively(false);
            levelGoal.m_TimeType.SetActiveRecursively(false);

        }



        // In GM_SINGLE_MILE the game record is hidden every frame, so calls that show it elsewhere
        // last at most until the next frame.
        if (ssPlayerInfo.m_RaceMode == GameMode.GM_SINGLE_MILE)
        {
            m_GameRecord.SetActiveRecursively(false);
        }
        levelGoal.Update();
    }

    bool bInNoOilWarningStatus = false;
    /// <summary>
    /// Starts the looping no-oil sound and a looping tween of the HP bar toward a pale red over 0.8
    /// s.
    /// </summary>
    void StartLowHPWarning()
    {
        bInNoOilWarningStatus = true;
        player.PlayVehicleSound(ssVehicle.VehicleSoundType.noOilWarning, true, 1, false);
        TweenColor tc = TweenColor.Begin(m_HPSprite.gameObject, 0.8f, new Color(1, 0.5f, 0.5f));
        tc.style = UITweener.Style.Loop;
    }

    /// <summary>
    /// Stops the sound and tweens the bar back to white once over 0.1 s. NGUI's TweenColor.Begin
    /// reuses the tween on the same object, which ends the loop.
    /// </summary>
    void StopLowHPWarning()
    {
        bInNoOilWarningStatus = false;
        player.StopVehicleSound(ssVehicle.VehicleSoundType.noOilWarning);
        Color whiteColor = new Color(1, 1, 1);
        TweenColor.Begin(m_HPSprite.gameObject, 0.1f, whiteColor).style = UITweener.Style.Once;
    }

    public void HideRelayWidgets()
    {
        m_RelayCars.SetActiveRecursively(false);
        m_AverageSpeed.SetActiveRecursively(false);
        m_RelaySkill.SetActiveRecursively(false);
    }
    /// <summary>
    /// Hides the four fixed slots Car1 to Car4, then fills one slot per selected car ID in order,
    /// loading its icon from 'UI/CarIconPic/' plus the ID. The selected list is expected to hold no
    /// more than the four slots.
    /// </summary>
    public void BuildRelayCars()
    {
        m_RelayCars.SetActive(true);

        for (int i = 1; i <= 4; ++i)
            m_RelayCars.transform.Find("Car" + i).gameObject.SetActiveRecursively(false);

        List<uint> CarIDSelected = new List<uint>();
        ssVehicleRelayData.GetCarIDSelected(ref CarIDSelected);

        for (int i = 0; i < CarIDSelected.Count; ++i)
        {
            Transform tfCar = m_RelayCars.transform.Find("Car" + (i + 1));
            tfCar.gameObject.SetActiveRecursively(true);

            tfCar.Find("Arrow").gameObject.SetActiveRecursively(false);
            tfCar.Find("Frame1").gameObject.SetActiveRecursively(false);
            tfCar.Find("effect").gameObject.SetActiveRecursively(false);
            tfCar.Find("ItemFlash2").gameObject.SetActiveRecursively(false);

            UITexture carIcon = tfCar.Find("CarIcon/CarIcon").GetComponent<UITexture>();
            carIcon.mainTexture = Resources.Load("UI/CarIconPic/" + CarIDSelected[i]) as Texture;
        }
    }
    /// <summary>
    /// index is 1-based to match the child names. The current car is highlighted; from the second
    /// car on, the previous one loses its highlight, is dimmed to 40% gray, and the racer talk
    /// bubble shows for 2 seconds.
    /// </summary>
    public void ShowRunningCar(uint index)
    {
        Transform tfCar = m_RelayCars.transform.Find("Car" + index);
        if (null != tfCar)
        {
            ShowRelayCar(tfCar, true);
        }

        if (index > 1)
        {
            Transform tfCarPre = m_RelayCars.transform.Find("Car" + (index - 1));
            if (null != tfCarPre)
            {
                ShowRelayCar(tfCarPre, false);
                tfCarPre.Find("CarIcon/CarIcon").GetComponent<UITexture>().color = new Color(0.4f, 0.4f, 0.4f);
            }
            ShowRacerTalks(2);
        }
        
    }

    #region
    
    /// <summary>
    /// StartCoroutine needs an active GameObject, so the talk is skipped while the menu is
    /// inactive.
    /// </summary>
    public void ShowRacerTalks(float delayTime = 2)
    {
        if (this.gameObject.active)
            StartCoroutine(ShowRacerTalk(delayTime));
    }

    /// <summary>
    /// Sets the head to 'G' plus the racer ID and a localized RelayRacerTalks line picked by
    /// NGUITools.RandomRange(1, 5). It slides in to (0, -40) over 0.2 s, waits delayTime and slides
    /// out to x = -360.
    /// </summary>
    IEnumerator ShowRacerTalk(float delayTime)
    {
        UISprite racerHead = m_RelayRacerHead.transform.Find("Character/Parent/BK").GetComponent<UISprite>();
        racerHead.spriteName = "G" + ssPlayerInfo.CurRacerID;
        racerHead.MakePixelPerfect();
        string labelName = "MenuInGame_" + m_RelayRacerHead.name + "_Label";
        m_RelayRacerHead.transform.Find(labelName).GetComponent<UILabel>().text = Localization.instance.Get("RelayRacerTalks" + NGUITools.RandomRange(1, 5));

        TweenPosition.Begin(m_RelayRacerHead, 0.2f, new Vector3(0, -40, 0));
        yield return new WaitForSeconds(delayTime);
        TweenPosition tp = TweenPosition.Begin(m_RelayRacerHead, 0.2f, new Vector3(-360, -40, 0));
    }

    /// <summary>
    /// Highlights or clears one relay slot: the arrow and effects follow show, Frame2 is always
    /// hidden, and Frame1 switches between the current and normal backgrounds.
    /// </summary>
    void ShowRelayCar(Transform trans, bool show)
    {
        trans.Find("Arrow").gameObject.SetActiveRecursively(show);
        trans.Find("effect").gameObject.SetActiveRecursively(show);
        trans.Find("ItemFlash2").gameObject.SetActiveRecursively(show);
        trans.Find("Frame2").gameObject.SetActiveRecursively(false);
        trans.Find("Frame1").gameObject.SetActiveRecursively(true);
        if (show)
        {
            trans.Find("Frame1").GetComponent<UISlicedSprite>().spriteName = "Rely_CurrentBG";
        }
        else
        {
            trans.Find("Frame1").GetComponent<UISlicedSprite>().spriteName = "Rely_NormalBG";
        }
    }
    /// <summary>
    /// Shows the relay score popup and hides it after 2 seconds through Invoke.
    /// </summary>
    public void ShowAverageSpeed(uint speed, uint score)
    {
        m_AverageSpeed.SetActiveRecursively(true);
        m_AverageSpeed.transform.Find("DodgeContent/DodgeScore").GetComponent<UILabel>().text = score.ToString();
        Invoke("HideAverageSpeed", 2f);
    }

    void HideAverageSpeed()
    {
        m_AverageSpeed.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the skill panel with icon 'Relay_' plus the ID and a formatted start tip, hides the
    /// info part after 1 second, and arms the progress bar that Update drains over totalTime.
    /// </summary>
    public void ShowRelaySkill(uint skillID, float totalTime)
    {
        m_RelaySkill.SetActiveRecursively(true);
        m_SkillInfo.transform.Find("SkillIcon/SkillIcon").GetComponent<UISprite>().spriteName = "Relay_" + skillID;
        m_SkillInfo.transform.Find("Tip").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("SkillStartTip"), Localization.instance.Get("SkillName" + skillID));

        m_SkillExsitTime = totalTime;
        m_SkillProgressTimer = 0;
        Invoke("HideSkillInfo", 1);
    }

    void HideSkillInfo()
    {
        m_SkillInfo.SetActiveRecursively(false);
    }
    #endregion

    public GameObject m_RelayCars;
    public GameObject m_AverageSpeed;
    public GameObject m_RelaySkill;
    public GameObject m_SkillInfo;
    public UIFilledSprite m_SpriteSkillProgress;
    public GameObject m_goSkillProgress;
    public GameObject m_RelayRacerHead;

    /// <summary>
    /// Total duration for the relay skill bar; 0 means no bar is running.
    /// </summary>
    private float m_SkillExsitTime;
    private float m_SkillProgressTimer;

    /// <summary>
    /// Resets the static gas flags and both countdown timers, sets the portraits, parks the racer
    /// head and the enemy banners away from their rest positions, reads the purchase prices, hides
    /// the energy buttons, sets the gas prompt to none and schedules the panel to go static after 5
    /// seconds.
    /// </summary>
    private void Awake()
    {
        // These statics belong to the type, not to this instance, so without this reset a new race
        // would start with the previous race's gas state.
        ssEmergentGasData.bCanRequestUseEmergentGas = true;
        ssEmergentGasData.InEmergentGasProgress = false;
        ssEmergentGasData.InBuyEmergentGasStatus = false;

        //邀请前端倒计时
        inviteFriendsGasTimer = -1;
        //邀请有奖励后端倒计时
        emergentGasCountDownTimer = -1;

        m_RacerHead.spriteName = "G" + ssPlayerInfo.CurRacerID.ToString();
        chaseSpritePlayerPortrait.spriteName = m_RacerHead.spriteName;
        chaseSpritePlayerPortrait.MakePixelPerfect();
        chaseBeginSpritePlayerPortrait.spriteName = m_RacerHead.spriteName;
        chaseBeginSpritePlayerPortrait.MakePixelPerfect();

        // The editor position is saved before the move to x = -410, so StartBigBoost can tween
        // back to it.
        m_OrigRacerPos = m_LeftRacerRoot.gameObject.transform.localPosition;
        m_LeftRacerRoot.gameObject.transform.localPosition = new Vector3(-410, m_OrigRacerPos.y, m_OrigRacerPos.z);

        ChaseSuccessScore.SetActiveRecursively(false);

        m_EnemyOriginPos = chaseSuccess.transform.localPosition;        //原点
        m_EnemyDissapearPos = new Vector3(420, m_EnemyOriginPos.y, m_EnemyOriginPos.z);
        chaseSuccess.transform.localPosition = m_EnemyDissapearPos;
        chaseBegin.transform.localPosition = m_EnemyDissapearPos;
        chaseFailed.transform.localPosition = m_EnemyDissapearPos;

        heliCopterAppear.transform.localPosition = m_EnemyDissapearPos;
        heliCopterDestroied.transform.localPosition = m_EnemyDissapearPos;
        heliCopterWin.transform.localPosition = m_EnemyDissapearPos;

        // A trophy price of 0 read here turns off the gas prompt in RefreshGasStatus.
        buyInGameTrophyPrice = ssPlayerInfo.Instance.FirstBuyGasTrophyPrice;
        buyInGameGoldPrice = ssPlayerInfo.Instance.FirstBuyGasGoldPrice;

        //LevelAnim
        if (AwardlevelAnim)
        {
            AwardlevelAnim.SetActiveRecursively(false);
        }
        //显示SkipLevelAnim
        ShowHideSkipLevelAnim((!bShow) && ssGameWorld.GotSkipInfoCard());

        //singleMode word show
        wordAnim.gameObject.SetActiveRecursively(false);
        mEnergyBreadTransBtn.SetActiveRecursively(false);
        mOilFreeBtn.SetActiveRecursively(false);
        mOilFreeBtn_Grad.SetActiveRecursively(false);
        if (mTransformBtn)
            mTransformBtn.SetActiveRecursively(false);

        emergentGas.SetAddGasType(AddGasType.none);

        UIMaxSpeed();
        // SetPanel2Static runs by name after 5 seconds.
        Invoke("SetPanel2Static", 5);

        // The label starts as 'A' or 'B' here; SetCameraText later writes the exact letter for the
        // camera index.
        if (ssGame.MainCameraID != 0)
        {
            m_ChangeCameraLabel.text = "A";
        }
        else
        {
            m_ChangeCameraLabel.text = "B";
        }

        // Appending the player ID gives each player a separate reminder key in PlayerPrefs.
        gasRemindStr += ssPlayerInfo.ID;
        bPlayingReduceGasAnim = false;
        // LevelGoal needs its row list created here, before any RebuildWidget call.
        levelGoal.Awake();
    }

    /// <summary>
    /// Hides short-lived widgets, hides boss panels in DF boss and shooting modes, the chest in
    /// station boss mode and the milestone in DF boss mode, builds relay cars in relay mode, sets
    /// up the award-level UI, and asks the server for the invite description without using up a
    /// tip.
    /// </summary>
    private void Start()
    {
        //表示反作用时不会用到的ui隐藏
        m_FriendRelay.SetActiveRecursively(false);
        m_FriendRelayProgress.SetActiveRecursively(false);
        m_comboSkill_Timer.SetActiveRecursively(false);

        if (m_CloneGhostTips)
        {
            m_CloneGhostTips.SetActive(false);
        }
      
        m_NormalWarning.SetActiveRecursively(false);
        if (m_PirateShipWarning)
        {
            m_PirateShipWarning.SetActiveRecursively(false);
        }
        m_RockWarning.SetActiveRecursively(false);
        if (m_SkillComboNum)
        {
            m_SkillComboNum.Hide();
        }
        if (m_SkillBouncingCombo)
        {
            m_SkillBouncingCombo.Hide();
        }

        if (ssGameWorld.Instance)
        {
            if (ssGameWorld.Instance.IsInDFBossMode || ssGameWorld.Instance.IsInStationShootingMode)
            {
                m_BossWarning.SetActiveRecursively(false);
                m_BossBlood.SetActiveRecursively(false);
                m_BossBattleRank.SetActiveRecursively(false);
            }
        }

        if (ssGameWorld.Instance.IsInStationBossMode)
        {
            m_ChestBox.SetActiveRecursively(false);
        }

        if (ssGameWorld.Instance.IsInDFBossMode)
        {
            m_MileStone.SetActiveRecursively(false);
        }

        HidePlayHitedEffect();

        if (null != m_MileStoneLevel)
        {
            m_MileStoneLevel.SetActiveRecursively(false);
        }

        HideRelayWidgets();
        if (ssGameWorld.Instance.IsInRelayMode)
        {
            BuildRelayCars();
        }

        InitAwardLevelUI();

        // 初始化邀请提示
        RequestInviteFriendsAwardDesc( false );
    }

    /// <summary>
    /// Marks the NGUI panel's widgets as static, so the panel stops checking them for movement;
    /// runs by name 5 seconds after Awake.
    /// </summary>
    void SetPanel2Static()
    {
        GetComponent<UIPanel>().widgetsAreStatic = true;
    }

    /// <summary>
    /// Picks the gas option, only in ASK_GAS outside the tutorial and with a nonzero trophy price.
    /// The invite is offered if unused, not finished, invites remain and the last platform is the
    /// FACEBOOK value. Otherwise the item or gold option is offered if not yet used and affordable,
    /// then trophies unless the player gave up, else nothing. Outside those conditions the prompt
    /// is hidden.
    /// </summary>
    public void RefreshGasStatus()
    {
        ssGameWorld _World = ssGameWorld.Instance;
        ssPlayerInfo _PlayerInfo = ssPlayerInfo.Instance;

        //检查道具数量, 是否有vip奖励


        uint itemId = 14;
        // Item 14 is the one RealUseEmergentGas consumes. The item option counts when the player
        // holds one or the VIP free list contains it; gold counts only without the item and with
        // more gold than the price.
        int normalItemCount = _PlayerInfo.GetItemCount(itemId);
        bool bHasNormalItem = normalItemCount > 0 || (ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(itemId));
        bool bHasMoney = !bHasNormalItem && ssPlayerInfo.Gold > buyInGameGoldPrice;

        bool btn_canuse = bHasNormalItem || bHasMoney;

        ChaseSuccessScore.SetActiveRecursively(false);

        if (!ssGame.bTutorial && 
            _World.m_GameTimeLineState == ssGameWorld.GameTimelineState.ASK_GAS && 
            buyInGameTrophyPrice != 0)
        {
          
            Debug.LogWarning("WGPlatform.LastSelectedPlat is :" + WGPlatform.LastSelectedPlat);
            if (!m_IsUsedInviteGas && !m_IsInviteFriendsFinished 
                && remainInviteNum >= 1 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                emergentGas.SetAddGasType(AddGasType.inviteFriends);
            }
            else if (!m_IsUsedEmergentGas && btn_canuse)
            {
                //首先判定使用道具数量
                if (bHasNormalItem)
                {
                    //判定使用道具是否免费使用
                    if(ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(itemId))
                    {
                        emergentGas.SetAddGasType(AddGasType.freeUse, normalItemCount);
                    } 
                    else
                    {
                        emergentGas.SetAddGasType(AddGasType.normalUseItem, normalItemCount);
                    }
                }
                else
                {
                    emergentGas.SetAddGasType(AddGasType.buyUseGold, (int)ssPlayerInfo.Gold, (int)buyInGameGoldPrice);
                }
            }
            else if (!giveupCharge && buyInGameTrophyPrice != 0)
            {
                emergentGas.SetAddGasType(AddGasType.buyUseTrophy, (int)ssPlayerInfo.Trophy, (int)buyInGameTrophyPrice);
            }
            else
            {
                emergentGas.SetAddGasType(AddGasType.none);
            }
        }
        else
        {
            emergentGas.SetAddGasType(AddGasType.none);
        }
    }

    /// <summary>
    /// Redraw override. It hides the single task in most special modes, rebuilds the two sub-panels
    /// and sets the energy buttons from their state. Per world mode it sets the NO2, boost, boom
    /// and turbo buttons from item counts and the timeline. It then refreshes the gas prompt and
    /// finishes with popups, camera text, tutorial UI, the pause button, HideUI and the racer skill
    /// buttons.
    /// </summary>
    public override void RebuildWidget()
    {
        ssGameWorld _World = ssGameWorld.Instance;
        if (ssGame.bTutorial  || ssPlayerInfo.m_RaceMode == GameMode.GM_SINGLE_MILE || 
            bStationModeUI   ||
            ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP || ssGameWorld.Instance.IsInRelayMode ||
            ssGame.m_IsGuest || ssGameWorld.Instance.IsInThemeTrackMode)
        {
            m_SingleTask.SetActiveRecursively(false);
        }

        goldAddOil.RebuildWidget();
        levelGoal.RebuildWidget();

        // The buttons follow mEnergyBtnState, so a redraw keeps the state Update last reached.
        mEnergyBreadTransBtn.SetActiveRecursively(mEnergyBtnState == EnergyState.ES_LARGER_TRANS);
        mOilFreeBtn.SetActiveRecursively(mEnergyBtnState == EnergyState.ES_OIL_FREE);

        //一开始隐藏词条
        wordAnim.gameObject.SetActiveRecursively(false);
        if (mOilFreeBtn_Grad.active)
        {
            mOilFreeBtn_Grad.SetActiveRecursively(false);
        }
        //隐藏levelAnim
        if (AwardlevelAnim)
        {
            AwardlevelAnim.SetActiveRecursively(false);
        }
        //隐藏解锁双倍魔皮后得图标特效
        if (SkipLevelAnim && bShow)
        {
            SkipLevelAnim.SetActiveRecursively(false);
        }

        //在world boss时没有UNR感叹号
        if (ssGameWorld.Instance.IsInDFBossMode)
        {
            // In DF boss mode NO2 and turbo are hidden. Boost shows in ASK_NO2 with item 42 until
            // NO2 is used, and boom shows in PLAY outside the tutorial with item 43, labeled 'X'
            // plus the count.
            m_ButtonNO2.SetActiveRecursively(false);
            m_ButtonTurbo.SetActiveRecursively(false);

            int item42Count = ssPlayerInfo.Instance.GetItemCount(42);
            if (_World.m_GameTimeLineState == ssGameWorld.GameTimelineState.ASK_NO2 &&
                item42Count > 0 &&
                !_World.m_IsUsedNO2)
            {
                // button UNR
                m_ButtonBoost.SetActiveRecursively(true);
            }
            else
            {
                m_ButtonBoost.SetActiveRecursively(false);
            }

            int itemCount43 = ssPlayerInfo.Instance.GetItemCount(43);
            if (!ssGame.bTutorial &&
                _World.m_GameTimeLineState == ssGameWorld.GameTimelineState.PLAY &&
                itemCount43 > 0)
            {
                m_ButtonBoom.SetActiveRecursively(true);
                // The boom cooldown overlay is emptied on each redraw.
                m_BoomCooldown.fillAmount = 0f;

                if (itemCount43 > 0)
                {
                    m_ButtonBoom.GetComponentInChildren<UILabel>().enabled = true;
                    m_ButtonBoom.GetComponentInChildren<UILabel>().text = "X" + itemCount43;
                }
            }
            else
            {
                m_ButtonBoom.SetActiveRecursively(false);
            }
        }
        else
        {
            // Outside DF boss mode: boost is hidden, and boom is hidden in single-mile and station
            // modes. NO2 shows only in ASK_NO2 when the player holds item 11 or gets it free
            // through VIP and NO2 is not yet used. Turbo shows in PLAY outside the tutorial and
            // station mode with item 10, labeled with the count.
            m_ButtonBoost.SetActiveRecursively(false);
            if (ssPlayerInfo.m_RaceMode == GameMode.GM_SINGLE_MILE ||
                ssGameWorld.Instance.IsInStationMode)
            {
                if (m_ButtonBoom != null)
                {
                    m_ButtonBoom.SetActiveRecursively(false);
                }
            }
            // button UNR
            int item11Count = ssPlayerInfo.Instance.GetItemCount(11);
            if ( _World.m_GameTimeLineState == ssGameWorld.GameTimelineState.ASK_NO2)
            {
                // button UNR
                if(item11Count > 0 ||( ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(11)))
                {
                    if(!_World.m_IsUsedNO2)
                    {
                        m_ButtonNO2.SetActiveRecursively(true);
                    }
                    else
                    {
                        m_ButtonNO2.SetActiveRecursively(false);
                    } 
                }
                else
                {
                    m_ButtonNO2.SetActiveRecursively(false);
                }
            }
            else
            {
                m_ButtonNO2.SetActiveRecursively(false);
            }

            // vehicle skill UT, always show because it isn't used up
            int itemCount10 = ssPlayerInfo.Instance.GetItemCount(10);
            if (!ssGame.bTutorial && 
                !ssGameWorld.Instance.IsInStationMode &&
                _World.m_GameTimeLineState == ssGameWorld.GameTimelineState.PLAY &&
                itemCount10 > 0)
            {
                m_ButtonTurbo.SetActiveRecursively(true);
                if (itemCount10 > 0)
                {
                    m_ButtonTurbo.GetComponentInChildren<UILabel>().enabled = true;
                    m_ButtonTurbo.GetComponentInChildren<UILabel>().text = "X" + itemCount10;
                }
            }
            else
            {
                m_ButtonTurbo.SetActiveRecursively(false);
            }
        }

        // The gas prompt is recomputed on every redraw, so timeline changes made before the redraw
        // show up in it.
        RefreshGasStatus();

        if (m_PerfectDodge != null && !m_PerfectDodge.IsPlaying)
        {
            m_PerfectDodge.gameObject.SetActiveRecursively(false);
        }

        for (int i = 0; i < rockDodge.Length; ++i)
        {
            rockDodge[i].SetActiveRecursively(false);
        }

        // mHideDefeatBoss starts true and nothing in this class changes it, so redraws hide the
        // defeat banner.
        if (mHideDefeatBoss)
        {
            defeatBoss.SetActiveRecursively(false);
        }

        // mHideChangeView carries a HideChangeView call across redraws.
        if (mHideChangeView)
        {
            HideChangeView();
        }

        {
            ChasingTimer ct = ChasingTimer.Instance;
            if (ct)
            {
                ct.ClearTimerIfNotLive();
            }
        }

        SetCameraText();

        // Tutorial buttons are refreshed only while a tutorial start menu exists.
        if (MenuComponent<MenuToturialStart>.HasInstance)
        {
            _RefreshTutUI();
        }

        barFlyingEffect.SetActiveRecursively(false);

        // WorldPVP has no pause button.
        SetPauseBtnShow(!(ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP));

        HideUI();

        // Leaves the red gas overlay alone while the one-second ApplyDamageReduceGas animation is
        // running.
        if (!bPlayingReduceGasAnim)
        {
            HideGasBarRedSprite();
        }

        // Each racer skill button is created on its first enable and then has its display state
        // set from the racer.
        SetRacerSKillEnableState_Npc2Oil(ssRacer.Instance.HasNpc2OilSkill);
        SetRacerSKillEnableState_MonsterTrunk(ssRacer.Instance.HasMonsterTrunk);

        SetRacerSKillEnableState_OilComsumeReduce(ssRacer.Instance.HasOilComsumReduce);
        SetRacerSKillEnableState_RandomBuffer(ssRacer.Instance.EnableRandomBufferItem.Value);

        SetRacerSKillEnableState_HasteFly(ssRacer.Instance.HasteFlyTimes > 0);

        // Theme tracks hide the coin labels.
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
        {
            if (m_CoinLabel)
            {
                m_CoinLabel.SetActiveRecursively(false);
            }
            if (m_CoinCountLabel)
            {
                m_CoinCountLabel.SetActiveRecursively(false);
            }

        }
      
    }

    /// <summary>
    /// Shows the gas reminder unless this player's PlayerPrefs key holds 1. A key never written
    /// reads as 0, so the reminder shows until something stores 1.
    /// </summary>
    void _RefreshGasRemind()
    {
        if (gasRemindStr != "GasRemind0")
        {
            if (PlayerPrefs.GetInt(gasRemindStr) == 1)
            {
                gasRemind.SetActiveRecursively(false);
            }
            else
            {
                gasRemind.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// In the tutorial, hands the left, right and jump buttons to the tutorial menu, and shows the
    /// gas reminder only once that menu allows gas consumption.
    /// </summary>
    void _RefreshTutUI()
    {
        MenuToturialStart startMenu = MenuComponent<MenuToturialStart>.Instance;
        startMenu.HideInGameUIObjs();

        // left right jump buttons
        startMenu.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left);
        startMenu.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right);
        startMenu.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump);

        if (startMenu.CanStartConsumeGas())
        {
            _RefreshGasRemind();
        }
        else
        {
            gasRemind.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Instantiates the countdown prefab under the UI camera at (0, 120) with unit scale.
    /// ShowCountDown3S uses the same prefab and sets m_Is3S.
    /// </summary>
    public void ShowCountDown4S()
    {
        m_CountDown = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/CountDown2")) as GameObject;
        m_CountDown.transform.parent = ViewInGame.Instance.m_UICamera.transform;
        m_CountDown.transform.localPosition = new Vector3(0, 120, 0);
        m_CountDown.transform.localScale = Vector3.one;
    }

    public void ShowCountDown3S()
    {
        m_CountDown = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/CountDown2")) as GameObject;
        m_CountDown.transform.parent = ViewInGame.Instance.m_UICamera.transform;
        m_CountDown.transform.localPosition = new Vector3(0, 120, 0);
        m_CountDown.transform.localScale = Vector3.one;
        m_CountDown.GetComponent<CountDown2>().m_Is3S = true;
    }
    /// <summary>
    /// Cycles the camera index through 0 to MainCameraNum - 1, switches the camera, redraws the
    /// label and saves the index to PlayerPrefs under 'MainCameraID'. Example with 3 cameras: 2
    /// goes to 3, which wraps to 0.
    /// </summary>
    private void OnChangeView()
    {
        if (++ssGame.MainCameraID >= ssGameWorld.Instance.MainCameraNum)
        {
            ssGame.MainCameraID = 0;
        }

        ssGameWorld.Instance.SwitchMainCamera();
        SetCameraText();

        PlayerPrefs.SetInt("MainCameraID", ssGame.MainCameraID);
    }

    /// <summary>
    /// The letter is byte 65 plus the camera index decoded as UTF-8, so index 0 gives 'A' and 1
    /// gives 'B'. The score UI is flagged as on the main camera only for index 0.
    /// </summary>
    public void SetCameraText()
    {
        uiScoAdded.IsMainCam = false;
        temp[0] = 65;
        if (ssGame.MainCameraID == 0)
        {
            uiScoAdded.IsMainCam = true;
        }
        temp[0] += (byte)ssGame.MainCameraID;
        m_ChangeCameraLabel.text = StringUtility.UTF8BytesToString(ref temp);
    }

    /// <summary>
    /// Pauses only when the game allows a pause dialog, a player exists, the skip-gas animation is
    /// either not playing or allows pausing, and the award level allows it. The perfect-dodge popup
    /// is hidden either way.
    /// </summary>
    public void OnPause()
    {
       
        if (ssGame.Instance.ShouldPauseShowDlg() && ssPlayerVehicle.Instance)
        {
            if (!ssPlayerVehicle.Instance.InSkipGastionAnim || ssPlayerVehicle.Instance.CanPauseInSkipGasAnim)
            {
                if (AwardLevelMgr.bCanPause)
                {
                    ssGame.Instance.SetPause(true);
                }
            }
        }
        if (m_PerfectDodge)
        {
            m_PerfectDodge.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Stored until a drag-racer win in Show displays it and resets it to 0.
    /// </summary>
    public void UpdateChaseScore(int Score)
    {
        chaseScore = Score;
    }

    /// <summary>
    /// Shows one enemy banner. It first hides any current one, then picks by type and behavior,
    /// with any behavior other than load or win counting as a failure. It plays the win or fail
    /// clip for drag racers, bounces the banner in over 0.2 s and schedules the hide after lastTime
    /// seconds. A drag-racer win shows chaseScore and resets it.
    /// </summary>
    public void Show(EnemyType type, EnemyBehavor behavor, float lastTime)
    {
        // Cancelling the pending hide keeps an older timer from hiding the new banner early.
        CancelInvoke("HideEnemyPortrait");
        HideEnemyPortrait();

        switch (type)
        {
            case EnemyType.dragRacer:
                if (behavor == EnemyBehavor.load)
                {
                    curEnemyAnim = chaseBegin;
                }
                else if (behavor == EnemyBehavor.win)
                {
                    if (ChallengeProvCarWin != null)
                    {
                        ssAudioManager.PlaySfx(ChallengeProvCarWin);
                    }
                    ChaseSuccessScore.SetActiveRecursively(true);
                    SuccessScore.text = chaseScore.ToString();
                    curEnemyAnim = chaseSuccess;
                    chaseScore = 0;
                }
                else
                {
                    if (ChallengeProvCarFailed != null)
                    {
                        ssAudioManager.PlaySfx(ChallengeProvCarFailed);
                    }
                    curEnemyAnim = chaseFailed;
                }
                break;
            case EnemyType.bossHelicopter:
                if (behavor == EnemyBehavor.load)
                {
                    curEnemyAnim = heliCopterAppear;
                }
                else if (behavor == EnemyBehavor.win)
                {
                    curEnemyAnim = heliCopterWin;
                }
                else
                {
                    curEnemyAnim = heliCopterDestroied;
                }
                break;
        }

        curEnemyAnim.SetActiveRecursively(true);
        TweenPosition.Begin(curEnemyAnim, 0.2f, m_EnemyOriginPos).method = UITweener.Method.BounceIn;
        Invoke("HideEnemyPortrait", lastTime);
    }

    void OnFinishHideEnemyPortrait(UITweener tween)
    {
        tween.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Tweens the banner to the hidden position and deactivates it when the tween finishes. The
    /// reference is cleared at once, so a new Show can start while the old one slides out.
    /// </summary>
    void HideEnemyPortrait()
    {
        if (curEnemyAnim)
        {
            TweenPosition tp = TweenPosition.Begin(curEnemyAnim.gameObject, 0.2f, m_EnemyDissapearPos);
            tp.method = UITweener.Method.EaseOut;
            tp.onFinished = OnFinishHideEnemyPortrait;
        }
        curEnemyAnim = null;

        ChaseSuccessScore.SetActiveRecursively(false);
    }

    /// <summary>
    /// Slides in the racer portrait. When called for a vehicle skill on a car of vehicle type 1
    /// whose NativeID is 10252, the portrait uses 'G' plus that ID instead of the racer's. A gas
    /// purchase or a given buffer type also shows a buffer effect: the given type, or
    /// EBT_RacerSkillStart for a purchase. StopBigBoost follows after 1 s for a purchase and 3 s
    /// otherwise.
    /// </summary>
    public void StartBigBoost(bool reasonBuyGus = false, bool byVehicleSkill = false, EBufferType bufferType = EBufferType.EBT_NONE)
    {
        uint vehicleID = ssPlayerInfo.CurVehicleID;
        bool bSkillCar = ssPlayerProfile.Instance.m_VehicleData[vehicleID].bVehicleType == 1;
        ssVehicleInfo vehicleInfo = ssVehicleData.QueryVehicleInfo(vehicleID);

        if (byVehicleSkill && bSkillCar &&
            null != vehicleInfo &&
            vehicleInfo.NativeID == 10252)
        {
            m_RacerHead.spriteName = "G" + vehicleInfo.NativeID.ToString();
        }
        else
        {
            m_RacerHead.spriteName = "G" + ssPlayerInfo.CurRacerID.ToString();
        }
        m_RacerHead.MakePixelPerfect();
        m_LeftRacerRoot.gameObject.SetActiveRecursively(true);
        TweenPosition.Begin(m_LeftRacerRoot.gameObject, 0.2f, m_OrigRacerPos).method = UITweener.Method.BounceIn;

        if (reasonBuyGus || bufferType != EBufferType.EBT_NONE)
        {
            if (UIBufferAdded != null)
            {
                EBufferType addBuffType = (bufferType != EBufferType.EBT_NONE) ? bufferType : EBufferType.EBT_RacerSkillStart;
                UIBufferAdded.OnAddBuffer(addBuffType);
            }
        }

        if (reasonBuyGus)
        {
            // StopBigBoost is invoked by name with reasonBuyGus as its argument, so its name and
            // signature must keep matching.
            CoroutineManager.Invoke(this, "StopBigBoost", 1, reasonBuyGus);
        }
        else
        {
            CoroutineManager.Invoke(this, "StopBigBoost", 3.0f, reasonBuyGus);
        }
    }

    /// <summary>
    /// Tweens the portrait back to x = -410 with z 0 and hides it through OnBigBoostHide when the
    /// tween ends.
    /// </summary>
    public void StopBigBoost(bool reasonBuyGus)
    {
        TweenPosition tp = TweenPosition.Begin(m_LeftRacerRoot.gameObject, 0.2f, new Vector3(-410, m_OrigRacerPos.y, 0));
        tp.method = UITweener.Method.EaseOut;
        tp.onFinished = OnBigBoostHide;
    }

    void OnBigBoostHide(UITweener tweener)
    {
        m_LeftRacerRoot.gameObject.SetActiveRecursively(false);
    }

    public void EventShowBossHP()
    {
    }

    public void EventHideBossHP()
    {
    }

    public void EventSetBossHP(float sliderValue)
    {
    }

    /// <summary>
    /// Skipped in station mode, and also while the menu is inactive, since the coroutine needs an
    /// active object.
    /// </summary>
    public void ShowBossBattleLeftHead(BossBattleLeftHeadTipsType type, float delayTime = 2)
    {
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInStationMode)
        {
            return;
        }

        if (this.gameObject.active)
            StartCoroutine(ShowBossBattleHead(type, delayTime));
    }

    /// <summary>
    /// Boss IDs are rounded down to a multiple of 10. Enter uses the start-animation boss; the
    /// other types use the current boss event, or 0 when there is none. The voice is boss_speak_1
    /// advanced by bossID / 10 - 6000; for example 60020 gives 6002 - 6000 = 2.
    /// </summary>
    IEnumerator ShowBossBattleHead(BossBattleLeftHeadTipsType type, float delayTime)
    {
        int bossID = 0;
        if (type == BossBattleLeftHeadTipsType.Enter)
        {
            bossID = (int)(ssGameWorld.START_ANIM_BOSS_ID / 10);
        }
        else if (ssGameWorld.Instance.EventManager.CurBossEventInfo !=null)
        {
            bossID = (int)(ssGameWorld.Instance.EventManager.CurBossEventInfo.dwBossID / 10);
        }
        bossID *= 10;

        // Only Enter and Start play the boss voice.
        if ((BossBattleLeftHeadTipsType.Enter == type) || (BossBattleLeftHeadTipsType.Start == type))
        {
            SoundEffectType BossSoundType = SoundEffectType.boss_speak_1 + bossID / 10 - 6000;
            if (null != ssAudioManager.Instance)
            {
                ssAudioManager.Instance.playEffect(BossSoundType, Vector3.zero, false);
            }
        }

        UISprite dfBossHead = m_DFBossHead.transform.Find("Character/Parent/BK").GetComponent<UISprite>();
        dfBossHead.spriteName = bossID.ToString();
        dfBossHead.MakePixelPerfect();

        if (type == BossBattleLeftHeadTipsType.Enter)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattleEnterStr" + NGUITools.RandomRange(1, 6));
        }
        else if (type == BossBattleLeftHeadTipsType.Start)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattleStartStr" + NGUITools.RandomRange(1, 6));
        }
        else if (type == BossBattleLeftHeadTipsType.Percentage80)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattlePercentage80Str" + NGUITools.RandomRange(1, 6));
        }
        else if (type == BossBattleLeftHeadTipsType.Percentage50)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattlePercentage50Str" + NGUITools.RandomRange(1, 6));
        }
        else if (type == BossBattleLeftHeadTipsType.Percentage10)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattlePercentage10Str" + NGUITools.RandomRange(1, 6));
        }
        else if (type == BossBattleLeftHeadTipsType.Death)
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattleDeathStr" + NGUITools.RandomRange(1, 6));
        }
        else
        {
            m_DFBossHead.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("BossBattleLeaveStr" + NGUITools.RandomRange(1, 6));
        }

        // Same timing as ShowRacerTalk: in over 0.2 s, hold delayTime, out to x = -360.
        TweenPosition.Begin(m_DFBossHead, 0.2f, new Vector3(0, -40, 0));
        yield return new WaitForSeconds(delayTime);
        TweenPosition tp = TweenPosition.Begin(m_DFBossHead, 0.2f, new Vector3(-360, -40, 0));
    }

    /// <summary>
    /// Swaps the gas bar for the HP bar: the gas bar leaves over 0.3 s and the HP bar enters after
    /// the wait. The red trail is set to the current gas ratio, so damage animations start from
    /// there.
    /// </summary>
    IEnumerator EnterBossBattle()
    {
        SetGasBarFadeState( false, 0.3f );

        yield return new WaitForSeconds(0.3f);

        SetHpFadeState( true, 0.3f );
        m_HPRedSprite.fillAmount = Mathf.Clamp01(player.Gas / ssPlayerVehicle.Instance.MaxFuelTankCapacity);
    }

    /// <summary>
    /// Reverse of EnterBossBattle: the HP bar leaves first, and the gas bar returns after 0.3
    /// seconds.
    /// </summary>
    IEnumerator LeaveBossBattle()
    {
        SetHpFadeState( false, 0.3f );


        yield return new WaitForSeconds(0.3f);

        SetGasBarFadeState( true, 0.3f );
    }

    /// <summary>
    /// Both bars share the two fade positions; fading in moves the bar to m_HPFadeInPos and fading
    /// out to m_HPFadeOutPos.
    /// </summary>
    public void SetGasBarFadeState( bool _fadeIn, float _fadeTime = 0.3f )
    {
        Vector3 pos = _fadeIn ? m_HPFadeInPos : m_HPFadeOutPos;
        TweenPosition.Begin( m_objGasBar, _fadeTime, pos );
    }

    public void SetHpFadeState( bool _fadeIn, float _fadeTime = 0.3f )
    {
        Vector3 pos = _fadeIn ? m_HPFadeInPos : m_HPFadeOutPos;
        TweenPosition.Begin( m_ObjHP, _fadeTime, pos );
    }

    public void OnBossAwardEventFinsih()
    {
    }

    /// <summary>
    /// Shows the normal warning and hides it after time seconds through Invoke.
    /// </summary>
    public void StartWarning(float time)
    {
        m_NormalWarning.SetActiveRecursively(true);
        Invoke("StopWarning", time);
    }

    public void StopWarning()
    {
        m_NormalWarning.SetActiveRecursively(false);
    }

    /// <summary>
    /// Not shown inside the award-level scene; elsewhere it shows the optional tips and hides them
    /// after time seconds.
    /// </summary>
    public void StartCloneGhostTips(float time)
    {
        if (AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene)
        {
            if (m_CloneGhostTips)
            {
                m_CloneGhostTips.SetActive(true);
            }
            Invoke("StopCloneGhostTips", time);
        }
    }

    public void StopCloneGhostTips()
    {
        if (m_CloneGhostTips)
        {
            m_CloneGhostTips.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing without the optional widget; otherwise it plays the warning sound and shows the
    /// widget for 3 seconds.
    /// </summary>
    public void StartPirateShipWarning()
    {
        if (m_PirateShipWarning)
        {
            if (null != ssAudioManager.Instance)
            {
                ssAudioManager.Instance.playEffect(SoundEffectType.PirateShipWarning, Vector3.zero, false);
            }
            m_PirateShipWarning.SetActiveRecursively(true);
            Invoke("StopPirateShipWarning", 3.0f);
        }
    }

    public void StopPirateShipWarning()
    {
        if (m_PirateShipWarning)
        {
            m_PirateShipWarning.SetActiveRecursively(false);
        }
    }

    bool mHideDefeatBoss = true;
    bool mHideChangeView;

    /// <summary>
    /// Shows the panel. With a boss mecha present, the elite flag is hidden unless the boss ID ends
    /// in 9, and the head sprite becomes 'B' plus the ID rounded down to tens, so 4127 gives
    /// 'B4120'.
    /// </summary>
    public void ShowBossBlood()
    {
        m_BossBlood.SetActiveRecursively(true);
        if (null != ssGameWorld.Instance.EventManager.BossMecha)
        {
            if (ssGameWorld.Instance.EventManager.CurBossEventInfo.dwBossID % 10 != 9)
            {
                m_BossBloodEliteFlag.SetActiveRecursively(false);
            }

            uint bossID = ssGameWorld.Instance.EventManager.CurBossEventInfo.dwBossID / 10;
            bossID *= 10;
            m_BossBlood.transform.Find("BossHead/Head").GetComponent<UISprite>().spriteName = "B" + bossID;
        }
    }

    public void HideBossBlood()
    {
        m_BossBlood.SetActiveRecursively(false);
    }

    /// <summary>
    /// Coroutine wrapper; nothing happens while the menu is inactive.
    /// </summary>
    public void ShowHP()
    {
        if (this.gameObject.active)
            StartCoroutine(EnterBossBattle());
    }

    public void HideHP()
    {
        if (this.gameObject.active)
            StartCoroutine(LeaveBossBattle());
    }

    /// <summary>
    /// Shows the boss warning with the name, 'Lv' plus the level and the ID rounded down to tens,
    /// hides the game record, plays the prompt sound and schedules StopBossWarning, which then
    /// brings in the Start head tip.
    /// </summary>
    public void StartBossWarning(float time, string bossName = "", int bossLevel = 1, uint bossID = 0)
    {
        m_BossWarning.SetActiveRecursively(true);
        m_GameRecord.SetActiveRecursively(false);
        UILabel LabelBossName = m_BossWarning.transform.Find("Title/Name").GetComponent<UILabel>();
        UILabel LabelBossLevel = m_BossWarning.transform.Find("Title/LV").GetComponent<UILabel>();
        UISprite SpriteBoss = m_BossWarning.transform.Find("Circle/Boss").GetComponent<UISprite>();
        LabelBossName.text = bossName;
        LabelBossLevel.text = "Lv" + bossLevel;

        bossID = (bossID / 10) * 10;
        SpriteBoss.spriteName = bossID.ToString();

        Invoke("StopBossWarning", time);

        if (null != ssAudioManager.Instance)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.tank_prompt, Vector3.zero, false);
        }
    }

    public void StopBossWarning()
    {
        m_BossWarning.SetActiveRecursively(false);
        ShowBossBattleLeftHead(BossBattleLeftHeadTipsType.Start, 2);
    }

    /// <summary>
    /// Number of bosses met so far plus one.
    /// </summary>
    public void UpdateBossLevel()
    {
        m_TopLeftDistanceBossNum.text = (GameDataStaticMgr.MeetBossList.Count + 1).ToString();
    }

    /// <summary>
    /// Plays the chest effect through SendMessage and writes 'x' plus the count.
    /// </summary>
    public void ShowPickupChest(int chestNum)
    {
        m_TopLeftChestEffect.SendMessage("Play");
        m_ChestBox.transform.Find("Chest").GetComponent<UILabel>().text = "x" + chestNum;
    }

    /// <summary>
    /// Does nothing in station mode. It shows the boss win sprite, the score, and one star for rank
    /// 1, 2 or 3, with every star hidden for other ranks. It picks a dialog line from
    /// BossBattleRankStr1 to 3, since UnityEngine.Random.Range with ints excludes the upper bound,
    /// and hides the popup after 3 seconds.
    /// </summary>
    public void ShowBossBattleRank(int rank, int score, uint bossID)
    {
        if (ssGameWorld.Instance.IsInStationMode)
        {
            return;
        }

        m_BossBattleRank.SetActiveRecursively(true);

        UISprite boss = m_BossBattleRank.transform.Find("CenterCircle/Ball/BossParent/Boss").GetComponent<UISprite>();

        bossID = (bossID / 10) * 10;
        boss.spriteName = bossID + "_Win";

        UILabel scoreLabel = m_BossBattleRank.transform.Find("Score/Score").GetComponent<UILabel>();
        scoreLabel.text = score.ToString();

        GameObject rank1 = m_BossBattleRank.transform.Find("CenterCircle/Title/RankStar/1").gameObject;
        GameObject rank2 = m_BossBattleRank.transform.Find("CenterCircle/Title/RankStar/2").gameObject;
        GameObject rank3 = m_BossBattleRank.transform.Find("CenterCircle/Title/RankStar/3").gameObject;

        switch (rank)
        {
            case 1:
                rank2.SetActiveRecursively(false);
                rank3.SetActiveRecursively(false);
                break;
            case 2:
                rank1.SetActiveRecursively(false);
                rank3.SetActiveRecursively(false);
                break;
            case 3:
                rank1.SetActiveRecursively(false);
                rank2.SetActiveRecursively(false);
                break;
            default:
                rank1.SetActiveRecursively(false);
                rank2.SetActiveRecursively(false);
                rank3.SetActiveRecursively(false);
                break;
        }

        if (null != ssAudioManager.Instance)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.tank_winning, Vector3.zero, false);
        }

        UILabel LabelBossDialog = m_BossBattleRank.transform.Find("CenterCircle/Ball/Dialog/Label").GetComponent<UILabel>();
        LabelBossDialog.text = Localization.instance.Get("BossBattleRankStr" + UnityEngine.Random.Range(1, 4));

        Invoke("HideBossBattleRank", 3);

    }

    /// <summary>
    /// Brings the game record back with its first effect off.
    /// </summary>
    public void HideBossBattleRank()
    {
        m_BossBattleRank.SetActiveRecursively(false);
        m_GameRecord.SetActiveRecursively(true);
        m_GameRecord.GetComponent<MenuGameRecord>().m_Effect1.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the relay popup and hides it after a fixed 2 seconds.
    /// </summary>
    public void ShowFriendRelay(float time)
    {
        m_FriendRelay.SetActiveRecursively(true);
        Invoke("HideFriendRelay", 2f);
    }

    public void HideFriendRelay()
    {
        m_FriendRelay.SetActiveRecursively(false);
    }

    /// <summary>
    /// Gives the shared progress bar to _type and fills it completely.
    /// </summary>
    public void ShowSkillProgressBar(SkillType _type)
    {

        curSkillType = _type;

        m_FriendRelayProgress.SetActiveRecursively(true);

        UpdateSkillProgressBar(curSkillType, 1);
    }

    /// <summary>
    /// Ignored unless _type owns the bar and _progress is within 0..1; values outside that range
    /// are dropped, not clamped.
    /// </summary>
    public void UpdateSkillProgressBar(SkillType _type, float _progress)
    {
        if (curSkillType == _type && _progress >= 0 && _progress <= 1)
        {
            if (!m_FriendRelayProgressSprite)
            {
                Transform tfProgress = m_FriendRelayProgress.transform.Find("Progress");
                if (tfProgress)
                {
                    m_FriendRelayProgressSprite = tfProgress.gameObject.GetComponent<UIFilledSprite>();
                }
            }

            if (m_FriendRelayProgressSprite)
            {
                m_FriendRelayProgressSprite.fillAmount = _progress;
            }
        }
    }

    /// <summary>
    /// Only the current owner can hide the bar.
    /// </summary>
    public void HideSkillProgressBar(SkillType _type)
    {
        if (curSkillType != _type)
        {
            return;
        }

        curSkillType = SkillType.EST_None;
        m_FriendRelayProgress.SetActiveRecursively(false);
    }

    /// <summary>
    /// The red trail first jumps up if the new ratio is higher, then tweens to the new ratio over
    /// one second, so a loss shows as red shrinking from the old level. Example: trail 0.8 with 60
    /// gas in a tank of 100 tweens from 0.8 to 0.6.
    /// </summary>
    public void ApplyDamageReduceHP(float gas)
    {
        float remainGasRadio = Mathf.Clamp01(gas / ssPlayerVehicle.Instance.MaxFuelTankCapacity);

        if (remainGasRadio > m_HPRedSprite.fillAmount)
        {
            m_HPRedSprite.fillAmount = remainGasRadio;
        }

        TweenFillAmount tfa = TweenFillAmount.Begin(m_HPRedSprite.gameObject, 1, remainGasRadio, null);
    }

    /// <summary>
    /// Shows the red overlay at the old ratio, tweens it to the new ratio over one second, and
    /// hides it after one second. bPlayingReduceGasAnim keeps RebuildWidget from hiding it
    /// meanwhile. Example: 50 down to 30 in a tank of 100 runs from 0.5 to 0.3.
    /// </summary>
    public void ApplyDamageReduceGas(float GasBefore, float GasAfter)
    {
        m_GasBarRedSprite.gameObject.SetActiveRecursively(true);

        float preRadio = Mathf.Clamp01(GasBefore / ssPlayerVehicle.Instance.MaxFuelTankCapacity);
        float curRadio = Mathf.Clamp01(GasAfter / ssPlayerVehicle.Instance.MaxFuelTankCapacity);

        m_GasBarRedSprite.fillAmount = preRadio;
        bPlayingReduceGasAnim = true;

        TweenFillAmount.Begin(m_GasBarRedSprite.gameObject, 1, curRadio, null);

        Invoke("HideGasBarRedSprite", 1);
    }

    bool bPlayingReduceGasAnim = false;
    void HideGasBarRedSprite()
    {
        bPlayingReduceGasAnim = false;
        m_GasBarRedSprite.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Plays the warning sound once and shows the rock warning for time seconds.
    /// </summary>
    public void StartRockWarning(float time = 3f)
    {
        ssAudioManager.PlaySfxOnce("Sounds/BOSS/warnning");

        m_RockWarning.SetActiveRecursively(true);
        Invoke("StopRockWarning", time);
    }

    public void StopRockWarning()
    {
        m_RockWarning.SetActiveRecursively(false);
    }

    /// <summary>
    /// The sound and the popup are both optional and play independently.
    /// </summary>
    public void ShowPerfectDodge(int score)
    {
        if (PerfectDodgeSoundEffect != null)
        {
            ssAudioManager.PlaySfx(PerfectDodgeSoundEffect);
        }

        if (m_PerfectDodge != null)
        {
            m_PerfectDodge.ShowPerfectDodgeScore(score);
        }
    }

    /// <summary>
    /// Plays the banner's Animation component and hides it after 3 seconds.
    /// </summary>
    public void ShowDefeatBoss()
    {
        defeatBoss.SetActiveRecursively(true);
        defeatBoss.animation.Play();
        Invoke("HideDefeatBoss", 3);
    }

    public void HideDefeatBoss()
    {
        defeatBoss.SetActiveRecursively(false);
    }

    /// <summary>
    /// NO2 button handler. A VIP with item 11 on the free list gets one added through ssMailData
    /// before UseItem takes one. It then marks NO2 used, resumes PLAY and calls Refresh.
    /// </summary>
    void OnNO2()
    {
        if (ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(11))
        {
            ssMailData.AddItem(11, 1);
        }
        ssGameWorld.Instance.m_IsUsedNO2 = true;
        ssPlayerInfo.Instance.UseItem(11);
        ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.PLAY;

        Refresh();
    }

    /// <summary>
    /// Same as OnNO2 for item 42 without the VIP top-up; it shares the m_IsUsedNO2 flag, so using
    /// either one blocks both buttons.
    /// </summary>
    void OnBoost()
    {
        ssGameWorld.Instance.m_IsUsedNO2 = true;
        ssPlayerInfo.Instance.UseItem(42);
        ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.PLAY;
        
        Refresh();
    }
    //接收物品回调并且使用，但是网络请求由client发出请求
    public void RealUseEmergentGas(float addOilAmount, bool isInviteGas)
    {
            // Applies gas after a successful server reply. It adds item 14 for VIP free use before
            // consuming one, records which path was used so RefreshGasStatus will not offer it
            // again, plays the voice, logs the gas event and shows the buffer effect. It adds a
            // turbo outside boss battles, returns to PLAY and refreshes the prompt.
            if (ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(14))
            {
                ssMailData.AddItem(14, 1);
            }

            if(isInviteGas)
                m_IsUsedInviteGas = true;
            else
                m_IsUsedEmergentGas = true;

            ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssUtil.ZeroVect);
            ssPlayerInfo.Instance.UseItem(14);

            GameDataStaticMgr.AddGasEvent(ENMGAMEADDGASEVENTTYPE.GAS_EVENT_EMERGENT_GAS, addOilAmount);

            UIBufferAdded.OnAddBuffer( EBufferType.EBT_EMERGENT_GAS);
            if(!ssPlayerVehicle.Instance.InBossBattle)
            {
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_TURBO, ssPlayerVehicle.Instance, ssUtil.ZeroVect, true);
            }
            ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.PLAY;
            RefreshGasStatus();

            // The server's amount replaces the tank level rather than adding to it, and this is
            // the last step.
            ssPlayerVehicle.Instance.Gas = addOilAmount;
    }

    public void OnEmergentGas()
    {
        // Only one use-gas request at a time: the flag stays false until
        // GameResponseUseEmergentGasItem sets it back.
        if (ssEmergentGasData.bCanRequestUseEmergentGas)
        { 
            ssEmergentGasData.InEmergentGasProgress = true;
            Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSG_REQ_USE_EMERGENCY_GAS);
            Protocol.CSReqUseEmergencyGasPara req = msg.stMsgPara.stReqUseEmergencyGasPara;

            // Mileage is sent in thousandths, so 1.234 becomes 1234; score and the use-gas seed
            // are truncated to fit the fields. The game then pauses behind a loading screen until
            // the reply.
            req.dwCurMilage = (uint)(ssPlayerVehicle.Instance.GetRunMileage() * 1000);
            req.dwCurScore = (uint)GameDataStaticMgr.Score;
            req.wSequence = (ushort)ssPlayerInfo.GameUseGasRandSeed;

            Network.Instance.SendCSMsg(ref msg, GameResponseUseEmergentGasItem);

            ssGame.Instance.SetPause(true);

            MenuLoading.Create(string.Empty);

            ssEmergentGasData.bCanRequestUseEmergentGas = false;
        }
    }

    //邀请不上线的朋友得到gas
    public void OnInviteFriendsForGas()
    {
        // Invite button. It reports the click, records it for the later gold report, and pauses.
        // While the server reports tips left, it shows the tip popup, whose Done leads to
        // OnInviteFriends, and asks for the description again with a tip used up; with no tips
        // left it invites at once.
        ssLogger.LogWarning("Start to Invite Friends for Gas!");
        TransScr.ReportEvent("invite_friendsForGas_button_click", true );
        isInviteFriendsButtonClick = true;
        ssGame.Instance.SetPause(true);
        //首先读取是否有弹框
        if(remainDescNum >= 1)
        {
            ssLogger.LogWarning("Start to set up show  InviteFriendsTips");
            MenuPopUp.Create(MenuPopUp.eStyle.Done, OnInviteFriends, null, Localization.instance.Get("MenuInGame_InviteFriendsTips"));
            RequestInviteFriendsAwardDesc(true);
        }
        else
        {
            OnInviteFriends();
        }
    }

    private void OnInviteFriends()
    {
        // Builds a link-dialog invite with localized title and content, sets the social channel
        // and starts the invite with InviteSucc as its callback. The dialog flag freezes the
        // invite fill in Update until the result arrives.
        ssLogger.LogWarning("Start to OnInviteFriends");

        IMFriendContent content = new IMFriendContent();
        //显示调试信息
        IMLog.setLevel(IMLog.Level.Log);
        content.Type = IMFriendContent.MessageType.LINK_DIALOG;
        content.Title = Localization.instance.Get("InviteFriendTitle");
        content.Content = Localization.instance.Get("InviteFriendContent");
        content.Link = "http://invite.example";
        content.ThumbImage = "http://static.example/img/1010/car201510211022.png";
        //邀请的是facebook平台的朋友
        IMSingleton<IMFriend>.Instance.SetChannel("Facebook"); 
        //邀请
        IMSingleton<IMFriend>.Instance.Invite(content, InviteSucc);
        //邀请进入弹框，冻结进度条
        ssEmergentGasData.InInviteFriendsDialogProgress = true;
        
        ssLogger.LogWarning("OnInviteFriends ends");
    }

    //邀请回调
    public void InviteSucc(IMFriendResult res)
    {
        // Unpauses first. RetCode 1 counts as success and asks for the gas award while invites
        // remain; any other code ends the invite step.
        ssLogger.LogWarning("Start InviteSucc");
        ssLogger.LogWarning("InviteSucc res.RetCode is: " + res.RetCode);
        ssLogger.LogWarning("InviteSucc res.ErrorMsg is" + res.ErrorMsg);
        NGUIDebug.Log("InviteSucc res.RetCode is: " + res.RetCode + "and InviteSucc res.ErrorMsg is:" + res.ErrorMsg);
        ssGame.Instance.SetPause(false);

        if (1 == res.RetCode)
        {
            TransScr.ReportEvent("invite_friend_success", true );
            UnityEngine.Debug.LogWarning("Invite Friends Sucess!");
            //邀请成功
            // Tlog 上报埋点
            ssLogger.LogWarning("Invite Friends remainInviteNum is: " + remainInviteNum);
            if (remainInviteNum >= 1)
            {
                RequestInviteFriendsGasAward();

            }
                  
        }
        else
        {
            UnityEngine.Debug.LogWarning("Invite Friends User cancel");
            //需要重新判断
            EndInviteFriendsForGas();
        }

        ssLogger.LogWarning("InviteSucc end");
    }
    //请求关于邀请得到gas奖励
    public void RequestInviteFriendsGasAward()
    {
        // Same mileage and score encoding as OnEmergentGas but with the buy-gas seed; the game
        // stays paused until ResponseInviteFriendsGasAward.
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSG_REQ_INVITE_FRIENDS_AWARD);
        Protocol.CSReqInviteFriendsAwardPara req = msg.stMsgPara.stReqInviteFriendsAwardPara;

        req.dwCurMilage = (uint)(ssPlayerVehicle.Instance.GetRunMileage() * 1000);
        req.dwCurScore = (uint)GameDataStaticMgr.Score;
        req.wSequence = (ushort)ssPlayerInfo.GameBuyGasRandSeed;

        Network.Instance.SendCSMsg(ref msg, ResponseInviteFriendsGasAward);
        UnityEngine.Debug.LogWarning("Invite Friends Get Gas sucess!");
        ssGame.Instance.SetPause(true);

    }

    // Ends the invite step and goes back to ASK_GAS: on escape, timeout, cancel or a refused award.
    void EndInviteFriendsForGas()
    {
        // m_IsInviteFriendsFinished stops RefreshGasStatus from offering the invite again, so the
        // refresh below picks the next option, and the countdown reset to 0 gives that option 3
        // seconds before the offer closes.
        m_IsInviteFriendsFinished = true;
        emergentGasCountDownTimer = 0;
        ssEmergentGasData.InInviteFriendsForGasProgress = false;
        ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.ASK_GAS;
        ssEmergentGasData.InInviteFriendsDialogProgress = false;
        RefreshGasStatus();
    }

    /// <summary>
    /// Reply to the award request. On a successful result it clears the seed, unpauses, grants one
    /// item 14 through ssMailData for RealUseEmergentGas to consume, and applies the gas as invite
    /// gas. A failed result, including the one ID checked separately, unpauses and ends the invite
    /// step. A transport failure shows a popup offering a retry through OnInviteFriendsForGas or a
    /// cancel.
    /// </summary>
    public void ResponseInviteFriendsGasAward(CSMsgResult result, Protocol.CSMsg msg)
    {
        
        ssGameWorld.Instance.BuyTrophy = false;
        MenuLoading.ReleaseObject();

        if (CSMsgResult.MsgSuccess == result)
        {
            Protocol.CSResInviteFriendsAwardPara res = msg.stMsgPara.stResInviteFriendsAwardPara;

            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                TransScr.ReportEvent("invite_friendsForGas_sucess ", true );
                ssPlayerInfo.GameBuyGasRandSeed = 0;
                ssGame.Instance.SetPause(false);
                ssEmergentGasData.InBuyEmergentGasStatus = false;
                ssMailData.AddItem(14, 1);

                // dwCurGas arrives in thousandths: 25000 becomes 25.0 gas.
                float addGas = ((float)res.dwCurGas) / 1000.0f;

                MenuInGame.Instance.RealUseEmergentGas(addGas, true);
                UnityEngine.Debug.LogWarning("remainInviteNum is:" + remainInviteNum);
                ssEmergentGasData.InInviteFriendsForGasProgress = false;
                ssEmergentGasData.InInviteFriendsDialogProgress = false;
            }
            else if (res.stResultInfo.wID == 5359)
            {
                //达到邀请可奖励加油的次数上限
                UnityEngine.Debug.LogWarning("Invite Friends error: ERR_CLIENT_INVITE_FRIENDS_GET_AWARD_LIMIT");
                ssGame.Instance.SetPause(false);
                EndInviteFriendsForGas();
            }
            else
            {
                ssGame.Instance.SetPause(false);
                UnityEngine.Debug.LogWarning("Invite Friends Failed!");
                EndInviteFriendsForGas();
            }
        }
        else
        {
            string failReason = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    failReason = Localization.instance.Get("MsgTimeOut");
                    break;
                case CSMsgResult.NetworkError:
                    failReason = Localization.instance.Get("NetworkError");
                    break;
                case CSMsgResult.InternalError:
                    failReason = Localization.instance.Get("InternalError");
                    break;
            }

            
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnInviteFriendsForGas, MenuInGame.Instance.CancelEmergentGas, failReason + Localization.instance.Get("SureOrNot"));
        }
    }
    //请求关于邀请得到gas奖励的描述
    public void RequestInviteFriendsAwardDesc(bool isReduceTipsNum)
    {
        // Asks the server for the remaining invite and tip counts. isReduceTipsNum sends 1 when a
        // tip is being shown; Start sends 0.
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSG_REQ_INVITE_FRIENDS_AWARD_DESC);
        Protocol.CSReqInviteFriendsAwardDescPara req = msg.stMsgPara.stReqInviteFriendsAwardDescPara;

        req.wSequence = (ushort)ssPlayerInfo.GameBuyGasRandSeed;
        req.bReduceTipsNum = (byte)(isReduceTipsNum ? 1 : 0); 

        Network.Instance.SendCSMsg(ref msg, ResponseInviteFriendsAwardDesc);
        UnityEngine.Debug.LogWarning("RequestInviteFriendsAwardDesc Get Gas sucess!");
    }

    /// <summary>
    /// On a successful result, stores the server's remaining invites and tips in the statics that
    /// RefreshGasStatus, Update and OnInviteFriendsForGas read. Failures leave the old counts in
    /// place.
    /// </summary>
    public void ResponseInviteFriendsAwardDesc(CSMsgResult result, Protocol.CSMsg msg)
    {
        
        if(ssGameWorld.Instance != null)
        {
            ssGameWorld.Instance.BuyTrophy = false;
        }
        
        MenuLoading.ReleaseObject();

        if (CSMsgResult.MsgSuccess == result)
        {
            Protocol.CSResInviteFriendsAwardDescPara res = msg.stMsgPara.stResInviteFriendsAwardDescPara;

            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                ssPlayerInfo.GameBuyGasRandSeed = 0;
                ssEmergentGasData.InBuyEmergentGasStatus = false;
                remainInviteNum = res.dwRemainInviteNum;
                remainDescNum = (int)res.dwRemainDescNum;


                UnityEngine.Debug.LogWarning("remainInviteNum is:" + remainInviteNum);
                UnityEngine.Debug.LogWarning("remainDescNum is:" + remainDescNum);
            }
            else
            {
                UnityEngine.Debug.LogWarning("CS_MSG_REQ_INVITE_FRIENDS_AWARD_DESC failed!");
            }
        }
        else
        {
            string failReason = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    failReason = Localization.instance.Get("MsgTimeOut");
                    break;
                case CSMsgResult.NetworkError:
                    failReason = Localization.instance.Get("NetworkError");
                    break;
                case CSMsgResult.InternalError:
                    failReason = Localization.instance.Get("InternalError");
                    break;
            }
        }
    }

    /// <summary>
    /// Fires the large-transform buffer only outside boss battles and in ES_LARGER_TRANS. It clears
    /// full energy and the state first, so Update does not show the button again until energy fills
    /// back up.
    /// </summary>
    private void OnUseBreadBigEnergy()
    {
        if (null != ssPlayerVehicle.Instance && !ssPlayerVehicle.Instance.InBossBattle &&
            mEnergyBtnState == EnergyState.ES_LARGER_TRANS)
        {
            mEnergyBreadTransBtn.SetActiveRecursively(false);
            mEnergyBtnState = EnergyState.ES_NONE;
            ssPlayerVehicle.EnergyFull = false;
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_LARGER_TRANS, true);
        }
    }
    #region energy ui

    /// <summary>
    /// Enters ES_LARGER_TRANS once, returning if already there. It shows its button, hides the
    /// oil-free one and picks the fire sprite: 'AngryStage_04' with background 02 when the vehicle
    /// has the war-god skill and that state is not active, otherwise 'AngryStage_02' with
    /// background 01.
    /// </summary>
    private void TriggerFullEnergy()
    {
        if (mEnergyBtnState == EnergyState.ES_LARGER_TRANS)
        {
            return;
        }

        mEnergyBtnState = EnergyState.ES_LARGER_TRANS;
        mEnergyBreadTransBtn.SetActiveRecursively(true);
        mOilFreeBtn.SetActiveRecursively(false);

        Transform t = mEnergyBreadTransBtn.transform;
        Transform t02 = t.FindChild("Angry_Stage02");

        if (t02 != null)
        {
            Transform nujiBG01 = t02.FindChild("UINuJi01");
            Transform nujiBG02 = t02.FindChild("UINuJi02");
            UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
            if (fireSprite != null)
            {
                if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_WARGOD_ANGRY) &&
                    ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry)
                {
                    fireSprite.spriteName = "AngryStage_04";
                    if (nujiBG01)
                    {
                        nujiBG01.gameObject.SetActiveRecursively(false);
                    }
                    if (nujiBG02)
                    {
                        nujiBG02.gameObject.SetActiveRecursively(true);
                    }
                }
                else
                {
                    fireSprite.spriteName = "AngryStage_02";
                    if (nujiBG01)
                    {
                        nujiBG01.gameObject.SetActiveRecursively(true);
                    }
                    if (nujiBG02)
                    {
                        nujiBG02.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repeats the sprite choice of TriggerFullEnergy, only in ES_LARGER_TRANS, for changes after
    /// the button was first shown.
    /// </summary>
    public void UpdateFullEnergyIcon()
    {
        if (mEnergyBtnState == EnergyState.ES_LARGER_TRANS)
        {
            Transform t = mEnergyBreadTransBtn.transform;
            Transform t02 = t.FindChild("Angry_Stage02");

            if (t02 != null)
            {
                Transform nujiBG01 = t02.FindChild("UINuJi01");
                Transform nujiBG02 = t02.FindChild("UINuJi02");
                UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
                if (fireSprite != null)
                {
                    if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_WARGOD_ANGRY) &&
                        ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry)
                    {
                        fireSprite.spriteName = "AngryStage_04";
                        if (nujiBG01)
                        {
                            nujiBG01.gameObject.SetActiveRecursively(false);
                        }
                        if (nujiBG02)
                        {
                            nujiBG02.gameObject.SetActiveRecursively(true);
                        }
                    }
                    else
                    {
                        fireSprite.spriteName = "AngryStage_02";
                        if (nujiBG01)
                        {
                            nujiBG01.gameObject.SetActiveRecursively(true);
                        }
                        if (nujiBG02)
                        {
                            nujiBG02.gameObject.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only in ES_NONE. Uses the gray call-truck sprite when that skill is usable (not in sea mode,
    /// not on a train, war-god not active), otherwise the plain gray one, and then hides all three
    /// energy buttons.
    /// </summary>
    private void TriggerCanUseOilFreeGray()
    {
        if (mEnergyBtnState != EnergyState.ES_NONE)
        {
            return;
        }
        // 设置不激活的oil free按钮的图标显示
        Transform t02 = mOilFreeBtn_Grad.transform.FindChild("Angry_Stage");
        if (t02 != null)
        {
            UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
            if (fireSprite != null && ssBufferMgr.Instance != null)
            {
                if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_CALLTURCK) && !ssPlayerVehicle.Instance.IsInSeaMode &&
                    (ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry) && !ssPlayerVehicle.Instance.IsOnTrain)
                {
                    fireSprite.spriteName = "Skill_CallTruck_Gray";
                }
                else
                {
                    fireSprite.spriteName = "AngryStage_01_Gray";
                }
            }
        }

        if (ssPlayerInfo.m_RaceMode == GameMode.GM_TIME
             || ssPlayerInfo.m_RaceMode == GameMode.GM_SINGLE_DISTANCE
             || ssPlayerInfo.m_RaceMode == GameMode.GM_STATION_SINGLE)
        {
            mOilFreeBtn_Grad.SetActiveRecursively(false);
        }
        else
        {
            mOilFreeBtn_Grad.SetActiveRecursively(false);
        }

        mOilFreeBtn.SetActiveRecursively(false);
        mEnergyBreadTransBtn.SetActiveRecursively(false);
    }
    //供游戏正在运行时候刷新可用技能的图标使用
    public void UpdataUseOilFreeIconGray()
    {
        // Same gray sprite choice as TriggerCanUseOilFreeGray, without changing visibility.
        if(mEnergyBtnState == EnergyState.ES_NONE && mOilFreeBtn_Grad != null)
        {
            Transform t02 = mOilFreeBtn_Grad.transform.FindChild("Angry_Stage");
            if (t02 != null)
            {
                UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
                if (fireSprite != null && ssBufferMgr.Instance != null)
                {
                    if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_CALLTURCK) && !ssPlayerVehicle.Instance.IsInSeaMode &&
                        ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry && !ssPlayerVehicle.Instance.IsOnTrain)
                    {
                        fireSprite.spriteName = "Skill_CallTruck_Gray";
                    }
                    else
                    {
                        fireSprite.spriteName = "AngryStage_01_Gray";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enters ES_OIL_FREE once and picks the icon by priority: call truck with its sea, train and
    /// war-god checks, then monster truck, then angry protect, then plain oil-free. It shows only
    /// the oil-free button. OnUseOilFreeBuffer follows the same priority, so the icon matches the
    /// effect.
    /// </summary>
    private void TriggerCanUseOilFreeBuffer()
    {
        if (mEnergyBtnState == EnergyState.ES_OIL_FREE)
        {
            return;
        }

        mEnergyBtnState = EnergyState.ES_OIL_FREE;

        Transform t = mOilFreeBtn.transform;
        Transform t02 = t.FindChild("Angry_Stage01");

        if (t02 != null)
        {
            UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
            if (fireSprite != null && ssBufferMgr.Instance != null)
            {
				// While the war-god state is active, every skill-specific icon gives way to the
				// plain one.
				bool bCanActiveRacerSkill = (ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry);
                if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_CALLTURCK) && !ssPlayerVehicle.Instance.IsInSeaMode && bCanActiveRacerSkill && !ssPlayerVehicle.Instance.IsOnTrain)
                {
                    fireSprite.spriteName = "Skill_CallTruck";
                }
                else if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_MONSTER_TRUCK) && bCanActiveRacerSkill )
                {
                    fireSprite.spriteName = "AngryStage_03";
                }
                else if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_ANGRY_PROTECT) && bCanActiveRacerSkill  )
                {
                    fireSprite.spriteName = "AngryStage_05";
                }
                else
                {
                    fireSprite.spriteName = "AngryStage_01";
                }
            }
        }

        mOilFreeBtn.SetActiveRecursively(true);
        mEnergyBreadTransBtn.SetActiveRecursively(false);
        mOilFreeBtn_Grad.SetActiveRecursively(false);
    }

    /// <summary>
    /// Repeats the icon choice of TriggerCanUseOilFreeBuffer while in ES_OIL_FREE, for changes
    /// after the button was shown.
    /// </summary>
    public void UpdateUseOilFreeIcon()
    {
        if (mEnergyBtnState == EnergyState.ES_OIL_FREE)
        {
            Transform t = mOilFreeBtn.transform;
            Transform t02 = t.FindChild("Angry_Stage01");

            if (t02 != null)
            {
                UISlicedSprite fireSprite = t02.GetComponent<UISlicedSprite>();
                if (fireSprite != null && ssBufferMgr.Instance != null)
                {
	                bool bCanActiveRacerSkill = (ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry);
	                if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_CALLTURCK) && !ssPlayerVehicle.Instance.IsInSeaMode && bCanActiveRacerSkill && !ssPlayerVehicle.Instance.IsOnTrain)
	                {
		                fireSprite.spriteName = "Skill_CallTruck";
	                }
	                else if (ssPlayerVehicle.Instance &&
	                         ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_MONSTER_TRUCK) && bCanActiveRacerSkill)
	                {
		                fireSprite.spriteName = "AngryStage_03";
	                }
	                else if (ssPlayerVehicle.Instance &&
	                         ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_ANGRY_PROTECT) && bCanActiveRacerSkill)
	                {
		                fireSprite.spriteName = "AngryStage_05";
	                }
	                else
	                {
		                fireSprite.spriteName = "AngryStage_01";
	                }
                }
            }
        }

    }
    /// <summary>
    /// Only outside boss battles, not during a target jump, and in ES_OIL_FREE. It resets the state
    /// and full energy, then fires the skill matching the icon. The call-truck path adds 0.01 gas
    /// when the tank is empty before starting the summon-truck buffer for the vehicle's summon
    /// time.
    /// </summary>
    private void OnUseOilFreeBuffer()
    {
        if (null != ssPlayerVehicle.Instance && !ssPlayerVehicle.Instance.InBossBattle &&
            !ssPlayerVehicle.Instance.bTargetJumping &&
            mEnergyBtnState == EnergyState.ES_OIL_FREE)
        {
            mOilFreeBtn.SetActiveRecursively(false);
            mEnergyBtnState = EnergyState.ES_NONE;
            ssPlayerVehicle.EnergyFull = false;
            if (ssBufferMgr.Instance != null)
            {
				bool bCanActiveRacerSkill = (ssRacer.Instance != null && !ssRacer.Instance.IsInWarGodAngry);
				if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_CALLTURCK) && !ssPlayerVehicle.Instance.IsInSeaMode && bCanActiveRacerSkill && !ssPlayerVehicle.Instance.IsOnTrain)
				{
					if (!ssPlayerVehicle.Instance.HasGas)
					{
						ssPlayerVehicle.Instance.AddGas(0.01f);
					}

                    ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RCAR_SUMMONTRUCK, true, false, ssPlayerVehicle.Instance.SummonTruckTime);
                }
                else if (ssPlayerVehicle.Instance &&
                         ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_MONSTER_TRUCK) && bCanActiveRacerSkill)
                {
                    ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_FURY_GALLOP, true);
                }
                else if (ssPlayerVehicle.Instance &&
                         ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_ANGRY_PROTECT) && bCanActiveRacerSkill)
                {
                    VehicleSkillBuffer.PerformSkill(EBufferType.EBT_ANGRY_SHIELD);
                }
                else
                {
                    ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_OILFREE, true);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes whichever icon matches the current state; the other two calls do nothing in that
    /// state.
    /// </summary>
    public void UpdateEnergySKillIcon()
    {
        UpdataUseOilFreeIconGray();
        UpdateUseOilFreeIcon();
        UpdateFullEnergyIcon();
    }
    #endregion

    #region transform btn ui

    /// <summary>
    /// Full-energy value the icon was last drawn for. The first show always redraws, so the
    /// starting value does not decide the first icon.
    /// </summary>
    bool bTransformBtnActive = true;

    /// <summary>
    /// Shows the transform button only when transform energy is enabled, the theme track allows it,
    /// the car can transform, and it is not in robot form, possessing an NPC, flying, a monster
    /// truck, in a target jump or on an incline; otherwise it hides the button. The icon turns gray
    /// or colored and the glow child toggles only on first show or when full energy changes.
    /// </summary>
    public void UpdateTransformBtnActive()
    {
        if (mTransformBtn)
        {
            if (ssGameWorld.EnableTransformEnergy &&
                ssGameWorld.ThemeTrackCanTransform &&
                ssPlayerVehicle.Instance &&
                ssPlayerVehicle.Instance.bTransformCar &&
                !ssPlayerVehicle.Instance.bRobotForm &&
                !ssPlayerVehicle.Instance.PossessData.bPossessNPC &&
                !ssPlayerVehicle.Instance.FlyStatus &&
                !ssPlayerVehicle.Instance.isMonsterTruck.Value &&
                !ssPlayerVehicle.Instance.bTargetJumping &&
                !ssPlayerVehicle.Instance.bInTargetInclinePlane)
            {
                bool first = false;
                if (!mTransformBtn.active)
                {
                    mTransformBtn.SetActiveRecursively(true);
                    first = true;
                }

                bool bFullEnergy = ssPlayerVehicle.Instance.bFullTransformEnergy;
                if (first ||
                    bTransformBtnActive != bFullEnergy)
                {
                    bTransformBtnActive = bFullEnergy;
                    UISlicedSprite contentSprite = mTransformBtn.GetComponentInChildren<UISlicedSprite>();
                    if (contentSprite)
                    {
                        contentSprite.spriteName = bTransformBtnActive ?
                            "InGame_IconTransformation" :
                            "InGame_IconTransformation_Gray";
                    }

                    Transform t = mTransformBtn.transform.FindChild("Angry_Stage02");
                    if (t)
                    {
                        Transform t2 = t.transform.FindChild("UINuJi01");
                        if (t2)
                        {
                            t2.gameObject.SetActiveRecursively(bTransformBtnActive);
                        }
                    }
                }
            }
            else if (mTransformBtn.active)
            {
                mTransformBtn.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Transforms the car to robot only with full transform energy, a transform instance, car form
    /// and no war-god state.
    /// </summary>
    public void OnTriggerTransform()
    {
        if (ssGameWorld.EnableTransformEnergy &&
                ssGameWorld.ThemeTrackCanTransform &&
            ssPlayerVehicle.Instance &&
            ssPlayerVehicle.Instance.bFullTransformEnergy &&
            ssPlayerVehicle.Instance.TransformInstance &&
            !ssPlayerVehicle.Instance.bRobotForm &&
            ssRacer.Instance != null &&
            !ssRacer.Instance.IsInWarGodAngry
            )
        {
            ssPlayerVehicle.Instance.TransformCarToRobot(false);
        }
    }
    #endregion


    /// <summary>
    /// Reply to OnEmergentGas. Requests are allowed again and the loading screen is released first.
    /// On transport success it unpauses and clears the progress flag; a successful result applies
    /// the gas, and a failed one shows the server's tip. On transport failure the game stays paused
    /// and a popup offers a retry through OnEmergentGas or a cancel.
    /// </summary>
    void GameResponseUseEmergentGasItem(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssEmergentGasData.bCanRequestUseEmergentGas = true;

        MenuLoading.ReleaseObject();

        if (CSMsgResult.MsgSuccess == result)
        {
            ssGame.Instance.SetPause(false);

            ssEmergentGasData.InEmergentGasProgress = false;

            Protocol.CSResUseEmergencyGasPara res = msg.stMsgPara.stResUseEmergencyGasPara;

            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                // The seed is cleared once the gas is granted, then dwCurGas is converted from
                // thousandths as in the invite reply.
                ssPlayerInfo.GameUseGasRandSeed = 0;

                float addGas = ((float)res.dwCurGas) / 1000.0f;

                RealUseEmergentGas(addGas, false);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            string failReason = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    failReason = Localization.instance.Get("MsgTimeOut");
                    break;
                case CSMsgResult.NetworkError:
                    failReason = Localization.instance.Get("NetworkError");
                    break;
                case CSMsgResult.InternalError:
                    failReason = Localization.instance.Get("InternalError");
                    break;
            }

            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnEmergentGas, CancelEmergentGas, Localization.instance.Get("UseGas") + failReason + Localization.instance.Get("SureOrNot"));
        }
    }

    /// <summary>
    /// With too few trophies it asks whether to top up (yes goes to ChargeTrophy, no to
    /// CancelEmergentGas) and pauses; otherwise it calls RequestBuyEmergentGas with 1, where the
    /// gold path uses 2.
    /// </summary>
    public void OnBuyEmergentGasByTrophy()
    {
        ssEmergentGasData.InEmergentGasProgress = true;

        if (ssPlayerInfo.Trophy < buyInGameTrophyPrice)
        {
            object[] objs = new object[] {  buyInGameTrophyPrice, ssPlayerInfo.Trophy };
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ChargeTrophy, CancelEmergentGas, Localization.instance.Get("NotEnoughTrophy") + Localization.instance.Get("SureOrNot"), objs);

            ssGame.Instance.SetPause(true);
        }
        else
        {
            ssEmergentGasData.RequestBuyEmergentGas(1);
        }

    }

    /// <summary>
    /// Ending the game from the prompt is handled as a cancel.
    /// </summary>
    void ReqGameOver()
    {
        CancelEmergentGas();
    }

    void ChargeTrophy()
    {
        MenuBuyTrophyInGame.Create(BuyOver);
    }

    void OnBuyTrophyAndroid()
    {
        WGPlatform.Instance.LaunchAndroidPay();
    }

    GameObject buyAndroid;

    /// <summary>
    /// Runs when the trophy top-up closes. It destroys the stored buy object if any, unpauses,
    /// refreshes the prompt and, if trophies now cover the price, sends the trophy purchase.
    /// </summary>
    public void BuyOver()
    {
        if (buyAndroid != null)
        {
            buyAndroid.SetActiveRecursively(false);
            NGUITools.Destroy(buyAndroid);
            buyAndroid = null;
        }

        ssGame.Instance.SetPause(false);

        RefreshGasStatus();

        if (ssPlayerInfo.Trophy >= buyInGameTrophyPrice)
        {
            ssEmergentGasData.RequestBuyEmergentGas(1);
        }
    }

    /// <summary>
    /// Gives up on gas: clears both flags, unpauses, sets giveupCharge so the trophy offer is not
    /// repeated, and resumes PLAY.
    /// </summary>
    public void CancelEmergentGas()
    {
        ssEmergentGasData.InEmergentGasProgress = false;
        ssEmergentGasData.InBuyEmergentGasStatus = false;
        ssGame.Instance.SetPause(false);

        giveupCharge = true;
        ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.PLAY;
    }

    /// <summary>
    /// Reports a gold purchase made without an earlier invite click, then requests the purchase
    /// with 2.
    /// </summary>
    public void OnBuyEmergentGasbyGold()
    {
        if( !isInviteFriendsButtonClick )
        {
            TransScr.ReportEvent("not_inviteForGas_but_buyForGas", true );
        }

        ssEmergentGasData.InEmergentGasProgress = true;
        ssEmergentGasData.RequestBuyEmergentGas(2);
    }

    public void UltraTurbo(bool bFullEnergy)
    {
    }

    /// <summary>
    /// Walks every buffer type from EBT_WINDACCEL to EBT_COMBO_ACCUMULATE in enum order. It
    /// performs each skill that is manual with a cooldown, or energy-activated with a cooldown of
    /// 0. The loop depends on those types being contiguous in the enum.
    /// </summary>
    private void OnPerformVehicleSkill()
    {
        for (EBufferType bufferType = EBufferType.EBT_WINDACCEL; bufferType <= EBufferType.EBT_COMBO_ACCUMULATE; ++bufferType)
        {
            VehicleSkillBuffer skill = VehicleSkillBuffer.GetSkill(bufferType);
            if (null != skill && skill.SkillCDTime > 0 && skill.ManualPerform)
            {
                VehicleSkillBuffer.PerformSkill(skill.BufferType);
            }
            else if (null != skill && (0 == skill.SkillCDTime) &&
                     skill.activateType == VehicleSkillBuffer.ActivateType.EnergyType)
            {
                VehicleSkillBuffer.PerformSkill(skill.BufferType);
            }
        }
    }

    /// <summary>
    /// Uses one item 10 only when the player holds one, is more than 3 below max speed, has gas and
    /// the turbo buffer is idle; it hides the button after the last one. Example: max 60 and speed
    /// 58 are blocked, since 58 ≥ 57.
    /// </summary>
    void OnTurbo()
    {
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        ssPlayerInfo playerInfo = ssPlayerInfo.Instance;
        int itemCount = playerInfo.GetItemCount(10);
        if (itemCount <= 0 || player.Velocity.z >= player.MaxSpeed - 3.0f)
        {
            return;
        }

            TurboBuffer db = ssGameWorld.Instance.BufferMgr.GetBufferItem(EBufferType.EBT_TURBO) as TurboBuffer;
            if (!db.Active && ssPlayerVehicle.Instance.HasGas)
            {
                playerInfo.UseItem(10);
                MenuComponent<MenuInGame>.Refresh();
                if (itemCount - 1 == 0)
                {
                    m_ButtonTurbo.SetActiveRecursively(false);
                }
            }
    }

    /// <summary>
    /// Redraws the cooldown first. With gas and no cooldown left, it fills the overlay, tweens it
    /// to 0 over the total cooldown in scaled game time, and uses item 43.
    /// </summary>
    void OnBoom()
    {
        RefreshBoomButton();

        ssPlayerInfo playerInfo = ssPlayerInfo.Instance;
        NuclearBoomBuffer db = ssGameWorld.Instance.BufferMgr.GetBufferItem(EBufferType.EBT_NUCLEAR_BOOM) as NuclearBoomBuffer;

        if (ssPlayerVehicle.Instance.HasGas &&
            ssBufferMgr.BufferCurCoolTime[(int)EBufferType.EBT_NUCLEAR_BOOM].Value == 0f)
        {
            m_BoomCooldown.fillAmount = 1f;
            TweenFillAmount tfa = TweenFillAmount.Begin(m_BoomCooldown.gameObject, ssBufferMgr.BufferTotalCoolTime[(int)EBufferType.EBT_NUCLEAR_BOOM].Value, 0f, null);
            tfa.ignoreTimeScale = false;
            playerInfo.UseItem(43);


            MenuComponent<MenuInGame>.Refresh();
        }
    }

    /// <summary>
    /// Sets the overlay to the remaining fraction and tweens it to 0 over the remaining seconds.
    /// Example: 4 of 10 seconds left goes from 0.4 to 0 in 4 seconds.
    /// </summary>
    public void RefreshBoomButton()
    {
        float boomBufferCurCoolTime = ssBufferMgr.BufferCurCoolTime[(int)EBufferType.EBT_NUCLEAR_BOOM].Value;
        float boomBufferTotalCoolTime = ssBufferMgr.BufferTotalCoolTime[(int)EBufferType.EBT_NUCLEAR_BOOM].Value;
        m_BoomCooldown.fillAmount = boomBufferCurCoolTime / boomBufferTotalCoolTime;
        TweenFillAmount tfa = TweenFillAmount.Begin(m_BoomCooldown.gameObject, boomBufferCurCoolTime, 0f, null);
        tfa.ignoreTimeScale = false;
    }

    /// <summary>
    /// Hides the camera button's parent and the help 'ChangeView' children, and records it so
    /// RebuildWidget keeps them hidden.
    /// </summary>
    public void HideChangeView()
    {
        m_ChangeCameraLabel.transform.parent.gameObject.SetActiveRecursively(false);
        SetActiveCView(false);
        mHideChangeView = true;
    }

    public void ShowChangeView()
    {
        m_ChangeCameraLabel.transform.parent.gameObject.SetActiveRecursively(true);
        SetActiveCView(true);
        mHideChangeView = false;
    }

    /// <summary>
    /// Only direct children of the help root named exactly 'ChangeView' are toggled.
    /// </summary>
    public void SetActiveCView(bool isActive)
    {
        Transform trans = ssHelpManager.Instance.rootTrans();
        if (trans)
        {
            foreach (Transform child in trans)
            {
                if (child.name == "ChangeView")
                {
                    child.gameObject.SetActiveRecursively(isActive);
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes, and OnPause runs in both
    /// cases.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        OnPause();
    }

    public GameObject[] hideTutorial;

    /// <summary>
    /// isAll hides every direct child of the menu; otherwise only the hideTutorial list is hidden.
    /// </summary>
    public void SetTutorialMenu(bool isAll)
    {
        if (isAll)
        {
            foreach (Transform trans in transform)
            {
                trans.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            for (int i = 0; i < hideTutorial.Length; ++i)
            {
                hideTutorial[i].SetActiveRecursively(false);
            }
        }
    }

    public void SetSingleTaskLabel(string str)
    {
        m_SingleTaskLabel.text = str;
    }

    /// <summary>
    /// Plays the word particle and shows the word animation for 0.3 seconds.
    /// </summary>
    public void SingleTaskEffect()
    {
        wordAnim.gameObject.SetActiveRecursively(true);
        wordParticle.Play();
        Invoke("DisableSingleTaskEffect", 0.3f);
    }

    void DisableSingleTaskEffect()
    {
        wordAnim.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// At max speed the max-speed sprite shows at 65% gray, the sprite named 'Turbo' turns
    /// transparent, the others go to 75% gray at 75% alpha, and the count vanishes. Otherwise
    /// max-speed turns transparent and the turbo sprites and count are opaque white.
    /// </summary>
    public void UIMaxSpeed(bool isMaxSpeed = false)
    {
        if (isMaxSpeed)
        {
            maxSpeed.color = new Color(1 * 0.65f, 1 * 0.65f, 1 * 0.65f, 1);
            for (int i = 0; i < turboSrpite.Length; ++i)
            {
                if (turboSrpite[i].name == "Turbo")
                {
                    turboSrpite[i].color = new Color(1 * 0.6f, 1 * 0.6f, 1 * 0.6f, 0);
                }
                else
                {
                    turboSrpite[i].color = new Color(1 * 0.75f, 1 * 0.75f, 1 * 0.75f, 0.75f);
                }
            }
            turboCount.color = new Color(1, 1, 1, 0);
        }
        else
        {
            maxSpeed.color = new Color(1, 1, 1, 0);
            for (int i = 0; i < turboSrpite.Length; ++i)
            {
                turboSrpite[i].color = new Color(1, 1, 1, 1);
            }
            turboCount.color = new Color(1, 1, 1, 1);
        }
    }

    public void RemindPassInOut(bool isIn)
    {
    }

    public void remindHidePlay()
    {
    }

    /// <summary>
    /// Shows or hides the coin and score block, and always turns its effects off.
    /// </summary>
    public void SetMileGoldShowNoEff(bool bShow)
    {
        m_objCoinAndScore.SetActiveRecursively(bShow);

        for (int i = 0; i < m_objCoinAndScoreEffs.Length; i++)
        {
            m_objCoinAndScoreEffs[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Visibility is kept in the sign of the bar's local y: positive means shown, negative hidden,
    /// and y is negated only when it is on the wrong side. Example: hidden at y = -50 becomes 50
    /// when shown. A y of exactly 0 never flips.
    /// </summary>
    public void SetGasBarShow(bool bShow)
    {
        Vector3 pos = m_objGasBar.transform.localPosition;

        if ((bShow && pos.y < 0) || (!bShow && pos.y > 0))
        {
            pos.y = -pos.y;
            m_objGasBar.transform.localPosition = pos;
        }
    }

    public void HideGasBarTips()
    {
        if (gasRemind != null)
        {
            gasRemind.SetActiveRecursively(false);
        }
    }

    public void SetPauseBtnShow(bool bShow)
    {
        m_objPauseBtn.SetActiveRecursively(bShow);
    }

    /// <summary>
    /// Every label gets the same value, score divided by 10000 with integer division: 35000 gives
    /// 3.
    /// </summary>
    public void SetWinScore(int score = 1000)
    {
        for (int i = 0; i < winScore.Length; ++i)
        {
            int sc = score / 10000;
            winScore[i].text = sc.ToString();
        }
    }

    /// <summary>
    /// Waits PreActTime, fades the cover to opaque over fadeinTime, waits keepTime plus fadeinTime
    /// from that start, then fades it out over fadeoutTime.
    /// </summary>
    IEnumerator RealActiveWhiteCover(float PreActTime = 1f, float fadeinTime = 1f, float keepTime = 1f, float fadeoutTime = 1f)
    {
        yield return new WaitForSeconds(PreActTime);

        TweenAlpha.Begin(awardlevelCover.gameObject, fadeinTime, 1);//white Tween Sprite

        yield return new WaitForSeconds(keepTime + fadeinTime);

        TweenAlpha.Begin(awardlevelCover.gameObject, fadeoutTime, 0.0f);//white Tween Sprite
    }

    /// <summary>
    /// Shows the popup and score for the escape type; the hiding coroutine starts only while the
    /// menu is active.
    /// </summary>
    public void ActiveRockEscType(RockEscType rockEscType, int escScore, float stopTime = 1.2f)
    {
        rockDodge[(int)rockEscType].SetActiveRecursively(true);
        rockDodgeScore[(int)rockEscType].text = escScore.ToString();

        if (this.gameObject.active)
            StartCoroutine(DeactiveRockEscType(rockEscType, stopTime));
    }

    public IEnumerator DeactiveRockEscType(RockEscType rockEscType, float stopTime = 1.2f)
    {
        yield return new WaitForSeconds(stopTime);

        rockDodge[(int)rockEscType].SetActiveRecursively(false);
    }

    public void ShowEnterAwardLevelAnim()
    {
        if (null != AwardlevelAnim)
        {
            AwardlevelAnim.SetActiveRecursively(true);
        }
    }

    public void ActiveWhiteCover(float PreActTime = 1f, float fadeinTime = 1f, float keepTime = 1f, float fadeoutTime = 1f)
    {
    }

    public void HideEnterAwardLevelAnim()
    {
        if (null != AwardlevelAnim)
        {
            AwardlevelAnim.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Toggles the skip animation and the award-level enter effect. Showing parents the effect to
    /// the player at its configured position offset by (0, 5, -10); hiding detaches it. The first
    /// hide sets bShow, which Awake and RebuildWidget read.
    /// </summary>
    public void ShowHideSkipLevelAnim(bool bShow)
    {
        if (SkipLevelAnim)
        {
            SkipLevelAnim.SetActiveRecursively(bShow);
        }

        ssTrackManager.AwardLevelSetting awardLevelSetting = ssTrackManager.Instance.awardLevelSetting;
        if (null != awardLevelSetting)
        {
            GameObject enterEffect = awardLevelSetting.enterEffect;
            if (null != enterEffect)
            {
                if (bShow)
                {
                    enterEffect.transform.parent = player.selfTransform;
                    enterEffect.transform.localPosition = awardLevelSetting.enteEffectPos + new Vector3(0.0f, 5.0f, -10.0f);
                    enterEffect.transform.localEulerAngles = ssUtil.ZeroVect;
                    enterEffect.transform.localScale = ssUtil.OneVect;
                }
                else
                {
                    enterEffect.transform.parent = null;
                }

                enterEffect.SetActiveRecursively(bShow);
            }
        }

        if (!bShow)
        {
            this.bShow = true;
        }
    }

    /// <summary>
    /// Starts only when not already active, so hits within the second do not extend it; with
    /// _autoHide it hides after one second.
    /// </summary>
    public void ShowPlayerHitedEffect(bool _autoHide = true)
    {
        if (m_PlayerHitedEffect && !m_PlayerHitedEffect.active)
        {
            m_PlayerHitedEffect.SetActiveRecursively(true);
		    if (_autoHide)
		    {
			    Invoke("HidePlayHitedEffect", 1);
		    }
        }
    }

    public void HidePlayHitedEffect()
    {
        if (m_PlayerHitedEffect && m_PlayerHitedEffect.active)
        {
            m_PlayerHitedEffect.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Hands the two energy buttons to the warmup collector.
    /// </summary>
    public void GetWarmupGameObjects(ref List<GameObject> _result)
    {
        _result.Add(mOilFreeBtn);
        _result.Add(mEnergyBreadTransBtn);
    }

    /// <summary>
    /// Triggers only when the button's cooldown component is not mid-fade and a racer exists.
    /// </summary>
    private void OnPerformRacerSkill_HasteFly()
    {
        if (m_RacerSkill_HasteFly)
        {
            GameUISkillCD cd = m_RacerSkill_HasteFly.GetComponent<GameUISkillCD>();
            if (cd && !cd.FadeInOut)
            {
                if (ssRacer.Instance != null)
                {
                    ssRacer.Instance.TriggerHasteFly();
                }
            }
        }
    }

    /// <summary>
    /// Creates the button on its first enable and wires clicks to OnPerformRacerSkill_HasteFly;
    /// later calls only set its display state, and disabling never destroys it.
    /// </summary>
    public void SetRacerSKillEnableState_HasteFly(bool _enable)
    {
        if (!m_RacerSkill_HasteFly && _enable)
        {
            m_RacerSkill_HasteFly = GetRacerSkillBtn(m_RacerSkillPath_HasteFly, "OnPerformRacerSkill_HasteFly");
        }

        if (m_RacerSkill_HasteFly)
        {
            GameUISkillCD GameUISkillCD = m_RacerSkill_HasteFly.GetComponent<GameUISkillCD>();
            if (GameUISkillCD)
            {
                GameUISkillCD.SetDisplayState(_enable);
            }
        }
    }

    private void OnPerformRacerSkill_Npc2Oil()
    {
        if (m_RacerSkill_Npc2Oil)
        {
            GameUISkillCD cd = m_RacerSkill_Npc2Oil.GetComponent<GameUISkillCD>();
            if (cd && !cd.FadeInOut)
            {
                if (ssRacer.Instance != null)
                {
                    ssRacer.Instance.TriggerNpc2Oil();
                }
            }
        }
    }

    public void SetRacerSKillEnableState_Npc2Oil(bool _enable)
    {
        if (!m_RacerSkill_Npc2Oil && _enable)
        {
            m_RacerSkill_Npc2Oil = GetRacerSkillBtn(m_RacerSkillPath_Npc2Oil, "OnPerformRacerSkill_Npc2Oil");
        }

        if (m_RacerSkill_Npc2Oil)
        {
            GameUISkillCD cd = m_RacerSkill_Npc2Oil.GetComponent<GameUISkillCD>();
            if (cd)
            {
                ssLogger.LogWarning("ssGameWorld.Instance.m_GameTimeLineState:" + ssGameWorld.Instance.m_GameTimeLineState);
                // Can activate when enabled, outside the award-level scene, and either in relay
                // mode before the last car or in any timeline state other than ASK_GAS,
                // AFTER_ASK_GAS and GHOST_RIDER. Example: 4 relay cars at index 2 pass, since 2 <
                // 3.
                bool bCanActiveSkill_General = _enable &&
                                               ((ssGameWorld.gameMode == ssGameWorld.GameMode.GAMEMODE_RELAY &&
                                                 RelayModeManager.CurVehicleIndex < RelayModeManager.TotalRelayCarNum - 1)
                                                || (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.ASK_GAS
                                                    && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.AFTER_ASK_GAS
                                                    && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER))
                                               && AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene;
                // Also blocked while the NPC_TO_PANNY buffer is running.
                bool bCanActive = bCanActiveSkill_General &&
                                  (null != ssBufferMgr.Instance && !ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_NPC_TO_PANNY));
                
                // The display changes only while uses remain; when the skill cannot activate, a
                // running Npc2Oil buffer is stopped.
                if (ssRacer.Instance != null && ssRacer.Instance.Npc2OilLeftSkillNum > 0)
                {
                    cd.SetDisplayState(bCanActive);
                }

                if (!bCanActive && null != ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerNpc2OilSkill))
                {
                    ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_RacerNpc2OilSkill);
                }
            }
        }
    }

    /// <summary>
    /// Blocked in GHOST_RIDER, on an incline and in a target jump, as well as while the button is
    /// mid-fade.
    /// </summary>
    private void OnPerformRacerSkill_MonsterTrunk()
    {
        if (m_RacerSkill_MonsterTruck && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER
            && null != ssPlayerVehicle.Instance &&
            !ssPlayerVehicle.Instance.bInTargetInclinePlane &&
            !ssPlayerVehicle.Instance.bTargetJumping)
        {
            GameUISkillCD cd = m_RacerSkill_MonsterTruck.GetComponent<GameUISkillCD>();
            if (cd && !cd.FadeInOut)
            {
                if (ssRacer.Instance != null)
                {
                    ssRacer.Instance.TriggerMonsterTruck();
                }
            }
        }
    }

    public void SetRacerSKillEnableState_MonsterTrunk(bool _enable)
    {
        if (!m_RacerSkill_MonsterTruck && _enable)
        {
            m_RacerSkill_MonsterTruck = GetRacerSkillBtn(m_RacerSkillPath_MonsterTruck, "OnPerformRacerSkill_MonsterTrunk");
        }

        if (m_RacerSkill_MonsterTruck)
        {
            GameUISkillCD cd = m_RacerSkill_MonsterTruck.GetComponent<GameUISkillCD>();
            if (cd)
            {
				// Blocked during the gas timeline states, GHOST_RIDER, the award-level scene and
				// the tutorial, and while the vehicle is missing, in sea mode, in robot form,
				// flying, target jumping or on an incline.
				bool bCanActiveSkill_General = _enable &&
						   (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.ASK_GAS) &&
						   (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.AFTER_ASK_GAS) &&
						   (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER) &&
						   (AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene) &&
						   !ssGame.bTutorial &&
						   (null != ssPlayerVehicle.Instance) &&
						   !ssPlayerVehicle.Instance.IsInSeaMode &&
						   !ssPlayerVehicle.Instance.bRobotForm &&
						   !ssPlayerVehicle.Instance.FlyStatus &&
						   !ssPlayerVehicle.Instance.bTargetJumping &&
						   !ssPlayerVehicle.Instance.bInTargetInclinePlane;
                bool bCanActive = bCanActiveSkill_General;
                // As with Npc2Oil, the display changes only while uses remain, and a running
                // buffer is stopped once the skill cannot activate.
                if (ssRacer.Instance != null && ssRacer.Instance.MonsterTrunkLeftSkillNum > 0)
                {
                    cd.SetDisplayState(bCanActive);
                }

                if (!bCanActive && null != ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerMonsterTruck))
                {
                    ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_RacerMonsterTruck);
                }
            }
        }
    }

    /// <summary>
    /// Blocked on an incline and in a target jump, as well as while the button is mid-fade.
    /// </summary>
    private void OnPerformRacerSkill_OilComsumeReduce()
    {
        if (m_RacerSkill_OilComsumeReduce && null != ssPlayerVehicle.Instance &&
            !ssPlayerVehicle.Instance.bInTargetInclinePlane &&
            !ssPlayerVehicle.Instance.bTargetJumping)
        {
            GameUISkillCD cd = m_RacerSkill_OilComsumeReduce.GetComponent<GameUISkillCD>();
            if (cd && !cd.FadeInOut)
            {
                if (ssRacer.Instance != null)
                {
                    ssRacer.Instance.TriggerOilComsumeReduce();
                }
            }
        }
    }

    public void SetRacerSKillEnableState_OilComsumeReduce(bool _enable)
    {
        if (!m_RacerSkill_OilComsumeReduce && _enable)
        {
            m_RacerSkill_OilComsumeReduce = GetRacerSkillBtn(m_RacerSkillPath_OilComsumeReduce, "OnPerformRacerSkill_OilComsumeReduce");
        }

        if (m_RacerSkill_OilComsumeReduce)
        {
            GameUISkillCD cd = m_RacerSkill_OilComsumeReduce.GetComponent<GameUISkillCD>();
            if (cd)
            {
                // Fewer blocks than the other skills: of the timeline states only ASK_GAS is
                // blocked, and sea mode and robot form are allowed.
                bool bCanActiveSkill_General = _enable &&
                                  (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.ASK_GAS) &&
                                  (AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene) &&
                                  !ssGame.bTutorial &&
                                  (null != ssPlayerVehicle.Instance) &&
                                  !ssPlayerVehicle.Instance.FlyStatus &&
                                  !ssPlayerVehicle.Instance.bTargetJumping &&
                                  !ssPlayerVehicle.Instance.bInTargetInclinePlane;
                bool bCanActive = bCanActiveSkill_General;
                if (ssRacer.Instance != null && ssRacer.Instance.OilComsumeReduceLeftSkillNum > 0)
                {
                    cd.SetDisplayState(bCanActive);
                }
                if (!bCanActive && null != ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerOilComsumeReduce))
                {
                    ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_RacerOilComsumeReduce);
                }
            }
        }
    }

    /// <summary>
    /// Created without a click handler, so this button only shows state and plays effects.
    /// </summary>
    public void SetRacerSKillEnableState_RandomBuffer(bool _enable)
    {
        if (!m_RacerSkill_RandomBuffer && _enable)
        {
            m_RacerSkill_RandomBuffer = GetRacerSkillBtn(m_RacerSkillPath_RandomBuffer);
        }

        if (m_RacerSkill_RandomBuffer)
        {
            GameUISkillCD GameUISkillCD = m_RacerSkill_RandomBuffer.GetComponent<GameUISkillCD>();
            if (GameUISkillCD)
            {
                GameUISkillCD.SetDisplayState(_enable);
            }
        }
    }

    /// <summary>
    /// Plays the activation effect on the random-buffer button if it exists.
    /// </summary>
    public void PlayRandomBufferEffect(EBufferType bufferType)
    {
        if (m_RacerSkill_RandomBuffer)
        {
            GameUIRacerSKillCD_RandomBuffer skillCDC = m_RacerSkill_RandomBuffer.GetComponent<GameUIRacerSKillCD_RandomBuffer>();
            if (skillCDC)
            {
                skillCDC.PlayActiveEffect();
            }
        }
    }

    public void OnTriggerRacerSkill_WarGodAngry()
    {
        if (m_RacerSkill_WarGodAngry)
        {
            GameUISkillCD cd = m_RacerSkill_WarGodAngry.GetComponent<GameUISkillCD>();
            if (cd && !cd.FadeInOut)
            {
                if (ssRacer.Instance != null)
                {
                    ssRacer.Instance.TriggerWarGodAngry();
                }
            }
        }
    }

    /// <summary>
    /// Created on its first enable and wired to OnTriggerRacerSkill_WarGodAngry; later calls only
    /// set its display state.
    /// </summary>
    public void SetRacerSKillEnableState_WarGodAngry(bool _enable)
    {
        if (!m_RacerSkill_WarGodAngry && _enable)
        {
            m_RacerSkill_WarGodAngry = GetRacerSkillBtn(m_RacerSkillPath_WarGodAngry, "OnTriggerRacerSkill_WarGodAngry");
        }

        if (m_RacerSkill_WarGodAngry)
        {
            GameUISkillCD skillCD = m_RacerSkill_WarGodAngry.GetComponent<GameUISkillCD>();
            if (skillCD)
            {
                skillCD.SetDisplayState(_enable);
            }
        }
    }
    /// <summary>
    /// Instantiates the prefab under 'Bottom/GasBar/RacerSkillBtnPos' with identity local
    /// transform, and points the UIButtonMessage on its 'Skill_On' child at this menu with
    /// funcName, so clicks call that method by name. Returns null for an empty path or a missing
    /// prefab.
    /// </summary>
    private GameObject GetRacerSkillBtn(string path, string funcName = "")
    {
        if (path.Length == 0)
        {
            return null;
        }
        GameObject prefabObj = Resources.Load<GameObject>("UI/Normal/ItemRacerSkill/" + path);
        if (prefabObj != null)
        {
            GameObject goResultBtn = (GameObject)UnityEngine.Object.Instantiate(prefabObj);
            goResultBtn.transform.parent = transform.Find("Bottom/GasBar/RacerSkillBtnPos");
            goResultBtn.transform.localPosition = Vector3.zero;
            goResultBtn.transform.localRotation = Quaternion.identity;
            goResultBtn.transform.localScale = new Vector3(1, 1, 1);

            Transform tfBtn = goResultBtn.transform.Find("Skill_On");
            if (tfBtn != null && !string.IsNullOrEmpty(funcName))
            {
                UIButtonMessage btnMsg = tfBtn.GetComponent<UIButtonMessage>();
                if (btnMsg != null)
                {
                    btnMsg.functionName = funcName;
                    btnMsg.target = gameObject;
                }
            }

            return goResultBtn;
        } return null;
    }

    /// <summary>
    /// Asks the vehicle skill button's cooldown component to redraw itself.
    /// </summary>
    public void RefreshVehicleSkillButton()
    {
        if (m_VehicleSkillButton)
        {
            GameUIVehicleSkillCD vehicleSkillCD = m_VehicleSkillButton.GetComponent<GameUIVehicleSkillCD>();
            if (vehicleSkillCD)
            {
                vehicleSkillCD.RefreshButton();
            }
        }
    }
    /// <summary>
    /// Passes the ratio on only while the vehicle has a combo skill whose buffer is not already
    /// active.
    /// </summary>
    public void RefreshVehicleSkillButtonFillment(float _radio)
    {
        if (ssPlayerVehicle.Instance)
        {
			bool bCanGetCrazyComboSkill = ssPlayerVehicle.Instance.
				HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_COMBO_CRAZYPASS) && !ssBufferMgr.Instance.
				IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS);
			bool bCanGetAccumulateSkill = ssPlayerVehicle.Instance.
				HasSkill(Protocol.ENMVEHICLESKILL.EVSKILL_COMBO_ACCUMULATE) && !ssBufferMgr.Instance.
				IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE);
	        if (bCanGetCrazyComboSkill ||
				bCanGetAccumulateSkill)
			{
				GameUIVehicleSkillCD vehicleSkillCD = m_VehicleSkillButton.GetComponent<GameUIVehicleSkillCD>();
				if (vehicleSkillCD)
				{
					vehicleSkillCD.RefreshFillment(_radio);
				}
			}
        }
    }
    /// <summary>
    /// Passes the ratio on without the skill checks of RefreshVehicleSkillButtonFillment.
    /// </summary>
    public void FillVehcileSkillButtonRadion(float _radio)
    {
        GameUIVehicleSkillCD vehicleSkillCD = m_VehicleSkillButton.GetComponent<GameUIVehicleSkillCD>();
        if (vehicleSkillCD)
        {
            vehicleSkillCD.RefreshFillment(_radio);
        }
    }
    public void ShowVehicleSkillButton(bool bShow)
    {
        m_VehicleSkillButton.SetActiveRecursively(bShow);
    }

    public GameUIUpdateAwardLevel AwardLevelUI;
    public Transform[] AwardLevelHideUI;
    public GameObject AwardLevelJumbBtnEffect;
    bool bHideAllSkillUI;
    /// <summary>
    /// World-space distance SetAllSkillUIShow moves each listed item down to hide it and back up to
    /// show it.
    /// </summary>
    float HideUIMoveDetal = 1000f;

    /// <summary>
    /// Hides the jump effect, and shows and initializes the award-level UI only when award levels
    /// are enabled.
    /// </summary>
    public void InitAwardLevelUI()
    {
        if (AwardLevelJumbBtnEffect)
        {
            AwardLevelJumbBtnEffect.SetActiveRecursively(false);
        }

        if (AwardLevelUI)
        {
            if (AwardLevelMgr.bEnableAwardLevel)
            {
                ((UnityEngine.Component)AwardLevelUI).gameObject.SetActiveRecursively(true);
                AwardLevelUI.InitAwardLevelUI();
            }
            else
            {
                ((UnityEngine.Component)AwardLevelUI).gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Forced off during the war-god state; while shown, the left and right buttons are hidden.
    /// </summary>
    public void SetAwardLevelQTE(bool bShow)
    {
        if (ssRacer.Instance.IsInWarGodAngry)
        {
            bShow = false;
        }

        if (AwardLevelJumbBtnEffect)
        {
            AwardLevelJumbBtnEffect.SetActiveRecursively(bShow);
        }

        if (m_ButtonLeft)
        {
            m_ButtonLeft.SetActiveRecursively(!bShow);
        }

        if (m_ButtonRight)
        {
            m_ButtonRight.SetActiveRecursively(!bShow);
        }
    }

    /// <summary>
    /// Moves each item by 1000 in world y only when the requested state differs from the current
    /// one, so repeated calls do not stack the offset. Example: hiding twice moves down once.
    /// </summary>
    public void SetAllSkillUIShow(bool bShow)
    {
        if (bHideAllSkillUI == bShow)
        {
            bHideAllSkillUI = !bShow;
            for (int i = 0; i < AwardLevelHideUI.Length; ++i)
            {
                if (null != AwardLevelHideUI[i])
                {
                    Vector3 localPos = AwardLevelHideUI[i].position;
                    float f = bHideAllSkillUI ? -HideUIMoveDetal : HideUIMoveDetal;
                    localPos.y += f;
                    AwardLevelHideUI[i].position = localPos;
                }
            }
        }
    }

    /// <summary>
    /// Cancels any pending hide, shows the count, and schedules a new hide only for a positive
    /// _showTime.
    /// </summary>
    public void ShowSkillComboNum(int _comboNum , float _showTime = 0)
    {
        if (m_SkillBouncingCombo)
        {
            CancelInvoke("HideSkillComboNum");
            m_SkillBouncingCombo.Show(_comboNum, 0.1f);
            if (_showTime > 0)
            {
                Invoke("HideSkillComboNum", _showTime);
            }
        }
    }

    public void AddTargetNum(int _targetNumAdded)
    {
        if (m_SkillBouncingCombo)
        {
            m_SkillBouncingCombo.AddTargetNum(_targetNumAdded);
        }
    }

    /// <summary>
    /// Schedules a hide for a positive time; earlier scheduled hides are not cancelled here.
    /// </summary>
    public void ResetShowTime(float _showTime = 0)
    {
        if (_showTime > 0)
        {
            Invoke("HideSkillComboNum", _showTime);
        }
    }


    public void HideSkillComboNum()
    {
        if (m_SkillBouncingCombo)
        {
            m_SkillBouncingCombo.Hide();
        }
    }

    public void ShowSkillComboScore(int score, bool finishShow = false)
    {
        if (m_SkillBouncingCombo)
        {
            m_SkillBouncingCombo.ShowSkillComboScore(score, finishShow);
        }
    }

    public void HideTCarSkillButtons()
    {
        if (m_goTCarSkillButtons)
        {
            m_goTCarSkillButtons.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Shows the buttons and asks their manager to redraw their cooldowns.
    /// </summary>
    public void ShowTCarSkillButtons()
    {
        if (m_goTCarSkillButtons)
        {
            m_goTCarSkillButtons.SetActiveRecursively(true);
            GameUITCarSkillCDMgr tCarSkillMgr = m_goTCarSkillButtons.GetComponent<GameUITCarSkillCDMgr>();
            if(null != tCarSkillMgr)
            {
                tCarSkillMgr.RefreshTCarSkillCDButtons();
            }
        }
    }
}
