/*
 * Sets up the player-controlled vehicle, restores its state, and saves it again. Two Init
 * overloads load parameters: one from a static SSRes.VehicleParam table, the other from a
 * Protocol.VehiclePhyParam scaled by BossBattleHpRatioInOne. SaveVehicleParam writes those values
 * back, scaling by BossBattleHpRatio. CopyStateFrom carries run state from one ssPlayerVehicle to
 * another, optionally scaling its speed-related values. The rest handles start-of-race effects
 * driven by Unity Invoke timers, animation and sound setup, teardown in OnDestroy, and child
 * activation. BuildActivityTable records each child's active flag, and ResetActivity later
 * reapplies those flags.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Protocol;

/// <summary>
/// 玩家控制车辆
/// </summary>
public partial class ssPlayerVehicle : ssVehicle
{
    //切换车辆
    public void CopyStateFrom(ssPlayerVehicle srcVehicle, float SpeedFactor)
    {
        // Speed-related tuning is copied and scaled only when SpeedFactor is positive; with zero
        // or a negative factor this vehicle keeps its own values for these fields and for the
        // curves and collision settings in the same block. Example: a source MaxSpeed of 100 with
        // SpeedFactor 1.2 gives 120 here.
        if (SpeedFactor > 0)
        {
            ChangeSubTrackMaxSpeed = srcVehicle.ChangeSubTrackMaxSpeed * SpeedFactor;
            ChangeSubTrackMinSpeed = srcVehicle.ChangeSubTrackMinSpeed * SpeedFactor;
            JumpSpeed = srcVehicle.JumpSpeed * SpeedFactor;
            mWinAccelCoef.Value = srcVehicle.mWinAccelCoef.Value * SpeedFactor;
            //渐渐加速度系数
            AccelCoef = srcVehicle.AccelCoef * SpeedFactor;
            MaxSpeed = srcVehicle.MaxSpeed * SpeedFactor;
            // The curves and collision values are copied unscaled, but only inside the
            // positive-factor branch.
            AccelerationCurve = srcVehicle.AccelerationCurve;
            WindAccelCurve = srcVehicle.WindAccelCurve;
            CollisionSpeed = srcVehicle.CollisionSpeed;
            MaxCollisionStayTime = srcVehicle.MaxCollisionStayTime;
        }
        // From here on, run state is copied regardless of SpeedFactor: velocity, HP, gas, energy,
        // mileage, award-level bookkeeping, input flags and the wrapped config values.
        PreVelocity = srcVehicle.PreVelocity;
        HP = srcVehicle.HP;
        AccumulateEnergy = srcVehicle.AccumulateEnergy;
        Gas = srcVehicle.Gas;
        mGasStatus = srcVehicle.mGasStatus;
        EnableJump = srcVehicle.EnableJump;
        lastEnterAwardLevelMileage = srcVehicle.lastEnterAwardLevelMileage;
        lastAwardLevelDissapearTime = srcVehicle.lastAwardLevelDissapearTime;
        leaveTime = srcVehicle.leaveTime;
        BeforeEnterAwardLevelScore = srcVehicle.BeforeEnterAwardLevelScore;
        lastAwardLevelScore = srcVehicle.lastAwardLevelScore;
        lastAwardMileage = srcVehicle.lastAwardMileage;
        lastLeaveTime = srcVehicle.lastLeaveTime;
        _GroundHeight = srcVehicle._GroundHeight;
        isInSeaMode.Value = srcVehicle.isInSeaMode.Value;
        // The static GameDataStaticMgr.VehicleID takes the source's ID, but this instance's own
        // VehicleID field is not reassigned here.
        GameDataStaticMgr.VehicleID = srcVehicle.VehicleID;
        RacerID = srcVehicle.RacerID;
        TotalMileage = srcVehicle.TotalMileage;
        mComboPassCount = srcVehicle.mComboPassCount;
        MaxMileage = srcVehicle.MaxMileage;
        mPassedGasStationCount = srcVehicle.mPassedGasStationCount;
        MaxFuelTankCapacity = srcVehicle.MaxFuelTankCapacity;
        GasStationAddGasRate = srcVehicle.GasStationAddGasRate;
        EmergentGasAddGasRate = srcVehicle.EmergentGasAddGasRate;
        GiftGas = srcVehicle.GiftGas;
        passionDodge.Value = srcVehicle.PassionDodge;
        _LowGasAddScore_GasRate.Value = srcVehicle.LowGasAddScore_GasRate;
        _LowGasAddScore_ScoreRate.Value = srcVehicle.LowGasAddScore_ScoreRate;
        LastTurnDir = srcVehicle.LastTurnDir;
        bLeftBtnPressed = srcVehicle.bLeftBtnPressed;
        bRightBtnPressed = srcVehicle.bRightBtnPressed;
        LastInputAccel = srcVehicle.LastInputAccel;
        _overtakeWarrior.Value = srcVehicle.OvertakeWarrior;
        _comboCritInterval.Value = srcVehicle.ComboCritInterval;
        _comboCritScoreIndex.Value = srcVehicle.ComboCritScoreIndex;
        initComboCritScoreCfgArray();
        _AccuEnergyVehicleType.Value = srcVehicle.AccuEnergyVehicleType;
        initAccuEnergyScoreCfgArray();
        _BigBoostSpecialDamage.Value = srcVehicle.BigBoostSpecialDamage;
        _TCarComboScoreIncrease.Value = srcVehicle.TCarComboScoreIncrease;
        // The sound arrays are copied element by element, so both vehicles end up referring to the
        // same AudioSource and clip-list objects. An existing array on this vehicle is reused; a
        // new one is allocated only when this side is null.
        if (srcVehicle.mVehicleSounds != null)
        {
            int tcount_temp = srcVehicle.mVehicleSounds.Length;
            if (mVehicleSounds == null)
            {
                mVehicleSounds = new AudioSource[srcVehicle.mVehicleSounds.Length];
            }
            for (int i = 0; i < tcount_temp; ++i)
            {
                mVehicleSounds[i] = srcVehicle.mVehicleSounds[i];
            }
        }
        if (srcVehicle.CarAudioEffects != null)
        {
            int tcount_temp = srcVehicle.CarAudioEffects.Length;
            if (CarAudioEffects == null)
            {
                CarAudioEffects = new List<AudioClip>[srcVehicle.CarAudioEffects.Length];
            }
            for (int i = 0; i < tcount_temp; ++i)
            {
                CarAudioEffects[i] = srcVehicle.CarAudioEffects[i];
            }
        }
        TransformEnergy = srcVehicle.TransformEnergy;
        bFullTransformEnergy = srcVehicle.bFullTransformEnergy;

        bInSpecialEvent = srcVehicle.bInSpecialEvent;
        bTransformInSpecialEvent = srcVehicle.bTransformInSpecialEvent;
        // ResetSubTrack runs last, after every copied field is in place.
        ResetSubTrack();
    }

    //初始化参数
    public override void Init(SSRes.VehicleParam param, SSRes.VehicleParamDeathMode deathParam = null)
    {
        // A null parameter row returns before any field is touched, leaving the vehicle's previous
        // values intact.
        if (null == param)
        {
            return;
        }
        VehicleID = (uint)param.iVehicleID;
        InitialSpeed = param.fInitialSpeed;
        Damping = param.fDamping;
        Bounciness = param.fBounciness;
        Mass = param.fMass;
        ChangeSubTrackMaxSpeed = param.fChangeSubTrackMaxSpeed;
        ChangeSubTrackMinSpeed = param.fChangeSubTrackMinSpeed;
        JumpSpeed = param.fJumpSpeed;
        JumpCD = param.fJumpCD;
        Gravity = param.fGravity;
        MaxFuelTankCapacity = param.fTankCapacity;
        mWinAccelCoef.Value = param.fWinAccelCoef;
        // The name is decoded from the row's UTF-8 byte field.
        Name = StringUtility.UTF8BytesToString(ref param.szName);
        Rate = param.chRate;



        // AccelLvl, MaxSpeedLvl, HPLvl and GasConsumeSpeedLvl are indices into the per-level
        // arrays of the row. For example, AccelLvl 2 reads param.AccelCoef[2].
        AccelCoef = param.AccelCoef[AccelLvl];
        // A ghost rider ignores the table and uses GhostRiderMaxSpeed. NormalMaxSpeed then records
        // whichever value was chosen as the baseline speed.
        MaxSpeed = IsGhostRider ? GhostRiderMaxSpeed : param.MaxSpeed[MaxSpeedLvl];
        NormalMaxSpeed.Value = MaxSpeed;

        HP = param.HP[HPLvl];
        GasConsumeSpeed = param.GasConsumSpeed[GasConsumeSpeedLvl];

        UID = ssPlayerInfo.ID;
        VehicleName = ssPlayerInfo.NickName;

        ssPlayerProfile m_PersistentData = ssPlayerProfile.Instance;
        AccelerationCurve = m_PersistentData.GetAccelCurve(param.bAccelerationCurveID);
        WindAccelCurve = m_PersistentData.GetWinAccelCurve(param.bWinAccelCurveID);
        CollisionSpeed = param.fCollisionSpeed;
        MaxCollisionStayTime = param.fMaxCollisionStayTime;
        GameDataStaticMgr.VehicleID = VehicleID;
        bInBossModeSuperStartJet = false;
        IsInSkipGastionAnim = false;
    }
    /// <summary>
    /// 开始游戏播放特效
    /// </summary>
    public void PlayBournoutEffect()
    {
        // Only a transform car plays the burnout here, and only while it is not in robot form; any
        // other vehicle gets no effect from this overload.
        if (bTransformCar)
        {
            ssTransformVehicle tc = (Instance as ssTransformVehicle);
            if (!tc.bRobotForm)
            {
                PlayBournoutEffect(playerBaseCfg.startDelayTime);
            }
        }
    }
    public void PlayBournoutEffect(float startDelayTime)
    {
        // Cancelling the pending stop first keeps a stop scheduled by an earlier call from cutting
        // this new burnout short.
        CancelInvoke("StopBurnoutEffect");
        // Each wheel effect is cloned from Resources once, under the LeftWheelSocket or
        // RightWheelSocket child of meshWithAnimTrans, with its scale reset to one. Later calls
        // only reactivate the existing clone.
        if (null == burnoutEffectL)
        {
            burnoutEffectL = ssGameWorld.Clone(Resources.Load(playerBaseCfg.BurnoutEffectPath) as GameObject, meshWithAnimTrans.Find("LeftWheelSocket")) as GameObject;
            if (null != burnoutEffectL)
            {
                burnoutEffectL.transform.localScale = Vector3.one;
            }
        }
        else
        {
            burnoutEffectL.SetActiveRecursively(true);
        }
        if (null == burnoutEffectR)
        {
            burnoutEffectR = ssGameWorld.Clone(Resources.Load(playerBaseCfg.BurnoutEffectPath) as GameObject, meshWithAnimTrans.Find("RightWheelSocket")) as GameObject;
            if (null != burnoutEffectR)
            {
                burnoutEffectR.transform.localScale = Vector3.one;
            }
        }
        else
        {
            burnoutEffectR.SetActiveRecursively(true);
        }
        // Two timers follow. The smoke turns off after BurnoutLastTime, and the ignition effect
        // starts after startDelayTime; the two delays are independent of each other.
        Invoke("StopBurnoutEffect", playerBaseCfg.BurnoutLastTime);
        Invoke("PlayStartEffect", startDelayTime);
    }
    /// <summary>
    /// 停止引擎轮子上的烟雾效果
    /// </summary>
    private void StopBurnoutEffect()
    {
        if (null != burnoutEffectL)
        {
            burnoutEffectL.SetActiveRecursively(false);
        }
        if (null != burnoutEffectR)
        {
            burnoutEffectR.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 播放沉重的点火启动特效
    /// </summary>
    public void PlayStartEffect()
    {
        // This mirrors the burnout logic: drop any pending stop, create the effect under
        // meshWithAnimTrans on first use or reactivate it later, then schedule the stop after
        // startLifeTime.
        CancelInvoke("StopStartEffect");
        if (null == startEffect)
        {
            startEffect = ssGameWorld.Clone(Resources.Load(playerBaseCfg.StartShakingEffectPath) as GameObject, meshWithAnimTrans) as GameObject;
        }
        else
        {
            startEffect.SetActiveRecursively(true);
        }
        Invoke("StopStartEffect", playerBaseCfg.startLifeTime);
    }
    /// <summary>
    /// 停止沉重的点火启动特效
    /// </summary>
    private void StopStartEffect()
    {
        if (null != startEffect)
        {
            startEffect.SetActiveRecursively(false);
        }
    }

    //初始化汽车动画及其动画state机制
    protected override void InitAnimation(Animation anim)
    {
        // Config clips are added only when the Animation does not already hold a clip with that
        // name, so calling this again does not duplicate clips.
        VehicleAnimation = anim;
        foreach (AnimationClip VehicleClip in playerBaseCfg.Animations)
        {
            if (VehicleClip != null && VehicleAnimation.GetClip(VehicleClip.name) == null)
            {
                VehicleAnimation.AddClip(VehicleClip, VehicleClip.name);
            }
        }
        // Root animations go on the GameObject's own animation component, if there is one, and are
        // added without the name check used above.
        if (animation)
        {
            foreach (AnimationClip RootClip in playerBaseCfg.RootAnimations)
            {
                animation.AddClip(RootClip, RootClip.name);
            }
        }
        // The "None" state is enabled at full weight as the resting pose, so the config or the
        // model must supply a clip called "None".
        VehicleAnimation["None"].enabled = true;
        VehicleAnimation["None"].weight = 1.0f;
        // For a ghost rider, gameStateAnimation is replaced with a single limiter keyed by the
        // GHOST_RIDER timeline state. The limiter lists the spawn, idle, death and landing clips
        // plus every jump name in animJumpName.
        if (IsGhostRider)
        {
            gameStateAnimation = new Dictionary<ssGameWorld.GameTimelineState, ssVehicle.AnimationLimiter>();
            ssVehicle.AnimationLimiter al = new ssVehicle.AnimationLimiter();
            al.AddAnim("NpcCar_SoulMotor_Spawn");
            al.AddAnim("NpcCar_SoulMotor_Idle");
            al.AddAnim("NpcCar_SoulMotor_Death");
            al.AddAnim("PlayerCar_Landing");
            for (int i = 0, c = animJumpName.Count; i < c; ++i)
            {
                string n = animJumpName[i] as string;
                al.AddAnim(n);
            }
            gameStateAnimation.Add(ssGameWorld.GameTimelineState.GHOST_RIDER, al);
        }
    }
    //初始化
    public override void Init(Protocol.VehiclePhyParam param)	    //初始化车辆状态
    {
        // Almost every server value is scaled by BossBattleHpRatioInOne. SaveVehicleParam scales
        // the same fields by BossBattleHpRatio, so a field added to one method needs its matching
        // scaling in the other.
        VehicleID = param.dwVehicleID;
        InitialSpeed = param.dwInitialSpeed * BossBattleHpRatioInOne;
        Damping = param.dwDamping * BossBattleHpRatioInOne;
        Bounciness = param.dwBounciness * BossBattleHpRatioInOne;
        Mass = param.dwMass * BossBattleHpRatioInOne;
        // NativeMass keeps the mass as loaded, and SaveVehicleParam writes NativeMass, not Mass.
        // Later changes to Mass are therefore not sent back.
        NativeMass = Mass;
        ChangeSubTrackMaxSpeed = param.dwChangeSubTrackMaxSpeed * BossBattleHpRatioInOne;
        ChangeSubTrackMinSpeed = param.dwChangeSubTrackMinSpeed * BossBattleHpRatioInOne;
        JumpSpeed = param.dwJumpSpeed * BossBattleHpRatioInOne;
        JumpCD = param.dwJumpCD * BossBattleHpRatioInOne;
        Gravity = param.dwGravity * BossBattleHpRatioInOne;
        MaxFuelTankCapacity = param.dwTankCapacity * BossBattleHpRatioInOne;
        mWinAccelCoef.Value = param.dwWinAccelCoef * BossBattleHpRatioInOne;
        // These two rates arrive in ten-thousandths, so 2500 becomes 0.25. SaveVehicleParam
        // multiplies by 10000 and casts to uint, and that cast truncates toward zero.
        GasStationAddGasRate = param.dwCheckPointGasTenThousandRatio * 0.0001f;
        EmergentGasAddGasRate = param.dwEmergentGasTenThosandRatio * 0.0001f;
        PossessData.MaxPossessTime = param.wHijackTime * BossBattleHpRatioInOne;
        // The display name comes from the local profile row for this VehicleID, not from the
        // server message.
        Name = StringUtility.UTF8BytesToString(ref ssPlayerProfile.Instance.GetVehicleParam(VehicleID).szName);

        AccelCoef = param.dwAccelCoef * BossBattleHpRatioInOne;
        // As in the other Init, a ghost rider's MaxSpeed is GhostRiderMaxSpeed, and NormalMaxSpeed
        // mirrors the chosen value.
        MaxSpeed = IsGhostRider ? GhostRiderMaxSpeed : param.dwMaxSpeed * BossBattleHpRatioInOne;
        NormalMaxSpeed.Value = MaxSpeed;

        GasConsumeSpeed = param.dwGasConsumSpeed * BossBattleHpRatioInOne;
        HP = (int)param.dwLife;
        ssPlayerProfile m_PersistentData = ssPlayerProfile.Instance;
        AccelerationCurve = m_PersistentData.GetAccelCurve(param.bAccelerationCurveID);
        WindAccelCurve = m_PersistentData.GetWinAccelCurve(param.bWinAccelCurveID);
        CollisionSpeed = param.iCollisionSpeed * BossBattleHpRatioInOne;
        MaxCollisionStayTime = param.dwMaxCollisionStayTime * BossBattleHpRatioInOne;
        // The collision box scale and the relay crash box depth are applied through ScaleCha.
        // SaveVehicleParam reads them back through GetChaScale.
        ScaleCha(new Vector3(param.wChaDistRatioX * BossBattleHpRatioInOne, param.wChaDistRatioY * BossBattleHpRatioInOne, param.wChaDistRatioZ * BossBattleHpRatioInOne),
            param.dwRelayCrashBoxZ * BossBattleHpRatioInOne);
        CrashGasConsumeRate.Value = param.dwCrashGasConsume * BossBattleHpRatioInOne;
        GreatCheckBoxSize.x = param.dwGreatChaDistRatioX * BossBattleHpRatioInOne;
        GreatCheckBoxSize.y = param.dwGreatChaDistRatioY * BossBattleHpRatioInOne;
        GreatCheckBoxSize.z = param.dwGreatChaDistRatioZ * BossBattleHpRatioInOne;
        PerfectCheckBoxSize.x = param.dwPerfectChaDistRatioX * BossBattleHpRatioInOne;
        PerfectCheckBoxSize.y = param.dwPerfectChaDistRatioY * BossBattleHpRatioInOne;
        PerfectCheckBoxSize.z = param.dwPerfectChaDistRatioZ * BossBattleHpRatioInOne;

        GameDataStaticMgr.VehicleID = VehicleID;

        // The buffer lifetimes from the message are handed to BufferMgr here and written back by
        // SaveUpdateBufferLife when saving.
        BufferMgr.SeverUpdateBufferLife(param);
        //以下什么时候调整，什么时候还原
        if (ssPlayerInfo.Instance.StartGameDataParam != null)
        {
            // The score ratio comes from StartGameDataParam, not from the vehicle message, and is
            // left unchanged when no start data exists.
            scoreMgr.ScoreFactor = ssPlayerInfo.Instance.StartGameDataParam.wScoreRatio * BossBattleHpRatioInOne;
        }
        scoreMgr.EnergyScoreFactor = param.dwEnergyBombScoreRatio * BossBattleHpRatioInOne;
        scoreMgr.ShootScoreFactor = param.dwShootScoreRatio * BossBattleHpRatioInOne;

        UID = ssPlayerInfo.ID;
        VehicleName = ssPlayerInfo.NickName;
        //StartGameData部分
        if (IsSelfVehicle)
        {
            // Combo thresholds, weapons and friend-relay binding are read from the start data only
            // for the player's own vehicle.
            StartGameData StartGameData = ssPlayerInfo.Instance.StartGameDataParam;
            if (StartGameData != null)
            {
                if (StartGameData.bHasComboModeCfg == 1)
                {
                    ComboModeCfg ModeCfgValue = StartGameData.stComboModeCfg;
                    minDestroyEnergy = (float)ModeCfgValue.dwFirstLvlPowerThreshold;
                    minOilFreeEnergy = (float)ModeCfgValue.dwSecondLvlPowerThreshold;
                    // This value is divided by BossBattleHpRatio rather than multiplied by
                    // BossBattleHpRatioInOne like the other fields.
                    consumePowerValueCrashCar = ModeCfgValue.dwConsumePowerValueCrashCar / BossBattleHpRatio;
                }
                if (StartGameData.bHasDFModeInfo == 1)
                {
                    DFModeInfo ModeInfoValue = StartGameData.stDFModeInfo;
                    int nWeaponNum = ModeInfoValue.bWeaponNum;
                    if (nWeaponNum > 0)
                    {
                        int nMaxLen = ModeInfoValue.astWeaponParam.Length;
                        // An error is logged when the server's weapon count reaches or exceeds the
                        // array length. The loop still loads only min(count, length) entries.
                        // Example: bWeaponNum 5 with an array of 3 logs and adds weapons 0 to 2.
                        if (nWeaponNum >= nMaxLen)
                        {
                            ssLogger.LogErrorFinalDistribution("服务器下发的武器数量(" + ModeInfoValue.bWeaponNum + ")超过了武器数组的长度（" + ModeInfoValue.astWeaponParam.Length + ")");
                        }
                        int nEnd = Mathf.Min(nWeaponNum, nMaxLen);
                        // The weapon controller is created only when at least one weapon is
                        // declared, and it is created before the AddWeapon calls.
                        CreateWeaponController();
                        for (int i = 0; i < nEnd; ++i)
                        {
                            WeaponParam WeaponParamValue = ModeInfoValue.astWeaponParam[i];
                            AddWeapon(i, WeaponParamValue);
                        }

                    }
                }

                //服务器发哪辆车，就当哪辆车是好友接力赛车，客户端发回哪辆车的参数又受到什么伤害也是以那个参数为准
                if (StartGameData.bHasFriendRelayCarParam==1)
                {
                    // When the start data carries a relay car, its parameters are kept, and the
                    // currently bound friend UID is added to m_BindedFriendList with
                    // wTimeToNextBind. Otherwise the stored relay parameters are cleared.
                    friendVehiclePhyParam = ssPlayerInfo.Instance.StartGameDataParam.stFriendRelayCarVehicleParam;
                    ssFriendRelayInfo.m_BindedFriendList.Add(ssFriendRelayInfo.dwCurrentBindFriendUID, ssFriendRelayInfo.wTimeToNextBind);
                }
                else
                {
                    friendVehiclePhyParam = null;
                }
            }


        }
        else if (IsFriendVehicle)
        {
            // A friend relay vehicle gets one main weapon in slot 0. The shared
            // FriendRelayDFModePara is then set to null, so the data is used once.
            DFModeVisibleInfo ModeInfoValue = ssPlayerInfo.Instance.FriendRelayDFModePara;
            if (ModeInfoValue != null)
            {
                CreateWeaponController();
                this.AddWeapon(0, ModeInfoValue.dwMainWeaponID, (uint)ModeInfoValue.wMainWeaponLvl);
                ssPlayerInfo.Instance.FriendRelayDFModePara = null;
            }
        }
    }
    public void SaveVehicleParam(ref Protocol.VehiclePhyParam param)
    {
        // A null parameter returns without writing anything.
        if (null == param)
        {
            return;
        }
        param.dwVehicleID = VehicleID;
        // Each float is multiplied by BossBattleHpRatio and cast to an unsigned integer. The cast
        // truncates any fraction, so a product of 12.9 is stored as 12.
        param.dwInitialSpeed = (uint)(InitialSpeed * BossBattleHpRatio);
        param.dwDamping = (uint)(Damping * BossBattleHpRatio);
        param.dwBounciness = (uint)(Bounciness * BossBattleHpRatio);
        param.dwMass = (uint)(NativeMass * BossBattleHpRatio);
        param.dwChangeSubTrackMaxSpeed = (uint)(ChangeSubTrackMaxSpeed * BossBattleHpRatio);
        param.dwChangeSubTrackMinSpeed = (uint)(ChangeSubTrackMinSpeed * BossBattleHpRatio);
        param.dwJumpSpeed = (uint)(JumpSpeed * BossBattleHpRatio);
        param.dwJumpCD = (uint)(JumpCD * BossBattleHpRatio);
        param.dwGravity = (uint)(Gravity * BossBattleHpRatio);
        param.dwTankCapacity = (uint)(MaxFuelTankCapacity * BossBattleHpRatio);
        param.dwWinAccelCoef = (uint)(mWinAccelCoef.Value * BossBattleHpRatio);
        // The gas rates go back to ten-thousandths, so 0.25 becomes 2500.
        param.dwCheckPointGasTenThousandRatio = (uint)(GasStationAddGasRate * 10000);
        param.dwEmergentGasTenThosandRatio = (uint)(EmergentGasAddGasRate * 10000);
        param.dwAccelCoef = (uint)(AccelCoef * BossBattleHpRatio);
        // 骑手车的MaxSpeed需要反馈给宿主汽车
        float MaxSpeedValue = (IsGhostRider && (ghostRiderOwnerVehicle != null)) ? ghostRiderOwnerVehicle.MaxSpeed : MaxSpeed;
        param.dwMaxSpeed = (uint)(MaxSpeedValue * BossBattleHpRatio);
        param.dwGasConsumSpeed = (uint)(GasConsumeSpeed * BossBattleHpRatio);
        // HP is written unscaled, matching the load side, which casts dwLife straight to int.
        param.dwLife = (uint)HP;
        param.wHijackTime = (ushort)(PossessData.MaxPossessTime * BossBattleHpRatio);
        param.dwCrashGasConsume = (uint)(CrashGasConsumeRate.Value * BossBattleHpRatio);
        param.dwGreatChaDistRatioX = (uint)(GreatCheckBoxSize.x * BossBattleHpRatio);
        param.dwGreatChaDistRatioY = (uint)(GreatCheckBoxSize.y * BossBattleHpRatio);
        param.dwGreatChaDistRatioZ = (uint)(GreatCheckBoxSize.z * BossBattleHpRatio);
        param.dwPerfectChaDistRatioX = (uint)(PerfectCheckBoxSize.x * BossBattleHpRatio);
        param.dwPerfectChaDistRatioY = (uint)(PerfectCheckBoxSize.y * BossBattleHpRatio);
        param.dwPerfectChaDistRatioZ = (uint)(PerfectCheckBoxSize.z * BossBattleHpRatio);
        param.iCollisionSpeed = (int)(CollisionSpeed * BossBattleHpRatio);
        param.dwMaxCollisionStayTime = (uint)(MaxCollisionStayTime * BossBattleHpRatio);
        // GetChaScale fills the three collision box ratios directly in the message through ref
        // arguments.
        GetChaScale(ref param.wChaDistRatioX, ref param.wChaDistRatioY, ref param.wChaDistRatioZ);
        BufferMgr.SaveUpdateBufferLife(ref param);
        //以下什么时候调整，什么时候还原
        if (ssPlayerInfo.Instance.StartGameDataParam != null)
        {
            // The score ratio goes back into the shared StartGameDataParam, not into the vehicle
            // message, and only when start data exists.
            ssPlayerInfo.Instance.StartGameDataParam.wScoreRatio = (ushort)(scoreMgr.ScoreFactor * BossBattleHpRatio);
        }
        param.dwEnergyBombScoreRatio = (uint)(scoreMgr.EnergyScoreFactor * BossBattleHpRatio);
        param.dwShootScoreRatio = (uint)(scoreMgr.ShootScoreFactor * BossBattleHpRatio);
    }
    /// <summary>
    /// 根据汽车音效名字得到类型
    /// </summary>
    private VehicleSoundType GetClipTypeByName(string clipName)
    {
        // Enum values are checked in order from frontCollision up to, but not including, VST_END.
        // The first value whose name appears anywhere in the clip name wins, so a clip named
        // "car_frontCollision_02" maps to frontCollision. If one value's name contains another's,
        // the earlier value is chosen. A name matching no value gives none.
        for (VehicleSoundType i = VehicleSoundType.frontCollision; i < VehicleSoundType.VST_END; ++i)
        {
            string soundName = i.ToString();
            if (clipName.Contains(soundName))
            {
                return i;
            }
        }
        return VehicleSoundType.none;
    }
    //初始化音效
    protected override void InitSound()//初始化声音
    {
        // A vehicle currently possessing an NPC skips sound loading entirely and keeps its
        // existing CarAudioEffects.
        if (PossessData.bPossessNPC)
        {
            return;
        }
        BaseVehicleCfg m_CarConfig = playerCfg.GetComponent<BaseVehicleCfg>();
        //load all effec clip

        CarAudioEffects = new List<AudioClip>[(int)VehicleSoundType.VST_END];
        // CarAudioEffects has one slot per sound type. A slot's list is created the first time a
        // clip of that type loads, so several clips of one type pile into the same list. Types
        // with no clip keep a null slot. Names that fail to load, or that match no type, are
        // dropped.
        foreach (string AudioName in m_CarConfig.AndioNames)
        {
            if (!string.IsNullOrEmpty(AudioName))
            {
                AudioClip SoundClip = Resources.Load(VehicleSoundPath + AudioName) as AudioClip;
                if (SoundClip != null)
                {
                    if (!string.IsNullOrEmpty(AudioName))
                    {
                        VehicleSoundType id = GetClipTypeByName(AudioName);
                        if (id != VehicleSoundType.none)
                        {
                            if (CarAudioEffects[(int)id] == null)
                            {
                                CarAudioEffects[(int)id] = new List<AudioClip>();
                            }
                            CarAudioEffects[(int)id].Add(SoundClip);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 销毁几个私有资源如下
    /// </summary>
    protected override void OnDestroy()
    {
        // Cleanup runs only when there is no game world, or when this vehicle is the world's
        // current player vehicle. Any other instance does nothing here, not even base.OnDestroy.
        if (!gameWorld || gameWorld.PlayerVehicle == this)
        {
            if (null != mVehicleSounds)
            {
                for (int i = 0; i < mVehicleSounds.Length; ++i)
                {
                    // The AudioSources are destroyed and the two sound lists emptied before the
                    // base teardown. Afterwards the world's player reference is cleared, all audio
                    // clips held by ResourceManager are released, and the mode flags are reset.
                    Destroy(mVehicleSounds[i]);
                }
                mVehicleSounds = null;
            }
            if (null != ExplosingSounds)
            {
                ExplosingSounds.Clear();
            }
            if (null != PassingSounds)
            {
                PassingSounds.Clear();
            }
            ExplosingSounds = null;
            PassingSounds = null;
            base.OnDestroy();
            if (gameWorld != null)
            {
                gameWorld.PlayerVehicle = null;
            }
            ResourceManager.Instance.ReleaseResOf(ResourceManager.EType.audioclip);
            EnergyFull = false;
            ForbidEnergyAdd = false;
            InRockFallMode = false;
            InAwardLevelStatus = false;
            StartCutTest = false;
            dragDirection = DragDirection.E_None;
        }
    }
    public void ResetActivity()
    {
        // The root object is activated first, and then every descendant gets back the active flag
        // recorded by BuildActivityTable.
        gameObject.active = true;
        ResetActivityInternal(null);
    }
    protected void ResetActivityInternal(Transform TM)
    {
        // A null transform means "start from selfTransform", which is how the public entry point
        // begins the walk.
        if (!TM)
        {
            TM = selfTransform;
        }
        GameObject TempTanObject = null;
        bool TempInit = false;
        foreach (Transform T in TM)
        {
            TempTanObject = T.gameObject;
            if (ActivityTable.ContainsKey(TempTanObject))
            {
                TempInit = ActivityTable[TempTanObject];
                // Setting the flag to its opposite and then back forces a real state change even
                // when the object already holds the recorded value. A child recorded as active
                // therefore goes through a deactivate and reactivate cycle.
                TempTanObject.active = !TempInit;
                TempTanObject.active = TempInit;
            }
            // The recursion continues into children that have no table entry, so their descendants
            // can still be restored.
            ResetActivityInternal(T);
        }
    }

    /// <summary>
    /// Records the active flag of every descendant under the given transform, or under
    /// selfTransform when null. ResetActivity can restore only objects recorded here.
    /// </summary>
    protected void BuildActivityTable(Transform TM)
    {
        if (!TM)
        {
            TM = selfTransform;
        }
        GameObject TempTanObject = null;
        foreach (Transform T in TM)
        {
            TempTanObject = T.gameObject;
            ActivityTable[TempTanObject] = TempTanObject.active;
            BuildActivityTable(T);
        }
    }
    /// <summary>
    /// 外部调用启动游戏
    /// </summary>
    public void ManualStart()
    {
        // realStartGame is set before Start runs, so Start already sees the game as truly started.
        realStartGame = true;
        Start();
    }
    public void InitSkill()
    {
        // Skills are set up only when start data has arrived; otherwise this call does nothing.
        StartGameData StartGameData = ssPlayerInfo.Instance.StartGameDataParam;
        if (StartGameData != null)
        {
            InitVehicleSkillParam(StartGameData.bVehicleSkillNum, StartGameData.astVehicleSkill);
        }
    }
    /// <summary>
    /// 真实启动游戏
    /// </summary>
    public void RealStartGame()
    {
        // Both special-mode flags are cleared before the engine loop starts. realStartGame is then
        // set, and any drag direction left over from before the start is reset.
        InRockFallMode = false;
        InAwardLevelStatus = false;

        PlayVehicleSound(VehicleSoundType.engineSound3, false, EngineSoundVolume, true);
        realStartGame = true;
        dragDirection = DragDirection.E_None;
    }
}
