namespace Protocol
{
/// <summary>Protocol enum ENMLANGUAGE.</summary>
public enum ENMLANGUAGE
{
	ENM_LANGUAGE_ENGLISH = 1, // the index of "English" in ssUtil.languages, which lists the languages in enum order
}
}
