/*
 * Writes the own vehicle's travelled distance along the curve and its lateral offset into two
 * optional shared floats. Each output is filled only if it is assigned.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取车辆当前车辆在曲线上的移动距离和横向偏移值")]
public class BTGetCarCurvePos : BTBaseAction
{
    [Tooltip("用于存放当前车辆在曲线上的移动距离")]
    public SharedFloat CurveDist;
    [Tooltip("用于存放当前车辆在曲线上的横向偏移")]
    public SharedFloat CurveOffset;

    public override TaskStatus OnUpdate()
    {
        // The task succeeds whenever mGBParams exists, even if neither output is assigned and
        // nothing gets written.
        if (null != mGBParams)
        {
            if (null != CurveDist)
            {
                CurveDist.Value = mGBParams.mVehicle.ACC.GetDistanceWithRound();
            }

            if (null != CurveOffset)
            {
                CurveOffset.Value = mGBParams.mVehicle.ACC.GetCurrentAutoNaviCurveOffset();
            }
            
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
