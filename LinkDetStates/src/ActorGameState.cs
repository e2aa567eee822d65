/// <summary>
/// Ready is value 0, so a default state is Ready.
/// </summary>
public enum ActorGameState
{
    /// <summary>
    /// 该状态为初始状态，可展示出场动画。
    /// </summary>
    Ready,
    /// <summary>
    /// 玩家操作阶段.
    /// </summary>
    Racing,
    /// <summary>
    /// 结束阶段.
    /// </summary>
    End,
}
