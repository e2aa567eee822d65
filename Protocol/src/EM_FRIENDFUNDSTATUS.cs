namespace Protocol
{
/// <summary>Protocol enum EM_FRIENDFUNDSTATUS.</summary>
public enum EM_FRIENDFUNDSTATUS
{
	FRIENDFUND_READ = 0,
}
}
