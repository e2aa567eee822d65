using UnityEngine;

/// <summary>
/// 赛车碰撞检测检测器
/// 检测器功能:
///     帮助车辆规避碰撞--流程如下
///     准备碰撞盒--碰撞盒内必须包含VehicleId和actor类型信息(由子车辆的UpdateAllBlock实现)
///            -->调用UpdateCollisionDetect进行碰撞检测
///            -->调用子类实现的Brake方法进行刹车/喷气等操作
///   1：通过车辆下部突出的长方体，对路上的车辆进行检测
///   2：如果路上存在正处于BrakeFlow·状态下的NPC车，并且根据速度条件，可能发生碰撞，那么发布碰撞信息给赛车，同时赛车要做出Brake和喷Oil规避
///   3：和碰撞时的表现及一些相对较小的刹车制动不同，先关性检测器中的刹车，指的是可以相应SuperOil，BigBoost等大幅的制动表现.
/// </summary>
public interface IRaceCarChaseDetector
{
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="racecar"></param>
    void Init(IVehicle racecar);

    /// <summary>
    /// 释放资源
    /// </summary>
    void Release();

    /// <summary>
    /// 重设先关性检测器
    /// (如果碰撞盒的预制体发生变化的话，或者象Tcar大小的车辆，暂时不进行先关性检测)
    /// </summary>
    void ResetDetector(GameObject collisionObject);

    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="deltaTime"></param>
    void UpdateCollisionDetect(float deltaTime);

    /// <summary>
    /// 获得赛车自身的引用
    /// </summary>
    /// <returns></returns>
    IVehicle GetMyCar();

    /// <summary>
    /// 获取检测器碰撞检测返回的提示信息
    /// </summary>
    /// <returns></returns>
    ChaseUIShowInfo GetChaseUIShowInfo();
} 
