namespace Protocol
{
/// <summary>Protocol enum GUILD_DUTY_TYPE (a motorcade member's bTitle, CSReqMemberAppoint's title): a plain member is 1 and the master 3,
/// as the motorcade screens test bTitle by number; the vice is 2 and dismissal 0. MenuMotorcadeMemberInfo sends the
/// appointments under one spelling and ssMotorcadeData reads the reply under another (handing over the chairman title
/// drops the sender to team leader; the reply that removes the member from the list answers the dismissal); each is
/// written as that member and shares its number.</summary>
public enum GUILD_DUTY_TYPE
{
	GUILD_DUTY_TYPE_QUIT = 0,
	GUILD_DUTY_MEMBER = GUILD_DUTY_TYPE_QUIT,
	GUILD_DUTY_TYPE_NORMAL = 1,
	GUILD_DUTY_TYPE_VP = 2,
	GUILD_DUTY_TEAMLEADER = GUILD_DUTY_TYPE_VP,
	GUILD_DUTY_TYPE_MASTER = 3,
	GUILD_DUTY_CHAIRMAN = GUILD_DUTY_TYPE_MASTER,
}
}
