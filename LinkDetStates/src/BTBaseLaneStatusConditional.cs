/*
 * Base for conditions on lane blockage. OnStart sizes a per-lane free flag array to the track's
 * lane count and marks every lane free, then each update asks UpdateBlockedStatus whether the way
 * is blocked. On a block it searches outward from the current lane for a free one, writes it to
 * AdviceLaneID and succeeds; otherwise, or without game parameters, it fails. Subclasses fill the
 * flags through SetLaneFreeStatus and override UpdateBlockedStatus, which here always reports no
 * block.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("基于子道障碍情况的条件判断，基类，有障碍就返回Success并带上建议行走的无障碍子道，否则返回Failure")]
[TaskCategory("ANssProject/Car")]
public class BTBaseLaneStatusConditional : BTBaseCondition
{
    [Tooltip("最近探测距离")]
    public SharedFloat NearDetectDistance;

    [Tooltip("最远探测距离")]
    public SharedFloat FarDetectDistance;

    [Tooltip("用于存放建议行走的无障碍子道id")]
    public SharedInt AdviceLaneID;

    protected IVehicleMgr vehicleMgr;
    protected NssTrackLaneParams LaneParams;

    //每次向左和向右各增加一个车道
    protected int m_DeltaRoad = 100;

    /// <summary>
    /// Indexed through LaneID2Index, not by lane ID; it stays empty until OnStart resizes it.
    /// </summary>
    protected bool[] m_LanesFreeStatus = new bool[0];

    public override void OnStart()
    {
        base.OnStart();
        if (mGBParams != null)
        {
            var roadmap = mGBParams.mGamePub.GetModule<IRoadMap>();
            LaneParams = roadmap.GetTrackLane();
            vehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
            InitLanesFreeStatus(true, ref m_LanesFreeStatus);
        }
    }

    /// 初始化当前所有子道通过状态
    public virtual void InitLanesFreeStatus(bool initValue, ref bool[] LanesFreeStatus) {
        // ref is needed because Array.Resize replaces the array; a matching length keeps the
        // existing array and only refills it.
        if (LanesFreeStatus.Length != LaneParams._TotalLanesNum) {
            Array.Resize(ref LanesFreeStatus, LaneParams._TotalLanesNum);
        }
        for (int i = 0; i < LanesFreeStatus.Length; i++) {
            LanesFreeStatus[i] = initValue;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            var t_VehicleRootGO = mGBParams.mVehicle.GetRootGO().transform;
            IVehicleACC t_VehicleACC = mGBParams.mVehicle.ACC;
            int curLaneID = t_VehicleACC.GetRoadPosition().iChannelID;
            Vector3 curPos = t_VehicleRootGO.transform.position;
            // Starts at the current lane, so if the search finds no free lane the advice stays the
            // current lane.
            int adviceLaneID = curLaneID;
            if (UpdateBlockedStatus(curPos)) {
                CalcAdviceLaneID(curLaneID, ref adviceLaneID);
                AdviceLaneID.Value = adviceLaneID;
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }

    /// <summary>
    /// 更新当前子道通过情况
    /// </summary>
    protected virtual bool UpdateBlockedStatus(Vector3 curPos) {
        return false;
    }

    /// 计算建议无障碍的子道
    protected virtual bool CalcAdviceLaneID(int curLaneID, ref int AdviceLaneID) {
        int i = 0;
        // Step i checks the lanes i away on each side; at i = 0 both are the current lane itself.
        // Example with lane 3 and left preferred: 3, 3, then 2, 4, then 1, 5, stopping at the
        // first free one.
        for (i = 0; i < LaneParams._TotalLanesNum && i < m_DeltaRoad; i++) {
            int leftLaneID = curLaneID - i;
            int rightLaneID = curLaneID + i;
            if (IsLeftTurnEasier()) {
                if (GetLaneFreeStatus(leftLaneID, m_LanesFreeStatus)) {
                    AdviceLaneID = leftLaneID;
                    break;
                } else if (GetLaneFreeStatus(rightLaneID, m_LanesFreeStatus)) {
                    AdviceLaneID = rightLaneID;
                    break;
                }
            } else {
                if (GetLaneFreeStatus(rightLaneID, m_LanesFreeStatus)) {
                    AdviceLaneID = rightLaneID;
                    break;
                } else if (GetLaneFreeStatus(leftLaneID, m_LanesFreeStatus)) {
                    AdviceLaneID = leftLaneID;
                    break;
                }
            }
        }
        
        // OnUpdate uses only the ref result, not this return value.
        return AdviceLaneID != curLaneID;
    }

    /// 向左变道是否比向右变道更容易些
    protected virtual bool IsLeftTurnEasier() {
        var vehicle = mGBParams.mVehicle;
        // 弯道方向
        Vector3 vehicleCurveDir = vehicle.ACC.GetCurrentAutoNaviCurveDir();
        //逆时针为正，顺时针为负
        Vector3 vehicleForwardDir = vehicle.ECU.ReadVehicleForwardDir();
        // Cross始终是forwardDir的垂直方向
        Vector3 vehicleLCCrossDir = Vector3.Cross(vehicleForwardDir, vehicleCurveDir);

        // Only the sign of the y component matters; it flips when the curve direction passes to
        // the other side of the forward direction.
        float angY = vehicleLCCrossDir.y;
        bool isLeftTurnEasier = angY > 0;
        return isLeftTurnEasier;
    }

    /// 设置指定子道的无碰撞变道通过状态
    protected virtual void SetLaneFreeStatus(int laneID, bool status, bool[] LanesFreeStatus) {
        var index = LaneParams.LaneID2Index(laneID);
        if (index >= 0 && index < LanesFreeStatus.Length) {
            LanesFreeStatus[index] = status;
        }
    }

    /// 取指定子道的无碰撞变道通过状态
    protected virtual bool GetLaneFreeStatus(int laneID, bool[] LanesFreeStatus) {
        var index = LaneParams.LaneID2Index(laneID);
        // An ID that maps outside the array counts as not free, so the search never advises it.
        if (index >= 0 && index < LanesFreeStatus.Length) {
            return LanesFreeStatus[index];
        } else {
            return false;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        vehicleMgr = null;
        LaneParams = null;
    }
}
