/// <summary>
/// How an actor finished a drift race: the time since the race start (milliseconds) and the rank
/// it held when it crossed the line.
/// </summary>
public class dwFinishRaceData
{
    public uint FinishTime;
    public uint Rank;
}
