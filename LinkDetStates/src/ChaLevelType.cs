/// <summary>
/// Grade of a close pass (cut-in) on another car.
/// </summary>
public enum ChaLevelType
{
    None,
    Normal,
    Good,
    Great,
    Perfect,
}
