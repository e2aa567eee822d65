namespace Protocol
{
/// <summary>Protocol enum TASKSTATUS.</summary>
public enum TASKSTATUS
{
	TASK_STATUS_CANCELD = 0,
	TASK_STATUS_FINISHED = 1,
}
}
