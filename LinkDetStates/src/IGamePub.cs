using UnityEngine;


/// <summary>
/// 游戏逻辑管理器，用于连接游戏中的各个子模块
/// </summary>
public interface IGamePub
{
    /// <summary>
    /// 释放全部模块
    /// </summary>
    void Release();

    /// <summary>
    /// 初始化模块
    /// </summary>
    /// <param name="t">模块枚举值</param>
    void InitModule(ModuleStateType t);

    /// <summary>
    /// 释放模块
    /// </summary>
    /// <param name="t">模块枚举值</param>
    void DeInitModule(ModuleStateType t);

    /// <summary>
    /// 获得当前初始化的状态列表
    /// </summary>
    /// <returns></returns>
    ModuleStateType GetModuleState();

    /// <summary>
    /// 获取注册在GamePub中的逻辑管理器
    /// </summary>
    /// <typeparam name="T">模块类型</typeparam>
    /// <returns>对应的逻辑管理器</returns>
    T GetModule<T>() where T : IModule;


    /// <summary>
    /// 向全部模块发送全局消息
    /// </summary>
    /// <param name="e"></param>
    void SendGlobalEvent(EventParam e);

    /// <summary>
    /// 模块注册全局事件
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="dlg"></param>
    /// <returns></returns>
    bool RegisterEventListener(NssEventType eType, EventDelegate dlg);
    /// <summary>
    /// 模块反注册全局事件
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="dlg"></param>
    /// <returns></returns>
    bool UnRegisterEventListener(NssEventType eType, EventDelegate dlg);
}
