/// <summary>
/// Base of a drift car's engine: gives the power of its current state.
/// </summary>
public abstract class NssVehicleEngine
{
    public enum State
    {
        Idle,
        Forward,
    }

    public abstract float GetPowerOutput();
}
