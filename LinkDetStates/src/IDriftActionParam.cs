/// <summary>
/// The members are mostly setters, so callers push parameters in and Reset returns them to their
/// defaults.
/// </summary>
public interface IDriftActionParam : IVehicleActionParam
{
    /// <summary>
    /// 手刹
    /// 手刹可以随时触发、可以当作一个 trigger
    /// </summary>
    bool Handbrake { set; }

    VehicleSteerDir DriftDir { set; }

    VehicleSteerDir SteerDir { set; }

    /// <summary>
    /// 按下方向进行判断
    /// </summary>
    VehicleSteerDir DriftPressingDir { set; }

    /// <summary>
    /// 设置漂移最大力度倍率
    /// </summary>
    float DriftMaxSpeedScale { set; }

    /// <summary>
    /// 是否开启辅助漂移
    /// </summary>
    bool AssistDrift { set; }
    /// <summary>
    /// These assist values only come into play when AssistDrift is set.
    /// </summary>
    float AssistDriftDistInner { set; }
    float AssistDriftSpeed { set; }
    float AssistDriftSpeedLerpTime { set; }
    float AssistDriftCurveDistOffset { set; }

    VehicleDriftEndCallback EndCallback { set; }

    /// <summary>
    /// 记录上次按钮的值（因为漂移左右键是可以被其他动作改变的）
    /// </summary>
    VehicleSteerDir PreDriftDir { set; }

    void Reset();
};
