/*
 * Deals area damage around the struck object. Every other active collider owner within
 * ExplosionRadius that has a DamageableBehavior takes ExplosionDamageRatio times the bullet's
 * damage, for example 0.8 times 50 gives 40.
 */
using UnityEngine;

public class DamageExplosive : MonoBehaviour
{
	private BulletBase bulletBase;

	public float ExplosionDamageRatio = 0.8f;

	public float ExplosionRadius = 8f;

	private void Awake()
	{
		bulletBase = GetComponent<BulletBase>();
	}

	public void Active(GameObject target, GameObject owner)
	{
		// Does nothing without a target or a DamageBase on the bullet.
		if (!(target != null) || !(bulletBase.damageBase != null))
		{
			return;
		}
		Vector3 pos = target.transform.position;
		int hitCount = CollisionEngine.OverlapTestSphere(ref pos, ExplosionRadius, bulletBase.damageBase.MoveSweepGroupMask);
		CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
		for (int i = 0; i < hitCount; i++)
		{
			CollisionEngine.FHitObject fHitObject = queryResult[i];
			CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(fHitObject.Index);
			// The struck object is skipped; DamageBase.Active damages it directly before calling
			// here.
			if (!(colliderOwner == null) && colliderOwner.CachedGO.active && !(target.gameObject == colliderOwner.gameObject))
			{
				DamageableBehavior damageable = colliderOwner.CachedGO.GetComponent<DamageableBehavior>();
				if ((bool)damageable)
				{
					damageable.ApplyDamage(ExplosionDamageRatio * bulletBase.damageBase._Damage, base.gameObject, bulletBase.Owner, bulletBase.damageType);
				}
			}
		}
	}
}
