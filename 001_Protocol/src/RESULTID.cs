namespace Protocol
{
/// <summary>Protocol enum RESULTID.</summary>
public enum RESULTID
{
	RESULTID_REQUEST_INVALID_TOKEN = 0,
}
}
