/// <summary>
/// Parameters of the create-NPC action of a scene event: which car, of which actor type, how far
/// ahead of the host it starts and in which lane channel.
/// </summary>
public class NssCreateLargeActorParams : NssActionParam
{
    public int iVehicleID;
    public ActorType iVehicleType;
    public float fInitDis;
    public uint iChannelID;
}
