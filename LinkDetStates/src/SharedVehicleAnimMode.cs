using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding how a car animation plays.
/// </summary>
[System.Serializable]
public class SharedVehicleAnimMode : SharedVariable<NssVehicleAnimMode>
{
}
