/// <summary>
/// 状态接口
/// </summary>
public interface IState
{
    void InitializeState();
    void UninitializeState();
    /// <summary>
    /// usrData defaults to null, so implementations must handle entering without data.
    /// </summary>
    void OnStateEnter(object usrData = null);
    void OnStateLeave();
    void OnStateOverride();
    void OnStateResume();
}
