/*
 * Owns the race's actor teams and decides when each racer has finished. Unity's Start builds one
 * team per ActorTeamType value in enum order, picks the main actor and starts the rank manager
 * over the first two teams. Each Update advances every team and the rank manager, then checks
 * finishing for the first two teams only. Finish data is sent to the statistics module, and the
 * player's finish moves the in-game flow to EndedShow. Teams must exist before Release or any team
 * lookup runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class ActorMgr : MonoBaseModule, IActorMgr
{
    private IInGameMgr _mInGameMgr;

    private IDataStatisticsMgr _mDataStatisticsMgr;

    private IGameBehaviourMgr _mGameBehaviourMgr;

    //队伍链表
    private List<IActorTeam> mTeamList = new List<IActorTeam>();

    /// <summary>
    /// Stays at its default until OnRacingBegin sets Racing; it becomes End only when the player
    /// finishes during the InRacing step.
    /// </summary>
    private ActorGameState m_CurGameState;
    //当前玩家
    private IActor mMyActor;
    //排名管理器
    private IDWRankMgr mRankMgr = new DWRankMgr();

    /// <summary>
    /// Fetched from the GamePub singleton on first use and then cached; the lookup repeats on each
    /// access while it is still null.
    /// </summary>
    IInGameMgr mInGameMgr
    {
        get
        {
            if (_mInGameMgr == null)
                _mInGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>();
            return _mInGameMgr;
        }
    }
    IDataStatisticsMgr mDataStatisticsMgr
    {
        get
        {
            if (_mDataStatisticsMgr == null)
                _mDataStatisticsMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
            return _mDataStatisticsMgr;
        }
    }

    IGameBehaviourMgr mGameBehaviourMgr
    {
        get
        {
            if (_mGameBehaviourMgr == null)
                _mGameBehaviourMgr = GamePub.GetInstance().GetModule<IGameBehaviourMgr>();
            return _mGameBehaviourMgr;
        }
    }

    //释放
    public void Release()
    {
        // Indexes every slot up to TeamTypeMax, so Start must already have created all teams.
        for (int i = 0; i < (int)ActorTeamType.TeamTypeMax; ++i)
        {
            IActorTeam pTeam = mTeamList[i];
            pTeam.Release();
        }
    }

    //开始
    void Start()
    {
        Logger.DebugLog("[ActorMgr]Start");
        //创建战斗队伍
        for (int i = 0; i < (int)ActorTeamType.TeamTypeMax; ++i)
        {
            IActorTeam pTeam = CreateTeam((ActorTeamType)i);
            mTeamList.Add(pTeam);
        }

        //固定获取队伍的第一个成员为主角
        mMyActor = GetActorTeam(ActorTeamType.TeamTypeMine).GetActor(0);
        mMyActor.GetVehicle().IsHost = true;
        //初始化排名管理器
        mRankMgr.Init(mTeamList[0], mTeamList[1]);
    }

    /// <summary> 根据队伍类型创建队伍 </summary>
    private IActorTeam CreateTeam(ActorTeamType t)
    {
        IActorTeam pTeam = null;
        // Any type not listed here yields null, and that null is still added to the list by Start.
        switch (t)
        {
            case ActorTeamType.TeamTypeMine:
                {
                    pTeam = new ActorTeam();
                    pTeam.Init(mGamePub, ActorTeamType.TeamTypeMine);
                }
                break;
            case ActorTeamType.TeamTypeEnemy:
                {
                    pTeam = new ActorTeam();
                    pTeam.Init(mGamePub, ActorTeamType.TeamTypeEnemy);
                }
                break;
            case ActorTeamType.TeamTypeBGNPC:
                {
                    pTeam = new NPCActorTeam();
                    pTeam.Init(mGamePub, ActorTeamType.TeamTypeBGNPC);
                }
                break;
            case ActorTeamType.TeamTypeLargeNPC:
                {
                    pTeam = new LargeNPCTeam();
                    pTeam.Init(mGamePub, ActorTeamType.TeamTypeLargeNPC);
                }
                break;
        }
        return pTeam;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        // Frames with 1e-05 s or less elapsed skip every update, including the finish checks.
        if (deltaTime <= 1e-05f)
        {
            return;
        }
        foreach (IActorTeam pTeam in mTeamList)
        {
            pTeam.Update(deltaTime);
        }
        mRankMgr.Update(deltaTime);

        // Runs after the team and rank updates, so ranks recorded at finish come from this frame's
        // ranking.
        _UpdateActorGameState();
    }


    public void OnRacingBegin()
    {
        m_CurGameState = ActorGameState.Racing;
        for (int i = 0; i < mTeamList.Count; ++i)
        {
            IActorTeam pTeam = mTeamList[i];
            for (int j = 0; j < pTeam.GetActorCount(); ++j)
            {
                IActor pActor = pTeam.GetActor(j);
                pActor.SetGameState(ActorGameState.Racing);
            }
        }
    }
    private void _UpdateActorGameState()
    {
        // Only the first two teams are checked, so actors in later teams never get the End state
        // from here.
        _CheckTeamListActorState(mTeamList[0]);

        _CheckTeamListActorState(mTeamList[1]);
    }

    private void _CheckTeamListActorState(IActorTeam Team)
    {
        int iTeamActorCount = Team.GetActorCount();
        for (int j = 0; j < iTeamActorCount; ++j)
        {
            IActor pActor = Team.GetActor(j);
            ActorGameState curState = pActor.GetGameState();

            if (curState == ActorGameState.Racing)
            {
                // The round counter must pass the total. For example, with 3 total rounds an actor
                // ends when its counter reads 4, not 3.
                bool bIsReachEnd = (pActor.GetVehicle().ECU.GetCurRoundCount() > mDataStatisticsMgr.GetTotalRoundNum());
                if (bIsReachEnd)
                {
                    pActor.SetGameState(ActorGameState.End);
                    dwFinishRaceData FinishInfo = new dwFinishRaceData();
                    FinishInfo.FinishTime = mDataStatisticsMgr.GetSinceRacingStartTime();
                    FinishInfo.Rank = (uint)mRankMgr.GetRankByActor(pActor);

                    mDataStatisticsMgr.FinishRace(pActor, FinishInfo);

                    // When an AI actor finishes, only its finish data is recorded. The player
                    // finishing during InRacing ends the race and switches to the EndedShow step.
                    if (pActor.GetActorType() == ActorType.ActorTypePlayer && mInGameMgr.GetCurStep() == InGameStep.InRacing)
                    {
                        m_CurGameState = ActorGameState.End;//已经结束

                        mInGameMgr.EnterStep(InGameStep.EndedShow);
                    }
                }
                else
                {
                    // Once EndedShow has begun, racers still on track are set to End without any
                    // finish data being recorded.
                    if (mInGameMgr.GetCurStep() == InGameStep.EndedShow)
                    {
                        pActor.SetGameState(ActorGameState.End);
                    }
                }

            }

        }
    }

    public ActorGameState GetCurrentGameState()
    {
        return m_CurGameState;
    }
     
    /// <summary> 获取主角 </summary>
    public IActor GetMyActor()
    {
        return mMyActor;
    }

    /// <summary> 每一帧更新的Actor数量</summary>
    public int GetActorUpdateCount()
    {
        int iCount = 0;
        foreach (IActorTeam pTeam in mTeamList)
        {
            iCount += pTeam.GetActorUpdateCount();
        }
        return iCount;
    }

    public IActorTeam GetActorTeam(ActorTeamType t)
    {
        int iTeamIndex = (int)t;
        // An index past the created teams returns null rather than throwing.
        if (iTeamIndex < mTeamList.Count)
        {
            return mTeamList[iTeamIndex];
        }
        return null;
    }

    public IDWRankMgr GetRankMgr()
    {
        return mRankMgr;
    }

    public ActorTeamType GetActorTeamType(IActor actor)
    {
        // Searches teams in enum order and returns the first team that holds the actor. If no team
        // holds it, the result is TeamTypeMax.
        ActorTeamType ret = ActorTeamType.TeamTypeMax;
        for (int i = 0; i < (int)ActorTeamType.TeamTypeMax; ++i)
        {
            IActorTeam pTeam = GetActorTeam((ActorTeamType)i);
            if (pTeam != null && pTeam.ContainsActor(actor))
            {
                ret = (ActorTeamType)i;
                break;
            }
        }
        return ret;
    }

    public IActor CreateLargeActor(int iVehicleID, RoadPosition Pos)
    {
        IActor pActor = new Actor();
        // Large NPCs get a zero AI factor and no server car data, unlike team cars built from
        // network data.
        pActor.Init(mGamePub, iVehicleID, BTType.LargeNPCAI, 0, null);

        pActor.GetVehicle().MotionCtrl.ResetMotion(Pos);

        // This cast holds because CreateTeam always builds a LargeNPCTeam for this slot.
        LargeNPCTeam pTeam = (LargeNPCTeam)GetActorTeam(ActorTeamType.TeamTypeLargeNPC);
        pTeam.AddActor(pActor);

        return pActor;
    }
}
