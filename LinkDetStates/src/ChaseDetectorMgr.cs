/*
 * Builds one chase detector for each vehicle on the player and rival teams when the module starts,
 * then steps every detector each frame with that frame's delta time. All detectors live in one
 * list: Start creates it, Update walks it, Add and Remove edit it, GetChaseDetector searches it by
 * vehicle, and Release releases each entry and then empties it. Start has to run before any other
 * member, since it is what creates the list. The IModule members forward to the base-class
 * implementations.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChaseDetectorMgr : MonoBaseModule, IChaseDetectorMgr
{
    /// <summary>
    /// Owned list of the active detectors; it is null until Start runs.
    /// </summary>
    private List<IRaceCarChaseDetector> mChaseDetectorList;

    private IActorMgr mActorMgr;


    // Use this for initialization
    private void Start()
    {
        Logger.DebugLog("[ChaseDetectorMgr]Start");

        mChaseDetectorList = new List<IRaceCarChaseDetector>();


        mActorMgr = mGamePub.GetModule<IActorMgr>();
        //生成检测器
        for (int i = 0; i <= (int)ActorTeamType.Rival; ++i)
        {
            IActorTeam team = mActorMgr.GetActorTeam((ActorTeamType)i);
            for (int j = 0; j < team.GetActorCount(); j++)
            {
                IActor actor = team.GetActor(j);
                IVehicle carActor = actor.GetVehicle();
                SSRes.DrifRaceCarParams drifRaceCarParams = carActor.GetDataRes();
                if (i == (int)ActorTeamType.Player || i == (int)ActorTeamType.Rival)
                {
                    IRaceCarChaseDetector detector = CreatChaseDetector(carActor, drifRaceCarParams);
                    AddChaseDetector(detector);
                }

            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        float DeltaTime = UnityEngine.Time.deltaTime;
        // Frames with a near-zero delta return early, so detectors are never stepped with an empty
        // time step.
        if (DeltaTime <= 0.00001f)
            return;

        foreach (IRaceCarChaseDetector detector in mChaseDetectorList)
        {
            detector.UpdateCollisionDetect(DeltaTime);
        }
    }

    public void Release()
    {
        foreach (IRaceCarChaseDetector detector in mChaseDetectorList)
        {
            if (detector != null)
            {
                detector.Release();
            }
        }
        // Cleared after releasing, so a later Update finds no released detectors in the list.
        mChaseDetectorList.Clear();
    }

    IRaceCarChaseDetector CreatChaseDetector(IVehicle car, SSRes.DrifRaceCarParams param)
    {
        IRaceCarChaseDetector newDetector;
        newDetector = new RaceCarChaseDetector(car, param);
        return newDetector;
    }

    public void AddChaseDetector(IRaceCarChaseDetector detector)
    {
        mChaseDetectorList.Add(detector);
    }
    public void RemoveChaseDetector(IRaceCarChaseDetector detector)
    {
        mChaseDetectorList.Remove(detector);
    }

    /// <summary>
    /// Linear search that compares each detector's car by reference; returns the first match, or
    /// null when no detector wraps this vehicle.
    /// </summary>
    public IRaceCarChaseDetector GetChaseDetector(IVehicle car)
    {
        foreach (IRaceCarChaseDetector detector in mChaseDetectorList)
        {
            if (detector.GetMyCar() == car)
            {
                return detector;
            }
        }
        return null;
    }

    #region IModule
    void IModule.SetModuleName(string name)
    {
        this.SetModuleName(name);
    }

    string IModule.GetModuleName()
    {
        return this.GetModuleName();
    }

    void IModule.SetGamePub(IGamePub gamepub)
    {
        this.SetGamePub(gamepub);
    }

    IGamePub IModule.GetGamePub()
    {
        return this.GetGamePub();
    }
    #endregion

}
