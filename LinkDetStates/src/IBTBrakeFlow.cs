using UnityEngine;

/// <summary>
/// 是否处于减速流程接口
/// </summary>
public interface IBTBrakeFlow
{
    /// <summary>
    /// 判断是否处于减速流程
    /// </summary>
    bool IsBrakeFlow { get; }
}
