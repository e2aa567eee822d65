/// <summary>
/// What an actor's behaviour tree tasks work with: the actor, its car, the car's drift control
/// and the module registry.
/// </summary>
public class GameBehaviourParams
{
    public IActor mActor;
    public IVehicle mVehicle;
    public ICarDriftCtrl mDriftCtrl;
    public IGamePub mGamePub;
}
