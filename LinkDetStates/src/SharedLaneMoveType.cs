using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding how a car changes lanes.
/// </summary>
[System.Serializable]
public class SharedLaneMoveType : SharedVariable<VehicleLaneMoveType>
{
}
