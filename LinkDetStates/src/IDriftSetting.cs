/// <summary>
/// 漂移设置
/// </summary>
public interface IDriftSetting : IModule
{
    /// <summary>
    /// 是否显示巧漂移的特效
    /// </summary>
    /// <returns></returns>
    bool ShowDriftEffect();

    /// <summary>
    /// 获得巧漂移的全部设置数据
    /// </summary>
    /// <returns></returns>
    SDriftSettingConfig GetDriftSettingConfig();
} 
