/*
 * Keeps the whole award level as static state that moves through four phases via EnterState: out,
 * pre-enter, in-scene and pre-exit. InitAwardLevel must run first, because it resets the state and
 * opens the first statistics record. After that, PickupAwardItem counts pickups, and at each
 * threshold it asks the track manager to try entering. EnterAwardLevel only acts in the pre-enter
 * phase. It swaps the vehicle's speeds and starts a timer, which Update advances until the
 * configured duration runs out. ExitAwardLevel restores the vehicle speeds and fills in the
 * current record.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardLevelMgr
{
    /// <summary>
    /// Assigned to the vehicle's MaxSpeed and forward velocity on entry.
    /// </summary>
    public static FloatCrypto AwardLevelFlySpeed = new FloatCrypto(178f);

    public static FloatCrypto AwardLevelFlyHeight = new FloatCrypto(3.0f);

    public static IntCrypto EnterAwardLevelItemFormation = new IntCrypto(4000);
    /// <summary>
    /// Formation id that EnterAwardLevel passes to the item generator.
    /// </summary>
    public static IntCrypto ItemFormation = new IntCrypto(5000);

    /// <summary>
    /// Sub-track change speed limits applied to the vehicle while inside the award level.
    /// </summary>
    public static FloatCrypto fChangeSubTrackMinSpeed = new FloatCrypto(5.0f);
    public static FloatCrypto fChangeSubTrackMaxSpeed = new FloatCrypto(13.0f);

    /// <summary>
    /// The vehicle's own limits, saved on entry and written back on exit.
    /// </summary>
    private static FloatCrypto Src_fChangeSubTrackMinSpeed = new FloatCrypto(0f);
    private static FloatCrypto Src_fChangeSubTrackMaxSpeed = new FloatCrypto(0f);

    public static ssObjectPool EnterAwardItemPool = null; // 进入奖励关卡时的圈圈
    public static ssObjectPool GenerateCoinPool = null;
    /// <summary>
    /// Current phase, read by bInAwardLevelState, bCanPause and Update.
    /// </summary>
    public static AWARDLEVELSTATE eCurState = AWARDLEVELSTATE.OutOfAwardLevel;
    static BoolCrypto _bEnableAwardLevel = new BoolCrypto(false);
    /// <summary>
    /// Elapsed seconds inside the award level; both ClearEnterData and EnterAwardLevel reset it to
    /// 0.
    /// </summary>
    static FloatCrypto _CurAwardLevelTime = new FloatCrypto(30f);
    /// <summary>
    /// Pickups since the last exit, tested against TiggerAwardNum by modulo.
    /// </summary>
    public static IntCrypto CurAwardItemNum = new IntCrypto(0);
    /// <summary>
    /// Count of completed award levels; it selects the threshold in TiggerAwardNum.
    /// </summary>
    public static IntCrypto CurAwardIndex = new IntCrypto(0);
    /// <summary>
    /// Server configuration; null when the award level is disabled.
    /// </summary>
    public static Protocol.AwardStageInfo stAwardStageInfo = null;

    public static RoadRotation stRoadRotation = null;
    /// <summary>
    /// AwardMileage at entry, the baseline for CurAwardLevelDistance.
    /// </summary>
    static FloatCrypto _EnterAwardLevelDistance = new FloatCrypto(0f);

    // 道具生成函数 
    static StationItemGenerateMgr stItemGenMgr = null;

    /// 奖励信息记录
    public static List<Protocol.AwardStageStatInfo> listStageInfo = new List<Protocol.AwardStageStatInfo>();

    /// <summary>
    /// Both marks are set on pre-enter and again on pre-exit, so the differences taken on in-scene
    /// and out measure the flight before and after the scene.
    /// </summary>
    public static IntCrypto EnterPreFlyStateTime = new IntCrypto(0);     // 进入奖励关卡time
    public static IntCrypto EnterPreFlyStateMile = new IntCrypto(0);     // 进入奖励关卡mile
    public static IntCrypto AwardStageJumpNum = new IntCrypto(0);        // 使用跳跃次数

    public static bool bInAwardLevelState
    {
        get
        {
            // True even in the out phase if the vehicle still reports award-level status.
            return ((eCurState != AWARDLEVELSTATE.OutOfAwardLevel) || ssPlayerVehicle.InAwardLevelStatus);
        }
    }

    public static bool bCanPause
    {
        get
        {
            bool bCanPause = true;
            // Pausing is blocked during both transitions and in the first second of the scene.
            if ((eCurState == AWARDLEVELSTATE.PreEnterAwardLevel) ||
                (eCurState == AWARDLEVELSTATE.PreExitAwardLevel))
            {
                bCanPause = false;
            }
            else if ((eCurState == AWARDLEVELSTATE.InAwardLevelScene) && (CurAwardLevelTime < 1f))
            {
                bCanPause = false;
            }

            return bCanPause;
        }
    }

    // 进入一个行为状态
    public static void EnterState(AWARDLEVELSTATE _eState)
    {
        eCurState = _eState;
        // Each phase either stamps start marks or writes the elapsed difference into CurStageInfo.
        // For example, pre-enter at 12000 ms and in-scene at 15000 ms store 3000 ms.
        switch (eCurState)
        {
            case AWARDLEVELSTATE.PreEnterAwardLevel:
                EnterPreFlyStateTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
                EnterPreFlyStateMile.Value = (int)GameDataStaticMgr.TotalMileage;
                break;
            case AWARDLEVELSTATE.InAwardLevelScene:
                CurStageInfo.dwBeforeAwardStageFlyTime = GameDataStaticMgr.SinceLevelStartMilliSeconds - (uint)EnterPreFlyStateTime.Value;
                CurStageInfo.dwBeforeAwardStageFlyMiles = (uint)(GameDataStaticMgr.TotalMileage - EnterPreFlyStateMile.Value);
                break;
            case AWARDLEVELSTATE.PreExitAwardLevel:
                EnterPreFlyStateTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
                EnterPreFlyStateMile.Value = (int)GameDataStaticMgr.TotalMileage;
                break;
            case AWARDLEVELSTATE.OutOfAwardLevel:
                CurStageInfo.dwAfterAwardStageFlyTime = GameDataStaticMgr.SinceLevelStartMilliSeconds - (uint)EnterPreFlyStateTime.Value;
                CurStageInfo.dwAfterAwardStageFlyMiles = (uint)(GameDataStaticMgr.TotalMileage - EnterPreFlyStateMile.Value);
                // Closing a visit appends a fresh record, so the last record is always the one the
                // next visit writes into.
                AddaStageInfoInList();
                break;
        }
    }

    public static bool bEnableAwardLevel
    {
        get
        {
            return _bEnableAwardLevel.Value;
        }
        set
        {
            _bEnableAwardLevel.Value = value;
        }
    }
    
    public static float TotalAwardLevelTime
    {
        get
        {
            if (bEnableAwardLevel && (null != stAwardStageInfo))
            {
                // The configured duration is in milliseconds, so 20000 gives 20 seconds; it is 0
                // when disabled.
                return ((float)stAwardStageInfo.wAwardStageConTime * 0.001f);
            }

            return 0f;
        }
    }
    
    public static float CurAwardLevelTime
    {
        get
        {
            return _CurAwardLevelTime.Value;
        }
        set
        {
            _CurAwardLevelTime.Value = value;
        }
    }
    
    public static int TiggerAwardNum
    {
        get
        {
            // The sentinel 99999 effectively keeps the threshold out of reach when disabled or
            // unconfigured.
            int val = 99999;
            if (bEnableAwardLevel && (null != stAwardStageInfo)
                && (stAwardStageInfo.bEnterAwardStageCondNum > 0)) // 不支持不吃道具的情况
            {
                // With the array [10, 15, 20], index 0 gives 10, index 1 gives 15, and index 3 or
                // more keeps using 20.
                if (CurAwardIndex.Value < stAwardStageInfo.bEnterAwardStageCondNum)
                {
                    val = stAwardStageInfo.EnterAwardStageCondArray[CurAwardIndex.Value];
                }
                else
                {
                    // 如果大于配置的循环状态，则明确规定行为：最后一个为循环值
                    val = stAwardStageInfo.EnterAwardStageCondArray[stAwardStageInfo.bEnterAwardStageCondNum-1];
                }
            }

            return val;
        }
    }

    public static void Debug_AwardStageInfo()
    {
    }

    public static void InitAwardLevel(bool bEnable, Protocol.AwardStageInfo _stAwardStageInfo)
    {
        // State is cleared before the enable decision, so a disabled run also starts from the out
        // phase.
        ClearEnterData();
        // Tutorials never enable the award level, even when the server sends a configuration.
        if (!ssGame.bTutorial && bEnable && (null != _stAwardStageInfo))
        {
            bEnableAwardLevel = true;
            stAwardStageInfo = _stAwardStageInfo;
        }
        else
        {
            bEnableAwardLevel = false;
            stAwardStageInfo = null;
        }
        // Runs after the enable flag is set, because it opens the first record only when the award
        // level is enabled.
        InitAwardStageInfo();

        bGuideShow = false;
        bNeedSetGuideInSever = false;
    }
    
    private static void ClearEnterData()
    {
        eCurState = AWARDLEVELSTATE.OutOfAwardLevel;
        CurAwardLevelTime = 0f;
        CurAwardItemNum.Value = 0;
        CurAwardIndex.Value = 0;
        stAwardStageInfo = null;
        EnterAwardItemPool = null;
        GenerateCoinPool = null;
    }
    
    public static void PickupAwardItem()
    {
        // A pickup counts only outside boss and rock-fall modes, without war-god anger or a
        // sword-storm buff, and while the vehicle has gas.
        bool bGodAngry = (null != ssRacer.Instance) ? ssRacer.Instance.IsInWarGodAngry : false;
        bool bBufferActive = (null != ssBufferMgr.Instance) && 
            (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_TCarSwordStorm) ||
            ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_TCarSwordStormDw));

        if (!ssPlayerVehicle.InNormalBossMode && !ssPlayerVehicle.InRockFallMode 
            && !bGodAngry && !bBufferActive 
            && (null != ssPlayerVehicle.Instance) && (ssPlayerVehicle.Instance.HasGas))
        {
            CurAwardItemNum.Value++;
            // The guard skips the statistic when no record exists, as happens when the award level
            // is disabled.
            if (listStageInfo.Count > 0)
            {
                CurStageInfo.wTotalPickTrackCoinNum++;
            }

            // 加速
            if ((null != ssBufferMgr.Instance) && (null != ssPlayerVehicle.Instance))
            {
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true, false);
            }

            // With a threshold of 10, a count of 10 gives 0 and triggers entry. A count of 13,
            // reached when entry did not happen, gives 3 and the progress becomes 0.3.
            int nModulu = CurAwardItemNum.Value % TiggerAwardNum;
            // 判断进入奖励关卡
            if (0 == nModulu)
            {
                if (null != ssTrackManager.Instance)
                {
                    ssTrackManager.Instance.TryEnterAwardLevel();
                }

                if (MenuComponent<MenuInGame>.HasInstance
                    && (null != MenuComponent<MenuInGame>.Instance.AwardLevelUI))
                {
                    MenuComponent<MenuInGame>.Instance.AwardLevelUI.SetAwardLevelState(true);
                }
            }

            // 更新奖励关卡UI
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                float fProgress = 0f;
                if (0 == nModulu)
                {
                    if (CurAwardItemNum.Value > 0)
                    {
                        fProgress = 1f;
                    }
                    else
                    {
                        fProgress = 0f;
                    }
                }
                else
                {
                    fProgress = (float)nModulu / (float)TiggerAwardNum;
                }
                fProgress = Mathf.Clamp01(fProgress);

                if (null != MenuComponent<MenuInGame>.Instance.AwardLevelUI)
                {
                    MenuComponent<MenuInGame>.Instance.AwardLevelUI.SetALProgressBarSprite(fProgress);
                }
                
                if ((null != ssGameWorld.Instance) && (null != ssGameWorld.Instance.uiBufferAdded))
                {
                    ssGameWorld.Instance.uiBufferAdded.OnAddBuffer(EBufferType.EBT_PickUpAwardLevelItem, null, 0, 0, ChaLevelType.None);
                }
            }
        }
    }

    /// <summary>
    /// Acts only in the pre-enter phase. It loads the RoadRotation prefab and allocates it from its
    /// pool under the compass, sets the distance baseline, and creates the item generator. Then it
    /// restarts the timer, switches the vehicle to award speeds, and clears boss-mode items and NPC
    /// oil boxes.
    /// </summary>
    public static void EnterAwardLevel()
    {
        if ((eCurState == AWARDLEVELSTATE.PreEnterAwardLevel) 
            && (null != ssGameWorld.Instance))
        {
            EnterState(AWARDLEVELSTATE.InAwardLevelScene);

            // 生成RoadRotation
            string strPath = "AwardLevel/RoadRotation";
            GameObject objRoadRoration = Resources.Load(strPath) as GameObject;
            if (null != objRoadRoration)
            {
                ssObjectPool pool = objRoadRoration.GetComponent<ssObjectPool>();
                if (null != pool)
                {
                    stRoadRotation = pool.AllocEx<RoadRotation>(Vector3.zero, Quaternion.identity, Vector3.one, ssGameWorld.Instance.Compass);
                    stRoadRotation.EnterAwardLevel();
                }
            }

            EnterAwardLevelDistance = GameDataStaticMgr.AwardMileage;

            stItemGenMgr = new StationItemGenerateMgr();
            stItemGenMgr.Initialize((uint)ItemFormation.Value);

            CurAwardLevelTime = 0f;

            if (null != ssPlayerVehicle.Instance)
            {
                // The vehicle values are saved before they are overwritten; ExitAwardLevel depends
                // on this order to restore them.
                Src_fChangeSubTrackMinSpeed.Value = ssPlayerVehicle.Instance.ChangeSubTrackMinSpeed;
                Src_fChangeSubTrackMaxSpeed.Value = ssPlayerVehicle.Instance.ChangeSubTrackMaxSpeed;
                ssPlayerVehicle.Instance.ChangeSubTrackMinSpeed = fChangeSubTrackMinSpeed.Value;
                ssPlayerVehicle.Instance.ChangeSubTrackMaxSpeed = fChangeSubTrackMaxSpeed.Value;

                ssPlayerVehicle.Instance.MaxSpeed = AwardLevelFlySpeed.Value;
                ssPlayerVehicle.Instance.Velocity.z = AwardLevelFlySpeed.Value;
            }

            if(ssAudioManager.Instance != null)
		    {
			    ssAudioManager.Instance.playVoice(VoiceType.EVT_REWARD,ssPlayerVehicle.Instance.CachedTM.position);
		    }

            ClearAllGenItem();
            ClearNpc2OilBox();
        }
    }

    private static void ClearNpc2OilBox()
    {
        // The 'as' cast yields null when no buffer of that type exists, and the null check then
        // skips it.
        Npc2OilSkillBuffer objBuffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_RacerNpc2OilSkill) as Npc2OilSkillBuffer;
        if (null != objBuffer)
        {
            objBuffer.RecycleAllOilBoxInstance();
        }
    }

    public static float CurAwardLevelDistance
    {
        get
        {
            // For example, at AwardMileage 1500 after entering at 1200, the distance is 300.
            return (GameDataStaticMgr.AwardMileage - EnterAwardLevelDistance);
        }
    }
    
    static float EnterAwardLevelDistance
    {
        get
        {
            return _EnterAwardLevelDistance.Value;
        }
        set
        {
            _EnterAwardLevelDistance.Value = value;
        }
    }

    /// <summary>
    /// Acts only in the in-scene phase. Resetting the pickup count and advancing CurAwardIndex
    /// means the next entry needs a fresh run of pickups against the next configured threshold.
    /// </summary>
    public static void ExitAwardLevel()
    {
        if (eCurState == AWARDLEVELSTATE.InAwardLevelScene)
        {
            EnterState(AWARDLEVELSTATE.PreExitAwardLevel);
            CurAwardItemNum.Value = 0;
            CurAwardIndex.Value++;

            if (null != stRoadRotation)
            {
                stRoadRotation.ExitAwardLevel();
                stRoadRotation.Recycle(-1f);
            }

            if (null != ssPlayerVehicle.Instance)
            {
                ssPlayerVehicle.Instance.ChangeSubTrackMinSpeed = Src_fChangeSubTrackMinSpeed.Value;
                ssPlayerVehicle.Instance.ChangeSubTrackMaxSpeed = Src_fChangeSubTrackMaxSpeed.Value;

                ssPlayerVehicle.Instance.ResetToNormalMaxSpeed();
            }

            stItemGenMgr = null;
            // 清理道具
            ClearAllGenItem();

            // 统计信息
            CurStageInfo.bEnterCheckPoint = (byte)(ssScoreMgr.Instance.Level + 1);
            // Seconds are stored as milliseconds, so 20.5 becomes 20500.
            CurStageInfo.dwAwardConTime = (uint)(CurAwardLevelTime * 1000f);
            CurStageInfo.dwAwardStageMiles = (uint)CurAwardLevelDistance;
        }
    }

    public static void ClearAllGenItem()
    {
        // Enumerating a Transform visits its direct children; every pooled child under
        // CompassBossMode is recycled after a 0.1 second delay.
        foreach (Transform t in ssGameWorld.Instance.CompassBossMode)
        {
            ssObjectPool pool = t.GetComponent<ssObjectPool>();
            if (null != pool)
            {
                pool.Recycle(0.1f, false);
            }
        }
    }

    /// <summary>
    /// Meant to be called each frame; it does nothing outside the in-scene phase or without a
    /// player vehicle.
    /// </summary>
    public static void Update()
    {
        if (eCurState == AWARDLEVELSTATE.InAwardLevelScene
            && (null != ssPlayerVehicle.Instance))
        {
            if (null != stItemGenMgr)
            {
                stItemGenMgr.Update();
            }

            CurAwardLevelTime += Time.deltaTime;
            // Once time is up, the leave request repeats every frame until the state changes, and
            // it waits while the vehicle is in a target jump.
            if (CurAwardLevelTime > TotalAwardLevelTime)
            {
                if (!ssPlayerVehicle.Instance.bTargetJumping)
                {
                    ssPlayerVehicle.Instance.LeaveAwardLevel();
                }
            }

            if (MenuComponent<MenuInGame>.HasInstance
                && (null != MenuComponent<MenuInGame>.Instance.AwardLevelUI))
            {
                // The bar shows the remaining fraction: with a total of 20 s and 5 s elapsed it
                // shows 0.75.
                float fProgress = Mathf.Clamp01((TotalAwardLevelTime - CurAwardLevelTime) / TotalAwardLevelTime);
                MenuComponent<MenuInGame>.Instance.AwardLevelUI.SetALProgressBarSprite(fProgress);
            }
        }
    }


    #region 服务器协议 -- 奖励关卡历史统计数据

    private static void InitAwardStageInfo()
    {
        // The list is rebuilt on every init, so statistics cover only the current run.
        listStageInfo.Clear();
        EnterPreFlyStateTime.Value = 0;     // 进入奖励关卡time
        EnterPreFlyStateMile.Value = 0;     // 进入奖励关卡mile
        AwardStageJumpNum.Value = 0;        // 使用跳跃次数

        if (bEnableAwardLevel)      // 不开启奖励关卡则不加入
        {
            AddaStageInfoInList();
        }
    }

    private static void AddaStageInfoInList()
    {
        Protocol.AwardStageStatInfo info = new Protocol.AwardStageStatInfo();
        listStageInfo.Add(info);
    }

    /// <summary>
    /// Requires at least one record; on an empty list the index -1 throws.
    /// </summary>
    public static Protocol.AwardStageStatInfo CurStageInfo
    {
        get { return listStageInfo[listStageInfo.Count - 1]; }
    }

    public static void AddCoinScore(uint uScore, AWARDLEVELSCORETYPE eALScoreType)
    {
        // 吃金币数量
        switch (eALScoreType)
        {
            case AWARDLEVELSCORETYPE.ScoreItemSmall:
                CurStageInfo.wTotalPickASSmallCoinNum++;
                break;
            case AWARDLEVELSCORETYPE.ScoreItemBig:
                CurStageInfo.wTotalPickASBigCoinNum++;
                break;
        }

        // 金币分值
        CurStageInfo.dwTotalCoinScore += uScore;
        
        // 金币最大值
        if (CurStageInfo.dwSingleCoinScoreMax < uScore)
        {
            CurStageInfo.dwSingleCoinScoreMax = uScore;
        }

        // 金币最小值
        if ((CurStageInfo.dwSingleCoinScoreMin == 0) || (CurStageInfo.dwSingleCoinScoreMin > uScore))
        {
            CurStageInfo.dwSingleCoinScoreMin = uScore;
        }
    }

    public static void SaveAwardStageStatInfo(ref Protocol.AwardStageInfo AwardStageInfo)
    {
        // This hands back the stored server configuration, not the collected statistics, and it is
        // null when the award level is disabled.
        AwardStageInfo = stAwardStageInfo;     // 保存初始的服务器数据
    }

    public static bool bNeedGuide = false;
    public static bool bGuideShow = false;
    /// <summary>
    /// 显示引导
    /// </summary>
    public static void ShowNewGuideUI()
    {
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            // Shows the localized guide text with a hand pointing at the jump button.
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("AwardLevelGuide"), 200, 200);
            ssUtil.HelpTips.CreateHelpHand(MenuComponent<MenuInGame>.Instance.m_ButtonJump.transform, 0, 5);
        }
    }

    /// <summary>
    /// 帮助提示时游戏暂停
    /// </summary>
    public static void ShowNewGuidePause()
    {
        bGuideShow = true;
        // Time stays frozen until CloseNewGuide sets the scale back to 1.
        ssUtil.SetGameTimeScale(0);
    }

    public static bool bNeedSetGuideInSever = false;
    /// <summary>
    /// 关闭引导
    /// </summary>
    public static void CloseNewGuide()
    {
        // Nothing changes, including the time scale, unless the in-game menu exists.
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            // 需要通知服务器改值
            bNeedSetGuideInSever = true;
            bNeedGuide = false;
            bGuideShow = false;

            ssUtil.HelpTips.DestroyHelpHand();
            ssUtil.HelpTips.DestroyHelpGuid();

            ssUtil.SetGameTimeScale(1f);
        }
    }

    #endregion 服务器协议 -- 奖励关卡历史统计数据

}
