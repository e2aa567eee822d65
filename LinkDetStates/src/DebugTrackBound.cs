using UnityEngine;

/// <summary>
/// Debug helper of the drift road map: every frame it draws the road's left and right borders
/// (lane params) along the first track curve, one segment every SampleStep metres.
/// </summary>
public class DebugTrackBound : MonoBehaviour
{
    public float SampleStep = 5f;
    public Color BoundColor = Color.yellow;

    void Update()
    {
        IRoadMap roadMap = GamePub.GetInstance().GetModule<IRoadMap>();
        if (roadMap == null || SampleStep <= 0f)
        {
            return;
        }
        ITrackCurveGroup group = roadMap.GetTrackCurveGroup();
        NssTrackLaneParams lanes = roadMap.GetTrackLane();
        ITrackCurve curve = group != null ? group.GetCurve(0) : null;
        if (curve == null || lanes == null)
        {
            return;
        }
        Vector3 prevLeft = Vector3.zero;
        Vector3 prevRight = Vector3.zero;
        bool hasPrev = false;
        // Samples fall at 0, SampleStep, 2*SampleStep and so on. The end itself is sampled only
        // when CurveLength is an exact multiple.
        for (float len = 0f; len <= curve.CurveLength; len += SampleStep)
        {
            Vector3 center = curve.SampleCurvePoint(len);
            Vector3 next = curve.SampleCurvePoint(Mathf.Min(len + SampleStep, curve.CurveLength));
            Vector3 forward = next - center;
            // At the curve end the clamped look-ahead equals the centre, so there is no direction.
            // That sample is skipped, and the line joins the neighbouring valid points.
            if (forward.sqrMagnitude < 1e-6f)
            {
                continue;
            }
            // The side axis is the cross of the curve normal and the direction of travel.
            // LeftBoarder and RightBoarder are offsets along that one axis, so their signs decide
            // which side each border lies on.
            Vector3 side = Vector3.Cross(curve.SampleCurveNormal(len), forward.normalized).normalized;
            Vector3 left = center + side * lanes.LeftBoarder;
            Vector3 right = center + side * lanes.RightBoarder;
            if (hasPrev)
            {
                Debug.DrawLine(prevLeft, left, BoundColor);
                Debug.DrawLine(prevRight, right, BoundColor);
            }
            prevLeft = left;
            prevRight = right;
            hasPrev = true;
        }
    }
}
