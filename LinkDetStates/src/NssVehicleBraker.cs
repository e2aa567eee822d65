/// <summary>
/// Base of the brakes of a drift car (NssRaceCarBrake does the braking from its inputs).
/// </summary>
public abstract class NssVehicleBraker
{
}
