/*
 * Resets pooled relay items through ItemRelay instead of PoolReset.
 */
using UnityEngine;

public class ssItemRelayPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        obj.GetComponent<ItemRelay>().Reset();
    }
}
