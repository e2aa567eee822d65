namespace Protocol
{
/// <summary>Protocol enum ENMBUFFERTYPE.</summary>
public enum ENMBUFFERTYPE
{
	ENMBUFFERTYPE_RACER = 0,
	ENMBUFFERTYPE_VEHICLE = 1,
}
}
