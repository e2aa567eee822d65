/// <summary>
/// GameBehaviours正在接管Vehicle的思考逻辑。
/// Behaviour驱动自己的角色
/// </summary>
public interface IGameBehaviour
{
    void Release();

    string Name { get; }

    /// <param name="strAIPrefabName"></param>
    /// <param name="vhc"></param>
    void Init(IGamePub gamepub, string strAIPrefabName, IVehicle vhc);

    /// <summary>
    /// The Boolean result reports the status of this frame's update.
    /// </summary>
    bool Update(GameBehaviourParams _params, float deltaTime);
};
