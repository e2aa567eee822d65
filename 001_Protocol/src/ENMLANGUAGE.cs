namespace Protocol
{
/// <summary>Protocol enum ENMLANGUAGE.</summary>
public enum ENMLANGUAGE
{
	ENM_LANGUAGE_ENGLISH = 0,
}
}
