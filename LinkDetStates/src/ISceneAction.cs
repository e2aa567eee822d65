/// <summary>
/// 场景行为
/// </summary>
public interface ISceneAction
{
    void Release();
    /// <summary>
    /// Init returns whether setup succeeded, given the action type and its parameter object.
    /// </summary>
    bool Init(NssActionType nType, NssActionParam actionParam);
    void Start();
    void Stop();
    void Update(float fDeltaTime);
    NssActionParam GetActionParam();
    bool GetStartStatu();
}
