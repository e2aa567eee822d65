/// <summary>
/// Contract for a vehicle's visuals: the chassis transform, named animations played with a speed,
/// blend time and mode, boost effects, race-car effects and collision effects.
/// </summary>
public interface IVehicleVisualCtrl
{
    UnityEngine.Transform  GetChassisTransform();
    /// <summary>
    /// Three overloads: the shortest takes only a name and speed, the next adds a play mode, and
    /// the longest adds a lerp time before the mode.
    /// </summary>
    void PlayAnimation(string name, float speed);
    void PlayAnimation(string name, float speed, NssVehicleAnimMode mode);
    void PlayAnimation(string name, float speed, float lerpTime, NssVehicleAnimMode mode);
    void StopAnimation(string name);
    string GetAnimationName(int index);
    void SetBoostEffect(N2oEffectType effectType, bool onoff);
    /// <summary>
    /// Same switch as the overload above, with an added duration argument.
    /// </summary>
    void SetBoostEffect(N2oEffectType effectType, bool onoff, float duration);
    int AnimationCount
    {
        get;
    }
    void InitN2oEffects();
    void AddRaceCarEffect(RaceCarEffectType effectType, float time);
    void PlayCollisionEffect(UnityEngine.Vector3 collisionPos, CollisionEffectType collisionType);
}
