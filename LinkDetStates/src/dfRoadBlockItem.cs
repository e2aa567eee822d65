using UnityEngine;

/// <summary>
/// A road block left on the track: the player who runs into it takes damage, an NPC car that runs
/// into it is wrecked; either way the block is spent.
/// </summary>
public class dfRoadBlockItem : dfPickupItem
{
    public float damage = 10f;

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        base.PickedUpDataDeal(vehicle);
        if (vehicle != null && !vehicle.IsNPC())
        {
            vehicle.ApplyDamage(damage, CachedGO, CachedGO, DamageType.ITEM_RACE_ROADBLOCK);
        }
    }

    public void PickedUpByNpc(ssNPCVehicle npc)
    {
        if (!bAlive || npc == null)
        {
            return;
        }
        bAlive = false;
        npc.DestroyNPCCar(2f, true, false, DestroyType.EDT_NORMAL);
        PlayPickupEffect();
        Recycle();
    }
}
