/*
 * A tornado that moves forward along its local z axis every frame, sweeping its colliders against
 * the Mecha group and letting each hit vehicle handle the contact through HitByTornado. Init arms
 * it with a slow-down ratio and owner and restores particle emission; BeginDie then fades emission
 * out over a given time, and RealDie turns collisions off.
 */
using UnityEngine;

/// <summary>
/// 龙卷风。
/// </summary>
public class irTornado : CollisionBehaviour
{
    public float SlowDownValue { get { return slowDownValue.Value; } }
    public ssVehicle Owner { get { return owner; } }

    private UnityEngine.ParticleSystem[] psList;
    private float[] psEmissionRateList;
    private ssVehicle owner;
    /// <summary>
    /// Forward speed in units per second; 180 moves it 3 units in a 1/60 s frame.
    /// </summary>
    private FloatCrypto velocity = new FloatCrypto(180f);
    private FloatCrypto slowDownValue = new FloatCrypto(0f);
    private FloatCrypto dieVelocity = new FloatCrypto(0f);


    public void Init(float _slowDownRatio, ssVehicle _owner)
    {
        slowDownValue.Value = _slowDownRatio;
        owner = _owner;
        // Clearing the fade rate stops any fade left from an earlier BeginDie.
        dieVelocity.Value = 0f;
        SetAllColliderEnableState(true, true);

        //初始化粒子发射效果
        if (psList == null)
        {
            psList = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            if (psList.Length > 0)
            {
                psEmissionRateList = new float[psList.Length];
                for (int i = 0, length = psList.Length; i < length; i++)
                {
                    psEmissionRateList[i] = psList[i].emissionRate;
                }
            }
        }
        for (int i = 0, length = psList.Length; i < length; i++)
        {
            psList[i].emissionRate = psEmissionRateList[i];
        }
    }

	/// <summary>
    /// 使龙卷风自动死亡。
    /// </summary>
    public void BeginDie(float _dieTime)
    {
        if (_dieTime > 0f)
        {
            // Emission drops linearly to zero over _dieTime; 2 s gives 0.5 per second, so a rate
            // of 40 falls by 20 each second. Non-positive times are ignored.
            dieVelocity.Value = 1f / _dieTime;
        }
    }

    /// <summary>
    /// 本物件接触碰撞的物件进入无碰撞效果并且不再进行碰撞检测。
    /// </summary>
    public void RealDie()
    {
        SetAllColliderEnableState(false, true);
    }

    protected override void Update()
    {
        Vector3 pos = CachedTM.localPosition;
        Vector3 distance =  new Vector3(0, 0, velocity.Value * Time.deltaTime);
        pos += distance;
        CachedTM.localPosition = pos;
        SyncAllColliders();
        SweepCollider(0, ref distance, EColliderGroup.Mecha, true);

        //粒子发射效果
        if (dieVelocity.Value > 0f && psList != null && psList.Length > 0)
        {
            for (int i = 0, length = psList.Length; i < length; i++)
            {
                psList[i].emissionRate -= psEmissionRateList[i] * dieVelocity.Value * Time.deltaTime;
            }
        }
    }


    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ssVehicle vehicle = hitTarget as ssVehicle;
        // A true result from the vehicle ends handling here; otherwise the base processing runs.
        if (vehicle && vehicle.HitByTornado(this)) { return true; }

        return base.ProcessHit(Index, hitTarget, ref distance, face, ref hitObj);
    }
}
