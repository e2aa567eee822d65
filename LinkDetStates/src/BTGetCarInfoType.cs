/// <summary>
/// Which car BTGetCarInfo reads.
/// </summary>
public enum BTGetCarInfoType
{
    PlayerCar,
}
