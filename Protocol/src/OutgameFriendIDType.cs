namespace Protocol
{
/// <summary>Kind of id an out-of-game friend list request carries (bIDType).</summary>
public enum OutgameFriendIDType
{
	OUTGAME_FRIEND_IDTYPE_OPEN = 1,
}
}
