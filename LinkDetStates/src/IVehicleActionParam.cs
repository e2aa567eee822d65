/// <summary>
/// Contract for action parameters: an integer action ID and a generic Clone&lt;T&gt; whose result
/// can be typed as any IVehicleActionParam.
/// </summary>
public interface IVehicleActionParam
{
	int ActionID { get; }
	T Clone<T>() where T : IVehicleActionParam;
}
