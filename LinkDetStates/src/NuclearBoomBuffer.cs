using UnityEngine;

/// <summary>
/// Nuclear boom item: the blast wrecks every traffic car alive on the road when it goes off; the
/// number of cars wrecked is reported when the buffer ends.
/// </summary>
public class NuclearBoomBuffer : BufferItem
{
    private int mDestroyedNum = 0;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_NUCLEAR_BOOM; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (EnableEffect && npcMgr != null)
        {
            mDestroyedNum = ssNPCVehicleManager.totalNPCCount;
            npcMgr.DestroyAllLiveNpc();
        }
    }

    public override void StopEffects()
    {
        if (BActive)
        {
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, mDestroyedNum, 0, 0);
            mDestroyedNum = 0;
        }
        base.StopEffects();
    }
}
