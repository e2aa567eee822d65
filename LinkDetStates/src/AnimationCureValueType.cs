/// <summary>
/// Three value kinds; int16 is another name for TYPE_SCALE_UNSHORT's value.
/// </summary>
public enum AnimationCureValueType
{
    TYPE_SCALE_UNSHORT,
    TYPE_FLOAT,
    TYPE_CONST,
    int16 = TYPE_SCALE_UNSHORT,
}
