/// <summary>
/// Enumerations for the animation play mode, the boost effect kind and the race-car effect kind;
/// the last two end in Max.
/// </summary>
public enum NssVehicleAnimMode
{
	Once,
	Loop,
}

public enum N2oEffectType
{
    N2oNormal,
    N2oSuper,
    N2oPerfect,
    BoostSmall,
    BoostStart,
    Max
}

public enum RaceCarEffectType
{
    N2oEatSmall,
    N2oEatBig,
    CollisionDestroy,
    Max
}
