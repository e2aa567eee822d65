using UnityEngine;

/// <summary>
/// Hands the player's input (the input module's data of the frame) to the player's car while its
/// actor is racing, the player's operating phase: forward accelerates, reverse brakes, releasing
/// both cuts the power; the steering value steers, releasing it centres the car; a held drift button
/// drifts to its side through the car's drift control, steered by the left/right buttons.
/// </summary>
public class PlayerCarInput
{
    private readonly IGamePub mGamePub;

    public PlayerCarInput(IGamePub gamepub)
    {
        mGamePub = gamepub;
    }

    public void Apply(GameBehaviourParams p)
    {
        IInputModule input = mGamePub != null ? mGamePub.GetModule<IInputModule>() : null;
        VehicleCtrlInput data = input != null ? input.GetInputData() : null;
        if (data == null || p == null || p.mVehicle == null || (p.mActor != null && p.mActor.GetGameState() != ActorGameState.Racing))
        {
            return;
        }
        IVehicleMotionCtrl motion = p.mVehicle.MotionCtrl;
        if (data.mForwardVal > 0f)
        {
            motion.Accelerate(data.mForwardVal);
        }
        else if (data.mForwardVal < 0f)
        {
            motion.Decelerate(-data.mForwardVal);
        }
        else if (data.mLastFrameForwardVal != 0f)
        {
            motion.PowerCutoff();
        }
        if (data.mSteeringVal != 0f || data.mLastFremeSteeringVal != 0f)
        {
            motion.Steer(SideOf(data.mSteeringVal < 0f, data.mSteeringVal > 0f), Mathf.Abs(data.mSteeringVal));
        }
        CarDriftCtrl drift = p.mDriftCtrl as CarDriftCtrl;
        VehicleSteerDir press = SideOf(data.mLDriftButton, data.mRDriftButton);
        if (drift != null && (press != VehicleSteerDir.None || drift.IsDrifting))
        {
            drift.Drift(press != VehicleSteerDir.None, press, SideOf(data.mLButton, data.mRButton));
        }
    }

    static VehicleSteerDir SideOf(bool left, bool right)
    {
        return left ? VehicleSteerDir.SteerLeft : right ? VehicleSteerDir.SteerRight : VehicleSteerDir.None;
    }
}
