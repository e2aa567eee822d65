/*
 * Spawns and retires background NPC cars around the local player during a race. Init reads the
 * track zone list for the network formation ID and primes the first zone. Each Update runs the
 * generator, then updates all NPC actors, then removes at most one that died or whose vehicle is
 * resetting. The generator keeps a next-spawn road distance: when the player's check point reaches
 * it and the zone's alive cap allows, one NPC appears there and the distance moves forward. Zones
 * advance as the check point passes each zone's end, and they restart from zone zero whenever the
 * player's lap number changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//! 背景NPC隊伍
public class NPCActorTeam : IActorTeam
{
    // Member Variables
    private IGamePub mGamePub = null;
    private ITdrBinMgr mResDataMgr = null;
    private IVehicleMgr mVehicleMgr = null;

    private GameObject mParantGO = null;
    //! 賽道道路車道參數
    private  NssTrackLaneParams mLaneParams = null;
    //! NPC資訊
    private List<IActor> mActorLst = new List<IActor>();
    //! 地圖NPC配置
    private List<SSRes.DriftNpcMapConfig> mMapNPCLstConfig = new List<SSRes.DriftNpcMapConfig>();
    //! 目前NPC用的配置
    private SSRes.DriftNpcGroupConfig mNpcGroupConfig = null;
    /// <summary>
    /// Count of nonzero NPC ID slots in the current group. GetRandomNpcID chooses among the first
    /// this many slots.
    /// </summary>
    private int NpcIDGroupSize = 0;
    /// <summary>
    /// Index of the active zone in mMapNPCLstConfig. It only moves forward within a lap and reaches
    /// Count after the last zone.
    /// </summary>
    private int mCurNpcConfigIndex = 0;
    /// <summary>
    /// Road distance at which the next NPC spawns. Each zone start sets it, and each spawn pushes
    /// it forward by a random zone interval.
    /// </summary>
    private float NextNpcGenerateDist = 0f;
    private int mActorUpdateCount = 0;
    /// <summary>
    /// Starts at -1, so unless the lap number is -1, the first check counts as a lap change and
    /// reinitializes zone zero.
    /// </summary>
    private int mLastPlayerRound = -1;

    public NPCActorTeam()
    {
    }

    public void Release()
    {
    }

    public void Init(IGamePub gamepub, ActorTeamType type)
    {
        mGamePub = gamepub;

        mVehicleMgr = mGamePub.GetModule<IVehicleMgr>();
        mResDataMgr = mGamePub.GetModule<ITdrBinMgr>();

        IRoadMap roadmap = GamePub.GetInstance().GetModule<IRoadMap>();
        mLaneParams = roadmap.GetTrackLane();

        mParantGO = new GameObject();
        mParantGO.name = "BackgroundNPCTeam";

        InitNpcConfig();
    }   

    private void InitNpcConfig()
    {
        uint FormationID = 0;
        // Without network game data the formation ID stays 0.
        if( dwNetWorkManager.DriftGameDataParam != null )
        {
            FormationID = dwNetWorkManager.DriftGameDataParam.dwNPCFormationID;
        }
        mMapNPCLstConfig = dwNpcMapCfg.GetNpcMapConfig(FormationID);
        InitNewZoneInfo(0f);
    }

    private void SetNpcIdGroupConfig( uint groupID )
    {
        NpcIDGroupSize = 0;
        mNpcGroupConfig = dwDriftNpcGroupCfg.GetNpcGroupConfig(groupID);
        if( mNpcGroupConfig != null )
        {
            if( mNpcGroupConfig.iNpcID_0 != 0 ) { NpcIDGroupSize++; }
            if( mNpcGroupConfig.iNpcID_1 != 0 ) { NpcIDGroupSize++; }
            if( mNpcGroupConfig.iNpcID_2 != 0 ) { NpcIDGroupSize++; }
            if( mNpcGroupConfig.iNpcID_3 != 0 ) { NpcIDGroupSize++; }
            if( mNpcGroupConfig.iNpcID_4 != 0 ) { NpcIDGroupSize++; }
        }
    }

    private int GetRandomNpcID()
    {
        if( NpcIDGroupSize > 0 && mNpcGroupConfig != null)
        {
            // Integer Random.Range excludes the maximum, so a size of 3 gives 0, 1 or 2. The group
            // is therefore expected to fill its slots from iNpcID_0 upward.
            int randID = (int)UnityEngine.Random.Range( 0, NpcIDGroupSize );
            switch( randID )
            {
            case 0: return mNpcGroupConfig.iNpcID_0;
            case 1: return mNpcGroupConfig.iNpcID_1;
            case 2: return mNpcGroupConfig.iNpcID_2;
            case 3: return mNpcGroupConfig.iNpcID_3;
            case 4: return mNpcGroupConfig.iNpcID_4;
            }
        }
        // 0 means no usable ID, and the caller then skips spawning for that frame.
        return 0;
    }
    public int GetActorCount()
    {
        return mActorLst.Count;
    }

    public IActor GetActor(int iIndex)
    {
        if( iIndex < mActorLst.Count )
            return mActorLst[iIndex];
        return null;
    }

    public void Update(float deltaTime)
    {
        mActorUpdateCount = 0;

        UpdateNPCGeneration();
        foreach (IActor Actor in mActorLst)
        {
            if (Actor.Update(deltaTime))
                mActorUpdateCount++;
        }
        
        for (int i = 0; i < mActorLst.Count; ++i)
        {
            // 快死掉的車子不參與更新
            if (mActorLst[i].GetLifeState() == ActorLifeState.ActorStateDied
                || mActorLst[i].GetVehicle().ECU.GetVehicleState() == VehicleState.Reset)
            {
                mActorLst[i].Release();
                mVehicleMgr.DestroyVehicle(mActorLst[i].GetVehicle());
                mActorLst.RemoveAt(i);
                break;
            }
        }
    }

    //! NPC Generator: 根據玩家的距離以及目前NPC的數量，決定是否產生新的NPC並加入ActorTeam
	private void UpdateNPCGeneration()
    {        
        IVehicle playerVehicle = mVehicleMgr.GetMyVehicle();
        float playerAheadDist = playerVehicle.ACC.GetRoadPosition().fDistance;

        // 因為往後Zone Dist Range改動是會動到NextNpcGenerateDist的（使用Random數值），目前的設計都不會往回做
        if( mCurNpcConfigIndex < mMapNPCLstConfig.Count )
        {
            SSRes.DriftNpcMapConfig npcZoneConfig = mMapNPCLstConfig[mCurNpcConfigIndex];
            if( npcZoneConfig != null )
            {
                // The check point is the player's road distance offset by the zone's generate
                // distance. Both zone advance and spawning use it.
                float AdjustGenerateDist = playerAheadDist + (float)npcZoneConfig.fGenerateDist;
                UpdateNpcZoneIndex(AdjustGenerateDist);
                if( AdjustGenerateDist >= NextNpcGenerateDist )
                {
                    if( GamePub.GetInstance() != null )
                    {
                        IDriftSetting driftSetting = GamePub.GetInstance().GetModule<IDriftSetting>();
                        SDriftSettingConfig  setting = null;
                        if( driftSetting != null )
                        {
                            setting = driftSetting.GetDriftSettingConfig();
                            if( setting != null )
                            {
                                // The zone's alive cap is scaled by the drift setting and
                                // truncated. For example, 0.5 × 7 = 3.5 allows 3 NPCs.
                                int ExpectNPCNum = (int)(setting.mNpcCountParam * (float)npcZoneConfig.iAliveNpcMaxNum);
                                // At most one NPC spawns per frame. While the cap is reached the
                                // spawn distance does not move, so the next NPC waits at the same
                                // spot until room frees up.
                                if( mActorLst.Count < ExpectNPCNum )
                                {
                                    int randID = GetRandomNpcID();
                                    if( randID != 0 )
                                    {
                                        RoadPosition bornPos = new RoadPosition(NextNpcGenerateDist, UnityEngine.Random.Range(mLaneParams.MinLaneID, mLaneParams.MaxLaneID+1));
                                        IActor newNPCActor = CreateNPC(randID, bornPos);
                                        if( newNPCActor != null )
                                        {
                                            newNPCActor.SetNpcBornZoneID( npcZoneConfig.iZoneID );
                                        }
                                        // 往前推進各類Config
                                        NextNpcGenerateDist += UnityEngine.Random.Range(npcZoneConfig.fNpcIntervalMin, npcZoneConfig.fNpcIntervalMax);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Past the last zone no NPCs spawn, but this call still watches for a lap change that
            // restarts at zone zero.
            UpdateNpcZoneIndex(playerAheadDist);
        }
    }

    // 往前更新NPC的設定
    private void UpdateNpcZoneIndex(float playerAheadDist)
    {
        bool updateZoneInfo = false;
        if( mCurNpcConfigIndex < mMapNPCLstConfig.Count )
        {
            SSRes.DriftNpcMapConfig npcZoneConfig = mMapNPCLstConfig[mCurNpcConfigIndex];
            // Advances at most one zone per call, so a check point that jumps across several zones
            // catches up over several frames.
            if( npcZoneConfig != null && playerAheadDist > npcZoneConfig.fZoneDistEnd )
            {
                mCurNpcConfigIndex ++;
                updateZoneInfo = true;
            }
        }

        // 過圈後也要更新NPC產生zone設定
        IVehicle playerVehicle = mVehicleMgr.GetMyVehicle();
        int curLapNum = playerVehicle.ACC.GetCurrentAutoNaviTurnsNum();
        if( mLastPlayerRound != curLapNum )
        {
            mLastPlayerRound = curLapNum;
            // On a new lap zone zero applies again, and the spawn distance is reset from the
            // distance passed in.
            mCurNpcConfigIndex = 0;
            updateZoneInfo = true;
        }
        
        if( updateZoneInfo )
        {
            InitNewZoneInfo(playerAheadDist);
        }
    }

    public int GetActorUpdateCount()
    {
        return mActorUpdateCount;
    }

    private void InitNewZoneInfo( float playerAheadDist)
    {
        if( mCurNpcConfigIndex < mMapNPCLstConfig.Count )
        {
            // Example: zone begin 100, interval 20 to 40 and a passed distance of 150 give
            // max(150, 100+30) = 150. The spawn distance never starts behind the passed distance.
            SSRes.DriftNpcMapConfig newZoneConfig = mMapNPCLstConfig[mCurNpcConfigIndex];
            if( newZoneConfig != null )
            {
                // mathf.max是為了一開始設定時，玩家不能太快跑掉
                NextNpcGenerateDist = Mathf.Max( playerAheadDist, 
                                                newZoneConfig.fZoneDistBegin + UnityEngine.Random.Range(newZoneConfig.fNpcIntervalMin, 
                                                                                                        newZoneConfig.fNpcIntervalMax) );
                // Also switches to the zone's NPC ID group and recounts its slots.
                SetNpcIdGroupConfig((uint)newZoneConfig.iNpcGroupID);
            }
        }
    }

    public SSRes.DriftNpcMapConfig GetNpcMapConfig( int zoneID )
    {
        // Linear search that returns the first zone with the ID, or null.
        for( int i=0;i<mMapNPCLstConfig.Count; i++)
        {
            if( mMapNPCLstConfig[i] != null && mMapNPCLstConfig[i].iZoneID == zoneID)
            {
                return mMapNPCLstConfig[i];
            }
        }
        return null;
    }

    //! NPC Factory: New an npc actor and initialize settings
    private IActor CreateNPC(int iVehicleID, RoadPosition Pos)
    {
        IActor bgNpcActor = new Actor();
        bgNpcActor.Init(mGamePub, iVehicleID, BTType.BackgroundNPCAI, 0, null);
        // The actor is added here, so callers need not add it, and it counts toward the alive cap
        // at once.
        mActorLst.Add(bgNpcActor);
        // 設定車子起始位置
        bgNpcActor.GetVehicle().MotionCtrl.ResetMotion(Pos);

        // 把車子放到NPC父物件
        bgNpcActor.GetVehicle().GetRootGO().transform.parent = mParantGO.transform;
        bgNpcActor.GetVehicle().ECU.ToggleSuspension(false);

        return bgNpcActor;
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
