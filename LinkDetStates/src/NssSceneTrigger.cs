/// <summary>
/// Scene trigger: while started it listens for its event type; when its condition matches an
/// event, its action runs on the car that sent the event.
/// </summary>
public class NssSceneTrigger : NssTrigger, ISceneTrigger
{
    private readonly int mTriggerID;
    private readonly NssEventType mEventType;
    private readonly ISceneAction mAction;
    private NssTriggerType mTriggerType = NssTriggerType.None;
    private ISceneCondition mCondition;
    private bool mStarted;

    public NssSceneTrigger(int triggerID, NssEventType eventType, ISceneAction action)
    {
        mTriggerID = triggerID;
        mEventType = eventType;
        mAction = action;
    }

    public bool Init(NssTriggerType tiggerType, NssCondition codition, NssActionParam actionParam)
    {
        mTriggerType = tiggerType;
        mCondition = codition as ISceneCondition;
        // Succeeds only when the condition is a scene condition and the action already holds this
        // very parameter object, not an equal copy.
        return mCondition != null && mAction != null && actionParam != null
            && ReferenceEquals(mAction.GetActionParam(), actionParam);
    }

    public void Start()
    {
        if (!mStarted)
        {
            // mStarted follows the registration result, so a failed registration leaves the
            // trigger stopped and a later Start tries again.
            mStarted = GamePub.GetInstance().RegisterEventListener(mEventType, OnEvent);
        }
    }

    public void Stop()
    {
        if (mStarted)
        {
            GamePub.GetInstance().UnRegisterEventListener(mEventType, OnEvent);
            mStarted = false;
        }
    }

    public void Update(float fDeltaTime)
    {
        if (mStarted)
        {
            mCondition.Update(fDeltaTime);
        }
    }

    public void Release()
    {
        Stop();
        mCondition.Release();
    }

    /// <summary>
    /// 1 when the event fired the action, 0 otherwise.
    /// </summary>
    public int OnEvent(EventParam e)
    {
        // Events that arrive after Stop are ignored as well.
        if (!mStarted || !mCondition.MatchCondition(e))
        {
            return 0;
        }
        IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        ISceneActionMgr actionMgr = GamePub.GetInstance().GetModule<ISceneActionMgr>();
        // The car is found by the event's sender object, so events from objects that are not cars
        // fire nothing.
        IVehicle vehicle = vehicleMgr != null ? vehicleMgr.GetVehicleByGameObject(e.mSender) : null;
        if (actionMgr == null || vehicle == null)
        {
            return 0;
        }
        // The same action instance is handed over on every firing.
        actionMgr.AddAction(vehicle, mAction);
        return 1;
    }

    public int GetTriggerID()
    {
        return mTriggerID;
    }

    public NssTriggerType GetTriggerType()
    {
        return mTriggerType;
    }
}
