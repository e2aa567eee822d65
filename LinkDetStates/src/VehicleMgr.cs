using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the drift cars: the car's prefab (CarPrefabPath + the car's configured path) from the
/// resource cache, its tuning row (DrifRaceCarParams, iIndex = car ID) with the server's values
/// laid over a copy of it, and the NssRaceCar on the current road map. Keeps the cars for lookups
/// and runs their late update.
/// </summary>
public class VehicleMgr : MonoBaseModule, IVehicleMgr
{
    public string CarPrefabPath = "DriftMode/Car/";

    private List<IVehicle> mVehicles = new List<IVehicle>();

    static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    public IVehicle CreateVehicleFromParams(int paramsID, Protocol.DriCarBaseParam SeverCarData, ActorType type)
    {
        IGamePub gamePub = GamePub.GetInstance();
        ICacheResMgr cacheMgr = gamePub.GetModule<ICacheResMgr>();
        IRoadMap roadMap = gamePub.GetModule<IRoadMap>();
        SSRes.DriftCarBase carBase = dwDriftCarCfg.GetDriftCarBase((uint)paramsID);
        if (cacheMgr == null || roadMap == null || carBase == null)
        {
            Logger.ErrorLog("[VehicleMgr] cannot create car " + paramsID);
            return null;
        }
        GameObject rootGO = cacheMgr.CreateInstance(CarPrefabPath + StringUtility.UTF8BytesToString(ref carBase.szPath));
        if (rootGO == null)
        {
            Logger.ErrorLog("[VehicleMgr] no prefab for car " + paramsID);
            return null;
        }
        NssRaceCarParams carParams = rootGO.GetComponentInChildren<NssRaceCarParams>();
        NssRaceCarAnimParams anims = rootGO.GetComponentInChildren<NssRaceCarAnimParams>();
        NssRaceCarEffectParams effects = rootGO.GetComponentInChildren<NssRaceCarEffectParams>();
        if (carParams == null || effects == null)
        {
            Logger.ErrorLog("[VehicleMgr] car prefab without params " + paramsID);
            cacheMgr.RecycleInstance(rootGO);
            return null;
        }

        SSRes.DrifRaceCarParams dataRes = FindCarData(gamePub, paramsID);
        dwNetWorkManager.CoverByServerData(SeverCarData, ref dataRes);

        NssRaceCar car = new NssRaceCar(carParams, rootGO, type);
        car.Initialize(roadMap, roadMap.GetTrackLane(), dataRes, anims, effects);
        mVehicles.Add(car);
        return car;
    }

    /// <summary>
    /// The tuning table is loaded on the first car. A copy of the car's tuning row, so the server
    /// values laid over it stay with this car; null when the table has no row for it (the car
    /// then keeps its prefab tuning).
    /// </summary>
    private static SSRes.DrifRaceCarParams FindCarData(IGamePub gamePub, int carID)
    {
        ITdrBinMgr tdrMgr = gamePub.GetModule<ITdrBinMgr>();
        if (tdrMgr == null)
        {
            return null;
        }
        if (tdrMgr.GetCount<SSRes.DrifRaceCarParams>() == 0)
        {
            tdrMgr.LoadConfig<SSRes.DrifRaceCarParams>(tdrMgr.GetTdrBinPath<SSRes.DrifRaceCarParams>());
        }
        List<SSRes.DrifRaceCarParams> rows = tdrMgr.GetList<SSRes.DrifRaceCarParams>();
        for (int i = 0; i < rows.Count; ++i)
        {
            if (rows[i] != null && rows[i].iIndex == carID)
            {
                return (SSRes.DrifRaceCarParams)sMemberwiseClone.Invoke(rows[i], null);
            }
        }
        return null;
    }

    /// <summary>
    /// The host car (the player's); before the host is marked, the first player car.
    /// </summary>
    public IVehicle GetMyVehicle()
    {
        IVehicle firstPlayer = null;
        for (int i = 0; i < mVehicles.Count; ++i)
        {
            if (mVehicles[i].IsHost)
            {
                return mVehicles[i];
            }
            if (firstPlayer == null && mVehicles[i].GetActorType() == ActorType.ActorTypePlayer)
            {
                firstPlayer = mVehicles[i];
            }
        }
        return firstPlayer;
    }

    public bool IsHost(IVehicle vhc)
    {
        return vhc != null && vhc.IsHost;
    }

    public int GetVehicleCount()
    {
        return mVehicles.Count;
    }

    public IVehicle GetVehicleByIndex(int index)
    {
        return (index >= 0 && index < mVehicles.Count) ? mVehicles[index] : null;
    }

    public IVehicle GetVehicleByGameObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        for (int i = 0; i < mVehicles.Count; ++i)
        {
            if (mVehicles[i].GetRootGO() == go)
            {
                return mVehicles[i];
            }
        }
        return null;
    }

    public IVehicle GetVehicleByModelObject(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        for (int i = 0; i < mVehicles.Count; ++i)
        {
            if (mVehicles[i].GetModelGO() == go)
            {
                return mVehicles[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The actor has released the car already; it only leaves the list here.
    /// </summary>
    public void DestroyVehicle(IVehicle vhc)
    {
        mVehicles.Remove(vhc);
    }

    void LateUpdate()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime <= 1e-05f)
        {
            return;
        }
        for (int i = 0; i < mVehicles.Count; ++i)
        {
            mVehicles[i].LateUpdate(deltaTime);
        }
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < mVehicles.Count; ++i)
        {
            mVehicles[i].OnDrawGizmos();
        }
    }

    public override void Release()
    {
        mVehicles.Clear();
    }
}
