using UnityEngine;

/// <summary>
/// Transforming car skill "ice rain": when the throw frame of the skill animation comes, the rain
/// falls on the road ahead and wrecks every traffic car between RainStart and RainEnd units in
/// front of the car. The wrecks are scored like the other car skills (destroy count, base score)
/// and shown as a skill combo.
/// </summary>
public class IceRainBuffer : TCarSkillBuffer
{
    public float RainStart = 5f;
    public float RainEnd = 120f;
    public uint BaseScore = 1000;

    private IntCrypto destroyNpcNum = new IntCrypto(0);

    public override EBufferType Type
    {
        get { return EBufferType.EBT_TCarIceRain; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        if (!BActive)
        {
            destroyNpcNum.Value = 0;
        }
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
    }

    public void OnAnimEvent(TransformAnimEvent _event)
    {
        if (_event != TransformAnimEvent.ETAE_ICERAIN_ThrowRain || Target == null)
        {
            return;
        }
        float start = Target.Position.z + RainStart;
        float end = Target.Position.z + RainEnd;
        Object[] npcs = Object.FindObjectsOfType(typeof(ssNPCVehicle));
        for (int i = 0; i < npcs.Length; ++i)
        {
            ssNPCVehicle npc = npcs[i] as ssNPCVehicle;
            if (npc == null || !npc.gameObject.active || npc.PrepareDestroied)
            {
                continue;
            }
            float z = npc.Position.z;
            if (z >= start && z <= end)
            {
                npc.DestroyNPCCar(2.0f, true);
                destroyNpcNum.Value += 1;
            }
        }
        if (destroyNpcNum.Value > 0)
        {
            ScoreMgr.SetTCarSkillDestroyNum((uint)destroyNpcNum.Value, BaseScore);
            ScoreMgr.AddScore(Protocol.ScoreType.T_CAR_DESTROY, Target.Velocity.z, Vector3.zero);
            if (MenuInGame.HasInstance)
            {
                MenuInGame.Instance.ShowSkillComboNum(destroyNpcNum.Value);
            }
        }
    }

    public override void StopEffects()
    {
        if (BActive)
        {
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, destroyNpcNum.Value, 0, 0);
        }
        base.StopEffects();
    }
}
