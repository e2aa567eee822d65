using UnityEngine;

/// <summary>
/// Res_cache模块的功能接口
/// </summary>
public interface ICacheResMgr : IModule
{
    /// <summary>
    /// 动态创建ResInstance
    /// </summary>
    /// <param name="path">第一访问一定路径，之后访问则使用预制体</param>
    /// <returns></returns>
    GameObject CreateInstance(string path);

    /// <summary>
    /// 根据预制体动态创建ResInstance
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    GameObject CreateInstance(GameObject prefab);

    /// <summary>
    /// 回收对应的 ResInstance
    /// </summary>
    /// <param name="instance"></param>
    /// <param name="delayTime">如果延时回收，使用该参数</param>
    /// <param name="bForceRecycle">强制马上回收</param>
    void RecycleInstance(GameObject instance, float delayTime = -1.0f, bool bForceRecycle = false);

    /// <summary>
    /// 预先加载资源
    /// </summary>
    /// <param name="path"></param>
    void PreAlloc(string path);

    /// <summary>
    /// This overload preloads from a prefab that is already loaded instead of from a path.
    /// </summary>
    void PreAlloc(GameObject prefab);
}
