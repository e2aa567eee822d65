namespace Protocol
{
/// <summary>Protocol enum CHAT_MSG_TYPE. Starts at 1: the game drops a chat message whose type is 0.</summary>
public enum CHAT_MSG_TYPE
{
	CHAT_MSG_TYPE_NORMAL = 1,
	CHAT_MSG_TYPE_PRIVATE = 2,
	CHAT_MSG_TYPE_REDPACKET = 3,
	CHAT_MSG_TYPE_RED_PACKET = CHAT_MSG_TYPE_REDPACKET,
	CHAT_MSG_TYPE_SYSTEM = 4,
	CHAT_MSG_TYPE_SYSTEM_PROMP = 5,
}
}
