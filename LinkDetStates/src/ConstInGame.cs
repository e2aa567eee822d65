/// <summary>
/// Fixed numbers of the game.
/// </summary>
public static class ConstInGame
{
    public const int SECONDS_PER_DAY = 24 * 60 * 60;
}
