namespace Protocol
{
/// <summary>Type of a drift-world daily task (TaskDescInfo.bType); an activity task runs between dwActiveTaskBeginTime and dwActiveTaskEndTime.</summary>
public enum ENM_TaskType
{
	ENM_TaskType_DailyActivityTask = 11,
}
}
