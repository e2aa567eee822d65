using System.Collections.Generic;

/// <summary>
/// Creates the behaviour that drives each drift car: the behaviour tree of the car's BTType, from
/// the AI prefab configured for that type (BTPrefabPaths, indexed by BTType).
/// </summary>
public class GameBehaviourMgr : MonoBaseModule, IGameBehaviourMgr
{
    public string[] BTPrefabPaths = new string[0];

    private List<IGameBehaviour> mBehaviours = new List<IGameBehaviour>();

    public IGameBehaviour CreateVehicleBehaviour(IVehicle v, BTType type)
    {
        if (v == null)
        {
            return null;
        }
        int index = (int)type;
        string prefabPath = (BTPrefabPaths != null && index < BTPrefabPaths.Length) ? BTPrefabPaths[index] : string.Empty;
        DriftGameBehaviour behaviour = new DriftGameBehaviour();
        behaviour.Init(mGamePub != null ? mGamePub : GamePub.GetInstance(), prefabPath, v);
        mBehaviours.Add(behaviour);
        return behaviour;
    }

    public override void Release()
    {
        for (int i = 0; i < mBehaviours.Count; ++i)
        {
            mBehaviours[i].Release();
        }
        mBehaviours.Clear();
    }
}
