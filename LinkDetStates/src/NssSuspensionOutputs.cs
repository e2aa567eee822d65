using UnityEngine;

/// <summary>
/// What a suspension gives back: how to adjust the chassis and the ground object picked.
/// </summary>
public abstract class NssSuspensionOutputs
{
    public abstract Vector3 ChassisAdjustOffset { get; }
    public abstract Quaternion ChassisAdjusRotate { get; }
    public abstract Vector3[] WheelPosition { get; }
    public abstract Transform PickTrans { get; }
}
