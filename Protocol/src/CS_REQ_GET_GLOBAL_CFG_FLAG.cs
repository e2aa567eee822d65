namespace Protocol
{
/// <summary>Protocol enum CS_REQ_GET_GLOBAL_CFG_FLAG: a mask for CSReqGetGlobalCfgPara.ullFlag (the month accumulated login config, bit 12, as ENMREQGLOBALCFGFLAG's).</summary>
public enum CS_REQ_GET_GLOBAL_CFG_FLAG
{
	CRGGCF_MONTHACCLOGIN = 0x1000,
}
}
