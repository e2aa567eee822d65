/// <summary>
/// 先关性检测器检测到车辆前方有碰撞风险，会返回有风险的碰撞盒信息(ACCBlockPos), 与此碰撞盒前进方向的距离(值为负表示碰撞盒走过了自己的车头指向, 否则, 值为正)
/// </summary>
public interface IACCBlockInfo
{
    /// <summary>
    /// A negative distance means the block has already passed the car's nose, and a positive one
    /// that it is still ahead.
    /// </summary>
    float BlockDist { get; }
    ACCBlockPos BlockPos { get; }
}
