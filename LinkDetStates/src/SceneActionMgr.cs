using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scene actions by type from the parameter component on the scene object, runs an
/// action on the car a trigger fired for, and updates the timed actions until they stop.
/// </summary>
public class SceneActionMgr : MonoBaseModule, ISceneActionMgr
{
    private List<ISceneAction> mActions = new List<ISceneAction>();
    private List<ISceneAction> mRunning = new List<ISceneAction>();

    public ISceneAction CreatActionByType(NssActionType actionType, GameObject actionparamG)
    {
        NssActionParam param = actionparamG != null ? actionparamG.GetComponent<NssActionParam>() : null;
        if (param == null)
        {
            return null;
        }
        NssSceneAction action = null;
        switch (actionType)
        {
            case NssActionType.AddRoundCount:
                action = new NssAddRoundCountAction();
                break;
            case NssActionType.AddN2o:
                action = new NssAddN2oAction();
                break;
            case NssActionType.PlayScenceAnimation:
                action = new NssPlayScenceAnimationAction();
                break;
            case NssActionType.CreatNpc:
                action = new NssCreateNpcAction();
                break;
        }
        if (action == null || !action.Init(actionType, param))
        {
            return null;
        }
        mActions.Add(action);
        return action;
    }

    /// <summary>
    /// Runs the action on the car; a timed action that is still running is not started again.
    /// </summary>
    public void AddAction(IVehicle racecar, ISceneAction action)
    {
        if (action == null || action.GetStartStatu())
        {
            return;
        }
        NssSceneAction sceneAction = action as NssSceneAction;
        if (sceneAction != null)
        {
            sceneAction.SetVehicle(racecar);
        }
        action.Start();
        if (action.GetStartStatu() && !mRunning.Contains(action))
        {
            mRunning.Add(action);
        }
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        for (int i = mRunning.Count - 1; i >= 0; --i)
        {
            ISceneAction action = mRunning[i];
            action.Update(deltaTime);
            if (!action.GetStartStatu())
            {
                mRunning.RemoveAt(i);
            }
        }
    }

    public override void Release()
    {
        for (int i = 0; i < mActions.Count; ++i)
        {
            mActions[i].Release();
        }
        mActions.Clear();
        mRunning.Clear();
    }
}
