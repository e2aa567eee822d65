/*
 * Fills the inherited car-info outputs from the player's own vehicle, which it gets from the
 * vehicle manager module that OnStart caches.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取玩家车辆的信息")]
public class BTGetPlayerCarInfo : BTGetCarInfo
{
    private IVehicleMgr mVehicleMgr = null;

    public override void OnDestroy()
    {
        base.OnDestroy();

        mVehicleMgr = null;
    }

    public override void OnStart()
    {
        base.OnStart();

        // OnStart must run before OnUpdate, which uses this manager without a null check.
        mVehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams == null)
        {
            return TaskStatus.Failure;
        }

        // Success is returned every time mGBParams exists, because nothing checks whether
        // GetMyVehicle found a vehicle.
        _FillCarInfo(mVehicleMgr.GetMyVehicle());
        
        return TaskStatus.Success;
    }
}
