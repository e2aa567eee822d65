/*
 * Builds and runs a team of racing actors from the match data held by dwNetWorkManager. Init
 * creates a parent GameObject, then adds one actor per server car entry with a computed start
 * position. The first Mine car is the player, and every other car uses BossNPCAI. Update ticks
 * every actor, counts how many reported an update, and removes dead actors together with their
 * vehicles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class ActorTeam : IActorTeam
{
    IGamePub mGamePub;
    //队伍类型
    ActorTeamType mTeamType;
    IVehicleMgr mVehicleMgr;
    //父对象
    GameObject mParentGO;
    //每一帧更新的次数
    private int mActorUpdateCount;

    //Actor列表
    List<IActor> mActorLst = new List<IActor>();

    public ActorTeam()
    {
    }

    //释放
    public void Release()
    {
        for (int i = 0; i < mActorLst.Count; ++i)
        {
            IActor pActor = mActorLst[i];
            pActor.Release();
        }
    }

    //初始化
    public void Init(IGamePub gamepub, ActorTeamType type)
    {
        mGamePub = gamepub;
        mTeamType = type;
        mVehicleMgr = mGamePub.GetModule<IVehicleMgr>();

        IRoadMap roadMap = mGamePub.GetModule<IRoadMap>();

        // The parent object is created even when server data is missing, so that case leaves an
        // empty team under an unnamed object.
        mParentGO = new GameObject();
        if (dwNetWorkManager.DriftGameDataParam != null)
        {

            switch (type)
            {
                case ActorTeamType.TeamTypeMine:
                    {
                        mParentGO.name = "MineTeam";

                        // The car count comes from the server. With 2 cars, the first coordinates
                        // are 18*(5-2+0)=54 and 18*(5-2+1)=72, all at -2.
                        int iMyCarNum = dwNetWorkManager.DriftGameDataParam.bMyCarNum;
                        //注意这个数据是从服务器来的。
                        for (int i = 0; i < iMyCarNum; ++i)
                        {
                            //根据数量设置起跑位置：
                            RoadPosition Pos = new RoadPosition((18f * (5 - iMyCarNum + i)), -2);

                            Protocol.DriCarBaseParam CarData = dwNetWorkManager.DriftGameDataParam.astMyCarParam[i].stDriCarBaseParam;
                            int iCurCarID = (int)CarData.dwDriftCarID;
                            uint AIFactorID = dwNetWorkManager.DriftGameDataParam.astMyCarParam[i].dwAIFactor;
                            // The player must come first because ActorMgr takes actor 0 of this
                            // team as the host.
                            if (i == 0)
                            {
                                //第一个肯定是主角数据：
                                AddActor(iCurCarID, CarData, BTType.Player, Pos, 0);
                            }
                            else
                            {
                                AddActor(iCurCarID, CarData, BTType.BossNPCAI, Pos, AIFactorID);
                            }
                        }
                    } break;
                // This branch handles every team type other than Mine, so all of them are named
                // EnemyTeam and use the rival car list.
                default:
                    {
                        mParentGO.name = "EnemyTeam";

                        int iRivalCarNum = dwNetWorkManager.DriftGameDataParam.bRivalCarNum;
                        //都是npc
                        for (int i = 0; i < iRivalCarNum; ++i)
                        {
                            // Rival cars are spaced 18 apart, counting down from the front with a
                            // half-step offset: i=0 gives 81, i=1 gives 63, all at 1.
                            RoadPosition Pos = new RoadPosition((18f * (5 - i - 1) + (18f * 0.5f)), 1);

                            Protocol.DriCarBaseParam CarData = dwNetWorkManager.DriftGameDataParam.astRivalCarParam[i].stDriCarBaseParam;
                            int iCurCarID = (int)CarData.dwDriftCarID;
                            uint AIFactorID = dwNetWorkManager.DriftGameDataParam.astRivalCarParam[i].dwAIFactor;
                            AddActor(iCurCarID, CarData, BTType.BossNPCAI, Pos, AIFactorID);
                        }
                    }
                    break;
            }
        }
        else
        {
            Logger.ErrorLog("dwNetWorkManager.DriftGameDataParam is null!");
        }
    }

    //添加Actor
    void AddActor(int iVehicleID, Protocol.DriCarBaseParam SeverCarData, BTType type, RoadPosition Pos, uint npcDiffcultCfgID)
    {
        IActor pActor = new Actor();
        pActor.Init(mGamePub, iVehicleID, type, npcDiffcultCfgID, SeverCarData);
        pActor.GetVehicle().MotionCtrl.ResetMotion(Pos);
        // The vehicle root is parented under the team object, which groups each team's cars in the
        // scene hierarchy.
        pActor.GetVehicle().GetRootGO().transform.parent = mParentGO.transform;
        mActorLst.Add(pActor);
    }

    //获得Actor数量
    public int GetActorCount()
    {
        return mActorLst.Count;
    }

    /// <summary>
    /// No bounds check is done here, so callers keep the index below GetActorCount.
    /// </summary>
    public IActor GetActor(int iIndex)
    {
        return mActorLst[iIndex];
    }

    public bool ContainsActor(IActor pActor)
    {
        return mActorLst.Contains(pActor);
    }

    public bool ContainsVehicle(IVehicle pVehicle)
    {
        for (int i = 0; i < mActorLst.Count; ++i)
        {
            IActor pActor = mActorLst[i];
            if (pActor.GetVehicle() == pVehicle)
            {
                return true;
            }
        }
        return false;
    }

    public void Update(float deltaTime)
    {
        // The counter is reset on each call, so it reflects only the latest frame.
        mActorUpdateCount = 0;
        foreach (IActor pActor in mActorLst)
        {
            bool bIsUpdate = pActor.Update(deltaTime);
            if (bIsUpdate)
            {
                mActorUpdateCount += 1;
            }
        }
        // At most one dead actor is removed per call; the break also stops the loop after RemoveAt
        // shifts later indices. Any other dead actors are removed on later frames.
        for (int i = 0; i < mActorLst.Count; ++i)
        {
            if (mActorLst[i].GetLifeState() == ActorLifeState.ActorStateDied)
            {
                // The actor is released first, then its vehicle is handed to the vehicle manager
                // for destruction, and only then is the entry dropped from the list.
                mActorLst[i].Release();
                mVehicleMgr.DestroyVehicle(mActorLst[i].GetVehicle());
                mActorLst.RemoveAt(i);
                break;
            }
        }
    }

    //获得每一帧Update的数量
    public int GetActorUpdateCount()
    {
        return mActorUpdateCount;
    }

}
