/*
 * Resets pooled fund items through ItemFundData instead of PoolReset.
 */
using UnityEngine;

public class ssFriendFundItemPool : ssObjectPool
{
    protected override void Reset( GameObject obj )
    {
        obj.GetComponent<ItemFundData>().Reset( obj );
    }
}
