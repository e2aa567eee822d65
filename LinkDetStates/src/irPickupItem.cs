using UnityEngine;

/// <summary>
/// A prop box of the item race. Boxes are numbered in spawn order (ItemIndex), the numbering the
/// server's pick messages use: the local player's pick is sent to the server, which hands out the
/// prop; other racers' picks arrive from the server and only play here.
/// </summary>
public class irPickupItem : dfPickupItem
{
    [System.NonSerialized]
    public uint ItemIndex;

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        base.PickedUpDataDeal(vehicle);
        if (vehicle is ssPlayerVehicle && vehicle == ssPlayerVehicle.Instance)
        {
            irItemRaceInfo.RequestMulPickProp(ItemIndex, CachedTM.localPosition);
        }
    }
}
