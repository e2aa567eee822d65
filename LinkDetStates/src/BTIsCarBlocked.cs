/*
 * Behavior-tree condition that asks the vehicle's ACC whether something blocks the way ahead
 * within DetectDistance. It succeeds on a non-null result and copies that result's distance and
 * relative position into the shared outputs.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("探测车辆前方一段距离内是否有障碍物，有返回Success，无返回Failure")]
public class BTIsCarBlocked : BTBaseCondition
{
    [Tooltip("探测距离")]
    public SharedFloat DetectDistance;
    [Tooltip("用于存放障碍物距离")]
    public SharedFloat BlockDist;
    [Tooltip("用于存放障碍物相对于车辆的位置")]
    public SharedCarBlockPos BlockPos;

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            var result = mGBParams.mVehicle.ACC.IsBlockForward(DetectDistance.Value);
            if (result != null)
            {
                // Both outputs are optional. On Failure neither is written, so each keeps its
                // previous value.
                if (BlockDist != null)
                {
                    BlockDist.Value = result.BlockDist;
                }
                if (BlockPos != null)
                {
                    BlockPos.Value = result.BlockPos;
                }

                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
