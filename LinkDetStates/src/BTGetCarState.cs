/*
 * Copies the own vehicle's ECU state into a shared car-state variable. It fails when the params or
 * the output is missing.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取当前车辆状态节点")]
public class BTGetCarState : BTBaseAction
{
    [Tooltip("用于存放当前车辆状态")]
    public SharedCarState StateVar;

    public override void OnDestroy( )
    {
        base.OnDestroy( );
    }

    public override TaskStatus OnUpdate( )
    {
        if (null != mGBParams && null != StateVar)
        {
            // The vehicle and its ECU are assumed to exist once mGBParams is present.
            StateVar.Value = mGBParams.mVehicle.ECU.GetVehicleState( );

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
