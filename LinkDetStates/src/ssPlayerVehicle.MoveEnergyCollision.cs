/*
 * Handles the player vehicle's per-frame forward acceleration, its movement sweeps, its two energy
 * meters and its reactions to collisions. UpdateVelocity builds Acceleration from curves, wind,
 * buffers and tile effects, then caps it. OnMove sweeps the frame's displacement for pickups,
 * cut-ins, enemy colliders and, in No2Mode, NPCs to explode. Combo energy flows from AddEnergy
 * into AddPureEnergy, which clamps to BossBattleHpRatio and drives energyBar; transform energy
 * fills through AddTransformEnergy in car form and drains through ConsumeTransformEnergy in robot
 * form. Side-collision visuals share mBeStartSideCollisionEffect and a delayed stop timed in real
 * time.
 */
using System;
using UnityEngine;

public partial class ssPlayerVehicle : ssVehicle
{
    //override from base class
    protected override void UpdateVelocity()
    {
        // While flying or during a target jump the method returns at once, so Acceleration keeps
        // whatever value it had on the previous frame.
        if (FlyStatus || bTargetJumping)
        {
            return;
        }

        // Out of gas or ended by station condition, the car coasts: an acceleration of -2 times
        // speed slows it proportionally (speed 50 gives -100). Below 0.1 both values snap to zero
        // so it stops instead of creeping.
        if (!HasGas || ssGameWorld.Instance.EndByStationCondition)
        {
            if (Mathf.Abs(Velocity.z) < 0.1f)
            {
                Acceleration = 0f;
                Velocity.z = 0f;
            }
            else
            {
                Acceleration = -2f * Velocity.z;
            }
        }
        else
        {
            // Curves are sampled on speed rescaled so MaxSpeed maps to 110; for example Velocity.z
            // 50 with MaxSpeed 100 samples the curve at 55.
            Acceleration = AccelerationCurve.Evaluate(Velocity.z * 110f / MaxSpeed) * AccelCoef;

            if (mBWindAccelStatus)
            {
                // Wind acceleration samples its own curve at the same rescaled speed and is scaled
                // by mWinAccelCoef.
                AdditionalAccel = WindAccelCurve.Evaluate(Velocity.z * 110f / MaxSpeed) * mWinAccelCoef.Value;
            }
            else
            {
                AdditionalAccel = 0f;
            }

            // Buffer accelerations for the current speed are summed on top of any wind term.
            AdditionalAccel += BufferMgr.GetTotalAcceleration(Velocity.z);

            // Extra acceleration only pushes the car while it is below MaxSpeed; a negative total
            // still applies at or above MaxSpeed, so slowdowns always work.
            if (Velocity.z < MaxSpeed || AdditionalAccel < 0f)
            {
                Acceleration += AdditionalAccel;
            }

            if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode && functionTileEffect)
            {
                // The tile's AcceZ is scaled by the curve's value at zero speed, so the tile boost
                // does not depend on the current speed.
                Acceleration += functionTileEffect.AcceZ * AccelerationCurve.Evaluate(0f) * AccelCoef;
            }
        }

        if (!bBeginAccel)
        {
            // Until bBeginAccel is set, the whole acceleration built so far is scaled by
            // StartAccelCoef.
            Acceleration *= StartAccelCoef;
        }

        if (mBeStartSideCollisionEffect)
        {
            // During a side scrape, above speed 10 acceleration is held to at most 0.001. At 10 or
            // below, a car with gas gets a fixed 7 so it keeps moving along the other car.
            if (Velocity.z > 10f)
            {
                Acceleration = Mathf.Min(Acceleration, 0.001f);
            }
            else if (HasGas)
            {
                Acceleration = 7f;
            }
        }

        if (!mBeStartSideCollisionEffect)
        {
            // Damping is added only when no side scrape is active. In both branches the result is
            // capped at 60.
            Acceleration = Mathf.Min(60f, Acceleration + Damping);
        }
        else
        {
            Acceleration = Mathf.Min(60f, Acceleration);
        }

        if (speedEffect != null)
        {
            if (FlyStatus == false)
            {
                // While grounded, the speed effect shows when AdditionAccel is positive or
                // AdditionalAccel is at least 5. While flying it is always hidden.
                speedEffect.Show(AdditionAccel > 0f || AdditionalAccel >= 5f, 0f);
            }
            else
            {
                speedEffect.Show(false, 0f);
            }
        }
    }

    public override void OnRootMotionEnd()
    {
        // After root motion ends, control returns to normal mode, the drift buffer and drift sound
        // stop, jumping is re-enabled and the drift end time is stored.
        ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
        gameWorld.UpdateCompass(trackMgr.CornerRoot.transform, true);

        BufferMgr.DeActiveBuffer(EBufferType.EBT_DRIFT);
        StopVehicleSound(VehicleSoundType.driftSound);


        EnableJump = true;

        base.OnRootMotionEnd();

        busHins.IsNoJump = false;

        GameDataStaticMgr.lastDriftTime = Time.time;
    }

    protected override void SwapCurTarSubTrack()
    {
        // A sub-track swap clears wind acceleration and resets the wind NPC index to -1.
        base.SwapCurTarSubTrack();

        mBWindAccelStatus = false;
        mWindAccelNPCIndex = -1;
    }

    protected override void OnMove(Vector3 MoveDelta)
    {
        base.OnMove(MoveDelta);

        RaycastHit[] hits;

        Transform target = null;
        // Each sweep uses the frame's move direction and distance, so it tests exactly the path
        // travelled this frame.
        hits = PickupTester.SweepTestAll(MoveDelta.normalized, MoveDelta.magnitude);

        foreach (RaycastHit hitInfo in hits)
        {
            target = hitInfo.transform;

            // Only hits tagged PickupItem are collected here; other hits from this sweep are
            // ignored.
            if (target.CompareTag("PickupItem"))
            {
                ssPickupItem Item = target.GetComponent<ssPickupItem>();
                PickUpItem(Item);
            }
        }

        // The same limit, two units ahead of the current z, is passed to every CutTest call below.
        float maxEnemyCarLength = Position.z + 2f;

        hits = CutTesterRB.SweepTestAll(MoveDelta.normalized, MoveDelta.magnitude);

        foreach (RaycastHit hitInfo in hits)
        {
            // The first CutTest that returns true ends the loop, so the remaining hits are not
            // tested.
            if (CutTest(hitInfo.transform, MoveDelta, maxEnemyCarLength))
                break;
        }

        int HitCount = 0;

        // Hits from the collision engine's EnemyMecha group are read from the shared
        // CollisionEngine.QueryResult array, and only its first HitCount entries belong to this
        // query.
        HitCount = SweepCollider(1, ref MoveDelta, CollisionBehaviour.EColliderGroup.EnemyMecha);


        if (HitCount > 0)
        {
            CollisionEngine.FHitObject[] HitObject = CollisionEngine.QueryResult;

            if (HitObject != null)
            {
                for (int i = 0; i < HitCount; ++i)
                {
                    CollisionEngine.FHitObject hit = HitObject[i];

                   
                    CollisionBehaviour TrCollision = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hit.Index);
                    // Owners whose GameObject is inactive are skipped. As with the raycast hits,
                    // the first successful CutTest stops the loop.
                    if (TrCollision != null && TrCollision.CachedGO.active && CutTest(TrCollision.CachedTM, MoveDelta, maxEnemyCarLength))
                        break;

                }
            }
        }


        // CheckChaLevel receives both the start and the end position of this frame's move.
        CheckChaLevel(Position, Position + MoveDelta);

        // In No2Mode a third sweep explodes NPCs that cannot be possessed (not while circle-corner
        // drifting) and collects barrable pickups.
        if (No2Mode)
        {
            hits = SuperNo2Tester.SweepTestAll(MoveDelta.normalized, MoveDelta.magnitude);

            foreach (RaycastHit hitInfo in hits)
            {
                target = hitInfo.transform;

                if (target.CompareTag("NPCVehicle"))
                {
                    if (!CircleCornerDrifting)  //in drifting, ignore npc collision
                    {
                        ssNPCVehicle Npc = target.GetComponent<ssNPCVehicle>();

                        if (!Npc.CanBePossessed())
                        {
                            Npc.Explode(this);
                        }
                    }
                }
                else if (target.CompareTag("BarrablePickupItem"))
                {
                    ssPickupItem Item = target.GetComponent<ssPickupItem>();

                    if (Item!=null)
                    {
                        PickUpItem(Item);
                    }
                }
            }
        }

    }

    /// <summary>
    /// 只增加纯粹的能量 与吃盘子、主卡技能充能等方式更新能量不一样
    /// </summary>
    /// <param name="deltaEnergy">增量</param>
    /// <param name="energyType">能量事件类型</param>
    public void AddPureEnergy(float deltaEnergy, Protocol.AddPowerEventID energyType, bool dataCollect = true)
    {
        // If any of these gates holds, the energy is dropped silently and nothing is recorded or
        // shown.
        if (!ssGameWorld.EnableComboEnergyMode ||
            InBossBattle ||
            EnergyFull ||
            PossessData.bPossessNPC ||
            ForbidEnergyAdd ||
            ssGameWorld.Instance.bIsInSkipGasStationAnim ||
            (!StartConsumeGas && !ssGameWorld.Instance.IsInStationMode) ||
            !IsSelfVehicle)
        {
            return;
        }

        // BossBattleHpRatio is the meter's cap. When the stored energy is already at or above it,
        // nothing is added.
        float curEnergy = AccumulateEnergy;

        if (curEnergy < BossBattleHpRatio)
        {
            curEnergy += deltaEnergy;

            // On reaching the cap, only the part that fits is reported: with cap 1, stored 0.8 and
            // delta 0.5, the report is 0.2. The meter then resets to 0 and EnergyFull is set.
            if (curEnergy >= BossBattleHpRatio)
            {
                curEnergy = BossBattleHpRatio;
                EnergyFull = true;

                GameDataStaticMgr.AddEnergy(energyType, curEnergy - AccumulateEnergy, dataCollect);

                curEnergy = 0;
                AccumulateEnergy = 0f;

                ShowEnergyDestroyEffect();
            }
            else
            {
                GameDataStaticMgr.AddEnergy(energyType, curEnergy - AccumulateEnergy, dataCollect);

                // The destroy effect fires only when this addition crosses minDestroyEnergy
                // upward; later additions above the threshold are just stored.
                if (curEnergy >= minDestroyEnergy && AccumulateEnergy < minDestroyEnergy)
                {
                    AccumulateEnergy = curEnergy;
                    ShowEnergyDestroyEffect();
                }
                else
                {
                    AccumulateEnergy = curEnergy;
                }
            }

            if (energyBar != null)
            {
                // The bar shows the fraction of the cap. After a fill, curEnergy is 0, so the bar
                // shows empty.
                energyBar.SetBarPos(curEnergy / BossBattleHpRatio);
            }
        }
    }

    public void AddEnergy(int comboTimes)
    {
        // These are the same gates as in AddPureEnergy, except that boss battle and gas-station
        // skip are not checked here.
        if (!ssGameWorld.EnableComboEnergyMode || EnergyFull || PossessData.bPossessNPC || ForbidEnergyAdd || (!StartConsumeGas && !ssGameWorld.Instance.IsInStationMode) || !IsSelfVehicle)
        {
            return;
        }

        float deltaEnergy = 0;

        Protocol.StartGameData startGameData = ssPlayerInfo.Instance.StartGameDataParam;
        if (startGameData != null && startGameData.bHasComboModeCfg == 1)
        {
            Protocol.ComboModeCfg cfg = startGameData.stComboModeCfg;
            // The combo table is scanned from the last entry to the first, taking the first entry
            // whose dwComboNum the combo reaches; with ascending thresholds this picks the highest
            // tier reached.
            for (int i = (int)cfg.dwAddPowerValueComboNum - 1; i >= 0; --i)
            {
                if (comboTimes >= cfg.astAddPowerComboArray[i].dwComboNum)
                {
                    // dwPowerValue is in thousandths, so 250 adds 0.25 energy. If no entry
                    // matches, or there is no combo config, 0 is passed on.
                    deltaEnergy = (float)cfg.astAddPowerComboArray[i].dwPowerValue / 1000f;
                    break;
                }
            }
        }

        AddPureEnergy(deltaEnergy, 0);
    }

    public void ShowEnergyBar(bool bShow)
    {
        if (!ssGameWorld.EnableComboEnergyMode)
        {
            return;
        }
        if (energyBar != null)
        {
            // The bar is hidden whenever sGasConsumeRefCount is positive, whatever bShow says.
            energyBar.ShowEnergyBar(IsSelfVehicle && bShow && !(sGasConsumeRefCount > 0));
        }
    }

    public void ShowEnergyBarTCar(bool bShow)
    {
        // The transform-energy bar is only touched for the player's own vehicle with transform
        // energy enabled.
        if (!ssGameWorld.EnableTransformEnergy || !IsSelfVehicle)
        {
            return;
        }

        if (energyBarTCar != null)
        {
            energyBarTCar.ShowEnergyBar(bShow);
        }
    }

    public void StartGiant()
    {
        if (energyBar)
        {
            energyBar.OnStartGiant();
        }
    }

    public void UpdateEnergyBar(bool UpdateProtectState = true)
    {
        if (!ssGameWorld.EnableComboEnergyMode || !IsSelfVehicle)
        {
            return;
        }

        if (energyBar != null)
        {
            energyBar.SetBarPos(AccumulateEnergy / BossBattleHpRatio);
        }

        if (UpdateProtectState)
        {
            // Full is detected by exact equality with the cap. Any other value re-runs
            // ShowEnergyDestroyEffect.
            if (AccumulateEnergy == BossBattleHpRatio)
            {
                EnergyFull = true;
            }
            else
            {
                ShowEnergyDestroyEffect();
            }
        }

        // While gas consumption is referenced, energy accumulation is also disabled and stopped.
        if (sGasConsumeRefCount > 0)
        {
            DisableAndStopEnergyAccum();
        }
    }

    //~extra

    public override void TransformCarToRobot(bool bForce = false, bool bSpecialEvent = false)
    {
        // Only forced calls act here. When the racer's war-god-angry vehicle is a transform car,
        // effects are cleared, the call is forwarded to ssPlayerVehicle.Instance and the monster
        // trunk is disabled.
        if (bForce && ssRacer.Instance != null && ssRacer.Instance.IsInWarGodAngry && ssRacer.Instance.SkillWarGodAngry._playerVehicle.bTransformCar) //monster
        {
            ClearAllEffect();
            ssPlayerVehicle.Instance.TransformCarToRobot(bForce, bSpecialEvent);
            if (ssRacer.Instance != null)
            {
                ssRacer.Instance.SetMonsterTrunkEnableState(false);
            }
            return;
        }

        // A forced call while possessing an NPC that is a transform car ends possession first,
        // then forwards the call and disables the monster trunk. Calls matching neither case
        // return without action.
        if (bForce && PossessData.bPossessNPC && PossessData.Self.bTransformCar)
        {
            StopPossess(true);
            ssPlayerVehicle.Instance.TransformCarToRobot(bForce, bSpecialEvent);
            if (ssRacer.Instance != null)
            {
                ssRacer.Instance.SetMonsterTrunkEnableState(false);
            }
            return;
        }
    }

    public override void TransformRobotToCar(bool bForce = false, bool isCrossfade = true)
    {
        // The only case handled: a forced call while possessing an NPC in robot form stops
        // possession, forwards to ssPlayerVehicle.Instance and re-enables the monster trunk.
        if (bForce && PossessData.bPossessNPC && PossessData.Self.bRobotForm)
        {
            StopPossess(true);
            ssPlayerVehicle.Instance.TransformRobotToCar(bForce, isCrossfade);
            if (ssRacer.Instance != null)
            {
                ssRacer.Instance.SetMonsterTrunkEnableState(true);
            }
            return;
        }
    }

    public void FireEnergyBomb(float radius)
    {
        // Colliders on Layer within radius of the vehicle are found, and only hits carrying
        // ssNPCVehicle are processed.
        Collider[] hits = Physics.OverlapSphere(selfTransform.position, radius, Layer);

        int count = hits.Length;
        for (int i = 0; i < count; ++i)
        {
            ssNPCVehicle TargetNPC = hits[i].transform.GetComponent<ssNPCVehicle>();

            if (TargetNPC != null)
            {
                bool bCanBePossessed = TargetNPC.CanBePossessed();

                // An NPC that cannot be possessed is always destroyed; one that can be possessed
                // is destroyed only while the player is not jumping. Score uses the current
                // forward speed.
                if (bCanBePossessed == false || (bCanBePossessed == true && IsJumping == false))
                {
                    TargetNPC.DestroyNPCCar(2, false, true, DestroyType.EDT_ENERGY_BOMB);
                    ssScoreMgr.Instance.AddScore(Protocol.ScoreType.ScoreType_EnergyBomb, Velocity.z, TargetNPC.transform.position);
                }
            }
        }
    }

    public void InitClearNearNpcCar()
    {
        ClearEffectTemplate = playerBaseCfg.ItemTimeReachedEffectTemplate;
        ClearRadius = playerBaseCfg.ItemTimeReachedClearRadius;
        // The effect socket is the child named "Mesh", or the vehicle itself when there is no such
        // child.
        ClearSocket = selfTransform.Find("Mesh");
        if (ClearSocket == null)
        {
            ClearSocket = selfTransform;
        }

        if (ClearEffectInst == null)
        {
            // The effect instance is created once, parented to the socket and kept hidden until
            // shown.
            ClearEffectInst = ssGameWorld.Clone(ClearEffectTemplate, ClearSocket);
            ClearEffectInst.SetActiveRecursively(false);
        }
    }

    void _HideClearNearNpcCarEffect()
    {
        ClearEffectInst.SetActiveRecursively(false);
    }

    void _ShowClearNearNpcCarEffect()
    {
        if (ClearEffectInst == null)
        {
            // The instance is created lazily here as well, so showing the effect works even if
            // InitClearNearNpcCar has not run.
            ClearEffectInst = ssGameWorld.Clone(ClearEffectTemplate, ClearSocket);
        }

        ClearEffectInst.SetActiveRecursively(true);
        // Invoke hides the effect after 0.5 s by method name string, so renaming
        // _HideClearNearNpcCarEffect stops the hide from running.
        Invoke("_HideClearNearNpcCarEffect", 0.5f);
    }

    public void ClearNearNpcCar(float _radio = 1f)
    {
        // Before the real game start or in the tutorial, nothing happens: no effect, no cooldown
        // change, no clearing.
        if (!realStartGame || ssGame.bTutorial)
        {
            return;
        }

        _ShowClearNearNpcCarEffect();

        BufferMgr.StopComboCoolDown();

        // The radius is ClearRadius scaled by _radio; for example 20 with _radio 0.5 clears within
        // 10.
        Collider[] hits = Physics.OverlapSphere(selfTransform.position, ClearRadius * _radio, Layer);
        int count = hits.Length;
        int DestroyNpcNum = 0;
        for (int i = 0; i < count; ++i)
        {
            ssNPCVehicle TargetNPC = hits[i].transform.GetComponent<ssNPCVehicle>();

            if (TargetNPC != null)
            {
                bool canBePossessed = TargetNPC.CanBePossessed();
                bool bspeedupCutNpcCar = TargetNPC is ssSpeedUpOnCutNpcVehicle;

                // NPCs that can be possessed and ssSpeedUpOnCutNpcVehicle instances are spared.
                // Every other NPC in range is destroyed, scored, counted and passed to onCollide.
                if (!canBePossessed && !bspeedupCutNpcCar)
                {
                    TargetNPC.DestroyNPCCar(2, false, true, DestroyType.EDT_CLEARNPC);
                    ssScoreMgr.Instance.AddScore(Protocol.ScoreType.ScoreType_ClearNPC, Velocity.z, TargetNPC.transform.position);
                    DestroyNpcNum += 1;
                    if (onCollide != null)
                    {
                        onCollide(TargetNPC);
                    }
                }
            }
        }

        // The number of destroyed NPCs is recorded, and 0 is recorded when none was in range.
        GameDataStaticMgr.AddItemEffectInfo(EBufferType.EBT_ITEMTIME_REACHED, 0, DestroyNpcNum, 0, 0);
    }

    void InfoUpdate()
    {
        // Each frame the distance travelled (speed times deltaTime) goes into one bucket, checked
        // in order: boss-excluded mileage, award level, drift, then normal mileage.
        if (ssBossManager.Instance.ExcludeMileage())
        {
            BossMileage += Velocity.z * Time.deltaTime;
        }
        else if (InAwardLevelStatus &&
            AwardLevelMgr.eCurState == AWARDLEVELSTATE.InAwardLevelScene)
        {
            AwardMileage += Velocity.z * Time.deltaTime;
            GameDataStaticMgr.AwardMileage += Velocity.z * Time.deltaTime;

            // Award stage time accumulates in milliseconds.
            GameDataStaticMgr.fTotalAwardStageTime += Time.deltaTime * 1000;

            // In the award level the score timer is only reset; no mileage score is added.
            if (Time.time - lastMileageScoreUpdateTime > scoreUpdateInterval)
            {
                lastMileageScoreUpdateTime = Time.time;
            }
        }
        else if (DriftStatus)
        {
            float DriftLength = Velocity.z * Time.deltaTime;

            GameDataStaticMgr.TotalDriftLength += DriftLength;
            CurrentDriftLenth += DriftLength;

            if (Time.time - lastMileageScoreUpdateTime > scoreUpdateInterval)
            {
                lastMileageScoreUpdateTime = Time.time;
                // Drift score is sent at most once per scoreUpdateInterval, carrying the running
                // total drift length.
                scoreMgr.AddScore(Protocol.ScoreType.ScoreType_DriftMileage, GameDataStaticMgr.TotalDriftLength, ssUtil.ZeroVect);
            }
        }
        else
        {
            // While the gas-station animation is being skipped, no mileage accumulates, but the
            // score timer below still runs.
            if (!ssGameWorld.Instance.bIsInSkipGasStationAnim)
            {
                TotalMileage += Velocity.z * Time.deltaTime;
                CurGasStationMileage += Velocity.z * Time.deltaTime;
            }

            if (Time.time - lastMileageScoreUpdateTime > scoreUpdateInterval)
            {
                lastMileageScoreUpdateTime = Time.time;

                // In DF boss mode, the mileage score uses the world's fCurDistance instead of
                // TotalMileage.
                if (ssGameWorld.Instance.IsInDFBossMode)
                {
                    scoreMgr.AddScore(Protocol.ScoreType.ScoreType_Mileage, ssGameWorld.Instance.fCurDistance, ssUtil.ZeroVect);
                }
                else
                {
                    scoreMgr.AddScore(Protocol.ScoreType.ScoreType_Mileage, TotalMileage, ssUtil.ZeroVect);
                }
            }
        }

        // MaxMileage never decreases, and that maximum is what GameDataStaticMgr.TotalMileage
        // publishes.
        MaxMileage = Mathf.Max(TotalMileage, MaxMileage);
        GameDataStaticMgr.TotalMileage = MaxMileage;

        // Inside a no-jump zone, jumping is disabled on every frame; OnRootMotionEnd is one place
        // that sets it back.
        if (trackMgr.IsNoJumpZone(Position.z))
        {
            EnableJump = false;

            if (!HNoJumpFinished && ssHelpManager.HelpRootCom)
            {
                // The help pause is retried each frame until HelpPause returns true, after which
                // it is not shown again.
                HNoJumpFinished = ssHelpManager.HelpRootCom.HelpPause("NoJump");
            }

            busHins.IsNoJump = true;
            busHins.ClearData();
        }


    }

    public override void OnCutIn(Vector3 position, ChaLevelType eChaLevel = ChaLevelType.None)
    {
        base.OnCutIn(position, eChaLevel);

        if (EnableCha)
        {
            ssNPCVehicle.PlayPassingRandomSound();
            // The mini-boost buffer receives the cha level as a float parameter, converted through
            // its int value.
            BufferMgr.ActiveBuffer(EBufferType.EBT_MINIBOOST, this, position, true, false, -1f, false, (float)(int)eChaLevel, EBufferTriggerType.Normal);
        }
    }

    protected override void CheckSideCollisionEffect(RaycastHit HitInfo)
    {
        base.CheckSideCollisionEffect(HitInfo);

        if (gameObject.active && HitInfo.transform.CompareTag("NPCVehicle"))
        {
            //we only concern space coordinate
            HitInfo.normal = gameWorld.Compass.InverseTransformDirection(HitInfo.normal);
            // The hit normal is converted into the compass's local space before GetCollisionDir
            // classifies it.
            Direction direction = GetCollisionDir(HitInfo);

            if (direction == Direction.Left)
            {
                ActiveSideCollisionEffect(LeftCollisionSocket);
                PlayVehicleSound(VehicleSoundType.sidecollision);
            }
            else if (direction == Direction.Right)
            {
                ActiveSideCollisionEffect(RightCollisionSocket);
                PlayVehicleSound(VehicleSoundType.sidecollision);
            }
            else
            {
                // A front or back hit ends any side scrape before the particle is placed.
                StopSideCollisionEffect();
                if (direction == Direction.Front)
                {
                    frontBackColParticle.transform.localPosition = frontBackCollisionEffectPos;
                    // The burst, sound, stats and station penalties only start when the particle
                    // is not already playing, so continuous contact does not retrigger them each
                    // frame.
                    if (!frontBackColParticle.isPlaying)
                    {
                        frontBackColParticle.Play();
                        PlayVehicleSound(VehicleSoundType.skidSound, false);
                        PlayFrontCollision();
                        GameDataStaticMgr.AddFrontCollisionEvent();

                        // In station mode, before the station end condition, a front hit also
                        // loses No2 and red rubies.
                        if (ssGameWorld.Instance.IsInStationMode && !ssGameWorld.Instance.EndByStationCondition)
                        {
                            LostNo2InStationMode();
                            LostStationRedRubyNum();
                        }
                    }
                }
                else if (direction == Direction.Back)
                {
                    // A back hit places the particle at the mirrored offset and skips the
                    // front-collision stats.
                    frontBackColParticle.transform.localPosition = -frontBackCollisionEffectPos;
                    if (!frontBackColParticle.isPlaying)
                    {
                        frontBackColParticle.Play();
                        PlayVehicleSound(VehicleSoundType.skidSound, false);
                        PlayFrontCollision();
                    }
                }
            }
        }
        else
        {
            // Any hit that is not an NPC vehicle ends an active side scrape with a delayed stop.
            if (mBeStartSideCollisionEffect)
            {
                StopSideCollisionEffect();
            }
        }
    }

    protected virtual void PlayFrontCollision()
    {
        PlayVehicleSound(VehicleSoundType.frontCollision, false, 1f, true);
    }

    protected override void ActiveSideCollisionEffect(GameObject socket)
    {
        // While a scrape is active, further calls do nothing, so the effect is not reparented or
        // the sound restarted.
        if (mBeStartSideCollisionEffect)
        {
            return;
        }

        base.ActiveSideCollisionEffect(socket);

        // The effect is reparented to the left or right socket and zeroed so it sits exactly on
        // that socket.
        SideCollisionEffect.transform.parent = socket.transform;
        SideCollisionEffect.transform.localPosition = ssUtil.ZeroVect;
        SideCollisionEffect.transform.localRotation = ssUtil.IdentityQuat;
        SideCollisionEffect.SetActiveRecursively(true);

        mBeStartSideCollisionEffect = true;
        // A pending delayed stop is cancelled so CheckRealStopSideCollisionEffect will not hide
        // this new scrape.
        bInDelayStopSideEffectState = false;

        PlayVehicleSound(VehicleSoundType.sidecollision, false);
        PlayAnimation("PlayerCar_ScratchShake", 1f);
    }

    protected override void StopSideCollisionEffect(bool ForceStop = false)
    {
        // Unless forced, the stop only runs when a scrape is active.
        if (!ForceStop && !mBeStartSideCollisionEffect)
        {
            return;
        }

        base.StopSideCollisionEffect(ForceStop);

        mBeStartSideCollisionEffect = false;

        // A forced stop hides the effect and its sound at once. Otherwise the effect is only
        // detached and the time is stored, so it lingers until CheckRealStopSideCollisionEffect
        // hides it.
        if (ForceStop)
        {
            SideCollisionEffect.transform.parent = null;
            SideCollisionEffect.SetActiveRecursively(false);
            StopVehicleSound(VehicleSoundType.sidecollision);
        }
        else
        {
            bInDelayStopSideEffectState = true;
            SideCollisionEffect.transform.parent = null;
            StopSideEffectTime = Time.realtimeSinceStartup;
        }

        StopAnimation("PlayerCar_ScratchShake");

        Transform meshTransform = MeshWithAnimObject.transform;

        // The mesh transform is zeroed after the scratch-shake animation stops, clearing any
        // offset the animation left.
        meshTransform.localPosition = ssUtil.ZeroVect;
        meshTransform.localEulerAngles = ssUtil.ZeroVect;
    }

    private void CheckRealStopSideCollisionEffect()
    {
        // Real time is used, so the delay is unaffected by Time.timeScale; nothing is hidden until
        // maxSideEffectDelayTime has passed since the stop.
        if (!bInDelayStopSideEffectState || (Time.realtimeSinceStartup - StopSideEffectTime) < maxSideEffectDelayTime)
        {
            return;
        }

        bInDelayStopSideEffectState = false;
        SideCollisionEffect.transform.parent = null;
        SideCollisionEffect.SetActiveRecursively(false);
        StopVehicleSound(VehicleSoundType.sidecollision);
    }

    protected override bool ProcessFrontCollision(ssVehicle OtherVehicle, Vector3 hitNormal, bool bothNPC, ref bool bDestroyNPCVehicle, ref bool canBreakCombo)
    {
        // The method returns true only in the bounce branch. A drifting other vehicle leaves both
        // ref flags as the caller passed them.
        bool normalCase = false;

        if (!OtherVehicle.DriftStatus)//漂移中自己与敌车擦身而过
        {
            PresentNPC presentNPC = OtherVehicle as PresentNPC;
            // A PresentNPC is always destroyed without breaking the combo, and no bounce is
            // applied.
            if (presentNPC != null)
            {
                bDestroyNPCVehicle = true;
                canBreakCombo = false;
            }
            else if (CanUseEnergyProtected())
            {
                // When energy protection is available, it is consumed instead of bouncing, and the
                // NPC is destroyed without breaking the combo.
                UseEnergyEnergyProtected();
                bDestroyNPCVehicle = true;
                canBreakCombo = false;
            }
            else
            {
                normalCase = true;
                bDestroyNPCVehicle = false;
                canBreakCombo = true;
                //extra
                FloatCrypto factor = new FloatCrypto(1.0f);
                // Relay mode scales every bounce term below to 10%.
                if (ssGameWorld.Instance && ssGameWorld.Instance.IsInRelayMode)
                {
                    factor.Value = 0.1f;
                }

                // The impulse is the hit normal times this vehicle's full speed, Bounciness and
                // factor. Its x and y parts are added to this vehicle and the whole is subtracted
                // from the other.
                Vector3 impluse = hitNormal * Velocity.magnitude * Bounciness * factor.Value;

                float reflectBounciness = OtherVehicle.Mass * Bounciness * factor.Value;
                float oldSpeed = Velocity.z;
                float newspeed = CaculateVelocity(Velocity.z, Mass, OtherVehicle.Velocity.z, reflectBounciness);
                // The new forward speed is clamped between CollisionSpeed and 110% of MaxSpeed.
                Velocity.z = Mathf.Clamp(newspeed, CollisionSpeed, MaxSpeed * 1.1f);
                Velocity.x += impluse.x;

                // The debuff is the old-to-new speed ratio in thousandths; a drop from 200 to 100
                // records 2000. Min and max are tracked across collisions.
                int debuffSpeed = (int)(oldSpeed / Velocity.z * 1000);
                if (GameDataStaticMgr.iSpeedDebuffMax < debuffSpeed)
                {
                    GameDataStaticMgr.iSpeedDebuffMax = debuffSpeed;
                }

                if (GameDataStaticMgr.iSpeedDebuffMin > debuffSpeed)
                {
                    GameDataStaticMgr.iSpeedDebuffMin = debuffSpeed;
                }

                // The vertical impulse is skipped while inclined, so a slope is not disturbed.
                if (!_InInclineState)
                {
                    Velocity.y += impluse.y;
                }

                //extra reset
                RestCollisionStayTime = MaxCollisionStayTime * Mathf.Clamp01(OtherVehicle.Mass / Mass * Bounciness * factor.Value);
                CollisionStayStartTime = Time.time;

                OtherVehicle.SetVelocity(OtherVehicle.GetVelocity() - impluse);

                BufferMgr.DeActiveBuffer(EBufferType.EBT_WINDACCEL);


                // In collision-lose-gas mode, or in robot form, the NPC is destroyed even after a
                // bounce.
                if (ssGameWorld.EnableCollisionLoseGas)
                {
                    bDestroyNPCVehicle = true;
                    CollisionLoseGas();
                }

                if (bRobotForm)
                {
                    bDestroyNPCVehicle = true;
                }
            }
        }

        if (canBreakCombo)
        {
            //shake
            if (Mathf.Abs(meshWithAnimTrans.eulerAngles.x) < BossBattleHpRatioInOne)
            {
                // Power is min(1, |speed|/350) raised to 0.3; for example speed 175 gives 0.5^0.3,
                // about 0.81. Each vehicle shakes only if its flag allows it.
                float Power = Mathf.Min(1f, Mathf.Abs(Velocity.z / 350f));
                Power = Mathf.Pow(Power, 0.3f);

                if (EnableCollsionShake)
                {
                    PlayAnimation("PlayerCar_CollsionShake", Power);
                }

                if (OtherVehicle.EnableCollsionShake)
                {
                    OtherVehicle.PlayAnimation("PlayerCar_CollsionShake", Power);
                }
            }
        }

        return normalCase;
    }



    public void AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT EventType, float detalTime = 0)
    {
        // Energy is only gained while bCanGetTransformEnergy holds, which includes being in car
        // form.
        if (!bCanGetTransformEnergy)
        {
            return;
        }

        float energyAdd = 0;


        Protocol.StartGameData startGameData = ssPlayerInfo.Instance.StartGameDataParam;
        if (startGameData != null && startGameData.bHasTCarParam == 1)
        {
            Protocol.TCarGameParam param = startGameData.stTCarGameParam;
            // dwTriggerEnergy is both the cap and the amount that counts as full.
            float max = param.stEnergyParam.dwTriggerEnergy;

            switch (EventType)
            {
                case Protocol.ENMTRANSFORMENERGYEVENT.ENMBEATNPCEVENT:
                    {
                        energyAdd = param.stEnergyParam.dwComboType;
                    }
                    break;
                case Protocol.ENMTRANSFORMENERGYEVENT.ENMDESTROYPROPEVENT:
                    {
                        energyAdd = param.stEnergyParam.dwDestroyType;
                    }
                    break;
                case Protocol.ENMTRANSFORMENERGYEVENT.ENMPICKGOLDEVENT:
                    {
                        energyAdd = param.stEnergyParam.dwPickGoldType;
                    }
                    break;
                case Protocol.ENMTRANSFORMENERGYEVENT.ENMTIMEEVENT:
                    {
                        // The time event adds dwAccumulateRate per second of detalTime; unknown
                        // event types add 0.
                        energyAdd = param.stEnergyParam.dwAccumulateRate * detalTime;
                    }
                    break;
                default:
                    break;
            }

            // dwTCarEnergySpeed is a bonus in thousandths: 200 turns a gain of 10 into 12.
            energyAdd += energyAdd * startGameData.stVehicleParam.dwTCarEnergySpeed * 0.001f;//dwTCarEnergySpeed
            float oldValue = TransformEnergy;
            TransformEnergy += energyAdd;
            TransformEnergy = Mathf.Clamp(TransformEnergy, 0, max);

            // The change is reported after clamping, so a gain at the cap reports 0.
            GameDataStaticMgr.AddTransformEnergyEvent(EventType, TransformEnergy - oldValue);

            if (energyBarTCar != null)
            {
                energyBarTCar.SetBarPos(TransformEnergy / max);
            }

            // Full is set by exact equality, which the clamp produces whenever the cap is reached.
            if (TransformEnergy == max)
            {
                bFullTransformEnergy = true;
            }
        }
    }

    //doing transform
    public virtual bool bCanConsumeTransformEnergy
    {
        get
        {
            //not in riding boss && not inthe status of possessing
            if (bRobotForm && !bInSpecialEvent.Value && !PossessData.bPossessNPC && !FlyStatus && !AwardLevelMgr.bInAwardLevelState && !ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_TCarCloneBeast))
            {
                return true;
            }

            return false;
        }
    }

    public void ConsumeTransformEnergy()
    {
        if (!bRobotForm)
        {
            return;
        }

        // Total robot time is counted every frame in robot form; blocked frames are also counted
        // as no-consume time.
        float deltaTime = Time.deltaTime;
        GameDataStaticMgr.AddTransformTotalTime(deltaTime);

        if (!bCanConsumeTransformEnergy)
        {
            GameDataStaticMgr.AddTransformNoConsumeTime(deltaTime);
            return;
        }

        if (bTransformCar && ssGameWorld.EnableTransformEnergy && bCanConsumeTransformEnergy)
        {
            bFullTransformEnergy = false;

            Protocol.StartGameData startGameData = ssPlayerInfo.Instance.StartGameDataParam;
            if (startGameData != null && startGameData.bHasTCarParam == 1)
            {
                Protocol.TCarGameParam param = startGameData.stTCarGameParam;
                float max = param.stEnergyParam.dwTriggerEnergy;
                float maxTime = (float)startGameData.stVehicleParam.dwTCarLastTime * 0.001f;
                // The drain rate is set so a full meter lasts dwTCarLastTime milliseconds: max 100
                // over 10000 ms at deltaTime 0.02 removes 0.2 per frame.
                float deducted = max * (deltaTime / maxTime);

                float oldValue = TransformEnergy;
                TransformEnergy -= deducted;
                TransformEnergy = Mathf.Clamp(TransformEnergy, 0, max);

                GameDataStaticMgr.ConsumeTransformEnergy(oldValue - TransformEnergy);

                GameDataStaticMgr.AddTransformRealTime(deltaTime);

                if (energyBarTCar != null)
                {
                    energyBarTCar.SetBarPos(TransformEnergy / max);
                }

                // When the meter reaches zero, TransformRobotToCar(false) is called and the bar's
                // empty effect is shown.
                if (TransformEnergy == 0)
                {
                    //force transform car
                    TransformRobotToCar(false);

                    if (energyBarTCar != null)
                    {
                        energyBarTCar.ShowEmptyEffect();
                    }
                }
            }
        }
    }

    public float MaxTransformEnergy
    {
        get
        {
            // The property returns 0 when there is no transform-car config.
            float max = 0;

            Protocol.StartGameData startGameData = ssPlayerInfo.Instance.StartGameDataParam;
            if (startGameData != null && startGameData.bHasTCarParam == 1)
            {
                Protocol.TCarGameParam param = startGameData.stTCarGameParam;
                max = param.stEnergyParam.dwTriggerEnergy;
            }

            return max;
        }
    }

    public void UpdateTCarEnergyBarPos()
    {
        if (energyBarTCar != null)
        {
            energyBarTCar.SetBarPos(TransformEnergy / MaxTransformEnergy);
        }
    }

    public void TransformSpecialEvent(bool bEnter)
    {
        // bTransformInSpecialEvent records whether entering the event caused robot form, so
        // leaving it only forces a change back to car in that case.
        bInSpecialEvent.Value = bEnter;

        if (bEnter)
        {
            if (!bRobotForm)
            {
                bTransformInSpecialEvent.Value = true;
                TransformCarToRobot(false, true);
            }
            else
            {
                bTransformInSpecialEvent.Value = false;
            }
        }
        else
        {
            if (bTransformInSpecialEvent.Value)
            {
                TransformRobotToCar(true);
            }

            bTransformInSpecialEvent.Value = false;
        }
    }

    // transformation
    public float TransformEnergy
    {
        get
        {
            // The value is stored in _TransformEnergy and read and written through its Value.
            return _TransformEnergy.Value;
        }
        set
        {
            _TransformEnergy.Value = value;
        }
    }

    public bool bFullTransformEnergy
    {
        get
        {
            return _bFullTransformEnergy.Value;
        }
        set
        {
            // The setter mirrors the flag into energyBarTCar.EnergyFull, assigning it only when
            // the value differs.
            _bFullTransformEnergy.Value = value;

            if (energyBarTCar && energyBarTCar.EnergyFull != value)
            {
                energyBarTCar.EnergyFull = value;
            }
        }
    }

    public bool bCanGetTransformEnergy
    {
        get
        {
            bool ret = false;

            // Energy is only gained in car form outside consumption, special events, possession
            // and the gas-station skip, and only after acceleration has begun while scoring is
            // enabled and the game is not over.
            if (!ssScoreMgr.Instance.EnableScoreAndCoin || ssGameWorld.IsGameOver ||    //disable transform energy
                bCanConsumeTransformEnergy || !bBeginAccel || bInSpecialEvent.Value || PossessData.bPossessNPC || bRobotForm || ssGameWorld.Instance.bIsInSkipGasStationAnim)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }

            return ret;
        }
    }


    public void Debug_AddFullTransformEnergy()
    {
    }

    public ssTransformVehicle TransformInstance
    {
        get
        {
            // The cast is cached once it succeeds. The property stays null unless bTransformCar is
            // set and the object is an ssTransformVehicle, and it retries on each get while null.
            if (_pTransformInstance == null && bTransformCar)
            {
                _pTransformInstance = this as ssTransformVehicle;
            }

            return _pTransformInstance;
        }
    }
}
