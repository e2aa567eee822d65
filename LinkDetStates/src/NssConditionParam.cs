/// <summary>
/// Parameters of a scene condition (ISceneCondition.Init).
/// </summary>
public class NssConditionParam
{
}
