/*
 * Collects reset callbacks and runs each one, skipping nulls, when ResetStaticMember is called.
 */
using System.Collections.Generic;

public class StaticMemberHandlers
{
    public delegate void ResetDelegate();
    /// <summary>
    /// Because this is a set, it keeps an equal delegate only once and gives no fixed run order.
    /// </summary>
    private static HashSet<ResetDelegate> DataResetDelegate = new HashSet<ResetDelegate>();

    public static void AddStaticMemberHandler(ResetDelegate reset)
    {
        DataResetDelegate.Add(reset);
    }

    public static void ResetStaticMember()
    {
        foreach (ResetDelegate d in DataResetDelegate)
        {
            if (d != null)
            {
                d();
            }
        }
    }
}
