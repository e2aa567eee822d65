using System;

/// <summary>
/// The transform animation clips of one transforming car, set on its ssTransformVehicle and
/// handed to its robot and car models when the vehicle wakes up.
/// </summary>
[Serializable]
public class TransAnimGroup
{
    public TransformAnimMode.AnimEntry[] robotAnims = new TransformAnimMode.AnimEntry[0];
    public TransformAnimMode.AnimEntry[] carAnims = new TransformAnimMode.AnimEntry[0];

    /// <summary>
    /// Marks the robot model as the robot (its animation ends are reported) and gives each model
    /// its clips; a model keeps its own clips when the group has none for it.
    /// </summary>
    public void InitAnim(TransformAnimMode robotMode, TransformAnimMode carMode)
    {
        if (robotMode != null)
        {
            robotMode.SetAnims(true, robotAnims);
        }
        if (carMode != null)
        {
            carMode.SetAnims(false, carAnims);
        }
    }
}
