/// <summary>
/// 游戏模块基础接口
/// </summary>
public interface IModule
{
    /// <summary>
    /// 释放模块
    /// </summary>
    void Release();

    /// <summary>
    /// 设置模块名称
    /// </summary>
    /// <param name="name"></param>
    void SetModuleName(string name);

    /// <summary>
    /// 获取模块名称
    /// </summary>
    /// <returns></returns>
    string GetModuleName();

    /// <summary>
    /// 设置所属的GamePub
    /// </summary>
    /// <param name="gamepub"></param>
    void SetGamePub(IGamePub gamepub);

    /// <summary>
    /// 获取所属的GamePub
    /// </summary>
    /// <returns></returns>
    IGamePub GetGamePub();
}
