using UnityEngine;

/// <summary>
/// Finds the bend (and its drift enter/leave windows) a car is in, and the outward pull a bend
/// puts on a car moving through it.
/// </summary>
public class CarTrackBendFinder
{
    public delegate float SampleCurveProc(float coef);

    public class OffCenterAccParams
    {
        public ITrackBendGroup mBendGroup;
        public float mMoveLenOnCurve;
        public float mMoveSpeedOnCurve;
        public float mOffCenterAccScale;
        /// <summary>
        /// Share of the pull at a progress (0..1) through the bend.
        /// </summary>
        public SampleCurveProc mSampleAccRatio;
    }

    int mBendIndex = -1;
    ITrackBend mCurTrackBend;
    ITrackBendArea mDriftEnter;
    ITrackBendArea mDriftLeave;

    public ITrackBend CurTrackBend
    {
        get { return mCurTrackBend; }
    }

    /// <summary>
    /// Index of the bend found, -1 for none.
    /// </summary>
    public int CurTrackBendID
    {
        get { return mCurTrackBend != null ? mBendIndex : -1; }
    }

    public ITrackBendArea DriftEnter
    {
        get { return mDriftEnter; }
    }

    public ITrackBendArea DriftLeave
    {
        get { return mDriftLeave; }
    }

    public bool FindTrackBend(float curveDist, ITrackBendGroup bendGroup)
    {
        mCurTrackBend = null;
        if (bendGroup != null)
        {
            mCurTrackBend = bendGroup.FindBendFromCurveLen(curveDist, ref mBendIndex);
        }
        return mCurTrackBend != null;
    }

    public bool FindTrackBend(IVehicle vehicle, IRoadMap map, float distOffset)
    {
        float dist;
        if (!GetVehicleDist(vehicle, map, out dist))
        {
            mCurTrackBend = null;
            return false;
        }
        return FindTrackBend(dist + distOffset, map.GetTrackBendGroup());
    }

    /// <summary>
    /// The drift enter window of the current bend the car is in, or null.
    /// </summary>
    public void FindDriftEnter(IVehicle vehicle, IRoadMap map)
    {
        mDriftEnter = null;
        float dist;
        if (GetVehicleDist(vehicle, map, out dist) && FindTrackBend(dist, map.GetTrackBendGroup()))
        {
            mDriftEnter = FindArea(mCurTrackBend.DriftEnterAreas, dist);
        }
    }

    /// <summary>
    /// The drift leave window of the current bend the car is in, or null.
    /// </summary>
    public void FindDriftLeave(IVehicle vehicle, IRoadMap map)
    {
        mDriftLeave = null;
        float dist;
        if (!GetVehicleDist(vehicle, map, out dist))
        {
            return;
        }
        ITrackBendGroup group = map.GetTrackBendGroup();
        if (group == null)
        {
            return;
        }
        for (int i = 0; i < group.BendCount; ++i)
        {
            ITrackBend bend = group.GetBend(i);
            ITrackBendArea area = FindArea(bend.DriftLeaveAreas, dist);
            if (area != null)
            {
                mBendIndex = i;
                mCurTrackBend = bend;
                mDriftLeave = area;
                return;
            }
        }
    }

    static ITrackBendArea FindArea(ITrackBendArea[] areas, float dist)
    {
        if (areas == null)
        {
            return null;
        }
        for (int i = 0; i < areas.Length; ++i)
        {
            if (areas[i] != null && areas[i].IsInArea(dist))
            {
                return areas[i];
            }
        }
        return null;
    }

    static bool GetVehicleDist(IVehicle vehicle, IRoadMap map, out float dist)
    {
        dist = 0f;
        if (vehicle == null || map == null || vehicle.ACC == null)
        {
            return false;
        }
        RoadPosition pos = vehicle.ACC.GetRoadPosition();
        if (pos == null)
        {
            return false;
        }
        dist = pos.fDistance;
        return true;
    }

    /// <summary>
    /// Outward (centrifugal) acceleration in the bend at the given track distance: v * v times the
    /// bend's curvature, scaled; positive pushes right (out of a left bend).
    /// </summary>
    public float CalcuOffCenterAccFromBend(OffCenterAccParams p)
    {
        if (p == null || !FindTrackBend(p.mMoveLenOnCurve, p.mBendGroup))
        {
            return 0f;
        }
        ITrackBend bend = mCurTrackBend;
        float len = bend.LeaveCurveDist - bend.EnterCurveDist;
        if (len <= 0f)
        {
            return 0f;
        }
        float progress = Mathf.Clamp01((p.mMoveLenOnCurve - bend.EnterCurveDist) / len);
        float ratio = p.mSampleAccRatio != null ? p.mSampleAccRatio(progress) : 1f;
        float curvature = bend.BendRatio * Mathf.Deg2Rad;
        float acc = p.mMoveSpeedOnCurve * p.mMoveSpeedOnCurve * curvature * p.mOffCenterAccScale * ratio;
        return bend.BendDir == TrackBendDir.Left ? acc : -acc;
    }
}
