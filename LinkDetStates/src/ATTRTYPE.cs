/// <summary>
/// Quality attribute shown on an item icon; NONE shows no quality.
/// </summary>
public enum ATTRTYPE
{
    ENMATTRTYPE_NONE = 0,
}
