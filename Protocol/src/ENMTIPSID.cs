namespace Protocol
{
/// <summary>Tip ids (PromptInfo.wID) of the gift-package purchase.</summary>
public enum ENMTIPSID
{
	ENMTIPSID_GIFT_PACKAGE_QUOTA_USED_OUT = 5381,
	ENMTIPSID_GIFT_PACKAGE_NOT_IN_VISIBLE_TIME = 5382,
}
}
