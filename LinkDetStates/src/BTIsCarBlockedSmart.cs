/*
 * Behavior-tree condition that suggests a lane change. It marks the lanes of vehicles ahead as
 * occupied, then succeeds and writes the nearest free lane other than the current one into
 * AdviceLaneID. OnStart fetches the lane layout and vehicle manager, then sizes the per-lane flags
 * and sets them all to free. OnUpdate runs CheckBlockedStatus, which only ever clears flags, and
 * then CalcAdviceLaneID. Flags are reset only in OnStart, so lanes marked occupied stay occupied
 * across updates until the task starts again.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("探测车辆前方一段距离内是否有障碍物，还会额外返回建议的切道，需要切道返回Success，不需要切道返回Failure")]
public class BTIsCarBlockedSmart : BTBaseCondition
{
    [Tooltip("最近探测距离")]
    public SharedFloat NearDetectDistance;
    [Tooltip("最远探测距离")]
    public SharedFloat FarDetectDistance;
    [Tooltip("用于存放障碍物相对于车辆的位置")]
    public SharedInt AdviceLaneID;

    private IVehicleMgr vehicleMgr;
    /// <summary>
    /// Lane layout from the road map. It supplies the lane count and the ID-to-index mapping used
    /// by both flag helpers.
    /// </summary>
    private NssTrackLaneParams LaneParams = null;
    private bool[] LanesFreeStatus = { }; //子道空闲状态，当LaneParams._TotalLanesNum不为0的时候，OnStart里边会把LanesFreeStatus申请好
    public override void OnStart()
    {
        base.OnStart();
        LaneParams = mGBParams.mGamePub.GetModule<IRoadMap>().GetTrackLane();
        vehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
        //用来记录子道占据/空闲状态的数组
        if (LanesFreeStatus.Length != LaneParams._TotalLanesNum)
        {
            Array.Resize(ref LanesFreeStatus, LaneParams._TotalLanesNum);
        }
        //开始检测的时候，先把车道占据情况标记为空闲
        for (int idx = 0; idx < LanesFreeStatus.Length; idx++)
        {
            LanesFreeStatus[idx] = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            var curVehTransform = mGBParams.mVehicle.GetRootGO().transform;
            var curVehACC = mGBParams.mVehicle.ACC;
            var curLaneID = curVehACC.GetRoadPosition().iChannelID;
            Vector3 curPos = curVehTransform.transform.position; //前方距离范围判定的参考


            // This starts as the current lane, so a false result from CalcAdviceLaneID means
            // either the current lane is free or no lane is free.
            int AdviceLaneIdx = curLaneID;

            CheckBlockedStatus(curPos);
            if (CalcAdviceLaneID(curLaneID, ref AdviceLaneIdx))
            {
                AdviceLaneID.Value = AdviceLaneIdx;
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }

    private void CheckBlockedStatus(Vector3 curPos)
    {
        var mSelfGO = mGBParams.mVehicle.GetModelGO();
        var sc = Physics.OverlapSphere(curPos, FarDetectDistance.Value);
        foreach (Collider c in sc)
        {
            if (c != null && mSelfGO != c)
            {
                Transform tOther = c.gameObject.transform;

                Vector3 delta = tOther.position - curPos;
                //存在至少长度，然后前方有障碍物
                if (delta.magnitude >= NearDetectDistance.Value)
                {
                    var tvOther = vehicleMgr.GetVehicleByModelObject(c.gameObject);
                    // Only colliders belonging to a vehicle known to the manager and lying in
                    // front of this one count. The lane that gets marked is the other vehicle's
                    // lane.
                    if (tvOther != null && ssUtil.dwIsVehicleAFrontOfB(tvOther, mGBParams.mVehicle))
                    {
                        var curVehACC = tvOther.ACC;
                        var modelLaneID = curVehACC.GetRoadPosition().iChannelID;
                        SetLaneFreeStatus(modelLaneID, false);
                    }
                }

            }
        }
    }
    private bool CalcAdviceLaneID(int curLaneID, ref int AdviceLaneID)
    {
        int IterNum = 0;
        // The loop stops at the first free lane found. The advice is therefore the nearest free
        // lane, and left wins over right at the same step. Step 0 tests the current lane itself.
        for (IterNum = 0; IterNum < LaneParams._TotalLanesNum; ++IterNum)
        {
            int LeftLaneID = curLaneID - IterNum;
            int RightLaneID = curLaneID + IterNum;
            if (GetLaneFreeStatus(LeftLaneID))
            {
                AdviceLaneID = LeftLaneID; //左边空闲，使用这个
                break;
            }
            if (GetLaneFreeStatus(RightLaneID))
            {
                AdviceLaneID = RightLaneID; //右边空闲，使用这个
                break;
            }
        }
        // Example: current lane 2 is occupied, lane 1 is occupied and lane 3 is free. Step 0
        // rejects lane 2 twice, step 1 rejects lane 1, then picks lane 3 and returns true. If lane
        // 2 is free, step 0 picks it and false is returned.
        return AdviceLaneID != curLaneID;
    }
    //子道状态遍历判断逻辑是从当前出发，向左向右遍历。为了满足这个状况，这个空闲标记数组，需要从中间开始
    void SetLaneFreeStatus(int laneID, bool status)
    {
        //使用ChannelID不可行，因为从-3开始遍历到3第一个是-3，这样的话，初始化数组的时候会出现bug；甚至隔离带存在的情况下，左侧子道根本无法获取
        //除此之外，数组下标为0的时候，无法判定前方的障碍物，会导致死循环
        int ArrayIndex = LaneParams.LaneID2Index(laneID);
        if (ArrayIndex >= 0 && ArrayIndex < LanesFreeStatus.Length)
        {
            LanesFreeStatus[ArrayIndex] = status;
        }
    }
    /// <summary>
    /// Lane IDs that map outside the array read as occupied, so lanes past the road edge are
    /// never returned as advice.
    /// </summary>
    bool GetLaneFreeStatus(int laneID)
    {
        int ArrayIndex = LaneParams.LaneID2Index(laneID);
        if (ArrayIndex >= 0 && ArrayIndex < LanesFreeStatus.Length)
        {
            return LanesFreeStatus[ArrayIndex];
        }
        return false; //道路以外的子道视为不可用
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        vehicleMgr = null;
        LaneParams = null;
    }
}
