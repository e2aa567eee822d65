using UnityEngine;

/// <summary>
/// Base of the transforming car's skill buffers (anti-gravity beam, boomerang...): they can only
/// be played by a transforming car.
/// </summary>
public class TCarSkillBuffer : BufferItem
{
    // The skill's robot animation clips, set on the buffer's prefab; the skill plays them in order.
    public string[] animName;

    public override bool CanPlay(ssVehicle theVehicle)
    {
        return theVehicle != null && theVehicle is ssTransformVehicle && base.CanPlay(theVehicle);
    }
}
