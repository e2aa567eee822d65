/// <summary>
/// Values of config fields that the server rules depend on.
/// </summary>
public static class MyProtocol
{
    /// <summary>
    /// Car class (VehicleParam.chRate). Cars below RATE_POPULATION can still be upgraded.
    /// </summary>
    public static class RATE
    {
        public const int RATE_POPULATION = 2;
    }
}
