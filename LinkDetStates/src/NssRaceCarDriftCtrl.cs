/*
 * Computes a car's drift once per frame, taking DriftParam in mInput and writing DriftData to
 * mOutData. UpdateDrift runs these steps in order: drift start and turning, drift direction, top
 * speed limit, sideways offset speed, and finally the lane clamp done by the shared
 * NssRaceCarCurveCollider. The turn is blended by two timers. One turns the drift rotation from
 * mDriftRotBeg to mDriftRotEnd. The other swings the base heading from the start direction toward
 * the curve direction, and CalcuDriftRotation combines the two. Init and SetCurveCollider must
 * both be called before UpdateDrift, because the collider and the lane borders are read on every
 * frame.
 */
using UnityEngine;
using System;

public class NssRaceCarDriftCtrl {
	public DriftParam mInput = new DriftParam();
	public DriftData mOutData = new DriftData();
	protected NssRaceCar mCar;
	protected NssTrackLaneParams mLaneParams;
	protected NssRaceCarCurveCollider mCurveCollider;

	public class DriftParam {
		// 车辆信息
		public Vector3 mCarForward = Vector3.forward;
		public Vector3 mCarUp = Vector3.up;
		public float mLaneMove;
		public float mCarSpeed;
		public float mCarTopSpeed;

		// 强制结束漂移
		public bool mForceEndDrifting;

		// 在弧线上的移动数据
		public Vector3 mCurveForward = Vector3.forward;
		public float mMoveLengthOnCurve;
		public float mMoveSpeedOnCurve;
		public ITrackBendGroup mBendGroup;

		// 中心偏移参数
		public float mOffCenterCoef = 0.3f;

		// 离心加速度适用到漂移
		public float mDriftLeaveTime = 1f;
		public float mDriftLeaveAngle = 1f;

		// 漂移参数
		public float mDriftTurnDuration = 1.0f;


		// 反向漂移参数
		public float mDriftOppTurnDuration = 2.2f;
		public float mDriftOppFixTurnCoef = 0.6f;
		public float mDriftOppSteerDuration = 1.0f;
		public float mDriftMaxSpeedCoef = 0.8f;
		public float mDriftSpeedDumpThreshold = 0.3f;

		// 漂移状态
		public DriftActionParam mActionParam;

		public bool GetIsAssistDrifting() {
			if (mActionParam == null) {
				return false;
			}
			return mActionParam.mAssistDrift;
		}
		public VehicleSteerDir GetDriftingDir() {
			if (mActionParam != null) {
				return mActionParam.mDriftDir;
			}
			return VehicleSteerDir.None;
		}
		public VehicleSteerDir GetDriftingPressingDir() {
			if (mActionParam != null) {
				return mActionParam.mDriftPressingDir;
			}
			return VehicleSteerDir.None;
		}
		public VehicleSteerDir GetDriftingSteeringDir() {
			if (mActionParam != null) {
				return mActionParam.mSteerDir;
			}
			return VehicleSteerDir.None;
		}
		public TrackBendDir GetDriftingBendDir() {
			if (mActionParam != null) {
				return mActionParam.mBendDir;
			}
			return TrackBendDir.None;
		}
	};

	public class DriftData {
		// 漂移状态
		public bool mIsDrifting;
		public float mLaneMove;
		public float mOffsetSpeed;
		public VehicleSteerDir mDriftingDir;
		public bool mIsOppSteering;

		// 角度
		public float mDriftAngle;
		public float mMaxDriftAngle;
		public VehicleDriftState mDriftingState;

		// 漂移设定速度
		public float mDriftLimitSpeed = -1f;		// 小于 0f，则忽略

	};

	/// <summary>
	/// Internal phase that _CalcuDriftingState maps to the public VehicleDriftState; nothing shown
	/// here sets Sliding.
	/// </summary>
	protected enum InnerDriftingState {
		None = 0,
		PreDrifting,
		Turning,
		Sliding,
	}


	protected Quaternion mDriftRotBeg = Quaternion.identity;
	protected Quaternion mDriftRotEnd = Quaternion.identity;
	protected VehicleDriftEndInfo mEndInfo = new VehicleDriftEndInfo();
	
	/// <summary>
	/// Set when the handbrake starts a drift but _IsDriftEnoughSpace fails; the turn then starts on
	/// the first later frame that has room.
	/// </summary>
	protected bool mDelayDriftTurning = true;

	protected Vector3 mDriftBegDir = Vector3.forward;
	protected Vector3 mDriftBaseDir = Vector3.forward;

	protected NssCurveSampler.CurveIndex mDriftTurnMaxAngleIdx = NssCurveSampler.CurveIndex.CurveIndexEnd;

	protected CarTrackBendFinder mBendFinder = new CarTrackBendFinder();
	protected CarTrackBendFinder.OffCenterAccParams mOffCenterParams = new CarTrackBendFinder.OffCenterAccParams();

	/// <summary>
	/// Times the turn of mDriftRot; _ContinueDriftTurn restarts only this timer.
	/// </summary>
	protected NssTimeCoef mDriftTurnLerp = new NssTimeCoef();
	/// <summary>
	/// Times the swing of mDriftBaseDir toward the curve; it restarts only in _BeginDriftTurn.
	/// </summary>
	protected NssTimeCoef mDriftTurnLerpBase = new NssTimeCoef();
	protected Quaternion mDriftMaxRot = Quaternion.identity;
	protected Quaternion mDriftRot = Quaternion.identity;

	protected enum SteerPressState {
		None = 0,
		SameDir,
		OppDir,
	};
	protected SteerPressState mSteerPress;

	protected bool mDriftOppDumping;
	protected float mOppSpeed;

	protected bool mLastDrifting;

	protected bool jd;
	protected bool mLastOppDrifting;
	/// <summary>
	/// Velocity state for the SmoothDamp in _CalcuDriftAssistMove; it persists between frames.
	/// </summary>
	protected float mOffsetSpeedDumpVel;


	/////////////////////////////////////////////////////////////
	protected bool mStartOppDriftTurning;

	protected InnerDriftingState mInnerState = InnerDriftingState.None;

	protected bool mStartDriftTurning;

	protected float mDriftTurnMaxAngleDuration;
	protected VehicleSteerDir mLastDriftDir;
	protected VehicleSteerDir mCurrDriftDir;
	protected VehicleSteerDir mLastPreDriftDir;
	protected VehicleSteerDir mCurrPreDriftDir;

	protected float mBendSign;

	protected NssCurveSampler mCurveSampler;

	protected Func<CarTrackBendFinder.OffCenterAccParams, float> mOffCenterAccCalcu;

	protected float mDriftMaxAngle;

	protected float mOffsetSpeed;
	protected float mOffsetSpeedDampVel = 0f;

	public virtual void SetCurveCollider(NssRaceCarCurveCollider c) {
		mCurveCollider = c;
	}

	public virtual void Init(NssRaceCar c, AnimationCurve turnAngleCurve, NssCurveSampler sampler) {
		mCar = c;
		mCurveSampler = sampler;
		
		// The curve's length sets the upper clamp on car speed when the max drift angle is
		// sampled.
		mDriftTurnMaxAngleDuration = NssTools.GetAnimationCurveLength(turnAngleCurve);
		mDriftTurnMaxAngleIdx = mCurveSampler.BindCurve(turnAngleCurve);

		// Lane borders come from the road map module, so that module must exist when Init is
		// called.
		IRoadMap roadMap = GamePub.GetInstance().GetModule<IRoadMap>();
		mLaneParams = roadMap.GetTrackLane();
	}

	public virtual void UpdateDrift(float deltaTime) {
		// Starts from the input lane position; the collision step later overwrites it with the
		// clamped value.
		mOutData.mLaneMove = mInput.mLaneMove;
		mCurrDriftDir = VehicleSteerDir.None;

		bool isDrifting = false;
		float driftCoef = 0f;
		_CalcuDriftTurning(ref isDrifting, ref driftCoef, deltaTime);
		_CalcuDriftingDir(isDrifting);

		// Assist drifting passes a drift coefficient of 1, so the speed limit goes straight to its
		// lowest value, and offset speed comes from steering toward a target line.
		if (mInput.GetIsAssistDrifting() == false) {
			_CalcuDriftSpeedLimit(isDrifting, driftCoef, deltaTime);
			_CalcuDriftLaneMove(isDrifting, deltaTime);
		}
		else {
			_CalcuDriftSpeedLimit(isDrifting, 1f, deltaTime);
			_CalcuDriftAssistMove(isDrifting, deltaTime);
		}
		
		// Runs after the offset speed is set, because the collider moves the car by mOffsetSpeed
		// times deltaTime.
		_CalcuDriftLaneCollision(isDrifting, deltaTime);

		mOutData.mOffsetSpeed = mOffsetSpeed;
		_CalcuDriftingState(mInnerState, ref mOutData.mDriftingState);

		// This records the value from the turning step, even if the collision step reported no
		// drift in mOutData.mIsDrifting.
		mLastDrifting = isDrifting;
		if (mStartOppDriftTurning) {
			mStartOppDriftTurning = false;
		}
	}

	protected virtual bool _IsDriftEnoughSpace() {
		// Example: a box width of 2 gives 0.4 + 1 = 1.4, so with borders -5 and 5 a drift can
		// start only between -3.6 and 3.6.
		float halfSize = DRIFT_SPACE + mCurveCollider.mInput.mBoundSize.x * 0.5f;

		float minPoint = mLaneParams.LeftBoarder + halfSize;
		float maxPoint = mLaneParams.RightBoarder - halfSize;

		if (mInput.mLaneMove >= minPoint && mInput.mLaneMove <= maxPoint) {
			return true;
		}

		return false;
	}

	protected virtual void _CalcuDriftTurning(ref bool isDrifting, ref float driftCoef, float deltaTime) {
		// A forced end resets the rotations and timers, and calls the end callback only if the
		// previous frame was drifting.
		if (mInput.mForceEndDrifting) {
			isDrifting = false;
			_ResetDrift();
			if (mLastDrifting) {
				_ToggleDriftingEnd(VehicleDriftEndType.CodeForceEnd);
			}
		}
		// 非漂移处理
		else if (mInput.mActionParam == null ||  mInput.mActionParam.mHandbrake == false) {

		}
		// 向当前方向漂移
		else if(mInput.mActionParam.mHandbrake) {
			// Step 0 is the first drift frame; it records the start heading and either starts the
			// turn now or delays it for lack of space.
			if (mInput.mActionParam.mDriftStep == 0) {
				mDriftBegDir = mInput.mCarForward;
				mDriftRotBeg = Quaternion.identity;
				mDriftRotEnd = Quaternion.identity;

				if(_IsDriftEnoughSpace() == true) {
					mStartDriftTurning = true;
					mDelayDriftTurning = false;
				}
				else {
					mStartDriftTurning = false;
					mDelayDriftTurning = true;
				}
			}
			// Checked on every handbrake frame, so a delayed drift starts as soon as the car
			// reaches a lane position with enough room.
			if (mDelayDriftTurning == true && _IsDriftEnoughSpace() == true) {
				mStartDriftTurning = true;
				mDelayDriftTurning = false;
			}

			if (mStartDriftTurning) {
				mStartDriftTurning = false;

				// A pre-drift direction starts only a partial turn scaled by PRE_DRIFT_COEF;
				// otherwise the full max angle is used.
				if (mInput.mActionParam.mPreDriftDir != VehicleSteerDir.None) {
					_BeginDriftTurn(mInput.mActionParam.mPreDriftDir, mInput.mDriftTurnDuration, PRE_DRIFT_COEF);
					mInnerState = InnerDriftingState.PreDrifting;
				}
				else {
					_BeginDriftTurn(mInput.mDriftTurnDuration);
					mInnerState = InnerDriftingState.Turning;
				}
			}
			mCurrDriftDir = mInput.mActionParam.mDriftDir;
			mCurrPreDriftDir = mInput.mActionParam.mPreDriftDir;
			isDrifting = true;
		}

		/////////////////////////////////////////////////////
		if (isDrifting) {
			VehicleSteerDir oppSteerDir = VehicleSteerDir.None;
			// A reversal, meaning the current direction is the opposite of last frame's, restarts
			// the turn toward the new side using the longer mDriftOppTurnDuration.
			if (mCurrPreDriftDir != VehicleSteerDir.None) {
				if (NssTools.GetOppSteerDir(mLastPreDriftDir, ref oppSteerDir) && mCurrPreDriftDir == oppSteerDir) {
					mStartOppDriftTurning = true;
					_BeginDriftTurn(mInput.mActionParam.mPreDriftDir, mInput.mDriftOppTurnDuration, PRE_DRIFT_COEF);
					mInnerState = InnerDriftingState.PreDrifting;
				}
			}
			else {
				if (NssTools.GetOppSteerDir(mLastDriftDir, ref oppSteerDir) && mCurrDriftDir == oppSteerDir) {
					mStartOppDriftTurning = true;
					_BeginDriftTurn(mInput.mDriftOppTurnDuration);
					mInnerState = InnerDriftingState.Turning;
				}
			}

			// 漂移角结算
			float timeRatio = 1f;
			mDriftTurnLerp.TimePass(ref timeRatio, deltaTime);
			float timeR = NssTools.Sin01(timeRatio);

			float timeRatioBase = 1f;
			mDriftTurnLerpBase.TimePass(ref timeRatioBase, deltaTime);
			float timeRBase = NssTools.Sin01(timeRatioBase);

			// Adding 0.1 means the base heading is already 10% of the way toward the curve
			// direction on the first frame.
			float baseLerpFix = 0.1f;
			mDriftBaseDir = Vector3.Slerp(mDriftBegDir, mInput.mCurveForward, Mathf.Clamp01(timeRBase + baseLerpFix));
			mDriftRot = Quaternion.Slerp(mDriftRotBeg, mDriftRotEnd, timeR);

			// Example: with a threshold of 0.3, a pre-drift gives a coefficient of 0.5, which
			// always lies above the threshold and applies a small speed cut.
			if (mInnerState == InnerDriftingState.PreDrifting) {
				driftCoef = PRE_DRIFT_COEF + mInput.mDriftSpeedDumpThreshold;
			}
			else {
				driftCoef = timeR;
			}

			// Reported angle is the current rotation's distance from no rotation, not its target.
			mOutData.mDriftAngle = Quaternion.Angle(mDriftRot, Quaternion.identity);
			mOutData.mMaxDriftAngle = mDriftMaxAngle;

			mLastDriftDir = mCurrDriftDir;
			mLastPreDriftDir = mCurrPreDriftDir;
		}
		else {
			mStartDriftTurning = false;

			mOutData.mMaxDriftAngle = 0f;
			mOutData.mDriftAngle = 0f;

			mLastDriftDir = VehicleSteerDir.None;
			mLastPreDriftDir = VehicleSteerDir.None;
			mInnerState = InnerDriftingState.None;
		}
	}

	protected virtual void _CalcuDriftAssistMove(bool isDrifting, float deltaTime) {
		if (isDrifting == false) {
			mOffsetSpeed = 0f;
		}

		var driftData = mInput.mActionParam;
		// Target lane position is the configured inner distance toward the bend side. Example: a
		// distance of 2 on a bend with sign -1 targets -2.
		float bendSign = NssTools.GetBendSign(mInput.mActionParam.mBendDir);
		float innerDist = bendSign * driftData.mAssistDriftDistInner;
		float offset = innerDist - mInput.mLaneMove;

		if (Mathf.Abs(offset) < 0.001f) {
			mOffsetSpeed = 0f;
		}
		else {
			// A unit sign of the remaining offset gives the direction of the target speed, whose
			// size is mAssistDriftSpeed.
			float offsetSign = offset / Mathf.Abs(offset);
			float toOffsetSpeed = offsetSign * driftData.mAssistDriftSpeed;
			mOffsetSpeed = NssTools.SmoothDamp(mOffsetSpeed, toOffsetSpeed, ref mOffsetSpeedDumpVel, driftData.mAssistDriftSpeedLerpTime, Mathf.Infinity, deltaTime);

			mOutData.mIsOppSteering = false;
			// If the next step would pass the target, the speed is zeroed and mIsOppSteering is
			// set, so the car stops on the target line instead of overshooting it.
			float delta = mInput.mLaneMove + mOffsetSpeed * deltaTime;
			if (mOffsetSpeed < 0 && delta < innerDist) {
				mOffsetSpeed = 0f;
				mOutData.mIsOppSteering = true;
			}
			if (mOffsetSpeed > 0 && delta > innerDist) {
				mOffsetSpeed = 0f;
				mOutData.mIsOppSteering = true;
			}
		}
	}

	protected virtual void _CalcuDriftLaneMove(bool isDrifting, float deltaTime) {

	}

	/// <summary>
	/// Nothing happens without an end callback; with one, the offset speed is cleared and the
	/// shared mEndInfo is passed on.
	/// </summary>
	protected virtual void _ToggleDriftingEnd(VehicleDriftEndType endType) {
		if (mInput.mActionParam != null && mInput.mActionParam.mEndCallback != null) {
			mOffsetSpeed = 0f;
			mEndInfo.mEndType = endType;
			mInput.mActionParam.mEndCallback(mEndInfo);
		}
	}

	protected virtual void _CalcuDriftLaneCollision(bool isDrifting, float deltaTime) {
		// Lane inputs are written into the collider's own Params object before its Update runs.
		var collInput = mCurveCollider.mInput;
		collInput.mCurrLaneMove = mOutData.mLaneMove;
		collInput.mDeltaMoveOnLane = mOffsetSpeed * deltaTime;
		collInput.mLaneMax = mLaneParams.RightBoarder;
		collInput.mLaneMin = mLaneParams.LeftBoarder;
		collInput.mOffsetSpeed = mOffsetSpeed;

		collInput.mCarForward = mInput.mCarForward;
		collInput.mIsDrifting = isDrifting;
		collInput.mDriftDir = mCurrDriftDir;

		mCurveCollider.Update(deltaTime);
		mOutData.mLaneMove = mCurveCollider.mOutData.mFixedLaneMove;

		// Offset speed is zeroed only when it pushes into the border that was hit, so moving away
		// from the wall keeps its speed.
		if (mCurveCollider.mOutData.mIsCollideBound) {
			bool minBorderCollideToQuit = mCurveCollider.mOutData.mCollType == NssCurveBoundCollType.CollMin && mOffsetSpeed < 0;
			bool maxBorderCollideToQuit = mCurveCollider.mOutData.mCollType == NssCurveBoundCollType.CollMax && mOffsetSpeed > 0;
			if (minBorderCollideToQuit || maxBorderCollideToQuit) {
				mOffsetSpeed = 0f;
			}
			// isDrifting is a copy, so this affects only mOutData.mIsDrifting and not the caller's
			// mLastDrifting.
			isDrifting = false;
		}
		mOutData.mIsDrifting = isDrifting;
	}

	protected const float DRIFT_SPACE = 0.4f;
	protected const float ASSISTDRIFT_COEF = 1.0f;
	protected const float PRE_DRIFT_COEF = 0.2f;

	protected virtual void _CalcuDriftSpeedLimit(bool isDrifting, float driftCoef, float deltaTime) {
		mOutData.mDriftLimitSpeed = -1f;

		float dumpThreshold = Mathf.Clamp01(mInput.mDriftSpeedDumpThreshold);

		float driftDumpRatio = 0f;
		if (isDrifting == true && driftCoef >= dumpThreshold) {
			// Example: top speed 100, mDriftMaxSpeedCoef 0.8 and scale 1 give a range of 80 to
			// 100; with a threshold of 0.3 and a coefficient of 0.65 the ratio is 0.5, so the
			// limit is 90.
			driftDumpRatio = Mathf.Clamp01(driftCoef - dumpThreshold) / (1f - dumpThreshold);
			float speedCoef = Mathf.Clamp01(mInput.mDriftMaxSpeedCoef * mInput.mActionParam.mDriftMaxSpeedScale);
			float naturalSpeed = mInput.mCarTopSpeed * speedCoef;
			float speedGap = mInput.mCarTopSpeed * (1 - speedCoef);
			mOutData.mDriftLimitSpeed = naturalSpeed + speedGap * (1 - driftDumpRatio);
		}
	}

	protected virtual void _CalcuDriftingDir(bool isDrifting) {
		if (isDrifting) {
			// The drift direction comes first; steering direction is the fallback.
			if (mCurrDriftDir != VehicleSteerDir.None) {
				mOutData.mDriftingDir = mCurrDriftDir;
			}
			else if (mInput.mActionParam.mSteerDir != VehicleSteerDir.None) {
				mOutData.mDriftingDir = mInput.mActionParam.mSteerDir;
			}
			else {
				mOutData.mDriftingDir = VehicleSteerDir.None;
			}

		}
		else {
			mOutData.mDriftingDir = VehicleSteerDir.None;
		}
	}

	protected virtual void _CalcuDriftAcc(bool isDrifting, ref float driftAcc) {
		// For up (0,1,0) and forward (0,0,1) this cross product is (1,0,0), the axis used to sign
		// the acceleration.
		Vector3 left = Vector3.Cross(mInput.mCarUp, mInput.mCurveForward);

		float turnAngle = Quaternion.Angle(Quaternion.identity, mDriftRot);
		float fac1 = NssTools.CalcuDirDotSign(mInput.mCarForward, left);
		if (Mathf.Abs(fac1) < 0.00001f) {
			fac1 = 0f;
		}
		// A near-zero max angle gives a ratio of 0, which avoids dividing by it.
		float turnRatio = Mathf.Abs(mDriftMaxAngle) < 0.001f ? 0f : Mathf.Clamp01(turnAngle / mDriftMaxAngle);

		if (isDrifting) {
			driftAcc = fac1 * mCar.GetParamsWrap().SampleDriftOffsetAcc(turnRatio);
		}
		else {
			driftAcc = 0f;
		}
	}

	protected virtual void _CalcuOffCenterAccFromBend(ref float offCenterAcc) {
		mOffCenterParams.mBendGroup = mInput.mBendGroup;
		mOffCenterParams.mMoveLenOnCurve = mInput.mMoveLengthOnCurve;
		mOffCenterParams.mMoveSpeedOnCurve = mInput.mMoveSpeedOnCurve;
		mOffCenterParams.mOffCenterAccScale = mInput.mOffCenterCoef;
		// The sampler delegate is bound once and reused on later calls.
		if (mOffCenterParams.mSampleAccRatio == null) {
			mOffCenterParams.mSampleAccRatio = _SampleOffCenterAccRatio;
		}

		offCenterAcc = mBendFinder.CalcuOffCenterAccFromBend(mOffCenterParams);
	}

	protected virtual float _SampleOffCenterAccRatio(float coef) {
		return mCar.GetParamsWrap().SampleOffCenterAcc(coef);
	}

	public virtual void CalcuDriftRotation(ref Vector3 outDir, float deltaTime) {
		// The drift rotation is applied on top of the blended base heading.
		outDir = mDriftRot * mDriftBaseDir;
	}

	protected virtual bool _FlushDriftMaxRotation(VehicleSteerDir driftSteer, float rotCoef) {
		if (mInput.mActionParam == null) {
			return false;
		}
		if (driftSteer == VehicleSteerDir.None) {
			return false;
		}

		mBendSign = NssTools.GetSteerDirSign(driftSteer);
		// Speed is clamped to the angle curve's length before sampling. Example: with a curve 30
		// long, a speed of 45 samples at 30.
		float speedX = Mathf.Clamp(mInput.mCarSpeed, 0, mDriftTurnMaxAngleDuration);
		mDriftMaxAngle = mCurveSampler.SampleCurve(mDriftTurnMaxAngleIdx, speedX);

		Quaternion offsetRot = Quaternion.AngleAxis(mBendSign * mDriftMaxAngle, mInput.mCarUp);
		// Slerp from identity scales the angle about the same axis; for example a max of 40 with a
		// coefficient of 0.2 gives 8 degrees.
		mDriftMaxRot = Quaternion.Slerp(Quaternion.identity, offsetRot, rotCoef);

		return true;
	}

	protected virtual bool _BeginDriftTurn(float turnLerpTime) {
		return _BeginDriftTurn(mInput.GetDriftingDir(), turnLerpTime, ASSISTDRIFT_COEF);
	}

	/// <summary>
	/// On success it turns from no rotation to the new max and restarts both timers; on failure the
	/// rotations and timers are left unchanged.
	/// </summary>
	protected virtual bool _BeginDriftTurn(VehicleSteerDir driftSteer, float turnLerpTime, float rotCoef) {
		if (_FlushDriftMaxRotation(driftSteer, rotCoef) == true) {
			mDriftBegDir = mInput.mCarForward;
			mDriftBaseDir = mInput.mCarForward;
			mDriftRotBeg = Quaternion.identity;
			mDriftRotEnd = mDriftMaxRot;

			mDriftTurnLerp.Start(turnLerpTime);
			mDriftTurnLerpBase.Start(turnLerpTime);
			return true;
		}

		return false;
	}

	protected virtual bool _ContinueDriftTurn(VehicleSteerDir driftSteer, float turnLerpTime, float rotCoef) {
		if (_FlushDriftMaxRotation(driftSteer, rotCoef) == true) {
			_ContinueDriftTurn(mDriftRot, mDriftMaxRot, turnLerpTime);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only the rotation timer restarts, so the base heading keeps blending on its own schedule.
	/// </summary>
	protected virtual void _ContinueDriftTurn(Quaternion begRot, Quaternion endRot, float lerpTime) {
		mDriftRotBeg = begRot;
		mDriftRotEnd = endRot;
		mDriftTurnLerp.Start(lerpTime);
	}

	/// <summary>
	/// Holds the rotation at its current value by making that value the end point.
	/// </summary>
	protected virtual void _TerminateDriftTurn() {
		mDriftRotEnd = mDriftRot;
		mDriftTurnLerp.Terminate();
	}

	protected virtual bool _IsDriftTurning() {
		return mDriftTurnLerp.IsStarted;
	}

	private void _CalcuDriftingState(InnerDriftingState iS, ref VehicleDriftState outDS) {
		switch(iS) {
			case InnerDriftingState.None: {
				outDS = VehicleDriftState.NoDrift;
			} break;
			case InnerDriftingState.PreDrifting: {
				outDS = VehicleDriftState.PreDrift;
				if (mInput.mActionParam != null) {
					if (mInput.mActionParam.mPreDriftDir == VehicleSteerDir.SteerLeft) {
						outDS = VehicleDriftState.PreDriftL;
					}
					if (mInput.mActionParam.mPreDriftDir == VehicleSteerDir.SteerRight) {
						outDS = VehicleDriftState.PreDriftR;
					}
				}
			} break;
			case InnerDriftingState.Sliding: {
				outDS = VehicleDriftState.DriftSliding;
			} break;
			case InnerDriftingState.Turning: {
				outDS = VehicleDriftState.DriftTurning;
			} break;
		};
		
	}

	/// <summary>
	/// Snaps the base heading to the curve direction; mInnerState is reset separately, in the
	/// non-drifting branch of _CalcuDriftTurning.
	/// </summary>
	protected virtual void _ResetDrift() {
		mDriftBaseDir = mInput.mCurveForward;
		mDriftRot = Quaternion.identity;
		mDriftRotEnd = Quaternion.identity;
		mDriftRotBeg = Quaternion.identity;

		mDriftTurnLerp.Terminate();
		mDriftTurnLerpBase.Terminate();
	}
};
