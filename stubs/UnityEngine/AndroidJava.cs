// Stand-in for UnityEngine: AndroidJavaClass. A call reaches a C# stand-in of the named Java class (the device's part).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public sealed class AndroidJavaClass
    {
        // Java class (simple name) -> the C# class that stands in for it on this machine.
        private static readonly Dictionary<string, Type> s_StandIns = new Dictionary<string, Type>
        {
            { "Utility", typeof(AndroidDevice.Utility) },
            { "FacebookLikeButton", typeof(AndroidDevice.FacebookLikeButton) }
        };

        private readonly Type m_Class;
        private readonly string m_ClassName;

        public AndroidJavaClass(string className)
        {
            m_ClassName = className;
            if (!s_StandIns.TryGetValue(className.Substring(className.LastIndexOf('.') + 1), out m_Class))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        private object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            foreach (MethodInfo m in m_Class.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
                try
                {
                    return m.Invoke(null, args);
                }
                catch (TargetInvocationException e)
                {
                    throw new AndroidJavaException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object value = Invoke(methodName, args);
            if (value == null) return default(T);
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    // The C# stand-ins of the Java classes the game names. They answer from this machine.
    internal static class AndroidDevice
    {
        // The device folders; the player may point them elsewhere.
        internal static string s_CacheDir;
        internal static string s_TombDir;
        internal static string s_Version = string.Empty;

        private static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        // Makes the Java side's UnitySendMessage(objectName, methodName, message) call.
        private static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if ((object)go != null) go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }

        public static class Utility
        {
            private static string s_Clipboard = string.Empty;
            private static string s_Locale = string.Empty;

            public static string GetCacheDir() { return Folder(s_CacheDir ?? Application.temporaryCachePath); }
            public static string GetTombDir() { return Folder(s_TombDir ?? Path.Combine(Application.persistentDataPath, "tomb")); }
            public static string GetVersion() { return s_Version; }

            public static string GetMaxCPUFreq()
            {
                const string file = "/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq";
                try { return File.Exists(file) ? File.ReadAllText(file).Trim() : "N/A"; }
                catch (IOException) { return "N/A"; }
            }

            // There is no signing certificate off the device.
            public static string GetCertMD5() { return string.Empty; }

            // No such app is installed on this machine.
            public static bool IsWeChatSupportApi() { return false; }
            public static bool IsWeChatInstalled() { return false; }
            public static bool IsLanmezaInstalled() { return false; }

            public static void ClipboardHasText(string objectName, string methodName)
            {
                UnitySendMessage(objectName, methodName, s_Clipboard.Length > 0 ? "true" : "false");
            }

            public static void ReadTextFromClipboard(string objectName, string methodName) { UnitySendMessage(objectName, methodName, s_Clipboard); }

            public static bool WriteTextToClipboard(string text)
            {
                s_Clipboard = text ?? string.Empty;
                return true;
            }

            // The app was not opened from a link, so the code is empty.
            public static void GetCodeFromURL(string objectName, string methodName) { UnitySendMessage(objectName, methodName, string.Empty); }

            public static void ShowAlertDialog(string title, string message, string cancelButtonTitle)
            {
                Debug.Log("[Alert] " + title + ": " + message + " [" + cancelButtonTitle + "]");
            }

            public static void SetLocale(string locale) { s_Locale = locale ?? string.Empty; }

            // The app's Android string resources are not here, so the default is the answer.
            public static string GetLocalString(string key, string defaultValue) { return defaultValue; }

            public static void SendMailTo(string language, string type, string openId)
            {
                Debug.Log("[Mail] language=" + language + " type=" + type + " openid=" + openId + " locale=" + s_Locale);
            }
        }

        public static class FacebookLikeButton
        {
            public static Rect Frame { get; private set; }
            public static string GoButtonText { get; private set; }
            public static string Info { get; private set; }
            public static string GoUrl { get; private set; }

            public static void initialize(int x, int y, int w, int h) { Frame = new Rect(x, y, w, h); }
            public static void setGoButtonText(string text) { GoButtonText = text; }

            public static void unityShow(string info, string goUrl)
            {
                Info = info;
                GoUrl = goUrl;
            }
        }
    }
}
