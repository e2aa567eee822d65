using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track curves of a drift level, built from the scene's track curve object: every JR_Spline
/// under it becomes one curve (sampled by length in metres). PickCurve finds the curve a car at a
/// position is on: the nearest one running the way the car moves.
/// </summary>
public class NssTrackCurveGroup : ITrackCurveGroup
{
    private readonly List<ITrackCurve> mCurves = new List<ITrackCurve>();

    /// <summary>Builds the curves; returns the first one (null when the object holds no spline).</summary>
    public ITrackCurve CreateTrackCurve(Object _paramObj)
    {
        mCurves.Clear();
        GameObject root = _paramObj as GameObject;
        if (root == null && _paramObj is Component)
        {
            root = ((Component)_paramObj).gameObject;
        }
        if (root == null)
        {
            return null;
        }
        JR_Spline[] splines = root.GetComponentsInChildren<JR_Spline>();
        for (int i = 0; i < splines.Length; ++i)
        {
            splines[i].Start();
            mCurves.Add(new SplineTrackCurve(splines[i]));
        }
        return mCurves.Count > 0 ? mCurves[0] : null;
    }

    public ITrackCurve GetCurve(int index)
    {
        return index >= 0 && index < mCurves.Count ? mCurves[index] : null;
    }

    public ITrackCurve PickCurve(Vector3 worldPos, Vector3 vel)
    {
        ITrackCurve best = null;
        float bestDist = float.MaxValue;
        for (int i = 0; i < mCurves.Count; ++i)
        {
            SplineTrackCurve curve = mCurves[i] as SplineTrackCurve;
            if (curve == null || curve.CurveLength <= 0f)
            {
                continue;
            }
            float coef = curve.Spline.GetNearestSplineCoef(worldPos);
            Vector3 nearest = curve.Spline.GetNearestSplinePosition(worldPos);
            if (vel.sqrMagnitude > 1e-4f && Vector3.Dot(curve.Spline.GetTangentAtCoef(coef), vel) < 0f)
            {
                continue;
            }
            float dist = (nearest - worldPos).sqrMagnitude;
            if (dist < bestDist)
            {
                bestDist = dist;
                best = curve;
            }
        }
        return best != null ? best : GetCurve(0);
    }

    /// <summary>A JR_Spline seen as a track curve.</summary>
    private class SplineTrackCurve : ITrackCurve
    {
        const float PointStep = 1f;

        public readonly JR_Spline Spline;

        public SplineTrackCurve(JR_Spline spline)
        {
            Spline = spline;
        }

        public float CurveLength
        {
            get { return Spline != null ? Spline.Length : 0f; }
        }

        bool Valid
        {
            get { return Spline != null && Spline.m_curveArray != null && Spline.m_curveArray.Count > 0; }
        }

        public void SampleCurvePoint(float sampleLen, ref Vector3 pos)
        {
            pos = SampleCurvePoint(sampleLen);
        }

        public Vector3 SampleCurvePoint(float sampleLen)
        {
            if (!Valid)
            {
                return Vector3.zero;
            }
            return Spline.GetPositionAtLengthPoint(Mathf.Clamp(sampleLen, 0f, CurveLength));
        }

        public Vector3 SampleCurveNormal(float sampleLen)
        {
            if (!Valid)
            {
                return Vector3.zero;
            }
            return Spline.GetNormalAtLengthPoint(Mathf.Clamp(sampleLen, 0f, CurveLength));
        }

        /// <summary>Points every metre from the start to the end of the curve.</summary>
        public Vector3[] GetCurveAllPoints()
        {
            if (!Valid)
            {
                return new Vector3[0];
            }
            int count = Mathf.Max(2, Mathf.CeilToInt(CurveLength / PointStep) + 1);
            Vector3[] points = new Vector3[count];
            for (int i = 0; i < count; ++i)
            {
                points[i] = SampleCurvePoint(Mathf.Min(i * PointStep, CurveLength));
            }
            return points;
        }

        public void DebugDraw()
        {
            Vector3[] points = GetCurveAllPoints();
            for (int i = 1; i < points.Length; ++i)
            {
                Debug.DrawLine(points[i - 1], points[i], Color.green);
            }
        }
    }
}
