/*
 * Runs the NPC-to-oil racer skill as a timed buffer. While it is active, Update scans a cube
 * around the target at a speed-dependent interval. The first scan that finds an NPC vehicle marks
 * it as turning and attaches a pooled effect; a scan after the turn time destroys the vehicle and
 * drops a pooled oil box. OnOilBoxPickuped adds gas for a picked-up box, limited by a one-second
 * sliding window kept in OilAddRecordList. PlayEffects resets the per-run counters, and
 * StopEffects writes them into a skill-stat record registered with ssRacer and reports total gas
 * to GameDataStaticMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class Npc2OilSkillBuffer : BufferItem
{
    public ssObjectPool OilBoxPool;
    public float TurnRange = 100f;
    /// <summary>
    /// These values are lerped by Velocity.z / 120, with the Slow value at 0 and the Fast value at
    /// 120 or more. At speed 60 the check interval is about 0.217 and the turn time 1.15.
    /// </summary>
    public float FastCheckInterval = 0.1f;
    public float SlowCheckInterval = 0.333f;
    public float FastTurnTime = 0.3f;
    public float SlowTurnTime = 2f;

    public ssObjectPool DestroyEffect;

    private float LastCheckTime = 0;

    /// <summary>
    /// Fraction of the fuel tank added per box; StopEffects multiplies the run total by
    /// MaxFuelTankCapacity.
    /// </summary>
    private FloatCrypto _OilAddPerBox = new FloatCrypto(0.008f);

    /// <summary>
    /// Cap on the oil added within any one-second window.
    /// </summary>
    private FloatCrypto _OilAddMaxSpeed = new FloatCrypto(0.04f);

    private IntCrypto _StatMaxTotalOilNum = new IntCrypto(0);
    private IntCrypto _StatTotalComboNum = new IntCrypto(0);
    private FloatCrypto _StatTotalOilAdded = new FloatCrypto(0f);
    /// <summary>
    /// Milliseconds since level start at the first gas add of a run; 0 means no gas has been added
    /// yet.
    /// </summary>
    private uint _StatFirstAddOilTime;

    public float OilAddPerBox { get { return _OilAddPerBox.Value; } set { _OilAddPerBox.Value = value; } }
    public float OilAddMaxSpeed { get { return _OilAddMaxSpeed.Value; } set { _OilAddMaxSpeed.Value = value; } }

    public override EBufferType Type { get { return EBufferType.EBT_RacerNpc2OilSkill; } }

    private bool bInited = false;
    public override bool bGenerateExtraNpc
    {
        get
        {
            return base.bGenerateExtraNpc && ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsInSeaMode == false;
        }
    }

    ////带有反作弊统计数据
    ssRacer.CryptoRacerSkillStatInfo _StatAntiAddOnData = null;

    /// <summary>
    /// Maps the Time.time of an add to the oil added at that moment; GetOilAddRecordListSum prunes
    /// entries older than one second.
    /// </summary>
    Dictionary<float, float> OilAddRecordList = new Dictionary<float, float>();

    /// <summary>
    /// Runs once per instance. Server values are scaled as follows: Para1 × 0.0001 (80 gives
    /// 0.008), Para2 from milliseconds to seconds, Para5 × 0.001 (40 gives 0.04). If the racer does
    /// not own the skill, the inspector defaults stay.
    /// </summary>
    public void InitParam()
    {
        if (bInited)
 return;
        bInited = true;

        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID && ssRacerInfo.CurRacerInfo.bIsOwnNpcToOilSkill != 0)
        {
            Protocol.RacerNpcToOilSkillInfo stRacerNpcToOilSkillInfo = ssRacerInfo.CurRacerInfo.stRacerNpcToOilSkillInfo;
            
            if(stRacerNpcToOilSkillInfo != null)
            {
                OilAddPerBox = stRacerNpcToOilSkillInfo.dwPara1 * 0.0001f;
            	BufferDuration = stRacerNpcToOilSkillInfo.dwPara2 * 0.001f;
            	OilAddMaxSpeed = stRacerNpcToOilSkillInfo.dwPara5 * 0.001f;
            }
        }
        //////// <AntiAddCheat> //////////////////////////
        if (!ssRacer.Instance.HasUseSkillInfo(ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_NPCTOOIL))
        {
            _StatAntiAddOnData = new ssRacer.CryptoRacerSkillStatInfo();
            _StatAntiAddOnData.dwSkillID = (int)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_NPCTOOIL;
            ssRacer.Instance.AddUseSkillInfo(_StatAntiAddOnData);
        }
        //////// </AntiAddCheat> //////////////////////////

        if(DestroyEffect)
        {
            DestroyEffect.CollectAllocatedObj = true;
        }
        
        bGenerateExtraNpc = true;
    }

    public void RecycleAllOilBoxInstance()
    {
        if (OilBoxPool)
            OilBoxPool.RecycleAllInstance();
    }

    /// <summary>
    /// Gas is added only outside the ghost-rider timeline and only when the one-second cap allows
    /// it. Counters advance only when a stat record exists.
    /// </summary>
    public void OnOilBoxPickuped(GameObject OilBoxInst)
    {
        if (CanAddOil())
        {
            if (CheckOilAddSpeed(OilBoxInst))
            {
                ssPlayerVehicle.Instance.AddGas(OilAddPerBox, false);
                if (_StatAntiAddOnData != null)
                {
                    _StatMaxTotalOilNum.Value += 1;
                    _StatTotalOilAdded.Value += OilAddPerBox;
                    if (_StatFirstAddOilTime == 0)
                    {
                        _StatFirstAddOilTime = GameDataStaticMgr.SinceLevelStartMilliSeconds;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The test is strictly less-than. With a cap of 0.04 and 0.008 per box, four adds sum to
    /// 0.032; a fifth within the same second would reach 0.04 and is refused. Adds in the same
    /// frame share a Time.time key, so their amounts are summed.
    /// </summary>
    private bool CheckOilAddSpeed(GameObject OilBoxInst)
    {
        float fOilSum = GetOilAddRecordListSum() + OilAddPerBox;
        ssLogger.Log("fOilSum:" + fOilSum + " OilAddMaxSpeed:" + OilAddMaxSpeed);
        if (fOilSum < OilAddMaxSpeed)
        {
            float time = 0;
            if (OilAddRecordList.TryGetValue(Time.time, out time))
            {
                OilAddRecordList[Time.time] = time + OilAddPerBox;
            }
            else
            {
                OilAddRecordList.Add(Time.time, OilAddPerBox);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keys are collected first and removed afterward, because removing from a Dictionary while
    /// enumerating it throws. An entry exactly one second old is kept.
    /// </summary>
    private float GetOilAddRecordListSum()
    {
        List<float> RemoveKeys = new List<float>();
        foreach (KeyValuePair<float, float> kvp in OilAddRecordList)
        {
            if (Time.time - kvp.Key > 1)
            {
                RemoveKeys.Add(kvp.Key);
            }
        }
        foreach (float key in RemoveKeys)
        {
            OilAddRecordList.Remove(key);
        }

        float sum = 0;
        foreach (KeyValuePair<float, float> kvp in OilAddRecordList)
        {
            sum += kvp.Value;
        }

        return sum;
    }


    /// <summary>
    /// base.PlayEffects runs even when EnableEffect is false, but the setup and counter resets are
    /// skipped.
    /// </summary>
    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null
, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        if (BActive)
            StopEffects();

        if (EnableEffect)
        {
            InitParam();
            // The vehicle skill button is hidden while this runs; StopEffects shows it again.
            if(VehicleSkillBuffer.HasSkill(EBufferType.EBT_NPC_TO_PANNY))
            {
                if(MenuComponent<MenuInGame>.HasInstance)
            	    MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(false);
            }
           
            ssRacer.Instance.Npc2OilLeftSkillNum--;
            // Resets the per-run counters so that StopEffects reports this run only.
            _StatMaxTotalOilNum.Value = 0;
            _StatTotalOilAdded.Value = 0;
            _StatTotalComboNum.Value = 0;
            _StatFirstAddOilTime = 0u;

            if (Target)
                    Target.Npc2OilMode = true;
        }
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
    }

    bool CanAddOil()
    {
        if (ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.GHOST_RIDER)
        {
            return false;
        }
        return true;    
    }

    /// <summary>
    /// Throttles the scans by comparing elapsed time against the speed-lerped interval.
    /// </summary>
    protected override void Update()
    {
        if (EnableEffect && BActive && Target)
        {
            float lerpValue = Target.Velocity.z / 120f;
            float checkInterval = Mathf.Lerp(SlowCheckInterval, FastCheckInterval, lerpValue);
            if (Time.time - LastCheckTime > checkInterval)
            {
                LastCheckTime = Time.time;
                TurnNpcNearby2Oil();
            }
        }
        base.Update();
    }

    /// <summary>
    /// Excludes pirate ships, fire balloons, shark fighters, trains, NPCs that can be possessed,
    /// and rising statues unless their name contains WaterMineNpc.
    /// </summary>
    private bool ShouldFilter(ssNPCVehicle npc)
    {
        if (npc)
        {
            if ((npc is ssPirateShip) || (npc is ssFireBalloon) || (npc is ssSharkFighterNpc) || (npc is ssNpcTrain) || npc.CanBePossessed())
                return true;
            ssNPCStatue statue = npc as ssNPCStatue;
            if (statue && statue.IsRising && !statue.name.Contains("WaterMineNpc")) // hack !!
                return true;
        }
        return false;
    }

    private void TurnNpcNearby2Oil()
    {
        if (Target)
        {
            Vector3 centre = Target.transform.position;
            // The half-extents of TurnRange on each axis make a cube with sides 2 × TurnRange;
            // results are read from the shared QueryResult array up to count.
            Vector3 halfExtents = Vector3.one * TurnRange;
            int count = CollisionEngine.OverlapTest(ref centre, ref halfExtents,
                                 CollisionBehaviour.EColliderGroup.NpcVehicle);
            CollisionEngine.FHitObject[] result = CollisionEngine.QueryResult;
            for (int i = 0; i < count; ++i)
            {
                CollisionEngine.FHitObject hitObject = result[i];
                CollisionBehaviour owner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hitObject.Index);

                if(owner == null || !owner.CachedGO.active)
                    continue;

                ssNPCVehicle vehicle = owner.GetComponent<ssNPCVehicle>();

                if (vehicle)
                {
                    if (ShouldFilter(vehicle))
                        continue;

                    // Clone ghosts are skipped. Other vehicles are turned on first sight and
                    // destroyed on a later scan once turnTime has passed since the turn began.
                    if (!vehicle.IsCloneGhost)
                    {
                        if (!vehicle.m_bNpc2Oil_Turning)
                        {
                            TurnVehicle(vehicle);
                        }
                        else if(Target)
                        {
                            float lerpValue = Target.Velocity.z / 120f;
                            float turnTime = Mathf.Lerp(SlowTurnTime, FastTurnTime, lerpValue);
                            if (Time.time - vehicle.m_fNpc2Oil_TurnTime > turnTime)
                            {
                                // The buffer callback fires before the vehicle is destroyed, and
                                // each destroyed vehicle adds one to the combo count.
                                Target.OnBufferCha(vehicle.gameObject);
                                _StatTotalComboNum.Value += 1;
                                DestroyVehicle(vehicle);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the turn start time for the check in TurnNpcNearby2Oil, and parents the pooled effect
    /// to the vehicle so it follows it.
    /// </summary>
    private void TurnVehicle(ssNPCVehicle vehicle)
    {
        if (vehicle)
        {
            vehicle.m_bNpc2Oil_Turning = true;
            vehicle.m_fNpc2Oil_TurnTime = Time.time;
            if (DestroyEffect)
            {
                vehicle.CustomDestroyEffectInst = DestroyEffect.Alloc(vehicle.transform.position, vehicle.transform.rotation);
                if (vehicle.CustomDestroyEffectInst)
                {
                    vehicle.CustomDestroyEffectInst.transform.parent = vehicle.transform;
                }
            }
        }
    }

    /// <summary>
    /// Drops the oil box under the world compass transform, then recycles the vehicle's effect
    /// before destroying it with the NPC2OIL destroy type.
    /// </summary>
    private void DestroyVehicle(ssNPCVehicle vehicle)
    {
        if (OilBoxPool)
        {
            GameObject OilBoxInst = OilBoxPool.Alloc(vehicle.transform.position, Quaternion.identity);
            if (OilBoxInst)
                OilBoxInst.transform.parent = ssGameWorld.Instance.Compass;
        }

        if (vehicle)
        {
            ClearNpcDestroyEffect(vehicle);
            vehicle.DestroyNPCCar(0f, false, false, DestroyType.EDT_NPC2OIL_SKILL);
        }
    }

    /// <summary>
    /// Stops an active buffer when the component is destroyed so that StopEffects still runs.
    /// </summary>
    protected void OnDestroy()
    {
        if (BActive)
            StopEffects();
    }

    public override void StopEffects()
    {
        if (EnableEffect && ssPlayerVehicle.Instance && player)
        {
            ClearNearbyNpcDestroyEffect();
            
            ssPlayerVehicle.Instance.ClearNearNpcCar(1.0f);

            if (_StatAntiAddOnData != null)
            {
                // Here Float2Int gives milliseconds. Begin time keeps the longest run, end time
                // sums all runs, Para1 keeps the most boxes in one run, Para2 counts runs and
                // Para3 sums destroyed vehicles.
                _StatAntiAddOnData.dwSkillBeginTime = Mathf.Max(_StatAntiAddOnData.dwSkillBeginTime, Float2Int(AccumTime));
                _StatAntiAddOnData.dwSkillEndTime += Float2Int(AccumTime);
                _StatAntiAddOnData.dwStatPara1 = Mathf.Max(_StatAntiAddOnData.dwStatPara1, _StatMaxTotalOilNum.Value);
                _StatAntiAddOnData.dwStatPara2++;
                _StatAntiAddOnData.dwStatPara3 += _StatTotalComboNum.Value;

                // Oil is reported in tank units: 5 boxes × 0.008 × a capacity of 100 gives 4.
                GameDataStaticMgr.AddGasEvent(ENMGAMEADDGASEVENTTYPE.ENMGAMEADDGASEVENTTYPE_NPCTOOIL, _StatTotalOilAdded.Value * player.MaxFuelTankCapacity, _StatFirstAddOilTime);
                ssLogger.Log("Npc2Oil:  dwSkillID:" + _StatAntiAddOnData.dwSkillID + " dwSkillBeginTime:" + _StatAntiAddOnData.dwSkillBeginTime + " dwSkillEndTime:" + _StatAntiAddOnData.dwSkillEndTime + " dwStatPara1:" + _StatAntiAddOnData.dwStatPara1 + " dwStatPara2:" + _StatAntiAddOnData.dwStatPara2 + " dwStatPara3:" + _StatAntiAddOnData.dwStatPara3 + " dwOilAdded:" + _StatTotalOilAdded.Value * player.MaxFuelTankCapacity);
            }

            if (Target)
                Target.Npc2OilMode = false;
        }
        // The skill button is restored even when EnableEffect is false.
        if (VehicleSkillBuffer.HasSkill(EBufferType.EBT_NPC_TO_PANNY))
        {
            if (MenuComponent<MenuInGame>.HasInstance)
                MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(true);
        }
        base.StopEffects();
    }

    /// <summary>
    /// Converts seconds to whole milliseconds, so 6.25 becomes 6250.
    /// </summary>
    int Float2Int(float value)
    {
        return (int)(value * 1000);
    }

    /// <summary>
    /// Recycles the effect through its own ssObjectPool component and clears the turning flag so
    /// the vehicle could be turned again.
    /// </summary>
    void ClearNpcDestroyEffect(ssNPCVehicle vehicle)
    {
        if (vehicle)
        {
            if (vehicle.CustomDestroyEffectInst != null)
            {
                ssObjectPool pool = vehicle.CustomDestroyEffectInst.GetComponent<ssObjectPool>();
                if (pool)
                {
                    pool.Recycle();
                }
            }
            vehicle.m_bNpc2Oil_Turning = false;
        }
    }

    /// <summary>
    /// Recycles every effect instance allocated from the pool at once.
    /// </summary>
    void ClearNearbyNpcDestroyEffect()
    {
        if(DestroyEffect)
        {
            DestroyEffect.RecycleAllInstance();
        }
    }
}
