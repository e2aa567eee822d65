/// <summary>
/// Handed to a drift's end callback: how the drift ended.
/// </summary>
public class VehicleDriftEndInfo
{
    public VehicleDriftEndType mEndType;
}
