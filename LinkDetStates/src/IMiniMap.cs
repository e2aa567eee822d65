/// <summary>
/// 小地图
/// </summary>
public interface IMiniMap : IModule
{
    /// <summary>
    /// This only toggles visibility and leaves the map's state alone.
    /// </summary>
    void SetVisible(bool v);
} 
