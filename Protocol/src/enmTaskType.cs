namespace Protocol
{
/// <summary>Type of a normal task (TaskDescInfo.bType); a period task runs between dwActiveTaskBeginTime and dwActiveTaskEndTime.</summary>
public enum enmTaskType
{
	enmTaskType_Period = 11,
}
}
