/*
 * Behavior-tree condition that succeeds when two shared car-state values are equal and fails
 * otherwise. When mGBParams is null it fails without reading either shared variable.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("比较两个车辆状态的节点，状态相同返回Success，不同返回Failure")]
public class BTCompareCarState : BTBaseCondition 
{
    [Tooltip("车辆状态1")]
    public SharedCarState variable;
    [Tooltip("车辆状态2")]
    public SharedCarState compareTo;

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
