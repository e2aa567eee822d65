namespace Protocol
{
/// <summary>Protocol enum TASK_STATUS.</summary>
public enum TASK_STATUS
{
	ETS_NOT_FNSH = 0,
}
}
