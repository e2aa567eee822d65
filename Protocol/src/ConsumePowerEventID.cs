namespace Protocol
{
/// <summary>Protocol enum ConsumePowerEventID.</summary>
public enum ConsumePowerEventID
{
	CarCollision = 0,
}
}
