/*
 * Behavior-tree condition that compares the signed difference float1 minus float2 against distance
 * using the chosen operation. It returns Success when the comparison holds and Failure otherwise.
 * OnReset sets the operator back to LessThan and writes zero into all three shared values.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

//这个是范围判定，当distance只是一个浮点数而非Vec3的时候
[TaskCategory("Basic/Math")]
[TaskDescription("Performs comparison between two floats: less than, less than or equal to, equal to, not equal to, greater than or equal to, or greater than.")]
public class BTCompareFloatDist : Conditional
{
    public enum Operation { LessThan, LessThanOrEqualTo, EqualTo, NotEqualTo, GreaterThanOrEqualTo, GreaterThan }
    [Tooltip("The operation to perform")]
    public Operation operation;
    [Tooltip("The first float")]
    public SharedFloat float1;
    [Tooltip("The second float")]
    public SharedFloat float2;
    [Tooltip("The float Distance")]
    public SharedFloat distance;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    // Returns success if the comparison returns true, otherwise failure.
    public override TaskStatus OnUpdate()
    {
        // The difference is signed, not absolute. For example, float1 = 3 and float2 = 8 give -5,
        // so LessThan with distance 2 succeeds even though the values are 5 apart.
        var leftr = (float1.Value - float2.Value); //减
        var rightr = (distance.Value);

        switch (operation) //comparison
        {
            case Operation.LessThan:
                return leftr < rightr ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.LessThanOrEqualTo:
                return leftr <= rightr ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.EqualTo:
                // This is an exact float comparison, so the difference must equal distance bit for
                // bit to succeed.
                return leftr == rightr ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.NotEqualTo:
                return leftr != rightr ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.GreaterThanOrEqualTo:
                return leftr >= rightr ? TaskStatus.Success : TaskStatus.Failure;
            case Operation.GreaterThan:
                return leftr > rightr ? TaskStatus.Success : TaskStatus.Failure;
        }

        // This is reached only when operation holds a value outside the six named members, such as
        // an integer cast to the enum.
        return TaskStatus.Failure;
    }

    // Reset to the default values
    public override void OnReset()
    {
        operation = Operation.LessThan;
        float1.Value = 0;
        float2.Value = 0;
        distance.Value = 0;
    }
}
