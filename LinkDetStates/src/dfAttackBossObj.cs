using UnityEngine;

/// <summary>
/// A charge set against the boss in a boss fight: when a mecha runs into it, it goes off and does
/// its damage to the fight's boss (once), then goes back to its pool.
/// </summary>
public class dfAttackBossObj : CollisionBehaviour
{
    public float damage = 100f;
    public GameObject explodeEffect;
    public float explodeEffectLife = 2f;

    private bool used;

    public override void PoolReset()
    {
        base.PoolReset();
        used = false;
    }

    public void OnAttack()
    {
        if (used)
        {
            return;
        }
        used = true;
        dfEnemyBoss boss = (ssGameWorld.Instance != null && ssGameWorld.Instance.EventManager != null) ? ssGameWorld.Instance.EventManager.BossMecha : null;
        if (boss != null && boss.IsActivated())
        {
            boss.UpdateHP(damage);
            boss.ApplyDamage(damage, CachedGO, CachedGO, DamageType.NONE);
        }
        if (explodeEffect != null)
        {
            GameObject effect = Instantiate(explodeEffect, CachedTM.position, CachedTM.rotation) as GameObject;
            if (effect != null)
            {
                Destroy(effect, explodeEffectLife);
            }
        }
        Recycle();
    }
}
