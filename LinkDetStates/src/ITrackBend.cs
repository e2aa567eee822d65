using UnityEngine;

/// <summary>
/// 弯道信息接口
/// </summary>
public interface ITrackBend
{
    /// <summary>
    /// The name serves as an identifier for the bend.
    /// </summary>
    string Name { get; } // 名字
    
    /// <summary>
    /// 获得弯道进入点的位置
    /// </summary>
    Vector3 EnterWorldPos { get; }
    /// <summary>
    /// 获得弯道离开点的位置
    /// </summary>
    Vector3 LeaveWorldPos { get; }
    /// <summary>
    /// 获得弯道进入点的方向
    /// </summary>
    Vector3 EnterWorldDir { get; }
    /// <summary>
    /// 获得弯道离开点的方向
    /// </summary>
    Vector3 LeaveWorldDir { get; }
    /// <summary>
    /// 获得弯道最佳离开点的方向
    /// </summary>
    Vector3 BestLeaveDir { get; }
    /// <summary>
    /// 获得弯道失败离开点的方向
    /// </summary>
    Vector3 FailLeaveDir { get; }
    /// <summary>
    /// 弯道进入点样条距离
    /// </summary>
    float EnterCurveDist { get; }
    /// <summary>
    /// 弯道离开点样条距离
    /// </summary>
    float LeaveCurveDist { get; }

    /// <summary>
    /// 弯道角度比率
    /// </summary>
    float BendRatio { get; }
    /// <summary>
    /// 弯道方向
    /// </summary>
    TrackBendDir BendDir { get; }
    /// <summary>
    /// 离开弯道到最佳位置的旋转
    /// </summary>
    Quaternion LeaveToBestRot { get; }
    /// <summary>
    /// 转弯系数
    /// </summary>
    float TurnCoef { get; }

    /// <summary>
    /// 判定是否位于弯道行走范围内
    /// </summary>
    /// <param name="trackDistance">赛道距离</param>
    /// <returns>完整的行走在弯道范围内返回true，否则返回false</returns>
    bool IsInBend(float trackDistance);
    /// <summary>
    /// The scale widens or narrows the bend range before the distance is tested against it.
    /// </summary>
    bool IsInBend(float trackDistance, float scale);

    /// <summary>
    /// 获取漂移消耗速度
    /// </summary>
    /// <param name="t">质量类型</param>
    /// <param name="dumpAcceleration">ref,消耗速度的值，加速度，正值</param>
    /// <param name="duration">ref,结束时间</param>
    /// <returns>当质量一致时返回true，否则返回false</returns>
    bool GetDriftDumpInfo(DriftQTELevelType t, ref float dumpAcceleration, ref float duration);

    /// <summary>
    /// 获取漂移加速度
    /// </summary>
    /// <param name="t">质量类型</param>
    /// <param name="boostAcceleration">ref,加速度，正值</param>
    /// <param name="duration">ref,边界结束时间</param>
    /// <returns>当质量一致时返回true，否则返回false</returns>
    bool GetDriftBoostInfo(DriftQTELevelType t, ref float boostAcceleration, ref float duration);

    /// <summary>
    /// These areas decide where a drift entry or exit is judged; AreaID and Weight distinguish the
    /// overlapping areas.
    /// </summary>
    ITrackBendArea[] DriftEnterAreas { get; }
    ITrackBendArea[] DriftLeaveAreas { get; }
}


/// <summary>
/// 曲线区域信息接口
/// </summary>
public interface ITrackBendArea
{
    /// <summary>
    /// 返回当前区域在样条线上的开始位置,这个位置上的样条线切线必须平行于车辆的中心线
    /// </summary>
    float BegTrackDistance { get; }

    /// <summary>
    /// 返回当前区域在样条线上的结束位置
    /// </summary>
    float EndTrackDistance { get; }

    /// <summary>
    /// 返回当前区域在WORLD坐标系的Box范围
    /// </summary>
    Vector3[] AreaBox { get; }

    /// <summary>
    /// The weight gives the relative importance of an area when a distance falls inside more than
    /// one area.
    /// </summary>
    int AreaID { get; }
    float Weight { get; }

    /// <summary>
    /// 判定QTE位置是否在区域内
    /// </summary>
    /// <param name="trackDistance"></param>
    /// <returns></returns>
    bool IsInArea(float trackDistance);
}
