namespace Protocol
{
/// <summary>Protocol enum ENMEQUIPMENTSKILL.</summary>
public enum ENMEQUIPMENTSKILL
{
	ENMEQUIPMENTSKILL_COINDOUBLE = 0,
}
}
