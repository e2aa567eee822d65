/// <summary>
/// Scene NPC action: a large NPC car joins the race fInitDis ahead of the car that entered the
/// event volume, on the configured lane.
/// </summary>
public class NssCreateNpcAction : NssSceneAction
{
    public override bool Init(NssActionType nType, NssActionParam actionParam)
    {
        return base.Init(nType, actionParam) && actionParam is NssCreateLargeActorParams;
    }

    protected override bool OnStart()
    {
        IActorMgr actorMgr = GamePub.GetInstance().GetModule<IActorMgr>();
        if (actorMgr == null || mVehicle == null || mVehicle.ACC == null)
        {
            return false;
        }
        NssCreateLargeActorParams p = (NssCreateLargeActorParams)mParam;
        float distance = mVehicle.ACC.GetRoadPosition().fDistance + p.fInitDis;
        actorMgr.CreateLargeActor(p.iVehicleID, new RoadPosition(distance, (int)p.iChannelID));
        return false;
    }
}
