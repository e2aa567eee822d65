/*
 * Enumerations for nitro status and for how nitro was gained, plus a struct holding the nitro
 * status, current and maximum amounts, super-nitro bounds and a small-boost flag.
 */
using UnityEngine;

public enum N2oStatu
{
    DeActive,
    ActiveN2o,
    ActiveSuperN2o,
    ActivePerfectN2o,
    /// <summary>
    /// N2oInit aliases DeActive (0), so a default N2oInfo struct starts with its status set to
    /// N2oInit.
    /// </summary>
    N2oInit = DeActive,
}

public enum N2oAddType
{
    None,
    InitGet,
    AutoCollect,
    N2oItem,
    Drift,
    ChaseCollect,
}

 public struct N2oInfo
{
    public N2oStatu statu;
    public float MaxN2o;
    public float CurN2o;
    public float MinSuperN2o;
    public float MaxSuperN2o;
    public bool HasSmallBoost;
}
