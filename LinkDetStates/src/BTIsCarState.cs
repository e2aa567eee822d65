/*
 * Behavior-tree condition that compares the vehicle ECU's current state with TargetState,
 * optionally inverting the result. It returns Success when the final value is true.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("判断车辆是否出于TargetState状态中，是返回Success，否返回Failure")]
public class BTIsCarState : BTBaseCondition
{
    [Tooltip("用于比较的目标状态")]
    public SharedCarState TargetState;
    [Tooltip("比较结果是否取反")]
    public SharedBool InverseResult;
    public override TaskStatus OnUpdate()
    {
        // Without mGBParams the task fails regardless of InverseResult, so inversion never turns a
        // missing context into Success.
        if (mGBParams != null)
        {
            bool dwIsCurStateEqualTargetState = mGBParams.mVehicle.ECU.GetVehicleState() == TargetState.Value;
            if (InverseResult.Value)
            {
                dwIsCurStateEqualTargetState = !dwIsCurStateEqualTargetState;
            }

            return dwIsCurStateEqualTargetState ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
