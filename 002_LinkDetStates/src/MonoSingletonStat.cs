using System;
using System.Collections.Generic;

/// <summary>
/// Book of the MonoSingleton types alive: each registers its DestroyInstance when it wakes, so
/// all of them can be torn down at once (back to login, restart).
/// </summary>
public static class MonoSingletonStat
{
    /// <summary>
    /// DestroyInstance of each MonoSingleton type; a type registers once however many times it
    /// wakes.
    /// </summary>
    public static readonly HashSet<Action> DestroyInstanceDelegate = new HashSet<Action>();

    /// <summary>
    /// Destroys every registered singleton instance and forgets them.
    /// </summary>
    public static void DestroyAllInstances()
    {
        List<Action> destroyers = new List<Action>(DestroyInstanceDelegate);
        DestroyInstanceDelegate.Clear();
        for (int i = 0; i < destroyers.Count; i++)
        {
            destroyers[i]();
        }
    }
}
