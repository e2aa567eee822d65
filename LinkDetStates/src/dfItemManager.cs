using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item prefabs of boss and station modes: the drops of destroyed mechas (by pick item resource
/// index), the items the player uses against a boss, and the special cars of station formations.
/// Keeps the attack-boss items it spawned so they can all be taken back when the boss fight stops.
/// </summary>
public class dfItemManager : MonoBehaviour
{
    public GameObject[] PickItemPrefabs;
    public GameObject[] AttackBossItemPrefabs;
    public ssObjectPool[] SpecialCarPool;

    /// <summary>
    /// Where attack-boss items appear, ahead of the player.
    /// </summary>
    public float AttackBossItemDistance = 150f;

    private List<dfAttackBossItem> attackBossItems = new List<dfAttackBossItem>();

    private static ssObjectPool GetPool(GameObject[] prefabs, int index)
    {
        if (prefabs == null || index < 0 || index >= prefabs.Length || prefabs[index] == null)
        {
            return null;
        }
        ssObjectPool template = prefabs[index].GetComponent<ssObjectPool>();
        return template != null ? template.RuntimePool : null;
    }

    private static Transform ItemRoot
    {
        get { return ssGameWorld.Instance != null ? ssGameWorld.Instance.CompassBossMode : null; }
    }

    /// <summary>
    /// A drop at a world position; null for an unknown resource index.
    /// </summary>
    public dfPickupItem SpawnItem(int resIndex, Vector3 worldPos, Quaternion worldRot, Vector3 scale)
    {
        ssObjectPool pool = GetPool(PickItemPrefabs, resIndex);
        if (pool == null)
        {
            return null;
        }
        Transform root = ItemRoot;
        Vector3 localPos = root != null ? root.InverseTransformPoint(worldPos) : worldPos;
        Quaternion localRot = root != null ? Quaternion.Inverse(root.rotation) * worldRot : worldRot;
        return pool.AllocEx<dfPickupItem>(localPos, localRot, scale, root);
    }

    /// <summary>
    /// An attack-boss item in a random lane ahead of the player; null for an unknown resource index.
    /// </summary>
    public dfAttackBossItem SpawnAttackBossItem(int resIndex)
    {
        ssObjectPool pool = GetPool(AttackBossItemPrefabs, resIndex);
        if (pool == null || ssPlayerVehicle.Instance == null)
        {
            return null;
        }
        attackBossItems.RemoveAll(delegate(dfAttackBossItem it) { return it == null || !it.bAlive || !it.CachedGO.active; });

        Vector3 worldPos = ssPlayerVehicle.Instance.Position;
        worldPos.x = ssTrackManager.GetTrackCenterX(ssTrackManager.GetRandChannel());
        worldPos.y = ssTrackManager.Instance != null ? ssTrackManager.Instance.NPCSpawnHeight : worldPos.y;
        worldPos.z += AttackBossItemDistance;

        Transform root = ItemRoot;
        Vector3 localPos = root != null ? root.InverseTransformPoint(worldPos) : worldPos;
        dfAttackBossItem item = pool.AllocEx<dfAttackBossItem>(localPos, Quaternion.identity, Vector3.one, root);
        if (item != null)
        {
            attackBossItems.Add(item);
        }
        return item;
    }

    public void RecyleAllAttackBossItem()
    {
        for (int i = 0; i < attackBossItems.Count; i++)
        {
            dfAttackBossItem item = attackBossItems[i];
            if (item != null && item.bAlive && item.CachedGO.active)
            {
                item.bAlive = false;
                item.Recycle();
            }
        }
        attackBossItems.Clear();
    }
}
