/// <summary>
/// 宝石系统自定义的UI状态
/// </summary>
public class GemsUIStatus
{
    public ViewGarage.UIState uiName;
    public GemsBag.ApplyCondition bagApplyCond;

    /// <summary>
    /// Stores the garage UI state and the bag apply condition exactly as passed, with no checks.
    /// </summary>
    public GemsUIStatus(ViewGarage.UIState status, GemsBag.ApplyCondition applyCond)
    {
        uiName = status;
        bagApplyCond = applyCond;
    }
}
