/// <summary>
/// 前一块的X位置.
/// </summary>
public enum ACCBlockPos
{
    /// <summary>
    /// None is value 0, so a default or unset position reads as None.
    /// </summary>
    None,
    Front,
    FrontLeft,
    FrontRight,
}
