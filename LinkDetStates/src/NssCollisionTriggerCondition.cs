using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Condition met by a collision-enter event on its trigger, from the host car when hostOnly is set
/// and on the configured lap when one is set. A car that just met it cannot meet it again before
/// RetriggerTime has passed, so touching the volume on consecutive frames counts once.
/// </summary>
public class NssCollisionTriggerCondition : NssCondition, ISceneCondition
{
    public const float RetriggerTime = 1.0f;

    private NssCollisionConditionParam mParam = null;
    private Dictionary<GameObject, float> mRecentSenders = new Dictionary<GameObject, float>();
    private List<GameObject> mSenders = new List<GameObject>();

    public bool Init(NssConditionParam coditionParam)
    {
        mParam = coditionParam as NssCollisionConditionParam;
        mRecentSenders.Clear();
        return mParam != null;
    }

    public NssConditionParam GetConditionParam()
    {
        return mParam;
    }

    public void Release()
    {
        mParam = null;
        mRecentSenders.Clear();
    }

    public bool MatchCondition(EventParam e)
    {
        if (mParam == null || e == null || e.mEventType != NssEventType.CollisionEnter)
        {
            return false;
        }
        if (e.mTriggerName != mParam.triggerName || e.mSender == null)
        {
            return false;
        }
        if (mRecentSenders.ContainsKey(e.mSender))
        {
            return false;
        }
        IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        IVehicle vehicle = vehicleMgr != null ? vehicleMgr.GetVehicleByGameObject(e.mSender) : null;
        if (mParam.hostOnly && (vehicle == null || !vehicleMgr.IsHost(vehicle)))
        {
            return false;
        }
        if (mParam.roundCount > 0 && (vehicle == null || vehicle.ECU.GetCurRoundCount() != mParam.roundCount))
        {
            return false;
        }
        mRecentSenders[e.mSender] = RetriggerTime;
        return true;
    }

    public void Update(float fDeltaTime)
    {
        if (mRecentSenders.Count == 0)
        {
            return;
        }
        mSenders.Clear();
        mSenders.AddRange(mRecentSenders.Keys);
        for (int i = 0; i < mSenders.Count; ++i)
        {
            float left = mRecentSenders[mSenders[i]] - fDeltaTime;
            if (left <= 0f)
            {
                mRecentSenders.Remove(mSenders[i]);
            }
            else
            {
                mRecentSenders[mSenders[i]] = left;
            }
        }
    }
}
