/*
 * Each update applies full brake (1) or releases it (0) according to the shared Break flag, and
 * fails when no vehicle parameters are cached.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
/// <summary>
///   <para>刹车</para>
/// </summary>
[TaskCategory("IxbeRaProject/Car"),TaskDescription("刹车")]
public class BTCarBreak : BTBaseAction {
    public SharedBool Break;

	public BTCarBreak() {

	}

    public override void OnDestroy() {
        base.OnDestroy();
        
    }

    public override void OnStart() {
        base.OnStart();
    }

    public override TaskStatus OnUpdate() {
        if(mGBParams == null || mGBParams.mVehicle == null) {
            return TaskStatus.Failure;
        }
        // The brake is set on every tick, so a false flag actively releases it rather than leaving
        // it as it was.
        if(Break.Value) {
            mGBParams.mVehicle.MotionCtrl.Brake(1);
        }
        else {
            mGBParams.mVehicle.MotionCtrl.Brake(0);
        }
        
        return TaskStatus.Success;
    }

}
