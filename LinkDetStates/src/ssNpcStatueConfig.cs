/// <summary>
/// Config of a statue NPC; it carries only the NPC fields (the damage of running into it uncut
/// and its wake-up distance).
/// </summary>
public class ssNpcStatueConfig : ssNpcConfig
{
}
