/// <summary>
/// Config of a shark fighter NPC; it carries only the NPC fields (its contact damage and wake-up
/// distance).
/// </summary>
public class ssSharkFighterConfig : ssNpcConfig
{
}
