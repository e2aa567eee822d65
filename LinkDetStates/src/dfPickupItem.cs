using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the pickups of the collision-engine world (boss mode drops, theme track coins and
/// shells, award stage items, item race props): pooled boxes that a vehicle takes by running into
/// them, or that sweep into vehicles themselves while they move (Velocity, or a subclass's
/// CalcMoveDelta). Taking one runs PickedUpDataDeal, shows PickupEffect and recycles the item.
/// </summary>
public class dfPickupItem : CollisionBehaviour
{
    /// <summary>
    /// Id counted in the race's pickup statistics (0 counts nothing).
    /// </summary>
    public int ItemID;
    public GameObject PickupEffect;
    public float PickupEffectLife = 2f;
    /// <summary>
    /// Least time between two pickup effects of items of one kind (many coins taken at once
    /// show one effect).
    /// </summary>
    public float PickupEffectInterval = 0.1f;
    /// <summary>
    /// Whether NPC racers (item race) can take the item too.
    /// </summary>
    public bool NpcCanPickUp = true;

    [System.NonSerialized]
    public Vector3 Velocity = Vector3.zero;

    [System.NonSerialized]
    public bool bAlive = true;

    /// <summary>
    /// The object config given by the theme track formation over the brush defaults (see
    /// ssObjConfig.MergeConfig), for subclasses that read one.
    /// </summary>
    protected byte[] configData;

    /// <summary>
    /// The groups the item sweeps against while it moves.
    /// </summary>
    protected virtual EColliderGroup MoveSweepGroupMask
    {
        get { return EColliderGroup.Mecha; }
    }

    protected override void Awake()
    {
        base.Awake();
        bAlive = true;
    }

    public override void Init()
    {
        base.Init();
        bAlive = true;
        Velocity = Vector3.zero;
    }

    public override void PoolReset()
    {
        base.PoolReset();
        bAlive = true;
        Velocity = Vector3.zero;
        configData = null;
    }

    public void InitByConfig(byte[] config, Dictionary<int, byte[]> defaultConfig)
    {
        configData = ssObjConfig.MergeConfig(config, defaultConfig);
    }

    public bool CanBePickUp(ssVehicle vehicle)
    {
        if (!bAlive || vehicle == null || !CachedGO.active)
        {
            return false;
        }
        return NpcCanPickUp || !vehicle.IsNPC();
    }

    /// <summary>
    /// The vehicle takes the item: its effect on the game, the pickup effect, then back to the pool.
    /// </summary>
    public virtual void PickedupByPlayer(ssVehicle vehicle)
    {
        if (!bAlive)
        {
            return;
        }
        bAlive = false;
        PickedUpDataDeal(vehicle);
        PlayPickupEffect();
        Recycle();
    }

    /// <summary>
    /// What taking the item does to the game's data; the base counts it in the pickup statistics
    /// when the player took it.
    /// </summary>
    public virtual void PickedUpDataDeal(ssVehicle vehicle)
    {
        if (vehicle != null && !vehicle.IsNPC() && ItemID != 0)
        {
            GameDataStaticMgr.AddPickUpItem(ItemID);
        }
    }

    // Time of the last pickup effect by kind of item.
    private static Dictionary<System.Type, float> lastEffectTime = new Dictionary<System.Type, float>();

    /// <summary>Whether enough time has passed since the last pickup effect of this kind of item.</summary>
    public virtual bool CanPlayEffectInInterval()
    {
        float last;
        return !lastEffectTime.TryGetValue(GetType(), out last) || Time.time - last >= PickupEffectInterval;
    }

    protected void PlayPickupEffect()
    {
        if (PickupEffect == null || !CanPlayEffectInInterval())
        {
            return;
        }
        lastEffectTime[GetType()] = Time.time;
        GameObject effect = Instantiate(PickupEffect, CachedTM.position, CachedTM.rotation) as GameObject;
        if (effect != null)
        {
            Destroy(effect, PickupEffectLife);
        }
    }

    /// <summary>
    /// Gives the item back to its pool; an award-battle drop also leaves the battle's list.
    /// </summary>
    public override void Recycle(float delayTime = -1f)
    {
        if (ssGameWorld.Instance != null && ssGameWorld.Instance.EventManager != null)
        {
            ssGameWorld.Instance.EventManager.AwardItemList.Remove(this);
        }
        base.Recycle(delayTime);
    }

    /// <summary>
    /// The vehicle that carried the item was destroyed: the item drops where it is and stays.
    /// </summary>
    public void OnOwnerDestroy()
    {
        Transform carrier = CachedTM.parent;
        if (carrier != null)
        {
            CachedTM.parent = carrier.parent;
        }
        Velocity = Vector3.zero;
        if (ColliderArray != null)
        {
            SyncAllColliders();
        }
    }

    /// <summary>
    /// This frame's move; true when the item moves at all.
    /// </summary>
    protected virtual bool CalcMoveDelta(ref Vector3 deltaMove)
    {
        deltaMove = Velocity * Time.deltaTime;
        return Velocity != Vector3.zero;
    }

    protected override void Update()
    {
        base.Update();
        if (!bAlive)
        {
            return;
        }
        Vector3 deltaMove = Vector3.zero;
        if (!CalcMoveDelta(ref deltaMove) || deltaMove == Vector3.zero)
        {
            return;
        }
        if (ColliderArray != null && ColliderArray.Length > 0)
        {
            SweepCollider(0, ref deltaMove, MoveSweepGroupMask, true);
        }
        if (!bAlive)
        {
            return;
        }
        CachedTM.position += deltaMove;
        if (ColliderArray != null)
        {
            SyncAllColliders();
        }
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ssVehicle vehicle = hitTarget as ssVehicle;
        if (vehicle != null && CanBePickUp(vehicle))
        {
            PickedupByPlayer(vehicle);
            return false;
        }
        return true;
    }
}
