/*
 * Resets BoomTarget objects with the prefab, only when Reset runs on the runtime pool.
 */
using UnityEngine;

public class ssHelicopterBoomPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        if (!Pool)
        {
            BoomTarget boomTarget = obj.GetComponent<BoomTarget>();
            boomTarget.Reset(Prefab);
        }
    }
}
