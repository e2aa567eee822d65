/// <summary>
/// What a chase detector shows on the HUD (IRaceCarChaseDetector.GetChaseUIShowInfo).
/// </summary>
public class ChaseUIShowInfo
{
}
