using System.Collections.Generic;

/// <summary>
/// How a car shows an item race hit, by damage type (read by ssVehicle.irRealApplyDamage; a type
/// without an entry does nothing). EDT_Animation is a clip name, or "DirectionHit" for the front
/// or back hit clip by where the hitter is; EDT_Lightning and EDT_LightningBlot are effect
/// durations, 0 for the hit's own duration.
/// </summary>
public static class irDamageDisplayParam
{
    public static Dictionary<DamageType, Dictionary<DisplayType, object>> paramDict = new Dictionary<DamageType, Dictionary<DisplayType, object>>
    {
        { DamageType.ITEM_RACE_LIGHTNING, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Lightning, 0f },
                { DisplayType.EDT_LightningBlot, 0f },
            }
        },
        { DamageType.ITEM_RACE_MISSLE, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "PlayerCar_MissleHitShake" },
            }
        },
        { DamageType.ITEM_RACE_MINE, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.ITEM_RACE_RUSH, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.ITEM_RACE_TORNADO, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.ITEM_RACE_GIANT, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
                { DisplayType.EDT_LockControl, true },
            }
        },
        { DamageType.ITEM_RACE_ROADBLOCK, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
        { DamageType.ITEM_RACE_TURTLE, new Dictionary<DisplayType, object>
            {
                { DisplayType.EDT_Animation, "DirectionHit" },
            }
        },
    };
}
