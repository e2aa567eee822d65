/*
 * A thrown bomb: DoAction computes a ballistic arc to a target point, Update integrates it under
 * gravity, optionally bounces it, and counts down LifeTime until Explorer spawns a pooled fire
 * effect and destroys the bomb. Touching a live bomb triggers the same explosion at once.
 */
using UnityEngine;

/// <summary>
/// 炸弹。
/// </summary>
public class Bomb : ssPickupItem
{


    public float Gravity = 17f;
    public float Mass = 1;
    public float BounceRate = 0.2f;


    public float ReachDist = 0.01f;
    public float LifeTime = 2f;

    Vector3 DestPosition;

    float ThrowHight;
    public float ThrowTime;

    public Vector3 Velocity;

    public bool bMove = false;
    public bool bStartOscilate = false;

    public GameObject fireTemplate;
    protected ssObjectPool EffectPool;


    /// <summary>
    /// Left empty, so the base Start does not run for bombs.
    /// </summary>
    protected override void Start() {

    }

    /// <summary>
    /// 扔到目标路面。
    /// </summary>
    /// <param name="destpos"></param>
    public void DoAction(Vector3 destpos)
    {
        DestPosition = destpos;

        Vector3 startpos = transform.localPosition;

        // The integer overload returns 1 or 2, the peak height above the start.
        ThrowHight = Random.Range(1, 3);
        // Rise time plus fall time from the peak to the target height; height 2, gravity 17 and
        // level ground give about 0.49 + 0.49 = 0.97 s.
        ThrowTime = Mathf.Sqrt(2 * ThrowHight / Gravity) + Mathf.Sqrt(2 * (ThrowHight + Position.y - DestPosition.y) / Gravity);

        LifeTime = Random.Range(ThrowTime - 0.1f, ThrowTime + 0.4f);

        Vector3 Distance = DestPosition - startpos;
        Distance.y = 0;
        // Horizontal speed covers the flat distance in exactly ThrowTime; the vertical speed below
        // reaches ThrowHight at the peak, e.g. sqrt(2*2*17) ≈ 8.2.
        Velocity = Distance.magnitude / ThrowTime * Distance.normalized;
        Velocity.y = Mathf.Sqrt(2 * ThrowHight * Gravity);
        bMove = true;
    }
      
    protected override void Update()
    {
    float dt = Time.deltaTime;
        if (bMove || bStartOscilate) {
            Velocity.y -= Gravity * dt;
            transform.localPosition += Velocity * dt;//匀变速
        }
        
        if (bMove) {

            // Compared as squared distance, so the default 0.01 means within 0.1 units.
            if ((transform.localPosition - DestPosition).sqrMagnitude < ReachDist) { //接近目的地则终止飞行
                bMove = false;
            }
        }
        if (bStartOscilate) {
            // Below height 2 and no longer rising fast, the velocity is damped by BounceRate and
            // its vertical part flipped.
            if (transform.localPosition.y < 2 && Velocity.y < Gravity * dt) {
                Velocity *= BounceRate;
                Velocity.y = -Velocity.y;
            }
            if (Velocity.sqrMagnitude < 0.1) {
                Velocity = ssUtil.ZeroVect;
                bStartOscilate = false;
            }
        }
        // After Explorer runs the timer is pushed out of reach, so Explorer is called only once.
        LifeTime -= dt;
        if (LifeTime < 0)           //炸
        {
            Explorer();
            LifeTime = float.MaxValue;
        }
    }

    protected void Explorer() {

        // The effect pool is looked up from fireTemplate on first use and cached.
        if (!EffectPool) {
            EffectPool = fireTemplate.GetComponent<ssObjectPool>().RuntimePool;
        }

        GameObject psEffect = ssGameWorld.Clone(EffectPool, transform);
        psEffect.GetComponent<ssObjectPool>().Recycle(2f, false);

        Destroy(gameObject, 0.5f);
    }

    public override void PickedUpBy(ssVehicle TheVehicle) {
        if (bAlive) {
            Explorer();
            bAlive = false;
        }
    }
}
