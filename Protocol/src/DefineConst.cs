namespace Protocol
{
/// <summary>Item sub-type ids of random shop items (ItemShopRandomProc).</summary>
public class DefineConst
{
	/// <summary>
	/// Ids run from 1 to 11 with no gaps. Other code sees the number, not the name, so existing
	/// values must stay fixed.
	/// </summary>
	public const uint ITEM_SUB_TYPE_BUFFER_CHECK_POINT_SCORE_BONUS = 1;
	public const uint ITEM_SUB_TYPE_BUFFER_EFFICIENT_GAS = 2;
	public const uint ITEM_SUB_TYPE_BUFFER_EMERGENT_GAS = 3;
	public const uint ITEM_SUB_TYPE_BUFFER_EXP_BONUS = 4;
	public const uint ITEM_SUB_TYPE_BUFFER_GOLD_BONUS = 5;
	public const uint ITEM_SUB_TYPE_BUFFER_MAGNITUDE = 6;
	public const uint ITEM_SUB_TYPE_BUFFER_MASS_ENLARGER = 7;
	public const uint ITEM_SUB_TYPE_BUFFER_RACER = 8;
	public const uint ITEM_SUB_TYPE_BUFFER_RADAR = 9;
	public const uint ITEM_SUB_TYPE_BUFFER_SUPER_NITRO = 10;
	public const uint ITEM_SUB_TYPE_BUFFER_VEHICLE = 11;
}
}
