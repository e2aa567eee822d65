using UnityEngine;

/// <summary>The boss moves back and forth between min and max ahead of the player.</summary>
public class dfBossMoveCol : dfBossMove
{
    protected override void Move(Vector3 localPos, float deltaTime)
    {
        float ahead = ssPlayerVehicle.Instance != null ? localPos.z - ssPlayerVehicle.Instance.Position.z : localPos.z;
        velocity.z = Bounce(ahead, velocity.z, min, max);
        velocity.x = 0f;
        velocity.y = 0f;
    }

    protected override float AnimationAxisVelocity
    {
        get { return velocity.z; }
    }
}
