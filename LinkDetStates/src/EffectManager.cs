/*
 * Enumerations for the kinds of boost effect prefab and the start, still and stop phases of an
 * effect.
 */
using UnityEngine;

public enum N2oEffectPrefabType
{
    N2oNormal,
    N2oSuper,
    N2oPerfect1,
    N2oPerfect2,
    BoostSmall,
    BoostStart,
    Max
}

public enum N2oEffectStatu
{
    Start,
    Still,
    Stop
}
