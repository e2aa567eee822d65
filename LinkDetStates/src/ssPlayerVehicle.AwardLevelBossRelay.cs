/*
 * Handles the player vehicle's gas consumption, award-level entry and exit, boss-battle combat and
 * revival, and the friend relay handover. StopGasConsume and ResumeGasConsume form a counted pair
 * around sStoredGasConsumeSpeed, and the oil-consume-reduce pair shares isInOilComsumeReduce and
 * beforeReduceGasSpeed with them, so each side can undo or re-apply the other's change.
 * Award-level code runs in order: SetEnterAwardMask, then EnterAwardLevel, then LeaveAwardLevel.
 * The last schedules ClosenterLeaveEffect and LeaveAwardLevelFly by name through
 * CoroutineManager.Invoke and records statistics between visits. Boss-battle code routes incoming
 * damage through ApplyDamage into gas loss, death and revive state, and StartFriendRelay spawns a
 * second vehicle and hands control to it in a coroutine.
 */
using System;
using System.Collections;
using Protocol;
using UnityEngine;

#region Collissions

public partial class ssPlayerVehicle : ssVehicle
{
    /// <summary>
    /// Acts only when no StopGasConsume is outstanding, gas is being consumed and the reduction is
    /// not already applied, so repeated calls never compound the ratio. Example: speed 2.0 with
    /// ratio 0.5 gives 1.0, and 2.0 is kept in beforeReduceGasSpeed.
    /// </summary>
    public void ReduceGasComsume_OilComsumeReduceBuffer()
    {
        if (sGasConsumeRefCount == 0 && GasConsumeSpeed > 0.0f && !isInOilComsumeReduce)
        {

            ssGameWorld.NotifyStartFrozenGas();

            isInOilComsumeReduce = true;
            // Kept before scaling so ResumeGasCosume_OilComsumeReduceBuffer and StopGasConsume can
            // recover the unreduced speed.
            beforeReduceGasSpeed = GasConsumeSpeed;

            ssLogger.LogWarning("ReduceGasConsume(beforeReduceGasSpeed):" + beforeReduceGasSpeed);
            // The ratio is accepted only strictly between 0 and 1; otherwise the speed stays
            // unchanged, yet the flag and saved speed are still set, so a later resume restores
            // the same value.
            if (ssRacer.Instance.OilComsumeReduce_GasRadio > 0.0 && ssRacer.Instance.OilComsumeReduce_GasRadio<1.0)
            {
                GasConsumeSpeed = GasConsumeSpeed * ssRacer.Instance.OilComsumeReduce_GasRadio;
            }
            else
            {
                ssLogger.LogError("OilComsumeReduce_GasRadio Error！" + ssRacer.Instance.OilComsumeReduce_GasRadio);
            }

            // Outside friend relay and ghost rider the timeline is forced to PLAY; those two
            // states are left as they are.
            if (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.FRIEND_RELAY && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER)
            {
                ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.PLAY;
            }
        }

    }


    /// <summary>
    /// Does nothing while a StopGasConsume is outstanding or when no positive speed was saved. It
    /// restores the speed exactly as saved, discarding any change made to GasConsumeSpeed while the
    /// reduction was active.
    /// </summary>
    public void ResumeGasCosume_OilComsumeReduceBuffer()
    {

        if (sGasConsumeRefCount == 0  && isInOilComsumeReduce && beforeReduceGasSpeed > 0.0f)
        {
            isInOilComsumeReduce = false;

            ssGameWorld.NotifyStopFrozenGas();

            GasConsumeSpeed = beforeReduceGasSpeed;
            ssLogger.LogWarning("ResumeGasCosume_OilComsumeReduceBuffer(beforeReduceGasSpeed):" + beforeReduceGasSpeed);


        }
    }





    /// <summary>
    /// Calls nest: each one raises sGasConsumeRefCount and must be matched by one ResumeGasConsume.
    /// Only the call made at count zero zeroes consumption and disables energy accumulation.
    /// </summary>
    public void StopGasConsume()
    {
        // Only the first of paired stops stores the speed; ResumeGasConsume restores the unreduced
        // speed when the count is back at zero and re-applies the oil-consume reduction.
        if (sGasConsumeRefCount == 0)
        {
            // While reduced, the stored speed is the unreduced one. The reduction flag is cleared,
            // so ResumeGasConsume can re-apply it later through the buffer check.
            if (isInOilComsumeReduce)
            {
                isInOilComsumeReduce = false;
                sStoredGasConsumeSpeed = beforeReduceGasSpeed;
                if (ssGameWorld.NotifyStopFrozenGas != null)
                {
                    ssGameWorld.NotifyStopFrozenGas();
                }
            }
            else
            {
                sStoredGasConsumeSpeed = GasConsumeSpeed;
            }
            GasConsumeSpeed = 0.0f;
            ssLogger.LogWarning("StopGasConsume(sStoredGasConsumeSpeed):" + sStoredGasConsumeSpeed);
            DisableAndStopEnergyAccum();
        }
        // Incremented on every call. Example: two stops give count 2, the first resume leaves
        // consumption at zero, and the second restores it.
        sGasConsumeRefCount++;
    }

    /// <summary>
    /// Extra calls at count zero are ignored, so the count never goes negative.
    /// </summary>
    public void ResumeGasConsume()
    {
        if (sGasConsumeRefCount > 0)
        {
            sGasConsumeRefCount--;
            if (sGasConsumeRefCount == 0)
            {
                GasConsumeSpeed = sStoredGasConsumeSpeed;
                ssLogger.LogWarning("ResumeGasConsume(sStoredGasConsumeSpeed):" +
                    sStoredGasConsumeSpeed);

                // Energy accumulation stays off during a boss battle, where EnterBossBattle
                // disabled it; ExitBossBattle turns it back on.
                if (!InBossBattle)
                {
                EnableAndResumeEnergyAccum();
                
                }
                if (ssGameWorld.NotifyStartConsumeGas != null)
                {
                    ssGameWorld.NotifyStartConsumeGas();
                }

                // The reduction can be re-applied here because the count is now zero and
                // StopGasConsume cleared isInOilComsumeReduce.
                if (null != ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerOilComsumeReduce))
                {                    
                        ReduceGasComsume_OilComsumeReduceBuffer();    
                }
            }
        }
    }
}

#endregion


#region EnterAwardLevel
public partial class ssPlayerVehicle : ssVehicle
{
    /// <summary>
    /// Static, so it reads and writes one shared _InAwardLevelStatus value for every instance.
    /// </summary>
    public static bool InAwardLevelStatus
    {
        get { return _InAwardLevelStatus.Value; }
        set { _InAwardLevelStatus.Value = value; }
    }

    /// <summary>
    /// Stores both effects plus the leave time and position for LeaveAwardLevel, shows the enter
    /// effect, and schedules its removal. It also updates the minimum-distance and minimum-time
    /// statistics measured from the previous award level.
    /// </summary>
    public void SetEnterAwardMask(
        GameObject enterEffect, float enterTime, Vector3 enterEffectPos,
        GameObject leaveEffect, float leaveTime, Vector3 leaveEffectPos)
    {
        _enterEffect = enterEffect;
        _leaveEffect = leaveEffect;

        this.leaveTime = leaveTime;
        this.leaveEffectPos = leaveEffectPos;

        if (_enterEffect)
        {
            // Parenting to the camera keeps the effect at enterEffectPos in view while the car
            // moves.
            _enterEffect.transform.parent = gameWorld.CurCamera.transform;
            _enterEffect.transform.localPosition = enterEffectPos;
            _enterEffect.transform.localEulerAngles = ssUtil.ZeroVect;
            _enterEffect.SetActiveRecursively(true);
        }

        // enterLeaveEffect holds whichever effect is current, and ClosenterLeaveEffect hides that
        // one.
        enterLeaveEffect = _enterEffect;

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.ActiveWhiteCover(0.2f, 0.3f, 0.3f, 0.3f);
            CoroutineManager.Invoke(MenuComponent<MenuInGame>.Instance, "HideEnterAwardLevelAnim", 2f);
        }
        // EndEnterAwardLevelStatus closes the enter effect one second after enterTime.
        CoroutineManager.Invoke(this, "EndEnterAwardLevelStatus", enterTime + 1.0f);
        ssAudioManager.PlayBGM(BGStatus.BGS_GAME_AWARD_LEVEL2, true);
        // 统计
        if (lastEnterAwardLevelMileage > 0f)
        {
            // Skipped on the first entry, while lastEnterAwardLevelMileage is still zero. Example:
            // entry at 1000 and now 1800 gives 800, which replaces the stored minimum if that
            // minimum is larger.
            float distance = TotalMileage - lastEnterAwardLevelMileage;
            if (GameDataStaticMgr.iSecSR_MinRange > distance)
            {
                GameDataStaticMgr.iSecSR_MinRange = (int)distance;
            }
        }

        // Snapshot subtracted in LeaveAwardLevel to get the score earned inside the award level.
        BeforeEnterAwardLevelScore = GameDataStaticMgr.Score;

        if (lastAwardLevelDissapearTime > 0f)
        {
            // The cast applies to the elapsed time before the multiplication. Example: 12.7 s
            // since the last award level ended, with maxAccumulateEnergy of 100, gives 12 × 100 =
            // 1200.
            int iSecOfAwardLevel = (int)(Time.time - lastAwardLevelDissapearTime) * maxAccumulateEnergy;
            if (GameDataStaticMgr.iSecSR_MinTime > iSecOfAwardLevel)
            {
                GameDataStaticMgr.iSecSR_MinTime = iSecOfAwardLevel;
            }
        }

        lastEnterAwardLevelMileage = TotalMileage;

        // Starting point for the award-level mileage that ClosenterLeaveEffect measures on leave.
        lastAwardMileage = AwardMileage;
    }

    public void EnterAwardLevel(Vector3 pos)
    {
        InAwardLevelStatus = true;
        Position = pos;
    }

    /// <summary>
    /// The flight of the award level: fly control at flySpeed, the height eased to the award
    /// level's fly height by the fly branch of the vehicle update, until LeaveAwardLevelFly.
    /// </summary>
    public virtual void EnterAwardLevelFlyMode(float flySpeed)
    {
        ExitTargetJumping(false);
        ControlMode = EPlayerVehicleControlMode.PVCM_FLY;
        IsJumping = false;
        bInitiativeJumping = false;
        // Vertical speed is cleared so the fly branch alone moves the height toward
        // m_FlyDestHeight.
        Velocity.y = 0f;
        m_FlyDestHeight = AwardLevelMgr.AwardLevelFlyHeight.Value;
        fakeShadow.IsJumping = true;
        MaxSpeed = flySpeed;
        // Forward speed is set at once rather than accelerated toward MaxSpeed.
        Velocity.z = flySpeed;
    }

    /// <summary>
    /// Ends the award level flight (invoked flyTime after LeaveAwardLevel): the car drops back to
    /// the track as a falling jump, as when leaving fly mode.
    /// </summary>
    public virtual void LeaveAwardLevelFly()
    {
        // The scheduled invoke does nothing if the car has already left fly mode.
        if (!FlyStatus)
        {
            return;
        }
        ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
        ResetSubTrack();
        // The fall starts as an initiative jump timed from now. JumpCDTimer is set to the full
        // cooldown so the player cannot jump again straight away.
        IsJumping = true;
        bInitiativeJumping = true;
        InitiativeJumpStartTime = Time.time;
        JumpCDTimer = JumpCD;
    }

    protected void EndEnterAwardLevelStatus()
    {
        ClosenterLeaveEffect(true);
    }

    public void LeaveAwardLevel()
    {
        // A second leave within 5 s of the previous one is ignored. Example: a leave at t=100
        // blocks calls until t=105.
        if (Time.time - lastLeaveTime < 5f)
        {
            return;
        }

        // Called with no exclusions, so every buffer and No2 mode are stopped.
        ClearAllEffect();
        AwardLevelMgr.ExitAwardLevel();

        lastLeaveTime = Time.time;


        GameDataStaticMgr.IncAwardLevelTimes();

        if (_leaveEffect)
        {
            _leaveEffect.transform.parent = gameWorld.CurCamera.transform;
            _leaveEffect.transform.localPosition = leaveEffectPos;
            _leaveEffect.transform.localEulerAngles = ssUtil.ZeroVect;
            _leaveEffect.SetActiveRecursively(true);
        }

        // 统计
        long scoreInAwardLevel = GameDataStaticMgr.Score - BeforeEnterAwardLevelScore;
        // Keeps the highest score earned in a single award level.
        if (GameDataStaticMgr.iSecSR_Score < scoreInAwardLevel)
        {
            GameDataStaticMgr.iSecSR_Score = scoreInAwardLevel;
        }

        lastAwardLevelScore = scoreInAwardLevel;

        // Switched before the close is scheduled, so the delayed ClosenterLeaveEffect hides the
        // leave effect rather than the enter effect.
        enterLeaveEffect = _leaveEffect;
        InAwardLevelStatus = false;
        // Passing false makes ClosenterLeaveEffect also record mileage and the disappear time.
        CoroutineManager.Invoke(this, "ClosenterLeaveEffect", leaveTime, false);

        // The car keeps flying for flyTime after leaving, then LeaveAwardLevelFly drops it to the
        // track.
        CoroutineManager.Invoke(this, "LeaveAwardLevelFly", ssTrackManager.Instance.awardLevelSetting.flyTime);

        //播放背景音乐
        ssGameWorld.Instance.PlayBackGroundMusic();

        ssAudioManager.Instance.playEffect(
            SoundEffectType.ESET_LEAVE_AWARD_LEVEL, ssUtil.ZeroVect, false);

        ssTrackManager.Instance.RealLeaveAwardStatus();

        if (MenuComponent<MenuInGame>.HasInstance)
        {
            // The third duration is derived from leaveTime. Example: leaveTime 5 gives 2.2.
            MenuComponent<MenuInGame>.Instance.ActiveWhiteCover(0.4f, 0.3f, leaveTime - 2.8f, 1.3f);
        }
    }

    /// <summary>
    /// Detaches and hides the current effect. On leave (false) it records the award-level mileage
    /// and lastAwardLevelDissapearTime, which SetEnterAwardMask uses for the next minimum-time
    /// statistic.
    /// </summary>
    protected void ClosenterLeaveEffect(bool bEnter)
    {
        if (enterLeaveEffect)
        {
            enterLeaveEffect.transform.parent = null;
            enterLeaveEffect.SetActiveRecursively(false);
        }

        if (!bEnter)
        {
            // Example: AwardMileage 5400 against 5000 at entry gives 400, which becomes the new
            // maximum if it is larger.
            int curSecOfAwardLevel = (int)(AwardMileage - lastAwardMileage);
            if (GameDataStaticMgr.iSecSR_MaxRange < curSecOfAwardLevel)
            {
                GameDataStaticMgr.iSecSR_MaxRange = curSecOfAwardLevel;
            }

            lastAwardLevelDissapearTime = Time.time;
        }
    }
}
#endregion


#region Boss Mode
public partial class ssPlayerVehicle : ssVehicle
{
    /// <summary>
    /// Static shared value; its setter also notifies the current Instance through
    /// TransformSpecialEvent, when one exists.
    /// </summary>
    public static bool InRockFallMode
    {
        get { return _InRockFallMode.Value; }
        set
        {
            _InRockFallMode.Value = value;
            if (Instance)
            {
                Instance.TransformSpecialEvent(value);
            }
        }
    }

    public static bool InNormalBossMode
    {
        get { return _InNormalBossMode.Value; }
        set { _InNormalBossMode.Value = value; }
    }

    /// <summary>
    /// Derived from ControlMode, so any other control-mode change also ends it. Setting it true
    /// saves the current UICamera.genericEventHandler and routes UI events to this object, which is
    /// how OnDrag is received. Setting it false restores the saved handler and resets the
    /// sub-track.
    /// </summary>
    public bool InConcentrateFireMode
    {
        get { return (ControlMode == EPlayerVehicleControlMode.PVCM_ConcentrateFire); }
        set
        {
            if (value)
            {
                ControlMode = EPlayerVehicleControlMode.PVCM_ConcentrateFire;
                cachedGenericEventHandler = UICamera.genericEventHandler;
                UICamera.genericEventHandler = CachedGameObject;
            }
            else
            {
                ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
                UICamera.genericEventHandler = cachedGenericEventHandler;
                cachedGenericEventHandler = null;
                ResetSubTrack();
            }
        }
    }

    /// <summary>
    /// Reacts only in concentrate-fire mode. The threshold is DragFactor divided by the screen
    /// width. Example: DragFactor 100 at width 1000 gives 0.1, so delta.x 0.3 means right, -0.2
    /// means left and 0.05 means none. At width zero the threshold is 0, so any delta.x of zero or
    /// above counts as right.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        ssLogger.LogWarning("delta.x = " + delta.x);

        switch (ControlMode)
        {
            case EPlayerVehicleControlMode.PVCM_ConcentrateFire:
                float dragThreshold = (Screen.width > 0) ? (DragFactor / (float)Screen.width) : 0.0f;
                if (delta.x >= dragThreshold)
                {
                    dragDirection = DragDirection.E_Right;
                }
                else if (delta.x <= -dragThreshold)
                {
                    dragDirection = DragDirection.E_Left;
                }
                else
                {
                    dragDirection = DragDirection.E_None;
                }
                break;
        }
    }

    /// <summary>
    /// Stops buffers except the excluded types. No2 mode is kept only when EBT_BIGBOOST is
    /// excluded. It also stops war-god anger and any NPC possession, then calls DrivenByRacer with
    /// the current racer ID.
    /// </summary>
    public void ClearAllEffect(System.Collections.Generic.List<EBufferType> _excludedType = null)
    {
        BufferMgr.StopAll(_excludedType);
        if (_excludedType == null || !_excludedType.Contains(EBufferType.EBT_BIGBOOST))
        {
            ClearNo2Mode();
        }

        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.StopWarGodAngry();
        }

        if (PossessData != null && PossessData.bPossessNPC)
        {
            StopPossess();
        }

        DrivenByRacer(ssPlayerInfo.CurRacerID);
    }

    public bool bInBossModeSuperStartJet
    {
        get { return _bInBossModeSuperStartJet.Value; }
        set { _bInBossModeSuperStartJet.Value = value; }
    }

    public bool InSkipGastionAnim
    {
        get { return IsInSkipGastionAnim; }
    }

    public bool CanPauseInSkipGasAnim
    {
        get { return canPauseInSkipGasAnim.Value; }
    }

    /// <summary>
    /// The flag prevents repeated doubling. Pausing is allowed 1.5 s later, but only if the
    /// GameObject is active when entering, because Unity cannot start a coroutine on an inactive
    /// object; otherwise canPauseInSkipGasAnim stays false.
    /// </summary>
    public void EnterSkipGastionAnimSpeed()
    {
        if (!IsInSkipGastionAnim)
        {
            MaxSpeed = 2f * MaxSpeed;
            IsInSkipGastionAnim = true;

            if (CachedGO.active)
            {
                StartCoroutine(SetCanPauseInSkipGasAnim());
            }
        }
    }

    IEnumerator SetCanPauseInSkipGasAnim()
    {
        yield return new WaitForSeconds(1.5f);
        canPauseInSkipGasAnim.Value = true;
    }

    public void ExitSkipGastionAnimSpeed()
    {
        // Resets to NormalMaxSpeed rather than halving, so any other MaxSpeed change made
        // meanwhile is discarded too.
        if (IsInSkipGastionAnim)
        {
            ResetToNormalMaxSpeed();
            IsInSkipGastionAnim = false;
            canPauseInSkipGasAnim.Value = false;
        }
    }

    /// <summary>
    /// Ignored before the real game start and before all buffers have pre-played. Each true call
    /// adds a gas stop and each false call removes one, so calls must alternate to keep the stop
    /// count balanced.
    /// </summary>
    public void SetInBossModeSuperStartJet(bool bInStartJet)
    {
        if (!realStartGame)
        {
            return;
        }

        if (!ssGameWorld.Instance.BufferMgr.FinishPrePlayAllBuffers)
        {
            return;
        }

        if (bInStartJet)
        {
            
            MaxSpeed = 400;
            StopGasConsume();
        }
        else
        {
            ResetToNormalMaxSpeed();
            ResumeGasConsume();
        }

        bInBossModeSuperStartJet = bInStartJet;
    }

    public void ResetToNormalMaxSpeed()
    {
        MaxSpeed = NormalMaxSpeed.Value;
    }

    /// <summary>
    /// Coroutine: it waits _delay seconds (3 by default; zero or less means no wait), then enters
    /// the battle.
    /// </summary>
    public IEnumerator TryEnterBossBattle(bool _playerDeadCheck = true, float _delay = 3f)
    {
        if (_delay > 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        EnterBossBattle(_playerDeadCheck);
    }

    public void EnterBossBattle(bool _playerDeadCheck = true)
    {
        // Energy accumulation stays off until ExitBossBattle, and ResumeGasConsume will not
        // re-enable it meanwhile.
        DisableAndStopEnergyAccum();
        // dont think it will happen
        if (_playerDeadCheck && GasLiter <= 0f)
        {
            // Gives a player with no gas a small positive amount. Example: capacity 100 and ratio
            // 100 give 1/10000.
            GasLiter = 1f / (MaxFuelTankCapacity * BossBattleHpRatio);
        }
        EquipWeapon();

        InBossBattle = true;

        // Speed is left alone during the super start jet. Otherwise a normal car gets a locked
        // forward speed, while a ghost rider gets extra acceleration and a speed cap instead.
        if (!bInBossModeSuperStartJet)
        {
            if (!IsGhostRider)
            {
                Velocity.z = BossBattleSpeed;
                Velocity.LockZ(true);
            }
            else
            {
                AdditionalAccel = GhostRiderAcceleration;
                MaxSpeed = GhostRiderMaxSpeed;
            }
        }
        if (bossBattleReviveShield)
        {
            // The revive shield is shown for a friend vehicle and hidden otherwise.
            bossBattleReviveShield.SetActiveRecursively(IsFriendVehicle);
        }
        BufferMgr.StopComboCoolDown();
        if(ssRacer.Instance != null)
        {
            ssRacer.Instance.SetHasteFlyEnableState(false);
            ssRacer.Instance.SetMonsterTrunkEnableState(false);
        }
    }

    public void ExitBossBattle()
    {
        UnequipWeapon();
        Velocity.LockZ(false);

        InBossBattle = false;
        // With delay 0 this ends any revive invincibility at once and hides the shield; it does
        // nothing if the car is not invincible.
        ssGame.Instance.StartCoroutine(ReviveInvincibleFinish(0));
        EnableAndResumeEnergyAccum();
        if (ssRacer.Instance != null)
        {
            ssRacer.Instance.SetHasteFlyEnableState(true);
            ssRacer.Instance.SetMonsterTrunkEnableState(true);
        }
    }

    /// <summary>
    /// Reads the recovery percentage from the start data, so 30 becomes 0.3, and 0 when no DF-mode
    /// info is present. It records the gain as the difference of gas before and after, each scaled
    /// by BossBattleHpRatio and truncated to an int.
    /// </summary>
    public void AddGasAfterDefeatBoss()
    {
        int gasBeforeReward = (int)(Gas * BossBattleHpRatio);
        StartGameData startData = ssPlayerInfo.Instance.StartGameDataParam;
        float recoverRatio = 0f;
        if (startData != null && startData.bHasDFModeInfo != 0)
        {
            recoverRatio = startData.stDFModeInfo.dwDefeatBossHPRecoveryRatio * .01f;
        }
        this.AddGas(recoverRatio, true);
        int gasAfterReward = (int)(Gas * BossBattleHpRatio);
        if (GameDataStaticMgr.Instance != null)
        {
            int value = (gasAfterReward - gasBeforeReward);
            GameDataStaticMgr.Instance.stBossBaseStatistics.wWonRefuelGas = (ushort)value;
            GameDataStaticMgr.AddGasEvent(ENMGAMEADDGASEVENTTYPE.ENMGAMEADDGASEVENTTYPE_BOSSDEFEATGASNUM, value / BossBattleHpRatio);
        }
    }

    public bool InBossBattle
    {
        get { return m_InBossBattle.Value; }
        // Only this class and subclasses can change it, through EnterBossBattle and
        // ExitBossBattle.
        protected set
        {
            m_InBossBattle.Value = value;
        }
    }

    /// <summary>
    /// Checks run in order. In an item race the damage is delegated. A ghost rider's first hit only
    /// ends ghost riding. The start jet, revive invincibility and station end make the car immune.
    /// Outside a boss battle, a defendable attack costs a protection instead. Otherwise the hit
    /// takes gas and updates statistics. The return value is the damage applied, or 0.
    /// </summary>
    public override float ApplyDamage(float _damage, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        if (irItemRaceManager.Instance)
        {
            // In Item Race Level
        	irApplyDamage(_damage, 0f, _killer, _killerOwner, _bType);
            return 0f;
        }
        if (IsGhostRider && !HasDieInBossBattle)
        {
            StopGhostRider();
            return 0f;
        }

        if (bInBossModeSuperStartJet || isReviveInvincible.Value || ssGameWorld.Instance.EndByStationCondition)
        {
            return 0f;
        }

        LargerTransBuffer LargerTransBufferItem = ssGameWorld.Instance.BufferMgr.GetBufferItem(EBufferType.EBT_LARGER_TRANS) as LargerTransBuffer;

        if (!InBossBattle)
        {
            bool CanDefendAttack = CanDefendNegativeAttack();
            if (CanDefendAttack  || PossessData.bPossessNPC  )
            {
                
				// A protection is consumed only when none of No2 mode, a shield, disabled
				// collision, ghost mode or possession already covers the car. The anti-collision
				// buffer is used before energy protection.
				if (!No2Mode //使用NO2能量的过程中，不受伤害立即死亡
                    && !bHasShield && EnableCollision
                    && !GhostMode && !PossessData.bPossessNPC)
                {
                    if (BeProtectedState)
                    {
                        gameWorld.BufferMgr.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);
                    }
                    else if (CanUseEnergyProtected())
                    {
                        UseEnergyEnergyProtected();
                    }
                }

                // The hit is absorbed whether or not a protection was consumed.
                return 0.0f;
            }
        }

        OilFreeBuffer oilfreeBuffer = ssGameWorld.Instance.BufferMgr.GetBufferItem(EBufferType.EBT_OILFREE) as OilFreeBuffer;
        // Any hit that gets past the checks above ends the oil-free buffer.
        if (oilfreeBuffer.Active)
        {
            ssGameWorld.Instance.BufferMgr.DeActiveBuffer(EBufferType.EBT_OILFREE);
        }
        // Friend vehicles and cars with no gas left take no damage here.
        if (!IsFriendVehicle && Gas > 0.0f)
        {
            switch (_bType)
            {
                case DamageType.BULLET_MISSLE:
                    gameWorld.PlayCameraAnim("Missile_Shake", 1f);
                    if (!IsPlayingAnimation("PlayerCar_MissleHitShake"))
                    {
                        PlayAnimation("PlayerCar_MissleHitShake", 1.0f);
                    }
                    break;
                case DamageType.BULLET_LASER:
                    if (!IsPlayingAnimation("PlayerCar_LaserHitShake"))
                    {
                        PlayAnimation("PlayerCar_LaserHitShake", 1.0f);
                    }
                    break;
                case DamageType.MECHA_MISSLE_TRUCK:
                    gameWorld.PlayCameraAnim("HeliCrash_Shake", 0.5f);
                    break;
                case DamageType.MECHA_ENEMY:
                    gameWorld.PlayCamExplosionShakeOnce();
                    if (!IsPlayingAnimation("PlayerCar_CollsionShake"))
                    {
                        PlayAnimation("PlayerCar_CollsionShake", 1.0f);
                    }
                    break;
            }

            // The damage is scaled by BossBattleHpRatioInOne before it is taken from Gas.
            Gas -= _damage * BossBattleHpRatioInOne;

            // In station shooting mode, gas below 1% of capacity is zeroed and the remainder is
            // added to the reported damage. Example: capacity 100 and 0.6 left gives damage +0.6
            // and Gas 0.
            if (ssGameWorld.Instance && ssGameWorld.Instance.IsInStationShootingMode && Gas < MaxFuelTankCapacity * .01f)
            {
                _damage += Gas;
                Gas = 0f;
            }

            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.ApplyDamageReduceHP(Gas);
                MenuComponent<MenuInGame>.Instance.ShowPlayerHitedEffect();
            }
            GasConsume();

            if (Gas <= 0 && InBossBattle)
            {
                // Through the HasDieInBossBattle setter this also unequips the weapon and shows
                // the destroy effect.
                HasDieInBossBattle = true;
            }

            base.ApplyDamage(_damage, _killer, _killerOwner, _bType);
            if (_damage > 0)
            {
                #region GameDataStaticMgr raceCar killed
                if (_killer)
                {
                    DamageBase _source = _killer.GetComponent<DamageBase>();
                    if (_source && _source.Owner)
                    {
                        if (_bType == DamageType.BULLET_LASER)
                        {
                            GameDataStaticMgr.HitedByLaserTime += Time.deltaTime;
                        }
                        else if (_bType == DamageType.BULLET_MISSLE)
                        {
                            GameDataStaticMgr.HitedByMissileNum++;
                        }

                        // bosskill
                        dfEnemyMecha _mecha = _source.Owner.GetComponent<dfEnemyMecha>();
                        if (_mecha && _mecha.eMechaType == dfEnemyMecha.EnemyMechaType.Boss &&
                            _source.GetBulletBase && _source.GetBulletBase.launcher)
                        {
                            // Continuous sources record deltaTime × BossBattleHpRatio as the hit
                            // duration; others count as a single hit of 1.
                            uint _deltaTime = _source.Continuous ? (uint)(Time.deltaTime * BossBattleHpRatio) : 1;
                            GameDataStaticMgr.FillBossDamageData(_source.GetBulletBase.launcher.dwWeaponID, _deltaTime, (uint)_damage);
                            if (_bType == DamageType.BULLET_MINIGUN)
                            {
                                GameDataStaticMgr.HitedByBossBullet++;
                            }
                        }
                        else if (_mecha && _mecha.eMechaType == dfEnemyMecha.EnemyMechaType.NORMAL)
                        {
                            EnemyMechaDamageStatistics(_mecha, _damage);
                            if (_bType == DamageType.BULLET_MINIGUN)
                            {
                                GameDataStaticMgr.HitedByMobBullet++;
                            }
                        }
                    }

                    #region  被撞击 dfEnemyMecha

                    // Counts collisions, where the killer itself is the mecha.
                    // EnemyMechaDamageStatistics ignores null and non-normal mechas.
                    dfEnemyMecha _mechaTemp = _killer.GetComponent<dfEnemyMecha>();
                    EnemyMechaDamageStatistics(_mechaTemp, _damage);
                    #endregion

                }

                GameDataStaticMgr.fPlayerHpLossMax = Mathf.Max(GameDataStaticMgr.fPlayerHpLossMax, _damage);
                // Zero means no minimum recorded yet, so the first positive damage becomes the
                // minimum.
                if (GameDataStaticMgr.fPlayerHpLossMin <= 0f)
                {
                    GameDataStaticMgr.fPlayerHpLossMin = _damage;
                }
                else
                {
                    GameDataStaticMgr.fPlayerHpLossMin = Mathf.Min(GameDataStaticMgr.fPlayerHpLossMin, _damage);
                }
                if (_bType != DamageType.BULLET_LASER)
                {
                    GameDataStaticMgr.PlayerHitedNum++;
                }
                // Only the first damaging hit stores the time the car stayed intact.
                if (!hasTakeDamage.Value)
                {
                    hasTakeDamage.Value = true;
                    GameDataStaticMgr.IntactTime = GameDataStaticMgr.TotalGameTime;
                }
                #endregion
            }
            else
            {
                ssLogger.LogErrorFinalDistribution("某次伤害值小于0");
            }
            return _damage;
        }
        return 0.0f;
    }

    /// <summary>
    /// 对GameDataStaticMgr的一些统计函数
    /// </summary>    
    private void EnemyMechaDamageStatistics(dfEnemyMecha _enemyMecha, float _damage)
    {
        // Only normal mechas are counted; bosses are recorded through FillBossDamageData in
        // ApplyDamage.
        if (_enemyMecha && _enemyMecha.eMechaType == dfEnemyMecha.EnemyMechaType.NORMAL)
        {
            GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwPlayerHittedNum++;
            GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwPlayerTotalDamage += (uint)_damage;
            // Zero means unset, so the first hit sets the minimum directly.
            if (GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinPerPlayerDamage <= 0)
            {
                GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinPerPlayerDamage = (uint)_damage;
            }
            else
            {
                GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinPerPlayerDamage = (uint)Mathf.Min((int)GameDataStaticMgr.Instance.stBossBaseStatistics.stBossMinionInfo.dwMinPerPlayerDamage, (int)_damage);
            }

            //将玩家被怪物撞击累加到GameDataStaticMgr
            if (ssGameWorld.Instance)
            {
                // In station boss mode, car hits are split by the boss event's state. The
                // armed-locomotive and oil-can counters are used only for boss mobs during the
                // boss phase.
                if (ssGameWorld.Instance.IsInStationBossMode)
                {
                    if (ssGameWorld.Instance.EventManager.IsInBossEvent())
                    {
                        dfBossEvent.BossBattleState curState = ssGameWorld.Instance.EventManager.GetCurBossEventState();
                        if (curState == dfBossEvent.BossBattleState.NpcBattle)
                        {
                            GameDataStaticMgr.NpcBattleHitedByCarNum++;
                        }
                        else if (curState == dfBossEvent.BossBattleState.BossBattle)
                        {
                            dfEnemyBossMob _mobTemp = _enemyMecha as dfEnemyBossMob;
                            if (_mobTemp)
                            {
                                if (_mobTemp.mobType == dfEnemyBossMob.MobType.EMT_ArmedLocomotive)
                                {
                                    GameDataStaticMgr.HitedByArmedLocomotiveNum++;
                                }
                                else if (_mobTemp.mobType == dfEnemyBossMob.MobType.EMT_OilCan)
                                {
                                    GameDataStaticMgr.HitedByOilCanNum++;
                                }
                            }
                        }
                    }
                }
                else if (ssGameWorld.Instance.IsInStationShootingMode)
                {
                    GameDataStaticMgr.NpcBattleHitedByCarNum++;
                }
            }
        }
    }

    public bool HasDieInBossBattle
    {
        get
        {
            return hasDieInBossBattle.Value;
        }
        protected set
        {
            hasDieInBossBattle.Value = value;
            // The weapon and destroy effect change only during a boss battle. The destroy effect
            // is not shown while a friend relay is starting.
            if (InBossBattle)
            {
                if (value)
                {
                    // die
                    UnequipWeapon();
                    if (bossBattleDestroyEffect && !startingFriendRelay.Value)
                    {
                        bossBattleDestroyEffect.SetActiveRecursively(true);
                    }
                }
                else
                {
                    EquipWeapon();
                    if (bossBattleDestroyEffect)
                    {
                        bossBattleDestroyEffect.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    public IEnumerator CarExplodsion()
    {
        // Runs only in shooting mode during a boss battle; otherwise the coroutine ends at once
        // and BossBattleExploded stays unchanged.
        if (ssGameWorld.Instance.IsInShootingMode && InBossBattle)
        {
            yield return new WaitForSeconds(1.5f);

            // After 1.5 s the car mesh is hidden, the "Black" child of the destroy effect is
            // turned off and the "baoz" particle system plays, each step only if found.
            if (MeshObject)
            {
                MeshObject.SetActiveRecursively(false);
            }

            if (bossBattleDestroyEffect)
            {
                Transform blackTrans = bossBattleDestroyEffect.transform.Find("Black");
                if (blackTrans)
                {
                    blackTrans.gameObject.SetActiveRecursively(false);
                }

                Transform explodeTrans = bossBattleDestroyEffect.transform.Find("baoz");
                if (explodeTrans)
                {
                    ParticleSystem explodePs = explodeTrans.gameObject.GetComponent<ParticleSystem>();
                    if (explodePs)
                    {
                        explodePs.Play();
                    }
                }
            }

            yield return new WaitForSeconds(1f);

            // Set one second after the explosion starts; BossBattleExploded reads it.
            bossBattleexploded.Value = true;
        }
    }

    public bool BossBattleExploded
    {
        get { return bossBattleexploded.Value; }
    }

    public void OnGameOver()
    {
    }
}
#endregion


#region Boss Battle Revive
public partial class ssPlayerVehicle : ssVehicle
{
    /// <summary>
    /// 复活
    /// </summary>
    private void Revive()
    {
        // Acts only for the player's own vehicle in DF boss mode while not possessing an NPC.
        if (!PossessData.bPossessNPC && IsSelfVehicle && ssGameWorld.Instance.IsInDFBossMode)
        {
            if (InBossBattle)
            {
                ReviveInBossBattle();
            }
            else
            {
                ReviveInStreet();
            }
        }
    }

    private void ReviveInStreet()
    {
        // Tops accumulated energy up to BossBattleHpRatio. Example: 100 against 40 adds 60;
        // nothing is added when energy already meets it.
        float restEnergy = BossBattleHpRatio - AccumulateEnergy;
        if (restEnergy > 0)
        {
            AddPureEnergy(restEnergy,AddPowerEventID.GAS_AND_ENERGY_EVENT_ID_SUPPLY_ENERGY_IN_REVIVE );
        }
        EnergyFull = false;
        // Activates the larger-trans buffer for 3 s at the car's position.
        ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_LARGER_TRANS, this, CachedTM.position, true, false, 3f);
    }

    private void ReviveInBossBattle()
    {
        // Only a car that died in the boss battle is revived. Clearing the flag re-equips the
        // weapon through the setter. The car is then invincible with a shield for 3 s.
        if (HasDieInBossBattle)
        {
            HasDieInBossBattle = false;
            if (bossBattleReviveShield != null)
            {
                bossBattleReviveShield.SetActiveRecursively(true);
            }
            isReviveInvincible.Value = true;
            ssGame.Instance.StartCoroutine(ReviveInvincibleFinish(3));
        }
    }

    /// <summary>
    /// Does nothing when the car is not invincible, so a late or zero-delay call is harmless.
    /// </summary>
    IEnumerator ReviveInvincibleFinish(int _delay)
    {
        if (isReviveInvincible.Value)
        {
            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
            }
            isReviveInvincible.Value = false;
            if (bossBattleReviveShield != null)
            {
                bossBattleReviveShield.SetActiveRecursively(false);
            }
        }
    } 
}
#endregion


#region Friend Relay
public partial class ssPlayerVehicle : ssVehicle
{
    protected override SoundEffectType hitSound
    {
        get { return SoundEffectType.ESET_PLAYER_VEHICLE_BE_HITED; }
    }

    public bool IsFriendVehicle
    {
        // True for a vehicle that has an owner but no friend vehicle of its own, which is how
        // StartFriendRelay sets up the spawned car.
        get { return (friendVehicle == null) && ownerVehicle != null; }
    }

    public bool StartingFriendRelay
    {
        get { return startingFriendRelay.Value; }
    }

    /// <summary>
    /// Needs relay parameters, an unused relay and a timeline not already in friend relay. The
    /// friend car is created once from its prefab, with no gas consumption, a link back to this
    /// owner and gas added at ratio 1.0. Returns false when it cannot be created. Otherwise it
    /// starts RealStartFriendRelay and returns true.
    /// </summary>
    public bool StartFriendRelay()
    {
        if (friendVehiclePhyParam != null && !hasUsedFriendRelay.Value && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.FRIEND_RELAY)
        {
            if (null == friendVehicle && ssPlayerProfile.Instance != null)
            {
                GameObject tmpObj = ssPlayerProfile.Instance.GetVehiclePrefab(friendVehiclePhyParam.dwVehicleID, true);
                if (tmpObj && null != ssGameWorld.Instance)
                {
                    GameObject duplicateObj = ssGameWorld.Instance.Duplicate(tmpObj);
                    if (duplicateObj)
                    {
                        friendVehicle = duplicateObj.GetComponent<ssPlayerVehicle>();
                        if (friendVehicle)
                        {
                            friendVehicle.GasConsumeSpeed = 0.0f;
                            friendVehicle.ownerVehicle = this;
                            friendVehicle.friendVehiclePhyParam = friendVehiclePhyParam;
                            friendVehicle.AddGas(1.0f, true);
                        }
                    }
                }
            }

            if (null == friendVehicle)
            {
                return false;
            }

            // Setting the state first blocks a second call and stops
            // ReduceGasComsume_OilComsumeReduceBuffer from switching the timeline back to PLAY.
            ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.FRIEND_RELAY;
            startingFriendRelay.Value = true;

            ssGame.Instance.StartCoroutine(RealStartFriendRelay());

            ClearAllItemsOnRoad();

            if (ssRacer.Instance != null)
            {
                ssRacer.Instance.SetHasteFlyEnableState(false);
            }

            if (MenuComponent<MenuInGame>.HasInstance)
            {
                if (InBossBattle)
                {
                    // The bar faded out is the HP bar in a boss battle and the gas bar otherwise.
                    MenuComponent<MenuInGame>.Instance.SetHpFadeState(false, 0.3f);
                }
                else
                {
                    MenuComponent<MenuInGame>.Instance.SetGasBarFadeState(false, 0.3f);
                }
            }

            return true;
        }
        return false;
    }

    void ClearAllItemsOnRoad()
    {
        if (null != ssPickupItemManager.Instance)
        {
            ssPickupItemManager.Instance.RecycleForbiddenItems();
        }

        if (AwardLevelMgr.GenerateCoinPool)
        {
            AwardLevelMgr.GenerateCoinPool.RecycleAllInstance();
        }
        if (AwardLevelMgr.EnterAwardItemPool)
        {
            AwardLevelMgr.EnterAwardItemPool.RecycleAllInstance();
        }
    }

    /// <summary>
    /// Runs the relay handover. It shows the relay UI and clears NPCs, waits for the mode's change
    /// delay, and waits one more scoreUpdateInterval if the friend car has not started. It then
    /// stops this car's gas use, records relay statistics, switches to the friend car and finally
    /// marks the relay as used.
    /// </summary>
    IEnumerator RealStartFriendRelay()
    {
        totalRelayTime.Value = ssFriendRelayInfo.RelayTime;
        MenuComponent<MenuInGame>.Instance.ShowFriendRelay(totalRelayTime.Value);
        if (null != ssNPCVehicleManager.Instance)
        {
            ssNPCVehicleManager.Instance.DestroyAllLiveNpc();
        }

        // Acceleration and delay come from the boss or normal config, depending on InBossBattle.
        AdditionAccel = InBossBattle ? playerBaseCfg.myAccBoss : playerBaseCfg.myAccNormal;
        float delayTime = InBossBattle ? playerBaseCfg.changeDelayBoss : playerBaseCfg.changeDelayNormal;

        PlayRelayEffect(delayTime);
        yield return new WaitForSeconds(delayTime);

        if (null == friendVehicle || !friendVehicle.bHasStarted)
        {
            yield return new WaitForSeconds(scoreUpdateInterval);
        }

        MenuComponent<MenuInGame>.Instance.ShowSkillProgressBar(MenuInGame.SkillType.EST_FriendRelay);

        PreRelay(friendVehicle);

        StopGasConsume();

        if (ssGameWorld.NotifyStopConsumeGas != null)
        {
            ssGameWorld.NotifyStopConsumeGas();
        }

        GameDataStaticMgr.friendRelayMaxSpeed.Value = 0;
        GameDataStaticMgr.friendRelayMilage.Value = (long)MaxMileage;
        GameDataStaticMgr.friendRelayBeginTime.Value = GameDataStaticMgr.SinceLevelStartMilliSeconds;
        // Hooks the friend car's forward-speed changes so the relay's top speed is recorded from
        // the reset value of 0.
        friendVehicle.Velocity.OnVelocityZChange = friendVehicle.RecordFriendRelayMaxSpeed;

        ChangeVehicle(friendVehicle, 0.0f);

        friendVehicle.friendRelayTime.Value = totalRelayTime.Value;
        friendVehicle.SetNameLabel(ssFriendRelayInfo.dwCurrentBindFriendUID, string.Empty);
        PostRelay(InBossBattle, friendVehicle);
        // Cleared only after the switch, so a relay counts as used only once the handover
        // completes.
        startingFriendRelay.Value = false;
        hasUsedFriendRelay.Value = true;
    }   
}
#endregion
