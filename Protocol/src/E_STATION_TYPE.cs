namespace Protocol
{
/// <summary>Protocol enum E_STATION_TYPE.</summary>
public enum E_STATION_TYPE
{
	STATION_TYPE_ELITE = 0,
}
}
