/*
 * Task whose OnUpdate returns Failure on every tick and never writes StateVar.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/NPC")]
[TaskDescription("获取当前NPC状态节点")]
public class BTGetNPCState : BTBaseAction
{
    [Tooltip("用于存放当前NPC状态")]
    public SharedActorLifeState StateVar;

    public override void OnDestroy( )
    {
        base.OnDestroy( );
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Failure;
    }
}
