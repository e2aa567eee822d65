/*
 * Behavior tree action that, when the task starts, submits a speed-down action with the shared
 * duration and deceleration to the vehicle's action manager, so one run slows the car for that
 * long. It also fetches the vehicle effect manager module. It does not override OnUpdate.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskDescription("减速节点，执行一次即触发一定时长的车辆减速"), TaskCategory("ANssProject/Car")]
public class BTCarSlowDown : BTBaseAction {
	[Tooltip("减速时间长度")]
	public SharedFloat SlowDownDuration;
	[Tooltip("减速时的反向加速度")]
	public SharedFloat Deceleration;

	private ISpeedDownActionParam mSpeedDownParam;
	private IVehicleEffectMgr mVehEffMgr;

	public override void OnStart() {
		base.OnStart();
		if(mGBParams != null) {
			_FillParam();
			mGBParams.mVehicle.ActionMgr.DoAction(mSpeedDownParam);
			mVehEffMgr = mGBParams.mGamePub.GetModule<IVehicleEffectMgr>();
		}
	}

	/// <summary>
	/// The parameter object is allocated once, then refilled from the shared variables on every
	/// start.
	/// </summary>
	private void _FillParam() {
		if(mSpeedDownParam == null) {
			mSpeedDownParam = mGBParams.mVehicle.ActionMgr.NewActionParam<ISpeedDownActionParam>();
		}
		mSpeedDownParam.Duration = SlowDownDuration.Value;
		mSpeedDownParam.Deceleration = Deceleration.Value;
	}

	public override void OnDestroy() {
		base.OnDestroy();
		mSpeedDownParam = null;
		mVehEffMgr = null;
	}
}
