using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding a car's state.
/// </summary>
[System.Serializable]
public class SharedCarState : SharedVariable<VehicleState>
{
}
