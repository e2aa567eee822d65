namespace Protocol
{
/// <summary>Protocol enum USER_RATE.</summary>
public enum USER_RATE
{
	RATE_A = 0,
	RATE_B = 1,
	RATE_S = 2,
}
}
