using System;

/// <summary>
/// 漂移时，获取的level类型
/// </summary>
public enum DriftQTEStamp
{
    None = 0,

    /// <summary>
    /// 进入漂移
    /// </summary>
    Entering = 1,

    /// <summary>
    /// 正在漂移
    /// </summary>
    Drifting = 2,

    /// <summary>
    /// 漂移结束
    /// </summary>
    Leaveing = 3
}

/// <summary>
/// 先是在交互层先算出漂移等级，把结果传送给RaceModel。
/// 再是Model层算出结果，给View层。
/// </summary>
public enum DriftQTELevelType
{
    /// <summary>
    /// None is -1 so that Miss is 0 and the better grades follow in order up to Perfect at 3;
    /// Type_End is 4, the count of real grades.
    /// </summary>
    None = -1,
    Miss = 0,
    Nice = 1,
    Great = 2,
    Perfect = 3,
    Type_End
}

/// <summary>
/// 漂移分数
/// </summary>
public interface IDriftQTELevel
{
    /// <summary>
    /// 设置漂移等级(具体算法由子类完成)
    /// </summary>
    /// <param name="l">漂移等级 0.0f 表示最差 1.0f最好</param>
    void SetDriftLevel(float l);

    /// <summary>
    /// 设置漂移等级
    /// </summary>
    /// <param name="t">漂移类型</param>
    void SetDriftLevel(DriftQTELevelType t);

    /// <summary>
    /// 获取QTE的等级
    /// </summary>
    DriftQTELevelType Type { get; }

    /// <summary>
    /// 获取QTE的阶段
    /// </summary>
    DriftQTEStamp Stamp { get; }

    /// <summary>
    /// 已经完成的QTE的数量
    /// </summary>
    int ActiveCount { get; }

    /// <summary>
    /// 获取QTE
    /// </summary>
    IQTE QTE { get; }
} 
