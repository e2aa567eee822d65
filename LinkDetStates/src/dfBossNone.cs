using UnityEngine;

/// <summary>The boss keeps its place beside the player.</summary>
public class dfBossNone : dfBossMove
{
    public override bool CanChange()
    {
        return true;
    }

    protected override void Move(Vector3 localPos, float deltaTime)
    {
        velocity = Vector3.zero;
    }
}
