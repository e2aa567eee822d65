/*
 * Behavior tree action that asks the vehicle's action manager to change lanes once, when the task
 * starts. OnStart copies the shared inputs into a lane-move parameter object and submits it.
 * OnUpdate then only reports Failure when no game parameters are bound, and Success otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/Car"), TaskDescription("变换车道节点，执行一次则车辆变换若干条车道")]
public class BTCarLaneMove : BTBaseAction {
	[Tooltip("相对变道方向")]
	public SharedCarSteerDir RelativeMoveDir;
	[Tooltip("变换车道数目")]
	public SharedInt MoveLaneNum;
	[Tooltip("移动的方式，相对还是绝对")]
	public SharedLaneMoveType LaneMoveType;
	[Tooltip("容错值，当在这个范围内的时候，就当切道成功,1.0就表示允许一个道宽的差错")]
	public SharedFloat ErrorRange;
	[Tooltip("是否要把方向盘打尽，用于躲避障碍")]
	public SharedBool ASAP;
	[Tooltip("让Action保持运行一段时间，这样导航就不受行为树更新频率优化的影响")]
	public SharedFloat Duration;
	
	/// <summary>
	/// Created lazily from the vehicle's action manager, reused across restarts of the task, and
	/// cleared in OnDestroy.
	/// </summary>
	private ILaneMoveActionParam mLaneMoveParam;

	public override void OnStart() {
		base.OnStart();
		if(mGBParams != null) {
			_FillParam();
			// The action is submitted only when mGBParams exists, so a task without it submits
			// nothing and fails in OnUpdate.
			mGBParams.mVehicle.ActionMgr.DoAction(mLaneMoveParam);
		}
	}

	public override TaskStatus OnUpdate() {
		if(mGBParams == null)
			return TaskStatus.Failure;
		return TaskStatus.Success;
	}


	private void _FillParam() {
		if(mLaneMoveParam == null) {
			mLaneMoveParam = mGBParams.mVehicle.ActionMgr.NewActionParam<ILaneMoveActionParam>();
		}
		// Every field is rewritten on each start, so changes to the shared variables between runs
		// apply on the next start.
		mLaneMoveParam.MoveLaneNum = MoveLaneNum.Value;
		mLaneMoveParam.RelativeSteerDir = RelativeMoveDir.Value;
		mLaneMoveParam.LaneMoveType = LaneMoveType.Value;
		mLaneMoveParam.ErrorRange = ErrorRange.Value;
		mLaneMoveParam.ASAP = ASAP.Value ;
		mLaneMoveParam.Duration = Duration.Value;
	}

	public override void OnDestroy() {
		base.OnDestroy();
		mLaneMoveParam = null;
	}
}
