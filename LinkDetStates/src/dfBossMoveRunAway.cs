using UnityEngine;

/// <summary>The boss flies off ahead and does not come back: the move never ends.</summary>
public class dfBossMoveRunAway : dfBossMove
{
    public override bool CanChange()
    {
        return false;
    }

    protected override void Move(Vector3 localPos, float deltaTime)
    {
        if (velocity.z < 0f)
        {
            velocity.z = 0f;
        }
    }

    protected override float AnimationAxisVelocity
    {
        get { return velocity.z; }
    }
}
