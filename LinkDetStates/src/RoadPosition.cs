/// <summary>
/// A place on the drift track: distance along the track curve and lane (channel).
/// </summary>
public class RoadPosition
{
    public float fDistance;
    public int iChannelID;

    public RoadPosition(float distance, int channel)
    {
        fDistance = distance;
        iChannelID = channel;
    }
}
