/// <summary>
/// A scene trigger as the trigger manager removes it (ISceneTriggerMgr.RemoveTrigger).
/// </summary>
public class NssTrigger
{
}
