/// <summary>
/// Entry of the live NPC list: the NPC car and the index of the track tile it was placed on.
/// </summary>
public class SortNPC
{
    public ssNPCVehicle npc;
    public int tileIndex;

    public SortNPC(ssNPCVehicle npc)
    {
        this.npc = npc;
    }
}
