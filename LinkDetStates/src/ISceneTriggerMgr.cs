using UnityEngine;
/// <summary>
/// 场景触发器管理器
/// </summary>
public interface ISceneTriggerMgr : IModule
{
    /// <summary>
    /// 创建触发器
    /// </summary>
    /// <param name="triggerType">触发器类型</param>
    /// <param name="condition">触发器条件</param>
    /// <param name="action">触发器行为</param>
    /// <param name="e">触发事件类型</param>
    /// <returns>创建出来的触发器，构造失败返回null</returns>
    ISceneTrigger CreatSceneTrigger(NssTriggerType triggerType, NssCondition condition, 
                                    ISceneAction action, NssEventType e);

    /// <summary>
    /// 移除触发器
    /// </summary>
    /// <param name="trigger"></param>
    /// <returns></returns>
    bool RemoveTrigger(NssTrigger trigger);

} 
