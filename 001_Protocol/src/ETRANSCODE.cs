namespace Protocol
{
/// <summary>Protocol enum ETRANSCODE.</summary>
public enum ETRANSCODE
{
	ETS_Account_WGAccountKeyInvalid = 0,
	ETS_LoginSpecifiedWorld_NotExist = 1,
	ETS_Login_Block = 2,
	ETS_Login_Version_Required = 3,
	ETS_Login_Version_Upgrade = 4,
	ETS_World_NeedWaiting = 5,
}
}
