using UnityEngine;

/// <summary>
/// Base of a drift car's auto cruise control: keeps the cruise setting, the bend group and the
/// laps driven; the car type follows the track curve and finds what blocks the way.
/// </summary>
public abstract class NssVehicleBaseACC : IVehicleACC
{
    protected ITrackBendGroup mBendGroup;
    protected int mAutoNaviTurnsNum;
    bool mIsCruise;
    float mCruiseSpeed;

    public void SetCruice(bool isCruice, float cruiceSpeed)
    {
        mIsCruise = isCruice;
        mCruiseSpeed = cruiceSpeed;
    }

    public bool IsCruise
    {
        get { return mIsCruise; }
    }

    public float CruiseSpeed
    {
        get { return mCruiseSpeed; }
    }

    public void SetTrackBendGroup(ITrackBendGroup bendGroup)
    {
        mBendGroup = bendGroup;
    }

    public ITrackBendGroup BendGroup
    {
        get { return mBendGroup; }
    }

    public ITrackBendGroup GetCurrentTrackBendGroup()
    {
        return mBendGroup;
    }

    public int GetCurrentAutoNaviTurnsNum()
    {
        return mAutoNaviTurnsNum;
    }

    /// <summary>
    /// One more lap of the track curve done.
    /// </summary>
    public void AddAutoNaviTurnsNum()
    {
        mAutoNaviTurnsNum++;
    }

    /// <summary>
    /// Distance driven including the completed laps.
    /// </summary>
    public float GetDistanceWithRound()
    {
        ITrackCurve curve = GetCurrentAutoNaviCurve();
        float lapLength = curve != null ? curve.CurveLength : 0f;
        return mAutoNaviTurnsNum * lapLength + GetCurrentAutoNaviCurveDistance();
    }

    /// <summary>
    /// Where a blocker lies ahead of the car: straight ahead, or to the front left or right
    /// beyond half the car's width.
    /// </summary>
    protected static ACCBlockPos _CalcuBlockPos(Transform blocker, NssRaceCar car)
    {
        if (blocker == null || car == null || car.GetTransform() == null)
        {
            return ACCBlockPos.None;
        }
        Vector3 local = car.GetTransform().InverseTransformPoint(blocker.position);
        float halfWidth = 1f;
        NssRaceCarCollisionParams collParams = car.ECU != null ? car.ECU.GetRaceCarCollisionParam() : null;
        if (collParams != null && collParams.CarWidth > 0f)
        {
            halfWidth = collParams.CarWidth * 0.5f;
        }
        if (local.x < -halfWidth)
        {
            return ACCBlockPos.FrontLeft;
        }
        if (local.x > halfWidth)
        {
            return ACCBlockPos.FrontRight;
        }
        return ACCBlockPos.Front;
    }

    public abstract int GetTotalLanesNum();
    public abstract RoadPosition GetRoadPosition();
    public abstract int GetCurrentLaneOffsetIndex();
    public abstract int GetTargetLaneOffsetIndex();
    public abstract ITrackCurve GetCurrentAutoNaviCurve();
    public abstract void SetAutoNaviCurveGroup(ITrackCurveGroup trackGroup);
    public abstract float GetCurrentAutoNaviCurveDistance();
    public abstract float GetCurrentAutoNaviCurveOffset();
    public abstract ITrackBend GetCurrentTrackBend();
    public abstract float GetEnterTrackBendMPS();
    public abstract IACCBlockInfo IsBlockForward(float forwardDist);
    public abstract Vector3 GetCurrentAutoNaviCurveDir();
    public abstract float GetDistToTrackBorder(VehicleSteerDir borderDir);
}
