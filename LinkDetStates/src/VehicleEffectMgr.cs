using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the timed speed effects of the drift cars. A car holds one effect per type: adding the
/// same type again restarts it with the new values. Finished effects are dropped each frame.
/// </summary>
public class VehicleEffectMgr : MonoBaseModule, IVehicleEffectMgr
{
    private List<IVehicleEffect> mEffects = new List<IVehicleEffect>();
    /// <summary>
    /// Every effect in mEffects has an owner entry here, so the indexer lookups below never miss.
    /// </summary>
    private Dictionary<IVehicleEffect, IVehicle> mOwners = new Dictionary<IVehicleEffect, IVehicle>();

    public IVehicleEffect AddVehicleEffect(NssVehicleEffectType effectType, IVehicle vehicle, float param1, float param2)
    {
        // Only types strictly between None and Max are valid; otherwise, or with no car, nothing
        // is added.
        if (vehicle == null || effectType <= NssVehicleEffectType.None || effectType >= NssVehicleEffectType.Max)
        {
            return null;
        }
        IVehicleEffect old = FindEffect(vehicle, effectType);
        if (old != null)
        {
            // The old effect is stopped and removed first, keeping one effect per type and car.
            RemoveVehicleEffect(vehicle, old);
        }
        NssVehicleEffect effect = new NssVehicleEffect(effectType, vehicle, param1, param2);
        mEffects.Add(effect);
        mOwners[effect] = vehicle;
        effect.Start();
        return effect;
    }

    /// <summary>
    /// The view widens while the car is under any N2O or boost effect.
    /// </summary>
    public bool IsVehicleChangeFov(IVehicle vehicle)
    {
        for (int i = 0; i < mEffects.Count; ++i)
        {
            IVehicleEffect effect = mEffects[i];
            // Stopped effects still in the list until the next Update do not count. Decelerate
            // never widens the view.
            if (!effect.IsStop() && mOwners[effect] == vehicle && effect.GetEffectType() != NssVehicleEffectType.Decelerate)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsVehicleInEffect(IVehicle v, NssVehicleEffectType effectType)
    {
        IVehicleEffect effect = FindEffect(v, effectType);
        return effect != null && !effect.IsStop();
    }

    public void RemoveVehicleEffect(IVehicle vehicle, IVehicleEffect effect)
    {
        IVehicle owner;
        // Only the owning car can remove an effect; an unknown effect or another car is ignored.
        if (effect == null || !mOwners.TryGetValue(effect, out owner) || owner != vehicle)
        {
            return;
        }
        effect.Stop();
        mEffects.Remove(effect);
        mOwners.Remove(effect);
    }

    private IVehicleEffect FindEffect(IVehicle vehicle, NssVehicleEffectType effectType)
    {
        for (int i = 0; i < mEffects.Count; ++i)
        {
            if (mEffects[i].GetEffectType() == effectType && mOwners[mEffects[i]] == vehicle)
            {
                return mEffects[i];
            }
        }
        return null;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        // Walks backwards so RemoveAt does not skip the following effect.
        for (int i = mEffects.Count - 1; i >= 0; --i)
        {
            IVehicleEffect effect = mEffects[i];
            effect.Update(deltaTime);
            if (effect.IsStop())
            {
                mEffects.RemoveAt(i);
                mOwners.Remove(effect);
            }
        }
    }

    public override void Release()
    {
        for (int i = 0; i < mEffects.Count; ++i)
        {
            mEffects[i].Stop();
        }
        mEffects.Clear();
        mOwners.Clear();
    }
}
