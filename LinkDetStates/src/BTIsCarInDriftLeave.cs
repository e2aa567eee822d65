/*
 * Behavior-tree condition that, with the road map fetched in OnStart, has a CarTrackBendFinder
 * look for a drift-exit area for the vehicle. When one is found it succeeds and stores that area's
 * AreaID in DriftLeaveID.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("判断车辆是否在漂移终点区域的节点，在返回Success，不在返回Failure")]
public class BTIsCarInDriftLeave : BTBaseCondition
{
    [Tooltip("用于存放车辆当前漂移终点区域的ID，如果车辆没有位于漂移终点区域中，则该值为-1")]
    public SharedInt DriftLeaveID;

    private IRoadMap mMap = null;
    private CarTrackBendFinder mTrackBendFinder = new CarTrackBendFinder();

    public override void OnDestroy()
    {
        base.OnDestroy();
        mMap = null;
    }

    public override void OnStart()
    {
        base.OnStart();
        mMap = mGBParams.mGamePub.GetModule<IRoadMap>();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null)
        {
            mTrackBendFinder.FindDriftLeave(mGBParams.mVehicle, mMap);
            // On Failure DriftLeaveID is not written, so it keeps its previous value.
            if (mTrackBendFinder.DriftLeave != null)
            {
                DriftLeaveID.Value = mTrackBendFinder.DriftLeave.AreaID;
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
