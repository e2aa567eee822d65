/// <summary>
/// Enumerations for where a launcher is attached, the state of its firing cycle, and when it
/// switches.
/// </summary>
public enum LauncerAttachType
{
	LAUNCHER_ATTACH_TYPE_UNKNOWN = 0,
	LAUNCHER_ATTACH_TYPE_SIDE = 1,
	LAUNCHER_ATTACH_TYPE_FRONT = 2,
	LAUNCHER_ATTACH_TYPE_TOP = 3,
}

public enum LauncherState
{
	LAUNCHER_STATE_INVALID = 0,
	LAUNCHER_STATE_SHOOTING = 1,
	LAUNCHER_STATE_RELOADING = 2,
	LAUNCHER_STATE_FIRERATE = 3,
	LAUNCHER_STATE_FREE = 4,
}

public enum SwitchMode
{
	PER_BULLET,
	PER_SHOOT,
	/// <summary>
	/// PER_ROUND shares the value 0 with PER_BULLET, so the two compare equal.
	/// </summary>
	PER_ROUND = PER_BULLET,
}
