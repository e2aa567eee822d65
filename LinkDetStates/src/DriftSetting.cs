/// <summary>
/// Drift race settings for this device: the performance config the scene sets (update distances
/// and ticks, effect distance, NPC share), and whether the drift effects are shown, which needs
/// the graphics quality at or above EffectMinQuality.
/// </summary>
public class DriftSetting : MonoBaseModule, IDriftSetting
{
    public SDriftSettingConfig Config = new SDriftSettingConfig();
    public ssGFXQuality.EQualityLevel EffectMinQuality = ssGFXQuality.EQualityLevel.QL_Medium;

    public bool ShowDriftEffect()
    {
        ssGFXQuality.EQualityLevel level = ssGFXQuality.Instance != null
            ? ssGFXQuality.Instance.CurrentLevel : ssGFXQuality.EQualityLevel.QL_Medium;
        return level >= EffectMinQuality;
    }

    public SDriftSettingConfig GetDriftSettingConfig()
    {
        return Config;
    }
}
