using UnityEngine;

/// <summary>
/// Racer skill that lowers the player's gas consumption (by the racer's gas ratio) while it runs.
/// </summary>
public class OilComsumeReduceBuffer : BufferItem
{
    public override EBufferType Type
    {
        get { return EBufferType.EBT_RacerOilComsumeReduce; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        // Only a player's car burns gas, so any other target gets no effect.
        ssPlayerVehicle player = Target as ssPlayerVehicle;
        if (EnableEffect && player != null)
        {
            player.ReduceGasComsume_OilComsumeReduceBuffer();
        }
    }

    public override void StopEffects()
    {
        // The check reads BActive before base.StopEffects runs, so the consumption comes back
        // while the buffer still counts as active.
        if (BActive)
        {
            ssPlayerVehicle player = Target as ssPlayerVehicle;
            if (player != null)
            {
                player.ResumeGasCosume_OilComsumeReduceBuffer();
            }
        }
        base.StopEffects();
    }
}
