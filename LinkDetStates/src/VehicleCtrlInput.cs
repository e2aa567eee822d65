/// <summary>
/// One frame of driving input for a drift car, filled by the input module.
/// </summary>
public class VehicleCtrlInput
{
    /// <summary>
    /// 1 forward, -1 reverse, 0 none.
    /// </summary>
    public float mForwardVal;
    public float mLastFrameForwardVal;
    public float mForwardDuration;
    /// <summary>
    /// -1 full left .. 1 full right.
    /// </summary>
    public float mSteeringVal;
    public float mLastFremeSteeringVal;
    public float mSteeringDuration;
    public bool mLDriftButton;
    public bool mRDriftButton;
    public bool mLButton;
    public bool mRButton;
    /// <summary>
    /// -1 left, 1 right, 0 released.
    /// </summary>
    public int mHandBrake;
}
