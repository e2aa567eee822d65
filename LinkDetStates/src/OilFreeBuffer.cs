using UnityEngine;

/// <summary>
/// Oil-free item: the player's car burns no gas while it runs. Any damage that reaches the car
/// ends it early.
/// </summary>
public class OilFreeBuffer : BufferItem
{
    private bool mStopped = false;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_OILFREE; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        ssPlayerVehicle player = Target as ssPlayerVehicle;
        if (EnableEffect && player != null && !mStopped)
        {
            player.StopGasConsume();
            mStopped = true;
        }
    }

    public override void StopEffects()
    {
        if (mStopped)
        {
            ssPlayerVehicle player = Target as ssPlayerVehicle;
            if (player != null)
            {
                player.ResumeGasConsume();
            }
            mStopped = false;
        }
        if (BActive)
        {
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, 0, 0, 0);
        }
        base.StopEffects();
    }
}
