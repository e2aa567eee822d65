using UnityEngine;

/// <summary>
/// A collision object that takes damage (cars, mechas, bosses): whether it can be hit now, the
/// damage it took and from whom, and the looping hit effect and sound of continuous damage, which
/// end once their life time runs out.
/// </summary>
public class DamageableBehavior : CollisionBehaviour
{
    [System.NonSerialized]
    public GameObject ContinuousHitEffect;
    [System.NonSerialized]
    public float HitEffectLifeTime;
    [System.NonSerialized]
    public AudioSource ContinuousHitSound;

    protected bool bActivated = true;
    protected float mTotalDamage;
    protected GameObject mLastKiller;
    protected GameObject mLastKillerOwner;

    /// <summary>
    /// All the damage the hits did it so far.
    /// </summary>
    public float TotalDamage
    {
        get { return mTotalDamage; }
    }

    /// <summary>
    /// Takes hits now: active and not switched off.
    /// </summary>
    public virtual bool IsActivated()
    {
        return bActivated && CachedGO.active;
    }

    /// <summary>
    /// The sound this object makes when a hit does it damage; none here (the weapon's own
    /// HitSound plays where it hits), the player's car has its own.
    /// </summary>
    protected virtual SoundEffectType hitSound
    {
        get { return SoundEffectType.NONE; }
    }

    /// <summary>
    /// Records the hit (amount, what hit and whose it was), plays the hit sound when it does
    /// damage, and answers the damage taken.
    /// </summary>
    public virtual float ApplyDamage(float damage, GameObject killer, GameObject killerOwner, DamageType bType)
    {
        mTotalDamage += damage;
        mLastKiller = killer;
        mLastKillerOwner = killerOwner;
        if (damage > 0f && hitSound > SoundEffectType.NONE && ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(hitSound, transform.position, false);
        }
        return damage;
    }

    protected override void Update()
    {
        base.Update();
        if (ContinuousHitEffect == null && ContinuousHitSound == null)
        {
            return;
        }
        HitEffectLifeTime -= Time.deltaTime;
        if (HitEffectLifeTime <= 0f)
        {
            StopContinuousHit();
        }
    }

    protected void StopContinuousHit()
    {
        if (ContinuousHitEffect != null)
        {
            ssObjectPool pool = ContinuousHitEffect.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle(-1f, false);
            }
            else
            {
                Destroy(ContinuousHitEffect);
            }
            ContinuousHitEffect = null;
        }
        if (ContinuousHitSound != null)
        {
            ContinuousHitSound.Stop();
            ContinuousHitSound = null;
        }
        HitEffectLifeTime = 0f;
    }

    public override void PoolReset()
    {
        StopContinuousHit();
        mTotalDamage = 0f;
        mLastKiller = null;
        mLastKillerOwner = null;
        bActivated = true;
        base.PoolReset();
    }
}
