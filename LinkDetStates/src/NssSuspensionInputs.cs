using UnityEngine;

/// <summary>
/// What the suspension of a drift car is fed each frame.
/// </summary>
public class NssSuspensionInputs
{
    public Vector3 mCurrLinearVel;
    public Vector3 mLastLinearVel;
    public NssVehicleRoadPicker mRoadPicker;
    public VehicleSteerDir mSteerDir;
    public float mSteerVal;
    public bool mIsDrifting;
    public bool mIsDriftSliding;
}
