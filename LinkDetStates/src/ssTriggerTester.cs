using UnityEngine;

/// <summary>
/// Carried by a vehicle on theme tracks: a box the size of the vehicle's body that sweeps along
/// each move of the vehicle and sets off the track triggers it passes, as its sponsor (the player
/// or an NPC).
/// </summary>
public class ssTriggerTester : CollisionBehaviour
{
    public ssTrigger.Sponsor sponsor = ssTrigger.Sponsor.ES_Player;

    private ssVehicle owner;

    /// <summary>Takes the size and place of the vehicle's body collider.</summary>
    public void InitCollider(ColliderDesc body)
    {
        owner = GetComponent<ssVehicle>();
        ColliderDesc desc = new ColliderDesc();
        desc.Enable = true;
        desc.Group = EColliderGroup.TriggerTester;
        if (body != null)
        {
            desc.Offset = body.Offset;
            desc.Extent = body.Extent;
        }
        else
        {
            desc.Extent = Vector3.one;
        }
        if (ColliderArray != null)
        {
            // The old slot is given back before the new box takes its place.
            SetAllColliderEnableState(false, true);
        }
        ColliderArray = new ColliderDesc[] { desc };
        SyncAllColliders();
    }

    /// <summary>Sweeps the box along the vehicle's move of this frame.</summary>
    public void ProcessMove(Vector3 moveDelta)
    {
        if (!enabled || ColliderArray == null || ColliderArray.Length == 0)
        {
            return;
        }
        SweepCollider(0, ref moveDelta, EColliderGroup.Trigger, true);
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ssTrigger trigger = hitTarget as ssTrigger;
        if (trigger != null)
        {
            trigger.OnTriggerBy(sponsor, owner);
        }
        return true;
    }
}
