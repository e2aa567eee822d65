/*
 * Behavior tree action that spawns an effect from a resource path after a delay and attaches it to
 * the vehicle's root object. OnUpdate starts a coroutine on the game singleton and returns Success
 * at once, so the task does not wait for the effect. After Delay seconds, the coroutine creates
 * the instance through the cached resource manager, parents it to the vehicle root, and hands it
 * back for recycling after LifeTime seconds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("ANssProject/Car")]
[TaskDescription("播放特效")]
public class BTCarPlayEffect : BTBaseAction
{
    public SharedFloat Delay;
    public SharedFloat LifeTime;
    public SharedString ResPath;

    public override void OnStart()
    {
        base.OnStart();

    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams == null || mGBParams.mVehicle == null)
            return TaskStatus.Failure;

        // Without the singleton no coroutine starts and no effect appears, yet the task still
        // succeeds.
        if (ssGame.Instance != null)
        {
            ssGame.Instance.StartCoroutine(BTCarPlayEffect_RealPlayEffect());
        }
        
        return TaskStatus.Success;
    }

    public System.Collections.IEnumerator BTCarPlayEffect_RealPlayEffect()
    {
        yield return new WaitForSeconds(Delay.Value);

        // The parameters and the vehicle are checked again after the wait, because they may be
        // gone by then.
        if (mGBParams != null && mGBParams.mGamePub != null)
        {
            ICacheResMgr resMgr = (ICacheResMgr)mGBParams.mGamePub.GetModule<CacheResMgr>();
            if (resMgr != null)
            {
                GameObject efObj = resMgr.CreateInstance(ResPath.Value);
                if(efObj != null)
                {
                    GameObject efInst = efObj;
                    if (efInst != null && mGBParams.mVehicle != null && mGBParams.mVehicle.GetRootGO() != null)
                    {
                        ssUtil.Attach2Parent(efInst.transform, mGBParams.mVehicle.GetRootGO().transform);
                        resMgr.RecycleInstance(efInst, LifeTime.Value, false);
                    }
                }
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if(ssGame.Instance)
        {
            ssGame.Instance.StopCoroutine("BTCarPlayEffect_RealPlayEffect");
        }
    }
}
