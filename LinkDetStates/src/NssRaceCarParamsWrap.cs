/*
 * Wraps a car's tuning parameters and gives access to its AnimationCurves through a shared curve
 * sampler. Init binds each curve to the sampler as a CurveParam. Each Sample method then clamps
 * the input to the curve's range, samples it, and scales the result by the matching level value. A
 * curve that was never bound samples as 0, so Init must run with a sampler before the samples mean
 * anything. Init with a config record also overwrites the numeric parameters, scaled down by 1000.
 */
using UnityEngine;

public class NssRaceCarParamsWrap {
	/// <summary>
	/// One curve bound to the sampler, with the curve's start, length and peak value cached when it
	/// is bound.
	/// </summary>
	public class CurveParam {
		public float                	mStartPos;
		public float                	mDuration;
		public float                	mMaxValue;

		public NssCurveSampler.CurveIndex 
									mIndex = NssCurveSampler.CurveIndex.CurveIndexEnd;
		private NssCurveSampler     mSampler;

		public CurveParam(AnimationCurve c, NssCurveSampler s) {
			mIndex = s.BindCurve( c );
			mStartPos = NssTools.GetAnimationCurveStart(c);
			mDuration = NssTools.GetAnimationCurveLength(c);
			mMaxValue = NssTools.GetAnimationCurveMaxVal(c);

			mSampler = s;
		}

		public float Sample(float _coef) {
			// The input is clamped between the cached start and length values. For example, with
			// start 0 and length 2, an input of 5 samples at 2.
			float _result = Mathf.Clamp(_coef, mStartPos, mDuration);
			return mSampler.SampleCurve(mIndex, _result);
		}
	}

	public NssRaceCarParamsWrap.CurveParam	mEngineCurve;
	public NssRaceCarParamsWrap.CurveParam	mOffsetAccCurve;
	public NssRaceCarParamsWrap.CurveParam  mOffCenterAccCurve;
	public NssRaceCarParamsWrap.CurveParam	mDriftOffsetAccCurve;
	public NssRaceCarParamsWrap.CurveParam	mSuspPressCoefCurve;
	public NssRaceCarParamsWrap.CurveParam	mDriftOffsetSpeedCurve;
	public NssRaceCarParamsWrap.CurveParam  mBendDriftOffsetSpeedCurve;
	public NssRaceCarParamsWrap.CurveParam	mDriftSteerOffsetSpeedCurve;
	public NssRaceCarParamsWrap.CurveParam	mBendDriftProgressCurve;

	private NssRaceCarParams		mParams;
	private NssCurveSampler        	mSampler;

	/// <summary>
	/// Without a sampler, Init binds no curves, so every Sample method returns 0.
	/// </summary>
	public NssRaceCarParamsWrap(NssRaceCarParams p) {
		mParams = p;
	}
	public NssRaceCarParamsWrap(NssRaceCarParams p, NssCurveSampler s) {
		mParams = p;
		mSampler = s;
	}

	public void Init() {
		if(mSampler != null) {
			mEngineCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.EnginePowerCurve, mSampler);

			mOffsetAccCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.OffsetAcceleration, mSampler);

			mOffCenterAccCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.OffCenterAccRatio, mSampler);

			mDriftOffsetAccCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.DriftOffsetAcceleration, mSampler);

			mDriftOffsetSpeedCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.DriftOffsetSpeed, mSampler);

			mBendDriftOffsetSpeedCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.BendDriftOffsetSpeed, mSampler);


			mDriftSteerOffsetSpeedCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.DriftSteerOffsetSpeed, mSampler);

			mBendDriftProgressCurve = new NssRaceCarParamsWrap.CurveParam(
				mParams.BendDriftProgressCoef, mSampler);

			// The suspension curve is optional. It is taken from a SpeedUpCfg component on a
			// separate object, and only logged when it is absent.
			if ( mParams.SuspensionPressCurveObj != null ) {
				SpeedUpCfg _speedUpCfg = mParams.SuspensionPressCurveObj.GetComponent<SpeedUpCfg>();
				if ( _speedUpCfg != null ) {
					mSuspPressCoefCurve = new NssRaceCarParamsWrap.CurveParam( 
						_speedUpCfg.speedUpCurves, mSampler );
				}
			}

			if ( mSuspPressCoefCurve == null ) {
				Logger.DebugLog( "NssRaceCar mSuspPressCoefCurve == null !" );
			}
		}
	}

	/// <summary>
	/// Curves are bound first, then the numeric parameters are replaced from the config record.
	/// </summary>
	public void Init(SSRes.DrifRaceCarParams dp) {
		Init();

		// Config values are stored 1000 times larger; for example, 1500 becomes 1.5.
		const float coef = 0.001f; 			// 1000倍缩小

		mParams.EnginePowerLevel = dp.fEnginePowerLevel * coef;
		mParams.ForwardTopSpeedLevel = dp.fForwardTopSpeedLevel * coef;
		mParams.OffsetAccelerationLevel = dp.fOffsetAccelerationLevel * coef;
		mParams.OffsetMaxSpeedLevel = dp.fOffsetMaxSpeedLevel * coef;
		mParams.WheelSideGripLevel = dp.fWheelSideGripLevel * coef;
		mParams.DriftOffsetAccelerationLevel = dp.fDriftOffsetAccelerationLevel * coef;

		mParams.ForwardTopSpeed = dp.fForwardTopSpeed * coef;
		mParams.AccAditionTopSpeed = dp.fAccAditionTopSpeed * coef;
		mParams.SmallBoostAditionTopSpeed = dp.fSmallBoostAditionTopSpeed * coef;
		mParams.BrakePowerValue = dp.fBrakePowerValue * coef;
		mParams.OffsetMaxSpeedCoef =  dp.fOffsetMaxSpeedCoef * coef;
		mParams.OffsetDampTimeForward =  dp.fOffsetDampTimeForward * coef;
		mParams.OffsetDampTimeTurn =  dp.fOffsetDampTimeTurn * coef;
		mParams.OffCenterAccCoef =  dp.fOffCenterAccCoef * coef;

		mParams.WheelFriction = dp.fWheelFriction * coef;
		mParams.WheelSideGrip = dp.fWheelSideGrip * coef;

		mParams.DriftStartSpeed = dp.fDriftStartSpeed * coef;
		mParams.DriftMaxSpeedCoef = dp.fDriftMaxSpeedCoef * coef;
		mParams.DriftSpeedDumpThreshold = dp.fDriftSpeedDumpThreshold * coef;
		mParams.DriftBrakeTime = dp.fDriftBrakeTime * coef;
		mParams.DriftBrakeDeceleration = dp.fDriftBrakeDeceleration * coef;
		mParams.DriftLeaveTime = dp.fDriftLeaveTime * coef;
		mParams.DriftLeaveAngle = dp.fDriftLeaveAngle * coef;
		mParams.DriftOppSteerDuration = dp.fDriftOppSteerDuration * coef;
		mParams.DriftTurnDuration = dp.fDriftTurnDuration * coef;
		mParams.DriftOppTurnDuration = dp.fDriftOppTurnDuration * coef;

		mParams.CollisionCoef =	dp.fCollisionCoef * coef;
		mParams.WheelRadius = dp.fWheelRadius * coef;
	}

	public float GetForwardTopSpeed() {
		// Base top speed times its level; for example, 30 at level 1.2 gives 36.
		return mParams.ForwardTopSpeed * mParams.ForwardTopSpeedLevel;
	}

	public float GetOffsetMaxSpeedCoef() {
		// The result is kept within 0 to 1; for example, 0.8 × 1.5 = 1.2 becomes 1.
		return Mathf.Clamp01(
			mParams.OffsetMaxSpeedCoef * mParams.OffsetMaxSpeedLevel);
	}

	public float GetWheelSideGrip() {
		return mParams.WheelSideGrip * mParams.WheelSideGripLevel;
	}

	public float SampleEnginePower(float _coef) {
		return _SampleCurve(mEngineCurve, _coef, mParams.EnginePowerLevel);
	}

	public float SampleOffsetAcc(float _coef) {
		// Called by lane movement with the steering hold time as input.
		return _SampleCurve(
			mOffsetAccCurve, _coef, mParams.OffsetAccelerationLevel);
	}

	public float SampleDriftOffsetAcc(float _coef) {
		return _SampleCurve(
			mDriftOffsetAccCurve, _coef, mParams.DriftOffsetAccelerationLevel);
	}

	public float SampleOffCenterAcc(float _coef) {
		// Level 1 leaves the curve value unscaled.
		return _SampleCurve(mOffCenterAccCurve, _coef, 1f);
	}

	/// <summary>
	/// success separates a missing suspension curve from a real sample of 0.
	/// </summary>
	public float SampleSuspPressCoef(float _coef, ref bool success) {
		if (mSuspPressCoefCurve == null) {
			success = false;
			return 0f;
		}

		success = true;
		return _SampleCurve(mSuspPressCoefCurve, _coef, 1f);
	}

	public float SampleDriftOffsetSpeed(float _coef) {
		return _SampleCurve(mDriftOffsetSpeedCurve, _coef, 1f);
	}

	public float SampleBendDriftOffsetSpeed(float _coef) {
		return _SampleCurve(mBendDriftOffsetSpeedCurve, _coef, 1f);
	}

	public float SampleDriftSteerOffsetSpeed(float _coef) {
		return _SampleCurve(mDriftSteerOffsetSpeedCurve, _coef, 1f);
	}

	public float SampleBendDriftProgressCoef(float _coef) {
		return _SampleCurve(mBendDriftProgressCurve, _coef, 1f);	
	}

	private float _SampleCurve(
			NssRaceCarParamsWrap.CurveParam cp, float _coef, float level) {
		// A missing curve yields 0 instead of failing.
		return (cp == null) ? 0f : (cp.Sample(_coef) * level);
	}

	public static void CopyParamsTo(NssRaceCarParams f, NssRaceCarParams t) {
	}
}
