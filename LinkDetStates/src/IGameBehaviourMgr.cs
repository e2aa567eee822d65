/// <summary>
/// 管理电脑车的表现。
/// </summary>
public interface IGameBehaviourMgr : IModule
{
    /// <param name="v"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    IGameBehaviour CreateVehicleBehaviour(IVehicle v, BTType type);
};
