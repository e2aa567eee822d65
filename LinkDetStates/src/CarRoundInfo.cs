using System.Collections.Generic;

/// <summary>
/// The other cars of a drift race around one car, nearest first (distance along the track,
/// laps included).
/// </summary>
public class CarRoundInfo
{
    public IVehicle Vehicle;
    public IVehicleMgr VehMgr;
    /// <summary>
    /// The other cars, nearest first.
    /// </summary>
    public List<IVehicle> CarSortbyDist = new List<IVehicle>();

    readonly List<float> mDistances = new List<float>();

    public void UpdateRoundInfo(float deltaTime)
    {
        CarSortbyDist.Clear();
        mDistances.Clear();
        if (Vehicle == null || VehMgr == null)
        {
            return;
        }
        int count = VehMgr.GetVehicleCount();
        for (int i = 0; i < count; ++i)
        {
            IVehicle other = VehMgr.GetVehicleByIndex(i);
            if (other == null || ReferenceEquals(other, Vehicle))
            {
                continue;
            }
            float dist = ssUtil.dwCalcVehicleAbsDistance(Vehicle, other);
            int at = 0;
            while (at < mDistances.Count && mDistances[at] <= dist)
            {
                at++;
            }
            mDistances.Insert(at, dist);
            CarSortbyDist.Insert(at, other);
        }
    }
}
