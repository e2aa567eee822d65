/*
 * Moves a race car along a track curve each frame and derives its speed, lateral lane offset,
 * velocity and facing direction. UpdateMotion runs the steps in a fixed order: collision
 * detection, throttle to engine acceleration, speed along the curve through the transmission and
 * brake, advancing the position with the curve tracker, drift control, lane move, then the look-at
 * direction. Shared inherited state carries results between steps: mTrackData holds the position
 * along the curve, and mMotionData holds lateral offset, directions and velocities. Initialize
 * must run after the constructor and before UpdateMotion, because the helpers it sets are read on
 * every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Track Vehicle Motion Control
public class NssRaceCarTrackMotionCtrl : NssVehicleBaseMotionCtrl
{
	
	const float TRACKBEND_ANGLE_THRESHOLD = 0.5f;
	const float VEHICLE_TURNING_SPEED = 10f;
	/// <summary>
	/// Distance added to the curve length and to the lane offset when a Unity Collision is stored
	/// through SetCollisionInfo; see the push-back in UpdateMotion.
	/// </summary>
	const float COLLISION_MOVE_DELTA_LENGTH = 0.6f;
	/// <summary>
	/// Handed to the brake as the duration of the border-collision speed reduction.
	/// </summary>
	const float BorderCollideSpeedDumpTime = 0.2f; 
	/// <summary>
	/// The target heading tilts toward the lateral movement only when the speed on the curve is
	/// above this value.
	/// </summary>
	const float CURVE_SPEED_THRESHOLD	= 4.0f;					// low speed threshold
	
	private bool mIsCollideDrifting = false;
	private bool mBorderColliding = false;
	private bool mLastLaneColl = false;
	private bool mLastDriftColl = false;
	
	protected NssRaceCarTransmission mTransmission = null;
	protected NssVehicleCurveTracker mCurveTracker = null;
	protected NssRaceCarSuspension mSuspension = null;
	protected NssRaceCarACC mACC = null;
	/// <summary>
	/// Start length along the curve, recorded by ResetMotion and consumed by _ReInitInnerData.
	/// </summary>
	protected float mInitCurveLen = 0;
	/// <summary>
	/// Start lateral offset, converted from the lane id in ResetMotion.
	/// </summary>
	protected float mInitOffsetLen = 0;
	/// <summary>
	/// Lateral speed: the drift controller writes it every frame, and lane move overwrites it only
	/// while the car is not drifting.
	/// </summary>
	protected float mOffsetSpeed = 0;
	protected float mEngineAcceleration = 0;
	/// <summary>
	/// Lateral speed from collisions, kept across frames; it integrates extra lane acceleration and
	/// otherwise decays toward zero.
	/// </summary>
	protected float mLastCollisionOffsetSpeed = 0;
	
	
	/// <summary>
	/// Selects which timed rotation damping drives the look-at direction in _UpdateLookatDir while
	/// the car is not drifting.
	/// </summary>
	private enum DampingState
	{
		None			= 0,
		EndDrift		= 1,
		CollideDrift	= 2,
		CollideLane		= 3,
	}
	
	private	DampingState mRotDampingState = DampingState.EndDrift;
	private bool mIsDrifting = false;
	private bool mIsLastDrifting = false;

	/// <summary>
	/// Target heading written by _UpdateLaneMove and blended into the look-at direction in the same
	/// frame.
	/// </summary>
	private Vector3 mLaneMoveDir = Vector3.forward;
		
	private NssRaceCarBrake mBrake = null;
	private HomogenAccelerateMotionDist mLaneMover = null;
	private NssRaceCarCollisionDetector mCollisionDetector  = null;
	private float mCollisionAcc = 0.0f;
	private NssRaceCarParams mParams = null;
	private NssRaceCar mRaceCar = null;
	private NssRaceCarLaneMove mLaneMove = null;
	private IRoadMap mRoadMap = null;
	private NssTrackLaneParams mLaneParams = null;
	private Collision mCollision = null;

	/// <summary>
	/// Running maxima, updated only for the host car in _UpdateCurveMoveSpeed.
	/// </summary>
	public float mTotalSpeedMax = 0.0f;			// record for log;
	public float mEngineSpeedMax = 0.0f;

	/// <summary>
	/// On-curve world position captured at reinit; TrackCurvePoint returns it while mTrackData is
	/// null.
	/// </summary>
	protected Vector3 mBeginWorldPosOnCurve = Vector3.zero;

	/// <summary>
	/// Holds the frame time and its inverse, so that velocities and accelerations derived by
	/// division can be skipped when the frame time is near zero.
	/// </summary>
	protected DeltaTimeParam mDeltaTimeParam = new DeltaTimeParam();

	private VehicleDriftEndInfo mDriftEndInfo = new VehicleDriftEndInfo();

	public Vector3 TrackCurvePoint
	{
		get
		{
			// After ResetMotion without an ACC, mTrackData is null until the next UpdateMotion, so
			// this falls back to the last captured start point.
			return (mTrackData == null) ? mBeginWorldPosOnCurve : mTrackData.mWorldPosOnCurve;
		}
	}

	public float OffsetSpeed
	{
		get
		{
			return mOffsetSpeed;
		}
	}
	
	
	/// <summary>
	/// Precomputes 1/deltaTime once per frame for the divisions in the speed and lane steps.
	/// </summary>
	protected class DeltaTimeParam
	{
		public float mDeltaTime = 0.0f;
		public float mDeltaTimeInverse = 0.0f;
		public bool mIsDeltaTimeVaild = false;
		public DeltaTimeParam()
		{

		}
		public void Update(float deltaTime)
		{
			mDeltaTime = deltaTime;
			// Example: 0.02 gives an inverse of 50 and is valid. A frame time of 0 or below 1e-5
			// gives an inverse of 0 and marks the frame invalid, so callers skip the terms that
			// need division.
			if (mDeltaTime > 1e-5f)
			{
				mDeltaTimeInverse = 1.0f / mDeltaTime;
				mIsDeltaTimeVaild = true;
			}
			else
			{
				mDeltaTimeInverse = 0.0f;
				mIsDeltaTimeVaild = false;
			}
		}
	}
	
	public bool IsDrifting
	{
		get
		{
			return mIsDrifting;
		}
	}

	public int CurrentTrackLaneIndex
	{
		get
		{
			return mMotionData.mCurLaneIndex;
		}
	}

	public int TargetTrackLaneIndex
	{
		get
		{
			return mMotionData.mTagLaneIndex;
		}
	}

	public Vector3 CurrentCurveNormal
	{
		get
		{
			// Dereferences mTrackData directly, so it needs the track data that _ReInitInnerData
			// creates.
			return mTrackData.mWorldNorOnCurve;
		}
	}
	
	public Vector3 CurrentCurvePosition
	{
		get
		{
			return mTrackData.mWorldPosOnCurve;
		}
	}
	
	public float CurrentSpeedOnCurve
	{
		get
		{
			return (mTrackData == null) ? 0.0f : mTrackData.mMoveSpeedOnCurve;
		}
	}
	
	public Vector3 CurrentCurveDir
	{
		get
		{
			return (mTrackData == null) ? Vector3.forward : mTrackData.mWorldDirOnCurve;
		}
	}
	
	public Vector3 TrackCurveOffset
	{
		get
		{
			return mMotionData.mCurveOffset;
		}
	}
	
	public Vector3 LinearVel
	{
		get
		{
			return mMotionData.mLinearVel;
		}
	}
	
	/// <summary>
	/// deltaPose between Hit point and car.position; 
	/// </summary>
	public Vector3 mHitDeltaPose
	{
		get
		{
			return mCollisionDetector.mHitDeltaPose;
		}
	}
	
	public float CurrentCurveLength
	{
		get
		{
			return (mTrackData == null) ? 0.0f : mTrackData.mMoveLengthOnCurve;
		}
	}

	public float CurrentCurveOffset
	{
		get
		{
			return (mMotionData == null) ? 0.0f : mMotionData.mLaneOffsetLength;
		}
	}

	public Vector3 LookatPos
	{
		get
		{
			// A point one look-at vector ahead of the car transform's position.
			return mRaceCar.GetTransform().position + mMotionData.mLookatWorldDir;
		}
	}

	public Vector3 LookatDir
	{
		get
		{
			return mMotionData.mLookatWorldDir;
		}
	}

	// debug info;
	public float EngineAcceleration
	{
		get
		{
			return mEngineAcceleration;
		}
	}

	public float CollisionAcc
	{
		get
		{
			return mCollisionAcc;
		}
	}

	public float DriftAngle
	{
		get
		{
			return mDriftCtrl.mOutData.mDriftAngle;
		}
	}

	public VehicleDriftState DriftringState
	{
		get
		{
			return mDriftCtrl.mOutData.mDriftingState;;
		}
	}

	public float EngineSpeed
	{
		get
		{
			return mTransmission.OutputData.EngineSpeed;
		}
	}

	public bool IsDriftSliding
	{
		get
		{
			// True only when drifting and the drift controller reports opposite steering.
			return mIsDrifting && mDriftCtrl.mOutData.mIsOppSteering;
		}
	}
	#region new Part

	/// <summary>
	/// The timers behind the CollideLane, CollideDrift and EndDrift damping states.
	/// </summary>
	private NssTimeCoef mLaneCollCoef = new NssTimeCoef();
	private NssTimeCoef mDriftCollCoef = new NssTimeCoef();
	private NssTimeCoef mEndDriftCoef = new NssTimeCoef();
	private NssRaceCarDriftCtrl mDriftCtrl = new NssRaceCarDriftCtrl_1();

	/// <summary>
	/// The lane collider feeds lane move. The drift collider feeds the drift controller. Collision
	/// callbacks are registered in both.
	/// </summary>
	public NssRaceCarCurveCollider mLaneCurveCollider = new NssRaceCarCurveCollider();
	public NssRaceCarCurveCollider mDriftCurveCollider = new NssRaceCarCurveCollider();

	
    /// <summary>
    /// Only creates the helpers bound to the car. Transmission, ACC, suspension and lane parameters
    /// come later from Initialize.
    /// </summary>
    public NssRaceCarTrackMotionCtrl(NssRaceCarParams p, NssRaceCar c)
    {		
		mParams = p;
		mRaceCar = c;
		mLaneMove = new NssRaceCarLaneMove(mRaceCar);
		mBrake = new NssRaceCarBrake(mRaceCar);
		mCollisionDetector = new NssRaceCarCollisionDetector(c, this);
    }
	
	/// <summary>
	/// The order matters: mACC and mLaneParams must be set before _InitLaneMoveParams reads the
	/// bend group and lane borders, and mTransmission before _InitCurveMoveSpeedParam writes into
	/// it.
	/// </summary>
	public void Initialize(NssRaceCarTransmission t,NssRaceCarACC a,NssRaceCarSuspension s, NssCurveSampler sampler)
    {
		mTransmission = t;		
		mACC = a;
		mSuspension = s;
		mCurveTracker = new NssVehicleCurveTracker();
		mCurveSampler = sampler;
		mDriftCtrl.Init(mRaceCar,mParams.DriftTurnMaxAngle,mCurveSampler);
		mRoadMap = GamePub.GetInstance().GetModule<IRoadMap>();
		mLaneParams = mRoadMap.GetTrackLane();
		
		
		// Each turn-count increase reported by the tracker is forwarded to the ACC through
		// _OnTurnsNumInc.
		mCurveTracker.mOnTurnsNumInc = new NssVehicleCurveTracker.OnTurnsNumInc(_OnTurnsNumInc);


		_InitLaneMoveParams();
		_InitCurveMoveSpeedParam();
		
    }

	
    /// <summary>
    /// Per-frame entry point. Steps later in the sequence read what earlier steps wrote into
    /// mTrackData and mMotionData during the same frame.
    /// </summary>
    public void UpdateMotion(ITrackCurve curve, float deltaTime)
	{
		mDeltaTimeParam.Update(deltaTime);
		
		Transform carTransform = mRaceCar.GetTransform();
		// The first frame after a reset without an ACC only rebuilds the track data and moves
		// nothing.
		if(mInnerMotionState == InnerMotionState.UnInited)
		{
			_ReInitInnerData(carTransform,curve);

			mInnerMotionState = InnerMotionState.Idle;
			return;
		}

		mCollisionDetector._UpdateCollisionDetect(ref mCollisionDetector.mbCollision, mRaceCar.GetModelGO(), deltaTime);
		
		// input;		
		mEngineAcceleration = (mMotionParams.mIsPowerCutoff) ? 0.0f : mTransmission.TransEnginePower(mMotionParams.mThrottleVal, deltaTime);
		
		// update;
		_UpdateCurveMoveSpeed(mTrackData, mEngineAcceleration, mMotionParams.mExtraAcceleration, mDeltaTimeParam);
		// Runs after the speed step, so the tracker advances by this frame's braked speed.
		_UpdateCurveTrack(curve, mTrackData, deltaTime);
		_UpdateCurveLinearVel(mMotionParams, mTrackData, mMotionData, deltaTime);
		// Drift runs before lane move: lane move takes the drift's lane offset as its input and
		// uses the drifting flag set here.
		_UpdateDrifting(mMotionData, mTrackData, ref mIsDrifting, deltaTime);
		_UpdateLaneMove(mIsDrifting, ref mLaneMoveDir, mMotionParams, mTrackData, mMotionData, mDeltaTimeParam);
		// Uses the target heading that lane move computed just before it.
		_UpdateLookatDir(mMotionParams, mMotionData, mIsDrifting, mLaneMoveDir, deltaTime);

		// set motion data;
		mMotionData.mLinearVel = mMotionData.mCurveLinearVel + mMotionData.mSideLinearVel;

		mMotionData.mWorldNormal = mTrackData.mWorldNorOnCurve;

		// for next frame update;
		mIsLastDrifting = mIsDrifting;

		// apply collision
		if(mCollision != null)
		{
			// Push-back from a stored collision. The vector from the contact point to the box
			// collider centre is normalized, projected on the car's forward and right axes, and
			// scaled by 0.6. Example: a contact straight ahead gives a forward dot of -1, so the
			// curve length drops by 0.6 (not below 0) and the lane offset stays unchanged.
			ContactPoint contact = mCollision.contacts[0];
			Vector3 point = contact.point;
			Vector3 center = mRaceCar.GetModelGO().GetComponent<BoxCollider>().center;
			// The collider's local centre is placed in world space along the vehicle axes read
			// from the ECU, with no scale applied.
			Vector3 bcpositon = mRaceCar.GetModelGO().transform.position + center.x * mRaceCar.ECU.ReadVehicleRightDir() + center.y * mRaceCar.ECU.ReadVehicleUpDir() + center.z*mRaceCar.ECU.ReadVehicleForwardDir();
			Vector3 deltapos =  bcpositon - point;
			// The upper bound equals the current length plus 0.6, which the step can never exceed,
			// so only the lower bound of 0 limits the result.
			mTrackData.mMoveLengthOnCurve = Mathf.Clamp(mTrackData.mMoveLengthOnCurve + Vector3.Dot(deltapos.normalized, mRaceCar.ECU.ReadVehicleForwardDir()) * COLLISION_MOVE_DELTA_LENGTH, 0, mTrackData.mMoveLengthOnCurve+COLLISION_MOVE_DELTA_LENGTH);
			mMotionData.mLaneOffsetLength = Mathf.Clamp(mMotionData.mLaneOffsetLength + Vector3.Dot(deltapos.normalized, mRaceCar.ECU.ReadVehicleRightDir()) * COLLISION_MOVE_DELTA_LENGTH, mLaneParams.LeftBoarder,mLaneParams.RightBoarder);
		}
		// Per-frame collision values are cleared after every consumer has used them, so one
		// impulse acts for a single frame; CollisionAcc therefore reads 0 outside this method.
		mCollisionDetector.UpdateCollisionInfo(deltaTime);


		mCollisionDetector.mCollisionDeltaVel = Vector3.zero;
		mCollisionDetector.mCollisionRotateSpeed = 0.0f;
		mCollisionAcc = 0.0f;
	}
	
	/// <summary>
	/// Logs every missing input it finds but still continues to the assignments below.
	/// </summary>
	protected void _UpdateDrifting(InnerMotionData motionData, InnerTrackData trackData, ref bool isDrifting, float deltaTime)
	{
		#region LOG if be null
		if(mDriftCtrl == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCtrl == null");
		}
		else if(mDriftCtrl.mInput == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCtrl.mInput == null");
		}
		else if(mDriftCtrl.mOutData == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCtrl.mOutData == null");
		}
		if(mDriftCurveCollider == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCurveCollider == null");
		}
		else if(mDriftCurveCollider.mInput == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCurveCollider.mInput == null");
		}
		else if(mDriftCurveCollider.mOutData == null)
		{
			ssLogger.LogErrorFinalDistribution("mDriftCurveCollider.mOutData == null");
		}
		if(motionData == null)
		{
			ssLogger.LogErrorFinalDistribution("motionData == null");
		}
		if(trackData == null)
		{
			ssLogger.LogErrorFinalDistribution("trackData == null");
		}
		#endregion LOG end

		// Refills every drift input each frame from the current lane offset, speed, car axes,
		// parameters and curve progress.
		mDriftCtrl.mInput.mLaneMove = motionData.mLaneOffsetLength;
		mDriftCtrl.mInput.mCarSpeed = LinearVel.magnitude;
		mDriftCtrl.mInput.mCarForward = mRaceCar.GetTransform().forward;
		mDriftCtrl.mInput.mCarUp = mSuspension.SuspensionNormal;
		mDriftCtrl.mInput.mDriftTurnDuration = mParams.DriftTurnDuration;
		mDriftCtrl.mInput.mCurveForward = motionData.mCurveForward;
		mDriftCtrl.mInput.mActionParam = mMotionParams.mDriftParam;
		mDriftCtrl.mInput.mOffCenterCoef = mParams.OffCenterAccCoef;
		mDriftCtrl.mInput.mBendGroup = mACC.BendGroup;
		
		mDriftCtrl.mInput.mMoveLengthOnCurve = trackData.mMoveLengthOnCurve;
		mDriftCtrl.mInput.mMoveSpeedOnCurve = trackData.mMoveSpeedOnCurve;
		mDriftCtrl.mInput.mCarTopSpeed = mRaceCar.GetParamsWrap().GetForwardTopSpeed();
		mDriftCtrl.mInput.mDriftMaxSpeedCoef = mParams.DriftMaxSpeedCoef;
		mDriftCtrl.mInput.mDriftSpeedDumpThreshold = mParams.DriftSpeedDumpThreshold;
		
		mDriftCtrl.mInput.mDriftOppTurnDuration = mParams.DriftOppTurnDuration;
		mDriftCtrl.mInput.mDriftOppSteerDuration = mParams.DriftOppSteerDuration;
		mDriftCtrl.mInput.mDriftLeaveAngle = mParams.DriftLeaveAngle;
		mDriftCtrl.mInput.mDriftLeaveTime = mParams.DriftLeaveTime;		
		mDriftCtrl.mInput.mForceEndDrifting = mMotionParams.mIsFreeze;


		// The drift collider box comes from the car's collider; its right axis is the negated
		// curve left.
		mDriftCurveCollider.mInput.mBoundCenter = mRaceCar.Collider.center;
		mDriftCurveCollider.mInput.mBoundSize = mRaceCar.Collider.size;
		mDriftCurveCollider.mInput.mCurveDir = motionData.mCurveForward;
		mDriftCurveCollider.mInput.mCurveRight = motionData.mCurveLeft * -1.0f;
		mDriftCurveCollider.mInput.mCarTransform = mRaceCar.GetTransform();
		mDriftCtrl.SetCurveCollider(mDriftCurveCollider);



		// The outputs overwrite the lateral speed, the lane offset and the drifting flag that
		// later steps read.
		mDriftCtrl.UpdateDrift(deltaTime);
		mOffsetSpeed = mDriftCtrl.mOutData.mOffsetSpeed;
		motionData.mLaneOffsetLength = mDriftCtrl.mOutData.mLaneMove;
		isDrifting = mDriftCtrl.mOutData.mIsDrifting;


		// A border hit during drift notifies the drift end callback with CollideBound.
		// _UpdateLookatDir also reads the same flag to start CollideDrift damping.
		if(mDriftCurveCollider.mOutData.mIsCollideBound)
		{
			mIsCollideDrifting = true;

			if (mMotionParams.mDriftParam != null && mMotionParams.mDriftParam.mEndCallback != null)
			{
				mDriftEndInfo.mEndType = VehicleDriftEndType.CollideBound;
				mMotionParams.mDriftParam.mEndCallback(mDriftEndInfo);
			}
		}
	}
	
	// for curve speed control;
	protected void _InitCurveMoveSpeedParam()
	{				
		// Fixed brake settings. Example: a speed limit coefficient of 0.5 and a top speed of 40
		// give a border-collision speed limit of 20.
		mTransmission.InputParams.mIsAutoBraking = true;

		mBrake.mInput.mDriftBrakeTime = mParams.DriftBrakeTime;
		mBrake.mInput.mDriftBrakeVal = mParams.DriftBrakeDeceleration;
		mBrake.mInput.mBorderCollDeceleration = mParams.BorderCollideDeceleartion;
		mBrake.mInput.mBorderCollDurtion = BorderCollideSpeedDumpTime;
		mBrake.mInput.mBorderCollVelLimit = mParams.BorderCollideSpeedLimitCoef * mParams.ForwardTopSpeed;
		mBrake.mInput.mCarTopSpeed = mRaceCar.GetParamsWrap().GetForwardTopSpeed();
	}
	
	/// <summary>
	/// Combines engine power, extra and collision acceleration through the transmission, then lets
	/// the brake limit the speeds, and writes the result as the speed along the curve.
	/// </summary>
	protected void _UpdateCurveMoveSpeed(InnerTrackData trackData,
	                                     float engineAcc, 
	                                     float extraAcc,
	                                     DeltaTimeParam deltaTime)
	{
		// check freeze;
		if(mMotionParams.mIsFreeze)
		{
			// While frozen, the speed is zeroed and the transmission is reset, so no power or
			// braking carries over.
			trackData.mMoveSpeedOnCurve = 0.0f;
			mTransmission.Reset();		// ignore power & brake
			return;
		}
	
		// process input;
		if(deltaTime.mIsDeltaTimeVaild)
		{
			// A collision impulse becomes an acceleration: its component along the previous
			// frame's curve forward divided by dt. Example: 2 along forward at dt 0.02 adds 100.
			mCollisionAcc = Vector3.Dot(mCollisionDetector.mCollisionDeltaVel, mMotionData.mCurveForward) * deltaTime.mDeltaTimeInverse;
			extraAcc += mCollisionAcc;
		}
		mTransmission.InputParams.mEngineAcceleration = engineAcc;
		mTransmission.InputParams.mExtraAcceleration = extraAcc;
		mTransmission.InputParams.mExtraTopSpeed = mMotionParams.mExtraTopSpeed;
		mTransmission.UpdatePowerChain(deltaTime.mDeltaTime);

		// get chain result;
        float currentTotalSpeed = mTransmission.OutputData.EngineSpeed + mTransmission.OutputData.ExtraSpeed;
		
		// checkout brake before;
		mBrake.mInput.mEngineSpeed = mTransmission.OutputData.EngineSpeed;
		mBrake.mInput.mExtraSpeed = mTransmission.OutputData.ExtraSpeed;
		mBrake.mInput.mBrakePowerVal = mParams.BrakePowerValue;
		mBrake.mInput.mAccLimitSpeed = mACC.ACCLimitSpeed;
		// While drifting, the ACC limit speed is replaced with -1.
		if(mIsDrifting)
			mBrake.mInput.mAccLimitSpeed = -1.0f;

		mBrake.mInput.mIsUserBraking = mMotionParams.IsBraking(ref mBrake.mInput.mUserBrakeVal);
		mBrake.mInput.mDriftLimitSpeed = mDriftCtrl.mOutData.mDriftLimitSpeed;
		mBrake.mInput.mIsBorderCollide = _IsBorderColled();
		// While either curve collider is hitting a border, the brake gets lane move's collision
		// lateral speed instead of its normal one.
		mBrake.mInput.mLaneMoveSpeed = (mBrake.mInput.mIsBorderCollide) ? mLaneMove.mOutData.mOffsetSpeedCollide : mLaneMove.mOutData.mOffsetSpeed;
		// The maximum lateral speed scales with the current total speed, measured before braking.
		mBrake.mInput.mLaneMoveMaxSpeed = (mRaceCar.GetParamsWrap().GetOffsetMaxSpeedCoef() * currentTotalSpeed);
		mBrake.UpdateBrake(deltaTime.mDeltaTime);
		
		// override;
		mTransmission.InputParams.mEngineSpeed = mBrake.mOutData.mEngineSpeed;
		mTransmission.InputParams.mExtraSpeed = mBrake.mOutData.mExtraSpeed;
		currentTotalSpeed = mBrake.mOutData.mEngineSpeed + mBrake.mOutData.mExtraSpeed;

		// output;
		trackData.mMoveSpeedOnCurve = Mathf.Clamp(currentTotalSpeed, 0.0f, float.MaxValue);

		// debug;
		if(mRaceCar.IsHost)
		{
			if(mBrake.mOutData.mEngineSpeed > mEngineSpeedMax)
			{
				mEngineSpeedMax = mBrake.mOutData.mEngineSpeed;
			}		
			if(currentTotalSpeed > mTotalSpeedMax)
			{
				mTotalSpeedMax = currentTotalSpeed;
			}
		}
	}
	
	/// <summary>
	/// Feeds this frame's speed and length to the tracker, then stores the new length, direction,
	/// normal and position with their deltas.
	/// </summary>
	protected void _UpdateCurveTrack(ITrackCurve curve, InnerTrackData trackData, float deltaTime)
	{	
		// curve;		
		mCurveTracker.InputParams.mCurve = curve;
		mCurveTracker.InputParams.mSrcCurveVelVal = trackData.mMoveSpeedOnCurve;
		mCurveTracker.InputParams.mSrcLenOnCurve = trackData.mMoveLengthOnCurve;
		mCurveTracker.Update(deltaTime);

		// update track data;
		trackData.mMoveLengthOnCurve = mCurveTracker.OutputData.mDstLenOnCurve;
		// The delta is measured against the source length the tracker received, so it is the
		// distance advanced this frame.
		trackData.mDeltaLengthOnCurve = mCurveTracker.OutputData.mDstLenOnCurve - mCurveTracker.InputParams.mSrcLenOnCurve;
		trackData.mWorldDirOnCurve = mCurveTracker.OutputData.mCurveDir;
		trackData.mWorldNorOnCurve = mCurveTracker.OutputData.mWorldNorOnCurve;
		
		// The old position is kept to derive the per-frame displacement that _UpdateCurveLinearVel
		// divides by dt.
		Vector3 preWorldPosOnCurve = trackData.mWorldPosOnCurve;
		trackData.mWorldPosOnCurve = mCurveTracker.OutputData.mWorldPosOnCurve;
		trackData.mDeltaWorldPosOnCurve = trackData.mWorldPosOnCurve - preWorldPosOnCurve;		
	}
	
	protected virtual void _UpdateCurveLinearVel(MotionCtrlParams motionParams, InnerTrackData trackData, InnerMotionData motionData, float deltaTime)
	{
		// Velocity along the curve is displacement divided by frame time. A zero frame time gives
		// zero velocity instead of a division.
		if(!NssTools.IsZero(deltaTime))
		{
			motionData.mCurveLinearVel = trackData.mDeltaWorldPosOnCurve / deltaTime;
		}
		else
		{
			motionData.mCurveLinearVel = Vector3.zero;
		}

		motionData.mCurveForward = trackData.mWorldDirOnCurve;
	}		
	
	// Lane Params;
	public bool BorderColliding
	{
		get
		{
			return mBorderColliding;
		}
	}


	/// <summary>
	/// While drifting, the drift controller rotates the look-at direction. Otherwise a damped state
	/// machine turns it toward the lane target heading.
	/// </summary>
	protected void _UpdateLookatDir(MotionCtrlParams motionParams, InnerMotionData motionData, bool isDrift, Vector3 laneDir,float deltaTime)
	{
		// update toward;
		if(isDrift)
		{
			mDriftCtrl.CalcuDriftRotation(ref mMotionData.mLookatWorldDir, deltaTime);
		}
		else
		{
			// begin new coef;
			if(mDriftCurveCollider.mOutData.mIsCollideBound && !mDriftCollCoef.IsStarted)
			{
				mCollBegDir = mMotionData.mLookatWorldDir;
				mBorderColliding = true;
				mDriftCollCoef.Start(mParams.DriftCollideRotateTime);
				mRotDampingState = DampingState.CollideDrift;
			}			
			
			if(mLaneCurveCollider.mOutData.mIsCollideBound && !mLaneCollCoef.IsStarted && mRotDampingState != DampingState.CollideDrift)
			{
				mCollBegDir = mMotionData.mLookatWorldDir;
				mBorderColliding = true;
				mLaneCollCoef.Start(mParams.CollideRotateTime);
				mRotDampingState = DampingState.CollideLane;
			}			
			
			// mIsLastDrifting still holds the previous frame here, so this fires only on the first
			// frame after a drift ends, unless collision damping is active.
			if(mIsLastDrifting && mRotDampingState != DampingState.CollideDrift && mRotDampingState != DampingState.CollideLane)
			{
				mEndDriftCoef.Start(0.8f);
				mRotDampingState = DampingState.EndDrift;
			}
			
			// Stays 1 when no damping is active. Active progress is eased with a quarter sine; for
			// example, 0.5 becomes about 0.707.
			float timeCoef = 1.0f;
			switch(mRotDampingState)
			{
			case DampingState.EndDrift:
			{
				if(mEndDriftCoef.TimePass(ref timeCoef,deltaTime))
				{
					timeCoef = Mathf.Sin(timeCoef * Mathf.PI * 0.5f);
				}
				else
				{
					mRotDampingState = DampingState.None;
				}
				break;		
			}
			case DampingState.CollideDrift:
			{
				if(mDriftCollCoef.TimePass(ref timeCoef,deltaTime))
				{
					timeCoef = Mathf.Sin(timeCoef * Mathf.PI * 0.5f);
				}
				else
				{
					mBorderColliding = false;
					mRotDampingState = DampingState.None;
				}
				break;
			}
			case DampingState.CollideLane:
			{
				if(mLaneCollCoef.TimePass(ref timeCoef,deltaTime))
				{
					timeCoef = Mathf.Sin(timeCoef * Mathf.PI * 0.5f);
				}
				else
				{
					mBorderColliding = false;
					mRotDampingState = DampingState.None;
				}
				break;
			}
			}
			
			// During collision damping, the turn goes from the direction captured at impact toward
			// the target heading by the eased coefficient. Otherwise it turns from the current
			// direction by timeCoef*10*dt, which is 0.2 per frame at dt 0.02.
			if(mBorderColliding)
			{
				mMotionData.mLookatWorldDir = Vector3.Slerp(mCollBegDir, laneDir, timeCoef);
			}
			else
			{
				mMotionData.mLookatWorldDir = Vector3.Slerp(mMotionData.mLookatWorldDir, laneDir, timeCoef * VEHICLE_TURNING_SPEED * deltaTime);
			}
			
			mLastLaneColl = mLaneCurveCollider.mOutData.mIsCollideBound;

			// The collision rotation is applied after the blend as a rotation about world up, by
			// the negated rotate speed in degrees.
			Quaternion r = Quaternion.AngleAxis(-mCollisionDetector.mCollisionRotateSpeed, Vector3.up); 
			mMotionData.mLookatWorldDir = r * mMotionData.mLookatWorldDir;


		}
	}

	// ************************************* lane move;
	protected void _InitLaneMoveParams()
	{
		mLaneMove.mInput.mOffsetDampTimeForward = mParams.OffsetDampTimeForward;
		mLaneMove.mInput.mOffsetDumpTimeTurn = mParams.OffsetDampTimeTurn;
		mLaneMove.mInput.mMaxCarSpeed = mRaceCar.GetParamsWrap().GetForwardTopSpeed();
		mLaneMove.mInput.mOffsetMaxSpeedCoef = mRaceCar.GetParamsWrap().GetOffsetMaxSpeedCoef();
		mLaneMove.mInput.OffCenterCoef = mParams.OffCenterAccCoef;
		mLaneMove.mInput.mBendGroup = mACC.BendGroup;
		mLaneMove.mInput.mLaneMin = mLaneParams.LeftBoarder;
		mLaneMove.mInput.mLaneMax = mLaneParams.RightBoarder;		


		mLaneCurveCollider.mInput.mBoundCenter = mRaceCar.Collider.center;
		mLaneCurveCollider.mInput.mBoundSize = mRaceCar.Collider.size;
		mLaneCurveCollider.mInput.mCarTransform = mRaceCar.GetTransform();
		mLaneMove.SetCurveCollider(mLaneCurveCollider);
	}
	
	protected void _UpdateLaneMove(bool isDrifting, ref Vector3 tagDir,
	                               MotionCtrlParams motionParams, InnerTrackData trackData, InnerMotionData motionData,
	                               DeltaTimeParam deltaTime)
	{	   
		// offest : curve lane dir;
		motionData.mCurveLeft = Vector3.Cross(motionData.mCurveForward, mSuspension.SuspensionNormal); // curve left
		motionData.mCurveRight = motionData.mCurveLeft * -1.0f;

		
		mLaneMove.mInput.mLaneMoveLen = motionData.mLaneOffsetLength;
		mLaneMove.mInput.mSteerDir = motionParams.mSteerDir;
		mLaneMove.mInput.mSteerVal = motionParams.mSteerVal;
		mLaneMove.mInput.mIsDrifting = isDrifting;
	    mLaneMove.mInput.mIsFreezing = motionParams.mIsFreeze;
		mLaneMove.mInput.mMoveSpeedOnCurve = trackData.mMoveSpeedOnCurve;
		mLaneMove.mInput.mMoveLengthOnCurve = trackData.mMoveLengthOnCurve;
		
		
		mLaneCurveCollider.mInput.mCurveDir = motionData.mCurveForward;
		mLaneCurveCollider.mInput.mCurveRight = motionData.mCurveRight;
		mLaneMove.UpdatLaneMove(deltaTime.mDeltaTime);

		// overide mOffset;
		if(!isDrifting)
		{
			mOffsetSpeed = mLaneMove.mOutData.mOffsetSpeed;
		}
		motionData.mLaneOffsetLength = mLaneMove.mOutData.mLaneMoveLen;

		if(deltaTime.mIsDeltaTimeVaild)
		{
			// The collision impulse along curve right, divided by dt, accumulates into the extra
			// lateral acceleration that _UpdateCollisionLaneOffset consumes.
			motionParams.mExtraLaneOffsetAcceleration += Vector3.Dot(mCollisionDetector.mCollisionDeltaVel, motionData.mCurveRight) * deltaTime.mDeltaTimeInverse;
		}

		// The lane index comes from the offset before the collision offset is applied.
		motionData.mCurLaneIndex = mLaneParams.Offset2LaneID(motionData.mLaneOffsetLength);
		motionData.mTagLaneIndex = motionData.mCurLaneIndex;
		
		// process collision lane offeset & constraits;
		_UpdateCollisionLaneOffset(motionParams,motionData,mLaneParams.LeftBoarder,mLaneParams.RightBoarder, deltaTime.mDeltaTime);
		
		// worldspace offset;
		Vector3 preCurveOffset = motionData.mCurveOffset;
		// The world offset is the signed lateral length along curve right; its change over dt
		// gives the side velocity.
		motionData.mCurveOffset = motionData.mLaneOffsetLength * motionData.mCurveRight;
		Vector3 sideOffsetDelta = motionData.mCurveOffset - preCurveOffset;
		
		if(deltaTime.mIsDeltaTimeVaild)
		{
			motionData.mSideLinearVel = sideOffsetDelta * deltaTime.mDeltaTimeInverse;
		}
		else
		{
			motionData.mSideLinearVel = (Vector3)Vector2.zero;
		}
		
		tagDir = motionData.mCurveForward;
		// Example: 1.0 of forward travel with a 0.1 sideways delta tilts the target heading about
		// 5.7 degrees toward that side.
		if(Mathf.Abs(mLaneMove.mOutData.mOffsetSpeed) > 0.001f && trackData.mMoveSpeedOnCurve > CURVE_SPEED_THRESHOLD)
		{
			tagDir = (trackData.mDeltaWorldPosOnCurve.magnitude * motionData.mCurveForward + sideOffsetDelta).normalized;
		}
	}
	
	/// <summary>
	/// Returns false when lane parameters are missing, for example before Initialize, and then
	/// starts at offset 0.
	/// </summary>
	public override bool ResetMotion(RoadPosition pos)
	{
		mInitCurveLen = pos.fDistance;
		
		bool ret = true;
		if(mLaneParams != null)
		{
			mInitOffsetLen = mLaneParams.LaneID2Offset(pos.iChannelID);
		}
		else
		{
			mInitOffsetLen = 0.0f;
			ret = false;
		}
		

		
		// Clears the track data. With an ACC it rebuilds at once on the ACC's current curve;
		// otherwise the next UpdateMotion rebuilds it.
		mInnerMotionState = InnerMotionState.UnInited;
		mTrackData = null;
		if(mACC != null)
		{
			Transform carTransform = mRaceCar.GetTransform();
			_ReInitInnerData(carTransform,mACC.GetCurrentAutoNaviCurve());
			mInnerMotionState = InnerMotionState.Idle;
		}
		
		if(mMotionData != null)
		{
			mMotionData.mCurLaneIndex = pos.iChannelID;
		}
		
		return ret;
	}
	
	public override void SetPickGroundOnOff(bool isPickGround, float lerpTime)
	{
		mRaceCar.PickGroundLerper.SetPickGroundOnOff(isPickGround, lerpTime);
	}

	public override void AddCollisionCallback(DriftVehicleCollideProc cb)
	{	
		// The callback goes into both colliders; one already present is not added twice.
		if(!mLaneCurveCollider.mInput.mCollisionProc.Contains(cb))
		{
			mLaneCurveCollider.mInput.mCollisionProc.Add(cb);
		}
		
		if(!mDriftCurveCollider.mInput.mCollisionProc.Contains(cb))
		{
			mDriftCurveCollider.mInput.mCollisionProc.Add(cb);
		}
	}

	public override void DelCollisionCallback(DriftVehicleCollideProc cb)
	{	
		if(mLaneCurveCollider.mInput.mCollisionProc.Contains(cb))
		{
			mLaneCurveCollider.mInput.mCollisionProc.Remove(cb);
		}
		
		if(mDriftCurveCollider.mInput.mCollisionProc.Contains(cb))
		{
			mDriftCurveCollider.mInput.mCollisionProc.Remove(cb);
		}
	}

	public override void SetCollisionCallback(RaceCarCollideProc cb)
	{
		// Replaces any earlier callback instead of adding another.
		mCollisionDetector.mCollisionProc = cb;
	}
	
	
	public void GetDriftingInfo(ref bool isDrifting, ref VehicleSteerDir driftDir)
	{
		isDrifting = mDriftCtrl.mOutData.mIsDrifting;
		if(!isDrifting)
		{
			driftDir = VehicleSteerDir.None;
		}
		else
		{
			if(mDriftCtrl.mOutData.mIsOppSteering)
			{
				driftDir = VehicleSteerDir.None; 	// opposition steering, none in this version;
			}
			else
			{
				driftDir = mDriftCtrl.mOutData.mDriftingDir;
			}
		}
	}
	
	public void DrawDebug()
	{
		
	}
	
	
	private Vector3 mCollBegDir = Vector3.forward;

	private bool _IsBorderColled()
	{
		// True when either curve collider reports a border hit, regardless of drift state.
		return mLaneCurveCollider.mOutData.mIsCollideBound || mDriftCurveCollider.mOutData.mIsCollideBound;
	}
	
	/// <summary>
	/// Lateral speed from collisions: it integrates extra acceleration, otherwise it lerps toward
	/// 0. Example: a decay of 5 at dt 0.02 removes 10% per frame. The offset then moves by speed*dt
	/// and is clamped to the borders.
	/// </summary>
	private void _UpdateCollisionLaneOffset(MotionCtrlParams motionParams, InnerMotionData motionData, float laneMin, float laneMax, float deltaTime)
	{
		if(!NssTools.IsZero(motionParams.mExtraLaneOffsetAcceleration))
		{
			mLastCollisionOffsetSpeed += motionParams.mExtraLaneOffsetAcceleration * deltaTime;
		}
		else
		{
			// time damp;
			mLastCollisionOffsetSpeed = Mathf.Lerp(mLastCollisionOffsetSpeed, 0.0f, mRaceCar.ECU.GetRaceCarCollisionParam().CarCollisionNormalDecaySpeed * deltaTime);
		}
		
		motionData.mLaneOffsetLength = motionData.mLaneOffsetLength + mLastCollisionOffsetSpeed * deltaTime;
		// clamp;
		motionData.mLaneOffsetLength = Mathf.Clamp(motionData.mLaneOffsetLength, laneMin, laneMax);
	}
	
	
    public override void ProcessCollision(GameObject sourceObject, RaycastHit hitInfo)
	{
		mCollisionDetector.ProcessCollision(sourceObject,hitInfo);

	}
	
	public override Collision GetCollisionInfo()
	{
		return mCollision;
	}
	
	public override void SetCollisionInfo(Collision collisionInfo)
	{
		mCollision = collisionInfo;
	}
	

	/// <summary>
	/// Creates fresh track data at the start length, aligns the look-at direction to the curve, and
	/// zeroes per-run accumulators and drift flags.
	/// </summary>
	protected void _ReInitInnerData(Transform carTransfrom, ITrackCurve curve)
	{
		mTrackData = new InnerTrackData();
		mTrackData.Reset(curve, mInitCurveLen);
		mBeginWorldPosOnCurve = mTrackData.mWorldPosOnCurve;

		mMotionData.mLookatWorldDir = mTrackData.mWorldDirOnCurve;
		mMotionData.mWorldNormal = mTrackData.mWorldNorOnCurve;
		mMotionData.mCurveForward = mTrackData.mWorldDirOnCurve;		
		
		mMotionData.mLaneOffsetLength = mInitOffsetLen;
		// Uses the car transform's up vector here, while later frames use the suspension normal.
		mMotionData.mCurveLeft = Vector3.Cross(mMotionData.mCurveForward, carTransfrom.up);
		// Equivalent to offset length times curve right, matching _UpdateLaneMove.
		mMotionData.mCurveOffset = mMotionData.mLaneOffsetLength * -1.0f * mMotionData.mCurveLeft;
		
		mEngineAcceleration = 0.0f;
		mLastCollisionOffsetSpeed = 0.0f;
		mOffsetSpeed = 0.0f;
		mIsDrifting = false;
		mIsLastDrifting = false;
	}
	
	public void ClearInnerData()
	{
		mMotionParams.ResetFrameDepenedParams();
	}
	
	protected void _OnTurnsNumInc(int tm)
	{
		// The turn number argument is ignored; each call adds to the ACC count.
		mACC.AddAutoNaviTurnsNum();
	}

	public override Vector3 GetTrackCurvePoint()
	{
		return this.TrackCurvePoint;
	}
	
	/// <summary>
	/// Reads the collider for the current drift state. Left returns the distance to the min border,
	/// right the distance to the max border, and any other direction 0.
	/// </summary>
	public float GetTrackBorderDist(VehicleSteerDir d)
	{
		float toMaxDist = 0.0f;
		float toMinDist = 0.0f;
		NssRaceCarCurveCollider curveCollider = null;
		if(!mIsDrifting)
		{
			curveCollider = mLaneCurveCollider;
		}
		else
		{
			curveCollider = mDriftCurveCollider;
		}

		toMinDist = curveCollider.mOutData.mDist2MinBorder;
		toMaxDist = curveCollider.mOutData.mDist2MaxBorder;
		
		switch(d)
		{
		case VehicleSteerDir.SteerLeft:
			return toMinDist;
		case VehicleSteerDir.SteerRight:
			return toMaxDist;
		default:
			return 0.0f;
		}

	}
	public float CurrMaxDriftAngle()
	{
		if(mIsDrifting)
		{
			return mDriftCtrl.mOutData.mMaxDriftAngle;
		}

		// Not drifting gives 0.
		return 0;
	}


	/// <summary>
	/// The lane collider is used only when not drifting; the drift collider is checked otherwise.
	/// With no hit it returns false and leaves the refs unchanged.
	/// </summary>
	public virtual bool GetCurveCollisionInfo(ref Vector3 collPos, ref NssCurveBoundCollDir collDir)
	{
		if(!mIsDrifting && mLaneCurveCollider.mOutData.mIsCollideBound)
		{
			collDir = mLaneCurveCollider.mOutData.mCollDir;
			collPos = mLaneCurveCollider.mOutData.mCollPosLocal;
			return true;
		}
		else if (mDriftCurveCollider.mOutData.mIsCollideBound)
		{
			collDir = mDriftCurveCollider.mOutData.mCollDir;
			collPos = mDriftCurveCollider.mOutData.mCollPosLocal;
			return true;
		}
		
		return false;
	}
	#endregion
}

#endregion Track Vehicle Motion Control
