namespace Protocol
{
/// <summary>Protocol enum ETRANSCODE: login result ids (PromptInfo.wID of the login reply), numbered from 1; 0 is the success id (the success row of LocalConfig/TipsFormat), so no error code takes it.</summary>
public enum ETRANSCODE
{
	ETS_Account_WGAccountKeyInvalid = 1,
	ETS_LoginSpecifiedWorld_NotExist = 2,
	ETS_Login_Block = 3,
	ETS_Login_Version_Required = 4,
	ETS_Login_Version_Upgrade = 5,
	ETS_World_NeedWaiting = 6,
}
}
