/// <summary>
/// Parameters of a collision condition: the trigger it listens to, whether only the host car
/// counts, and the lap it is limited to (0 = every lap).
/// </summary>
public class NssCollisionConditionParam : NssConditionParam
{
    public string triggerName = string.Empty;
    public bool hostOnly = false;
    public int roundCount = 0;
}
