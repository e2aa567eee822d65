
/// <summary>
/// QTE管理器
/// </summary>
public interface IQTEMgr : IModule
{
    /// <summary>
    /// 获取已激活的QTE
    /// </summary>
    IQTE[] ActivedQTEs { get; }

    /// <summary>
    /// 获取当前的漂移QTE
    /// </summary>
    IDriftQTELevel GetCurrentDriftQTELevel();

    /// <summary>
    /// 从路径中加载QTE
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="map">RoadMap</param>
    /// <param name="vm">车辆管理器</param>
    /// <returns>加载正确，返回true，否则返回false</returns>
    bool LoadQTEFromPath(string path, IRoadMap map, IVehicleMgr vm);
} 
