/// <summary>
/// Dirk's perk: NPC items touched are destroyed (held by ssPlayerVehicle).
/// </summary>
public class WeaponSystem
{
}
