/*
 * Spreads a laser's damage to nearby objects. Each Active call refreshes the list of objects
 * within SplashRadius of the struck one, at most once per SplashPeriod. It then damages every
 * listed object by the bullet's damage times deltaTime and shows hit effects on them. Every Update
 * sends the positions of listed objects that are still active to the laser so the beam reaches
 * them.
 */
using System;
using UnityEngine;

public class DamageSplash : MonoBehaviour
{
	[HideInInspector]
	public static int MAX_SPLASH_NUM = 10;

	public float SplashRadius = 100f;

	public float SplashPeriod = 0.3f;

	private float NextSplashTime;

	private GameObject[] targets;

	private Vector3[] targetPoses;

	private BulletBase bulletBase;

	private int TargetCount;

	private void Awake()
	{
		targets = new GameObject[MAX_SPLASH_NUM];
		targetPoses = new Vector3[MAX_SPLASH_NUM];
		bulletBase = GetComponent<BulletBase>();
	}

	private void Update()
	{
		UpdateTargetPoses();
	}

	public void Active(GameObject target, GameObject owner)
	{
		// Only laser bullets splash; for other bullets the call does nothing.
		if ((bool)bulletBase.bulletLaser)
		{
			RefreshSplashTarget(target, owner);
			ApplyDamageToTarget(target, owner);
		}
	}

	private void UpdateTargetPoses()
	{
		int activeCount = 0;
		for (int i = 0; i < TargetCount; i++)
		{
			if (targets[i].active)
			{
				targetPoses[activeCount++] = targets[i].transform.position;
			}
		}
		bulletBase.bulletLaser.SetTarget(targetPoses, activeCount);
	}

	private void ApplyDamageToTarget(GameObject target, GameObject owner)
	{
		if (targets == null)
		{
			return;
		}
		for (int i = 0; i < TargetCount; i++)
		{
			if (!(bulletBase.damageBase == null))
			{
				DamageableBehavior damageable = targets[i].GetComponent<DamageableBehavior>();
				if ((bool)damageable)
				{
					// Per-second damage, as in continuous DamageBase hits.
					damageable.ApplyDamage(bulletBase.damageBase.GetDamage() * Time.deltaTime, base.gameObject, owner, bulletBase.damageType);
					bulletBase.damageBase.TriggerHitEffect(targets[i], targets[i].transform.position, targets[i].transform.rotation);
				}
			}
		}
	}

	private void RefreshSplashTarget(GameObject target, GameObject owner)
	{
		// Between refreshes the previous list is reused.
		if (!(Time.time > NextSplashTime))
		{
			return;
		}
		Vector3 pos = target.transform.position;
		int hitCount = CollisionEngine.OverlapTestSphere(ref pos, SplashRadius, bulletBase.damageBase.MoveSweepGroupMask);
		// The array is resized to the hit count, which can be smaller than the loop's limit.
		// Writes are still bounded by hitCount, and stale entries past the kept ones are ignored through
		// TargetCount.
		Array.Resize(ref targets, hitCount);
		CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
		int kept = 0;
		for (int i = 0; i < hitCount && kept < MAX_SPLASH_NUM; i++)
		{
			CollisionEngine.FHitObject fHitObject = queryResult[i];
			CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(fHitObject.Index);
			if (!(colliderOwner == null) && colliderOwner.CachedGO.active)
			{
				// The shooter is never listed; the struck object itself can be, and at most
				// MAX_SPLASH_NUM objects are kept.
				if (colliderOwner.CachedGO == owner)
				{
					continue;
				}
				targets[kept] = colliderOwner.gameObject;
				kept++;
			}
		}
		TargetCount = kept;
		NextSplashTime = Time.time + SplashPeriod;
	}
}
