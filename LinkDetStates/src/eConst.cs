/// <summary>
/// The numbers 0 and 1 as protocol flag values (false/true, result codes).
/// </summary>
public enum eConst
{
    e0 = 0,
    e1 = 1,
}
