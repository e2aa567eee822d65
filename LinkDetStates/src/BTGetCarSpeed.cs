/*
 * Writes the own vehicle's speed, taken as the magnitude of its linear velocity, into a shared
 * float.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取车辆当前车速节点")]
public class BTGetCarSpeed : BTBaseAction
{
    [Tooltip("用于存放当前车速")]
    public SharedFloat SpeedVar;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override TaskStatus OnUpdate()
    {
        if (null != mGBParams && null != SpeedVar)
        {
            // Taking the magnitude drops the direction, so the stored speed is never negative.
            SpeedVar.Value = mGBParams.mVehicle.ECU.ReadVehicleLinearVel( ).magnitude;
            
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
