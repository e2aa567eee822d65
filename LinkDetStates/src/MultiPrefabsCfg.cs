using UnityEngine;

/// <summary>
/// Inspector data: several interchangeable prefabs, each with its runtime pool.
/// </summary>
[System.Serializable]
public class MultiPrefabsCfg
{
    public GameObject[] prefabs;

    /// <summary>
    /// Not serialized, so pools stay null after loading until Init runs.
    /// </summary>
    [System.NonSerialized]
    protected ssObjectPool[] pools;

    public virtual void Init()
    {
        if (prefabs == null)
        {
            pools = null;
            return;
        }
        pools = new ssObjectPool[prefabs.Length];
        for (int i = 0; i < prefabs.Length; ++i)
        {
            // A null prefab, or one without ssObjectPool, leaves a null slot that Clear skips.
            ssObjectPool template = prefabs[i] != null ? prefabs[i].GetComponent<ssObjectPool>() : null;
            pools[i] = template != null ? template.RuntimePool : null;
        }
    }

    public virtual void Clear()
    {
        if (pools == null)
        {
            return;
        }
        for (int i = 0; i < pools.Length; ++i)
        {
            if (pools[i] != null)
            {
                // Instances go back to their pools; the pools array itself is kept.
                pools[i].RecycleAllInstance();
            }
        }
    }
}
