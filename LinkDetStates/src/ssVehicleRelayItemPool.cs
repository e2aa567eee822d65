/*
 * Resets pooled relay items through ItemVehicleRelay instead of PoolReset.
 */
using UnityEngine;

public class ssVehicleRelayItemPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        obj.GetComponent<ItemVehicleRelay>().Reset();
    }
}
