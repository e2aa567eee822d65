/*
 * Spreads a status effect from the struck object. Every active collider owner within
 * sickData.Radius, the struck object included, gets a Patient component (added when absent). That
 * component receives sickData with its _LifeTime, Radius, SpeedSick and HPSick values, plus the
 * bullet's damage type and GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class SickData
{
	public GameObject SickEffect;

	public float _LifeTime = 5f;

	public float Radius = 10f;

	public float SpeedSick = 2f;

	public float HPSick = 5f;
}
public class DamageSick : MonoBehaviour
{
	private BulletBase bulletBase;

	public SickData sickData = new SickData();

	private void Awake()
	{
		bulletBase = GetComponent<BulletBase>();
	}

	private void Update()
	{
	}

	public void Active(GameObject target, GameObject owner)
	{
		Vector3 pos = target.transform.position;
		int hitCount = CollisionEngine.OverlapTestSphere(ref pos, sickData.Radius, bulletBase.damageBase.MoveSweepGroupMask);
		CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
		for (int i = 0; i < hitCount; i++)
		{
			CollisionEngine.FHitObject fHitObject = queryResult[i];
			CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(fHitObject.Index);
			if (!(colliderOwner == null) && colliderOwner.CachedGO.active)
			{
				Patient patient = colliderOwner.GetComponent<Patient>();
				if (patient == null)
				{
					// A missing Patient is added by type name and then looked up.
					colliderOwner.gameObject.AddComponent("Patient");
					patient = colliderOwner.gameObject.GetComponent<Patient>();
				}
				patient.bType = bulletBase.damageType;
				patient.SetSickData(sickData, bulletBase.damageBase.CachedGO);
			}
		}
	}
}
