using UnityEngine;

/// <summary>
/// Motion state of a drift car relative to the track curve: lane offset and lanes, curve axes
/// and velocities.
/// </summary>
public class InnerMotionData
{
    public float mLaneOffsetLength;
    public int mCurLaneIndex;
    public int mTagLaneIndex;
    public Vector3 mCurveOffset;
    public Vector3 mCurveForward;
    public Vector3 mCurveLeft;
    public Vector3 mCurveRight;
    public Vector3 mCurveLinearVel;
    public Vector3 mSideLinearVel;
    public Vector3 mLinearVel;
    public Vector3 mLookatWorldDir;
    public Vector3 mWorldNormal;
}
