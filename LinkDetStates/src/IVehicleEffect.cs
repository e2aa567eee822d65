/// <summary>
/// Contract for one vehicle effect: start, stop, per-frame update, a stopped check, its
/// NssVehicleEffectType and its parameters.
/// </summary>
public interface IVehicleEffect
{
	void Start();
	void Stop();
	void Update(float fDeltaTime);
	bool IsStop();
	NssVehicleEffectType GetEffectType();

	VehicleEffectParam GetVehicleEffectParam();
}
