/*
 * Decides what happens when a bullet touches something. Each Update sweeps the first collider
 * along this frame's motion, or along the full laser length. A hit arrives through ProcessHit, or
 * through CheckBlockHit for blocking lasers, and both end in Active. Active applies damage and
 * shows effects and sound through TriggerHitEffect. It fires the explosive and sick components
 * once per enable and the splash component on every activation, then recycles the bullet unless it
 * is continuous or multi-part pieces remain.
 */
using UnityEngine;

public class DamageBase : CollisionBehaviour
{
	public ssObjectPool HitEffect;

	public bool HitEffectDirectAttach;

	public ssObjectPool MissHitEffect;

	public bool Continuous;

    /// <summary>
    /// Active, TriggerHitEffect and GetDamage read these wrappers, which Awake fills from
    /// Continuous and Damage; later edits to the public fields do not reach them.
    /// </summary>
    private BoolCrypto _cryptoContinuous;
    [HideInInspector]
    public bool _Continuous
    {
        get { return _cryptoContinuous.Value; }
        set { _cryptoContinuous.Value = value; }
    }
    private FloatCrypto _cryptoDamage;
    [HideInInspector]
    public float _Damage
    {
        get { return _cryptoDamage.Value; }
        set { _cryptoDamage.Value = value; }
    }
    public bool HostSoundOnly;

	public SoundEffectType HitSound = SoundEffectType.NONE;

	public float EffectLifeTime = 3f;

    public float Damage = 1f;

	private Vector3[] BlockPos = new Vector3[1];

	/// <summary>
	/// When set, each ColliderArray entry is paired with a child named ChildPart_ plus its index,
	/// and the bullet lives until every part has hit.
	/// </summary>
	private bool MultiParts;

	private Transform[] Childs;

	[HideInInspector]
	public GameObject Owner;

    /// <summary>
    /// Copied into _FirstActive on every enable, so the explosive and sick effects fire once per
    /// pooled use.
    /// </summary>
    private bool FirstActive = true;
    private BoolCrypto _cryptoFirstActive;
    [HideInInspector]
    private bool _FirstActive
    {
        get { return _cryptoFirstActive.Value; }
        set { _cryptoFirstActive.Value = value; }
    }

    [HideInInspector]
	public GameObject Victim;

	/// <summary>
	/// Collider groups used by the movement sweep and by the area queries in BulletTrack,
	/// DamageExplosive, DamageSick and DamageSplash.
	/// </summary>
	[HideInInspector]
	public EColliderGroup MoveSweepGroupMask;

	private BulletBase bulletBase;

    public BulletBase GetBulletBase
    { get { return bulletBase; } }

	/// <summary>
	/// Childs[i] is found by the name ChildPart_i. A missing child logs an error and leaves a null
	/// slot, and IsAnyColliderActive then counts that part as spent.
	/// </summary>
	private void InitMultiParts()
	{
		if (MultiParts)
		{
			Childs = new Transform[ColliderArray.Length];
			for (int i = 0; i < Childs.Length; i++)
			{
				string childName = "ChildPart_" + i;
				for (int j = 0; j < base.transform.GetChildCount(); j++)
				{
					Transform child = base.transform.GetChild(j);
					if ((bool)child && child.name == childName)
					{
						Childs[i] = child;
						break;
					}
				}
				if (Childs[i] == null)
				{
					ssLogger.LogErrorFinalDistribution("MulitPart config error, " + "ChildPart_" + i + " of BulletShow not found");
				}
			}
		}
	}

	protected override void Start()
	{
        ssUtil.CheckAutoRecycle(HitEffect);
        ssUtil.CheckAutoRecycle(MissHitEffect);
		base.Start();
		InitMultiParts();
        // Without a separate miss effect, misses reuse the hit effect.
        if (MissHitEffect == null)
        {
            MissHitEffect = HitEffect;
        }
    }

	/// <summary>
	/// Runs on enable so a reused bullet has every part enabled and visible again.
	/// </summary>
	private void RestoreMultiChild()
	{
		if (MultiParts)
		{
			for (int i = 0; i < ColliderArray.Length; i++)
			{
				ColliderDesc colliderDesc = ColliderArray[i];
				colliderDesc.Enable = true;
			}
			for (int j = 0; j < Childs.Length; j++)
			{
				if ((bool)Childs[j])
				{
					ssUtil.SetVisible(Childs[j].gameObject, true);
				}
			}
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RestoreMultiChild();
		Victim = null;
		_FirstActive = FirstActive;
	}

	/// <summary>
	/// Only called when MultiParts is set, since Childs is otherwise never created.
	/// </summary>
	private bool IsAnyColliderActive()
	{
		for (int i = 0; i < ColliderArray.Length; i++)
		{
			ColliderDesc colliderDesc = ColliderArray[i];
			if (colliderDesc.Enable && Childs[i] != null)
			{
				return true;
			}
		}
		return false;
	}

	protected override void Awake()
	{
        _cryptoContinuous = new BoolCrypto(Continuous);
        _cryptoDamage = new FloatCrypto(Damage);
        _cryptoFirstActive = new BoolCrypto(FirstActive);

        bulletBase = GetComponent<BulletBase>();
        if ((bool)HitEffect && !HitEffect.AutoRecycle)
		{
			ssLogger.LogErrorFinalDistribution("ssObjectPool of  " + HitEffect.name + " need to be autoRecycle"
			);
		}
    }

	protected override void Update()
	{
		Vector3 deltaMove = new Vector3(0f, 0f, 0f);
		// A laser sweeps its whole length every frame; other bullets sweep the distance moved this
		// frame, for example speed 200 over 0.02 s gives 4 units.
		if (bulletBase.bulletLaser)
		{
			deltaMove = base.transform.forward * bulletBase.bulletLaser.LaserLength;
		}
		else
		{
			deltaMove = bulletBase.GetSpeed() * Time.deltaTime;
		}
		if (bulletBase.bulletLaser && bulletBase.bulletLaser.BlockByEnermy)
		{
			CheckBlockHit(ref deltaMove);
		}
		else
		{
			SweepCollider(0, ref deltaMove, MoveSweepGroupMask, true);
		}
	}

	/// <summary>
	/// Takes the first hit on an active object, ends the laser there and activates on it; with no
	/// such hit the laser's target list is emptied. The stop point is the position plus the sweep
	/// direction times the hit distance, so a hit 12 units along a 50-unit sweep stops the beam 12
	/// units ahead.
	/// </summary>
	private void CheckBlockHit(ref Vector3 deltaMove)
	{
		if (0 < ColliderArray.Length)
		{
			CollisionBehaviour.ColliderDesc colliderDesc = ColliderArray[0];
			Vector3 start = base.transform.position + colliderDesc.Offset;
			Vector3 end = start + deltaMove;
			Vector3 normalized = deltaMove.normalized;
			int hitCount = CollisionEngine.SweepTest(ref start, ref end, ref colliderDesc.Extent, MoveSweepGroupMask);
			CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
			for (int i = 0; i < hitCount; i++)
			{
				CollisionEngine.FHitObject fHitObject = queryResult[i];
				CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(fHitObject.Index);
				if (colliderOwner == null || !colliderOwner.CachedGO.active)
				{
					continue;
				}
                BlockPos[0] = base.transform.position + normalized * fHitObject.Distance;
				if ((bool)bulletBase.bulletLaser)
                {
                    bulletBase.bulletLaser.SetTarget(BlockPos, 1);
				}
				Active(colliderOwner.CachedGO, BlockPos[0], colliderOwner.transform.rotation);
				return;
			}
			if ((bool)bulletBase.bulletLaser)
			{
				bulletBase.bulletLaser.SetTarget(null, 0);
			}
		}
	}

	protected override bool ProcessHit(int index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
	{
        // In an item race the bullet's own vehicle returns false here, with no damage or effects.
        if (irItemRaceManager.Instance)
        {
            ssVehicle targetVehicle = hitTarget.GetComponent<ssVehicle>();
            if(targetVehicle&&targetVehicle.irIsBulletOwner(bulletBase))
            { return false;}
        }
        GameObject targetObject = hitTarget.gameObject;
		CollisionBehaviour.ColliderDesc colliderDesc = ColliderArray[index];
		// Spawn point is the collider's rotated offset plus the hit offset from the sweep.
		Vector3 spawnPos = base.transform.position + base.transform.rotation * colliderDesc.Offset + distance;
		DisableChild(index);
		Active(targetObject, spawnPos, base.transform.rotation);
		return true;
	}

	private void DisableChild(int index)
	{
		if (MultiParts)
		{
			CollisionBehaviour.ColliderDesc colliderDesc = ColliderArray[index];
			colliderDesc.Enable = false;
			if (index < Childs.Length && Childs[index] != null && (bool)Childs[index])
			{
				ssUtil.SetVisible(Childs[index].gameObject, false);
			}
		}
	}

	public void TriggerHitEffect(GameObject other, Vector3 pos, Quaternion rotate)
	{
        // With HitEffectDirectAttach the effect goes on the victim's own transform instead of the
        // contact point.
        if (HitEffectDirectAttach && other)
		{
			pos = other.transform.position;
			rotate = other.transform.rotation;
		}
		if ((bool)other)
		{
			if ((bool)HitEffect)
			{
				// Only victims with a DamageableBehavior get a hit effect or sound.
				DamageableBehavior damageableBehavior = other.GetComponent<DamageableBehavior>();
				if ((bool)damageableBehavior)
				{
					bool notActivated = false;
					if (!damageableBehavior.IsActivated())
					{
						notActivated = true;
					}
					// A continuous hit keeps one effect per victim. An existing effect is moved
					// and its lifetime refreshed; otherwise one is allocated, parented to the
					// victim and stored on it. The looping sound starts only for an activated
					// victim that has none.
					if (_Continuous)
					{
						if ((bool)damageableBehavior.ContinuousHitEffect)
						{
							damageableBehavior.ContinuousHitEffect.transform.position = pos;
							damageableBehavior.ContinuousHitEffect.transform.rotation = rotate;
							damageableBehavior.HitEffectLifeTime = EffectLifeTime;
						}
						else
						{
							GameObject continuousEffect = HitEffect.Alloc(pos, rotate, -1f);
                            ssUtil.SetVisible(continuousEffect, true);
                            continuousEffect.transform.parent = other.transform;
							damageableBehavior.ContinuousHitEffect = continuousEffect;
							damageableBehavior.HitEffectLifeTime = EffectLifeTime;
							if (HitSound > SoundEffectType.NONE && !notActivated && damageableBehavior.ContinuousHitSound == null)
							{
								damageableBehavior.ContinuousHitSound = ssAudioManager.Instance.playEffect(HitSound, pos, true);
							}
						}
					}
					else
					{
						GameObject hitEffect = HitEffect.Alloc(pos, rotate, EffectLifeTime);
						hitEffect.transform.parent = other.transform;
                        ssUtil.SetVisible(hitEffect, true);
                        if (HitSound > SoundEffectType.NONE && !notActivated)
						{
							// HostSoundOnly limits the sound to hits where the player is the
							// shooter or the victim.
							if (HostSoundOnly)
							{
								if (Owner == ssPlayerVehicle.Instance.gameObject || other == ssPlayerVehicle.Instance.gameObject)
								{
									ssAudioManager.Instance.playEffect(HitSound, pos, false);
								}
							}
							else
							{
								ssAudioManager.Instance.playEffect(HitSound, pos, false);
							}
						}
					}
				}
			}
		}
		else if ((bool)MissHitEffect)
		{
			GameObject missEffect = MissHitEffect.Alloc(pos, rotate, EffectLifeTime);
			// Miss effects are parented to the player-following node; HostSoundOnly silences miss
			// sounds entirely.
			missEffect.transform.parent = ssGameWorld.Instance.FollowPlayerNode;
			if (HitSound > SoundEffectType.NONE)
			{
				if (HostSoundOnly)
				{
					return;
				}
				ssAudioManager.Instance.playEffect(HitSound, pos, false);
			}
		}
	}
	public float GetDamage()
	{
		return _Damage;
	}

	public void Active(GameObject other, Vector3 pos, Quaternion rotate)
	{
		// In UI mode nothing is damaged or shown; a non-continuous bullet is simply recycled.
		if (bulletBase.launcher.UIMode)
		{
			if (!_Continuous)
			{
				bulletBase.DoRecycle();
			}
			return;
		}
		Victim = other;
        if (Owner == ssPlayerVehicle.Instance.gameObject && irItemRaceManager.Instance)
        { irItemRaceManager.Instance.OnHostBulletExplode(bulletBase); }
        TriggerHitEffect(other, pos, rotate);
		if ((bool)other)
		{
			DamageableBehavior damageableBehavior = other.GetComponent<DamageableBehavior>();
			if ((bool)damageableBehavior)
			{
				// Continuous damage is per second: Damage 30 over a 0.02 s frame applies 0.6.
				if (_Continuous)
				{
                    damageableBehavior.ApplyDamage(GetDamage() * Time.deltaTime, CachedGO, Owner, bulletBase.damageType);
				}
				else
				{
                    damageableBehavior.ApplyDamage(GetDamage(), CachedGO, Owner, bulletBase.damageType);
				}
			}
			// Explosive and sick effects fire only on the first activation since enable; splash
			// runs every time.
			if (_FirstActive)
			{
				_FirstActive = false;
				if ((bool)bulletBase.damageExplosive)
				{
					bulletBase.damageExplosive.Active(other.gameObject, Owner);
				}
				if ((bool)bulletBase.damageSick)
				{
					bulletBase.damageSick.Active(other.gameObject, Owner);
				}
			}
			if ((bool)bulletBase.damageSplash)
			{
				bulletBase.damageSplash.Active(other.gameObject, Owner);
			}
		}
		// A continuous bullet is never recycled here; a multi-part bullet is recycled once no part
		// with a child remains enabled.
		if (!_Continuous && (!MultiParts || (MultiParts && !IsAnyColliderActive())))
                {
                    bulletBase.DoRecycle();
                }
            }
}
