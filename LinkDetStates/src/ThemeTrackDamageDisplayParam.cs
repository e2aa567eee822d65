using System.Collections.Generic;

/// <summary>
/// How the player's car shows a theme track hit, by damage type (read by
/// ssPlayerVehicle.ThemeTrackApplyDamage; a type without an entry does no damage). EDT_Animation
/// is a clip name, or "DirectionHit" for the front or back hit clip by where the hitter is;
/// EDT_CameraShake is a camera clip; EDT_FrontCollisionEff plays the front collision particles.
/// </summary>
public static class ThemeTrackDamageDisplayParam
{
    public static Dictionary<DamageType, Dictionary<DisplayType, object>> paramDict = new Dictionary<DamageType, Dictionary<DisplayType, object>>
    {
        { DamageType.THEME_TRACK_TRAIN, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
                { DisplayType.EDT_FrontCollisionEff, true },
                { DisplayType.EDT_CameraShake, "Explosion_Shake" },
            }
        },
        { DamageType.THEME_TRACK_SHARKFIGHTER, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.THEME_TRACK_SHELL, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.THEME_TRACK_STATUE, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
                { DisplayType.EDT_FrontCollisionEff, true },
            }
        },
    };
}
