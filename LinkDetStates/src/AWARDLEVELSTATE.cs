/// <summary>
/// 主要处理关卡奖励流程状态。
/// </summary>
public enum AWARDLEVELSTATE
{
    /// <summary>
    /// OutOfAwardLevel is value 0, so a default state means outside the award level.
    /// </summary>
    OutOfAwardLevel,
    /// <summary>
    /// 状态：进入奖励关卡关卡之前。
    /// </summary>
    PreEnterAwardLevel,
    /// <summary>
    /// 状态：进入奖励关卡关卡后游戏中。
    /// </summary>
    InAwardLevelScene,
    /// <summary>
    /// 状态：即将退出奖励关卡之前。
    /// </summary>
    PreExitAwardLevel
}
