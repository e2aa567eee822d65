using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The warning a boss weapon shows before it fires: a marker (from mAnimationPool) on the lane it
/// aims at, kept level with the player for mAnimationTime seconds. The weapon may fire once the
/// warning has run (EnableWeapon); GetPos is where it aims. With bNoAiming the weapon keeps its own
/// aim. A warning time of 0 means the weapon warns not at all.
/// </summary>
[Serializable]
public class dfWeaponWarningAnm
{
    public float mAnimationTime = 0f;
    public ssObjectPool mAnimationPool;
    public bool bNoAiming = false;

    [NonSerialized]
    public bool ENABLE;

    private dfEnemyBoss owner;
    private Vector3 pos;
    private float timer;
    private bool weaponEnabled;
    private List<GameObject> markers = new List<GameObject>();

    public void Init(dfEnemyBoss boss, Vector3 position)
    {
        owner = boss;
        pos = position;
        timer = 0f;
        weaponEnabled = true;
        ENABLE = true;
        if (mAnimationPool != null)
        {
            GameObject marker = mAnimationPool.Alloc(position, Quaternion.identity, mAnimationTime > 0f ? mAnimationTime : -1f);
            if (marker != null)
            {
                markers.Add(marker);
            }
        }
    }

    /// <summary>The marker keeps up with the player until the warning is over.</summary>
    public void Update()
    {
        if (!ENABLE)
        {
            return;
        }
        timer += Time.deltaTime;
        if (ssPlayerVehicle.Instance != null)
        {
            pos.z = ssPlayerVehicle.Instance.Position.z;
        }
        for (int i = markers.Count - 1; i >= 0; i--)
        {
            if (markers[i] == null || !markers[i].active)
            {
                markers.RemoveAt(i);
                continue;
            }
            markers[i].transform.position = pos;
        }
    }

    public Vector3 GetPos()
    {
        return pos;
    }

    /// <summary>Whether the warning has run its time and the weapon may fire.</summary>
    public bool EnableWeapon()
    {
        return weaponEnabled && timer >= mAnimationTime;
    }

    public void SetWeaponEnable(bool enable)
    {
        weaponEnabled = enable;
        if (!enable)
        {
            ENABLE = false;
        }
    }

    /// <summary>Takes the markers back (the shot was called off).</summary>
    public void RecyleAll()
    {
        for (int i = 0; i < markers.Count; i++)
        {
            if (markers[i] != null)
            {
                ssObjectPool pool = markers[i].GetComponent<ssObjectPool>();
                if (pool != null)
                {
                    pool.Recycle(-1f, false);
                }
            }
        }
        markers.Clear();
        ENABLE = false;
        owner = null;
    }
}
