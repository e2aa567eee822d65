/*
 * Base for custom behavior-tree conditions: OnStart fetches the shared game parameters from an
 * NPCAIParams component on the same GameObject, subclasses check them for null before acting, and
 * OnDestroy drops the reference.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("自定义的Conditional基类，不要直接使用")]
[TaskCategory("ANssProject/Car")]
public class BTBaseCondition : Conditional
{
    [Tooltip("比较结果是否取反")]
    public SharedBool FlipResult;

    protected GameBehaviourParams mGBParams;

    public override void OnDestroy()
    {
        base.OnDestroy();
        mGBParams = null;
    }

    /// 取反条件下的处理
    protected bool _FlipResult(bool b)
    {
        // With FlipResult set, true becomes false and false becomes true.
        bool result = b;
        if (FlipResult.Value)
        {
            result = !result;
        }
        return result;
    }

    public override void OnStart()
    {
        NPCAIParams npc_AIParams = this.gameObject.GetComponent<NPCAIParams>();
        if (npc_AIParams != null)
        {
            mGBParams = npc_AIParams.GBParams;
        }
    }

    protected float FrameDeltaTime
    {
        get { return Time.deltaTime; }
    }
}
