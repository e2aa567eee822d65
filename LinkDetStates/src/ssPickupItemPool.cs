/*
 * Resets pickups by clearing their rotation and resetting any ssPickupItem, skipping the base
 * PoolReset; null objects are ignored.
 */
using UnityEngine;

public class ssPickupItemPool : ssObjectPool 
{
    protected override void Reset(GameObject obj)
    {
        if (obj)
        {
            obj.transform.rotation = ssUtil.IdentityQuat;
			
	        ssPickupItem item = obj.GetComponent<ssPickupItem>();
	        if( item )
	        {
	        	item.Reset();
	        }
        }
    }
}
