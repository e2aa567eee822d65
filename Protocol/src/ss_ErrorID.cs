namespace Protocol
{
/// <summary>Friend result ids (PromptInfo.wID); a missing openid is the token-invalid id of the friend channel reply.</summary>
public enum ss_ErrorID
{
	CANT_FIND_FRIEND_OPENID = 10543,
	FRIEND_AICAR = 10560,
}
}
