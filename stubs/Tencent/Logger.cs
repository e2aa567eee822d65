// Stand-in for the Apollo log (ApolloTools.Log) Logger, global as the game calls it: writes to the console.
using System;

public static class Logger
{
    public static void DebugLog(string message)
    {
        Console.WriteLine(message);
    }

    public static void ErrorLog(string message)
    {
        Console.Error.WriteLine(message);
    }
}
