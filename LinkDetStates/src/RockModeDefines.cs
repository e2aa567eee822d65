/// <summary>
/// Enumerations for rock-mode escape grades and rock-mode sound effects; COUNT is 5, the number of
/// sounds declared before it.
/// </summary>
public enum RockEscType
{
	ESC_PERFECT,
	ESC_SUCCESS,
	ESC_DANGER,
}

public enum RockModeSoundEffect
{
	DustAppear,
	RockFall,
	RockPass,
	RockBreak,
	PerfectEscape,
	COUNT,
}
