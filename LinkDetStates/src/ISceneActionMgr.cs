using UnityEngine;

/// <summary>
/// 场景行为管理器
/// </summary>
public interface ISceneActionMgr : IModule
{
    /// <summary>
    /// 创建场景行为
    /// </summary>
    /// <param name="actionType">行为类型</param>
    /// <param name="actionparamG">行为数据对象</param>
    /// <returns>创建出来的行为,失败时返回null</returns>
    ISceneAction CreatActionByType(NssActionType actionType, GameObject actionparamG);

    /// <summary>
    /// 添加行为到Vehicle中
    /// </summary>
    /// <param name="racecar">车辆</param>
    /// <param name="action">行为</param>
    void AddAction(IVehicle racecar, ISceneAction action);

    
} 
