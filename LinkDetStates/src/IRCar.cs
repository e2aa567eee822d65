/// <summary>
/// Limits of the item race car.
/// </summary>
public static class IRCar
{
    /// <summary>
    /// Item race skill ids run below this; a larger id from the server is an unknown skill.
    /// </summary>
    public const uint IR_PLAYER_SKILL_MAX = (uint)Protocol.IR_PLAYER_SKILL.MAXPLAYERSKILL;
}
