/// <summary>
/// Marks the add-lap action on the start and finish lines: a car crossing the line counts one
/// more lap.
/// </summary>
public class NssAddRoundCountParams : NssActionParam
{
}
