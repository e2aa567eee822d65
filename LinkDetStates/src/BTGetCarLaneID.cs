/*
 * Stores the own vehicle's current lane, taken as the road position's channel ID, in a shared int.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取车辆当前车道ID节点")]
public class BTGetCarLaneID : BTBaseAction
{
    [Tooltip("用于存放当前车道ID")]
    public SharedInt LaneIDVar;

    public override TaskStatus OnUpdate()
    {
        // Only the params and output are checked; the vehicle and its ACC are assumed to exist.
        if (null != mGBParams && null != LaneIDVar)
        {
            LaneIDVar.Value = mGBParams.mVehicle.ACC.GetRoadPosition( ).iChannelID;

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
