/// <summary>
/// 游戏内管理器接口
/// </summary>
public interface IInGameMgr : IModule
{
    /// <summary>
    /// 获取当前游戏内步骤
    /// </summary>
    InGameStep GetCurStep();

    /// <summary>
    /// 跳转当前游戏的到下一个状态
    /// </summary>
    /// <param name="NextStep">游戏的下一个状态</param>
    void EnterStep(InGameStep NextStep);
}

/// <summary>
/// 功能：指明IGridItem子模块需要实现的方法
/// </summary>
public interface IGridItem<T>
{
    /// <summary>
    /// 与数据绑定
    /// </summary>
    /// <param name="target">绑定的数据对象</param>
    void Init(T target);

    /// <summary>
    /// Reset clears the binding made by Init, so Init must be called again before Refresh.
    /// </summary>
    void Reset();

    /// <summary>
    /// 刷新数据
    /// </summary>
    void Refresh();
}
