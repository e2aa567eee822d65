/*
 * Switches the vehicle's cruise control on or off. OnStart fills a cruise parameter object and
 * submits it with DoAction. Each update refills that object from the shared variables and flushes
 * it, so changes made while the task runs reach the action manager.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
///   <para>定速巡航节点，执行一次即触发定速巡航的开关</para>
/// </summary>
[TaskCategory("IxbeRaProject/Car"),TaskDescription("定速巡航节点，执行一次即触发定速巡航的开关")]
public class BTCarCrusie : BTBaseAction {
    [Tooltip("开启或关闭定速巡航")]
    public SharedBool TurnOnCrusie;
    [Tooltip("定速巡航速度")]
    public SharedFloat CrusieSpeed;
    ICruiseActionParam mCruiseParam;

    public override void OnStart()
    {
        base.OnStart();
        if (mGBParams != null)
        {
            _FillParams(); // Node 第一次执行前如果 OnStart 中不进行赋值，任务会时不时失败.
            mGBParams.mVehicle.ActionMgr.DoAction(mCruiseParam);
        }
    }

    public override TaskStatus OnUpdate() {
        if(mGBParams == null) {
            return TaskStatus.Failure;
        }
        _FillParams();
        mGBParams.mVehicle.ActionMgr.FlushActionParams(mCruiseParam);
        return TaskStatus.Success;
    }

    /// <summary>
    /// Creates the parameter object only once per task lifetime, so DoAction and every later flush
    /// refer to the same instance.
    /// </summary>
    protected void _FillParams() {
        if(mCruiseParam == null) {
            mCruiseParam = mGBParams.mVehicle.ActionMgr.NewActionParam<ICruiseActionParam>();
        }
        mCruiseParam.CruiseOn = TurnOnCrusie.Value;
        mCruiseParam.CruiseSpeed = CrusieSpeed.Value;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        mCruiseParam = null;
    }

}
