/// <summary>
/// Condition a scene trigger is created with (ISceneTriggerMgr.CreatSceneTrigger).
/// </summary>
public class NssCondition
{
}
