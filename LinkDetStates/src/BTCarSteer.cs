/*
 * Behavior tree action that steers the vehicle for the current update by splitting the signed
 * SteerValue into a direction and a magnitude.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("转向节点，执行时触发车辆在当前帧转向，不执行在当前帧不转向"), TaskCategory("ANssProject/Car")]
public class BTCarSteer : BTBaseAction {
	public SharedFloat SteerValue;
	
	public override TaskStatus OnUpdate() {
		if(mGBParams == null || mGBParams.mVehicle == null)
			return TaskStatus.Failure;

		// Negative means left; zero or positive means right. For example, -0.3 steers left by 0.3,
		// and 0 steers right by 0.
		VehicleSteerDir vehSteerDir = SteerValue.Value < 0 ? VehicleSteerDir.Left : VehicleSteerDir.Right;
		mGBParams.mVehicle.MotionCtrl.Steer(vehSteerDir, Mathf.Abs(SteerValue.Value));

		return TaskStatus.Success;
	}
	
	public override void OnDestroy() {
		base.OnDestroy();
	}
}
