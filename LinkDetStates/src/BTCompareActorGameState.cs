/*
 * Succeeds when the two shared game states are equal, inverted when FlipResult is set; without
 * game parameters it fails whatever the flip setting, and mGBParams is only checked, not read.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/InGame")]
[TaskDescription("比较两个单局状态的节点，状态相同返回Success，不同返回Failure")]
public class BTCompareActorGameState : BTBaseCondition
{
    [Tooltip("单局状态1")]
    public SharedActorGameState variable;

    [Tooltip("单局状态2")]
    public SharedActorGameState compareTo;

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            bool result = variable.Value == compareTo.Value;
            return _FlipResult(result) ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

}
