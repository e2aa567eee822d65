/*
 * Runs a boss encounter as a five-state machine driven once per frame by Update. CheckState first
 * tests the current state's exit condition and calls EnterState, whose Begin method sets up the
 * next phase. The current state's update method then does that frame's work. The event waits until
 * the player covers an approach distance, spawns rows of minions from formations, and shows the
 * boss warning. It then spawns the boss after a delay while dropping attack items, and spawns
 * award mechas in waves before EndEvent restores track, distance and music. Phase exits depend on
 * ListGenMecha emptying, and every spawned mecha is added there.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;

public class dfBossEvent : dfBaseEvent
{
    /// <summary>
    /// Event config; MechaID[0] holds the boss id and dwBeginDelayTime the boss spawn delay in
    /// milliseconds.
    /// </summary>
    SSRes.FlightModeEvent m_stNextEvent;

    public SSRes.FlightModeBoss m_stBossData;

    /// <summary>
    /// Seconds left before GenerateBoss runs; counted down only in the BossBattle state, and a
    /// negative value afterwards marks the boss as spawned.
    /// </summary>
    float m_fBossGenerateTime;

    /// <summary>
    /// Base delay in seconds for the first award wave; each wave adds 0.2 s on top of the previous
    /// one.
    /// </summary>
    float m_fBossEndDelayTime;

    /// <summary>
    /// Remaining approach distance in the StartBattle state, reduced by the player's forward
    /// movement each frame; at zero or below the event moves to NpcBattle.
    /// </summary>
    float m_fStarDistance;

    /// <summary>
    /// Boss id taken from the event; GenerateBoss also uses it to find the matching server boss
    /// info.
    /// </summary>
    UInt32 m_iBossID;
    /// <summary>
    /// Phases in the order the event passes through them; BossBattle goes to AwardBattle after a
    /// kill, or straight to EndBattle when the boss ran away or in station boss mode.
    /// </summary>
    public enum BossBattleState : int
    {
        StartBattle,
        NpcBattle,
        BossBattle,
        AwardBattle,
        EndBattle
    }

    public BossBattleState eBossBattleState = BossBattleState.StartBattle;

    /// <summary>
    /// Sets up the event from its config and prepares the world: stops distance growth, may stop
    /// NPC row generation, sets the approach distance and records statistics and a met-boss entry.
    /// </summary>
    public void Initialize(SSRes.FlightModeEvent stNextEvent, UInt32 dwEventDistance , UInt32 EventIndex)
    {
        base.Initialize(dwEventDistance);

        eEventType = dfEventManager.DF_EVENT_TYPE.Boss;

        m_stNextEvent = stNextEvent;

        eBossBattleState = BossBattleState.StartBattle;

        m_iBossID = m_stNextEvent.MechaID[0];
        m_stBossData =  ssPlayerProfile.Instance.GetBossConfig(m_iBossID);
        // With no boss id or no boss config the rest of the setup is skipped, including stopping
        // distance growth and adding the met-boss entry.
        if (m_iBossID == 0 || m_stBossData == null)
        {
            return;
        }

        // 后延一段时间生成boss
        m_fBossEndDelayTime = 3;// 3s
        // Converts milliseconds to seconds, e.g. 2500 becomes 2.5 s of delay counted from entering
        // BossBattle.
        m_fBossGenerateTime = (float)m_stNextEvent.dwBeginDelayTime / 1000.0f;

        // Paused here and resumed in EndEvent, so the two calls pair up over the event's life.
        ssGameWorld.Instance.StopIncreaseDistance();

        // Any non-zero flag stops level NPC generation; EndEvent resumes it unconditionally.
        if (m_stNextEvent.bStopGenerateLevelRow != 0)
        {
            ssTrackManager.Instance.StopGenerateNPCByEvent();
        }


        if (ssGameWorld.Instance.IsInStationBossMode)
        {
            // 空间站boss的npc和boss位置接近
            m_fStarDistance = 50.0f;
        }
        else
        {
            m_fStarDistance = 400.0f;
        }

		if (GameDataStaticMgr.Instance != null)
		{
			GameDataStaticMgr.Instance.stBossBaseStatistics.dwBossID = m_stNextEvent.MechaID[0];
			GameDataStaticMgr.Instance.stBossBaseStatistics.dwDistance = dwEventDistance;
			GameDataStaticMgr.Instance.stBossBaseStatistics.dwMapEventIndex = EventIndex;
		}

        // The met-boss entry starts out recorded as dying in the boss fight with zero stars.
        DefeatBossInfo Bossinfo = new DefeatBossInfo();
        Bossinfo.BossID = m_stBossData.dwBossID;
        Bossinfo.AssessStar = 0;
        Bossinfo.DieInBoss = true;
        GameDataStaticMgr.MeetBossList.Add(Bossinfo);
    }


    /// <summary>
    /// Runs once on entering NpcBattle. It ends rage and possession, and clears effects unless the
    /// super-start jet is on. It enters boss battle on the vehicle, shows the HP bar and switches
    /// music. Finally it resets the minion spawner with the config's row count and a formation
    /// picked from the group for the current mode.
    /// </summary>
    public void BeginNpcBattle()
    {
        // 怒气点掉了，则先关闭怒气状态
        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.StopWarGodAngry(false);
        }

        // 附身在npc上，则取消附身
        if (ssPlayerVehicle.Instance.PossessData.bPossessNPC)
        {
            ssPlayerVehicle.Instance.StopPossess(true);
        }

        // 清理身上除boss特效外的所有buff
        if (!ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
        {
            ssPlayerVehicle.Instance.ClearAllEffect();
        }

        // 进入NPC对战状态，清理身上除boss特效外的所有buff
        ssPlayerVehicle.Instance.EnterBossBattle();


		if (MenuComponent<MenuInGame>.HasInstance &&
			ssPlayerVehicle.Instance.IsSelfVehicle)
		{
			MenuComponent<MenuInGame>.Instance.ShowHP();
		}

        // 播放BossBattle
        ssAudioManager.PlayBGM(BGStatus.BGS_GAME_BossBattle);

        // Both timers restart so the first row spawns once GenerateNpcDeltaTime has passed, as
        // measured by UpdateGenerateNpc.
        GenerateNpcTotlaTime = 0.0f;
        LastGenerateNpcTime = 0.0f;

        m_NpcLeftRowNum = m_stBossData.wMinionRowNum;

        // Stays 0 when neither boss mode is active.
        m_FormationGroup = 0;

        if (ssGameWorld.Instance.IsInDFBossMode)
        {
            m_FormationGroup = m_stBossData.wMinionFormGroupId;
        }
        else if (ssGameWorld.Instance.IsInStationBossMode)
        {
            m_FormationGroup = m_stBossData.wStationMinionFormGroupId;
        }

        m_CurFormation = dfEnemyMobFormation.RandomFormation(m_FormationGroup);
        if (m_CurFormation != null)
        {
            m_CurFormation.Reset();
        }

		// npc开始生成时间 记录数据
		if (GameDataStaticMgr.Instance)
		{
			GameDataStaticMgr.Instance.iBossMinionBeginTime = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
		}

        // During the super-start jet rows come every 0.2 s instead of every 1 s, e.g. 10 rows take
        // about 2 s instead of about 10 s.
        if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
        {
            GenerateNpcDeltaTime = 0.2f;
        }
        else
        {
            GenerateNpcDeltaTime = 1.0f;
        }
        // The boss HP rise starts 1.5 s later, independently of the state machine.
        ssGame.Instance.StartCoroutine(DelayBossIncreaseHp());
    }

    /// <summary>
    /// 由于主界面bosslevel效果生成会延迟一秒，所以boss的动画等相关表现也会往后延时一秒
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator DelayBossIncreaseHp()
    {
        // Waits 1.5 s of scaled game time; the racer may be gone by then, hence the null check.
        yield return new WaitForSeconds(1.5f);
        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.BossIncreaseHp();
        }
    }

    /// <summary>
    /// Minimum seconds between two minion rows; set per battle in BeginNpcBattle.
    /// </summary>
    float GenerateNpcDeltaTime = 1.0f;

    /// <summary>
    /// Minion rows still to spawn; NpcBattle cannot end until this is 0 and ListGenMecha is empty.
    /// </summary>
    uint m_NpcLeftRowNum = 0;

    /// <summary>
    /// Time accumulated in NpcBattle, and the total at which the last row spawned.
    /// </summary>
    float GenerateNpcTotlaTime = 0.0f;
    float LastGenerateNpcTime = 0.0f;

    //生成阵型（至少五个位置）
    dfEnemyMobFormation m_CurFormation = new dfEnemyMobFormation();

    /// <summary>
    /// Formation group id used to pick a new formation when the current one runs out.
    /// </summary>
    uint m_FormationGroup = 0;

    //生成npc
    void UpdateGenerateNpc(float deltaTime)
    {
        // At most one row spawns per frame, once strictly more than the interval has passed since
        // the last one. With a 1 s interval and 0.4 s frames, the totals are 0.4, 0.8 and 1.2, so
        // the first row spawns at 1.2 and the next at 2.4.
        GenerateNpcTotlaTime += deltaTime;

        if ((GenerateNpcTotlaTime - LastGenerateNpcTime) > GenerateNpcDeltaTime && (m_NpcLeftRowNum > 0))
        {
            GenerateNpc();
            m_NpcLeftRowNum--;

            LastGenerateNpcTime = GenerateNpcTotlaTime;
        }
    }


    //生成阵型里的npc
    void GenerateNpc()
    {
        // Reads one row of five slots from the formation; each slot holds a 1-based mecha id, and
        // 0 or less means empty.
        int[] MonsterInPosition = new int[5];
        m_CurFormation.GetCurFormationInfo(ref MonsterInPosition);

        for (int i = 0; i < 5; i++)
        {
            int MeachID = MonsterInPosition[i];
            if (MeachID > 0 && ssGameWorld.Instance.EnemyMechaRes != null) // 怪物ID大于0才能生成
            {
                Vector3 pos;
                // Slots map to lanes 5 units apart around the centre: slot 0 to x = -10, slot 2 to
                // x = 0 and slot 4 to x = 10, all 300 units ahead of the player.
                pos.x = (i - 2) * 5;
                pos.y = ssTrackManager.Instance.NPCSpawnHeight;
                pos.z = ssPlayerVehicle.Instance.Position.z + 300.0f;

                // The 1-based id indexes both the pool and the mecha config at id - 1, e.g. id 3
                // uses entry 2.
                ssObjectPool objectPool = ssGameWorld.Instance.EnemyMechaRes.GenerateGameObjPool(MeachID - 1);

                if (objectPool != null)
                {
                    dfEnemyMecha Mecha = objectPool.AllocEx<dfEnemyMecha>(pos, Quaternion.identity, Vector3.one, ssGameWorld.Instance.CompassBossMode);

                    SSRes.FlightModeMecha cfg = ssPlayerProfile.Instance.m_FlightModeMechaCfg[MeachID - 1];

                    Mecha.InitByCfg(cfg);
                    // Registering in ListGenMecha is what keeps NpcBattle open until the mecha is
                    // gone.
                    ListGenMecha.Add(Mecha);
                }
            }
        }

        // 指向下一个阵型
        if (!m_CurFormation.MoveToNext()) // 如果移动到下一行失败，说明当前阵型组已走完，重新获取新阵型组
        {
            // A new random formation from the same group is drawn and reset, so rows keep coming
            // for as long as m_NpcLeftRowNum allows.
            m_CurFormation = dfEnemyMobFormation.RandomFormation(m_FormationGroup);
            if (m_CurFormation != null)
            {
                m_CurFormation.Reset();
            }
        }
    }

    // npc和boss生成完成后，延迟生成Boss
    bool bGenerateBossFinish = false;

    //当前Boss是否逃跑了
    bool m_bBossRunAway = false;

    /// <summary>
    /// Per-item spawn state for the boss fight: how many have dropped and the time since the last
    /// roll.
    /// </summary>
    class bossBattleItemInfo
    {
        public uint uCount = 0;//掉落的道具数
        public float flushTime = 0;//刷新时间，当前记录距离上次刷新当前道具的时间，如果当前刷新时间>=需要的刷新时间，则刷新道具
    }

    /// <summary>
    /// Keyed by item id, filled on demand in GenerateBossItem and cleared in EndEvent, so counts
    /// carry over for the whole boss fight.
    /// </summary>
    Dictionary<uint, bossBattleItemInfo> generateBossBattleItem = new Dictionary<uint, bossBattleItemInfo>();//boss战时生成的道具管理

    //显示boss warning
    void BeginBossBattle()
    {
        // Both flags are reset on entry; CheckState relies on bGenerateBossFinish staying false
        // until GenerateBoss succeeds.
        bGenerateBossFinish = false;
        m_bBossRunAway = false;

        string BossName = StringUtility.UTF8BytesToString(ref m_stBossData.szBossName);

        // 开始bossbattle
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            // Starts the warning with the value 3 plus the boss name, level and id; the boss
            // itself appears once m_fBossGenerateTime runs out in UpdateBossBattle.
            MenuComponent<MenuInGame>.Instance.StartBossWarning(3, BossName, (int)m_stBossData.dwLEVEL, m_stBossData.dwBossID);
        }

        GameDataStaticMgr.BossGenerateInfo();
        // Switches to the boss camera type from config; CheckState switches back once the fight is
        // over.
        ssGameWorld.Instance.SmoothToCameraBoss(m_stBossData.iCameraType);
    }

    void UpdateBossBattle(float deltaTime)
    {
        // The countdown fires GenerateBoss on the frame it drops below zero, then stays negative,
        // so the boss spawns once and later frames run item drops and the run-away check. For
        // example, a 0.5 s delay with 0.2 s frames goes 0.3, 0.1, -0.1 and spawns on the third
        // frame.
        if (m_fBossGenerateTime >= 0)
        {
            m_fBossGenerateTime -= deltaTime;
            if (m_fBossGenerateTime < 0.0f)
            {
                GenerateBoss();
            }
        }
        else
        {
            GenerateBossItem(deltaTime);
            CheckBossRunAway(deltaTime);
        }
    }

    //生成boss
    void GenerateBoss()
    {
        // Spawns the boss centred 300 units ahead at the NPC spawn height; unlike the minion ids,
        // its resource id is used as the pool index without subtracting 1.
        Vector3 pos;
        pos.x = 0.0f;
        pos.y = ssTrackManager.Instance.NPCSpawnHeight;
        pos.z = ssPlayerVehicle.Instance.Position.z + 300.0f;

        int nResID = (int)(m_stBossData.dwResID);

        dfEnemyBoss boss = null;

        // If the pool cannot supply the boss, an error is logged and the calls below are skipped.
        if (ssGameWorld.Instance.EnemyMechaBossRes != null)
        {
            ssObjectPool objectPool = ssGameWorld.Instance.EnemyMechaBossRes.GenerateGameObjPool(nResID);

            if (objectPool != null)
            {
                boss = objectPool.AllocEx<dfEnemyBoss>(pos, Quaternion.identity, Vector3.one, ssGameWorld.Instance.CompassBossMode);
            }
        }

        if (boss == null)
        {
            ssLogger.LogErrorFinalDistribution("Please Check the Boss Pool. Can not Generate Boss Model By BossResID:" + nResID);
            // Returning here leaves bGenerateBossFinish false, so CheckState keeps the event in
            // BossBattle.
            return;
        }

        // Server data for this boss is looked up by id in the start-game boss list. It stays null
        // when there is no start data or no match, and is passed to InitByCfg either way.
        Protocol.STBossInfo StBossinfo = null;
        if (ssPlayerInfo.Instance.StartGameDataParam != null)
        {
            foreach (Protocol.STBossInfo info in ssPlayerInfo.Instance.StartGameDataParam.stDFModeInfo.astBossInfo)
            {
                if (info.dwBossID == m_iBossID)
                {
                    StBossinfo = info;
                    break;
                }
            }
        }


        boss.InitByCfg(m_stBossData, StBossinfo);
        boss.InitBossState(dfEnemyBoss.BossType.EBT_Normal);
        // The boss also goes into ListGenMecha; CheckBossRunAway only looks at index 0 of that
        // list.
        ListGenMecha.Add(boss);


        // Set only after a successful spawn; together with an empty ListGenMecha it ends the
        // BossBattle state.
        bGenerateBossFinish = true;

        // 是空大招状态，告诉boss
        if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
        {
            // A boss spawned during the super-start jet is told about it immediately.
            boss.ProcessSuperStarJet();
        }

		// boss生成时的血量记录数据
		if (GameDataStaticMgr.Instance)
		{
			GameDataStaticMgr.Instance.stBossBaseStatistics.dwBossAppearHp = (UInt32)boss.HP;
		}
    }

    /// <summary>
    /// 判断当前Boss是否会逃跑
    /// </summary>
    void CheckBossRunAway(float deltaTime)
    {
        // Applies only in DF boss mode and only once per fight; the entry at index 0 is taken as
        // the boss, and if it is not a dfEnemyBoss nothing happens this frame.
        if (ssGameWorld.Instance != null && ssGameWorld.Instance.IsInDFBossMode &&
            !m_bBossRunAway &&
            ListGenMecha.Count > 0)
        {
            dfEnemyBoss boss = ListGenMecha[0] as dfEnemyBoss;

            // Once its battle time reaches the configured run-away time, the boss starts running
            // away with 6.0; m_bBossRunAway then makes CheckState skip the award phase.
            if (boss != null && boss.uBossBatlleTime >= m_stBossData.dwBossRunAwayTime)
            {
                m_bBossRunAway = true;
                boss.StartRunAway(6.0f);
            }
        }
    }

    /// <summary>
    /// 生成boss战道具
    /// </summary>
    /// <param name="deltaTime"></param>
    private void GenerateBossItem(float deltaTime)
    {
        // Item drops are tied to the boss held by the event manager; if it is missing, deactivated
        // or has run away, every attack-boss item is recycled and nothing is rolled.
        if (ssGameWorld.Instance.EventManager.BossMecha == null)
        {
            ssGameWorld.Instance.dfItemManager.RecyleAllAttackBossItem();
            return;
        }

        if (ssGameWorld.Instance.EventManager.BossMecha.IsActivated() == false)
        {
            ssGameWorld.Instance.dfItemManager.RecyleAllAttackBossItem();
            return;
        }

        if (m_bBossRunAway)
        {
            ssGameWorld.Instance.dfItemManager.RecyleAllAttackBossItem();
            return;
        }
         
        // Reads the live boss's config, whose item arrays are read in parallel by index: id,
        // refresh time in milliseconds, max count and probability.
        SSRes.FlightModeBoss config = ssGameWorld.Instance.EventManager.BossMecha.stBossInfo;

        for (int i = 0; i < config.BossBattleItem.Length; ++i)
        {
            uint itemid = config.BossBattleItem[i];
             
            if (!generateBossBattleItem.ContainsKey(itemid))
            {
                generateBossBattleItem.Add(itemid, new bossBattleItemInfo());
            }

            // Advances each item's timer with Time.deltaTime, not the deltaTime argument.
            generateBossBattleItem[itemid].flushTime += Time.deltaTime;
             
            bool flushOnce = false; 
            // Refresh time converts from milliseconds, e.g. 2000 becomes 2.0 s; after each expiry
            // the timer resets to 0, whether or not an item dropped or the max was reached.
            float flushTime = (float)config.BossBattleItemFlushTime[i] * 0.001f;
            // 如果大于刷新时间
            if (generateBossBattleItem[itemid].flushTime > (flushTime))
            { 
                // 如果没有达到最大个数
                if ((generateBossBattleItem[itemid].uCount < (uint)config.BossBattleItemMaxCount[i]))
                {
                    // 如果一帧内还没掉道具，刷新这帧的掉落道具
                    if (!flushOnce)
                    {
                        // 进行概率获取
                        float ranProbability = UnityEngine.Random.Range(0.0f,1.0f);

                        // One roll per expired interval. With probability 0.25 and a 2 s interval,
                        // an item drops on about a quarter of the rolls until its count reaches
                        // the max.
                        if (ranProbability < config.BossBattleItemProbability[i])// 随机概率是0-1，成功率为<配置概率
                        {
                            //获取道具配置
                            SSRes.FlightModeAttackItem itemCfg = ssPlayerProfile.Instance.GetFlightModeAttackItemCfg(itemid);
                            if (itemCfg != null)
                            {
                                //生成道具
                                dfAttackBossItem item = ssGameWorld.Instance.dfItemManager.SpawnAttackBossItem((int)itemCfg.dwResID - 1);
                                if (item != null)
                                {
                                    item.SetTargetBoss(ssGameWorld.Instance.EventManager.BossMecha);
                                    // Counts only rise here; the dictionary is cleared in
                                    // EndEvent.
                                    generateBossBattleItem[itemid].uCount++;
                                    flushOnce = true;
                                }
                            }
                        }
                    }
                    
                }
                //重置计时器
                generateBossBattleItem[itemid].flushTime = 0;
            }
        }

    }

    //boss死亡后的奖励怪波数
    int m_iAwardMechaWaveNum = 0;
    int m_iGenAwardMechaLeftNum = 0;//剩余奖励怪数量为0后，统计面板不再等奖励怪和奖励道具清空，直接进入结算

    /// <summary>
    /// Per-wave countdowns in seconds; a wave spawns on the frame its value drops below zero.
    /// </summary>
    float[] fGenerateAwardMechaTime;

    /// <summary>
    /// Splits the boss's bonus count into waves of up to five and schedules them 0.2 s apart after
    /// the 3 s end delay; e.g. 12 bonus mechas give 3 waves at 3.2, 3.4 and 3.6 s.
    /// </summary>
    void BeginAwardBattle()
    {

        m_iGenAwardMechaLeftNum = (int)m_stBossData.dwBounsNum;
        // CeilToInt keeps a partial last wave; a bonus count of 0 gives 0 waves and an empty
        // schedule.
        m_iAwardMechaWaveNum = Mathf.CeilToInt((float)m_stBossData.dwBounsNum / 5.0f);

        fGenerateAwardMechaTime = new float[m_iAwardMechaWaveNum];

        float temp = m_fBossEndDelayTime;

        for (int i = 0; i < m_iAwardMechaWaveNum; ++i)
        {
            //大招阶段肯定能维持一段时间
            temp += 0.2f;
            fGenerateAwardMechaTime[i] = temp;
        }

		// 大招阶段开始记录数据
		if (GameDataStaticMgr.Instance)
		{
			GameDataStaticMgr.Instance.stBossBaseStatistics.stBonusAcc.dwBonusID = m_stBossData.dwBounsID;
		}
    }

    /// <summary>
    /// Counts every pending wave down. On the frame a wave's timer goes negative, it spawns up to
    /// five bonus mechas in lanes x = -10 to 10, stopping early when m_iGenAwardMechaLeftNum runs
    /// out, so 12 gives waves of 5, 5 and 2.
    /// </summary>
    void UpdateAwardBattle(float deltaTime)
    {
        for (int i = 0; i < m_iAwardMechaWaveNum; ++i)
        {
            if (fGenerateAwardMechaTime[i] >= 0)
            {
                fGenerateAwardMechaTime[i] -= deltaTime;
                int nExpBonusMechaID = (int)m_stBossData.dwBounsID;

                if (fGenerateAwardMechaTime[i] < 0.0f)
                {
                    // Bonus ids of 1 or less spawn nothing; the id is 1-based and indexes the pool
                    // and config at id - 1.
                    if (nExpBonusMechaID > 1)
                    {
                        for (int j = -2; j <= 2; ++j)
                        {
                            if (m_iGenAwardMechaLeftNum > 0 && (ssGameWorld.Instance.EnemyMechaRes != null))
                            {
                                Vector3 pos;
                                pos.x = j * 5;
                                pos.y = ssTrackManager.Instance.NPCSpawnHeight;
                                pos.z = ssPlayerVehicle.Instance.Position.z + 300.0f;

                                ssObjectPool objectPool = ssGameWorld.Instance.EnemyMechaRes.GenerateGameObjPool(nExpBonusMechaID - 1);

                                if (objectPool != null)
                                {
                                    dfEnemyMecha Mecha = objectPool.AllocEx<dfEnemyMecha>(pos, Quaternion.identity, Vector3.one , ssGameWorld.Instance.CompassBossMode);
                                    SSRes.FlightModeMecha cfg = ssPlayerProfile.Instance.m_FlightModeMechaCfg[nExpBonusMechaID - 1];

                                    Mecha.InitByCfg(cfg);
                                    ListGenMecha.Add(Mecha);
                                    // Decremented only on a real spawn, so a missing pool leaves
                                    // the count above zero.
                                    m_iGenAwardMechaLeftNum--;

									// 记录生成了几个奖励陨石
									if (GameDataStaticMgr.Instance)
									{
										GameDataStaticMgr.Instance.stBossBaseStatistics.stBonusAcc.dwBonusGenNum++;
									}
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing once the event has ended, the player died in the boss fight, gas is out or the
    /// in-game menu is gone. Otherwise CheckState may switch state first, so a newly entered state
    /// already gets its update in the same frame.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if ((bEventEnd == true) 
            || ssPlayerVehicle.Instance.HasDieInBossBattle 
            || ssPlayerVehicle.Instance.Gas <= 0.0f 
            || !MenuComponent<MenuInGame>.HasInstance)
        {
            return;
        }

        CheckState();

        switch (eBossBattleState)
        {
            case BossBattleState.StartBattle:
                // 如果是在空间站boss，则需要判断和npc怪是否接近
                if (m_fStarDistance >= 0)
                {
                    // Movement.z is taken as this frame's forward travel; the CheckState call
                    // above sees the new value only on the next frame.
                    m_fStarDistance -= ssPlayerVehicle.Instance.Movement.z;
                }
                break;

            case BossBattleState.NpcBattle:
                UpdateGenerateNpc(deltaTime);
                break;

            case BossBattleState.BossBattle:
                UpdateBossBattle(deltaTime);
                break;

            case BossBattleState.AwardBattle:
                UpdateAwardBattle(deltaTime);
                break;
            case BossBattleState.EndBattle:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 监测boss战状态是否需要切换
    /// </summary>
    void CheckState()
    {
        switch (eBossBattleState)
        {
            case BossBattleState.StartBattle:
                //如果是在空间站boss，则需要判断和npc怪是否接近
                if (m_fStarDistance <= 0.0f)
                {
                    EnterState(BossBattleState.NpcBattle);
                }
                break;

            case BossBattleState.NpcBattle:
                // NpcBattle ends only when all rows are spawned and every spawned mecha has left
                // ListGenMecha; if the player is ghost riding, that ride is stopped first and the
                // switch waits for a later frame.
                if ((m_NpcLeftRowNum <= 0) && (ListGenMecha.Count == 0))
                {
                    if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsGhostRider)
                    {
                        // 结束推车
                        ssPlayerVehicle.Instance.StopGhostRider();
                    }
                    else
                    {
                        EnterState(BossBattleState.BossBattle);
                    }
                }
                break;

            case BossBattleState.BossBattle:

                // The camera returns, then the branch picks EndBattle for a run-away boss or
                // station boss mode, and otherwise adds gas and starts the award waves.
                if (bGenerateBossFinish && (ListGenMecha.Count == 0))
                {
                    //回到原镜头
                    ssGameWorld.Instance.SmoothBackToPreviouCamera(0.0f);

                    if (m_bBossRunAway || ssGameWorld.Instance.IsInStationBossMode)//空间站求生模式不加血不进结算面板
                    {
                        EnterState(BossBattleState.EndBattle);
                    }
                    else
                    {
                        // boss有气血
                        ssPlayerVehicle.Instance.AddGasAfterDefeatBoss();
                        EnterState(BossBattleState.AwardBattle);
                    }
                }

                break;

            case BossBattleState.AwardBattle:
                // AwardBattle ends when every bonus mecha is spawned, none remain in ListGenMecha
                // and the event manager's award item list is empty.
                if ((m_iGenAwardMechaLeftNum <= 0) && (ListGenMecha.Count == 0) && ssGameWorld.Instance.EventManager.AwardItemList.Count == 0)
                {
                    EnterState(BossBattleState.EndBattle);
                }
                break;

            case BossBattleState.EndBattle:
                break;

            default:
                break;
        }
    }

    //切换状态
    void EnterState(BossBattleState state)
    {
        // Stores the state before running its Begin method; any state without one, including
        // StartBattle, ends the event.
        eBossBattleState = state;

        switch (eBossBattleState)
        {
            case BossBattleState.NpcBattle:
                BeginNpcBattle();
                break;

            case BossBattleState.BossBattle:
                BeginBossBattle();
                break;

            case BossBattleState.AwardBattle:
                BeginAwardBattle();
                break;

            case BossBattleState.EndBattle:
                EndEvent();
                break;

            default:
                EndEvent();
                break;
        }
    }


    public override void EndEvent()
    {
        // Undoes what Initialize and BeginNpcBattle set up: resumes NPC generation and distance
        // growth, restores music, runs the boss-mode level-up, updates the boss level, leaves boss
        // battle on the vehicle and hides the HP bar.
        base.EndEvent();

        ssTrackManager.Instance.ContinueGenerateNPCByEvent();
        ssGameWorld.Instance.ContinueIncreaseDistance();
        ssGameWorld.Instance.PlayBackGroundMusic();
        // 如果需要升级则升级
        ssGameWorld.Instance.EventManager.OnBossModeLevelUp();

		if (MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.UpdateBossLevel();
		}
		

        ssPlayerVehicle.Instance.ExitBossBattle();

		if (MenuComponent<MenuInGame>.HasInstance &&
			ssPlayerVehicle.Instance.IsSelfVehicle)
		{
			MenuComponent<MenuInGame>.Instance.HideHP();
		}
        // 清除所有道具
        generateBossBattleItem.Clear();

    }

    // 是否是npc战斗阶段进入boss战阶段的状态
    public bool IsInBoundaryConditionBetweenNpcBattleAndBossBattle()
    {
        // Same condition CheckState uses to leave NpcBattle; it can stay true across frames while
        // the ghost-ride branch delays the switch.
        return eBossBattleState == BossBattleState.NpcBattle && (m_NpcLeftRowNum <= 0) && (ListGenMecha.Count == 0);
    }

}
