/*
 * Pool type whose Reset keeps the base call to BaseBehaviour.PoolReset.
 */
using UnityEngine;

public class ssBridgeMiscPool : ssObjectPool 
{
    protected override void Reset(GameObject obj)
    {
        base.Reset(obj);
    }
}
