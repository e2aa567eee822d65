/// <summary>
/// Game-wide numbering.
/// </summary>
public static class Global
{
    /// <summary>
    /// Build indexes of scenes. The small kui-pao track is the first classic race scene.
    /// </summary>
    public enum LevelToLoad
    {
        LEVEL_XIAOKUIPAO = (int)ESceneType.ST_Game,
    }
}
