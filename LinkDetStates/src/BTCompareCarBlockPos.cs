/*
 * Succeeds when the two shared block positions compare equal with ==, and fails otherwise or when
 * no game parameters were found at start.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("比较两个障碍物位置的节点，位置相同返回Success，位置返回Failure")]
[TaskCategory("ANssProject/Car")]
public class BTCompareCarBlockPos : BTBaseCondition
{
    [Tooltip("障碍物位置1")]
    public SharedCarBlockPos variable;

    [Tooltip("障碍物位置2")]
    public SharedCarBlockPos compareTo;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            // mGBParams serves only as a guard here; its contents are not read.
            return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }

}
