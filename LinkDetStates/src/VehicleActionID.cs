/// <summary>
/// Identifies the kinds of vehicle action; Action_End is 7, the number of actions declared before
/// it.
/// </summary>
public enum VehicleActionID
{
	ActionDrift,
	ActionSteer,
	ActinSpeedUp,
	ActionSpeedDown,
	ActionCrusie,
	ActionLaneMove,
	ActionAddSteer,

	Action_End
}
