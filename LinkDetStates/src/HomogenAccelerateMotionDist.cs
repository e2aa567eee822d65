/// <summary>
/// Lane mover of the drift track motion control (uniformly accelerated motion over a distance).
/// </summary>
public class HomogenAccelerateMotionDist
{
}
