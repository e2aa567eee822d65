using UnityEngine;

/// <summary>
/// Taunting car: it starts behind the player much faster than him, overtakes him, and leaves the
/// road once it is LeaveDistance ahead. It is not counted as a stage car.
/// </summary>
public class ProvocativeVehicle : ssNPCVehicle
{
    public float LeaveDistance = 150f;

    protected override void OnUpdate()
    {
        base.OnUpdate();
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player != null && gameObject.active && Position.z > player.Position.z + LeaveDistance)
        {
            Recycle();
        }
    }
}
