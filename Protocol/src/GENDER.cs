namespace Protocol
{
/// <summary>Protocol enum GENDER.</summary>
public enum GENDER
{
	GENDER_FEMALE = 0,
	GENDER_INVALID = 1,
	GENDER_MALE = 2,
}
}
