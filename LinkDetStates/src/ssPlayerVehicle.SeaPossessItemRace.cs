/*
 * Handles the player car's side of collisions, fuel warnings, lateral movement, train riding, sea
 * mode, relay and possession hand-overs, and item-race input. State passes between car objects by
 * copying speed, fuel and mileage into the next car before gameWorld.SetPlayerVehicle makes it the
 * active one; ChangeToFighter, RestoreToVehicle, TryToPossess and StopPossess all follow this
 * pattern. Sea mode is entered and left through coroutines on gameWorld that wait on IsJumping, so
 * the boat shape, the wider cut-test box and isInSeaMode change only at set points of the jump. A
 * possession starts on the own car in TryToPossess. After that, the truck's UpdatePossessState
 * ends it through StopPossess. Damage on theme tracks goes through immunity, protection and
 * cooldown checks before RealApplyDamageImpl plays the effects listed in the display parameters
 * and calls the base implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public partial class ssPlayerVehicle : ssVehicle
{
    #region TrafficCollisionEffect

    /// <summary>
    /// The enum value indexes trafficCollisionEffect, and an index out of range or an empty slot
    /// does nothing. The effect is switched on, its child "Particle System" emits _dropNum
    /// particles, and a 3-second hide timer starts. Each call starts its own timer, so a timer from
    /// an earlier call can hide an effect that was played again since then.
    /// </summary>
    public void PlayTrafficCollisionEffct(TrafficCollisionEffectType _type, int _dropNum)
    {
        if (trafficCollisionEffect != null)
        {
            int index = (int)_type;
            if (index >= 0 && index < trafficCollisionEffect.Length)
            {
                GameObject eff = trafficCollisionEffect[index];
                if (eff)
                {
                    eff.SetActiveRecursively(true);
                    Transform particleTrans = eff.transform.FindChild("Particle System");
                    if (particleTrans)
                    {
                        ParticleSystem particle = particleTrans.GetComponent<ParticleSystem>();
                        if (particle)
                        {
                            particle.Emit(_dropNum);
                        }
                    }

                    // The hide coroutine runs on the game world's host, not on this vehicle.
                    ssGameWorld.Instance.StartCoroutine(HideTrafficCollisionEffct(eff));
                }
            }
        }
    }

    /// <summary>
    /// Ends at once when given no object. Otherwise it waits 3 seconds and deactivates the effect
    /// and its children.
    /// </summary>
    IEnumerator HideTrafficCollisionEffct(GameObject _eff)
    {
        if (_eff)
        {
            yield return new WaitForSeconds(3f);

            _eff.SetActiveRecursively(false);
        }
    }

    #endregion

    public void PlayerVehicleFrontHit()
    {
        frontBackColParticle.Play();

        #region recoil animation
            // Shake strength comes from forward speed at impact, capped at 350. For example,
            // Velocity.z 175 gives 0.5, and 0.5^0.3 ≈ 0.81; any speed of 350 or more gives 1.
            float power = Mathf.Min(1f, Mathf.Abs((float)Velocity.z / 350f));
            power = Mathf.Pow(power, 0.3f);
            PlayAnimation("PlayerCar_CollsionShake", power, 1f);
        #endregion
            // Halving comes after the animation call, so the shake reflects the speed before the
            // hit slows the car.
            Velocity.z *= 0.5f;            
    }

    public void StopPlayerVehicleFrontHit()
    {
        if (frontBackColParticle != null)
        {
            frontBackColParticle.Stop();
        }
    }

    /// <summary>
    /// The three values are static, so one call affects every player vehicle. Resetting the
    /// threshold to 0 makes the next UpdateNoOilWarning work it out again from the new ratio, and
    /// resetting the timer to 0 lets the first warning show at once.
    /// </summary>
    public static void SetNoGasWarningRatio(float _warningRatio)
    {
        noGasWarningRatio.Value = _warningRatio;
        noGasWarningValue.Value = 0;
        noGasWarningTimer.Value = 0;
    }

    private void UpdateNoOilWarning()
    {
        // Runs only while the timeline is in PLAY and a positive ratio has been set.
        if (ssGameWorld.Instance && ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.PLAY && noGasWarningRatio.Value > 0)
        {
            if (noGasWarningValue.Value > 0)
            {
                // Example: capacity 100 and ratio 0.2 give a threshold of 20. While Gas stays at
                // or below 20, the timer counts down and the warning repeats every
                // noOilWarningFrequency seconds.
                if (Gas <= noGasWarningValue.Value)
                {
                    if (noGasWarningTimer.Value > 0)
                    {
                        noGasWarningTimer.Value -= Time.deltaTime;
                    }

                    if (noGasWarningTimer.Value <= 0)
                    {
                        noGasWarningTimer.Value = noOilWarningFrequency;

                        if (MenuComponent<MenuInGame>.HasInstance)
                        {
                            MenuComponent<MenuInGame>.Instance.ShowPlayerHitedEffect(true);
                        }
                    }
                }
                else
                {
                    // Refuelling above the threshold clears the timer, so the next drop warns at
                    // once.
                    noGasWarningTimer.Value = 0;
                }
            }
            else
            {
                // The first frame after a reset only works out the threshold and shows no warning.
                // If capacity times ratio is 0, this branch runs again every frame and no warning
                // is shown.
                noGasWarningValue.Value = MaxFuelTankCapacity * noGasWarningRatio.Value;
            }
        }
    }   

    /// <summary>
    /// Returns this frame's lateral speed, worked out in a different way for each surface. Ice and
    /// sea give 0 when there is no functionTileEffect, and an unknown type logs an error and gives
    /// 0. Every result is then clamped to ±ChangeSubTrackMaxSpeed.
    /// </summary>
    protected override float HorizontalMove()
    {
        int subTrackSign = 0;
        float fDeltaX = 0.0f;
        switch (horizontalMoveType)
        {
            case HorizontalMoveType.EHMT_Normal:
                subTrackSign = TargetSubTrack - CurrentSubTrack;
                // Reduces the lane difference to -1, 0 or 1, and the guard avoids dividing by
                // zero. For example, target 3 and current 1 give 2 / 2 = 1, which moves right.
                subTrackSign /= subTrackSign != 0 ? Mathf.Abs(subTrackSign) : 1;
                {
                    float speedRatio = 0;
                    // A positive mCrazyCrossSpeed overrides the normal lane-change speed curve.
                    if (mCrazyCrossSpeed > 0)
                    {
                        speedRatio = mCrazyCrossSpeed;
                    }
                    else
                    {
                        speedRatio = Mathf.Lerp(ChangeSubTrackMinSpeed, ChangeSubTrackMaxSpeed, GetChangeSubTrackSpeedRatio());
                    }

                    fDeltaX = subTrackSign * speedRatio;
                }
                break;
            case HorizontalMoveType.EHMT_Ice:
            {
                if (functionTileEffect)
                {
                    // Sign of the current lateral velocity. The tile's AcceX is applied along this
                    // slide direction, and a car with no lateral velocity gets none.
                    subTrackSign = Velocity.x == 0 ? 0 : Velocity.x > 0 ? 1 : -1;
                    // Steering input adds a fixed acceleration. Left takes priority when both
                    // flags are set.
                    float dirX = bWant2TurnLeft ? -horizontalAccConfig.Value : bWant2TurnRight ? horizontalAccConfig.Value : 0;
                    float accX = dirX + subTrackSign * functionTileEffect.AcceX;
                    // Integrates the acceleration onto the existing lateral velocity, so the car
                    // keeps sliding after the input stops.
                    fDeltaX = (float)Velocity.x + accX * Time.deltaTime;
                    // Dead zone: very small drifts snap to zero so the car can stop sliding.
                    if (Mathf.Abs(fDeltaX) < 0.05f)
                    {
                        fDeltaX = 0;
                    }
                }
            }
                break;
            case HorizontalMoveType.EHMT_Sea:
            {
                if (functionTileEffect)
                {
                    subTrackSign = Velocity.x == 0 ? 0 : Velocity.x > 0 ? 1 : -1;
                    float mainForce = subTrackSign * functionTileEffect.AcceX;
                    // Drift follows the heading. For example, Velocity.z 100 and Yaw 10° give 1.2
                    // × 100 × tan(10°) ≈ 21.2 before the tile force and the clamp.
                    fDeltaX = 1.2f * Velocity.z * Mathf.Tan(Yaw * Mathf.Deg2Rad) + mainForce * Time.deltaTime;
                    if (Mathf.Abs(fDeltaX) < 0.05f)
                    {
                        fDeltaX = 0;
                    }
                }
            }
                break;
            default:
                ssLogger.LogErrorFinalDistribution("[Theme Track]unknow horizontal move type");
                break;
        }

        // Lateral speed is capped on both sides.
        fDeltaX = Mathf.Clamp(fDeltaX, -ChangeSubTrackMaxSpeed, ChangeSubTrackMaxSpeed);

        return fDeltaX;
    }

    protected override void OnKnockWallDriftFinish()
    {
        ssGameWorld.Instance.PlayCameraAnim("Explosion_Shake", 0.2f);
    }

    #region ThemeTrack Damage

    /// <summary>
    /// Train damage is direct. It skips the immunity checks and the damage cooldown, and it still
    /// uses up any protection. Other types are blocked by nitro, a shield, the monster truck,
    /// disabled collision, ghost mode or an active possession. Only types listed in
    /// ThemeTrackDamageDisplayParam.paramDict do damage; others are dropped silently.
    /// </summary>
    public virtual void ThemeTrackApplyDamage(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        bool bDirectDamage = false;
        if (_bType == DamageType.THEME_TRACK_TRAIN )
        {
            bDirectDamage = true;
        }

        if (!bDirectDamage
            && ((bool)No2Mode
            || bHasShield
            || bHasMonsterTrunk
            || !EnableCollision
            || GhostMode || PossessData.bPossessNPC))
        {
            return;
        }

        // The anticollision buffer absorbs one non-direct hit and is removed. A train hit also
        // removes it but still goes through.
        if (BeProtectedState)
        {
            gameWorld.BufferMgr.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);

            if (!bDirectDamage)
            {
                return;
            }
        }
        else if (CanUseEnergyProtected()) //霹雳车能够抵消伤害
        {
            UseEnergyEnergyProtected();

            if (!bDirectDamage)
            {
                return;
            }
        }

        // This check follows the protection steps, so a hit during the cooldown still uses up an
        // anticollision buffer or energy protection.
        if (!bDirectDamage && irIsInDamageCd.Value)
        {
            return;
        }

        Dictionary<DisplayType, System.Object> _param = null;
        // Damage scales with forward speed. For example, _damage 0.1 at Velocity.z 200 applies 20.
        if (ThemeTrackDamageDisplayParam.paramDict.TryGetValue(_bType, out _param))
        {
            //---------------------------combo cha 机制新增伤害条件-----------------------
            ComboChaCollision = true;
            //---------------------------------------------------------------------------
            //以为Z轴速度方向是移动的方向,所以Velocity.z代表移动方向的速度
            RealApplyDamageImpl(Velocity.z * _damage, _damageTime, _killer, _killerOwner, _bType, _param);
        }
    }

    /// <summary>
    /// Plays the effects named by keys in _param, then calls the base damage. With a null _param
    /// nothing happens, including the base call.
    /// </summary>
    protected override void RealApplyDamageImpl(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType, Dictionary<DisplayType, object> _param )

    {
        if (_param != null)
        {
            object v = null;
            if (_param.ContainsKey(DisplayType.EDT_FrontCollisionEff))
            {
                frontBackColParticle.Play();
            }

            if (_param.ContainsKey(DisplayType.EDT_LockControl))
            {
                //先屏蔽左右移动.for MonsterTruck
                bOutOfControl =  true;
            }

            if (_param.TryGetValue(DisplayType.EDT_CameraShake, out v))
            {
                // A camera shake value that is not a string is ignored.
                string anim = v as string;
                if (anim != null && ssGameWorld.Instance)
                {
                    ssGameWorld.Instance.PlayCameraAnim(anim, 1f);
                }
            }

            // Any active turbo buffer has its effects stopped when damage lands.
            if ((bool)BufferMgr)
            {
                BufferItem magnetItem = BufferMgr.GetBufferItem(EBufferType.EBT_TURBO);
                if (magnetItem != null && magnetItem.Active)
                {
                    magnetItem.StopEffects();
                }
            }

            base.RealApplyDamageImpl(_damage, _damageTime, _killer, _killerOwner, _bType, _param);
        }
    }

    protected override void irResetDamageCd()
    {
        // Cleared before the base reset, so steering comes back together with the end of the
        // cooldown.
        bOutOfControl = false; //恢复左右左右移动

        base.irResetDamageCd();
    }

    #endregion

    #region attributes

    /// <summary>
    /// The tire track, lightning hit effect and extra buffer items all come from the player base
    /// config.
    /// </summary>
    protected override GameObject TireTrackTemplate
    {
        get
        {
            return playerBaseCfg.tireTrack;
        }
    }

    protected override GameObject HitByLightningEffTemplate
    {
        get
        {
            return playerBaseCfg.hitByLightningEff;
        }
    }

    public override BufferItem[] GetDynamicBufferItemArray()
    {
        return playerBaseCfg.extraBufferItemArray;
    }

    #endregion

    #region on Train state

    public bool IsOnTrain
    {
        get
        {
            return isOnTrain.Value;
        }
        // Every change refreshes the energy skill icon, because that icon depends on whether the
        // car is riding a train.
        set
        {
            isOnTrain.Value = value;

            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.UpdateEnergySKillIcon();
            }
        }
    }

    private void TestOnTrain()
    {
        if (IsOnTrain)
        {
            // Probes 2 units straight down. When no train is found, the car leaves the train state
            // and goes into the jump state so it falls.
            Vector3 _dire = new Vector3(0f, -2f, 0f);
            if (SweepTestWithTrain(_dire, null) == null)
            {
                IsOnTrain = false;
                if (!IsJumping)
                {
                    IsJumping = true;//从火车顶上掉下来
                }
            }
        }
    }

    /// <summary>
    /// Sweeps collider 0 along _dire against the EnemyMecha group and returns the first active hit
    /// that is an ssNpcTrain other than _ignoreTrain, or null. Results are read from the shared
    /// CollisionEngine.QueryResult buffer, so they must be used before another sweep runs.
    /// </summary>
    public ssNpcTrain SweepTestWithTrain(Vector3 _dire, ssNpcTrain _ignoreTrain)
    {
        int iHits = SweepCollider(0, ref _dire, CollisionBehaviour.EColliderGroup.EnemyMecha, false);
        if (iHits > 0)
        {
            CollisionEngine.FHitObject[] results = CollisionEngine.QueryResult;
            for (int k = 0; k < iHits; ++k)
            {
                CollisionEngine.FHitObject tempResult = results[k];
                CollisionBehaviour hitTarget = CollisionEngine.GetColliderOwner<CollisionBehaviour>(tempResult.Index);

                if (hitTarget != null && hitTarget.CachedGO.active && hitTarget != _ignoreTrain && hitTarget is ssNpcTrain)
                {
                    return hitTarget as ssNpcTrain;
                }
            }
        }

        return null;
    }
    #endregion

    #region seaMode

    public bool IsInSeaMode
    {
        get
        {
            return isInSeaMode.Value;
        }
    }

    /// <summary>
    /// Unity runs the coroutine up to its first yield inside StartCoroutine, so sea mode is already
    /// flagged and effects are cleared before TransformRobotToCar runs.
    /// </summary>
    public void EnterSeaMode()
    {
        gameWorld.StartCoroutine(RealEnterSeaMode());

        if (Instance != null)
        {
            Instance.TransformRobotToCar(true, true);
        }
    }

    /// <summary>
    /// The steps after the first wait act on the static Instance, not on this object.
    /// </summary>
    IEnumerator RealEnterSeaMode()
    {
        isInSeaMode.Value = true;

        List<EBufferType> excludedType = null;

        // With an empty tank, the big boost survives the effect clearing.
        if (Gas <= 0f)
        {
            List<EBufferType> lst = new List<EBufferType>();
            lst.Add(EBufferType.EBT_BIGBOOST);
            excludedType = lst;
        }

        ClearAllEffect(excludedType);

        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.SetHasteFlyEnableState(false);
            ssRacer.Instance.SetMonsterTrunkEnableState(false);
            ssRacer.Instance.CheckWarGodAngryEnableState();
        }

        if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerMonsterTruck))
        {
            ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_RacerMonsterTruck);
        }

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.UpdateEnergySKillIcon();
        }

        // Waits until the animated mesh's local offset is back at zero before the jump into the
        // water.
        while (meshWithAnimTrans.localPosition != Vector3.zero)
        {
            yield return null;
        }

        if (Instance)
        {
            if (Instance.mDelegateCheckLand != null)
            {
                // Asks the land check delegate with a small downward step of -0.1.
                float deltaY = -0.1f;
                Instance.mDelegateCheckLand(Instance, ref deltaY);
            }

            if (!Instance.IsJumping)
            {
                // The jump cooldown timer is zeroed before Jump is called.
                Instance.JumpCDTimer = 0;
                Instance.Jump();
            }
            Instance.TransformToHoverShip();
            if (Instance.fakeShadow)
            {
                Instance.fakeShadow.gameObject.SetActiveRecursively(false);
            }

            if (Instance.CutTesterRB)
            {
                BoxCollider bc = Instance.CutTesterRB.collider as BoxCollider;
                if (bc)
                {
                    Vector3 temp = bc.size;
                    // Widens the cut-test box 2.5 times, for example from 2 to 5.
                    // RealBackFromSeaMode divides by the same factor, so enter and leave calls
                    // must stay paired, or the width drifts.
                    temp.x *= 2.5f;
                    bc.size = temp;
                }
            }

            // The looping boat sound starts only after the car lands on the water.
            while (Instance.IsJumping)
            {
                yield return null;
            }

            if(ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playEffect(SoundEffectType.speedboat, Vector3.zero, true);
            }
        }
    }

    public void BackFromSeaMode()
    {
        gameWorld.StartCoroutine(RealBackFromSeaMode());
    }

    /// <summary>
    /// Jumps out, detaches the boat and restores the shadow and the box width straight away. After
    /// landing, it hides the boat and clears the flag, so IsInSeaMode stays true through the whole
    /// jump.
    /// </summary>
    IEnumerator RealBackFromSeaMode()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.StopEffect(SoundEffectType.speedboat);
        }

        Jump();

        BackFromHoverShip();
        if (fakeShadow)
        {
            fakeShadow.gameObject.SetActiveRecursively(true);
        }

        if (CutTesterRB)
        {
            BoxCollider bc = CutTesterRB.collider as BoxCollider;
            if (bc)
            {
                Vector3 temp = bc.size;
                temp.x /= 2.5f;
                bc.size = temp;
            }
        }

        while (IsJumping)
        {
            yield return null;
        }

        HideHoverShip();

        isInSeaMode.Value = false;

        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.SetHasteFlyEnableState(true);
            ssRacer.Instance.SetMonsterTrunkEnableState(true);
            ssRacer.Instance.CheckWarGodAngryEnableState();
        }
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.UpdateEnergySKillIcon();
        }
    }

    /// <summary>
    /// The boat part prefab is loaded and cloned only the first time and reused after that. Its
    /// scale is taken from the right wind socket, and it is zero when that socket is missing.
    /// </summary>
    void TransformToHoverShip()
    {
        if (!isHoverShip)
        {
            isHoverShip = true;
            if (!hoverShip)
            {
                UnityEngine.Object uo = Resources.Load("Player/Iterm/Car_BoatPart");
                GameObject shipPart = uo as GameObject;

                if (shipPart)
                {
                    hoverShip = ssGameWorld.Clone(shipPart, meshWithAnimTrans);
                }
            }

            if (hoverShip)
            {
                Transform ht = hoverShip.transform;
                ht.parent = meshWithAnimTrans;
                ht.localPosition = Vector3.zero;
                ht.localScale = m_RightWindSocket ? m_RightWindSocket.transform.localScale : Vector3.zero;
                ht.localRotation = Quaternion.identity;
                hoverShip.SetActiveRecursively(true);
            }
        }
    }

    void BackFromHoverShip()
    {
        if (isHoverShip)
        {
            if (hoverShip)
            {
                // Detaching leaves the boat in the world where it is. HideHoverShip hides it after
                // landing.
                hoverShip.transform.parent = null;
            }
            isHoverShip = false;
        }
    }

    void HideHoverShip()
    {
        if (hoverShip)
        {
            hoverShip.SetActiveRecursively(false);
        }
    }

    protected override void PlayLandSound()
    {
        if (isHoverShip)
        {
            if (ssAudioManager.Instance != null)
            {
                // While the boat is shown, landing plays the drowning effect at the car's position
                // instead of the normal land sound.
                ssAudioManager.Instance.playEffect(SoundEffectType.drowning, Position, false);
            }
        }
        else
        {
            base.PlayLandSound();
        }
    }

    #endregion

    #region Cut
    /// <summary>
    /// Returns true and starts the cut-in test at the car's next position (current position plus
    /// _moveDelta) only when the hit object has a CutTester and the car's tester lies before it on
    /// z, or when the car is in circle corner control. Otherwise it returns false.
    /// </summary>
    public bool CutTest(Transform _hitObj, Vector3 _moveDelta, float _cutTesterZ)
    {
        if ((bool)_hitObj)
        {
            CutTester ct = _hitObj.GetComponent<CutTester>();
            if (ct != null)
            {
                //在切试点前找到执行cuttest。
                if (_cutTesterZ < ct.Position.z || ControlMode == EPlayerVehicleControlMode.PVCM_CircleCorner)
                {
                    ct.StartTestCutIn(selfTransform.position + _moveDelta);
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    #region Relay Mode
    public bool IsRelayCarInRelayMode
    {
        get
        {
            // Index 0 is the first car of the relay, so any later index means a relay car is in
            // use.
            return RelayModeManager.CurVehicleIndex > 0;
        }
    }

    /// <summary>
    /// The fighter takes over this car's pose, forward speed, fuel use and mileage before it
    /// becomes the player vehicle. It cannot jump or cha, and it starts accelerating at once.
    /// </summary>
    public void ChangeToFighter(ssPlayerVehicle fighter, float speedFactor)
    {
        fighter.selfTransform.position = this.selfTransform.position;
        fighter.selfTransform.eulerAngles = this.selfTransform.eulerAngles;
        fighter.Velocity.z = Velocity.z;
        fighter.GasConsumeSpeed = GasConsumeSpeed;
        fighter.sStoredGasConsumeSpeed = sStoredGasConsumeSpeed;
        fighter.CurGasStationMileage = CurGasStationMileage;
        fighter.AwardMileage = AwardMileage;
        fighter.BossMileage = BossMileage;
        fighter.TotalMileage = TotalMileage;
        fighter.MaxMileage = MaxMileage;
        fighter.sGasConsumeRefCount = sGasConsumeRefCount;
        gameWorld.SetPlayerVehicle(fighter, speedFactor, true, false);

        fighter.bJumpBtnDown = false;
        fighter.EnableJump = false;

        fighter.EnableCha = false;
        fighter._bBeginAccel.Value = true;

        // Clears any leftover mesh offset on the incoming car.
        fighter.meshWithAnimTrans.localPosition = new Vector3(0, 0, 0);

        EnergyFull = EnergyFull;
        fighter.ShowEnergyBar(true);
        fighter.ShowEnergyBarTCar(true);
        fighter.UpdateEnergyBar(true);
    }

    /// <summary>
    /// The reverse hand-over. The car gets jump and cha back, with mEnabledCha reset to 0, and the
    /// in-game menu is refreshed for the returning car.
    /// </summary>
    public void RestoreToVehicle(ssPlayerVehicle player)
    {
        player.selfTransform.position = this.selfTransform.position;
        player.selfTransform.eulerAngles = this.selfTransform.eulerAngles;
        player.Velocity.z = Velocity.z;
        player.GasConsumeSpeed = GasConsumeSpeed;
        player.sStoredGasConsumeSpeed = sStoredGasConsumeSpeed;
        player.CurGasStationMileage = CurGasStationMileage;
        player.AwardMileage = AwardMileage;
        player.BossMileage = BossMileage;
        player.TotalMileage = TotalMileage;
        player.MaxMileage = MaxMileage;
        player.sGasConsumeRefCount = sGasConsumeRefCount;
        gameWorld.SetPlayerVehicle(player, 0f, true, false);

        player.bJumpBtnDown = true;
        player.EnableJump = true;

        player.mEnabledCha.Value = 0;
        player.EnableCha = true;
        player._bBeginAccel.Value = true;

        player.meshWithAnimTrans.localPosition = new Vector3(0, 0, 0);

        MenuInGame.Refresh();
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.UpdateEnergySKillIcon();
        }

        EnergyFull = EnergyFull;
        player.ShowEnergyBar(true);
        player.ShowEnergyBarTCar(true);
        player.UpdateEnergyBar(true);
    }
    #endregion
    #region Possess

    /// <summary>
    /// Makes the copy of the car's body (with its shadow) that is left on the road, playing the
    /// possess animation, while the player drives a taken car. Made once, for the player's own car.
    /// </summary>
    protected virtual void PrepareFakeVehicle()
    {
        if (FakeVehicle || !PossessData.Native)
        {
            return;
        }

        FakeVehicle = Instantiate(MeshWithAnimObject) as GameObject;
        GameObject shadow = Instantiate(FakeShadow) as GameObject;
        // The shadow keeps its gap to the body: the world-space offset between the two at this
        // moment becomes its local position under the copy.
        Vector3 shadowOffset = FakeShadow.transform.position - meshWithAnimTrans.position;
        shadow.transform.parent = FakeVehicle.transform;
        shadow.transform.localPosition = shadowOffset;
        // Stays hidden until TryToPossess places and shows it.
        FakeVehicle.SetActiveRecursively(false);
    }

    /// <summary>
    /// The player's own car jumped onto a car that can be taken: the player drives that car (the
    /// truck) from now on, for up to MaxPossessTime. The truck is the taken NPC's own object, copied
    /// and driven through the ssPlayerVehicle it carries; the own car is kept in PossessData.Self
    /// and its body copy stays on the road. False when the car cannot take it now; the caller then
    /// treats the NPC as an obstacle.
    /// </summary>
    public virtual bool TryToPossess(ssNPCVehicle targetVehicle)
    {
        // Only the own car that is the current player vehicle, with a positive possession time and
        // no possession already running, can take a car. Boss battles, flight, award levels, jumps
        // toward a target, ghost or friend relay starts, special events and monster truck mode all
        // refuse.
        if (!targetVehicle || !targetVehicle.CanBePossessed() || PossessData == null || !PossessData.Native || PossessData.bPossessNPC
            || PossessData.MaxPossessTime <= 0f || gameWorld == null || gameWorld.PlayerVehicle != this || !IsSelfVehicle
            || InBossBattle || FlyStatus || InAwardLevelStatus || AwardLevelMgr.bInAwardLevelState || bTargetJumping
            || startingGhostRider.Value || startingFriendRelay.Value || bInSpecialEvent.Value || isMonsterTruck.Value)
        {
            return false;
        }

        // The truck is driven through its ssPlayerVehicle, so an NPC without one cannot be taken.
        if (!targetVehicle.GetComponent<ssPlayerVehicle>())
        {
            return false;
        }

        // The copy's NPC part is removed at once, before it starts; the NPC itself is recycled.
        Vector3 truckPos = targetVehicle.selfTransform.position;
        Quaternion truckRot = targetVehicle.selfTransform.rotation;
        GameObject truckObj = gameWorld.Duplicate(targetVehicle.gameObject, null);
        ssPlayerVehicle truck = truckObj.GetComponent<ssPlayerVehicle>();
        ssNPCVehicle npcPart = truckObj.GetComponent<ssNPCVehicle>();
        if (npcPart)
        {
            DestroyImmediate(npcPart);
        }
        // The copied player component is switched on so it runs as the driven car.
        truck.enabled = true;
        truck.selfTransform.position = truckPos;
        truck.selfTransform.rotation = truckRot;

        if (truck.PossessData == null)
        {
            truck.PossessData = new PlayerPossess();
        }
        // Because the truck is not Native, it cannot start a possession of its own and
        // PrepareFakeVehicle does nothing for it. bPossessNPC makes UpdatePossessState run and
        // makes theme-track damage other than trains ignored.
        truck.PossessData.Native = false;
        truck.PossessData.bPossessNPC = true;
        truck.PossessData.Self = this;
        truck.PossessData.MaxPossessTime = PossessData.MaxPossessTime;

        targetVehicle.OnPossessed();
        NPCPossess.Possessed = targetVehicle;

        // The body copy stays where the car was.
        PrepareFakeVehicle();
        if (FakeVehicle)
        {
            Transform fakeTrans = FakeVehicle.transform;
            fakeTrans.parent = selfTransform.parent;
            fakeTrans.position = meshWithAnimTrans.position;
            fakeTrans.rotation = meshWithAnimTrans.rotation;
            FakeVehicle.SetActiveRecursively(true);
        }

        // The truck runs on with the car's speed, fuel and mileage, as a relay car does.
        truck.Velocity.z = Velocity.z;
        truck.GasConsumeSpeed = GasConsumeSpeed;
        truck.sStoredGasConsumeSpeed = sStoredGasConsumeSpeed;
        truck.sGasConsumeRefCount = sGasConsumeRefCount;
        truck.CurGasStationMileage = CurGasStationMileage;
        truck.AwardMileage = AwardMileage;
        truck.BossMileage = BossMileage;
        truck._bBeginAccel.Value = _bBeginAccel.Value;
        truck.realStartGame = realStartGame;
        // The truck becomes the player vehicle with a speed factor of 1, after all state has been
        // copied.
        gameWorld.SetPlayerVehicle(truck, 1f, true, false);

        _PossessStartTime.Value = Time.time;
        // Resets the destroyed-car count for this truck and counts one more hijack.
        GameDataStaticMgr.DestroyedCarNumInCurTruck = 0;
        GameDataStaticMgr.IncHijackTruckNum();
        return true;
    }

    /// <summary>
    /// Ends the possession (called on the truck): the own car takes the truck's place with its
    /// speed, fuel and mileage, the truck is removed and the body copy hidden. Unless
    /// bImmediately, the own car comes back jumping off the truck; callers that transform the car
    /// or start a boss battle right after bring it back at once.
    /// </summary>
    public void StopPossess(bool bImmediately = false)
    {
        if (PossessData == null || !PossessData.bPossessNPC)
        {
            return;
        }
        // Cleared first, so a second call returns at once.
        PossessData.bPossessNPC = false;

        float possessTime = Time.time - _PossessStartTime.Value;
        GameDataStaticMgr stat = GameDataStaticMgr.Instance;
        if (stat != null && possessTime > 0f)
        {
            stat.wAccHijackTruckTime += possessTime;
            if (possessTime > stat.wMaxHijackTruckTime)
            {
                // The stored maximum is capped to the ushort range. For example, 70000 seconds is
                // stored as 65535.
                stat.wMaxHijackTruckTime = (ushort)Mathf.Min(possessTime, ushort.MaxValue);
            }
        }

        ssPlayerVehicle self = PossessData.Self;
        // The link is dropped even when the own car no longer exists.
        PossessData.Self = null;
        if (!self || gameWorld == null)
        {
            return;
        }

        if (self.FakeVehicle)
        {
            self.FakeVehicle.SetActiveRecursively(false);
        }

        self.selfTransform.position = selfTransform.position;
        self.selfTransform.eulerAngles = selfTransform.eulerAngles;
        self.Velocity.z = Velocity.z;
        self.GasConsumeSpeed = GasConsumeSpeed;
        self.sStoredGasConsumeSpeed = sStoredGasConsumeSpeed;
        self.sGasConsumeRefCount = sGasConsumeRefCount;
        self.CurGasStationMileage = CurGasStationMileage;
        self.AwardMileage = AwardMileage;
        self.BossMileage = BossMileage;
        // The own car takes the truck's pose, speed, fuel use and mileage before it becomes the
        // player vehicle again.
        gameWorld.SetPlayerVehicle(self, 0f, true, true);

        if (!bImmediately)
        {
            self.Jump();
        }
    }

    /// <summary>
    /// Each frame of the truck: the possession ends once MaxPossessTime has passed since the
    /// take-over.
    /// </summary>
    protected void UpdatePossessState()
    {
        if (PossessData == null || !PossessData.bPossessNPC)
        {
            return;
        }

        // Example: with MaxPossessTime 10 and a start at 100 s, the possession ends on the first
        // frame at or after 110 s, with the car jumping off.
        if (Time.time - _PossessStartTime.Value >= PossessData.MaxPossessTime)
        {
            StopPossess(false);
        }
    }
    #endregion
    #region gundam wing

    protected override void CreateGundamWing()
    {
        if (playerBaseCfg && playerBaseCfg.gundamWing)
        {
            // Clones the configured wing prefab under the animated mesh at zero local offset and
            // keeps its Animation component.
            GameObject wing = ssGameWorld.Clone(playerBaseCfg.gundamWing, meshWithAnimTrans);
            if (wing)
            {
                wing.transform.localPosition = Vector3.zero;
                gundamWing = wing.GetComponent<Animation>();
            }
        }
    }

    protected override void CreateGundamWingBeHitedEff()
    {
        if (playerBaseCfg && playerBaseCfg.gundamWing)
        {
            gundamWingBeHitedEff = ssGameWorld.Clone(playerBaseCfg.gundamWingBeHitedEff, meshWithAnimTrans);
        }
    }

    #endregion

    #region LightningBlot

    protected override void CreateLightningBlot()
    {
        if (playerBaseCfg && playerBaseCfg.lightningBolt)
        {
            // The lightning bolt and its thrown version are cloned under CachedTM, and only when
            // the config provides them.
            lightningBlot = ssGameWorld.Clone(playerBaseCfg.lightningBolt, CachedTM);
        }
    }

    protected override void CreateLightningBlotThrow()
    {
        if (playerBaseCfg && playerBaseCfg.lightningBoltThrow)
        {
            lightningBlotThrow = ssGameWorld.Clone(playerBaseCfg.lightningBoltThrow, CachedTM);
        }
    }

    #endregion

    protected override void CreateTriggerTester()
    {
        if (!triggerTester)
        {
            // The tester is added once and marked as player-sponsored before the base setup runs.
            triggerTester = CachedGO.AddComponent<ssTriggerTester>();
            triggerTester.sponsor = ssTrigger.Sponsor.ES_Player;
        }
        base.CreateTriggerTester();
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance,
                                       CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        // During an item race, every hit is passed on. A target that is not an NPC vehicle casts
        // to null, and irOnCollideWithEnemy rejects it.
        if (irItemRaceManager.Instance)
        {
            ssNPCVehicle _vehicle = hitTarget as ssNPCVehicle;
            irOnCollideWithEnemy(_vehicle);
        }

        ssNPCStatue _npcStatue = hitTarget as ssNPCStatue;

        if (_npcStatue)
        {
            _npcStatue.CollideByVehicle(this);
        }
        
        ssNpcShip _npcShip = hitTarget as ssNpcShip;
        if (_npcShip)
        {
            _npcShip.CollideByPlayerVehicle(this);
        }

        // Statues and ships are notified first, and the base result decides the hit.
        return base.ProcessHit(Index, hitTarget, ref distance, face, ref hitObj);
    }

    /// <summary>
    /// The effect is cloned under the car on first use and toggled after that. Nothing happens when
    /// the config has none.
    /// </summary>
    public void ShowCarRelayEffect(bool bShow)
    {
        if (CarRelayEffect)
        {
            CarRelayEffect.SetActiveRecursively(bShow);
        }
        else if (playerBaseCfg.CarRelayEffect != null)
        {
            CarRelayEffect = ssGameWorld.Clone(playerBaseCfg.CarRelayEffect, selfTransform);
            if (CarRelayEffect)
            {
                CarRelayEffect.SetActiveRecursively(bShow);
            }
        }
    }

    #region  Check Cha Level Mechnism

    /// <summary>
    /// Writes into the shared CheckBoxSizeTemp. Levels other than Perfect and Great return whatever
    /// size was written last.
    /// </summary>
    private Vector3 GetChaBoxSizetByChaLevel(ChaLevelType eChaLevelType)
    {
        if (eChaLevelType == ChaLevelType.Perfect)
        {
            CheckBoxSizeTemp.x = PerfectCheckBoxSize.x;
            CheckBoxSizeTemp.y = PerfectCheckBoxSize.y;
            CheckBoxSizeTemp.z = PerfectCheckBoxSize.z;
        }
        else if (eChaLevelType == ChaLevelType.Great)
        {
            CheckBoxSizeTemp.x = GreatCheckBoxSize.x;
            CheckBoxSizeTemp.y = GreatCheckBoxSize.y;
            CheckBoxSizeTemp.z = GreatCheckBoxSize.z;
        }

        return CheckBoxSizeTemp;

    }

    public Vector3 GetChaBoxCenterPos()
    {
        Vector3 myPos = Vector3.zero;
        if (CutTesterRB != null)
        {
            BoxCollider myBoxCol = CutTesterRB.collider as BoxCollider;
            if (myBoxCol != null)
            {
                // Box centre in the parent's local space: the tester's local position plus the
                // collider centre, or zero when there is no box collider.
                myPos = myBoxCol.transform.localPosition + myBoxCol.center;
            }
        }
        return myPos;
    }

    public void CheckChaLevel(Vector3 PositionFrom, Vector3 PositionTo)
    {
        if (ssGameWorld.EnableComboLevel == true)
        {
            Vector3 myPos = GetChaBoxCenterPos();
            Vector3 formPos = myPos + PositionFrom;
            Vector3 ToPos = myPos + PositionTo;

            // Runs from Great up to Perfect. An NPC swept by both boxes gets SetChaLevel(Great)
            // first and SetChaLevel(Perfect) last.
            for (int i = (int)ChaLevelType.Great; i <= (int)ChaLevelType.Perfect; i++)
            {
                // Half the configured size is passed to SweepTest as the box extents.
                Vector3 Scale = GetChaBoxSizetByChaLevel((ChaLevelType)i) * 0.5f;

                int iHits = CollisionEngine.SweepTest(ref formPos, ref ToPos, ref Scale, CollisionBehaviour.EColliderGroup.NpcVehicle);

                CollisionEngine.FHitObject[] results = CollisionEngine.QueryResult;

                for (int k = 0; k < iHits; ++k)
                {
                    CollisionEngine.FHitObject tempResult = results[k];
                    ssNPCVehicle npcTemp = CollisionEngine.GetColliderOwner<ssNPCVehicle>(tempResult.Index);

                    // Hits on inactive NPCs are skipped.
                    if (npcTemp == null || (!npcTemp.CachedGO.active))
                    {
                        continue;
                    }

                    CutTester cutTester = npcTemp.transform.GetComponent<CutTester>();
                    if (cutTester != null)
                    {
                        cutTester.SetChaLevel((ChaLevelType)i, ToPos);
                    }
                }
            }
        }
    }

    #endregion

    #region Debug

    public override void DrawTotalChaBox()
    {
    }

    #endregion

    #region for Infitiy Run Mode Item Race

    [HideInInspector]
    public override IR_ITEM_TYPE IRItemType
    {
        get
        {
            return m_irItemType;
        }
        set
        {
            // The value changes only while the item-race menu exists; otherwise the assignment is
            // ignored. The menu is told about the new item.
            if (m_irItemType != value && MenuComponent<MenuInGameIR>.HasInstance)
            {
                m_irItemType = value;
                ssLogger.Log("host IRItemType set to " + value);
                MenuComponent<MenuInGameIR>.Instance.irOnPVPItemChange(m_irItemType);
            }
        }
    }


    [HideInInspector]
    public override IR_ITEM_TYPE IrCopyItemType
    {
        get
        {
            return m_irCopyItemType;
        }
        set
        {
            if ( m_irCopyItemType != value  && MenuComponent<MenuInGameIR>.HasInstance)
            {
                m_irCopyItemType = value;
                // An invalid copied item puts the copy skill's own image back on the button.
                if (value != IR_ITEM_TYPE.IRIT_INVALID)
                {
                    MenuComponent<MenuInGameIR>.Instance.SetSkillButtonImage(irItemRaceManager.Instance.GetSkillSlot(IR_PLAYER_SKILL.IRPS_COPY), IrCopyItemType.ToString());
                }
                else
                {
                    MenuComponent<MenuInGameIR>.Instance.SetSkillButtonImage(irItemRaceManager.Instance.GetSkillSlot(IR_PLAYER_SKILL.IRPS_COPY), IR_PLAYER_SKILL.IRPS_COPY.ToString());
                }
            }
        }
    }

    public override void irInitParams(Protocol.STPVPPlayerGameData param)
    {
        base.irInitParams(param);

        // Stats are set up after the base init.
        irStatMgr.Instance.OnInitParam(param);
    }

    public override bool irOnUseItem(IR_ITEM_TYPE type, ITEM_CONSUME_TYPE consumeType, ssVehicle destVehicle)
    {
        var ret = base.irOnUseItem(type, consumeType, destVehicle);
        // Item use is counted in the stats only when the base call accepts it.
        if (ret)
        {
            irStatMgr.Instance.OnUseItem(type, consumeType);
        }
        return ret;
    }

    public override bool irOnUseSkill(IR_PLAYER_SKILL irSkillType)
    {
        var ret = base.irOnUseSkill(irSkillType);
        if (ret)
        {
            if (irSkillType == IR_PLAYER_SKILL.IRPS_COPY)
            {
                // A copy skill counts only when a copied item is still held after the base call.
                if (IrCopyItemType != IR_ITEM_TYPE.IRIT_INVALID)
                {
                    irStatMgr.Instance.OnUseSkill(irSkillType);
                }
            }
            else
            {
                irStatMgr.Instance.OnUseSkill(irSkillType);
            }
        }
        return ret;
    }

    protected override void irInit()
    {
        // The item-race setup is skipped outside an item race.
        if (irItemRaceManager.Instance)
        {
            base.irInit();
        }
    }

    public override void irRealApplyDamage(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        // Plays a heavy camera shake, applies the base damage and flags a quick sync. Then it
        // shows the oops bubble and the hit effect when the menu exists.
        gameWorld.PlayCameraAnim("irMissile_Shake_Heavy", 1f);

        base.irRealApplyDamage(_damage, _damageTime, _killer, _killerOwner, _bType);

        irItemRaceManager.Instance.NeedQuickSync = true;

        if (MenuComponent<MenuInGameIR>.HasInstance)
        {
            MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_OOPS);
            MenuComponent<MenuInGameIR>.Instance.ShowPlayerHitedEffect(true);
        }
    }

    protected override void irUpdate()
    {
        if (irItemRaceManager.Instance)
        {
            base.irUpdate();

            irUpdateThreateningWarning();

            //keyboard debug
            if (Mathf.Abs(irKeyBoardSteerValue) > 0.05f)
            {
                irSteerValue = irKeyBoardSteerValue;
            }
            else
            {
                switch (irItemRaceInfo.bEnableLeftHand)
                {
                    case irItemRaceInfo.enumLeftHandSetting.TwoButton:
                        {
                            if (MenuComponent<MenuInGameIR>.HasInstance)
                            {
                                if (RightBtnPressed)
                                {
                                    // Two-button steering eases toward the target value. For
                                    // example, sensitivity 5 at dt 0.02 moves 10% of the way per
                                    // frame, from 0 to 0.1. Right takes priority over left.
                                    irSteerValue = Mathf.Lerp(irSteerValue, 1, MenuComponent<MenuInGameIR>.Instance.MoveSensitivityFactor * Time.deltaTime);
                                }
                                else if (LeftBtnPressed)
                                {
                                    irSteerValue = Mathf.Lerp(irSteerValue, -1, MenuComponent<MenuInGameIR>.Instance.MoveSensitivityFactor * Time.deltaTime);
                                }
                                else
                                {
                                    irSteerValue = Mathf.Lerp(irSteerValue, 0, MenuComponent<MenuInGameIR>.Instance.MoveSensitivityFactor * Time.deltaTime);
                                }
                            }
                        }
                        break;
                    case irItemRaceInfo.enumLeftHandSetting.RightHand:
                    case irItemRaceInfo.enumLeftHandSetting.LeftHand:
                        {
                            if (MenuComponent<MenuInGameIR>.HasInstance)
                            {
                                // One-handed layouts read the steer value straight from the menu's
                                // control.
                                irSteerValue = MenuComponent<MenuInGameIR>.Instance.irGetSteerValue();
                            }
                        }
                        break;
                }
            }
        }
    }

    protected override void irProcessInput()
    {
    }

    protected override void irCalcVelocity()
    {
        base.irCalcVelocity();

        // While the vehicle is paused, steering does not change the velocity or the model angle.
        if (!irVehiclePaused())
        {
            irUpdateSteer2Velocity();
        }
    }

    protected override void irUpdateModelAngle()
    {
        base.irUpdateModelAngle();

        if (!irVehiclePaused())
        {
            float totalSteerValue = GetTotalSteerValue();
            irCalculateModelAngle(totalSteerValue);
        }
    }

    public bool irOnCollideWithEnemy(ssNPCVehicle _enemy)
    {
        // Starts the collision effect only for an enemy with a UID of 0 or more, when both side
        // effect objects exist and no collision effect is already playing. Returns whether it
        // started.
        if (_enemy && _enemy.UID >= 0 && irCollisionEffectWithEnemyLeft && irCollisionEffectWithEnemyRight && !irCollisionEffectWithEnemy)
        {
            StartCoroutine(irPlayCollideWithEnemyEffect(_enemy));
            return true;
        }

        return false;
    }

    #endregion
}
