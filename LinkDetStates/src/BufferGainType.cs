/// <summary>
/// What a buffer gained the player in a race (GameDataStaticMgr.AddGain).
/// </summary>
public enum BufferGainType
{
    BGT_ENERGYBOMB_DESTROY_CAR,
    BGT_GHOST_PASS,
    BGT_MACHINEGUN_DESTROY_CAR,
    BGT_MAGNETIC_GOLD,
    BGT_NO2_DESTROY_CAR,
    BGT_LARGER_TRANS_DESTROY_CAR,
    BGT_CRAZYRUSH_DESTROY_CAR,
}
