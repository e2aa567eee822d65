namespace Protocol
{
/// <summary>Protocol enum PLAYERPRIVACYFLAGIDX: bit numbers of a player's szPrivacyFlag (ssPlayerInfo.GetPrivacyFlag). The
/// friend list, the world PVP friend list and the friend item read and toggle the refuse-challenges bit, and the rank
/// lists and friend screens the refuse-hearts (tires) bit, each under its own spelling; a spelling for the same bit is written as
/// that member, listed after it, and shares its number.</summary>
public enum PLAYERPRIVACYFLAGIDX
{
	ANYONE_CAN_SEND_FRIEND_HEART = 0,
	PLAYERPRIVACYFLAGIDX_ACCEPTHEART = ANYONE_CAN_SEND_FRIEND_HEART,
	EPPFI_BEY_SEND_TIRE = ANYONE_CAN_SEND_FRIEND_HEART,
	PLAYERPRIVACYFLAGIDX_SHIELD_EXCHG_FRIENDS_HEART = ANYONE_CAN_SEND_FRIEND_HEART,
	EPPFI_BEY_PVP = 1,
	PLAYERPRIVACYFLAGIDX_SHIELD_CHALLENGE = EPPFI_BEY_PVP,
	PLAYERPRIVACYFLAG_ACCEPT_CHALLENGE_REQUEST = EPPFI_BEY_PVP,
	PLAYERPRIVACYFLAGIDX_POINTINFO = 4,
	PLAYERPRIVACYFLAGIDX_RECV_GIFT_REQ = 5,
	RECVGIFT = 9,
	Max = 10,
}
}
