/// <summary>
/// Contract for an interpolation: the start value, target value and span are write-only, and
/// GetValueAtPoint returns the value at a given point along the span.
/// </summary>
interface InterpolatingFunction
{
	double TargetValue { set; }
	double StartValue { set; }
	double AnimationSpan { set; }

	double GetValueAtPoint(double pointSpan);
}
