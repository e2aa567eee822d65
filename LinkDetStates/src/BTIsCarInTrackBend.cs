/*
 * Behavior-tree condition that asks a CarTrackBendFinder for the bend the vehicle is in, looked up
 * DistOffset ahead. The bend ID is stored in TrackBendID on every update that has mGBParams set.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("判断车辆是否在弯道中的节点，在弯道中返回Success，不在返回Failure")]
public class BTIsCarInTrackBend : BTBaseCondition
{
    [Tooltip("用于存放车辆当前位于弯道的ID，如果车辆没有位于弯道中，则该值为-1")]
    public SharedInt TrackBendID;
    [Tooltip("向前偏移多少来索取，这样可以检测前方的情况")]
    public SharedFloat DistOffset;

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
            mTrackBendFinder.FindTrackBend(mGBParams.mVehicle, mMap, DistOffset.Value);
            TrackBendID.Value = mTrackBendFinder.CurTrackBendID;
            // An ID of -1 means no bend, and _FlipResult is applied to that test. A true result
            // maps to Failure. For example, ID 4 gives false, which yields Success unless
            // _FlipResult turns it to true.
            return _FlipResult(mTrackBendFinder.CurTrackBendID == -1) ? TaskStatus.Failure : TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
