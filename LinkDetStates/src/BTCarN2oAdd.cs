/*
 * Behavior tree action that adds nitrous to the vehicle on each update. It returns Success even
 * when no nitrous manager or unit is found.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


[TaskDescription("氮气节点，添加氮气")]
[TaskCategory("ANssProject/Car")]
public class BTCarN2oAdd : BTBaseAction {
	[Tooltip("氮气数值，1就是满")]
	public SharedFloat N2oValue;

	public override TaskStatus OnUpdate() {
		if(mGBParams == null)
			return TaskStatus.Failure;
		IN2oMgr no2Mgr = mGBParams.mGamePub.GetModule<IN2oMgr>();
		if(no2Mgr != null) {
			IN2oUnit unit = no2Mgr.GetN2oUnit(mGBParams.mVehicle);
			if(unit != null) {
				// N2oValue is a fraction of capacity: with MaxN2o 100, a value of 0.5 adds 50.
				unit.AddN2o(N2oValue.Value * unit.GetN2oInfo().MaxN2o, N2oAddType.None);
			}
		}
		return TaskStatus.Success;
	}

	public override void OnDestroy () {
		base.OnDestroy();
	}
}
