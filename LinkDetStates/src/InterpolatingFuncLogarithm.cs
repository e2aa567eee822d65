using System;

/// <summary>
/// Logarithmic ease from StartValue to TargetValue over AnimationSpan: fast at first, slowing
/// towards the target (log10 of 1 + 9t for the elapsed share t). Points outside the span clamp to
/// the ends.
/// </summary>
class InterpolatingFuncLogarithm : InterpolatingFunction
{
    private double mTarget;
    private double mStart;
    private double mSpan;

    public double TargetValue { set { mTarget = value; } }
    public double StartValue { set { mStart = value; } }
    public double AnimationSpan { set { mSpan = value; } }

    public double GetValueAtPoint(double pointSpan)
    {
        if (mSpan <= 0.0)
        {
            return mTarget;
        }
        double t = Math.Max(0.0, Math.Min(1.0, pointSpan / mSpan));
        return mStart + (mTarget - mStart) * Math.Log10(1.0 + 9.0 * t);
    }
}
