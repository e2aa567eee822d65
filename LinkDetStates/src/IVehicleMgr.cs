/// <summary>
/// Module contract that creates vehicles from a params ID, server car data and actor type, finds
/// them by index, root GameObject or model GameObject, and destroys them.
/// </summary>
public interface IVehicleMgr : IModule
{
	IVehicle CreateVehicleFromParams(int paramsID, Protocol.DriCarBaseParam SeverCarData, ActorType type);
    IVehicle GetMyVehicle();
	bool IsHost(IVehicle vhc);

	int GetVehicleCount();
	IVehicle GetVehicleByIndex(int index);
	IVehicle GetVehicleByGameObject(UnityEngine.GameObject go);
	IVehicle GetVehicleByModelObject(UnityEngine.GameObject go);
	void DestroyVehicle(IVehicle vhc);
}
