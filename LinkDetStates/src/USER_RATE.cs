/// <summary>
/// Car rank as stored in VehicleParam.chRate (C lowest, S highest).
/// </summary>
public enum USER_RATE
{
    RATE_C = 0,
    RATE_B = 1,
    RATE_A = 2,
    RATE_S = 3,
}
