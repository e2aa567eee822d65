/*
 * A pickup that grants flight: it does nothing if the player vehicle is already flying or cannot
 * fly, otherwise it runs the base pickup and activates the fly buffer on the touching vehicle.
 */
using UnityEngine;

/// <summary>
/// 飞行道具
/// </summary>
public class FlyItemPickup : ssPickupItem
{

    public FlyItemPickup() { }

    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        // Both checks read the player singleton, not TheVehicle.
        if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.FlyStatus)
            return;

        if (!ssPlayerVehicle.Instance.CanFly)
            return;

        base.PickedUpBy(TheVehicle);

        ssBufferMgr bufferMgr = ssGameWorld.Instance.BufferMgr;
        bufferMgr.ActiveBuffer(EBufferType.EBT_FLY, TheVehicle, TheVehicle.selfTransform.position, true, false, -1, false, 0, EBufferTriggerType.Normal);
    }
}
