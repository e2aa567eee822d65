namespace Protocol
{
/// <summary>Protocol enum ENMLottery_Type.</summary>
public enum ENMLottery_Type
{
	ELD_DW_ADV_EXP = 0,
	ELD_DW_ADV_WHEEL = 1,
	ELD_DW_RD_EXP = 2,
	ELT_JEWEL = 3,
	ENMLOTTERY_TYPE_JEWEL_ONE = 4,
	ENMLOTTERY_TYPE_JEWEL_TEN = 5,
	ENMLottery_RedDiamond_Multi = 6,
	ENMLottery_RedDiamond_One = 7,
	ENMLottery_Silver_Multi = 8,
	ENMLottery_Silver_One = 9,
	ENMLottery_Type_DiamondBig = 10,
	ENMLottery_Type_DiamondSmall = 11,
	ENMLottery_Type_SilverBig = 12,
	ENMLottery_Type_SilverSmall = 13,
	em_LotteryType_FreeKeyList4 = 14,
}
}
