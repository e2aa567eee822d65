/*
 * Behavior-tree condition that succeeds when two shared actor life-state values are equal and
 * fails otherwise. When mGBParams is null it fails without comparing.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/NPC")]
[TaskDescription("比较两个NPC状态的节点，状态相同返回Success，不同返回Failure")]
public class BTCompareNPCState : BTBaseCondition
{
    [Tooltip("NPC状态1")]
    public SharedActorLifeState variable;
    [Tooltip("NPC状态2")]
    public SharedActorLifeState compareTo;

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
