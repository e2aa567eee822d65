/*
 * Behavior-tree condition that, with the road map fetched in OnStart, has a CarTrackBendFinder
 * look for a drift-entry area for the vehicle. When one is found it succeeds and stores that
 * area's AreaID in DriftEnterID.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("判断车辆是否在漂移起点区域的节点，在返回Success，不在返回Failure")]
public class BTIsCarInDriftEnter : BTBaseCondition
{
    [Tooltip("用于存放车辆当前漂移起点区域的ID，如果车辆没有位于漂移起点区域中，则该值为-1")]
    public SharedInt DriftEnterID;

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
            mTrackBendFinder.FindDriftEnter(mGBParams.mVehicle, mMap);
            // On Failure DriftEnterID is not written, so it keeps its previous value.
            if (mTrackBendFinder.DriftEnter != null)
            {
                DriftEnterID.Value = mTrackBendFinder.DriftEnter.AreaID;
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
