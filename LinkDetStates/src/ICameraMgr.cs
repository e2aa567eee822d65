using UnityEngine;


/// <summary>
/// 相机管理器
/// </summary>
public interface ICameraMgr : IModule
{
    /// <summary>
    /// 切换相机
    /// </summary>
    /// <param name="transitionParam"></param>
    void ChangeActiveCamera(NssTransitionCamParams transitionParam);

    /// <summary>
    /// 获取相机
    /// </summary>
    /// <returns></returns>
    GameObject GetCurActiveCamera();

    /// <summary>
    /// 游戏开始时使用开始动画展示的摄像机
    /// </summary>
    void ChangeToStartShowCamera();

    /// <summary>
    /// 游戏结束时使用开始动画展示的摄像机
    /// </summary>
    void ChangeToEndShowCamera();

    /// <summary>
    /// 切换自己玩家摄像机的角度和角色
    /// </summary>
    /// <param name="t">摄像机条件</param>
    void ChangeFollowCameraType(NssFollowVehicleType t);

    /// <summary>
    /// 自己车辆被摧毁之后转为固定镜头
    /// </summary>
    void ChangeToDestroyedShowCamera();
}
