namespace Protocol
{
/// <summary>Kind of a train-task description (TrainTaskDescInfo.bType).</summary>
public enum TrainTaskType
{
	TRAIN_TASK_TYPE_CHAPTER = 1,
}
}
