using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates and starts the scene triggers, updates their conditions each frame and removes them.
/// </summary>
public class SceneTriggerMgr : MonoBaseModule, ISceneTriggerMgr
{
    private List<NssSceneTrigger> mTriggers = new List<NssSceneTrigger>();
    private int mNextTriggerID = 1;

    public ISceneTrigger CreatSceneTrigger(NssTriggerType triggerType, NssCondition condition,
                                           ISceneAction action, NssEventType e)
    {
        // None and Max are both excluded, so only values strictly between them are accepted.
        if (triggerType <= NssTriggerType.None || triggerType >= NssTriggerType.Max || action == null)
        {
            return null;
        }
        NssSceneTrigger trigger = new NssSceneTrigger(mNextTriggerID, e, action);
        if (!trigger.Init(triggerType, condition, action.GetActionParam()))
        {
            return null;
        }
        // The ID advances only after Init succeeds, so a failed creation uses no ID; IDs start at
        // 1.
        ++mNextTriggerID;
        mTriggers.Add(trigger);
        trigger.Start();
        return trigger;
    }

    public bool RemoveTrigger(NssTrigger trigger)
    {
        NssSceneTrigger sceneTrigger = trigger as NssSceneTrigger;
        // Only triggers still in the list are released, so removing the same trigger twice returns
        // false the second time.
        if (sceneTrigger == null || !mTriggers.Remove(sceneTrigger))
        {
            return false;
        }
        sceneTrigger.Release();
        return true;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        for (int i = 0; i < mTriggers.Count; ++i)
        {
            mTriggers[i].Update(deltaTime);
        }
    }

    public override void Release()
    {
        // mNextTriggerID is not reset here, so IDs keep counting up after a release.
        for (int i = 0; i < mTriggers.Count; ++i)
        {
            mTriggers[i].Release();
        }
        mTriggers.Clear();
    }
}
