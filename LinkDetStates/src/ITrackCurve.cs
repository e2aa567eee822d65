using UnityEngine;


/// <summary>
/// 曲线接口
/// </summary>
public interface ITrackCurve
{
    /// <summary>
    /// DEBUG绘制当前曲面
    /// </summary>
    void DebugDraw();

    /// <summary>
    /// 样条总长度
    /// </summary>
    float CurveLength { get; }

    /// <summary>
    /// 获取样条上的点,单位（米）
    /// </summary>
    /// <param name="sampleLen">采样长度，N米</param>
    /// <param name="pos">采样的坐标</param>
    void SampleCurvePoint(float sampleLen, ref Vector3 pos);

    /// <summary>
    /// 采样曲线上采样点的位置
    /// </summary>
    /// <param name="sampleLen">采样长度</param>
    /// <returns>采样到的世界坐标，采样失败返回zero</returns>
    Vector3 SampleCurvePoint(float sampleLen);

    /// <summary>
    /// 采样曲线上采样点的法线
    /// </summary>
    /// <param name="sampleLen">采样长度</param>
    /// <returns>采样到的世界坐标法线，采样失败返回zero</returns>
    Vector3 SampleCurveNormal(float sampleLen);


    /// <summary>
    /// 采样全部的曲线点
    /// </summary>
    Vector3[] GetCurveAllPoints();

}
