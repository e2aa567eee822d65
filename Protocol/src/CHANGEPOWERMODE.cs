namespace Protocol
{
/// <summary>Mode of a change-power request (bChangePowerMode): 1 starts the slow charge, 2 pays to finish at once.</summary>
public enum CHANGEPOWERMODE
{
	CHANGEPOWERMODE_PAYER = 2,
}
}
