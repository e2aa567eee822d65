/// <summary>
/// Parameters of a vehicle effect (IVehicleEffect.GetVehicleEffectParam).
/// </summary>
public class VehicleEffectParam
{
}
