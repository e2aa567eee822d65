/*
 * Holds a team of externally supplied actors whose vehicles are grouped under one parent
 * GameObject created by Init. Each Update advances every actor and counts those whose update
 * returned true. It then removes at most one dead actor, releasing it and destroying its vehicle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LargeNPCTeam : IActorTeam
{
    // Member Variables
    private IRoadMap mRoadMap = null;
    private IGamePub mGamePub = null;
    private IVehicleMgr mVehicleMgr = null;
    private GameObject mParantGO = null;
    private List<IActor> mActorLst = new List<IActor>();
    private int mActorUpdateCount = 0;

    public LargeNPCTeam()
    {
    }

    public void Release()
    {
    }

    public void Init(IGamePub gamepub, ActorTeamType type)
    {
        mGamePub = gamepub;

        mRoadMap = mGamePub.GetModule<IRoadMap>();
        mVehicleMgr = mGamePub.GetModule<IVehicleMgr>();

        mParantGO = new GameObject();
        mParantGO.name = "LargeNPCTeam";
    }

    public int GetActorCount()
    {
        return mActorLst.Count;
    }

    public IActor GetActor(int iIndex)
    {
        // Expects an index from zero to count minus one; List indexing throws otherwise.
        return mActorLst[iIndex];
    }

    public void Update(float deltaTime)
    {
        mActorUpdateCount = 0;
        foreach (IActor Actor in mActorLst)
        {
            if (Actor.Update(deltaTime))
                mActorUpdateCount++;
        }

        for (int i = 0; i < mActorLst.Count; ++i)
        {
            // 快死掉的車子不參與更新
            if (mActorLst[i].GetLifeState() == ActorLifeState.ActorStateDied)
            {
                // Stopping after one removal avoids walking the list after RemoveAt has shifted
                // it. Any other dead actors are removed on later frames.
                mActorLst[i].Release();
                mVehicleMgr.DestroyVehicle(mActorLst[i].GetVehicle());
                mActorLst.RemoveAt(i);
                break;
            }
        }
    }

    public int GetActorUpdateCount()
    {
        return mActorUpdateCount;
    }

    public void AddActor(IActor actor)
    {
        mActorLst.Add(actor);

        // Init must run first, because the vehicle is reparented under the team's parent object.
        actor.GetVehicle().GetRootGO().transform.parent = mParantGO.transform;
    }

    private IActor CreateLargeActor(int iVehicleID, RoadPosition Pos)
    {
        // Builds a large-NPC AI actor for the vehicle ID and places it at the given road position,
        // without adding it to the team.
        IActor LargeActor = new Actor();
        LargeActor.Init(mGamePub, iVehicleID, BTType.LargeNPCAI, 0, null);
        // 設定車子起始位置
        LargeActor.GetVehicle().MotionCtrl.ResetMotion(Pos);
        return LargeActor;
    }

    public bool ContainsActor(IActor pActor)
    {
        return mActorLst.Contains(pActor);
    }

    public bool ContainsVehicle(IVehicle pVehicle)
    {
        for (int i = 0; i < mActorLst.Count; i++)
        {
            IActor pActor = mActorLst[i];
            if (pActor.GetVehicle() == pVehicle)
                return true;
        }
        return false;
    }
}
