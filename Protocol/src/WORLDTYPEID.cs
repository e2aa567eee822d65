namespace Protocol
{
/// <summary>World a request concerns (bWorldType), numbered as PlayWorld.</summary>
public enum WORLDTYPEID
{
	WORLDTYPE_CLASSICAL = 1,
	WORLDTYPE_DRIFT = 2,
}
}
