/*
 * Behavior-tree action that writes StateVar's value into the actor's life state and succeeds. It
 * fails without changing anything when the context, its actor or StateVar is missing.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/NPC")]
[TaskDescription("设置当前NPC状态节点")]
public class BTSetNPCState : BTBaseAction
{
    [Tooltip("用于设置当前NPC状态")]
    public SharedActorLifeState StateVar;

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null && mGBParams.mActor != null && StateVar != null)
        {
            mGBParams.mActor.SetLifeState(StateVar.Value);
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
