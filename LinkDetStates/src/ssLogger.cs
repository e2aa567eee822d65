/*
 * Static logging entry points shaped like UnityEngine.Debug, with message-only and
 * message-plus-context overloads for plain, warning and error output; every method body is empty,
 * so calls have no effect and their arguments are ignored.
 */
using UnityEngine;
using System;

/// <summary>
/// ssLogger提供更高效但风格保持一致的接口，使得
/// 日志输出可以参照自己熟悉的方式，C++，MFC，
/// </summary>
public class ssLogger
{
    public static void Log(object message)
    {
    }

    public static void Log(object message,UnityEngine.Object context)
    {
    }

    static public void Debug_Log( string strLog )
    {
    }


    public static void LogWarning( object message )
    {
    }

    public static void LogWarning( object message,UnityEngine.Object context )
    {
    }
    public static void LogErrorFinalDistribution(object message) {
    }

    public static void LogErrorFinalDistribution(object message,UnityEngine.Object context) {
    }

    public static void LogError(object message) {
    }

    public static void LogError(object message,UnityEngine.Object context) {
    }
    
}
