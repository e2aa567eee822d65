namespace Protocol
{
/// <summary>Client close-tags under their feature names.</summary>
public static class TagCloseType
{
	public const ENMCLIENTTAGCLOSETTYPE CTT_StationSweepSwitch = ENMCLIENTTAGCLOSETTYPE.SWEEP;
}
}
