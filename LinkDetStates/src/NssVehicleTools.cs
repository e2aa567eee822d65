using UnityEngine;

/// <summary>
/// Unit helpers of the drift vehicles: speed from a linear velocity in metres per second.
/// </summary>
public static class NssVehicleTools
{
    const float MpsToKmph = 3.6f;

    public static float CalcuVehicleMPS(Vector3 linearVel)
    {
        return linearVel.magnitude;
    }

    public static float CalcuVehicleKMPH(Vector3 linearVel)
    {
        return linearVel.magnitude * MpsToKmph;
    }
}
