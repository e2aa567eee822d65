using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tyre marks of the player's drift car: while the car drifts, the ground points under its wheels
/// are laid down as mark strips (up to a fixed number of points a wheel).
/// </summary>
public class VehicleTyremarkCtrl
{
    const int MaxPointsPerWheel = 256;
    const float MinPointDistance = 0.3f;

    readonly NssRaceCar mRaceCar;
    readonly List<Vector3>[] mMarks = new List<Vector3>[NssRaceCar.WHEEL_NUM];
    Material mMaterial;

    public VehicleTyremarkCtrl(NssRaceCar car)
    {
        mRaceCar = car;
        for (int i = 0; i < mMarks.Length; ++i)
        {
            mMarks[i] = new List<Vector3>();
        }
    }

    public Material MarkMaterial
    {
        get { return mMaterial; }
    }

    /// <summary>
    /// Mark points of a wheel, oldest first.
    /// </summary>
    public List<Vector3> GetMarks(int wheel)
    {
        return mMarks[wheel];
    }

    public void LateUpdate(bool isHost, Vector3[] wheelPositions, float wheelRadius, Material mat)
    {
        mMaterial = mat;
        if (!isHost || wheelPositions == null || mRaceCar == null || mRaceCar.ECU == null)
        {
            return;
        }
        if (mRaceCar.ECU.GetVehicleState() != VehicleState.Drifting)
        {
            return;
        }
        Vector3 down = mRaceCar.GetTransform() != null ? -mRaceCar.GetTransform().up : Vector3.down;
        int count = Mathf.Min(wheelPositions.Length, mMarks.Length);
        for (int i = 0; i < count; ++i)
        {
            Vector3 point = wheelPositions[i] + down * wheelRadius;
            List<Vector3> marks = mMarks[i];
            if (marks.Count > 0 && Vector3.Distance(marks[marks.Count - 1], point) < MinPointDistance)
            {
                continue;
            }
            if (marks.Count >= MaxPointsPerWheel)
            {
                marks.RemoveAt(0);
            }
            marks.Add(point);
        }
    }
}
