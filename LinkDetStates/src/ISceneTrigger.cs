/// <summary>
/// 场景条件
/// </summary>
public interface ISceneCondition
{
    void Release();
    /// <summary>
    /// MatchCondition tests an incoming event against this condition and returns true or false.
    /// </summary>
    bool MatchCondition(EventParam e);
    void Update(float fDeltaTime);
    bool Init(NssConditionParam coditionParam);
    NssConditionParam GetConditionParam();
}

/// <summary>
/// 场景触发器
/// </summary>
public interface ISceneTrigger : INssEventListener
{
    void Release();
    /// <summary>
    /// Init returns whether setup succeeded; because it extends INssEventListener, the trigger also
    /// acts as an event listener besides its Update loop.
    /// </summary>
    bool Init(NssTriggerType tiggerType, NssCondition codition, NssActionParam actionParam);
    void Start();
    void Stop();
    void Update(float fDeltaTime);
    int GetTriggerID();
    NssTriggerType GetTriggerType();
}
