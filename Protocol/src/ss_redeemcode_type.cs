namespace Protocol
{
/// <summary>Mail kinds (MailContent.bType) of redeemed rewards; the second-world car comes in a drift-world mail.</summary>
public enum ss_redeemcode_type
{
	redeemcode_second_world_car = (int)ENMMAILTYPE.ENMMAILTYPE_DRIFTWORLD,
}
}
