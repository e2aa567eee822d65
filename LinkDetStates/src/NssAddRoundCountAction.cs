/// <summary>
/// Start/finish line action: the car that crossed counts one more lap.
/// </summary>
public class NssAddRoundCountAction : NssSceneAction
{
    public override bool Init(NssActionType nType, NssActionParam actionParam)
    {
        return base.Init(nType, actionParam) && actionParam is NssAddRoundCountParams;
    }

    protected override bool OnStart()
    {
        if (mVehicle != null && mVehicle.ECU != null)
        {
            mVehicle.ECU.AddRoundCount();
        }
        return false;
    }
}
