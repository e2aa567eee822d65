using UnityEngine;

/// <summary>
/// The helicopter of the boss stage: boom targets on the road ask it for a missile when the
/// player closes in, and it fires from its left and right launchers in turn until it has used its
/// MaxAttackTimes.
/// </summary>
public class BossHelicopter : MonoBehaviour
{
    /// <summary>
    /// Missile template; it carries an ssObjectPool, and the missile recycles itself on hit.
    /// </summary>
    public GameObject missileTemplate;
    public Transform leftLauncher;
    public Transform rightLauncher;
    public float missileInitSpeed = 30.0f;
    /// <summary>
    /// Missiles it can fire; 0 or less is without limit.
    /// </summary>
    public int MaxAttackTimes = 10;

    private ssObjectPool mMissilePool;
    private int mAttackTimes = 0;
    private bool mFromLeft = true;

    void OnEnable()
    {
        mAttackTimes = 0;
        mFromLeft = true;
    }

    /// <summary>
    /// The helicopter is there and still has missiles.
    /// </summary>
    public bool CanAttack()
    {
        return gameObject.active && missileTemplate != null && (MaxAttackTimes <= 0 || mAttackTimes < MaxAttackTimes);
    }

    /// <summary>
    /// Fires a missile at the target's future position; it reaches it after flyTime seconds and
    /// tells the target HitByMissile.
    /// </summary>
    public void FireMissile(BoomTarget target, Vector3 targetWorldPosition, float flyTime)
    {
        if (!CanAttack() || target == null)
        {
            return;
        }
        if (!mMissilePool)
        {
            ssObjectPool templatePool = missileTemplate.GetComponent<ssObjectPool>();
            if (templatePool != null)
            {
                mMissilePool = templatePool.RuntimePool;
            }
        }

        Transform launcher = mFromLeft ? leftLauncher : rightLauncher;
        Vector3 source = launcher != null ? launcher.position : transform.position;

        GameObject missileObj = mMissilePool ? ssGameWorld.Clone(mMissilePool, source, Quaternion.identity)
                                             : ssGameWorld.Clone(missileTemplate, source, Quaternion.identity);
        if (missileObj == null)
        {
            return;
        }
        Missile missile = missileObj.GetComponent<Missile>();
        if (missile != null)
        {
            missile.SetMissileTargetMission(source, target.transform, targetWorldPosition, missileInitSpeed, flyTime, mFromLeft);
        }
        mAttackTimes++;
        mFromLeft = !mFromLeft;
    }
}
