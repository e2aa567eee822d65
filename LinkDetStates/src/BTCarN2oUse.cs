/*
 * Behavior tree action that activates the vehicle's nitrous immediately and schedules a super
 * nitrous activation for later. The delay is the midpoint of the vehicle's super-nitrous window
 * plus a random offset, and the delayed call runs as a coroutine on the game singleton.
 */
using System;
using System.Collections;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/Car")]
[TaskDescription("氮气节点，使用氮气")]
public class BTCarN2oUse : BTBaseAction {

	public SharedFloat		fPerfectNo2LeftTime;
	public SharedFloat		fPerfectNo2RightTime;

	public override void OnDestroy() {
		base.OnDestroy ();
		if (ssGame.Instance)
		{
			ssGame.Instance.StopCoroutine("BTCarN2oUse_ActiveNo2");
		}
	}

	public override TaskStatus OnUpdate() {
		if(mGBParams == null)
			return TaskStatus.Failure;

		_ActiveNo2(false);
		
		float fTime = GetPerfectTime();
		// Example: a window of 1.0 to 2.0 gives 1.5, and an offset range of -0.2 to 0.2 yields a
		// delay between 1.3 and 1.7 seconds.
		fTime += UnityEngine.Random.Range(fPerfectNo2LeftTime.Value, fPerfectNo2RightTime.Value);

		if (ssGame.Instance != null)
		{
			ssGame.Instance.StartCoroutine(BTCarN2oUse_ActiveNo2(fTime, true));
		}

		return TaskStatus.Success;
	}

	/// <summary>
	/// Returns 0 when the manager, unit or parameters are missing, which leaves only the random
	/// offset as the delay.
	/// </summary>
	float GetPerfectTime()
	{
		IN2oMgr no2Mgr = mGBParams.mGamePub.GetModule<IN2oMgr>();
		if(no2Mgr != null) {
			IN2oUnit unit = no2Mgr.GetN2oUnit(mGBParams.mVehicle);
			if(unit != null) {
				VehicleNo2Param vehicleNo2Param = unit.GetNo2Param();
				if (vehicleNo2Param != null)
				{
					return (vehicleNo2Param.SuperNo2DeltaMinTime + vehicleNo2Param.SuperNo2DeltaMaxTime) / 2.0f;
				}
			}
		}

		return 0f;
	}

	public IEnumerator BTCarN2oUse_ActiveNo2(float fDelay, bool bSuper)
	{
		yield return new UnityEngine.WaitForSeconds(fDelay);
		_ActiveNo2(bSuper);
	}

	void _ActiveNo2(bool bSuper)
	{
		// This can run after a delay, so it rechecks that the module is still in the game state
		// before touching the vehicle.
		if (mGamePub != null && mGBParams != null && mGBParams.mGamePub != null &&
		    mGamePub.GetModuleState() == ModuleStateType.ModuleStateGame)
		{
			IN2oMgr no2Mgr = mGBParams.mGamePub.GetModule<IN2oMgr>();
			if(no2Mgr != null && mGBParams.mVehicle != null) {
				IN2oUnit unit = no2Mgr.GetN2oUnit(mGBParams.mVehicle);
				if(unit != null) {
					N2oInfo info = unit.GetN2oInfo();
					// Normal activation happens only from the initial state, and super activation
					// only from the active state, so a delayed super call does nothing unless
					// nitrous is still active.
					if(info.statu == N2oStatu.N2oInit && !bSuper){
						unit.ActiveN2o();
					}
					if (info.statu == N2oStatu.ActiveN2o && bSuper)
					{
						unit.ActiveSuperN2o();
					}
				}
			}
		}
	}
}
