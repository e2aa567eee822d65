using UnityEngine;

/// <summary>
/// Inspector data: pickups to put on a track object, each with a weight from a score level on;
/// one is drawn by weight among those allowed at the current level.
/// </summary>
[System.Serializable]
public class ProbalityItemsCfg
{
    [System.Serializable]
    public class Item
    {
        public PrefabCfg prefab;
        public int Probality = 1;
        /// <summary>
        /// Lowest score level the item can appear at.
        /// </summary>
        public int MinLevel;
    }

    public Item[] items;

    public void Init()
    {
        if (items == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] != null && items[i].prefab != null)
            {
                items[i].prefab.Init();
            }
        }
    }

    public void Clear()
    {
        if (items == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] != null && items[i].prefab != null)
            {
                items[i].prefab.Clear();
            }
        }
    }

    /// <summary>
    /// Draws an item allowed at level by weight and takes a copy from its pool under parent;
    /// null when none is allowed.
    /// </summary>
    public GameObject GetRandomItem(int level, Transform parent)
    {
        if (items == null)
        {
            return null;
        }
        int total = 0;
        for (int i = 0; i < items.Length; ++i)
        {
            if (Allowed(items[i], level))
            {
                total += items[i].Probality;
            }
        }
        if (total <= 0)
        {
            return null;
        }
        int pick = Random.Range(0, total);
        for (int i = 0; i < items.Length; ++i)
        {
            if (!Allowed(items[i], level))
            {
                continue;
            }
            pick -= items[i].Probality;
            if (pick < 0)
            {
                return ssGameWorld.Clone(items[i].prefab.pool, parent);
            }
        }
        return null;
    }

    static bool Allowed(Item item, int level)
    {
        return item != null && item.prefab != null && item.prefab.pool != null && item.Probality > 0 && level >= item.MinLevel;
    }
}
