using UnityEngine;

/// <summary>
/// Item-race roadblock: slows the chosen target vehicle down while the buffer runs (its speed cap
/// is scaled by SpeedCoef), then gives its speed back.
/// </summary>
public class irSlowDownSkillBuffer : irBaseSkillBuffer
{
    public float SpeedCoef = 0.6f;

    private ssVehicle mTargetVehicle = null;
    private ssVehicle mSlowedVehicle = null;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_IR_SLOW_DOWN; }
    }

    public void SetTargetVehicle(ssVehicle vehicle)
    {
        mTargetVehicle = vehicle;
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (EnableEffect && mTargetVehicle != null)
        {
            mSlowedVehicle = mTargetVehicle;
            mSlowedVehicle.CustomSpeedCoef = SpeedCoef;
        }
    }

    public override void StopEffects()
    {
        if (mSlowedVehicle != null)
        {
            mSlowedVehicle.CustomSpeedCoef = 1.0f;
            mSlowedVehicle = null;
        }
        base.StopEffects();
    }
}
