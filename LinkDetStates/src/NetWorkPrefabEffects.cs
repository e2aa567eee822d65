/*
 * Runs three buffer items that boost or arm the player vehicle. BigBoostBuffer starts its visuals
 * in stages through chained Invoke calls (pre effect after one second, base effect after
 * nomralBoostEffectPlayTime more), turns on No2Mode and the shield, spawns NPC cars ahead in
 * Update through npcMgr.UpdateBoostNPC, and records statistics when it stops.
 * BigBoostSpecialBuffer raises the player's MaxSpeed and activates EBT_BIGBOOST as a vehicle
 * skill, flagging it so that BigBoostBuffer skips its own record, and it shuts BigBoost down again
 * on stop. BoomerangBuffer works only while the vehicle is in wing fly: it clones the weapon
 * boomerangs, switches to a skill camera, slows game time, steps through animation stages by
 * AccumTime, throws and catches on animation events, counts destroyed NPCs and scores them on
 * stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

// Buffer items

#region EBT_BIGBOOST buffer
public class BigBoostBuffer : BufferItem
{

    /// <summary>
    /// World position that npcMgr.UpdateBoostNPC writes back; Update measures from it how far ahead
    /// NPC generation has reached.
    /// </summary>
    private Vector3 lastNPCWorldPos;

    /// <summary>
    /// Fallback force, returned by GetAcceleration only when PlayerInfo.StartGameDataParam is null.
    /// </summary>
    public float Acceleration = 50.0f;
    protected float AdditionLen;
    public float      sqrCreateDistance = 40000.0f;

    public GameObject PrePlayEffectTemplate;// for free player 
    private GameObject prePlayInst;// for free player
    /// <summary>
    /// Seconds between SecondEffect showing the pre effect and DelayPlayBaseEffect starting the
    /// base effect.
    /// </summary>
    public float nomralBoostEffectPlayTime = 0.6670f;//0.67 = 19/30 + 2 : to normal effect frame

    /// <summary>
    /// True when the current activation came from EBufferTriggerType.VehicleSkill; RecordBufferData
    /// then also stores dead boost info with the passed gas station count.
    /// </summary>
    private bool m_bVehicleSkil = false;

    /// <summary>
    /// Resolved in Start; in protect-eye mode, effect children on this layer are hidden.
    /// </summary>
    int DecorationLayer = 0;

    /// <summary>
    /// Reset to 0 on each fresh activation. While it is 0, Update measures progress along z from
    /// lastNPCPos; once UpdateBoostNPC makes it positive, Update uses the world distance from
    /// lastNPCWorldPos instead.
    /// </summary>
    private float lastTileZ;
    /// <summary>
    /// Set by BigBoostSpecialBuffer after it activates this buffer; it suppresses one
    /// RecordBufferData statistics entry and is cleared at the end of that method.
    /// </summary>
    public bool bTriggerByBigBoostSpecial;

    public override EBufferType Type
    {
        get
        {
            return EBufferType.EBT_BIGBOOST;
        }
    }

    protected override void Start()
    {
        base.Start();
        DecorationLayer =  LayerMask.NameToLayer("Decoration");
    }

    /// <summary>
    /// Lazily creates the hidden pre-play instance under Target.meshWithAnimTrans, then defers the
    /// base effect through the SecondEffect chain instead of calling the base method here.
    /// </summary>
    protected override void PrepareAndPlayRealEffect()
    {
        if (prePlayInst == null)
        {
            prePlayInst = ssGameWorld.Clone(PrePlayEffectTemplate, Target.meshWithAnimTrans);
            prePlayInst.SetActiveRecursively(false);
        }

        // play pre effect
        if (EnableEffect)
        {
            ssGameWorld.Instance.uiBufferAdded.BigBoostAct = true;
            
            (BufferMgr.GetBufferItem(EBufferType.EBT_MINIBOOST) as MiniBoostBuffer).DisableCoolDown = true;

            // CancelInvoke drops every pending Invoke on this component, so a SecondEffect or
            // DelayPlayBaseEffect left from an earlier activation cannot run twice.
            CancelInvoke();

            // With default values the pre effect appears 1.0 s after this call and the base effect
            // at 1.0 + 0.667 = 1.667 s.
            Invoke("SecondEffect", 1.0f);
        }
    }

    void SecondEffect()
    {
        CancelInvoke();

        if (prePlayInst != null)
        {
            prePlayInst.SetActiveRecursively(true);
        }
        GameWorld.PlayCamShake(true, "Boost_PreShake", 1.0f);

        // The pre effect stays visible for this interval; DelayPlayBaseEffect hides it again
        // before starting the base effect.
        Invoke("DelayPlayBaseEffect", this.nomralBoostEffectPlayTime);
    }

    void DelayPlayBaseEffect()
    {
        if (prePlayInst != null)
        {
            prePlayInst.SetActiveRecursively(false);
        }

        base.PrepareAndPlayRealEffect();

        // Only the direct children of the first child of EffectInsts[0] are checked, so decoration
        // objects nested deeper stay active.
        if (ssUtil.UseProtectEyeMode() && EffectInsts[0] != null)
        {
            var ao = EffectInsts[0].transform.GetChild(0);
            var children = ao.GetChildCount();
            
            for (int i = 0; i < children; i++)
            {
                var child = ao.GetChild(i).gameObject;
                if (child.layer == DecorationLayer)
                {
                    child.SetActiveRecursively(false);
                }
            }
        }

        // play real effect (provide a little bit of delay for camera so that it does not "skew" upwards)
        ssGameWorld.Instance.PlayCamShake(true, "Boost_Shake", 0.4f);
    }

    /// <summary>
    /// Does nothing while the special boost or the monster truck buffer is active. A repeat call
    /// while already active skips the vehicle, camera and base setup and only refreshes the NO2
    /// flag, the skill button and BufferLife.
    /// </summary>
    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.None)
    {
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST_SPECIAL) ||
            ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerMonsterTruck)) return;

        m_bVehicleSkil = (eTriggerType == EBufferTriggerType.VehicleSkill);

        if (!BActive)
            CancelInvoke();

        uiScoAdded.IsNO2 = true;
        if (!BActive)
        {
            // No2Mode and the shield are cleared again in StopEffects, and only when BActive is
            // still true there.
            TheVehicle.No2Mode = true;
            TheVehicle.bHasShield = true;

            lastTileZ = 0;

            if (EnableEffect && MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.StartBigBoost(false, m_bVehicleSkil);
                // AccumTime is reset only when the in-game menu exists and effects are enabled.
                AccumTime = 0;
            }
            GameWorld.ActiveCameraBoostEffect(true, true);

            // play effect
            base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);

            if(GameDataStaticMgr.Instance != null)
            {
                // Snapshot of the destroyed car count; RecordBufferData subtracts it to get the
                // cars destroyed during this boost.
                this.bufferGain.No2DestroyCarNum = GameDataStaticMgr.Instance.mGainThisGame.No2DestroyCarNum;
            }
        }

        //打开不踩车漂车技能
        if (MenuComponent<MenuInGame>.HasInstance && GameDataStaticMgr.RCarHasNpcToPanny)
        {
            MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(false);
        }

        // A null or negative override falls back to the configured duration: -1 gives
        // BufferDuration, while 3.5 gives a 3.5 s life.
        if (bufferLife == null || bufferLife.Value < 0)
            BufferLife = this.BufferDuration;
        else
            BufferLife = bufferLife.Value; //!< bufferLife override to defined buffer time;
    }

    /// <summary>
    /// Abs makes any sign shorten the life: a delta of -0.5 or 0.5 both remove 0.5 s.
    /// </summary>
    public void ReduceBufferLife(float delta) 
    {
        BufferLife -= Mathf.Abs(delta);
    }

    /// <summary>
    /// Cancels the pending stage chain as well, so a stopped buffer does not show its pre effect or
    /// base effect later.
    /// </summary>
    protected override void StopOnlyEffect()
    {
        CancelInvoke();
        if (prePlayInst != null)
        {
            prePlayInst.SetActiveRecursively(false);
        }
        base.StopOnlyEffect();
    }

    /// <summary>
    /// The NO2 UI flag is cleared unconditionally, but the vehicle flags and statistics are handled
    /// only while BActive, before base.StopEffects runs.
    /// </summary>
    public override void StopEffects()
    {
        uiScoAdded.IsNO2 = false;
        if (BActive)
        {
            Target.No2Mode = false;
            Target.bHasShield = false;
            
            RecordBufferData();

            if (EnableEffect)
            {
                ssPlayerVehicle.Instance.ClearNearNpcCar(1f);
            }
        }
        base.StopEffects();

        //重开技能
        if (MenuComponent<MenuInGame>.HasInstance && GameDataStaticMgr.RCarHasNpcToPanny)
        {
            MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(true);
        }

        GameWorld.PlayCamShake(false, "Boost_Shake", 0.4f);

        GameWorld.ActiveCameraBoostEffect(false, false);

        ssGameWorld.Instance.uiBufferAdded.BigBoostAct = false;
    }

    protected virtual void RecordBufferData()
    {
        if (GameDataStaticMgr.Instance != null && this.EnableEffect == true && !bTriggerByBigBoostSpecial ) 
        {
            // Records the type, the active time and the cars destroyed since the snapshot taken in
            // PlayEffects.
            GameDataStaticMgr.AddItemEffectInfo
            (
                this.Type, 
                this.AccumTime, 
                GameDataStaticMgr.Instance.mGainThisGame.No2DestroyCarNum - this.bufferGain.No2DestroyCarNum, 
                0, //Invasion Record is 0 forever now.
                0
            );

            //big boost
            if (m_bVehicleSkil)
            {
                int GasStationCount = ssPlayerVehicle.Instance.PassedGasStationCount;
                GameDataStaticMgr.AddDeadBoostInfo(this.AccumTime, GasStationCount);
            }
        }

        // Cleared even when nothing was recorded, so the suppression covers only one stop.
        bTriggerByBigBoostSpecial = false;
    }

    protected override void Update()
    {
        base.Update();

        if (BActive)
        {
            float currentPosZ = 0;
            if (lastTileZ > 0)
            {
                // World distance scaled by 1.3 stands in for z progress once tile tracking has
                // started.
                currentPosZ = Vector3.Magnitude(lastNPCWorldPos - Target.selfTransform.position) * 1.3f;
            }
            else
            {
                currentPosZ = lastNPCPos - Target.Position.z;
            }

            //too many cars maybe cause performance problem, so limit it ...
            float dmax = npcMgr.boostCfg.MaxBoostDistance;
            // Camera A uses its own distance cap in place of MaxBoostDistance.
            if (GameWorld.IsUsingCameraA)
                dmax = npcMgr.boostCfg.MaxCameraADistance;
            
            GameWorld.ModifyCameraEffectPos(Target.Position.x);
            // True on a theme track once the player's gas is at or below 0; no boost NPCs are
            // generated then.
            bool inClassicMode =  ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode && ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.Gas <= 0;
            
            // Spawns only while generated distance is below what the car covers in the remaining
            // life minus 0.2 s and below the cap: with BufferLife 2.2 and Velocity.z 50 the limit
            // is 2.0 × 50 = 100.
            if (!inClassicMode && currentPosZ < (BufferLife - 0.2f) * Target.Velocity.z && currentPosZ < dmax 
                && !ssPlayerVehicle.InRockFallMode && !ssPlayerVehicle.InNormalBossMode)
            {
                npcMgr.UpdateBoostNPC(ref lastNPCPos, ref lastTileZ, Target, ref lastNPCWorldPos);
            }
        }
    }

    /// <summary>
    /// Server forces are stored scaled by 1000, so 60000 yields 60. The EBT_SUPER_NITRO branch
    /// applies only when a subclass reports that type.
    /// </summary>
    public override float GetAcceleration(float fCurrentSpeed)
    {
        if (PlayerInfo.StartGameDataParam != null)
        {
            if (Type == EBufferType.EBT_SUPER_NITRO)
                return PlayerInfo.StartGameDataParam.stVehicleParam.dwSuperNitroForce / 1000.0f;
            else
                return PlayerInfo.StartGameDataParam.stVehicleParam.dwBigBoostForce / 1000.0f;
        }

        return Acceleration;
    }

}
#endregion

#region EBT_BIGBOOST_SPECIAL buffer
public class BigBoostSpecialBuffer : BufferItem
{
    /// <summary>
    /// Added to the player's MaxSpeed on play and subtracted on stop.
    /// </summary>
    private float m_MaxSpeedAdded = 40f;

    public override EBufferType Type
    {
        get
        {
            return EBufferType.EBT_BIGBOOST_SPECIAL;
        }
    }

    public override void PlayEffects(ssVehicle  TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.None)
    {
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerMonsterTruck)) return;
        // The special boost replaces a running big boost instead of stacking on it, and it
        // restarts itself if already active.
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST))
        {
            ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_BIGBOOST);
        }
        if (BActive)
        {
            StopEffects();
        }

        if (EnableEffect && !BActive)
        {
            ssPlayerVehicle PlayerVehcile = TheVehicle as ssPlayerVehicle;
            if (null != PlayerVehcile && ssBufferMgr.Instance != null)
            {
                // Change property

                PlayerVehcile.MaxSpeed += m_MaxSpeedAdded;

                // Velocity jumps straight to the raised maximum instead of accelerating toward it.
                PlayerVehcile.Velocity.z = PlayerVehcile.MaxSpeed;

                // Activates BigBoost with the same life as a vehicle skill, so BigBoostBuffer sets
                // m_bVehicleSkil; the flag set next keeps BigBoost from recording its own
                // statistics.
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_BIGBOOST, true, false, bufferLife.Value, true, 0,
                EBufferTriggerType.VehicleSkill);

                (ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_BIGBOOST) as BigBoostBuffer).bTriggerByBigBoostSpecial = true;

                base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
                
                if (GameDataStaticMgr.Instance != null)
                {
                    this.bufferGain.No2DestroyCarNum = GameDataStaticMgr.Instance.mGainThisGame.No2DestroyCarNum;
                }

                ssLogger.Log("BigBoostSpecialBuffer Play!");
            }
            else
            {
                ssLogger.LogErrorFinalDistribution("non BigBoostSpecialBuffer");
            }
        }
    }

    public override void StopEffects()
    {
        // The speed is restored under the same conditions that allowed it to be added, so MaxSpeed
        // is not lowered twice.
        if (BActive && Target != null && EnableEffect == true)
        {
            // Before BigBoostBuffer Stop for Record time ...

            Target.MaxSpeed -= m_MaxSpeedAdded;
            Target.Velocity.z = Target.MaxSpeed;

            GameDataStaticMgr.AddBigBoostSpecialInfo(this.AccumTime, GameDataStaticMgr.Instance.mGainThisGame.No2DestroyCarNum - this.bufferGain.No2DestroyCarNum);
        }

        // Deactivating BigBoost here lets its StopEffects run while bTriggerByBigBoostSpecial is
        // still set.
        if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST))
        {
            ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_BIGBOOST);
        }
        base.StopEffects();

        ssLogger.Log("BigBoostSpecialBuffer Stop!");

    }
}
#endregion

#region EBT_TCarBoomerang buffer
public class BoomerangBuffer : TCarSkillBuffer
{
    /// <summary>
    /// Ani_1 is set on play, Ani_2 once AccumTime passes skillAniTime_1, and Ani_3 once it passes
    /// skillCatchAniTime.
    /// </summary>
    public enum SkillAniStatus
    {
        Ani_1,
        Ani_2,
        Ani_3,
    }

    /// <summary>
    /// Replaces the stored default of 5 with the skill's SkillCDTime, truncated to int, whenever
    /// the skill exists.
    /// </summary>
    public int NeedEnegry
    {
        get
        {
            if (VehicleSkillBuffer.HasSkill(EBufferType.EBT_TCarBoomerang))
            {
                this.needEnegry.Value = (int)VehicleSkillBuffer.GetSkill(EBufferType.EBT_TCarBoomerang).SkillCDTime;
            }
            return this.needEnegry.Value;
        }
    }

    private Vector3 lastNPCWorldPos;
    private float lastTileZ;

    public float maxDistance = 200.0f;
    public float skillCatchAniTime = 2.0f;
    public float generateNPCTime = 0.08f;
    public GameObject cameraPrefab;
    public float skillAniTime_1;
    /// <summary>
    /// Index 0 blends the throw animation and index 1 the catch animation.
    /// </summary>
    public float[] blendTimes;

    private IntCrypto destroyNpcNum = new IntCrypto(0);
    private BoolCrypto firstDestroyNpc = new BoolCrypto(true);
    /// <summary>
    /// CanPlay refuses until this is true; PlayEffects clears it again.
    /// </summary>
    public BoolCrypto EnegryForPlay = new BoolCrypto(false);
    /// <summary>
    /// Wing fly life captured at start; Update writes it back every frame so wing fly does not run
    /// down during the skill.
    /// </summary>
    private FloatCrypto flyRemainTime = new FloatCrypto(0.0f);
    private FloatCrypto createNpcTime = new FloatCrypto(0.35f+1.4f);
    /// <summary>
    /// One slot per weapon transform index, filled by GetBoomerangs.
    /// </summary>
    private ssBoomerang[] boomerangs = new ssBoomerang[2];

    private BoomerangBuffer.SkillAniStatus skillAniStatus;
    private Camera skillCamera;

    private IntCrypto needEnegry = new IntCrypto(5);

    public float slowTimeScale = 0.7f;


    public override EBufferType Type
    {
        get { return EBufferType.EBT_TCarBoomerang; }
    }

    public override void PlayEffects(ssVehicle theVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.None)
    {
        // No effect in item race mode or on tracks that forbid transforming.
        if (ssGameWorld.gameMode == ssGameWorld.GameMode.GAMEMODE_ITEM_RACE || !ssGameWorld.ThemeTrackCanTransform)
        {
            return;
        }

        if (skillCamera == null)
        {
            CreateSkillCamera();
        }

        if (!BActive && EnableEffect)
        {
            // Weapon opening, camera switch, base activation and boomerang cloning happen only
            // while the vehicle is in wing fly.
            if (theVehicle && theVehicle.WingFlyStatus)
            {
                //切换车辆模式 抽出武器
                ssTransformVehicle transVehicle = theVehicle as ssTransformVehicle;
                if (transVehicle)
                {
                    transVehicle.OpenWeapon();
                }
                if (skillCamera)
                {
                    ssGameWorld.Instance.SmoothSwitch2Camera(skillCamera, 0.5f);
                }
                this.skillAniStatus = SkillAniStatus.Ani_1;

                base.PlayEffects(theVehicle, eventPos, bufferLife, eTriggerType);

                destroyNpcNum.Value = 0;
                firstDestroyNpc.Value = true;
                flyRemainTime.Value = BufferMgr.GetBufferItem(EBufferType.EBT_TCarWingFly).BufferLife;

                GetBoomerangs();
            }

            //玩家截车模式不暂停游戏
            if (!ssGame.Paused)
            {
                // Slow motion lasts until the throw animation event or StopEffects sets the scale
                // back to 1.
                ssUtil.SetGameTimeScale(slowTimeScale);
            }
            //按钮
            if (MenuComponent<MenuInGame>.Instance)
            {
                MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_Npc2Oil(false);
            }

            EnegryForPlay.Value = false;
        }


    }

    public override void StopEffects()
    {
        if (EnableEffect && BActive)
        {
            // Statistics are recorded before base.StopEffects, while AccumTime still describes
            // this use.
            GameDataStaticMgr.AddTCarSkillBoomerangInfo(this.AccumTime, this.destroyNpcNum.Value, this.NeedEnegry);

            base.StopEffects();

            ssTransformVehicle transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
            if (transVehicle && transVehicle.WingFlyStatus)
            {
                transVehicle.CloseWeapon();
                transVehicle.Unlock(TransformAnimType.TR_SKILL);
            }

            bool inCareerTrackMode = ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode;
            if (!inCareerTrackMode)
            {
                ssGameWorld.Instance.smoothCameraReference -= 2;
                ssGameWorld.Instance.SmoothToCameraB();
            }
            else
            {
                ssGameWorld.Instance.SmoothBackToPreviouCamera(0,2);
            }

            //检测是否结算掉指定个数的npc extraScore
            float basicScore = VehicleSkillBuffer.GetSkill(EBufferType.EBT_TCarBoomerang).Param2;
            // Param2 of the skill config is passed as the basic score along with the number of
            // destroyed NPCs.
            ScoreMgr.SetTCarSkillDestroyNum((uint)destroyNpcNum.Value, (uint)basicScore);

            //计算得分
            int skillScore = ScoreMgr.AddScore(ScoreType.Duang, Target.Velocity.z, Vector3.zero, 0, 1, false, true);

            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.ShowSkillComboScore(skillScore, true);
            }

            ssLogger.Log("Boomerang basic score is " + basicScore + ", Total Score is " + skillScore);

            GameDataStaticMgr.TCarBoomerangCurEnergy = 0;

            // Destroys the clones; CanPlay treats any slot that is still filled as blocking a new
            // play.
            for (int i = 0; i < boomerangs.Length; i++)
            {
                if (boomerangs[i] != null)
                {
                    boomerangs[i].DestroySelf();
                }
            }


            //按钮
            if (MenuComponent<MenuInGame>.Instance)
            {
                MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_Npc2Oil(true);
            }

            if (!ssGame.Paused)
            {
                ssUtil.SetGameTimeScale(1.0f);
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (!BActive)
            return;

         BufferMgr.GetBufferItem(EBufferType.EBT_TCarWingFly).BufferLife = flyRemainTime.Value;

        float currentPosZ = 0;
        if (lastTileZ > 0)
        {
            currentPosZ = Vector3.Magnitude(lastNPCWorldPos - Target.selfTransform.position) * 1.3f;
        }
        else
        {
            currentPosZ = lastNPCPos - Target.Position.z;
        }

        // The same spawn rule as BigBoostBuffer, but with a fixed maxDistance and no mode checks.
        if (currentPosZ < (BufferLife - 0.2f) * Target.Velocity.z && currentPosZ < maxDistance)
        {
            npcMgr.UpdateBoostNPC(ref lastNPCPos, ref lastTileZ, Target, ref lastNPCWorldPos);
        }

        //做动作
        VehicleSkillBuffer skillBuffer = VehicleSkillBuffer.GetSkill(Type);
        if (skillBuffer != null)
        {
            //动作做到一半时 甩出回旋镖
            if (AccumTime > skillAniTime_1 && skillAniStatus == SkillAniStatus.Ani_1 && animName.Length > 1)
            {
                ssTransformVehicle transVehicle = (ssTransformVehicle)Target;
                if (transVehicle)
                {
                    transVehicle.SetTransformState(TransformAnimType.TR_SKILL, true, true, animName[1], blendTimes[0]);
                    this.skillAniStatus = SkillAniStatus.Ani_2;
                }
            }
            //动作快结束时，手接住回旋镖
            else if (AccumTime > skillCatchAniTime && skillAniStatus != SkillAniStatus.Ani_3 && animName.Length > 2)
            {
                ssTransformVehicle transVehicle = (ssTransformVehicle)Target;
                if (transVehicle)
                {
                    transVehicle.SetTransformState(TransformAnimType.TR_SKILL, true, true, animName[2], blendTimes[1]);
                    this.skillAniStatus = SkillAniStatus.Ani_3;
                }
            }
        }
    }

    /// <summary>
    /// The throw event activates only clones that are not already flying; the catch event parents
    /// each clone back to the weapon slot with the same index.
    /// </summary>
    public void OnAnimEvent(TransformAnimEvent _event)
    {
        switch (_event)
        {
            case TransformAnimEvent.ETAE_Boomerang_ThrowBoomerang:
                {
                    for (int i = 0; i < boomerangs.Length; i++)
                    {
                        if (boomerangs[i] != null && !boomerangs[i].isActive)
                        {
                            this.ThrowBoomerangs(i);
                        }
                    }

                    //传递动作结束，回到正常播放速度
                    if (!ssGame.Paused)
                    {
                        ssUtil.SetGameTimeScale(1.0f);
                    }
                }
                break;
            case TransformAnimEvent.ETAE_Boomerang_CatchBoomerang:
                {
                    ssTransformVehicle transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
                    if (transVehicle)
                    {
                        List<Transform> weaponList = transVehicle.GetWeaponList();
                        for (int i = 0; i < boomerangs.Length; i++)
                        {
                            if (boomerangs[i] != null)
                            {
                                boomerangs[i].transform.parent = weaponList[i];
                                boomerangs[i].UpdateChildrenStatus(false);
                            }
                        }
                    }

                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clones the first child of each weapon slot, parents the clone to that slot and hides the
    /// original; missing or empty slots stay null.
    /// </summary>
    void GetBoomerangs()
    {
        ssTransformVehicle transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
        if (transVehicle)
        {
            List<Transform> weaponList = transVehicle.GetWeaponList();
            for (int i = 0; i < boomerangs.Length; i++)
            {
                if (weaponList.Count <= i || weaponList[i].childCount == 0)
                {
                    continue;
                }
                Transform boomerang = weaponList[i].GetChild(0);
                GameObject go = GameObject.Instantiate(boomerang.gameObject, boomerang.position, boomerang.rotation) as GameObject;
                if (go)
                {
                    boomerangs[i] = go.GetComponent<ssBoomerang>();
                    boomerangs[i].transform.parent = weaponList[i];
                    boomerang.gameObject.SetActive(false);
                }
            }
        }
    }

    void ThrowBoomerangs(int index)
    {
        if (boomerangs[index] != null)
        {
            boomerangs[index].Init(this, index);
            boomerangs[index].ActiveInitBoomerang();
        }
    }

    /// <summary>
    /// Destroys each non-invincible NPC hit while active. The first hit opens the combo counter
    /// with the skill's lifetime, and later hits add to the target number.
    /// </summary>
    public void OnCollideNpcVehicle(ssNPCVehicle hitTarget)
    {
        if (BActive && hitTarget && !hitTarget.IsInvincibleNpc.Value)
        {
            hitTarget.DestroyNPCCar(2f);
            destroyNpcNum.Value++;

            //命中的第一辆车与第二辆车不同
            if (firstDestroyNpc.Value)
            {
                VehicleSkillBuffer skillBuffer = VehicleSkillBuffer.GetSkill(Type);
                if (skillBuffer != null)
                {
                    MenuComponent<MenuInGame>.Instance.ShowSkillComboNum(1, skillBuffer.BufferLifeTime);
                    firstDestroyNpc.Value = false;
                }
            }
            else
            {
                MenuComponent<MenuInGame>.Instance.AddTargetNum(1);
            }
        }
    }

    /// <summary>
    /// Leaves skillCamera null when the compass or main camera is missing, so PlayEffects tries
    /// again on its next call.
    /// </summary>
    void CreateSkillCamera()
    {
        if (ssGameWorld.Instance.Compass == null)
        {
            return;
        }

        if (ssGameWorld.Instance.MainCamera == null)
        {
            return;
        }

        if (cameraPrefab != null)
        {
            GameObject tempCamera = GameObject.Instantiate(cameraPrefab) as GameObject;
            Vector3 tempPos = tempCamera.transform.position;
            Vector3 tempRot = tempCamera.transform.eulerAngles;
            // The prefab's world pose is reapplied as a local pose, making it an offset relative
            // to the Compass.
            tempCamera.transform.parent = ssGameWorld.Instance.Compass;
            tempCamera.transform.localPosition = tempPos;
            tempCamera.transform.localEulerAngles = tempRot;
            skillCamera = tempCamera.GetComponentInChildren<Camera>();
            skillCamera.enabled = false;
            // Copies the culling mask of the main camera's child named "Camera", so the skill
            // camera renders the same layers.
            skillCamera.cullingMask = ssGameWorld.Instance.MainCamera.transform.Find("Camera").camera.cullingMask;
        }
    }

    /// <summary>
    /// Refuses a transform vehicle that is not in wing fly, an unset energy flag, or any boomerang
    /// slot that is still filled; non-transform vehicles skip the wing fly check.
    /// </summary>
    public override bool CanPlay(ssVehicle theVehicle)
    {
        ssTransformVehicle transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
        if (transVehicle && !transVehicle.WingFlyStatus)
        {
            return false;
        }

        if (EnegryForPlay.Value == false)
        {
            return false;
        }

        for (int i = 0; i < boomerangs.Length; i++)
        {
            if (boomerangs[i] != null)
            {
                return false;
            }
        }

        return base.CanPlay(theVehicle);
    }
}
#endregion
