// Stand-in for Tencent iMSDK: the SDK's log, written to the console.
using System;

namespace Tencent.iMSDK
{
    public static class IMLog
    {
        public enum Level
        {
            Log = 0,
            Error = 2,
        }

        static Level sLevel = Level.Log;

        public static void setLevel(Level level) { sLevel = level; }

        public static void Log(string message)
        {
            if (sLevel <= Level.Log) Console.WriteLine("[IMSDK] " + message);
        }

        public static void LogError(string message)
        {
            if (sLevel <= Level.Error) Console.Error.WriteLine("[IMSDK] " + message);
        }
    }
}
