/*
 * Animates a race car's visual suspension and wheels from road hits that the caller supplies
 * through InputParams. UpdateSuspension turns the per-wheel hit results into wheel centres and
 * fits a ground plane through the front two and rear-left wheels. It then derives suspension
 * points from that plane and the current spring lengths, and publishes a chassis rotation and
 * offset in OutputData before stepping the four springs. LateUpdate poses the wheel models using
 * the anti-tilt rotation and wheel world points from the last UpdateSuspension, so
 * UpdateSuspension should run first each frame. Arrays of four are always indexed front-left,
 * front-right, back-left, back-right.
 */
using System;
using UnityEngine;

/// <summary>
/// 处理悬架动画.
/// </summary>
public class NssRaceCarSuspension : NssVehicleSuspension 
{
	private const float WHEEL_TURN_THRESHOLD       = 0.3f;
	/// <summary>
	/// Used as a Slerp fraction per second; at deltaTime 0.02 the front wheels close 12% of the gap
	/// to their target yaw each frame.
	/// </summary>
	private const float WHEEL_TURN_SPEED           = 6.0f;
	private const float WHEEL_DRIFT_SLIDE_RATE     = 0.4f;
	private const float WHEEL_DRIFT_SLIDE_TIME_MIN = 0.4f;
	private const float WHEEL_DRIFT_SLIDE_TIME_MAX = 0.6f;
	/// <summary>
	/// Seconds of drift sliding between random rolls that may start a front-wheel slide timer.
	/// </summary>
	private const float WHEEL_DRIFT_SLIDE_DELAY    = 0.3f;
	/// <summary>
	/// Minimum speed, in velocity units, before steering presses the springs.
	/// </summary>
	private const float SPRING_UPDATE_SPEED_THRESHOLD_LOW = 10.0f;
	/// <summary>
	/// Fraction of forward top speed above which drift shaking is allowed and non-drift steering is
	/// limited to 10 degrees.
	/// </summary>
	private const float SPRING_UPDATE_SPEED_THRESHOLD_HIG = 0.3f;
	/// <summary>
	/// Stiff frequency and low damping used in place of the car's spring settings on frames where
	/// random shaking is active.
	/// </summary>
	private const float SPRING_RANDOM_PRESS_FREQ   = 40f;
	private const float SPRING_RANDOM_PRESS_DUMP   = 0.1f;

    /// <summary>
    /// 车轮信息类.
    /// </summary>
	public class WheelInfo
	{
        // 车轮的局部坐标.
		public Vector3      mLocalPoint = Vector3.zero;
        // 车轮的世界坐标.
		public Vector3      mWorldPoint = Vector3.zero;
        // 车轮是否接地
		public bool         mIsPicked   = true;
        // 车轮的朝向
        public Vector3      mUpDir      = Vector3.up;
		/// <summary>
		/// Captures the wheel's rest position once; mLocalPoint never changes afterwards and serves
		/// as the unloaded position.
		/// </summary>
		public WheelInfo(Transform wheelObj)
		{
			mLocalPoint = wheelObj.localPosition;
			mWorldPoint = wheelObj.position;
			mUpDir      = Vector3.up;
		}
	}

    /// <summary>
    /// 设置推力回弹类.
    /// </summary>
	private class SpringRandomPress
	{
		/// <summary>
		/// Seconds spent holding the current random press; it is zeroed only when the hold ends, so
		/// a zero value marks an idle spring.
		/// </summary>
		public float mRandomTime;
		public float mRandomDuation;
		public bool  mIsPressing;
	}
	
    // 车身转出的角度
    private float       mTurnAngle			                        = 0.0f;
    // 车轮是否全部接地
    private bool        mIsAllWheelOnGround	                        = false;
    // 前一帧车轮是否全部触底
    private bool        mIsLastAllWheelOnGround                     = false;
    // 是否处于连续按住漂移键的状态.
    private bool        mIsForceShaking                             = false;
    // 是否更新悬架.
    private bool        mIsUpdateSpring						        = false;
    // 车轮是否触底.
	private bool		mIsSuspensionOnGround				        = true;
    // 车轮是否在未接地的情况下，进入自由接触状态.
    private bool        mFallingSpringPress                         = false;
    // 车头与y轴的夹角
    private float       mTurnRightAngle                             = 0;
    
    /// <summary>
    /// Filled in FL, FR, BL, BR order by the constructor; indices 0 and 1 are the steerable front
    /// wheels.
    /// </summary>
    private WheelInfo[]	mWheelInfo	                                = new WheelInfo[4];
    // 车轮模型的坐标
	private Transform[]	mWheelTrans  				                = new Transform[4];
    // 补偿悬挂角度
    private Quaternion  mWheelAntiSuspRot			                = Quaternion.identity;
    // 车轮朝向
    private Quaternion  mWheelTurning                               = Quaternion.identity;
    // 车轮滚过的角度.
	private float[]		mWheelRotAngles				                = new float[4];
    // 前悬架点中点
    private Vector3     mSuspCenterF                                = Vector3.zero;
    // 后悬架点中点
    private Vector3     mSuspCenterB                                = Vector3.zero;
    // 左悬架点
    private Vector3     mSuspPointL                                 = Vector3.zero;
    // 右悬架点
    private Vector3     mSuspPointR                                 = Vector3.zero;
    // 地面的朝向
    private Vector3     mGroundNormal                               = Vector3.up;
    // 悬架的朝向.
    private Vector3     mSuspensionNormal                           = Vector3.up;
    // 悬架中心点.
    private Vector3     mSuspensionCenter                           = Vector3.zero;
    // 悬架绞点
    private Vector3[]   mSuspensionPoint                            = new Vector3[4];
    // 悬架弹簧
    private NssSimplexSpring[] mSpring                              = new NssSimplexSpring[4];
    // 悬架输入参数
    private NssSuspensionInputs mInputParams                        = new NssSuspensionInputs();
    // 输出参数
    private InnerOutputData mOutputData                             = new InnerOutputData();
    
	/// <summary>
	/// Source of the car transform and of the parameter wrapper that supplies top speed and the
	/// press curve.
	/// </summary>
	private NssRaceCar mRaceCar;
	private NssRaceCarParams mCarParams;
    // 悬架弹簧压缩量
    private float[] mSpringPressLen                                 = new float[4];
    // 上一次的转向方向.
    private VehicleSteerDir mLastSuspDir;
    // 交替压缩弹簧的时间.
    private float mPressTime                                        = 0.0f;
	
    // ---- 漂移滑行定时器.
    private NssTimeCoef mWheelDriftSlideTimer                       = new NssTimeCoef();
    // 漂移时，车身细微抖动的时间.
    private float mWheelDriftTime                                   = 0.0f;
    // 悬挂推力.
    private SpringRandomPress[] mSpringRP                           = new SpringRandomPress[4];


    /// <summary>
    /// 初始化悬架参数.
    /// </summary>
    public NssRaceCarSuspension(NssRaceCar car, NssRaceCarParams carParams)
	{
		mRaceCar = car;
		mCarParams = carParams;

		// The index order here defines the wheel order that every other method relies on.
		mWheelInfo[0] = new WheelInfo(mCarParams.FLWheel);
		mWheelInfo[1] = new WheelInfo(mCarParams.FRWheel);
		mWheelInfo[2] = new WheelInfo(mCarParams.BLWheel);
		mWheelInfo[3] = new WheelInfo(mCarParams.BRWheel);

		// A negative SuspensionLength clamps to 0, so each spring gets twice a non-negative length
		// as its first constructor argument.
		float maxSuspensionLen = Mathf.Clamp(mCarParams.SuspensionLength, 0, float.MaxValue);
		for (int i = 0; i < 4; i++) {
			mSpring[i] = new NssSimplexSpring(maxSuspensionLen * 2.0f, mCarParams.SuspSpringFreq, mCarParams.SuspSpringDamp);
		}
	}

    /// <summary>
    /// 把单轴悬挂中的一对轮子归为left与right.
    /// </summary>
	private static int[] sl = new int[] { 0, 2 };
	private static int[] sr = new int[] { 1, 3 };
	private static int[] sa = new int[] { 0, 1, 2, 3 };

    /// <summary>
    /// 获取车轮的局部坐标.
    /// </summary>
	public override Vector3 GetWheelLocalPos(int i)
	{
		// i must be 0..3 in the constructor's wheel order.
		return mWheelInfo[i].mLocalPoint;
	}

    /// <summary>
    /// 更新悬挂信息.
    /// </summary>
	public void UpdateSuspension(float deltaTime)
	{
		// The road picker is expected to return at least four results in the same wheel order as
		// mWheelInfo.
		Transform carTransform = mRaceCar.GetTransform();
		NssVehicleRoadPicker.PickInfo[] pis = mInputParams.mRoadPicker.GetCurrentPickInfo();
		// 更新每一个车轮
		_UpdateWheelInfo(pis, carTransform);
		// 把预估点合并到一个平面上, 表示为三角形的3点
		Vector3 p0 = Vector3.zero;
		Vector3 p1 = Vector3.zero;
		Vector3 p2 = Vector3.zero;

		// Output is reset every frame, so when no ground plane is found the chassis gets a zero
		// offset and identity rotation.
		mOutputData.mPickTrans = mInputParams.mRoadPicker.GetGroundObj();
		mOutputData.mAdjustOffset = Vector3.zero;
		mOutputData.mAdjustRotate = Quaternion.identity;

		// Reset so that airborne wheels receive no counter-tilt in _UpdateWheelModel.
		mWheelAntiSuspRot = Quaternion.identity;
		// 求四个交点形成的平面几何特征
		if (_GetValidPickPoints(pis, out p0, out p1, out p2)) {
			// On flat ground with FL (-1,0,1), FR (1,0,1) and BL (-1,0,-1), v0 is (1,0,0) and v1
			// is (0,0,-1), and their cross product is (0,1,0), an upward normal.
			Vector3 v0 = Vector3.Normalize(p1 - p0);
			Vector3 v1 = Vector3.Normalize(p2 - p0);
			mGroundNormal = Vector3.Cross(v0, v1);

			for (int i = 0; i < 4; i++) {
				// Lifts each wheel centre along the ground normal by minus its local y, minus
				// SuspensionOffset, plus the spring length; with local y -0.3, offset 0.1 and
				// spring 0.05 the point sits 0.25 above the wheel.
				mSuspensionPoint[i] = mWheelInfo[i].mWorldPoint + mGroundNormal * (-1.0f * mWheelInfo[i].mLocalPoint.y - mCarParams.SuspensionOffset + mSpring[i].CurLength);
			}

			mSuspCenterF = (mSuspensionPoint[0] + mSuspensionPoint[1]) * 0.5f;
			mSuspCenterB = (mSuspensionPoint[2] + mSuspensionPoint[3]) * 0.5f;
			Vector3 vx = mSuspCenterF - mSuspCenterB;
			Vector3 nvx = Vector3.Normalize(vx);

			// d0 is the wheelbase and d0 * r0 equals the front wheel's local z, so L and R are
			// moved back to the car origin's z; with front z 1.5 and rear z -1.0, d0 is 2.5, r0 is
			// 0.6 and the shift is 1.5. Front and rear wheels must differ in z.
			float d0 = mWheelInfo[0].mLocalPoint.z - mWheelInfo[2].mLocalPoint.z;
			float r0 = mWheelInfo[0].mLocalPoint.z / d0;
			mSuspPointL = mSuspensionPoint[0] - nvx * d0 * r0;
			mSuspPointR = mSuspensionPoint[1] - nvx * d0 * r0;

			Vector3 nsz = Vector3.Normalize(mSuspCenterF - mSuspCenterB);
			Vector3 nsy = Vector3.Normalize(mSuspPointR - mSuspPointL);
			// The cross product of the forward axis and the left-to-right axis gives the
			// suspension's up; (0,0,1) crossed with (1,0,0) is (0,1,0).
			mSuspensionNormal = Vector3.Cross(nsz, nsy);

			// The inverse of the ground-to-suspension tilt is later applied to wheel rotations, so
			// the wheels follow the road while the body leans on its springs.
			Quaternion adjust = Quaternion.FromToRotation(mGroundNormal , mSuspensionNormal);
			mWheelAntiSuspRot = Quaternion.Inverse(adjust);

            // 颠簸中心点.
            mSuspensionCenter = mSuspCenterF - nvx * d0 * r0;

            // 恢复车身姿态.
			Vector3 _up = Vector3.Cross(mSuspensionNormal, nvx);
			// _up comes out as the suspension's right axis, since (0,1,0) crossed with (0,0,1) is
			// (1,0,0); qup aligns the car's right with it, and qforward then aligns its forward
			// with the axle line.
			Quaternion qup = Quaternion.FromToRotation(carTransform.right, _up);
			Quaternion qforward = Quaternion.FromToRotation(carTransform.forward, nvx);
			mOutputData.mAdjustRotate = qforward * qup;
			// Offset from the car's current position to the bump centre, for whoever applies the
			// chassis adjustment.
			mOutputData.mAdjustOffset = mSuspensionCenter - carTransform.position;

			mIsSuspensionOnGround = true;
		}
		else {
			// Only the first three wheels decide this; the back-right wheel's hit state is not
			// consulted.
			mIsSuspensionOnGround = false;
		}

		// Springs step after the geometry, so the suspension points above use the lengths from the
		// previous step.
		_UpdateSpring(carTransform, deltaTime);
	}

    /// <summary>
    /// 更新车轮姿态.
    /// </summary>
	public void LateUpdate(float deltaTime)
	{
		Transform carTransform = mRaceCar.GetTransform();
		_UpdateWheelModel(carTransform, mInputParams.mCurrLinearVel.magnitude, mInputParams.mSteerDir, mInputParams.mSteerVal, deltaTime);
	}

	private void _UpdateSpring(Transform carTransform, float deltaTime)
	{
        // Angle between last and current velocity, forced to 0 when either is near zero so that a
        // zero vector is never measured; the sign comes from the car's right side and later picks
        // the drift wheel direction.
        mTurnRightAngle = (mInputParams.mCurrLinearVel.magnitude < 0.001f || mInputParams.mLastLinearVel.magnitude < 0.001f) ? 0.0f
            : NssTools.CalcuDirDotAngle(mInputParams.mLastLinearVel, mInputParams.mCurrLinearVel);
        mTurnRightAngle *= NssTools.CalcuDirDotSign(mInputParams.mCurrLinearVel, carTransform.right);

		// Press limits use SuspSpringLength, which is separate from the SuspensionLength used in
		// the constructor.
		float maxSuspensionLen = mCarParams.SuspSpringLength;

		float suspFreq = mCarParams.SuspSpringFreq;
		float suspDamp = mCarParams.SuspSpringDamp;

		float pressTime = mCarParams.SuspPressTime;

		float maxBackSuspensionLen = maxSuspensionLen;
		// canUpdateSpring gates steering roll at a fixed speed, while suspCoefSpring gates shaking
		// at 30% of top speed.
		bool canUpdateSpring = mInputParams.mCurrLinearVel.magnitude > SPRING_UPDATE_SPEED_THRESHOLD_LOW;
		bool suspCoefSpring = (mInputParams.mCurrLinearVel.magnitude > SPRING_UPDATE_SPEED_THRESHOLD_HIG * mRaceCar.GetParamsWrap().GetForwardTopSpeed());

        // 转向时压缩悬架.
		if (mInputParams.mSteerDir != VehicleSteerDir.SteerNone && mIsUpdateSpring && canUpdateSpring && !mInputParams.mIsDrifting) {
			// Steering roll applies only while steering, enabled, above the speed threshold and
			// not drifting; pressSign goes to the left wheels (0, 2) and pressSignInv to the right
			// wheels (1, 3).
			float pressSign = 0.0f;
			float pressSignInv = 0.0f;
			if (mInputParams.mSteerDir == VehicleSteerDir.SteerLeft) {
				pressSign = -1.0f;
				pressSignInv = 1.0f;
			}
			if (InputParams.mSteerDir == VehicleSteerDir.SteerRight) {
				pressSign = 1.0f;
				pressSignInv = -1.0f;
			}

			// Changing steering direction restarts the press curve and drops the accumulated
			// press, so the roll builds up again from level.
			if (mInputParams.mSteerDir != mLastSuspDir) {
				mPressTime = 0.0f;
				for (int i = 0; i < 4; i++) {
					mSpringPressLen[i] = 0.0f;
				}
			}

			mPressTime += deltaTime;
			// A non-positive press time falls back to 1 second to avoid dividing by zero; with 0.5
			// s and mPressTime 0.25 the curve is sampled at 0.5.
			float totalCoefPressTime = mCarParams.SuspPressTime > 0.0f ? mCarParams.SuspPressTime : 1.0f;
			float coefPressTime =  Mathf.Clamp01(mPressTime / totalCoefPressTime);
			bool  useSampleCurve = false;

			// 使用曲线压缩悬架.
			float suspCoef = mRaceCar.GetParamsWrap().SampleSuspPressCoef(coefPressTime, ref useSampleCurve);
			if (!useSampleCurve) {
				// Without a configured curve, Cos01 of the normalised time is used as the press
				// rate.
				suspCoef = NssTools.Cos01(coefPressTime);
			}

			// 同向压缩.
			float spdForce = pressSign * mCarParams.SuspPressSpeed *  suspCoef * deltaTime;
			mSpringPressLen[0] = Mathf.Clamp(mSpringPressLen[0] + spdForce, -maxSuspensionLen, maxSuspensionLen);
			mSpring[0].PressClamp(mSpringPressLen[0], maxSuspensionLen, maxSuspensionLen);

			// 反相压缩.
			mSpringPressLen[2] = Mathf.Clamp(mSpringPressLen[2] + spdForce, -maxBackSuspensionLen, maxBackSuspensionLen);
			mSpring[2].PressClamp(mSpringPressLen[2], maxBackSuspensionLen, maxBackSuspensionLen);

			// 同向压缩
			float spdForceInv = pressSignInv * mCarParams.SuspPressSpeed * suspCoef * deltaTime;
			mSpringPressLen[1] = Mathf.Clamp(mSpringPressLen[1] + spdForceInv, -maxSuspensionLen, maxSuspensionLen);
			mSpring[1].PressClamp(mSpringPressLen[1], maxSuspensionLen, maxSuspensionLen);

			// 反相压缩
			mSpringPressLen[3] = Mathf.Clamp(mSpringPressLen[3] + spdForceInv, -maxBackSuspensionLen, maxBackSuspensionLen);
			mSpring[3].PressClamp(mSpringPressLen[3], maxBackSuspensionLen, maxBackSuspensionLen);
		}
		else {
			// When no roll applies, the accumulated press is cleared and the springs are not
			// pressed this frame, so Update lets them relax.
			mPressTime = 0.0f;
			for (int i = 0; i < 4; i++) {
				mSpringPressLen[i] = 0.0f;
			}
		}

		// 高速如果按下漂移键，车身会发生颠簸.
		bool forceShaking = mInputParams.mIsDrifting || mIsForceShaking;
		// Shaking runs when drifting or when IsForceShaking is set, but only if updating is
		// enabled and speed exceeds 30% of top speed.
		if (mIsUpdateSpring && forceShaking && suspCoefSpring) {
			for (int i = 0; i < mSpring.Length; i++) {
				if (mSpringRP[i] == null) {
					// Created lazily on the first shaking frame.
					mSpringRP[i] = new SpringRandomPress();
				}

				SpringRandomPress springRP = mSpringRP[i];
				if (!springRP.mIsPressing) {
					// An idle spring has a 30% chance each frame to take one press of 0.007 to
					// 0.015, which is then held for 0.1 to 0.3 seconds before it can be pressed
					// again.
					if(springRP.mRandomTime < 1e-05f && UnityEngine.Random.value < 0.3f) {
						float randomLen = UnityEngine.Random.Range(0.007f, 0.015f);
						springRP.mIsPressing = true;
						// 压缩保持时间.
						springRP.mRandomDuation = UnityEngine.Random.Range(0.1f, 0.3f);
						mSpring[i].PressClamp(randomLen, randomLen, randomLen);
					}
				}

				if (springRP.mIsPressing) {
					// Counts the hold time; at expiry the timer returns to 0, which marks the
					// spring idle for the check above.
					springRP.mRandomTime += deltaTime;
					if (springRP.mRandomTime > springRP.mRandomDuation) {
						springRP.mRandomTime = 0.0f;
						springRP.mIsPressing = false;
					}
				}
			}

			// Overrides the frequency and damping for every spring on this frame only.
			suspFreq = SPRING_RANDOM_PRESS_FREQ;
			suspDamp = SPRING_RANDOM_PRESS_DUMP;
		}

		for (int i = 0; i < 4; i++) {
			// All four springs integrate every frame, whichever branches ran above.
			mSpring[i].Update(suspFreq, suspDamp, deltaTime);
		}

		// Remembered so the next frame can detect a change of steering direction.
		mLastSuspDir = mInputParams.mSteerDir;
	}

    /// <summary>
    /// 对弹簧做压力.
    /// </summary>
	private void _PressSpring(int[] idx, float deltaLen, float maxPressLen)
	{
		// Same accumulate, clamp to plus or minus maxPressLen, then press step as the inline code
		// in _UpdateSpring, applied to the listed indices.
		for (int i = 0; i < idx.Length; i++) {
			int index = idx[i];
			mSpringPressLen[index] = Mathf.Clamp(mSpringPressLen[index] + deltaLen, -maxPressLen, maxPressLen);
			mSpring[index].PressClamp(mSpringPressLen[index], maxPressLen, maxPressLen);
		}
	}

    /// <summary>
    /// 更新车轮的信息
    /// </summary>
	private void _UpdateWheelInfo(NssVehicleRoadPicker.PickInfo[] pis, Transform carTransform)
	{
		// A hit places the wheel centre one WheelRadius above the contact along the hit normal. A
		// miss hangs the wheel from its rest point along car up by SuspensionOffset minus
		// SuspensionLength, so an offset of 0.1 and a length of 0.3 give 0.2 below rest.
		for (int i = 0; i < 4; i++) {
			WheelInfo w = mWheelInfo[i];
			NssVehicleRoadPicker.PickInfo p = pis[i];
			w.mIsPicked = p.mIsPicked;
			if (p.mIsPicked) {
				w.mUpDir      = p.mHitInfo.normal;
				w.mWorldPoint = p.mHitInfo.point + w.mUpDir * mCarParams.WheelRadius;
			}
			else {
			    w.mWorldPoint = carTransform.TransformPoint(w.mLocalPoint) + carTransform.up * (mCarParams.SuspensionOffset - mCarParams.SuspensionLength);
			}
		}
	}

    /// <summary>
    /// 更新车轮模型.
    /// </summary>
	private void _UpdateWheelModel(Transform carTransform, float speed, VehicleSteerDir steerDir, float steerVal, float deltaTime)
	{
		// 车轮输出.
		mWheelTrans[0] = mCarParams.FLWheel;
		// Reassigned every frame from the car parameters.
		mWheelTrans[1] = mCarParams.FRWheel;
		mWheelTrans[2] = mCarParams.BLWheel;
		mWheelTrans[3] = mCarParams.BRWheel;

		// Distance divided by radius gives radians; at speed 30, deltaTime 0.02 and radius 0.3
		// that is 0.6 / 0.3 = 2 radians, about 114.6 degrees.
		float deltaDistance = speed * deltaTime;

		// 滚过的长度除半径得弧度
		float wheelRoundRad = NssTools.ClipDecimalParts(deltaDistance / mCarParams.WheelRadius); // 滚动的弧度
		float wheelRoundAngle = wheelRoundRad * Mathf.Rad2Deg;

		for (int i = 0; i < 4; i++) {
			mWheelRotAngles[i] += wheelRoundAngle;

			// A single subtraction keeps the angle in range as long as one frame rolls less than a
			// full turn.
			if (mWheelRotAngles[i] > 360) {
				mWheelRotAngles[i] -= 360;
			}
			else if (mWheelRotAngles[i] < -360) {
				mWheelRotAngles[i] += 360;
			}
		}

		// 车轮朝向.
		float turnSign = 0.0f;
		switch (steerDir) {
		case VehicleSteerDir.SteerLeft:
			turnSign = -1.0f;
			break;
		case VehicleSteerDir.SteerRight:
			turnSign = 1.0f;
			break;
		}

		// 转向角度与 turnSign 有关.
		float targetTurnAngle = turnSign * 35.0f * steerVal;
        if (mInputParams.mIsDrifting) {
			// 漂移状态下，车轮的偏向由车尾的速度方向决定.
            if (mTurnRightAngle > 0) {
            	// While drifting, the wheel angle's sign follows mTurnRightAngle from
            	// _UpdateSpring rather than the steering direction.
            	targetTurnAngle = 20.0f * steerVal;
            } else {
            	targetTurnAngle = -20 * steerVal;
            }
            // 实现连续滑行的推力.
            if (mInputParams.mIsDriftSliding) {
            	// 如果没在计时，开定时器抖动车体.
            	if (!mWheelDriftSlideTimer.TimePass(deltaTime)) {
            		// 抖动方法.
	            	mWheelDriftTime += deltaTime;
	            	// While the timer's TimePass returns false, drift time accumulates; every 0.3
	            	// s a 40% roll starts the timer for 0.4 to 0.6 s, and while TimePass returns
	            	// true the front wheels are set straight.
	            	if (mWheelDriftTime > WHEEL_DRIFT_SLIDE_DELAY) {
	            		mWheelDriftTime = 0;
	            		// 开定时器，车头是否颤动的参数鉴定.
	            		if (UnityEngine.Random.value < 0.4f) {
	            			float slidTime = UnityEngine.Random.Range(0.4f, WHEEL_DRIFT_SLIDE_TIME_MAX);
	            			mWheelDriftSlideTimer.Start(slidTime);
	            		}
	            	}
            	}
            	// 定时器计时结束，车轮回正.
            	else {
            		targetTurnAngle = 0.0f;
            	}
            }
		}
		else if(speed > SPRING_UPDATE_SPEED_THRESHOLD_HIG * mRaceCar.GetParamsWrap().GetForwardTopSpeed()) {
			// Above 30% of top speed without drifting, steering is limited to 10 degrees.
			targetTurnAngle = turnSign * 10.0f * steerVal;
		}

		// 转弯角度.
		mTurnAngle = targetTurnAngle;
		
		// 车轮偏向
		Quaternion turnX = Quaternion.AngleAxis(mTurnAngle, Vector3.up);
		
		// 车轮转向速度
		float wheelTurnSpd = WHEEL_TURN_SPEED * deltaTime;
		// Smooths toward the target yaw; mTurnAngle jumps at once, while mWheelTurning lags behind
		// it.
		mWheelTurning = Quaternion.Slerp(mWheelTurning, turnX, wheelTurnSpd);
		
		// 记下上一帧的信息
		mIsLastAllWheelOnGround = mIsAllWheelOnGround;
		// 所有的轮都触地了就不做抖动表现了.
		mIsAllWheelOnGround = true;

        Quaternion turnY = Quaternion.identity;
        for (int i = 0; i < 4; i++) {
            // 车轮转动
            Quaternion wheelYaw = (i > 1) ? Quaternion.identity : mWheelTurning;
            turnY = Quaternion.AngleAxis(mWheelRotAngles[i], Vector3.right);
            Quaternion targetTurn = wheelYaw * turnY;
            mWheelTrans[i].localRotation = targetTurn;
            // The world-space counter-tilt from UpdateSuspension is applied after the local
            // rotation.
            mWheelTrans[i].rotation = mWheelAntiSuspRot * mWheelTrans[i].rotation;

            // 计算每个轮子在悬架方向下的偏移坐标
            Vector3 wPointProject = carTransform.InverseTransformPoint(mWheelInfo[i].mWorldPoint);
            float yOffset = Mathf.Abs(mWheelInfo[i].mLocalPoint.y - wPointProject.y);
            // 悬挂高度限制在范围之内，否则就认为轮子没有接地
            if(mWheelInfo[i].mIsPicked && yOffset < mCarParams.SuspensionLength * 1.0f) {
                // 表示正确接触地面.
                mWheelTrans[i].localPosition = wPointProject;
            }
            else {
                // 没有接触地面进行补偿
                mWheelTrans[i].localPosition = mWheelInfo[i].mLocalPoint;
                // Wheels that were missed or are out of travel are drawn at rest and clear the
                // all-on-ground flag.
                mIsAllWheelOnGround = false;
            }

            // Read after placement, so the output holds each wheel model's final world position.
            mOutputData.mWheelPosition[i] = mWheelTrans[i].position;
        }
	}

    /// <summary>
    /// 当前车头与水平方向的角度.
    /// </summary>
    public float GetWheelTurnCoef()
    {
        // Ratio of the smoothed yaw to the target yaw; with a target of 20 and a current 10 it
        // returns 0.5.
        float wheelTurnAngle = Mathf.Abs(Quaternion.Angle(mWheelTurning, Quaternion.identity));
        float coefAngle = wheelTurnAngle / Mathf.Abs(mTurnAngle);
        
        // A zero target gives 0/0 = NaN or x/0 = infinity; both map to 0.
        if(float.IsNaN(coefAngle)) {
        	coefAngle = 0.0f;
        }
        
        if(float.IsInfinity(coefAngle)) {
        	coefAngle = 0.0f;
        }
        
        return Mathf.Clamp01(coefAngle);
    }

    /// <summary>
    /// Needs hits on wheels 0, 1 and 2 and returns their computed centres, which are the three
    /// triangle corners used for the ground normal.
    /// </summary>
    private bool _GetValidPickPoints(NssVehicleRoadPicker.PickInfo[] pis, out Vector3 p0, out Vector3 p1, out Vector3 p2)
    {
        for (int i = 0; i < 3; i++) {
            if (!pis[i].mIsPicked) {
                p0 = p1 = p2 = Vector3.zero;
                return false;
            }
        }

        p0 = mWheelInfo[0].mWorldPoint;
        p1 = mWheelInfo[1].mWorldPoint;
        p2 = mWheelInfo[2].mWorldPoint;
        return true;
    }

    public void OnDrawGizmos()
    {
        // Green marks wheel centres, their up directions and tilted wheel circles; red marks the
        // suspension points; and a green line marks the suspension normal.
        Transform carTransform = mRaceCar.GetTransform();
        Color oldColor = NssTools.BeginGizmoseColor(Color.green);
        foreach(WheelInfo info in mWheelInfo) {
            Gizmos.DrawLine(info.mWorldPoint, info.mWorldPoint + info.mUpDir * 2.0f);
            Gizmos.DrawSphere(info.mWorldPoint, 0.1f);
            NssTools.DebugDrawWheelCircle(info.mWorldPoint, mWheelAntiSuspRot * carTransform.rotation, mCarParams.WheelRadius, 0.2f, Color.blue);
        }
        NssTools.EndGizmoseColor(oldColor);

        // 悬挂点.
        oldColor = NssTools.BeginGizmoseColor(Color.red);
        Gizmos.DrawSphere(mSuspensionCenter, 0.1f);
        Gizmos.DrawSphere(mSuspCenterF, 0.1f);
        Gizmos.DrawSphere(mSuspCenterB, 0.1f);
        Gizmos.DrawSphere(mSuspPointL, 0.1f);
        Gizmos.DrawSphere(mSuspPointR, 0.1f);
        NssTools.EndGizmoseColor(oldColor);
        oldColor = NssTools.BeginGizmoseColor(Color.green);
        Gizmos.DrawLine(mSuspensionCenter, mSuspensionCenter + mSuspensionNormal * 2.0f);
        NssTools.EndGizmoseColor(oldColor);
    }


	/// <summary>
	/// 是否更新悬架
	/// </summary>
	public bool IsUpdateSpring
	{
		get { return mIsUpdateSpring; }
		set { mIsUpdateSpring = value; }
	}

	/// <summary>
	/// 是否车体抖动
	/// </summary>
	public bool IsForceShaking
	{
		get { return mIsForceShaking; }
		set { mIsForceShaking = value; }
	}

    /// <summary>
    /// 是否触底 
    /// </summary>
	public bool IsOnGround
	{
		// Result of the last UpdateSuspension: true when the three plane wheels had hits.
		get { return mIsSuspensionOnGround; }
	}

    /// <summary>
    /// 获取前轮z坐标
    /// </summary>
	public override float FrontWheelZ
	{
		get { return mWheelInfo[0].mLocalPoint.z; }
	}

    /// <summary>
    /// 悬架角度
    /// </summary>
    public override Vector3 SuspensionNormal
    {
        // Returns the ground-plane normal, which keeps its last value on frames without a plane.
        get { return mGroundNormal; }
    }

    /// <summary>
    /// 横向轴距.
    /// </summary>
	public override float HWheelAxis
	{
		// Distance in local x between the two front wheels.
		get { return Mathf.Abs(mWheelInfo[0].mLocalPoint.x - mWheelInfo[1].mLocalPoint.x); }
	}
	
    /// <summary>
    /// 纵向轴距.
    /// </summary>
	public override float VWheelAxis
	{
		// Distance in local z between front-left and back-left, the same d0 used in
		// UpdateSuspension.
		get { return Mathf.Abs(mWheelInfo[0].mLocalPoint.z - mWheelInfo[2].mLocalPoint.z); }
	}

    public override NssSuspensionInputs InputParams
    {
    	get { return mInputParams; }
    }
    public override NssSuspensionOutputs OutputData
    {
    	get { return mOutputData; }
    }
	
	/// <summary>
	/// Filled by UpdateSuspension (pick object, offset, rotation) and by _UpdateWheelModel (wheel
	/// positions), and exposed read-only through OutputData.
	/// </summary>
	protected class InnerOutputData : NssSuspensionOutputs 
    {
    	public Transform 	mPickTrans;
    	public Vector3[] 	mWheelPosition = new Vector3[4];
    	public Vector3   	mAdjustOffset  = Vector3.zero;
    	public Quaternion 	mAdjustRotate  = Quaternion.identity;
    	public override Vector3 ChassisAdjustOffset
    	{
    		get { return mAdjustOffset; }
    	}
   		public override Quaternion ChassisAdjusRotate
    	{
    		get { return mAdjustRotate; }
    	}
    	public override Vector3[] WheelPosition
    	{
    		get { return mWheelPosition; }
    	}
    	public override Transform PickTrans
    	{
    		get { return mPickTrans; }
    	}
    }
}
