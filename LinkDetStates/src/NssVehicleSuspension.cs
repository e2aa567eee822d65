using UnityEngine;

/// <summary>
/// Base of a drift car's suspension: wheel positions, axes and the ground normal, fed by its
/// inputs and giving its outputs each frame.
/// </summary>
public abstract class NssVehicleSuspension
{
    public abstract Vector3 GetWheelLocalPos(int i);
    public abstract float FrontWheelZ { get; }
    public abstract Vector3 SuspensionNormal { get; }
    public abstract float HWheelAxis { get; }
    public abstract float VWheelAxis { get; }
    public abstract NssSuspensionInputs InputParams { get; }
    public abstract NssSuspensionOutputs OutputData { get; }
}
