namespace Protocol
{
/// <summary>Protocol enum ENMLottery_Type (a lottery's bType). The four drift draws form the range ssLotteryData.RequestDwLottery
/// accepts, from ELD_DW_ADV_WHEEL to ELD_DW_RD_EXP, the advanced (silver) ones first. dwMenuLottery asks for a draw and
/// dwLotteryResult reads its type back under other spellings (silver one or ten, red diamond one or ten); the jewel
/// lottery's free draw (ELT_JEWEL) is its single draw. Those spellings are written as that member and share its number.</summary>
public enum ENMLottery_Type
{
	ELD_DW_ADV_WHEEL = 1,
	ENMLottery_Type_SilverSmall = ELD_DW_ADV_WHEEL,
	ENMLottery_Silver_One = ELD_DW_ADV_WHEEL,
	ELD_DW_ADV_EXP = 2,
	ENMLottery_Type_SilverBig = ELD_DW_ADV_EXP,
	ENMLottery_Silver_Multi = ELD_DW_ADV_EXP,
	ENMLottery_RedDiamond_One = 3,
	ENMLottery_Type_DiamondSmall = ENMLottery_RedDiamond_One,
	ELD_DW_RD_EXP = 4,
	ENMLottery_Type_DiamondBig = ELD_DW_RD_EXP,
	ENMLottery_RedDiamond_Multi = ELD_DW_RD_EXP,
	ENMLOTTERY_TYPE_JEWEL_ONE = 5,
	ELT_JEWEL = ENMLOTTERY_TYPE_JEWEL_ONE,
	ENMLOTTERY_TYPE_JEWEL_TEN = 6,
	em_LotteryType_FreeKeyList4 = 14,
}
}
