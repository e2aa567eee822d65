/*
 * Resets pooled friend items through ItemFriend instead of PoolReset.
 */
using UnityEngine;

public class ssFriendItemPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        obj.GetComponent<ItemFriend>().Reset();
    }
}
