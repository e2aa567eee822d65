/// <summary>
/// The driver's commands to a drift car's motion control, and what collisions add this frame.
/// </summary>
public class MotionCtrlParams
{
    public float mThrottleVal;
    public bool mIsPowerCutoff;
    public VehicleSteerDir mSteerDir;
    public float mSteerVal;
    public float mBrakeVal;
    public DriftActionParam mDriftParam;
    public float mExtraAcceleration;
    public float mExtraTopSpeed;
    public float mExtraOffsetAcceleration;
    /// <summary>
    /// Turn angle of the curve ahead as the cruise control measured it.
    /// </summary>
    public float mPreTurnAngle;
    public bool mIsFreeze;
    /// <summary>
    /// Sideways acceleration collisions gave this frame.
    /// </summary>
    public float mExtraLaneOffsetAcceleration;

    /// <summary>
    /// The driver brakes this frame; brakeVal gets how hard.
    /// </summary>
    public bool IsBraking(ref float brakeVal)
    {
        if (mBrakeVal > 0f)
        {
            brakeVal = mBrakeVal;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears what holds for one frame only.
    /// </summary>
    public void ResetFrameDepenedParams()
    {
        mBrakeVal = 0f;
        mExtraLaneOffsetAcceleration = 0f;
    }
}
