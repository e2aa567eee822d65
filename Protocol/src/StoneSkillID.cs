namespace Protocol
{
/// <summary>Protocol enum StoneSkillID.</summary>
public enum StoneSkillID
{
	KCRUSH = 0,
	KERUSH = 1,
	KGOLD = 2,
	KKNOCK = 3,
}
}
