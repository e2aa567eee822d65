/*
 * Each frame after the base update, tests overlap against the enemy mecha collider group and
 * applies 1000 damage to any hit dfAwardMecha. It then syncs colliders and calls Recycle(-1).
 */
using UnityEngine;

public class dfSelfBomb : CollisionBehaviour
{
    private float COLLISIONDAMAGE = 1000;
	protected override void Update ()
    {
        base.Update();
		
	    OverlapTest(0, EColliderGroup.EnemyMecha, true);
		
		SyncAllColliders();
		Recycle(-1);
	}

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ProcessHitImpl(hitTarget, ref distance, face);
        return true;
    }
    public void ProcessHitImpl(CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face)
    {
        dfAwardMecha cmp = hitTarget as dfAwardMecha;
        if (cmp != null)
        {
             cmp.UpdateHP(COLLISIONDAMAGE);
        }
    }
}
