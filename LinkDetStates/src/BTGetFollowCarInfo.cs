/*
 * Finds the car that the own vehicle should follow and fills the inherited car-info outputs from
 * it. Each update first scans the BGNPC, enemy and own teams. For every lane it keeps the closest
 * vehicle that is in front and inside the MinDist..MaxDist range. It then searches outward from
 * the own lane for up to DeltaRoad steps. The per-lane arrays are sized and reset in OnStart, so
 * OnStart must run before OnUpdate.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取最应该尾随的车的信息")]
public class BTGetFollowCarInfo : BTGetCarInfo
{
    [Tooltip("最近检测距离")]
    public SharedFloat MinDist;
    [Tooltip("最远检测距离")]
    public SharedFloat MaxDist;
    [Tooltip("难度配置的 跟随检测Delta道数")]
    public SharedInt DeltaRoad;

    /// <summary>
    /// Taken from the road map in OnStart; it gives the lane count and maps lane IDs to array
    /// indices.
    /// </summary>
    private NssTrackLaneParams LaneParams; 
    /// <summary>
    /// Holds the closest accepted distance for each lane index, where float.MaxValue means no
    /// vehicle has been recorded yet.
    /// </summary>
    private float[] DisLanes = new float[0];
    /// <summary>
    /// Holds the vehicle behind each entry of DisLanes; both arrays share one index and one length.
    /// </summary>
    private IVehicle[] VechicleLanes = new IVehicle[0];
    private IVehicleMgr mVehicleMgr;
    private IRoadMap mMap;

    public override void OnStart()
    {
        base.OnStart();

        mVehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
        mMap = mGBParams.mGamePub.GetModule<IRoadMap>();

        LaneParams = mMap.GetTrackLane();
        
        InitArray();
    }

    /// <summary>
    /// Resizes only when the lane count has changed, then resets every slot, so both arrays always
    /// match _TotalLanesNum.
    /// </summary>
    private void InitArray()
    {
        if( DisLanes.Length != LaneParams._TotalLanesNum )
        {
            Array.Resize<float>( ref DisLanes, LaneParams._TotalLanesNum );
            Array.Resize<IVehicle>( ref VechicleLanes, LaneParams._TotalLanesNum );
        }

        for (int i = 0; i < DisLanes.Length; ++i)
        {
            DisLanes [i] = float.MaxValue;
            VechicleLanes [i] = null;
        }
    }

    /// <summary>
    /// Lanes that map outside the arrays are ignored. Distances outside the inclusive
    /// MinDist..MaxDist range are ignored too. A strict less-than keeps the first vehicle seen when
    /// two are equally close, so on a tie the earlier team in the OnUpdate order wins.
    /// </summary>
    private void SetLaneVehicle(IVehicle vehicle, float dist, int laneID)
    {
        int index = LaneParams.LaneID2Index(laneID);
        if ( index >= 0 && index < DisLanes.Length)
        {
            if (dist >= MinDist.Value && dist <= MaxDist.Value)
            {
                if (dist < DisLanes [index])
                {
                    DisLanes [index] = dist;
                    VechicleLanes [index] = vehicle;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for lane IDs that map outside the arrays, so the outward search can run past
    /// the edge of the road safely.
    /// </summary>
    private IVehicle GetLaneVehicle(int laneID)
    {
        int index = LaneParams.LaneID2Index(laneID);
        if ( index >= 0 && index < DisLanes.Length)
        {
            return VechicleLanes [index];
        }

        return null;
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams == null)
        {
            return TaskStatus.Failure;
        }
        
        // The order matters only for ties, since SetLaneVehicle keeps the earlier vehicle when two
        // distances are equal.
        ProcessActorTeam(ActorTeamType.TeamTypeBGNPC);
        ProcessActorTeam(ActorTeamType.TeamTypeEnemy);
        ProcessActorTeam(ActorTeamType.TeamTypeMine);

        int MyLaneID = mGBParams.mVehicle.ACC.GetRoadPosition().iChannelID;

        // The search goes outward from the own lane and checks left before right at each step.
        // With own lane 3 and DeltaRoad 2, it checks 3, 3, 2 and then 4. At step 0 both checks
        // look at the own lane.
        for (int i = 0;i < LaneParams._TotalLanesNum && i < DeltaRoad.Value;i++)
        {
            int LeftLaneNum = MyLaneID - i;
            int RightLaneNum = MyLaneID + i;
            
            IVehicle car = null;
            car = GetLaneVehicle(LeftLaneNum);
            if (car != null)
            {
                _FillCarInfo(car);
                return TaskStatus.Success;
            }

            car = GetLaneVehicle(RightLaneNum);
            if (car != null)
            {
                _FillCarInfo(car);
                return TaskStatus.Success;
            }
        }

        return TaskStatus.Failure;
    }
    
    /// <summary>
    /// Skips the player's own actor and any actor without a vehicle, and records only cars for
    /// which dwIsVehicleAFrontOfB(car, own vehicle) holds.
    /// </summary>
    private void ProcessActorTeam(ActorTeamType teamType)
    {
        // This uses the inherited mGamePub, while OnStart uses mGBParams.mGamePub.
        IActorMgr mActorMgr = mGamePub.GetModule<IActorMgr>();
        IActorTeam team = mActorMgr.GetActorTeam(teamType);

        if (team != null)
        {
            for (int i = 0; i < team.GetActorCount(); ++i)
            {
                IActor actor = team.GetActor(i);
                
                if (mActorMgr.GetMyActor() == actor)
                {
                    continue;
                }
                    
                IVehicle car = actor.GetVehicle();
                if (car != null && ssUtil.dwIsVehicleAFrontOfB(car, mGBParams.mVehicle))
                {
                    float dist = ssUtil.dwCalcVehicleAbsDistance(mGBParams.mVehicle, car);
                    int laneID = car.ACC.GetRoadPosition().iChannelID;
    
                    SetLaneVehicle(car, dist, laneID);
                }
            }   
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Clears the vehicle references so the arrays no longer point at vehicles. The distances
        // are left as they are and get reset by the next InitArray.
        for (int i = 0; i < VechicleLanes.Length; ++i)
        {
            VechicleLanes [i] = null;
        }
        
        LaneParams = null;
        mVehicleMgr = null;
        mMap = null;
    }
}
