/// <summary>
/// Module contract that adds effects to vehicles and removes them, and answers whether a vehicle
/// has a given effect or a field-of-view change.
/// </summary>
public interface IVehicleEffectMgr : IModule
{
	IVehicleEffect AddVehicleEffect(NssVehicleEffectType effectType, IVehicle vehicle, float param1, float param2);
	bool IsVehicleChangeFov(IVehicle vehicle);
	bool IsVehicleInEffect(IVehicle v, NssVehicleEffectType effectType);
	void RemoveVehicleEffect(IVehicle vehicle, IVehicleEffect effect);
}
