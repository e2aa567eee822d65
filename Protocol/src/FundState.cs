namespace Protocol
{
/// <summary>Friend fund state kept per friend, numbered as FRIEND_FUND_STATUS.</summary>
public enum FundState
{
	NotTaken = (int)FRIEND_FUND_STATUS.FRIEND_FUND_STATUS_YOU_CAN_RECEIVE_FRIEND_FUND,
	Taken = (int)FRIEND_FUND_STATUS.FRIEND_FUND_STATUS_YOU_HAVE_RECEIVED_FRIEND_FUND,
}
}
