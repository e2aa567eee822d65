/*
 * Drives drifting frame by frame: each update passes the shared enable flag to the drift
 * controller and, only while drift is enabled, the five assist values. A missing parameter set or
 * drift controller gives failure.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
///   <para>漂移节点，执行时即在当前帧进行漂移，不执行则在当前帧退出漂移</para>
/// </summary>
[TaskDescription("漂移节点，执行时即在当前帧进行漂移，不执行则在当前帧退出漂移")]
[TaskCategory("IxbeRaProject/Car")]
public class BTCarDrift : BTBaseAction {
    public SharedBool EnableDrift;
    // 漂移辅助参数
    public SharedFloat DriftInnerOffset;
    public SharedFloat DriftOffsetSpeed;
    public SharedFloat DriftOffsetSpeedLerpTime;
    public SharedFloat DriftDistanceOffset;
    public SharedFloat DriftCheat;

	public BTCarDrift() {

	}

    public override TaskStatus OnUpdate() {
        if (mGBParams == null) {
            return TaskStatus.Failure;
        }
        if(mGBParams.mDriftCtrl != null) {
            mGBParams.mDriftCtrl.DriftEnable(EnableDrift.Value);
            // When drift is off, no assist values are sent; only the disable call reaches the
            // controller on this tick.
            if(EnableDrift.Value) {
                mGBParams.mDriftCtrl.SetDriftAssistParam(
                    DriftInnerOffset.Value,
                    DriftOffsetSpeed.Value,
                    DriftOffsetSpeedLerpTime.Value,
                    DriftDistanceOffset.Value,
                    DriftCheat.Value);
            }
        }
        else {
            return TaskStatus.Failure;
        }
        
        return TaskStatus.Success;
    }


}
