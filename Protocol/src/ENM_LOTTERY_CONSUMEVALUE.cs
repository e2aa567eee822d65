namespace Protocol
{
/// <summary>Protocol enum ENM_LOTTERY_CONSUMEVALUE (how a drift draw is paid, sent as bIsFreeJewelLottery). A paid draw is 0, as
/// dwLotteryResult asks for the same draw again by number; it is the kind ssLotteryData.RequestDwLottery checks the
/// player can pay, and dwMenuLottery's normal draw. The free silver and red diamond draws are the kinds it leaves to the
/// server. dwMenuLottery's spellings are written as that member and share its number.</summary>
public enum ENM_LOTTERY_CONSUMEVALUE
{
	TLT_SILVER = 0,
	ENM_LOTTERY_CONSUMEVALUE_NORAML = TLT_SILVER,
	TLT_RDTROPHY = 1,
	ENM_LOTTERY_CONSUMEVALUE_DIAMOND_FREE = TLT_RDTROPHY,
	TLT_TROPHY = 2,
	ENM_LOTTERY_CONSUMEVALUE_SILVER_FREE = TLT_TROPHY,
}
}
