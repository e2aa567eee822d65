/*
 * Resets pooled bullets through their Bullet component instead of PoolReset.
 */
using UnityEngine;

public class ssBulletPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        Bullet bullet = obj.GetComponent<Bullet>();
        bullet.Reset(obj);
    }
}
