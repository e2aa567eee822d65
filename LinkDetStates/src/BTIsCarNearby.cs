/*
 * Behavior-tree condition that counts nearby vehicles. Each update it refreshes a CarRoundInfo
 * with this vehicle and the vehicle manager fetched in OnStart. It then counts the vehicles in
 * that distance-sorted list that are closer than DeltaCurveDist and whose navigation-curve offset
 * differs by less than DeltaCurveOffset. The count goes to NearbyCarNum when that variable is set,
 * and the task succeeds when the count is above zero.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("判断一定范围内是否有其它车辆，有返回Success，无返回Failure")]
public class BTIsCarNearby : BTBaseCondition
{
    //漂移恢复判断逻辑用到，用来限定和CarBlocked不一样的一套范围的计算。目前先写在这个节点上
    //主要是恢复的时候，用到>100Dist判定；漂移计算的过程中用到<50Dist和Offset判定
    //最终产生的结果可能是两个节点集合
    [Tooltip("组成判定区域的曲线距离差值")]
    public SharedFloat DeltaCurveDist;
    [Tooltip("组成判定区域的曲线偏移差值")]
    public SharedFloat DeltaCurveOffset;
    [Tooltip("用于存放区域内车辆数目")]
    public SharedInt NearbyCarNum;


    private IVehicleMgr mVehicleMgr = null;
    private CarRoundInfo mCarRInfo = new CarRoundInfo();

    public override void OnDestroy()
    {
        base.OnDestroy();
        mVehicleMgr = null;
    }

    public override void OnStart()
    {
        base.OnStart();
        mVehicleMgr = mGBParams.mGamePub.GetModule<IVehicleMgr>();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null && DeltaCurveDist != null && DeltaCurveOffset != null)
        {
            mCarRInfo.Vehicle = mGBParams.mVehicle;
            mCarRInfo.VehMgr = mVehicleMgr;
            mCarRInfo.UpdateRoundInfo(FrameDeltaTime);
            int detectedCarCnt = 0;
            for (int idx = 0; idx < mCarRInfo.CarSortbyDist.Count; ++idx)
            {
                var v = mCarRInfo.CarSortbyDist[idx];
                var mCurCurveOffset = mGBParams.mVehicle.ACC.GetCurrentAutoNaviCurveOffset();
                var vCurCurveOffset = v.ACC.GetCurrentAutoNaviCurveOffset();
                // Negative limits clamp to 0, and with strict less-than a zero limit matches no
                // vehicle. For example, DeltaCurveDist -5 yields a count of 0 and Failure.
                var deltaDist = Mathf.Clamp(DeltaCurveDist.Value, 0, Mathf.Infinity);
                var deltaOff = Mathf.Clamp(DeltaCurveOffset.Value, 0, Mathf.Infinity);
                // Both tests must hold. With limits 50 and 2, a car 40 away whose offset differs
                // by 3 is not counted.
                if (ssUtil.dwCalcVehicleAbsDistance(mGBParams.mVehicle, v) < deltaDist
                    && Mathf.Abs(mCurCurveOffset - vCurCurveOffset) < deltaOff)
                {
                    detectedCarCnt++;
                }
            }

            if (NearbyCarNum != null) 
            {
                NearbyCarNum.Value = detectedCarCnt;
            }

            // When the required inputs are present, NearbyCarNum is written even on Failure, so a
            // count of 0 is stored.
            if (detectedCarCnt != 0)
            {
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
