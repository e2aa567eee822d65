/// <summary>
/// Struct that names a target state and a target inner state as strings.
/// </summary>
public struct StToState
{
	public string ToStateName;
	public string ToInStateName;
}
