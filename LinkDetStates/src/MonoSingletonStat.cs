using System;
using System.Collections.Generic;

/// <summary>
/// Book of the MonoSingleton types alive: each registers its DestroyInstance when it wakes.
/// </summary>
public static class MonoSingletonStat
{
    /// <summary>
    /// DestroyInstance of each MonoSingleton type; a type registers once however many times it
    /// wakes.
    /// </summary>
    public static readonly HashSet<Action> DestroyInstanceDelegate = new HashSet<Action>();
}
