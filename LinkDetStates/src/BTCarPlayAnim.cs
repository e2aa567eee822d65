/*
 * Behavior tree action that plays a named animation on the vehicle's visual controller in the
 * shared mode, passing 1.0 as the second argument. It returns Failure when parameters or the
 * vehicle are missing, and Success otherwise.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/Car")]
[TaskDescription("播放npc车的动画")]
public class BTCarPlayAnim : BTBaseAction
{
	[Tooltip("The name of the animation")]
	public SharedString animationName;
	public SharedVehicleAnimMode animMode;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void OnStart()
    {
        base.OnStart();
    }
    public override TaskStatus OnUpdate()
    {
        if (mGBParams == null || mGBParams.mVehicle == null)
            return TaskStatus.Failure;

        // Logs on each update, because the animation is requested again every time the task runs.
        Logger.DebugLog("BTCarPlayAnim:" + animationName.Value + " " + animMode.Value);
        mGBParams.mVehicle.VisualCtrl.PlayAnimation(animationName.Value, 1.0f, animMode.Value);

        return TaskStatus.Success;
    }
}
