using UnityEngine;

/// <summary>
/// Small nitro boost a near miss (combo) gives. The combo level (the ChaLevelType, Normal to
/// Perfect) picks the push and the flame effect; near misses close enough in time form a chain that
/// lengthens the boost and is scored as the player's CHA combo. The simple-effect setting shows only
/// the first flame whatever the level.
/// </summary>
public class MiniBoostBuffer : BufferItem
{
    const string SimpleEffectPrefsKey = "MiniBoostSimpleEffect";

    /// <summary>Acceleration per combo level (index = level - 1, the last entry serves higher levels).</summary>
    public float[] LevelAcceleration = new float[] { 6f, 8f, 10f, 12f };
    /// <summary>Extra seconds of boost per near miss already in the chain.</summary>
    public float ChainExtraLife = 0.2f;
    public float MaxChainExtraLife = 1.0f;

    static bool sSimpleEffect = false;

    public int ComboLevel = 0;
    /// <summary>When set, the boost leaves no cooldown behind (effects that allow back-to-back boosts).</summary>
    public bool DisableCoolDown = false;
    /// <summary>Near misses in the current chain.</summary>
    public int mComboChaCount = 0;
    /// <summary>Longest gap in seconds between two near misses of one chain.</summary>
    public float ComboChaMinInternal = 2.0f;

    float mLastChaTime = -1000f;
    float mSpeedBeforeBoost;

    /// <summary>Called when a game world starts: reads the simple-effect setting.</summary>
    public static void Init()
    {
        sSimpleEffect = PlayerPrefs.GetInt(SimpleEffectPrefsKey, 0) != 0;
    }

    public static void UseSimpleEffect(bool simple)
    {
        sSimpleEffect = simple;
        PlayerPrefs.SetInt(SimpleEffectPrefsKey, simple ? 1 : 0);
    }

    public override EBufferType Type
    {
        get { return EBufferType.EBT_MINIBOOST; }
    }

    int LevelIndex(int count)
    {
        return Mathf.Clamp(ComboLevel - 1, 0, count - 1);
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        // The buffer manager's silent pre-play at init is no near miss.
        if (!BufferMgrInitIng)
        {
            float now = Time.time;
            mComboChaCount = (now - mLastChaTime <= ComboChaMinInternal) ? mComboChaCount + 1 : 1;
            mLastChaTime = now;
            if (TheVehicle != null && TheVehicle == ssPlayerVehicle.Instance && ssScoreMgr.Instance != null)
            {
                ssScoreMgr.Instance.Combo = mComboChaCount;
                ssScoreMgr.Instance.AddScore(Protocol.ScoreType.CHA, TheVehicle.Velocity.z, eventPos, 0, mComboChaCount, false, true, (ChaLevelType)ComboLevel);
            }
        }

        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);

        BufferLife = BufferLife + Mathf.Min(MaxChainExtraLife, ChainExtraLife * (mComboChaCount - 1));

        if (EffectInsts != null)
        {
            int shown = sSimpleEffect ? 0 : LevelIndex(EffectInsts.Length);
            for (int i = 0; i < EffectInsts.Length; ++i)
            {
                if (EffectInsts[i] != null)
                {
                    EffectInsts[i].SetActiveRecursively(i == shown);
                }
            }
        }

        if (EnableEffect && Target != null)
        {
            if (!wasActive)
            {
                mSpeedBeforeBoost = Target.Velocity.z;
            }
            if (LevelAcceleration.Length > 0 && Target.Mass > 0f)
            {
                Target.AdditionAccel = LevelAcceleration[LevelIndex(LevelAcceleration.Length)] / Target.Mass * 1000;
            }
        }

        if (DisableCoolDown && ssBufferMgr.BufferCurCoolTime != null)
        {
            ssBufferMgr.BufferCurCoolTime[(int)Type].Value = 0f;
        }
    }

    public override void StopEffects()
    {
        if (BActive && EnableEffect && Target != null)
        {
            Target.AdditionAccel = 0;
            int gain = (int)((Target.Velocity.z - mSpeedBeforeBoost) * 1000);
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, gain, ComboLevel, mComboChaCount);
        }
        base.StopEffects();
    }

    protected override void ResetParam()
    {
        ComboLevel = 0;
    }
}
