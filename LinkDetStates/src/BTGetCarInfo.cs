/*
 * Base action that copies a vehicle's curve distance, lateral offset, speed, state, current and
 * target lane and lap count into shared variables. OnUpdate chooses the vehicle by CarType and
 * then hands it to _FillCarInfo. Subclasses reuse _FillCarInfo with vehicles picked in other ways,
 * such as the follow target or the nearest car.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取车辆信息")]
public class BTGetCarInfo : BTBaseAction
{
    /// <summary>
    /// Selects which vehicle OnUpdate reads; only PlayerCar is handled in the switch below.
    /// </summary>
    [SerializeField]
    public BTGetCarInfoType CarType = BTGetCarInfoType.PlayerCar;

    [Tooltip("用于存放车辆在曲线上的形式距离")]
    public SharedFloat CarCurveDist;
    [Tooltip("用于存放车辆在曲线上的横向偏移")]
    public SharedFloat CarCurveOffset;
    [Tooltip("用于存放车辆在赛道上跑过的圈数")]
    public SharedInt CarTurnsNum;
    [Tooltip("用于存放车辆当前车道ID")]
    public SharedInt CarCurLaneID;
    [Tooltip("用于存放车辆目标车道ID")]
    public SharedInt CarTagLaneID;
    [Tooltip("用于存放车辆车速")]
    public SharedFloat CarSpeed;
    [Tooltip("用于存放车辆状态")]
    public SharedCarState CarState;

    public override TaskStatus OnUpdate()
    {
        // Any CarType other than PlayerCar leaves the switch without a match and the task returns
        // Failure.
        switch(CarType)
        {
            case BTGetCarInfoType.PlayerCar:
                if( mGBParams.mVehicle != null) 
                {
                    _FillCarInfo(mGBParams.mVehicle);
                    return TaskStatus.Success;
                }
                break;
        }

        return TaskStatus.Failure;
    }

    /// <summary>
    /// Writes all seven outputs with no null checks, so every shared variable must be assigned in
    /// the tree before this runs. The car itself must be non-null.
    /// </summary>
    protected void _FillCarInfo(IVehicle car)
    {
        CarCurveDist.Value = car.ACC.GetDistanceWithRound();
        CarCurveOffset.Value = car.ACC.GetCurrentAutoNaviCurveOffset();

        CarSpeed.Value = car.ECU.ReadVehicleMPS();
        CarState.Value = car.ECU.GetVehicleState();

        // The current lane comes from the road position's channel ID, while the target lane comes
        // from a separate ACC query.
        CarCurLaneID.Value = car.ACC.GetRoadPosition().iChannelID;
        CarTagLaneID.Value = car.ACC.GetTargetLaneOffsetIndex();

        CarTurnsNum.Value = car.ACC.GetCurrentAutoNaviTurnsNum();
    }
}
