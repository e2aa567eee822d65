/// <summary>
/// 附加转向行为参数
/// </summary>
public interface ICarAddSteerActionParam : IVehicleActionParam
{
    /// <summary>
    /// Write-only, like every member in this file: callers set values and only implementations can
    /// read them.
    /// </summary>
    float Time { set; }
    float AddSteerVal { set; }
}

/// <summary>
/// 定速巡航行为参数
/// </summary>
public interface ICruiseActionParam : IVehicleActionParam
{
    bool CruiseOn { set; }
    float CruiseSpeed { set; }
}

/// <summary>
/// 换道行为参数
/// </summary>
public interface ILaneMoveActionParam : IVehicleActionParam
{
    /// <summary>
    /// Six setters configure a lane move; none has a getter, so the caller must keep its own copy
    /// of any value it needs again.
    /// </summary>
    VehicleSteerDir RelativeSteerDir { set; }
    int MoveLaneNum { set; }
    VehicleLaneMoveType LaneMoveType { set; }
    float ErrorRange { set; }
    bool ASAP { set; }
    float Duration { set; }
}

/// <summary>
/// 减速行为参数
/// </summary>
public interface ISpeedDownActionParam : IVehicleActionParam
{
    float Duration { set; }
    float Deceleration { set; }
    /// <summary>
    /// An effect manager is passed in alongside the deceleration values, so the action is handed a
    /// reference to it.
    /// </summary>
    IVehicleEffectMgr EffMgr { set; }
}

/// <summary>
/// 加速行为参数
/// </summary>
public interface ISpeedUpActionParam : IVehicleActionParam
{
    float Acceleration { set; }
}

/// <summary>
/// 转向行为参数
/// </summary>
public interface ISteerActionParam : IVehicleActionParam
{
    VehicleSteerDir SteerDir { set; }
    float SteerVal { set; }
}
