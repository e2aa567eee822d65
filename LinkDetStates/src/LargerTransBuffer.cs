using UnityEngine;

/// <summary>
/// Giant form (after a friend relay, or from the giant item): the car grows by LargeScale, gets an
/// extra push, and traffic it touches is wrecked (the NPCs check this buffer). The first parameter
/// sets the push. The time spent giant is reported when it ends.
/// </summary>
public class LargerTransBuffer : BufferItem
{
    public float LargeScale = 1.5f;
    public float Acceleration = 10f;

    private Vector3 mOriginalScale = Vector3.one;
    private Transform mScaledTrans = null;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_LARGER_TRANS; }
    }

    public override void SetParam(params object[] param)
    {
        if (param == null)
        {
            return;
        }
        if (param.Length > 0 && param[0] is float)
        {
            Acceleration = (float)param[0];
        }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (!EnableEffect || Target == null)
        {
            return;
        }
        if (!wasActive && Target.meshObjTransform != null)
        {
            mScaledTrans = Target.meshObjTransform;
            mOriginalScale = mScaledTrans.localScale;
            mScaledTrans.localScale = mOriginalScale * LargeScale;
        }
        if (Target.Mass > 0f)
        {
            Target.AdditionAccel = Acceleration / Target.Mass * 1000;
        }
    }

    public override void StopEffects()
    {
        if (BActive && EnableEffect && Target != null)
        {
            Target.AdditionAccel = 0;
            if (mScaledTrans != null)
            {
                mScaledTrans.localScale = mOriginalScale;
                mScaledTrans = null;
            }
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, 0, 0, 0);
        }
        base.StopEffects();
    }
}
