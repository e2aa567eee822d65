using System;
using UnityEngine;

/// <summary>
/// Marker for fields only, one per field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public sealed class RangeAttribute : Attribute
{
    //
    // 摘要:
    //     The maximum allowed value in the range.
    public readonly float max;
    //
    // 摘要:
    //     The minimum allowed value in the range.
    public readonly float min;

    //
    // 摘要:
    //     Attribute used to make a float or int variable in a script be restricted to a
    //     specific range.
    //
    // 参数:
    //   min:
    //     The minimum allowed value.
    //
    //   max:
    //     The maximum allowed value.
    public RangeAttribute(float min, float max)
    {
        // Bounds are stored as passed; nothing here checks that min is not greater than max.
        this.min = min;
        this.max = max;
    }
}
