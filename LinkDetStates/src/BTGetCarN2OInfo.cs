/*
 * Reports whether the own vehicle's N2O is active and how full its N2O is, using the unit that the
 * N2O manager module holds for that vehicle.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("获取车辆N2O信息")]
public class BTGetCarN2OInfo : BTBaseAction
{
    [Tooltip("用于存放N2O是否已经激活")]
    public SharedBool N2oActived;
    [Tooltip("用于存放剩余N2O比例，1就是全满")]
    public SharedFloat N2oRatio;

    public override TaskStatus OnUpdate()
    {
        if (null != mGBParams.mVehicle)
        {
            // Success is returned even if the manager or unit lookup inside finds nothing, and in
            // that case both outputs keep their old values.
            _FillCarInfo(mGBParams.mVehicle);
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }

    protected void _FillCarInfo(IVehicle car)
    {
        IN2oMgr n2oMgr = mGBParams.mGamePub.GetModule<IN2oMgr>( );
        if (null != n2oMgr)
        {
            // The unit is looked up for mGBParams.mVehicle, not for the car argument.
            IN2oUnit unit = n2oMgr.GetN2oUnit(mGBParams.mVehicle);
            if (null != unit)
            {
                N2oStatu n2oStatu = unit.GetCurStatu( );
                // Every status other than DeActive counts as active.
                N2oActived.Value = N2oStatu.DeActive != n2oStatu;

                N2oInfo n2oInfo = unit.GetN2oInfo( );
                // Current over maximum, e.g. 30 of 60 gives 0.5.
                N2oRatio.Value = n2oInfo.CurN2o / n2oInfo.MaxN2o;
            }
        }
    }
}
