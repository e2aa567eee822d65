/// <summary>
/// Layer of a theme-track brush, as stored in the brush data.
/// </summary>
public enum BrushLayer
{
    FUNCTIONTILE = 0,
    NPC = 1,
    ITEM = 2,
    TRIGGER = 3,
}
