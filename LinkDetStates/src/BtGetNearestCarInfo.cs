/*
 * Fills the inherited car-info outputs from the first vehicle in a CarRoundInfo list. That list is
 * rebuilt on each update around the own vehicle.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取离自己最近的车辆的信息")]
public class BtGetNearestCarInfo : BTGetCarInfo
{
    private IVehicleMgr mVehicleMgr = null;
    /// <summary>
    /// Kept between updates and given the current vehicle and manager again before each refresh.
    /// </summary>
    private CarRoundInfo mCarRInfo = new CarRoundInfo();

    public override void OnStart()
    {
        base.OnStart();

        mVehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams == null)
        {
            return TaskStatus.Failure;
        }

        mCarRInfo.Vehicle = mGBParams.mVehicle;
        mCarRInfo.VehMgr = mVehicleMgr;

        // Refreshes the list using the frame delta time before element 0 is read.
        mCarRInfo.UpdateRoundInfo(FrameDeltaTime);

        // An empty list makes the task fail instead of indexing past the end.
        if (mCarRInfo.CarSortbyDist.Count == 0)
        {
            return TaskStatus.Failure;
        }

        IVehicle tmpVehicle = mCarRInfo.CarSortbyDist [0];
        _FillCarInfo(tmpVehicle);
        
        return TaskStatus.Success;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        mVehicleMgr = null;
    }
}
