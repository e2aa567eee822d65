/*
 * Thin wrappers over UnityEngine.Debug logging and line drawing. Each method carries
 * Conditional("UNITY_EDITOR"), so calls to it are dropped, including evaluation of their
 * arguments, wherever that symbol is not defined. Inside the editor, IsDebugBuild acts as a second
 * gate.
 */
using UnityEngine;
using System;


public static class CustomDebug
{
    private static readonly bool IsDebugBuild = true;

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object message)
    {
        if (IsDebugBuild) { Debug.Log(message); }

    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object message, UnityEngine.Object context)
    {
        if (IsDebugBuild) { Debug.Log(message, context); }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogError(object message)
    {
        if (IsDebugBuild) { Debug.LogError(message); }

    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (IsDebugBuild) { Debug.LogError(message, context); }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message)
    {
        // message.ToString() is called directly, so a null message throws NullReferenceException
        // here, unlike the Log overloads.
        if (IsDebugBuild) { Debug.LogWarning(message.ToString()); }


    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (IsDebugBuild) { Debug.LogWarning(message.ToString(), context); }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end,
                                Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
        if (IsDebugBuild) { Debug.DrawLine(start, end, color, duration, depthTest); }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void DrawRay(Vector3 start, Vector3 dir,
                               Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
        if (IsDebugBuild) { Debug.DrawRay(start, dir, color, duration, depthTest); }
    }

    /// <summary>
    /// Throws a plain Exception when the condition is false, regardless of IsDebugBuild. Like the
    /// other methods, its calls disappear outside the editor.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Assert(bool condition)
    {
        if (!condition)
        {
            throw new System.Exception();
        }
    }
}
