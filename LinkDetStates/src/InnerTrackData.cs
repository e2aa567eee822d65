using UnityEngine;

/// <summary>
/// Where a drift car is on the track curve this frame and how far it moved along it.
/// </summary>
public class InnerTrackData
{
    public float mMoveLengthOnCurve;
    public float mMoveSpeedOnCurve;
    public float mDeltaLengthOnCurve;
    public Vector3 mWorldPosOnCurve;
    public Vector3 mDeltaWorldPosOnCurve;
    public Vector3 mWorldDirOnCurve;
    public Vector3 mWorldNorOnCurve;

    /// <summary>
    /// Puts the car at curveLen on the curve, standing.
    /// </summary>
    public void Reset(ITrackCurve curve, float curveLen)
    {
        mMoveLengthOnCurve = curveLen;
        mMoveSpeedOnCurve = 0f;
        mDeltaLengthOnCurve = 0f;
        mDeltaWorldPosOnCurve = Vector3.zero;
        if (curve == null)
        {
            return;
        }
        mWorldPosOnCurve = curve.SampleCurvePoint(curveLen);
        Vector3 ahead = curve.SampleCurvePoint(curveLen + 0.1f);
        mWorldDirOnCurve = Vector3.Normalize(ahead - mWorldPosOnCurve);
        mWorldNorOnCurve = curve.SampleCurveNormal(curveLen);
    }
}
