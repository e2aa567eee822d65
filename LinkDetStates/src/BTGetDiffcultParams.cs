/*
 * Loads the NPC difficulty config chosen by the actor's difficulty ID and copies its tuning values
 * into shared variables. The two speed outputs are turned into absolute speeds by scaling with the
 * vehicle's ACC top speed. Every other field is copied as it is. An ID that has no config is
 * logged as an error and the task fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory( "ANssProject/NPC" )]
[TaskDescription( "获取当前NPC各种难度参数" )]
public class BTGetDiffcultParams : BTBaseAction
{
    /// <summary>
    /// Every one of these outputs is written with no null check, so all of them must be assigned in
    /// the tree.
    /// </summary>
    public SharedFloat fSlowSpeed;
    public SharedFloat fHighSpeed;
    public SharedInt iFollowDeltaRoad;
    public SharedFloat fImpactAvoidDist;
    public SharedFloat fImpactAvoidRatio;
    public SharedInt iNo2DeltaRoad;
    public SharedFloat fPerfectNo2LeftTime;
    public SharedFloat fPerfectNo2RightTime;
    public SharedFloat fDriftInnerOffset;
    public SharedFloat fDriftOffsetSpeed;
    public SharedFloat fDriftOffsetSpeedLerpTime;
    public SharedFloat fDriftDistanceOffset;
    public SharedFloat fDriftCheat;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override TaskStatus OnUpdate()
    {
        if( null != mGBParams && null != mGBParams.mActor )
        {
            // This ID picks the row in dwDriftNpcDiffcultCfg; a null result goes to the error log
            // below.
            uint diffcultID = mGBParams.mActor.GetNpcNpcDiffcultCfgID();
            SSRes.DriftNpcDiffcultCfg cfg = dwDriftNpcDiffcultCfg.GetNpcDiffcultConfig(diffcultID);
            if (null != cfg)
            {
                IVehicle car = mGBParams.mActor.GetVehicle();
                // If the ECU is missing, the task fails without logging anything and no output is
                // written.
                if (null != car.ECU)
                {
                    float accMaxSpeed = car.ECU.GetAccTopSpeed();
                    // The config stores ratios, e.g. a ratio of 0.5 with a top speed of 40 gives
                    // 20.
                    fSlowSpeed.Value = cfg.fSlowSpeedRatio * accMaxSpeed;
                    fHighSpeed.Value = cfg.fHighSpeedRatio * accMaxSpeed;
                    iFollowDeltaRoad.Value = cfg.iFollowDeltaRoad;
                    fImpactAvoidDist.Value = cfg.fImpactAvoidDist;
                    fImpactAvoidRatio.Value = cfg.fImpactAvoidRatio;
                    iNo2DeltaRoad.Value = cfg.iNo2DeltaRoad;
                    fPerfectNo2LeftTime.Value = cfg.fPerfectNo2LeftTime;
                    fPerfectNo2RightTime.Value = cfg.fPerfectNo2RightTime;
                    fDriftInnerOffset.Value = cfg.fDriftInnerOffset;
                    fDriftOffsetSpeed.Value = cfg.fDriftOffsetSpeed;
                    fDriftOffsetSpeedLerpTime.Value = cfg.fDriftOffsetSpeedLerpTime;
                    fDriftDistanceOffset.Value = cfg.fDriftDistanceOffset;
                    fDriftCheat.Value = cfg.fDriftCheat;
                    return TaskStatus.Success;
                }
            }
            else
            {
                Logger.ErrorLog("DriftNpcDiffcultCfg diffcultID:" + diffcultID + " is empty");
            }
        }
        return TaskStatus.Failure;
    }
}
