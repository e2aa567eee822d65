namespace Protocol
{
/// <summary>Bit index in CSReqGetGlobalCfgPara.ullFlag of a global-config section; after the ENMREQGLOBALCFGFLAG masks (bits 0-24).</summary>
public enum ENMGETCFGFLAG
{
	ENMGETCFGFLAG_TCAR_ACTIVE = 25,
	ENMGETCFGFLAG_GIFT_PACKAGE = 26,
}
}
