/*
 * Race-car ECU: reads the motion controller, suspension and car transform to answer the base
 * class's vehicle queries, and each Update works out a VehicleState and drives back lights,
 * shaking and sound. SetRaceCarDestroyed starts a crash sequence: it freezes motion, plays destroy
 * animations and effects, and starts timers. Later Update calls consume those timers to unfreeze
 * the car, move it forward along the track and hold a no-collision Reset state. Initialize must
 * run before Update, because Update and most readers dereference the motion, suspension and visual
 * controllers without null checks.
 */
using UnityEngine;

public class NssRaceCarECU : NssVehicleBaseECU
{
    #region Engine Sound Constants
    private const float ENGINE_VOL_MIN        = 0.5f;
    private const float ENGINE_VOL_MAX        = 0.8f;
    #endregion

    #region Tire Sound Constant
    private const float MAX_TIRE_PITCH        = 0.7f;
    private const float TIRE_PITCH_THRESHOLD  = 0.3f;
    #endregion

    /// <summary>
    /// Durations passed to NssTimeCoef.Start, in the same units as the deltaTime that Update feeds
    /// to TimePass; RESETPOSISION is instead a distance added to the track curve length.
    /// </summary>
    private const float TIME_SCALE_RESET_TIME  = 0.39f;
    private const float CAR_DESTROY_LOCK_TIME  = 0.5f;
    private const float CARDESTROYDURATION     = 1.5f;
    private const float RESETPOSISION          = 15.0f;
    private const float CAR_NO_COLLISION_TIME  = 2.4f;
    private const float SUPER_ADITION_ACC_RATION  = 1.5f;
    private const float PERFECT_ADITION_ACC_RATION  = 2.0f;
    private const float DESTROY_EFFECT_TIME  = 2.0f;
    private const string SHADOW_NODE       = "Shadow";
    private const float SHAKING_EXTRA_ACC  = 3.0f;
    private const float MIN_TRIGGER_TIME   = 5;

    private IDwInGameTutorialMgr _mTutorialMgr = null;

    /// <summary>
    /// Fetched lazily from GamePub on first use and cached; AddRoundCount is its only reader.
    /// </summary>
    private IDwInGameTutorialMgr mTutorialMgr
    {
        get
        {
            if (_mTutorialMgr == null)
            {
                _mTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
            }
            return _mTutorialMgr;
        }
    }
    
    private NssRaceCarEngingPitch mEnginePitch;
    private NssRaceCarWndNoise mWindNoisePlayer;
    
    private float mExtraAccelerateVal;
    
    private NssRaceCarTrackMotionCtrl mMotionCtrl;
    
    private NssRaceCarTransmission mTransmission;
	private NssRaceCarSuspension   mSuspension;
	private NssRaceCarVisualCtrl mEffectCtrl;
	private VehicleSteerDir mSteeringDir;
	private float mSteerValue;
    private float mThrottleVal;
	private NssRaceCar mCar;
	private VehicleState mVehicleState;
	private int mRoundCount;

	/// <summary>
	/// Starts false, so no engine, wind, tire or border sound runs until ToggleSound(true).
	/// </summary>
	private bool mUpdateSound;
    
    private NssTimeCoef mCarDestroyTimer = new NssTimeCoef();
		
	private AudioClip[] mEngineSnd;
    private AudioClip   mGearSnd;
    private AudioSource mCurEngineSnd;
	private AudioClip mWindNoiseSnd;
    private AudioClip mTireSnd;
    private AudioSource mCurTireSnd;
    private AudioClip           mBorderCollClip;
    private AudioSource         mBorderCollSnd;
    private float               mBorderCollSndTimer;
	    
    private bool mDestroy = false;
    private bool mTimeScale = false;
    /// <summary>
    /// Starts true, so the delayed-freeze branch in Update stays off until a non-active destroy
    /// clears it.
    /// </summary>
    private bool mCarLock = true;
    private bool mBackLightOn = true;
    private bool mActive = true;
    private bool mResetStatu = false;
    
    private NssTimeCoef mTimeScaleTimer = new NssTimeCoef();
    private NssTimeCoef mCarDestroyLockTimer = new NssTimeCoef();
    private NssTimeCoef mCarResetTimer = new NssTimeCoef();
    
    private float mDriftSoundRandStartValue = 1.0f;
    private float mDriftSoundRandEndLength = 4.0f;
    /// <summary>
    /// Shapes the tire-sound volume while drifting; Initialize builds it, and mCurFadeInTime is the
    /// point at which it is sampled.
    /// </summary>
    private InterpolatingFunction mFadeInFunc;
    private float mCurFadeInTime;
    private IVehicleEffectMgr  mVehEffMgr = null;
    
    /// <summary>
    /// Both are looked up on first need and then cached; mCarCollisionType comes from the model
    /// GameObject, the params from the root GameObject.
    /// </summary>
    private NssRaceCarCollisionParams mCarCollisionParam = null;
    private NssCollisionBaseObject mCarCollisionType = null;
    
    public NssRaceCarECU(NssRaceCar c)
    {
        mCar = c;
        mVehEffMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
    }
    
	/// <summary>
	/// Stores the controllers that every later query reads. It also sets up a logarithmic fade that
	/// goes from 0 to 1 over a span of 0.3, for the drift tire sound.
	/// </summary>
	public	void 	Initialize(  NssRaceCarTransmission tm,NssRaceCarTrackMotionCtrl cm, NssRaceCarSuspension sp, NssRaceCarVisualCtrl ef)
    {
		mMotionCtrl     = cm;
		mTransmission   = tm;
		mSuspension     = sp;
        mEffectCtrl     = ef;
        mFadeInFunc     = new InterpolatingFuncLogarithm();
        mFadeInFunc.StartValue = 0.0;
        mFadeInFunc.TargetValue = 1.0;
        mFadeInFunc.AnimationSpan = 0.3;
    }
    
    
	/// <summary>
	/// Stops looping sounds and drops every clip. SetSound has to be called again before sound
	/// updates resume, otherwise the lazy setup in _UpdateVehicleSound would hand null clips to the
	/// new pitch and wind players.
	/// </summary>
	public void Release()
    {
        // The engine-pitch and wind-noise singletons were only started if mEnginePitch was
        // created, so they are only stopped in that case.
        if (mEnginePitch != null)
        {
            EnginePitchResolver.Instance().Stop();
            WindNoiseGenerator.Instance().StopNoise();
            
            mEnginePitch = null;
        }
        
        mEngineSnd = null;

        if (mCurTireSnd != null)
        {
            mCurTireSnd.Stop();
            mCurTireSnd = null;
        }
        mCurFadeInTime = 0.0f;

        if (mBorderCollSnd != null)
        {
            mBorderCollSnd.Stop();
            mBorderCollSnd = null;
        }
        mBorderCollSndTimer = 0.0f;

        mTireSnd = null;
        mGearSnd = null;
        
        mBorderCollClip = null;
	}

    /// <summary>
    /// Only stores the clips. The players are built on the first sound update, so clips set after
    /// that update reach only the tire and border-collision sounds.
    /// </summary>
    public void SetSound(
        AudioClip[]   engineSnd, 
        AudioClip     gearSnd,
        AudioClip     tireSnd, 
        AudioClip      windNoise,
        AudioClip      collSnd)
    {
        mEngineSnd = engineSnd;
        mTireSnd   = tireSnd;
        mGearSnd = gearSnd;
        mWindNoiseSnd = windNoise;
        mBorderCollClip = collSnd;
    }
    
    /// <summary>
    /// This is the only suspension reader here that checks for null; it returns null before
    /// Initialize or when no suspension output exists.
    /// </summary>
    public override Transform GetPickedGround()
    {
        if (mSuspension == null || mSuspension.OutputData == null)
        {
            return null;
        }
        
        return mSuspension.OutputData.PickTrans;
    }
    
    public override float ReadVehicleOffsetSpeed()
    {
        return mMotionCtrl.OffsetSpeed;
    }

    public override float GetFrontWheelZ()
    {
        return mSuspension.FrontWheelZ;
    }

    public override float GetHWheelAxis()
    {
        return mSuspension.HWheelAxis;
    }

    public override float GetVWheelAxis()
    {
        return mSuspension.VWheelAxis;
    }
    
    public override float ReadVehicleKMPH()
    {
        return NssVehicleTools.CalcuVehicleKMPH(mMotionCtrl.LinearVel);
    }
    
    public override float ReadVehicleMPS()
    {
        return NssVehicleTools.CalcuVehicleMPS(mMotionCtrl.LinearVel);
    }

    public override Vector3 ReadVehicleLinearVel()
    {
        return mMotionCtrl.LinearVel;
    }

    public override Vector3 ReadVehiclePosition()
    {
        return mCar.GetTransform().position;
    }
    
    public override Vector3 ReadVehicleForwardDir()
    {
        return mCar.GetTransform().forward;
    }
    
    public override Quaternion GetVehicleRotation()
    {
        return mCar.GetTransform().rotation;
    }
    
    public override float GetWheelRadius()
    {
        return mCar.GetRaceCarParams().WheelRadius;
    }
    
    public override float GetWheelTurnCoef()
    {
        return mSuspension.GetWheelTurnCoef();
    }
    
    /// <summary>
    /// When the car is airborne, the car's own up vector is used in place of the suspension contact
    /// normal.
    /// </summary>
    public override Vector3 GetSuspensionNormal()
    {
        if (mSuspension.IsOnGround)
        {
            return mSuspension.SuspensionNormal;
        }
        
        return mCar.GetTransform().up;
    }

    public override Vector3 ReadVehicleUpDir()
    {
        return mCar.GetTransform().up;
    }
    
    public override float ReadVehicleExtraAccelerateVal()
    {
        return mExtraAccelerateVal;
    }
    
    public override Vector3 ReadVehicleRightDir()
    {
        return mCar.GetTransform().right;
    }
    
    public override float ReadVehicleThrottleVal()
    {
        return mThrottleVal;
    }
    
    public override float ReadVehicleEngineAccelerateVal()
    {
        return mMotionCtrl.EngineAcceleration;
    }

    public override float ReadVehicleTopMPS()
    {
        return mCar.GetParamsWrap().GetForwardTopSpeed();
    }

    public override float GetDriftStartSpeed()
    {
        return mCar.GetRaceCarParams().DriftStartSpeed;
    }
    
    public override float GetDriftLeaveTime()
    {
        return mCar.GetRaceCarParams().DriftLeaveTime;
    }
    
    public override void ToggleSuspension(bool onoff)
    {
        mSuspension.IsUpdateSpring = onoff;
    }
    
    public override void ToggleSound(bool onoff)
    {
        mUpdateSound = onoff;
    }
    
    public override float ReadVehicleDriftAngle()
    {
        return mMotionCtrl.DriftAngle;
    }
    
    /// <summary>
    /// Reports the controller's drift state only when this frame's state is still Drifting. A
    /// drifting car that is airborne, parked, destroyed or resetting therefore reports NoDrift.
    /// </summary>
    public override VehicleDriftState GetVehicleDriftState()
    {
        if (mVehicleState == VehicleState.Drifting)
        {
            return mMotionCtrl.DriftringState;
        }
        
        return VehicleDriftState.NoDrift;
    }

	public override void ToggleVehicleShaking( bool onoff )
	{
		mSuspension.IsForceShaking = onoff;
	}

    public override float GetMaxDriftAngle()
    {
        return mMotionCtrl.CurrMaxDriftAngle();
    }
    
    /// <summary>
    /// Rebuilds the vehicle state from scratch each frame. Later checks override earlier ones, in
    /// the order Running, Drifting, Leaping, Parking, Destroyed, Reset. It then advances the
    /// destroy, lock, time-scale and reset timers.
    /// </summary>
    public void Update(float deltaTime)
    {
    	mExtraAccelerateVal = mMotionCtrl.MotionParams.mExtraAcceleration;
        mSteeringDir = mMotionCtrl.MotionParams.mSteerDir;
        mSteerValue = mMotionCtrl.MotionParams.mSteerVal;
        mThrottleVal = mMotionCtrl.MotionParams.mThrottleVal;
        mVehicleState = VehicleState.Running;
		
        VehicleSteerDir driftDir = VehicleSteerDir.None;
        bool isNitou = false;
        // While the car drifts, the drift direction replaces the steering direction copied from
        // MotionParams.
        mMotionCtrl.GetDriftingInfo(ref isNitou, ref driftDir);
        if (isNitou)
        {
            mVehicleState = VehicleState.Drifting;
            mSteeringDir = driftDir;
        }

        // BackLightOnOff is called only when the light changes, and the lights stay on only while
        // drifting. Because the flag starts true, the first non-drifting frame turns them off.
        if (isNitou)
        {
            if (!mBackLightOn)
            {
                mBackLightOn = true;
                mEffectCtrl.BackLightOnOff(mBackLightOn);
            }
        }
        else
        {
            if (mBackLightOn)
            {
		    	mBackLightOn = false;
		    	mEffectCtrl.BackLightOnOff(mBackLightOn);
            }
        }

        if (!mSuspension.IsOnGround)
        {
            mVehicleState = VehicleState.Leaping;
        }
        
        // Both thresholds must hold: a near-zero speed (magnitude below 0.001) and an almost
        // released throttle (below 0.00001).
        if (mMotionCtrl.LinearVel.magnitude < 0.001f && mMotionCtrl.MotionParams.mThrottleVal < 0.00001f)
        {
            mVehicleState = VehicleState.Parking;
        }
        
        // Sound runs at this point, so the drift tire sound sees Drifting, Leaping or Parking but
        // not the Destroyed or Reset overrides set below.
        if (mUpdateSound)
        {
            _UpdateVehicleSound(deltaTime);
        }
        
        if (mDestroy)
        {
            mVehicleState = VehicleState.Destroyed;
        }
        
        // This applies only to a destroy with bActive false, where mCarLock was cleared. The
        // freeze then happens when TimePass returns false for the lock timer,
        // CAR_DESTROY_LOCK_TIME after the crash, rather than at once.
        if (mDestroy && !mCarDestroyLockTimer.TimePass(deltaTime) && mCarLock == false)
        {
            ssLogger.Log(mCar.GetRootGO().name + "mCarDestroyLockTimer.TimePass(deltaTime) + mMotionCtrl.SetFreeze(true)");
            mMotionCtrl.SetFreeze(true);
            mCarLock = true;
        }
        
        // Sets the game time scale back to 1 when the crash time-scale timer ends. The reset is
        // skipped while the game is paused, but the flag is still cleared, so it is not retried
        // later.
        if (mTimeScale && !mTimeScaleTimer.TimePass(deltaTime))
        {
            if (!ssGame.Paused)
            {
                ssUtil.SetGameTimeScale(1.0f);
            }
            mTimeScale = false;
        }
        
        // Runs when the destroy timer ends, CARDESTROYDURATION after SetRaceCarDestroyed. It ends
        // the destroy phase and starts the no-collision Reset phase.
        if (mDestroy && !mCarDestroyTimer.TimePass(deltaTime))
        {
            mVehicleState = VehicleState.Reset;
            mDestroy = false;
            
            // Background NPC cars skip the unfreeze, the repositioning, the restore animation and
            // the shadow; only the reset timer below runs for them.
            if (mCar.GetActorType() != ActorType.ActorTypeBGNPC)
            {
                ssLogger.Log(mCar.GetRootGO().name + "mCarDestroyTimer.TimePass(deltaTime)  mMotionCtrl.SetFreeze(false)");
                mMotionCtrl.SetFreeze(false);
                float destValue = 0.0f;
                
                // An active crash moves the car 15 ahead along the track: a curve length of 120
                // gives 135. A non-active crash restarts it where it stopped.
                if (mActive)
                {
                    destValue = mMotionCtrl.CurrentCurveLength +RESETPOSISION;
                }
                else
                {
                    destValue = mMotionCtrl.CurrentCurveLength;
                }
                
                RoadPosition pos = new RoadPosition(destValue, 0);
                
                mMotionCtrl.ResetMotion(pos);  
                ssLogger.Log(mCar.GetRootGO().name + "mMotionCtrl.ResetMotion(Pos)");
                // Brings back the shadow that SetRaceCarDestroyed hid, and plays the restore
                // animation.
                NssRaceCarCollisionParams param = GetRaceCarCollisionParam();
                if (param != null)
                {
                    mCar.VisualCtrl.PlayAnimation(param.RaceCarAnimationRestore, 1.0f);
                    ssLogger.Log(mCar.GetRootGO().name + "PlayAnimation  animationName=" + param.RaceCarAnimationRestore);
                    Transform model = mCar.GetChassis();
                    Transform shadow = model.FindChild(SHADOW_NODE);
                    if (shadow != null)
                    {
                        shadow.gameObject.SetActiveRecursively(true);
                    }
                }
            }
            
            // mResetStatu keeps the state at Reset and makes SetRaceCarDestroyed ignore new
            // crashes until this timer ends.
            mCarResetTimer.Start(CAR_NO_COLLISION_TIME);
            mResetStatu = true;
        }
        
        if (mResetStatu)
        {
            mVehicleState = VehicleState.Reset;
        }
        
        // When the no-collision period ends, non-background cars return to the idle animation and
        // normal state handling resumes. With the durations above, this comes about 1.5 + 2.4 =
        // 3.9 after the crash.
        if (mResetStatu && !mCarResetTimer.TimePass(deltaTime))
        {
            if (mCar.GetActorType() != ActorType.ActorTypeBGNPC)
            {
                NssRaceCarCollisionParams param = GetRaceCarCollisionParam();
                if (param != null)
                {
                    mCar.VisualCtrl.PlayAnimation(param.RaceCarAnimationIdel, 1.0f);
                }
            }
            mResetStatu = false;
        }
        
        // Forced suspension shaking stays on only while extra acceleration exceeds 3.0, and is
        // switched on or off every frame.
        if (mMotionCtrl.GetExtraAcceleration() > SHAKING_EXTRA_ACC)
        {
			this.ToggleVehicleShaking( true );
        }
        else
        {
			this.ToggleVehicleShaking( false );
        }
    }
    
    public override Vector3 GetWheelLocalPos(int idx)
    {
        return mSuspension.GetWheelLocalPos(idx);
    }
    
    public override bool IsBorderColliding()
    {
        return mMotionCtrl.BorderColliding;
    }
    
    public override VehicleState GetVehicleState()
    {
        return mVehicleState;
    }
    
    public override VehicleSteerDir ReadVehicleSteeringDir()
    {
        return mSteeringDir;
    }
    
    public override float ReadVehicleSteeringValue()
    {
        return mSteerValue;
    }
    
    public override NssRaceCarCollisionParams GetRaceCarCollisionParam()
    {
        if (mCarCollisionParam == null)
        {
            mCarCollisionParam = mCar.GetRootGO().GetComponent<NssRaceCarCollisionParams>();
        }
        return mCarCollisionParam;
    }
    
    /// <summary>
    /// Nitrous effects take priority in the order Perfect, Super, plain Accelerate, and BoostSmall
    /// adds on top of whichever applies. For example, with ForwardTopSpeed 50, AccAditionTopSpeed
    /// 10 and SmallBoost 5, Perfect plus boost gives 50 + 10*2 + 5 = 75. Without an effect manager
    /// the base top speed is returned.
    /// </summary>
    public override float GetAccTopSpeed()
    {
        float top = mCar.GetRaceCarParams().ForwardTopSpeed;
        if (mVehEffMgr != null)
        {
            if (mVehEffMgr.IsVehicleInEffect(mCar, NssVehicleEffectType.No2Perfect))
            {
                top = mCar.GetRaceCarParams().ForwardTopSpeed + mCar.GetRaceCarParams().AccAditionTopSpeed * PERFECT_ADITION_ACC_RATION;
            }
            else if (mVehEffMgr.IsVehicleInEffect(mCar, NssVehicleEffectType.No2Super))
            {
                top = mCar.GetRaceCarParams().ForwardTopSpeed + mCar.GetRaceCarParams().AccAditionTopSpeed * SUPER_ADITION_ACC_RATION;
            }
            else if (mVehEffMgr.IsVehicleInEffect(mCar, NssVehicleEffectType.No2Accelerate))
            {
                top = mCar.GetRaceCarParams().ForwardTopSpeed + mCar.GetRaceCarParams().AccAditionTopSpeed ;
            }
             
            if (mVehEffMgr.IsVehicleInEffect(mCar, NssVehicleEffectType.BoostSmall))
            {
                top += mCar.GetRaceCarParams().SmallBoostAditionTopSpeed;
            }
        }
        return top;
    }
    
    /// <summary>
    /// Time.time of the last accepted call. Because it starts at 0, no round can be counted before
    /// Time.time reaches MIN_TRIGGER_TIME.
    /// </summary>
    private float mAddRountCountTime = 0.0f;
    
    /// <summary>
    /// Ignores calls that come less than MIN_TRIGGER_TIME after the last accepted one. For example,
    /// calls at 10 and 12 count only once.
    /// </summary>
    public override void AddRoundCount()
    {
        float curTime = Time.time;
        if (curTime - mAddRountCountTime >= MIN_TRIGGER_TIME)
        {
            // Once mRoundCount goes past the auto-navigation turn count, it stops growing, except
            // during the tutorial.
            if (mRoundCount <= mCar.ACC.GetCurrentAutoNaviTurnsNum() || mTutorialMgr.InTutorial())
            {
                mRoundCount++;
            }
            
            // The timestamp moves forward even when the count was capped, so a capped call still
            // opens a new debounce window.
            mAddRountCountTime = curTime;
        }
    }
    
    public override int GetCurRoundCount()
    {
        return mRoundCount;
    }
    
    /// <summary>
    /// Drives the engine-pitch and wind-noise singletons from the engine speed, loops the
    /// border-scrape sound while touching the track edge, and fades a tire squeal in while
    /// drifting.
    /// </summary>
    private void _UpdateVehicleSound(float fDelta)
    {
        int speed = 0;
        if (mMotionCtrl != null)
        {
            // Engine speed is truncated to an integer; 87.9 becomes 87.
            speed = (int)mMotionCtrl.EngineSpeed;
        }
        
        // The first call builds the players from the clips stored by SetSound and starts both
        // singletons. Release clears mEnginePitch, so the next call repeats this setup.
        if (mEnginePitch == null)
        {
            mEnginePitch = new NssRaceCarEngingPitch(mEngineSnd, mGearSnd);
            mWindNoisePlayer = new NssRaceCarWndNoise(mWindNoiseSnd);
            EnginePitchResolver.Instance().SetParams((int)mCar.GetParamsWrap().GetForwardTopSpeed(), mCar.GetRaceCarParams().GearCount, mEnginePitch);
            EnginePitchResolver.Instance().Start();
            
            // The last two arguments are 80% and 100% of the top speed, truncated: a top speed of
            // 62.5 gives 50 and 62.
            WindNoiseGenerator.Instance().SetParam(0.16f, 0.3f, 1.0f, 2.0f, mWindNoisePlayer, (int)(0.8 * mCar.GetParamsWrap().GetForwardTopSpeed()), (int)(1.0f * mCar.GetParamsWrap().GetForwardTopSpeed()));
            WindNoiseGenerator.Instance().StartNoise();
        }
        
        Vector3 collNormal = Vector3.zero;
        NssCurveBoundCollDir direc = NssCurveBoundCollDir.None;

        if (mMotionCtrl.GetCurveCollisionInfo(ref collNormal, ref direc))
        {
            mBorderCollSndTimer += fDelta;
            
            // The scrape sound starts only after contact has lasted longer than
            // TIRE_PITCH_THRESHOLD. It starts once per contact, and only if a clip was set.
            if (mBorderCollSndTimer > TIRE_PITCH_THRESHOLD &&
                mBorderCollSnd == null &&
                mBorderCollClip != null)
            {
                mBorderCollSnd = ssAudioManager.PlaySfx(mBorderCollClip, true);
            }
            
            EnginePitchResolver.Instance().SetEngineLoadFull(true);
        }
        else
        {
            // Losing contact stops the scrape and clears the timer, so the next contact has to
            // wait the threshold again.
            if (mBorderCollSnd != null)
            {
                mBorderCollSnd.Stop();
                mBorderCollSnd = null;
            }
            mBorderCollSndTimer = 0.0f;
            EnginePitchResolver.Instance().SetEngineLoadFull(false);
        }
        
        if (mEnginePitch != null)
        {
            
            EnginePitchResolver.Instance().UpdateSpeed(speed);
            EnginePitchResolver.Instance().Update(fDelta);
            WindNoiseGenerator.Instance().UpdateSpeed(speed);
        }

        if (mVehicleState == VehicleState.Drifting)
        {
            // The tire loop starts on the first drifting frame. Its volume begins at the fade
            // curve's start value, which is 0 as configured in Initialize.
            if (mCurTireSnd == null && mTireSnd != null)
            {
				mCurTireSnd = ssAudioManager.PlaySfx(mTireSnd, true);
                
                if (null != mCurTireSnd)
                {
                    float fStartTime = UnityEngine.Random.Range(mDriftSoundRandStartValue, mDriftSoundRandEndLength);
                    if (null != mFadeInFunc)
                    {
                        mCurTireSnd.volume = (float)mFadeInFunc.GetValueAtPoint(0.0);
                    }
                }

            }
            
            if (mEnginePitch != null)
            {
                EnginePitchResolver.Instance().SetDriftMode(true);
            }

            if (mCurTireSnd != null)
            {
                float driftAngle = mMotionCtrl.DriftAngle;
                float maxDriftAngle = mMotionCtrl.CurrMaxDriftAngle();
                if (maxDriftAngle > 0.001f)
                {
                    float angleRatio = Mathf.Clamp01(driftAngle / maxDriftAngle);
                    mCurTireSnd.pitch = 1.0f;
                }
                else
                {
                    mCurTireSnd.pitch = 1.0f;
                }

                // Fade time keeps growing over the drift, so the volume follows the curve up to
                // its target of 1 after its 0.3 span.
                mCurFadeInTime += fDelta;
                if (null != mFadeInFunc)
                {
                    mCurTireSnd.volume = (float)mFadeInFunc.GetValueAtPoint(mCurFadeInTime);
                }
            }
        }
        else
        {
            // Leaving the drift state stops the loop and rewinds the fade, so the next drift fades
            // in again.
            if (mCurTireSnd != null)
            {
                mCurFadeInTime = 0.0f;
                mCurTireSnd.Stop();
                mCurTireSnd = null;
            }
            
            if (mEnginePitch != null)
            {
                EnginePitchResolver.Instance().SetDriftMode(false);
            }
        }
    }
    
    /// <summary>
    /// Starts the crash sequence that Update finishes. bActive chooses between an immediate freeze
    /// with a 15 jump forward on reset, and a freeze delayed by the lock timer with no jump.
    /// bTimeScale adds the clash sound and the time-scale restore timer.
    /// </summary>
    public override void SetRaceCarDestroyed(bool bActive, bool bTimeScale)
    {
        // Repeated crashes are ignored from the first hit until the no-collision reset period
        // ends.
        if (mDestroy || mResetStatu )
        {
            return;
        }
        
        if (mCarCollisionType == null)
        {
            mCarCollisionType = mCar.GetModelGO().GetComponent<NssCollisionBaseObject>();
        }
        
        // Cars whose model is tagged as a scene object are never destroyed by this method.
        if (mCarCollisionType != null &&
            mCarCollisionType.mCollisionType == CollisionObjectType.ScenceObject)
        {
            return;
        }
        
        Logger.DebugLog("SetRaceCarDestroyed bActive="+bActive+"bTimeScale="+bTimeScale);
        mActive = bActive;
        mTimeScale = bTimeScale;
        mDestroy = true;
        // mResetStatu is cleared so that Update enters the reset phase only through the destroy
        // timer's end.
        mCarDestroyTimer.Start(CARDESTROYDURATION);
        mResetStatu = false;
        
        if (bActive)
        {
            mCarLock = true;
            mMotionCtrl.SetFreeze(true);
            ssLogger.Log(mCar.GetRootGO().name + "SetRaceCarDestroyed + mMotionCtrl.SetFreeze(true)");
        }
        else
        {
            mCarLock = false;
            mCarDestroyLockTimer.Start(CAR_DESTROY_LOCK_TIME);
        }
        
        // The time-scale flag is also passed to the chassis animation component when one is
        // present.
        NssRaceCarAnimEffects effect = mCar.GetChassis().gameObject.GetComponent<NssRaceCarAnimEffects>();
        if (effect != null)
        {
            effect.EnableTimeScale(bTimeScale);
        }
        
        // The host car plays the self-clash sound and other cars play the NPC-clash sound. Only
        // this path arms mTimeScaleTimer, which Update uses to put the time scale back to 1.
        if (bTimeScale)
        {
            IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();

            if (vehicleMgr.IsHost(mCar))
            {
                if (ssAudioManager.Instance != null)
                {
                    ssAudioManager.Instance.playEffect(SoundEffectType.SelfClash, Vector3.zero, false);
                }
            }
            else
            {
                if (ssAudioManager.Instance != null)
                {
                    ssAudioManager.Instance.playEffect(SoundEffectType.NPCClash, Vector3.zero, false);
                }
            }
            
            mTimeScaleTimer.Start(TIME_SCALE_RESET_TIME);
        }
        
        // Animations, the destroy effect and hiding the shadow all need the collision params
        // component. Without it the car only freezes and resets, with no visuals.
        NssRaceCarCollisionParams param = GetRaceCarCollisionParam();
        
        if (param != null)
        {
            if (bActive)
            {
                mCar.VisualCtrl.PlayAnimation(param.SelfDestroyAnimation, 1.0f);
                Logger.DebugLog(mCar.GetRootGO().name + "PlayAnimation  animationName=" + param.SelfDestroyAnimation);
            }
            else
            {
                mCar.VisualCtrl.PlayAnimation(param.OtherDestroyAnimation, 1.0f);
                Logger.DebugLog(mCar.GetRootGO().name + "PlayAnimation  animationName=" + param.OtherDestroyAnimation);
            }
            
            mCar.VisualCtrl.AddRaceCarEffect(RaceCarEffectType.CollisionDestroy, DESTROY_EFFECT_TIME);
            Transform model = mCar.GetChassis();
            Transform shadow = model.FindChild(SHADOW_NODE);
            if (shadow != null)
            {
                shadow.gameObject.SetActiveRecursively(false);
            }
        }
        
        // Any active nitrous on this car is stopped when it crashes.
        IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
        IN2oUnit n2oUnit = n2oMgr.GetN2oUnit(mCar);
        if (n2oUnit != null)
        {
        	n2oUnit.StopN2o();
        }
        
        // The camera change and the broken-screen effect apply only to the host car; the screen
        // effect lasts DESTROY_EFFECT_TIME.
        IVehicleMgr carThrore = GamePub.GetInstance().GetModule<IVehicleMgr>();
        if (carThrore.IsHost(mCar))
        {
            // 碰撞受到损坏时，镜头转向主角显示被损坏效果
            ICameraMgr camMgr = GamePub.GetInstance().GetModule<ICameraMgr>();
            if (camMgr != null)
            {
               camMgr.ChangeToDestroyedShowCamera();
            }

            if (MenuComponent<dwMenuInGame>.HasInstance)
            {
                MenuComponent<dwMenuInGame>.Instance.ShowBrokenScreenEffect(DESTROY_EFFECT_TIME);
            }
        }
    }
}
