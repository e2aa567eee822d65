/// <summary>
/// Behaviour tree an actor of the drift race runs.
/// </summary>
public enum BTType
{
    Player,
    GeneralNPCAI,
    LargeNPCAI,
    BossNPCAI,
    BackgroundNPCAI,
}
