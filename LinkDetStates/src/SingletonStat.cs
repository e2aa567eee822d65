/*
 * Holds a shared set of clear callbacks that Singleton instances register into.
 */
using System.Collections.Generic;

class SingletonStat
{
    public delegate void DestroyInstance();
    public static HashSet<DestroyInstance> DestroyInstanceDelegate = new HashSet<DestroyInstance>();
}
