using UnityEngine;

/// <summary>
/// 转弯度数信息组
/// </summary>
public interface ITrackBendGroup
{
    /// <summary>
    /// 从对象初始化
    /// </summary>
    void InitFromObj(ITrackCurve curve, Object _paramObj);

    /// <summary>
    /// 从路径初始化
    /// </summary>
    void InitFromPath(ITrackCurve curve, string path);

    /// <summary>
    /// 获取弯道数量
    /// </summary>
    int BendCount { get; }

    /// <summary>
    /// 通过索引值获取弯道
    /// </summary>
    ITrackBend GetBend(int idx);

    /// <summary>
    /// 通过指定样条距离获取弯道
    /// </summary>
    ITrackBend FindBendFromCurveLen(float curveLen, ref int bendIndex);
    /// <summary>
    /// Pass the scale the same way as for IsInBend; bendIndex is read and updated by ref.
    /// </summary>
    ITrackBend FindBendFromCurveLen(float curveLen, float scale, ref int bendIndex);
} 
