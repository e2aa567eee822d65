using UnityEngine;

/// <summary>
/// Base of a drift car's visuals: chassis animations and the nitro, boost and collision effects.
/// </summary>
public abstract class NssVehicleBaseVisualCtrl : IVehicleVisualCtrl
{
    /// <summary>
    /// Node under the car root that carries the chassis.
    /// </summary>
    protected const string CHASSIS_SUBNODE_NAME = "Chassis";

    public void PlayAnimation(string name, float speed)
    {
        PlayAnimation(name, speed, 0f, NssVehicleAnimMode.Once);
    }

    public void PlayAnimation(string name, float speed, NssVehicleAnimMode mode)
    {
        PlayAnimation(name, speed, 0f, mode);
    }

    public abstract Transform GetChassisTransform();
    public abstract void SetBoostEffect(N2oEffectType effectType, bool onoff);
    public abstract void SetBoostEffect(N2oEffectType effectType, bool onoff, float duration);
    public abstract void PlayAnimation(string name, float speed, float lerpTime, NssVehicleAnimMode mode);
    public abstract void StopAnimation(string name);
    public abstract string GetAnimationName(int index);
    public abstract int AnimationCount { get; }
    public abstract void InitN2oEffects();
    public abstract void BackLightOnOff(bool on);
    public abstract void AddRaceCarEffect(RaceCarEffectType effectType, float time);
    public abstract void PlayCollisionEffect(Vector3 collisionPos, CollisionEffectType collisionType);
}
