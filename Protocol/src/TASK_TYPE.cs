namespace Protocol
{
/// <summary>Protocol enum TASK_TYPE.</summary>
public enum TASK_TYPE
{
	TT_STORY_TASK = 0,
	TT_VIP_TIP_TASK = 1,
	TYPE_NON = 2,
}
}
