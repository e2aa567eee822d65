/// <summary>
/// Enumerations for scripted action kinds, event kinds, trigger kinds, scene animation mode and
/// vehicle-follow type.
/// </summary>
public enum NssActionType
{
	None,
	ChangeCamera,
	AccelerateVehecle,
	ChangePickState,
	ShakeCamera,
	PlayCarAnimation,
	ChangeTimeSpeed,
	PlayCarAnimationList,
	ActionListQueue,
	AddGravity,
	CarCollision,
	PlayScenceAnimation,
	PlaySceneEffect,
	ActionUIAnimation,
	DestroyScenceObject,
	AddN2o,
	CreatNpc,
	AddRoundCount,
	/// <summary>
	/// Max is 18, one past AddRoundCount, so it can bound arrays indexed by NssActionType.
	/// </summary>
	Max,
}

public enum NssEventType
{
	None,
	TestEventType,
	CollisionEnter,
	CollisionLeave,
}

public enum NssTriggerType
{
	None,
	TriggerActionByCollision,
	Max,
}

public enum NssScenceAnimMode
{
	Once,
	Loop,
}

public enum NssFollowVehicleType
{
	A,
	B,
	C,
	TypeEnd,
}
