/*
 * Runs the monster-truck racer skill as a timed buffer. PlayEffects cancels one active boost-type
 * buffer, loads the skill duration once through InitParam, pins forward speed at the vehicle's
 * maximum, pauses gas consumption, starts the transform coroutine and resumes a damage detector
 * attached to this game object. StopEffects undoes these and pauses the detector. If the buffer
 * was actually running, it also folds the elapsed time and the combo counts kept by
 * GameDataStaticMgr into two skill-stat records registered with ssRacer.
 */
using System;
using UnityEngine;
using Protocol;

public class MonsterTruckBuffer : BufferItem
{
    private const byte DFMonsterTruckSkillID = 9;

    public float TurnRange = 100f;

    public float maxSpeed = 80f;
    
    private int NpcByRand = 15;
    private Vector3 BoxCollideCent = new Vector3();
    private Vector3 BoxCollideSize = new Vector3();

    public float m_MaxSpeedAdded;
    
    public override EBufferType Type { get { return EBufferType.EBT_RacerMonsterTruck; } }

    private bool bInited = false;

    private IntCrypto _StatTrackNum = new IntCrypto(0);
    private IntCrypto _StatUseSkillNum = new IntCrypto(0);
    private FloatCrypto _StatMaxSkillTime = new FloatCrypto(0);
    private FloatCrypto _StatTotlaSkillTime = new FloatCrypto(0);
    private IntCrypto _StatGenerateNpcNum = new IntCrypto(0);

    private Vector3 lastNPCWorldPos;
    private float lastTileZ;
    private ssMonsterTruckDamageDetector detector;
    
    ////带有反作弊统计数据
    ssRacer.CryptoRacerSkillStatInfo _StatAntiAddOnData = null;
    ssRacer.CryptoRacerSkillStatInfo _StatAntiAddOnData2 = null;
    
    public MonsterTruckBuffer() {
    }

    /// <summary>
    /// Extra NPCs spawn only while the base flag is set, a player vehicle exists and that vehicle
    /// is not in sea mode.
    /// </summary>
    public override bool bGenerateExtraNpc
    {
        get
        {
            return base.bGenerateExtraNpc && ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsInSeaMode == false;
        }
    }

    /// <summary>
    /// Runs its body once per instance because of bInited. A matching skill parameter in
    /// milliseconds becomes BufferDuration in seconds (5000 becomes 5). The first entry with a
    /// positive parameter wins, and with no match the duration keeps its current value. The stat
    /// records are created only when ssRacer reports none for this skill; otherwise both stay null
    /// and StopEffects skips its stat updates.
    /// </summary>
    public void InitParam()
    {
        if (bInited)
 return;
        bInited = true;

        // The duration is overridden only when the loaded racer info belongs to the racer now in
        // use.
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID)
        {
            // DF boss mode searches the DF skill list by ID 9; other modes search the normal list
            // by the monster-track type.
            if (ssGameWorld.Instance.IsInDFBossMode)
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; ++i)
                {
                    Protocol.RacerDFSkillInfo info = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                    if (info.bID == DFMonsterTruckSkillID && info.dwPara1 > 0)
                    {
                        BufferDuration = info.dwPara1 * 0.001f;
                        break;
                    }

                }
            }
            else
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; ++i)
                {
                    Protocol.RacerSkillInfo info = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                    if (info.bID == (byte)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRACK && info.iPara1 > 0)
                    {
                        BufferDuration = info.iPara1 * 0.001f;
                        break;
                    }
                }
            }
        }
        //////// <AntiAddCheat> //////////////////////////
        if (!ssRacer.Instance.HasUseSkillInfo(ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRACK))
        {
            // In the first record, Para2 counts runs, Para3 holds the shortest run (0 means none
            // yet), begin time holds the longest run and end time accumulates total time.
            _StatAntiAddOnData = new ssRacer.CryptoRacerSkillStatInfo();
            _StatAntiAddOnData.dwSkillID = (int)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRACK;
            _StatAntiAddOnData.dwStatPara1 = 3;//CoNum
            ssRacer.Instance.AddUseSkillInfo(_StatAntiAddOnData);
            _StatAntiAddOnData.dwStatPara3 = 0;
            // The second record stores the combo counts: Para1 is the best single-run combo and
            // Para2 is the latest total.
            _StatAntiAddOnData2 = new ssRacer.CryptoRacerSkillStatInfo();
            _StatAntiAddOnData2.dwSkillID = (int)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRACK;
            ssRacer.Instance.AddUseSkillInfo(_StatAntiAddOnData2);
            _StatAntiAddOnData2.dwStatPara1 = 0;//NoHitNPCnum
        }
        //////// </AntiAddCheat> //////////////////////////
        bGenerateExtraNpc = true;
        fNpcGenerateInterval = 0.2f;
    }

    /// <summary>
    /// If the buffer is already active, StopEffects runs first so the previous run's state is
    /// undone and recorded before this run starts.
    /// </summary>
    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.RacerSkill)
    {
        if (BActive)
            StopEffects();

        if (EnableEffect)
        {
            // Only the first active buffer found in this order is cancelled; any others stay
            // active.
            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_BIGBOOST);
            }
            else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_SUPER_NITRO))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_SUPER_NITRO);
            }
            else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST_SPECIAL))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_BIGBOOST_SPECIAL);
            }
            else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_LARGER_TRANS))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_LARGER_TRANS);
            }
            
            // The combo counters are reset here so that StopEffects reads this run's totals.
            GameDataStaticMgr.InitCalculateMonsterTrunkComboCount();
            InitParam();
            lastTileZ = 0.0f;
            
            TheVehicle.bHasMonsterTrunk = true;

            ssRacer.Instance.MonsterTrunkLeftSkillNum--;

            ssPlayerVehicle vehicle = TheVehicle as ssPlayerVehicle;
            // Forward speed snaps to MaxSpeed at the start; StopEffects releases the Z lock.
            vehicle.Velocity.z = vehicle.MaxSpeed;
            
            vehicle.StopGasConsume();
            // The jolt animation is handed over as a callback, which PlayMonsterAnimation clears
            // after one play.
            vehicle.playJoltAnimation = PlayMonsterAnimation;


            if (vehicle && ssBufferMgr.Instance)
            {
                // This runs after InitParam so the base buffer starts with the loaded
                // BufferDuration.
                base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);

                if (ssGameWorld.Instance)
                    ssGameWorld.Instance.StartCoroutine(Target.TransformToMonsterTruck());

                ssLogger.Log("RacerMonsterTruck Play!");
            }
            else
                ssLogger.LogErrorFinalDistribution("No MonsterTrunk buffer");

            // The detector is added once and kept on this game object; later plays only resume it.
            if (!detector)
            {
                detector = gameObject.AddComponent<ssMonsterTruckDamageDetector>();
                detector.StartDetect(TheVehicle);
            }
            detector.Resume();
        }
    }
    /// <summary>
    /// Plays the jolt clip once and then clears the callback; while the object is inactive, the
    /// callback stays set.
    /// </summary>
    protected void PlayMonsterAnimation()
    {
        if (gameObject.active)
        {
            Target.PlayAnimation("PlayerCar_Jolt", 1f, 1f);
            Target.playJoltAnimation = null;
        }
    }

    public override void StopEffects()
    {
        player.Velocity.LockZ(false, player.MaxSpeedLvl);
        
        if (detector)
        {
            detector.Pause();
        }

        // Records whether a real run with a target is ending, judged before base.StopEffects runs;
        // the stat update below depends on it.
        bool bRanNormally = false;            
        if (BActive && Target != null && EnableEffect)
        {
            bRanNormally = true;
            Target.bHasMonsterTrunk = false;

            ((ssPlayerVehicle)Target).ResumeGasConsume();

            if (ssGameWorld.Instance)
                ssGameWorld.Instance.StartCoroutine(Target.BackFromMonsterTruck());
            Target.meshWithAnimTrans.localScale = ssUtil.OneVect;
            ssPlayerVehicle.Instance.ClearNearNpcCar(1.0f);
            GameDataStaticMgr.AddMonsterTrunkCheckPointDate();
        }

        base.StopEffects();
        
        if (bRanNormally && _StatAntiAddOnData != null && _StatAntiAddOnData2 != null)
        {
            // Times are truncated by Float2Int. For runs of 5.7 and then 3.2, begin time ends at
            // 5, end time at 8 and Para3 at 3.
            _StatAntiAddOnData.dwSkillBeginTime = Mathf.Max(_StatAntiAddOnData.dwSkillBeginTime, Float2Int(RealAccumTime));
            ssLogger.Log("AccumTime :" + AccumTime + "RealAccumTime:" + RealAccumTime);
            _StatAntiAddOnData.dwSkillEndTime += Float2Int(RealAccumTime);
            if (_StatAntiAddOnData.dwStatPara3 == 0 || _StatAntiAddOnData.dwStatPara3 > Float2Int(RealAccumTime))
            {
                _StatAntiAddOnData.dwStatPara3 = Float2Int(RealAccumTime);
            }
            _StatAntiAddOnData.dwStatPara2++;
            // The total combo count overwrites Para2 instead of adding to it; Para1 keeps the
            // maximum across runs.
            _StatAntiAddOnData2.dwStatPara2 = GameDataStaticMgr.RacerMonstTrunkTotalComboCount;
            _StatAntiAddOnData2.dwStatPara1 = Mathf.Max(_StatAntiAddOnData2.dwStatPara1, GameDataStaticMgr.RacerMonstTrunkMaxComboCount);
        }

        player.StopAnimation("PlayerCar_Jolt");
        ssLogger.Log("RacerMonsterTruck Stop!");
    }

    /// <summary>
    /// Truncates toward zero without scaling, so 7.9 becomes 7.
    /// </summary>
    int Float2Int(float value)
    {
        return (int)value;
    }

    protected override void Update()
    {
        base.Update();
    }


}
