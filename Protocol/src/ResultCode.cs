namespace Protocol
{
/// <summary>Result ids (PromptInfo.wID) of item purchases.</summary>
public enum ResultCode
{
	ResultCode_BuyPhysicalPointExceed = 5391,
}
}
