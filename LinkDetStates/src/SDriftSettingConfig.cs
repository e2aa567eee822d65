/// <summary>
/// Performance settings of the drift race: how often far cars update, from how far effects are
/// shown, and the share of the NPC count kept alive.
/// </summary>
[System.Serializable]
public class SDriftSettingConfig
{
    /// <summary>
    /// Cars farther than this on the road update only every mVehicleUpdateTick seconds.
    /// </summary>
    public float mVehicleUpdateDis;
    public float mVehicleUpdateTick;
    /// <summary>
    /// Cars farther than this from the player show no effects.
    /// </summary>
    public float mVehicleEffectDis;
    public float mNpcCountParam = 1f;
}
