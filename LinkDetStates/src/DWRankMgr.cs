/*
 * Keeps a live race ranking of every actor from two teams and shows a floating rank number over
 * each vehicle. Init gathers the actors and creates one hidden number object per slot. Update runs
 * each frame: it reorders the shared actor list in place and, if the order changed while racing or
 * during the end show, moves each number object onto the vehicle that now holds that rank. Rank
 * lookups read the same list, so rank n is list index n-1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DWRankMgr : IDWRankMgr
{
    private const int MAX_RANK_NUM = 10;
    private const string MY_TEAM_RANK_PREFAB_PATH = "DriftMode/Rank/Num";

    /// <summary>
    /// Holds the actors in rank order after each Update, with index 0 as first place. My-team
    /// actors come before enemy actors only until the first reorder.
    /// </summary>
    private List<IActor> mActorLst = new List<IActor>();
    /// <summary>
    /// Index k holds the number object for rank k+1. Positions match ranks only when every prefab
    /// in Init loaded and carried a DWRankNum.
    /// </summary>
    private List<DWRankNum> mRankNumList = new List<DWRankNum>();
    private IActorMgr _mActorMgr = null;
    private IInGameMgr _mInGameMgr = null;

    public DWRankMgr()
    {
    }    

    private IActorMgr mActorMgr
    {
        get
        {
            if( _mActorMgr == null)
            {
                _mActorMgr = GamePub.GetInstance().GetModule<IActorMgr>();
            }
            return _mActorMgr;
        }
    }

    private IInGameMgr mInGameMgr
    {
        get
        {
            if( _mInGameMgr == null )
            {
                _mInGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>();
            }
            return _mInGameMgr;
        }
    }

    #region NewVersion
    public void Init(IActorTeam MyTeam, IActorTeam EnemyTeam)
    {
        mActorLst.Clear();
        int MyNum = MyTeam.GetActorCount();
        for (int i = 0; i < MyNum; i++ )
        {
            mActorLst.Add(MyTeam.GetActor(i));
        }

        int EnemyNum = EnemyTeam.GetActorCount();
        for (int i = 0; i < EnemyNum; i++)
        {
            mActorLst.Add(EnemyTeam.GetActor(i));
        }

        for (int i = 0; i < mActorLst.Count; ++i)
        {
            IActor Actor = mActorLst[i];

            // Prefab names are numbered from 1, so slot 0 loads DriftMode/Rank/Num1 and slot 3
            // loads Num4.
            UnityEngine.Object RankNumPrefab = Resources.Load(MY_TEAM_RANK_PREFAB_PATH + (i + 1));
            if (RankNumPrefab != null)
            {
                GameObject Obj = UnityEngine.Object.Instantiate(RankNumPrefab) as GameObject;

                if (Obj != null)
                {
                    Obj.transform.parent = Actor.GetVehicle().GetRootGO().transform;
                    Obj.transform.localPosition = Vector3.zero;
                    Obj.transform.localRotation = Quaternion.identity;
                    // Negative x and z scale turns the number half a turn about the vertical axis.
                    // UpdateRankShow applies the same local transform when it reattaches a number.
                    Obj.transform.localScale = new Vector3(-1.0f, 1.0f, -1.0f);
                    Obj.SetActiveRecursively(false);

                    DWRankNum rankNum = Obj.GetComponent<DWRankNum>();

                    if (rankNum)
                    {
                        mRankNumList.Add(rankNum);
                    }
                }
            }
        }
    }
    public void Update(float deltaTime)
    {       
        bool bRankChanged = false;
        int  Num = mActorLst.Count;
        // Exchange sort: for each slot i, any later actor j that is ahead of actor i is swapped
        // into slot i. Finished actors count as ahead of everyone still racing, and a slot holding
        // a finished actor is skipped, so finishers stay in front in the order they reached it.
        for (int i = 0; i < Num; i++)
        {
            for (int j = i; j < Num; j++)
            {
                if (_IsFinishRace(mActorLst[i])) continue;              

                // Actor j is ahead of actor i when j has finished, or has more rounds, or has
                // equal rounds and more navigation turns, or equal both and a larger road
                // distance. Example: i at round 1 and j at round 2 swaps j into slot i. A slot
                // compared with itself never swaps, because every test is strict.
                if (_IsFinishRace(mActorLst[j])
                    || (mActorLst[i].GetVehicle().ECU.GetCurRoundCount()
                          < mActorLst[j].GetVehicle().ECU.GetCurRoundCount()
                          || (mActorLst[i].GetVehicle().ECU.GetCurRoundCount()
                              == mActorLst[j].GetVehicle().ECU.GetCurRoundCount()
                              && mActorLst[i].GetVehicle().ACC.GetCurrentAutoNaviTurnsNum()
                                  < mActorLst[j].GetVehicle().ACC.GetCurrentAutoNaviTurnsNum())
                           || (mActorLst[i].GetVehicle().ECU.GetCurRoundCount()
                                  == mActorLst[j].GetVehicle().ECU.GetCurRoundCount()
                              && mActorLst[i].GetVehicle().ACC.GetCurrentAutoNaviTurnsNum()
                                  == mActorLst[j].GetVehicle().ACC.GetCurrentAutoNaviTurnsNum()
                              && mActorLst[i].GetVehicle().ACC.GetRoadPosition().fDistance
                                  < mActorLst[j].GetVehicle().ACC.GetRoadPosition().fDistance)))
                {
                    IActor pTemp = mActorLst[i];
                    mActorLst[i] = mActorLst[j];
                    mActorLst[j] = pTemp;
                    bRankChanged = true;
                }                
            }
        }

        // Number objects move only when the order changed and the game is racing or in the end
        // show. Before that they stay hidden as Init left them.
        if( bRankChanged && mInGameMgr != null )
        {
            if( mInGameMgr.GetCurStep() == InGameStep.InRacing || mInGameMgr.GetCurStep() == InGameStep.EndedShow )
            {
                UpdateRankShow();
            }
        }
    }

    private bool _IsFinishRace( IActor pActor )
    {
        if (null != pActor)
        {
            return pActor.GetGameState() == ActorGameState.End;
        }
        return false;
    }

    public IActor GetActorByRank(int iRank)
    {
        // Ranks start at 1. A rank past the actor count returns null.
        if (iRank-1 < mActorLst.Count)
            return mActorLst[iRank-1];
        return null;
    }

    public int GetRankByActor(IActor pActor)
    {
        int iRank = 0;
        int Num = mActorLst.Count;
        for (iRank = 0; iRank < Num; iRank++ )
        {
            if (mActorLst[iRank] == pActor)
            {
                break;
            }
        }
        
        // Returns the index plus one. An actor not in the list gets count plus one, one past last
        // place.
        return iRank + 1;
    }


    public int GetActorNum()
    {
        return mActorLst.Count;
    }

    private DWRankNum GetRankItemByID(int id)
    {
        DWRankNum find = null;

        if (id < mRankNumList.Count)
        {
            find = mRankNumList[id];
        }

        return find;
    }

    private void UpdateRankShow()
    {        
        for (int i = 0; i < GetActorNum(); ++i)
        {
            IActor Actor = mActorLst[i];
            DWRankNum rankItem = GetRankItemByID(i);
            if (rankItem == null)
                continue;
            // Reattaching the number for rank i+1 to whichever vehicle now holds that rank makes
            // the numbers travel between cars as places change.
            rankItem.transform.parent = Actor.GetVehicle().GetRootGO().transform;
            rankItem.transform.localPosition = Vector3.zero;
            rankItem.transform.localRotation = Quaternion.identity;
            rankItem.transform.localScale = new Vector3(-1.0f, 1.0f, -1.0f);
            IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
            // The host vehicle keeps its number hidden. Every other vehicle shows its number,
            // coloured by whether the actor belongs to the mine team.
            if(vehicleMgr.IsHost(Actor.GetVehicle()))
            {
                if (rankItem.gameObject.active)
                {
                    rankItem.gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                if (!rankItem.gameObject.active)
                {
                    rankItem.gameObject.SetActiveRecursively(true);
                }
                rankItem.SetRankColor((mActorMgr.GetActorTeamType(mActorLst[i]) == ActorTeamType.TeamTypeMine));
            }          
        }
    }
    #endregion    
}
