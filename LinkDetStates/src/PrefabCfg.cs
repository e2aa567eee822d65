using UnityEngine;

/// <summary>
/// Inspector data: a prefab and the runtime pool its copies come from.
/// </summary>
[System.Serializable]
public class PrefabCfg
{
    public GameObject prefab;

    [System.NonSerialized]
    public ssObjectPool pool;

    /// <summary>
    /// Finds the prefab's pool and makes its runtime pool ready for Alloc.
    /// </summary>
    public virtual void Init()
    {
        if (prefab == null)
        {
            pool = null;
            return;
        }
        ssObjectPool template = prefab.GetComponent<ssObjectPool>();
        pool = template != null ? template.RuntimePool : null;
    }

    /// <summary>
    /// Takes back every copy still in use.
    /// </summary>
    public virtual void Clear()
    {
        if (pool != null)
        {
            pool.RecycleAllInstance();
        }
    }
}
