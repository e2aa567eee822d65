/*
 * Base for vehicle behaviour-tree actions: OnStart looks up the NPCAIParams component and caches
 * its parameters and game-pub reference for subclasses, and OnDestroy clears them.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
///   <para>自定义的Action基类，不要直接使用</para>
/// </summary>
[TaskDescription("自定义的Action基类，不要直接使用")]
public class BTBaseAction : Action {
    protected GameBehaviourParams mGBParams;  // 现在从节点可访问到当前的组件参数
    protected IGamePub mGamePub;  
    public BTBaseAction() {

    }

    public override void OnStart() {
        // 赋值一下.
        NPCAIParams gbParams = gameObject.GetComponent<NPCAIParams>();
        // Without the component the cached fields keep their previous values, which are null on
        // first start, so subclasses must check them.
        if(gbParams != null) {
            mGBParams = gbParams.GBParams;
            mGamePub = mGBParams.mGamePub;
        }
        
    }

    public override void OnDestroy() {
        base.OnDestroy();

        // Kill此节点的时候完了.
        mGBParams = null;
        mGamePub = null;

    }
    // 处理 Time
    protected float FrameDeltaTime {
        get { return Time.deltaTime; }
    }

}
