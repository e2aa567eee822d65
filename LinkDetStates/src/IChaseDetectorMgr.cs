/// <summary>
/// 先关性检测器 管理者类
/// </summary>
public interface IChaseDetectorMgr : IModule
{
    /// <summary>
    /// 获取车辆相应的检测器
    /// </summary>
    /// <param name="car">检测器所属车辆</param>
    IRaceCarChaseDetector GetChaseDetector(IVehicle car);

    /// <summary>
    /// 移除检测器
    /// </summary>
    /// <param name="detector"></param>
    void RemoveChaseDetector(IRaceCarChaseDetector detector);
}
