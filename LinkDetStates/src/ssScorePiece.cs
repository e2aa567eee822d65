using UnityEngine;

/// <summary>
/// A score piece thrown out of an NPC car destroyed by concentrated fire: it flies up and out,
/// then homes in on the player, who collects its score on contact. Pooled (ssObjectPool).
/// </summary>
public class ssScorePiece : MonoBehaviour
{
    public int Score = 500;
    /// <summary>
    /// Seconds it flies freely before homing in on the player.
    /// </summary>
    public float FlyTime = 0.6f;
    public float LaunchSpeed = 12.0f;
    public float Gravity = 20.0f;
    public float HomingSpeed = 60.0f;
    public float CollectDistance = 1.5f;
    /// <summary>
    /// Seconds after which an uncollected piece is recycled.
    /// </summary>
    public float MaxLifeTime = 5.0f;

    private Vector3 mVelocity;
    private float mLifeTime;
    private bool mActive;

    public void Init()
    {
        float angle = Random.Range(0f, Mathf.PI);
        mVelocity = new Vector3(Mathf.Cos(angle), 1.0f, Mathf.Sin(angle)) * LaunchSpeed;
        mLifeTime = 0f;
        mActive = true;
    }

    void Update()
    {
        if (!mActive || ssGame.Paused)
        {
            return;
        }
        float dt = Time.deltaTime;
        mLifeTime += dt;
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null || mLifeTime > MaxLifeTime)
        {
            Recycle();
            return;
        }

        if (mLifeTime < FlyTime)
        {
            mVelocity.y -= Gravity * dt;
            // Keeps up with the player so the pieces stay in view.
            transform.position += (mVelocity + new Vector3(0f, 0f, player.Velocity.z)) * dt;
            return;
        }

        Vector3 target = player.selfTransform.position;
        Vector3 pos = transform.position;
        float speed = HomingSpeed + Mathf.Max(0f, player.Velocity.z);
        transform.position = Vector3.MoveTowards(pos, target, speed * dt);
        if ((transform.position - target).sqrMagnitude <= CollectDistance * CollectDistance)
        {
            if (ssScoreMgr.Instance != null)
            {
                ssScoreMgr.Instance.AddScore(Score, Protocol.ScoreType.DESTROY, target);
            }
            Recycle();
        }
    }

    private void Recycle()
    {
        mActive = false;
        ssObjectPool pool = GetComponent<ssObjectPool>();
        if (pool != null)
        {
            pool.Recycle(-1f, false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
