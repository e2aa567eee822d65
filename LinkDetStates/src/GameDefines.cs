/// <summary>
/// Enumerations for the steps of a race, the top-level module state, the world being played and the
/// login method.
/// </summary>
public enum InGameStep
{
	None,
	InGameStart,
	StartShow,
	StartSkill,
	CountDown,
	InRacing,
	EndedShow,
	EndedMenu,
	InGameFinished,
}

public enum ModuleStateType
{
	ModuleStateLobby,
	ModuleStateGame,
	/// <summary>
	/// ModuleStateMax is 2, the number of states declared before it.
	/// </summary>
	ModuleStateMax,
}

public enum PlayWorld
{
	None,
	ClassicalWorld,
	DriftWorld,
}

public enum LoginType
{
	QuickLogin,
	LoginFB,
	LoginWX,
	LoginGuest,
	LoginZalo,
	LoginLanmeza,
}
