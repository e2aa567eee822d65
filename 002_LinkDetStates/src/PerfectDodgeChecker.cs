/// <summary>
/// Yuri's perk: at high speed, a chance to dodge NPC items touched (held by ssPlayerVehicle).
/// </summary>
public class PerfectDodgeChecker
{
}
