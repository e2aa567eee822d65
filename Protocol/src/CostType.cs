namespace Protocol
{
/// <summary>Index into MoneyUseInfoArray.astMoneyUseInfo of a currency (0 gold, 1 trophy, 2 point).</summary>
public enum CostType
{
	TYPE_TROPHY = 1,
}
}
