/*
 * Works out the car's sideways (lane) offset speed each frame and moves the car within the lane
 * bounds. The caller fills mInput, calls UpdatLaneMove, then reads mOutData. Inside, the steering
 * hold time picks a sideways acceleration from the car's curve. Bend off-center acceleration is
 * added to it. The speed is then damped and clamped, and the result goes to the curve collider,
 * which fixes the lane position and reports hits on the lane bounds. The last steering direction
 * and other per-frame values are kept between calls, so this needs one instance per car, updated
 * once per frame.
 */
using UnityEngine;

public class NssRaceCarLaneMove {
	/// <summary>
	/// Inputs the caller sets before each UpdatLaneMove; they are read during that call only.
	/// </summary>
	public class LaneMoveParams {
		public VehicleSteerDir	mSteerDir;
		public float			mSteerVal;
		public bool 			mIsDrifting = false;
		public bool 			mIsFreezing = false;

		public float			mOffsetDampTimeForward;
		public float			mOffsetDumpTimeTurn;
		public float			mMaxCarSpeed;					// 车速
		public float			mMoveLengthOnCurve;				// 走过的轨道曲线长度
		public float			mMoveSpeedOnCurve;				// 在轨道曲线上移动的车速
		public float			mOffsetMaxSpeedCoef;
		public float			mLaneMin;
		public float			mLaneMax;
		public float			mLaneMoveLen;

		public float			OffCenterCoef = 0.3f; 			// 离心力加速度系数

		// 轨道碰撞体
		public NssRaceCarCurveCollider	mCurveCollider;

		// RoadBend
		public ITrackBendGroup	mBendGroup;
	}

	/// <summary>
	/// Results of the last UpdatLaneMove, read by the caller after it returns.
	/// </summary>
	public class LaneMoveOutData {
		public float			mOffsetSpeed;
		public float			mOffsetSpeedCollide;			// 碰撞时候的横向速度
		public float			mLaneMoveLen;
		public int				mLaneID;
		public Vector3			mCarForward = Vector3.forward;
	}

	private NssRaceCar			mCar;
	
	public float				mMoveSpeedOnCurve;
	public float				mSteerSign;
	public float				mSteerPressTime;

	private float				mOffsetSpeed = 0.0f;
	private float				mLastOffsetSpeed = 0.0f;
	private float				mSteerDampVel = 0f;
	private float				mCurveDeltaOffset = 0f;
	private float				mLastSteerPressTime = 0f;
	private float				mOffCenterAccVal = 0f;			// 离心力加速度
	private float				moffCenterAccDampVel = 0f;
	private float				mOffCenterSign = 0;
	private System.Func<CarTrackBendFinder.OffCenterAccParams,float>	
								mOffCenterAccCalcu;
	
	public LaneMoveParams		mInput = new LaneMoveParams();
	public LaneMoveOutData		mOutData = new LaneMoveOutData();

	private float				mOffSetAccCoef = 1f;			// 车移动速度 收到速度影响因子

	/// <summary>
	/// Used unless SetCurveCollider supplies one; the instance receives every frame's planned lane
	/// move.
	/// </summary>
	private NssRaceCarCurveCollider	mCurveCollider = new NssRaceCarCurveCollider();
	
	private NssTools.LinearSmoother	mFinalAccSmoother = new NssTools.LinearSmoother();
	private NssTools.LinearSmoother	mOffCenterAccSmoother = new NssTools.LinearSmoother();

	private float				mLastOffCenterSign = 0;
	private float				mCurveDeltaOffsetVel = 0f;
	private bool				mOffCenterDamp = false;
	private float				mLastSteerSign = 0f;
	private VehicleSteerDir		mLastSteerDir = VehicleSteerDir.ToNone;
	private InnerBendState		mLastBendState = InnerBendState.NoBend;
	private InnerBendState		mBendState = InnerBendState.NoBend;

	private CarTrackBendFinder  mBendFinder = new CarTrackBendFinder();
	private CarTrackBendFinder.OffCenterAccParams mOffCenterParams
												= new CarTrackBendFinder.OffCenterAccParams();

	private enum InnerBendState {
		NoBend,
		InBendL,
		InBendR
	}

	public NssRaceCarLaneMove(NssRaceCar car) {
		mCar = car;
	}

	public void SetCurveCollider(NssRaceCarCurveCollider c) {
		mCurveCollider = c;
	}

	/// <summary>
	/// Sideways speeds of 0.001 or less in either direction count as not moving.
	/// </summary>
	public bool IsOffSet() {
		return Mathf.Abs(mOffsetSpeed) > 0.001f;
	}

	/// <summary>
	/// The incoming lane position is copied to the output first, because the collider below reads
	/// it from mOutData as the current position.
	/// </summary>
	public void UpdatLaneMove(float deltaTime) {
		mOutData.mLaneMoveLen = mInput.mLaneMoveLen;
		
		// 计算 SteerLeftOrRightTime
		_UpdateSteerPress(
			mInput.mSteerDir,
			ref mSteerPressTime,
			ref mSteerSign,
			deltaTime);
		
		// 横向力的计算
		float laneMin = mInput.mLaneMin;
		float laneMax = mInput.mLaneMax;
		
		// Sideways speed limit scales with speed along the curve; for example, coef 0.5 at speed
		// 20 gives a limit of ±10.
		float mMoveMaxSpeed = mInput.mOffsetMaxSpeedCoef * mInput.mMoveSpeedOnCurve;
		
		float offSetAcc = 0f;
		float offSetAccOrg = 0f;

		// Press time is reset to 0 on the frame the direction changes, so steering adds no
		// acceleration until the key has been held for at least one more frame.
		if (mSteerPressTime > 1e-05f) {
			mLastOffsetSpeed = mOffsetSpeed;
			offSetAccOrg = mCar.GetParamsWrap().SampleOffsetAcc(mSteerPressTime);
			offSetAccOrg = offSetAccOrg * mOffSetAccCoef;
			offSetAcc = mSteerSign * offSetAccOrg;
		}
		
		float offCenterAcc = 0f;

		// Adds the bend's off-center push; it is 0 when no bend group is set.
		_CalcuOffCenterAccFromBend(ref offCenterAcc);

		// 加上离心力后的加速度
		float finalOffSetAcc = offSetAcc + offCenterAcc; 
		
		if (Mathf.Abs(finalOffSetAcc) > 0.001f) {
			// Steering against the current sideways motion first damps that speed toward 0 using
			// the turn damp time. The acceleration is then added, so the car reverses quickly.
			if (mSteerSign * mOffsetSpeed < 0f) {
				mOffsetSpeed = NssTools.SmoothDamp(mOffsetSpeed, 0f, 
					ref mSteerDampVel, mInput.mOffsetDumpTimeTurn, float.PositiveInfinity, deltaTime);
			}
			// For example, an acceleration of 4 over a 0.02 s frame adds 0.08, and the sum is kept
			// within ±mMoveMaxSpeed.
			float deltaOffset = finalOffSetAcc * deltaTime;
			float newOffsetSpeed = Mathf.Clamp(
				mOffsetSpeed + deltaOffset, 
				-mMoveMaxSpeed,
				mMoveMaxSpeed);
			
			mOffsetSpeed = newOffsetSpeed;
		} else if (Mathf.Abs(mOffsetSpeed) > 1e-05f) {
			mOffsetSpeed = NssTools.SmoothDamp(mOffsetSpeed, 0f, 
				ref mSteerDampVel, mInput.mOffsetDampTimeForward, float.PositiveInfinity, deltaTime);
		} else {
			// Very small speeds snap to exactly 0, so IsOffSet and the checks that follow see no
			// motion.
			mOffsetSpeed = 0f;
		}
		
		// Applied after the speed has been computed, so freezing or drifting overrides all
		// steering and bend forces for this frame and also clears the hold time.
		if (mInput.mIsFreezing || mInput.mIsDrifting) {
			mOffsetSpeed = 0f;
			mLastOffsetSpeed = 0f;
			mSteerPressTime = 0f;
		}
		
		float moveOffset = mOffsetSpeed * deltaTime;
		// Curve 修正后的横向偏移
		float offSetSign = (Mathf.Abs(mOffsetSpeed) > float.Epsilon) ? 
								mOffsetSpeed / Mathf.Abs(mOffsetSpeed) : 0f;
		
		mCurveDeltaOffset = 0f;
		
		mCurveCollider.mInput.mCurrLaneMove = mOutData.mLaneMoveLen;
		mCurveCollider.mInput.mDeltaMoveOnLane = moveOffset - mCurveDeltaOffset;
		mCurveCollider.mInput.mLaneMax = laneMax;
		mCurveCollider.mInput.mLaneMin = laneMin;
		mCurveCollider.mInput.mOffsetSpeed = mOffsetSpeed;
		// The collider turns the planned move into a corrected lane position and flags whether a
		// lane bound was hit.
		mCurveCollider.Update(deltaTime);
		
		mOutData.mLaneMoveLen = mCurveCollider.mOutData.mFixedLaneMove;
		
		if (mCurveCollider.mOutData.mIsCollideBound) {
			// Speed is only stopped when the car is moving into the bound it hit. Moving away from
			// that bound keeps its speed. The speed at impact is saved in mOffsetSpeedCollide
			// before it is cleared.
			bool isCollideMin = 
				mCurveCollider.mOutData.mCollType == 
				NssCurveBoundCollType.CollMin && mOffsetSpeed < 0f;
			bool isCollideMax = 
				mCurveCollider.mOutData.mCollType == 
				NssCurveBoundCollType.CollMax && mOffsetSpeed > 0f;
			
			if(isCollideMin || isCollideMax) {
				mOutData.mOffsetSpeedCollide = mOffsetSpeed;
				mOffsetSpeed = 0f;
				mCurveDeltaOffset = 0f;
			}
		}
		
		mOutData.mOffsetSpeed = mOffsetSpeed;
		
		// Kept for the next frame; _UpdateSteerPress compares against mLastSteerDir to decide
		// whether to reset the press time.
		mLastSteerSign = mSteerSign;
		mLastSteerDir = mInput.mSteerDir;
		mLastSteerPressTime = mSteerPressTime;
		mLastBendState = mBendState;
		mLastOffCenterSign = mOffCenterSign;
	}

	/// <summary>
	/// Tracks how long one steering direction has been held. For example, going from none to left
	/// over 0.02 s frames gives 0, 0.02, 0.04. Switching to right resets it to 0, and releasing
	/// clears both the time and the sign.
	/// </summary>
	protected void _UpdateSteerPress(
			VehicleSteerDir steerDir, 
			ref float pressTime, 
			ref float sign, 
			float deltaTime) {
		if (steerDir != VehicleSteerDir.ToNone) {
			if (mLastSteerDir != steerDir) {
				pressTime = 0.0f;
			} else {
				pressTime += deltaTime;
			}

			sign = NssTools.GetSteerDirSign(steerDir);
		} else {
			sign = 0f;
			pressTime = 0f;
		}
	}

	/// <summary>
	/// Fills one reused parameter object with this frame's bend and curve-motion values and passes
	/// it to the bend finder. The sampling callback is created only on the first call.
	/// </summary>
	private void _CalcuOffCenterAccFromBend(ref float offCenterAcc) {
		if (mInput.mBendGroup == null) {
			offCenterAcc = 0f;
			return;
		}

		mOffCenterParams.mBendGroup = mInput.mBendGroup;
		mOffCenterParams.mMoveLenOnCurve = mInput.mMoveLengthOnCurve;
		mOffCenterParams.mMoveSpeedOnCurve = mInput.mMoveSpeedOnCurve;
		mOffCenterParams.mOffCenterAccScale = mInput.OffCenterCoef;
		if (mOffCenterParams.mSampleAccRatio == null) {
			mOffCenterParams.mSampleAccRatio = 
				new CarTrackBendFinder.SampleCurveProc(_SampleOffCenterAccRatio);
		}
		offCenterAcc = mBendFinder.CalcuOffCenterAccFromBend(mOffCenterParams);
	}

	/// <summary>
	/// Callback for the bend finder; reads the car's off-center acceleration curve unscaled.
	/// </summary>
	private float _SampleOffCenterAccRatio(float coef) {
		return mCar.GetParamsWrap().SampleOffCenterAcc(coef);
	}
}
