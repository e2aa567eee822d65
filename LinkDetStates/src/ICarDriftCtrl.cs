/// <summary>
/// 车辆漂移控制
/// </summary>
public interface ICarDriftCtrl
{
    /// <summary>
    /// 开关漂移
    /// </summary>
    /// <param name="enable"></param>
    void DriftEnable(bool enable);

    /// <summary>
    /// 设置辅助漂移参数
    /// </summary>
    void SetDriftAssistParam(float innerDist, float speed, float speedLerpTime, float distOffset);
    /// <summary>
    /// This overload also passes the maximum speed scale, which the four-argument version leaves
    /// out.
    /// </summary>
    void SetDriftAssistParam(float innerDist, float speed, float speedLerpTime, float distOffset, float maxSpeedScale);
}
