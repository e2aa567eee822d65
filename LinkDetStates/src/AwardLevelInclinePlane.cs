/*
 * Returns this object to its pool at once whenever it is enabled while the player is in normal
 * boss or rock-fall mode.
 */
using UnityEngine;

public class AwardLevelInclinePlane : BaseBehaviour
{
    protected override void OnEnable()
    {
        base.OnEnable();

        if (ssPlayerVehicle.InNormalBossMode || ssPlayerVehicle.InRockFallMode)
        {
            CachedPool.Recycle(-1f, false); // 立即回收
        }
    }
}
