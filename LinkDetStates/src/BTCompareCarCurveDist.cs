/*
 * Compares the vehicle's distance from GetDistanceWithRound against compareTo using the selected
 * operation, succeeding when the comparison holds; missing game parameters give Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("判断车辆行驶距离是否在轨迹线上的距离内或外，状态相同返回Success，不同返回Failure")]
[TaskCategory("ANssProject/Car")]
public class BTCompareCarCurveDist : BTBaseCondition
{
    [Tooltip("判断操作")]
    public Operation operation = Operation.LessThan;

    [Tooltip("轨迹线距离")]
    public SharedFloat compareTo;

    public override TaskStatus OnUpdate()
    {
        IVehicle vehicle = null;
        if (mGBParams == null)
        { 
            return TaskStatus.Failure;
        }

        vehicle = mGBParams.mVehicle;
        // Read again on every update, so the result follows changes in this value between updates.
        float val = vehicle.ACC.GetDistanceWithRound();
        float targ = compareTo.Value;

        // Example: val 120 and compareTo 100 give Failure for LessThan and Success for GreaterThan
        // or NotEqualTo.
        switch (operation)
        {
            case Operation.LessThan:
                return val < targ ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.LessThanOrEqualTo:
                return val <= targ ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.EqualTo:
                // Exact float equality, so a distance of 100.01 does not match 100.
                return val == targ ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.NotEqualTo:
                return val != targ ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.GreaterThanOrEqualTo:
                return val >= targ ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.GreaterThan:
                return val > targ ? TaskStatus.Success : TaskStatus.Failure;
        }
        // Reached only for an operation value outside the six named members.
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public enum Operation
    {
        LessThan,
        LessThanOrEqualTo,
        EqualTo,
        NotEqualTo,
        GreaterThanOrEqualTo,
        GreaterThan
    }
}
