/*
 * Behavior tree action that submits a speed-up action with acceleration fixed at 1 on every
 * update, so the car accelerates only in frames where this task runs.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/Car"), TaskDescription("加速节点，执行时触发车辆在当前帧加速，不执行在当前帧不加速")]
public class BTCarSpeedUp : BTBaseAction {
	private ISpeedUpActionParam mSpeedUpParam;
	
	public override TaskStatus OnUpdate() {
		if(mGBParams == null)
			return TaskStatus.Failure;

		// Created on the first update, then reused on every later frame.
		if(mSpeedUpParam == null) {
			mSpeedUpParam = mGBParams.mVehicle.ActionMgr.NewActionParam<ISpeedUpActionParam>();
		}
		mSpeedUpParam.Acceleration = 1;
		mGBParams.mVehicle.ActionMgr.DoAction(mSpeedUpParam);

		return TaskStatus.Success;
	}
	
	public override void OnDestroy() {
		base.OnDestroy();
		mSpeedUpParam = null;
	}
}
