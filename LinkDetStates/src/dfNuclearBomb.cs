using UnityEngine;

/// <summary>
/// A bomb floating in the boss fight: whatever runs into it sets it off, and the blast wrecks the
/// NPC cars and hurts the mechas within radius (the player is not hurt by it).
/// </summary>
public class dfNuclearBomb : CollisionBehaviour
{
    public float radius = 20f;
    public float damage = 200f;
    public GameObject explodeEffect;
    public float explodeEffectLife = 2f;

    private bool exploded;

    public override void PoolReset()
    {
        base.PoolReset();
        exploded = false;
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        return ProcessHitImpl(hitTarget, ref distance, face);
    }

    /// <summary>Something ran into the bomb: it explodes.</summary>
    public bool ProcessHitImpl(CollisionBehaviour hitTarget, ref Vector3 distance, EFace face)
    {
        if (exploded)
        {
            return false;
        }
        exploded = true;
        Vector3 center = CachedTM.position;
        EColliderGroup mask = EColliderGroup.NpcVehicle | EColliderGroup.EnemyMecha;
        int count = CollisionEngine.OverlapTestSphere(ref center, radius, mask);
        CollisionEngine.FHitObject[] hits = CollisionEngine.QueryResult;
        // The hits are copied first: wrecking a car may run further collision queries.
        CollisionBehaviour[] owners = new CollisionBehaviour[count];
        for (int i = 0; i < count; i++)
        {
            owners[i] = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hits[i].Index);
        }
        for (int i = 0; i < count; i++)
        {
            CollisionBehaviour owner = owners[i];
            if (owner == null || owner == this || !owner.CachedGO.active)
            {
                continue;
            }
            ssNPCVehicle npc = owner as ssNPCVehicle;
            if (npc != null && !npc.IsInvincibleNpc.Value)
            {
                npc.DestroyNPCCar(2f, true, false, DestroyType.EDT_NORMAL);
                continue;
            }
            dfMecha mecha = owner as dfMecha;
            if (mecha != null && !mecha.bPendingKill)
            {
                mecha.UpdateHP(damage);
                mecha.ApplyDamage(damage, CachedGO, CachedGO, DamageType.NONE);
            }
        }
        if (explodeEffect != null)
        {
            GameObject effect = Instantiate(explodeEffect, center, CachedTM.rotation) as GameObject;
            if (effect != null)
            {
                Destroy(effect, explodeEffectLife);
            }
        }
        Recycle();
        return false;
    }
}
