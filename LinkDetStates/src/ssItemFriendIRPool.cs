/*
 * Resets pooled items through ItemFriendIR instead of PoolReset.
 */
using UnityEngine;

public class ssItemFriendIRPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        obj.GetComponent<ItemFriendIR>().Reset();
    }
}
