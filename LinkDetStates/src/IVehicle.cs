/// <summary>
/// Contract for one vehicle, exposing its motion, visual, ECU, ACC and action-manager parts,
/// together with per-frame update, late update, gizmo drawing and release.
/// </summary>
public interface IVehicle
{
	void Release();
	bool Update(float deltaTime);
	void LateUpdate(float deltaTime);
	void OnDrawGizmos();

	IVehicleMotionCtrl MotionCtrl { get; }
    IVehicleVisualCtrl VisualCtrl { get; }
    IVehicleECU ECU { get; }
    IVehicleACC ACC { get; }

	UnityEngine.GameObject GetRootGO();
	IVehicleActionMgr ActionMgr { get; }

	/// <summary>
	/// Takes a string message and an untyped parameter and returns object, so callers must cast the
	/// result.
	/// </summary>
	object Exec(string msg, object param);

	SSRes.DrifRaceCarParams GetDataRes();

	ActorType GetActorType();

	UnityEngine.GameObject GetModelGO();

	bool IsHost { get; set; }
}
