/*
 * Stores the road's total lane count and a middle lane ID that it derives from that count.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Road")]
[TaskDescription("获取赛道信息")]
public class BTGetRoadInfo : BTBaseAction
{
    [Tooltip("用于存放总车道数")]
    public SharedInt LanesNum;
    [Tooltip("用于存放中间车道ID")]
    public SharedInt CenterLaneID;

    public override void OnDestroy( )
    {
        base.OnDestroy( );
    }

    public override TaskStatus OnUpdate()
    {
        if (null != mGBParams && null != LanesNum && null != CenterLaneID)
        {
            LanesNum.Value = mGBParams.mVehicle.ACC.GetTotalLanesNum( );
            // Integer division: 5 lanes give 3, and 4 lanes give 2, the lower of the two middle
            // values.
            CenterLaneID.Value = (LanesNum.Value + 1) / 2;

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
