namespace Protocol
{
/// <summary>Status of a task (TaskInfo.bStatus): in progress, ready to claim, claimed.</summary>
public enum enmTaskStatus
{
	enmTaskStatus_Uncompleted = 0,
	enmTaskStatus_NotFinished = 1,
	enmTaskStatus_Completed = 2,
}
}
