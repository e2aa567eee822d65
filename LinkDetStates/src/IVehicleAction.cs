/// <summary>
/// Contract for one vehicle action, with a Start, per-frame Update and Terminate lifecycle;
/// FlushParam supplies the vehicle and its parameters, and IsRunning reports whether the action is
/// running.
/// </summary>
public interface IVehicleAction
{
	void Start();
	void Terminate();
    void FlushParam(IVehicle v, IVehicleActionParam p);
	void Update(float deltaTime);

	bool IsRunning { get; }
}
