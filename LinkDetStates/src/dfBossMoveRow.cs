using UnityEngine;

/// <summary>The boss sweeps sideways across the lanes between min and max x.</summary>
public class dfBossMoveRow : dfBossMove
{
    protected override void Move(Vector3 localPos, float deltaTime)
    {
        velocity.x = Bounce(localPos.x, velocity.x, min, max);
        velocity.y = 0f;
        velocity.z = 0f;
    }

    protected override float AnimationAxisVelocity
    {
        get { return velocity.x; }
    }
}
