/*
 * Behavior tree action that applies a small boost effect to the vehicle once, when the task
 * starts, passing the shared acceleration and duration to the vehicle effect manager. OnUpdate
 * reports Success, or Failure if no game parameters are bound.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/*
 * 小喷逻辑
 * 喷射持续时间，速度改变量
 */

[TaskDescription("小喷节点，执行一次即触发一次小喷"), TaskCategory("ANssProject/Car")]
public class BTCarMiniBoost : BTBaseAction {
	public SharedFloat BoostDuration;
	public SharedFloat BoostAcceleration;

	private IVehicleEffectMgr mVehEffMgr;

	public override void OnStart() {
		base.OnStart();
		if (mGBParams == null)
			return;
		mVehEffMgr = mGBParams.mGamePub.GetModule<IVehicleEffectMgr>();
		// If the effect manager module is absent, no boost is applied.
		if (mVehEffMgr != null)
			mVehEffMgr.AddVehicleEffect(NssVehicleEffectType.BoostSmall, mGBParams.mVehicle, BoostAcceleration.Value, BoostDuration.Value);
	}

	public override TaskStatus OnUpdate() {
		if (mGBParams == null)
			return TaskStatus.Failure;
		return TaskStatus.Success;
	}

	public override void OnDestroy() {
		base.OnDestroy();
		mVehEffMgr = null;
	}
}
