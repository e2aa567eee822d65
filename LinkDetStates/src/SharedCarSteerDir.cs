using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding a steering direction.
/// </summary>
[System.Serializable]
public class SharedCarSteerDir : SharedVariable<VehicleSteerDir>
{
}
