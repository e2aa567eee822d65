using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prefabs of one kind of boss mode object (enemy mechas, bosses) by resource index; each prefab
/// carries an ssObjectPool template, and GenerateGameObjPool hands out its runtime pool.
/// </summary>
public class dfGameObjResources : MonoBehaviour
{
    public GameObject[] prefabs;

    private GameObject GetPrefab(int index)
    {
        if (prefabs == null || index < 0 || index >= prefabs.Length)
        {
            return null;
        }
        return prefabs[index];
    }

    /// <summary>
    /// The runtime pool of the prefab at index; null for an unknown index or a prefab without a pool.
    /// </summary>
    public ssObjectPool GenerateGameObjPool(int index)
    {
        GameObject prefab = GetPrefab(index);
        if (prefab == null)
        {
            return null;
        }
        ssObjectPool template = prefab.GetComponent<ssObjectPool>();
        return template != null ? template.RuntimePool : null;
    }

    /// <summary>
    /// Adds every prefab to the list of objects loaded before the race starts.
    /// </summary>
    public void GetWarmupGameObjects(ref List<GameObject> result)
    {
        if (result == null)
        {
            result = new List<GameObject>();
        }
        if (prefabs == null)
        {
            return;
        }
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null && !result.Contains(prefabs[i]))
            {
                result.Add(prefabs[i]);
            }
        }
    }

    /// <summary>
    /// Adds the prefab at index to the list of objects loaded before the race starts.
    /// </summary>
    public void GetWarmupGameObject(ref List<GameObject> result, int index)
    {
        if (result == null)
        {
            result = new List<GameObject>();
        }
        GameObject prefab = GetPrefab(index);
        if (prefab != null && !result.Contains(prefab))
        {
            result.Add(prefab);
        }
    }
}
