namespace Protocol
{
/// <summary>Protocol enum ITEMUSETYPE.</summary>
public enum ITEMUSETYPE
{
	ITEMUSETYPE_JEWELEXP = 0,
	ITEMUSETYPE_JEWELPROTECT = 1,
}
}
