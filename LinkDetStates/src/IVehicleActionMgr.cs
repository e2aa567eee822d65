/// <summary>
/// Contract for a per-vehicle action manager: it is bound to a vehicle with Init and updated each
/// frame, and callers start, refresh, stop and query actions through their parameter objects.
/// </summary>
public interface IVehicleActionMgr
{
	void Init(IVehicle vhc);
	void Update(float deltaTime);

	T NewActionParam<T>() where T : IVehicleActionParam;
	void DoAction(IVehicleActionParam param);
	void FlushActionParams(IVehicleActionParam param);
	void TerminateAction(IVehicleActionParam param);
	bool IsActionRunning(IVehicleActionParam param);
}
