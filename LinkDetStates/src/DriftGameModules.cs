using UnityEngine;

/// <summary>
/// The modules of a drift round, joined when the drift scene has loaded: every module the scene
/// does not already hold is added to one "DriftGameModules" object, in the order they depend on
/// each other (data and resources, road and cars, then the race, camera and views).
/// </summary>
public static class DriftGameModules
{
    public static void CreateMissing()
    {
        GameObject host = null;
        host = Add<ITdrBinMgr, TdrBinMgr>(host);
        host = Add<ICacheResMgr, CacheResMgr>(host);
        host = Add<IDriftSetting, DriftSetting>(host);
        host = Add<IRoadMap, RoadMap>(host);
        host = Add<ISceneActionMgr, SceneActionMgr>(host);
        host = Add<ISceneTriggerMgr, SceneTriggerMgr>(host);
        host = Add<IVehicleMgr, VehicleMgr>(host);
        host = Add<IVehicleEffectMgr, VehicleEffectMgr>(host);
        host = Add<IN2oMgr, N2oMgr>(host);
        host = Add<IGameBehaviourMgr, GameBehaviourMgr>(host);
        host = Add<IDataStatisticsMgr, DataStatisticsMgr>(host);
        host = Add<IDwInGameTutorialMgr, DwInGameTutorialMgr>(host);
        host = Add<IActorMgr, ActorMgr>(host);
        host = Add<IChaseDetectorMgr, ChaseDetectorMgr>(host);
        host = Add<IInputModule, InputModule>(host);
        host = Add<IInGameMgr, InGameMgr>(host);
        host = Add<ICameraMgr, CameraMgr>(host);
        host = Add<IViewInGameDrift, ViewInGameDrift>(host);
        Add<IViewGameEndDrift, ViewGameEndDrift>(host);
    }

    static GameObject Add<TModule, TImpl>(GameObject host) where TModule : IModule where TImpl : MonoBaseModule
    {
        if (GamePub.GetInstance().GetModule<TModule>() != null)
        {
            return host;
        }
        if (host == null)
        {
            host = new GameObject("DriftGameModules");
        }
        host.AddComponent<TImpl>();
        return host;
    }
}
