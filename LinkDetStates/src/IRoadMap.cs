using UnityEngine;

/// <summary>
/// RoadMap
/// </summary>
public interface IRoadMap : IModule
{
    /// <summary>
    /// 获取当前地图LevelID
    /// </summary>
    /// <returns></returns>
    int GetCurLevelID();

    /// <summary>
    /// 获取曲线组对象
    /// </summary>
    /// <returns>存有曲线对象的TrackCurveGroup</returns>
    ITrackCurveGroup GetTrackCurveGroup();

    /// <summary>
    /// 获取赛道弯道组
    /// </summary>
    /// <returns></returns>
    ITrackBendGroup GetTrackBendGroup();

    /// <summary>
    /// 获取赛道道路信息
    /// </summary>
    /// <returns></returns>
    NssTrackLaneParams GetTrackLane();

    /// <summary>
    /// 获取模型对象
    /// </summary>
    /// <returns></returns>
    UnityEngine.Object GetTrackCurveObj();

    /// <summary>
    /// 添加场景刷新对象
    /// </summary>
    /// <param name="gameobject"></param>
    void AddScenceRefreshObject(ScenceRefreshObject gameobject);

    /// <summary>
    /// 刷新赛道上剩余圈数显示
    /// </summary>
    void RefreshRoundShow();

    /// <summary>
    /// 刷新赛道上剩余Countdown显示
    /// </summary>
    void RefreshSpecialWarnningShow();
} 
