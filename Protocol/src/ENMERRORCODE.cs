namespace Protocol
{
/// <summary>Result ids (PromptInfo.wID) of guild and gem requests; a full gem bag shares 5173 with the gift-package reply.</summary>
public enum ENMERRORCODE
{
	ERR_DEFAULT_CFG_ALL = 5401,
	ERR_GEMMANAGER_NOT_ENOUGH_UNLOCK = 5173,
	ERR_GUILD_NOT_EXIST = 10301,
}
}
