using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding where the way ahead of a car is blocked.
/// </summary>
[System.Serializable]
public class SharedCarBlockPos : SharedVariable<ACCBlockPos>
{
}
