/// <summary>
/// Thresholds of the friend lists.
/// </summary>
public static class ssConstValue
{
    /// <summary>
    /// A weekly race score counts (is shown and graded) only above this.
    /// </summary>
    public const uint MinEfficientScore = 0;
}
