/*
 * Resets each pooled object's dwItemRank component when the pool calls Reset.
 */
using UnityEngine;

public class dwRankItemPool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        obj.GetComponent<dwItemRank>().Reset();
    }
}
