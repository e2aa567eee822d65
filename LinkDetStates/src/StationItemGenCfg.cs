/// <summary>
/// Item generation of one station row: the NPC formation it places, where the next row goes
/// (player distance), how many rows were placed, and whether generation stopped.
/// </summary>
public class StationItemGenCfg
{
    public dfEnemyMobFormation dfFormation;
    public int PlayerPosForNextGen;
    public int CurIndex;
    public bool bStopGen;
}
