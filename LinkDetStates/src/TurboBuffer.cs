using UnityEngine;

/// <summary>
/// Turbo item: a strong push with nitro look for BufferDuration seconds; the speed gained is
/// reported when it ends.
/// </summary>
public class TurboBuffer : BufferItem
{
    public float Acceleration = 15f;

    private float mSpeedBeforeTurbo;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_TURBO; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        // Read before the base call; a retrigger while active keeps the first starting speed, so
        // the reported gain covers the whole boost.
        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (EnableEffect && Target != null)
        {
            if (!wasActive)
            {
                mSpeedBeforeTurbo = Target.Velocity.z;
            }
            if (Target.Mass > 0f)
            {
                // Example: Acceleration 15 on a Mass of 1500 gives 15 / 1500 * 1000 = 10; a zero
                // mass keeps the current value.
                Target.AdditionAccel = Acceleration / Target.Mass * 1000;
            }
            Target.No2Mode = true;
        }
    }

    public override void StopEffects()
    {
        if (BActive && EnableEffect && Target != null)
        {
            Target.AdditionAccel = 0;
            Target.No2Mode = false;
            // Speed gain in thousandths of a z-velocity unit, truncated; it is reported only when
            // the turbo was active.
            int gain = (int)((Target.Velocity.z - mSpeedBeforeTurbo) * 1000);
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, gain, 0, 0);
        }
        base.StopEffects();
    }
}
