/// <summary>
/// Event IDs for transform animations, numbered one apart from 1000 to 1005.
/// </summary>
public enum TransformAnimEvent
{
    ETAE_AntiGravityBeam_OnTrowCar = 1000,
    ETAE_AntiGravityBeam_HideLinkedLine = 1001,
    ETAE_AntiGravityBeam_Explosion = 1002,
    ETAE_Boomerang_ThrowBoomerang = 1003,
    ETAE_Boomerang_CatchBoomerang = 1004,
    ETAE_ICERAIN_ThrowRain = 1005,
}
