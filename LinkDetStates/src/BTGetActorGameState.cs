/*
 * Copies the owning actor's current in-game state into a shared behavior-tree variable on each
 * update. It fails when the task parameters, the actor or the output variable is missing.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/InGame")]
[TaskDescription("获取当前单局状态节点")]
public class BTGetActorGameState : BTBaseAction
{
    [Tooltip("用于存放当前单局状态")]
    public SharedActorGameState StateVar;

    /// <summary>
    /// Filled in OnStart and cleared in OnDestroy; OnUpdate reads the state from the actor directly
    /// rather than through this module.
    /// </summary>
    private IInGameMgr mInGameMgr = null;


    public override void OnDestroy( )
    {
        base.OnDestroy( );
        mInGameMgr = null;
    }

    public override void OnStart( )
    {
        base.OnStart( );

        // OnStart has to run before this is set; it dereferences mGBParams without a null check,
        // unlike OnUpdate.
        mInGameMgr = mGBParams.mGamePub.GetModule<IInGameMgr>( );
    }

    public override TaskStatus OnUpdate()
    {
        // All three references must be present; otherwise the state variable is left unchanged and
        // the task fails.
        if (null != mGBParams && null != mGBParams.mActor && null != StateVar)
        {
            StateVar.Value = mGBParams.mActor.GetGameState( );
            
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
