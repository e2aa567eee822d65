using UnityEngine;

/// <summary>
/// Base of the transforming car's skill buffers (anti-gravity beam, boomerang...): they can only
/// be played by a transforming car.
/// </summary>
public class TCarSkillBuffer : BufferItem
{
    public override bool CanPlay(ssVehicle theVehicle)
    {
        return theVehicle != null && theVehicle is ssTransformVehicle && base.CanPlay(theVehicle);
    }
}
