namespace Protocol
{
/// <summary>Bit index in CSReqGetGlobalCfgPara.ullFlag of a global-config section.</summary>
public enum ENMGETCFGFLAG
{
	ENMGETCFGFLAG_TCAR_ACTIVE = 0,
	ENMGETCFGFLAG_GIFT_PACKAGE = 1,
}
}
