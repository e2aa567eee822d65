using UnityEngine;

/// <summary>
/// Item-race start nitro: the start QTE result picks the level, and the level the extra
/// acceleration given while the buffer runs.
/// </summary>
public class irStartNitroBuffer : irBaseSkillBuffer
{
    /// <summary>Extra acceleration per QTE result level.</summary>
    public float[] LevelAccel = new float[] { 0f, 4f, 8f, 12f };

    private float mAddtionalAccel = 0f;

    public float AddtionalAccel
    {
        get { return mAddtionalAccel; }
    }

    public override EBufferType Type
    {
        get { return EBufferType.EBT_IR_SKILL_START_NITRO; }
    }

    public void SetLevel(int level)
    {
        if (LevelAccel == null || LevelAccel.Length == 0)
        {
            mAddtionalAccel = 0f;
            return;
        }
        mAddtionalAccel = LevelAccel[Mathf.Clamp(level, 0, LevelAccel.Length - 1)];
        if (BActive && EnableEffect && Target != null)
        {
            Target.AdditionAccel = mAddtionalAccel;
        }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (EnableEffect && Target != null)
        {
            Target.AdditionAccel = mAddtionalAccel;
        }
    }

    public override void StopEffects()
    {
        if (BActive && EnableEffect && Target != null)
        {
            Target.AdditionAccel = 0f;
        }
        base.StopEffects();
    }
}
