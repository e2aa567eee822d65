using UnityEngine;

/// <summary>
/// Base of a drift car's motion control: keeps the driver's commands of the frame (throttle,
/// steering, brake, drift, extra accelerations, freeze) and the motion state the car type moves
/// along the track curve.
/// </summary>
public abstract class NssVehicleBaseMotionCtrl : IVehicleMotionCtrl
{
    protected enum InnerMotionState
    {
        UnInited,
        Idle,
    }

    /// <summary>
    /// Stays UnInited until a derived class sets another state, because this base never moves it to
    /// Idle.
    /// </summary>
    protected InnerMotionState mInnerMotionState = InnerMotionState.UnInited;
    protected MotionCtrlParams mMotionParams = new MotionCtrlParams();
    protected InnerMotionData mMotionData = new InnerMotionData();
    protected InnerTrackData mTrackData = new InnerTrackData();
    protected NssCurveSampler mCurveSampler;

    /// <summary>
    /// The commands of the current frame.
    /// </summary>
    public MotionCtrlParams MotionParams
    {
        get { return mMotionParams; }
    }

    public void Accelerate(float throttleVal)
    {
        // Clears the cutoff so that a throttle after PowerCutoff takes effect again. The value is
        // stored as given, and its sign is not checked.
        mMotionParams.mIsPowerCutoff = false;
        mMotionParams.mThrottleVal = throttleVal;
    }

    public void PowerCutoff()
    {
        mMotionParams.mIsPowerCutoff = true;
        // The throttle is zeroed as well as flagged, so code that reads only mThrottleVal still
        // sees no drive.
        mMotionParams.mThrottleVal = 0f;
    }

    public void Decelerate(float reverseVal)
    {
        mMotionParams.mIsPowerCutoff = false;
        // Stored as negative whatever its sign, so 0.5 and -0.5 both give -0.5. A negative
        // throttle therefore always means reverse.
        mMotionParams.mThrottleVal = -Mathf.Abs(reverseVal);
    }

    public void Steer(VehicleSteerDir steerType, float steerVal)
    {
        mMotionParams.mSteerDir = steerType;
        mMotionParams.mSteerVal = steerVal;
    }

    public void Brake(float brakeVal)
    {
        // Braking changes neither the throttle nor the cutoff, so the car can brake and drive in
        // the same frame.
        mMotionParams.mBrakeVal = brakeVal;
    }

    public void ToggleDrift(IDriftActionParam p)
    {
        // A param that is not a DriftActionParam, or a null one, stores null and so clears the
        // drift command.
        mMotionParams.mDriftParam = p as DriftActionParam;
    }

    public void SetExtraAcceleration(float accVal)
    {
        mMotionParams.mExtraAcceleration = accVal;
    }

    public float GetExtraAcceleration()
    {
        return mMotionParams.mExtraAcceleration;
    }

    public void SetExtraTopSpeed(float topSpeed)
    {
        mMotionParams.mExtraTopSpeed = topSpeed;
    }

    public void SetExtraOffsetAcceleration(float accVal)
    {
        mMotionParams.mExtraOffsetAcceleration = accVal;
    }

    public float GetExtraOffsetAcceleration()
    {
        return mMotionParams.mExtraOffsetAcceleration;
    }

    public void SetFreeze(bool isFreeze)
    {
        mMotionParams.mIsFreeze = isFreeze;
    }

    public void GetSteerInfo(out VehicleSteerDir outSteerDir, out float outSteerVal)
    {
        outSteerDir = mMotionParams.mSteerDir;
        outSteerVal = mMotionParams.mSteerVal;
    }

    public abstract void DelCollisionCallback(DriftVehicleCollideProc cb);
    public abstract bool ResetMotion(RoadPosition pos);
    public abstract void SetPickGroundOnOff(bool isPickGround, float lerpTime);
    public abstract void AddCollisionCallback(DriftVehicleCollideProc cb);
    public abstract void SetCollisionCallback(RaceCarCollideProc cb);
    public abstract void ProcessCollision(GameObject sourceObject, RaycastHit hitInfo);
    public abstract Collision GetCollisionInfo();
    public abstract void SetCollisionInfo(Collision collisionInfo);
    public abstract Vector3 GetTrackCurvePoint();
}
