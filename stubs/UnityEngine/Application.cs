// Stand-in for UnityEngine: Time, Application, Screen, SystemInfo, PlayerPrefs, Debug and the exceptions.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static float s_Time;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_FixedTime;
        private static float s_SavedDeltaTime;
        private static int s_FrameCount;
        private static float s_TimeScale = 1f;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get { return s_FrameCount; } }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f) throw new ArgumentException("Time.timeScale is out of range. Needs to be between 0 and 100.");
                s_TimeScale = value;
            }
        }

        internal static void Advance(float unscaled)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaled;
            s_DeltaTime = Mathf.Min(unscaled, maximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static bool BeginFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_FixedTime + fixedDeltaTime > s_Time) return false;
            s_FixedTime += fixedDeltaTime;
            s_SavedDeltaTime = s_DeltaTime;
            s_DeltaTime = fixedDeltaTime;
            return true;
        }

        internal static void EndFixedStep() { s_DeltaTime = s_SavedDeltaTime; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        internal sealed class PendingLevel
        {
            public int Index;
            public bool Additive;
            public AsyncOperation Operation;
        }

        internal static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
        internal static string s_TemporaryCachePath = Path.Combine(Path.GetTempPath(), "unity-cache");
        internal static bool s_QuitRequested;
        private static PendingLevel s_Pending;
        internal static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback s_LogCallback;

        // The engine makes sure these folders exist.
        public static string persistentDataPath { get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; } }
        public static string temporaryCachePath { get { Directory.CreateDirectory(s_TemporaryCachePath); return s_TemporaryCachePath; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        // The game is an Android build; the player stands in for that device.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "it": return SystemLanguage.Italian;
                    case "ru": return SystemLanguage.Russian;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "th": return SystemLanguage.Thai;
                    case "vi": return SystemLanguage.Vietnamese;
                    case "id": return SystemLanguage.Indonesian;
                    case "tr": return SystemLanguage.Turkish;
                    case "ar": return SystemLanguage.Arabic;
                    case "nl": return SystemLanguage.Dutch;
                    case "pl": return SystemLanguage.Polish;
                }
                return SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name) { Request(name, -1, false); }
        public static void LoadLevel(int index) { Request(null, index, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Request(null, index, false).Operation; }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Request(name, -1, true).Operation; }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Request(null, index, true).Operation; }

        private static PendingLevel Request(string name, int index, bool additive)
        {
            s_Pending = new PendingLevel { Index = index, Additive = additive, Operation = new AsyncOperation() };
            Debug.Log("Loading level " + (name ?? index.ToString()) + (additive ? " (additive)" : string.Empty));
            return s_Pending;
        }

        internal static PendingLevel TakePendingLevel()
        {
            PendingLevel p = s_Pending;
            s_Pending = null;
            return p;
        }

        internal static void LevelLoaded(PendingLevel level)
        {
            level.Operation.m_IsDone = true;
        }

        public static void Quit() { s_QuitRequested = true; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot: " + filename + " (nothing is rendered)"); }

        public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [stand-in: nothing is rendered]"; } }
        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value ?? string.Empty; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        public static void Save() { }
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + text);
            Application.LogCallback cb = Application.s_LogCallback;
            if (cb != null) cb(text, type == LogType.Log ? string.Empty : Environment.StackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
        public static int GetRuntimeMemorySize(Object o) { return (object)o == null ? 0 : o.RuntimeMemorySize; }
    }
}
