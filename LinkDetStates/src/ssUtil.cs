/*
 * Gathers the game client's static helpers in one class: a first-run step that turns packaged OGG
 * sounds into WAV files, calls forwarded to a Java utility class through the Android bridge,
 * server-clock estimation, award and tip text building, country and language lookups, bit-flag
 * tests, memory dumps to log files, tutorial overlay objects and assorted transform and string
 * helpers. Server time enters through RefreshServerTime and is then extrapolated with the engine's
 * real-time clock by the other time helpers. Static fields act as shared state: the flag words
 * tested by the Check* methods, cached device facts and a two-slot object snapshot buffer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using UnityEngine;
using Tencent.iMSDK;
using Protocol;
using SSRes;

public static class ssUtil
{
    /// <summary>
    /// Native query into the Mono runtime; DumpAssets divides its result by 1024 to report the used
    /// managed heap in kB.
    /// </summary>
    [DllImport("mono")]
    public static extern long mono_gc_get_used_size();

    /// <summary>
    /// Companion native query giving the total Mono heap size, also reported in kB by DumpAssets.
    /// </summary>
    [DllImport("mono")]
    public static extern long mono_gc_get_heap_size();
    
    /// <summary>
    /// Native converter called once per listed sound by ConvertOgg2Wav with a full source path and
    /// a full target path.
    /// </summary>
    [DllImport("Ogg2WavPlugin")]
	public static extern int PluginConvertOgg2Wav(string oggFile, string wavFile);

    #region Constant
    /// <summary>
    /// Each constant here is the name of a static Java method that javaUtilClass.CallStatic
    /// invokes, so a rename on either side must be matched on the other.
    /// </summary>
    public const string maxCpuFreq = "GetMaxCPUFreq";
    public const string certMd5 = "GetCertMD5";
    public const string cacheDir = "GetCacheDir";
    public const string tombDir = "GetTombDir";
    public const string launchWebVew = "LaunchWebView";
    public const string showAlertDialog = "ShowAlertDialog";
    public const string getLocalString = "GetLocalString";
    public const string setLocale = "SetLocale";
    public const string sendMailTo = "SendMailTo";
    public const string getVersion = "GetVersion";

    public const string textInClipboard = "ClipboardHasText";
    public const string readFromClipboard = "ReadTextFromClipboard";
    public const string writeToClipboard = "WriteTextToClipboard";
    public const string getCodeFromURL = "GetCodeFromURL";
    public const string wechatSupportApi = "IsWeChatSupportApi";
    public const string wechatInstalled = "IsWeChatInstalled";
    public const string lanmezaInstalled = "IsLanmezaInstalled";
    private const string mDllname = "mono";
    #endregion

    #region Public Util Methods
    /// <summary>
    /// Shared vector, time and name values that callers can reuse instead of constructing new
    /// instances.
    /// </summary>
    public static readonly Vector3 ZeroVect = new Vector3(0.0f, 0.0f, 0.0f);
    public static readonly Vector3 OneVect = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Epoch used by GetNowSecondsSinc1970; it is a writable static, so the seconds it yields
    /// depend on it staying at this value.
    /// </summary>
    public static DateTime InitTime = new DateTime(1970, 1, 1);
    public static readonly Quaternion IdentityQuat = new Quaternion(0, 0, 0, 1);
    /// <summary>
    /// Placeholder that SnapShotUnityObject stores for objects whose name is the empty string, so
    /// snapshot logs show a visible token instead of a blank.
    /// </summary>
    public static readonly string EmptyName = "_empty_name_";
    public static readonly string ZeroString = "0";
    /// <summary>
    /// Last server time in seconds handed to RefreshServerTime; stays 0 until the first refresh, so
    /// the time helpers before then count from zero.
    /// </summary>
    public static long ServerTime = 0;
    /// <summary>
    /// Engine real-time (seconds since startup) at the moment of the last RefreshServerTime; the
    /// elapsed time since this mark is added to ServerTime.
    /// </summary>
    public static float lastUpdateSeverTime = 0;
    /// <summary>
    /// Client clock minus server clock in seconds, as measured in RefreshServerTime.
    /// </summary>
    public static int deltaTime = 0;
    /// <summary>
    /// Java bridge built once at class load; every platform call in this class goes through it, so
    /// the class's static initialisation needs the Android runtime.
    /// </summary>
    public static AndroidJavaClass javaUtilClass = new AndroidJavaClass("com.tencent.game.infiniteracer2.utility.Utility");
    
    /// <summary>
    /// Coroutine for the first launch: converts the OGG sounds, then writes a marker file and
    /// deletes the OGG folder. The marker is written only when conversion did not flag a failure,
    /// while the OGG folder is removed in either case.
    /// </summary>
    public static IEnumerator PrepareForRun(ProgressNotifyDelegate notifyProgress)
    {
        string oggSrcPath = Utility.streamingAssetsPath + "/Sounds_Ogg/";
		// InitFailed is checked before conversion and again afterwards because ConvertOgg2Wav can
		// set it when a listed source file is missing.
		if (!Zalvolio_Logo.InitFailed)
		{
            // Runs the conversion on the logo object's coroutine runner and waits for it to finish
            // before the marker and cleanup steps.
            yield return Zalvolio_Logo.Instance.StartCoroutine(ConvertOgg2Wav(oggSrcPath, Utility.streamingAssetsPath + "/Sounds/", notifyProgress));
        }
        
        try
        {
			// Re-checked here so that a conversion that just failed does not leave a completion
			// marker behind.
			if (!Zalvolio_Logo.InitFailed)
			{
				// 生成标记文件
	            TextAsset logVerAsset = Resources.Load("LocalConfig/ExtSoundsVer") as TextAsset;
	            // The marker's file name is the text content of the ExtSoundsVer asset, so
	            // changing that asset's text changes which marker file is looked for.
	            StreamWriter sw = new StreamWriter(Utility.streamingAssetsPath + "/" + logVerAsset.text);
	            sw.WriteLine("Completed!");
	            sw.Close();
	            Resources.UnloadAsset(logVerAsset);
			}

            // 清理ogg音频资源
            if (Directory.Exists(oggSrcPath))
            {
                // Recursive delete of the source folder frees the space taken by the OGG copies
                // once WAV files exist.
                Directory.Delete(oggSrcPath, true);
            }
        }
        catch (Exception e)
        {
            // Any failure in marker writing or deletion is only logged; the coroutine still
            // finishes normally.
            ssLogger.Log(e.Message);
        }
        yield return null;
    }

    /// <summary>
    /// Cache for Version; the empty string means not yet fetched.
    /// </summary>
    private static string ver = string.Empty;
    public static string Version
    {
        get
        {
            // Because emptiness marks the cache as unfilled, a Java call that returns an empty
            // string is repeated on the next read.
            if (string.IsNullOrEmpty(ver))
            {
				if (javaUtilClass != null)
				{
                	ver = javaUtilClass.CallStatic<string>(getVersion);
				}
				else
				{
					// Fallback used when no Java bridge object exists.
					ver = "1.1.0.1700";
				}
            }
            return ver;
        }
    }

    public static bool FirstRun
    {
        get
        {
            // First run is judged purely by the absence of the ssFont file under the streaming
            // assets path.
            return !File.Exists(Utility.streamingAssetsPath + "/ssFont");
        }
    }
    
    
    /// <summary>
    /// Writes List.txt into a StreamingAssets subfolder, one line per file: the path relative to
    /// that folder, without extension and with forward slashes. ConvertOgg2Wav reads this list back
    /// and appends .ogg and .wav to each line.
    /// </summary>
    public static void GenerateFileList(string DirPath)
    {
        // Built from Application.dataPath, so this resolves to the project's asset folder and is
        // meant to run where that folder is writable.
        string filePath = Application.dataPath + "/StreamingAssets/" + DirPath + "/";
        // Includes files in all nested folders, so nested sounds produce lines such as fx/hit.
        string[] fileNames = Directory.GetFiles(filePath, "*.*", SearchOption.AllDirectories);
        StreamWriter sw = new StreamWriter(filePath + "/List.txt");
        foreach (string file in fileNames)
        {
            // Skips engine .meta files, version-control folders and the list file itself so the
            // list holds only real assets.
            if (!file.EndsWith(".meta") && !file.Contains(".svn") && !file.Contains("List.txt"))
            {
                FileInfo fi = new FileInfo(file);
                // Strips the folder prefix; for example a file at <folder>/fx/hit.ogg becomes
                // fx/hit.ogg here.
                string name = fi.FullName.Remove(0, filePath.Length);
                // Cuts at the last dot, turning fx/hit.ogg into fx/hit.
                name = name.Remove(name.LastIndexOf('.'));
                // Normalises Windows separators so the list reads the same on every platform.
                name = name.Replace('\\', '/');
                sw.WriteLine(name);
            }
        }
        sw.Close();
    }
    
    /// <summary>
    /// Returns the most recently written file matching the pattern in one folder (not subfolders),
    /// or null when no file qualifies. Files older than limitSeconds are skipped; the default limit
    /// lets every file through.
    /// </summary>
    public static string GetLatestFile(string path, string searchPattern, double limitSeconds = double.MaxValue)
    {
        string latestFile = null;
        string[] files = Directory.GetFiles(path, searchPattern);
        // Tracks the smallest age in ticks; starting at the maximum lets the first candidate win.
        long minTicks = long.MaxValue;
        foreach (string file in files)
        {
            // Age is measured against local DateTime.Now, which matches the local time
            // File.GetLastWriteTime returns.
            TimeSpan diff = DateTime.Now - File.GetLastWriteTime(file);
            if (diff.TotalSeconds > limitSeconds)
            {
                continue;
            }
            // A file whose write time is in the future has a negative age and is therefore
            // preferred over any past file.
            if (diff.Ticks < minTicks)
            {
                minTicks = diff.Ticks;
                latestFile = file;
            }
        }
        return latestFile;
    }

    /// <summary>
    /// Deletes matching files in one folder; a file that cannot be deleted is skipped and the loop
    /// goes on with the rest.
    /// </summary>
    public static void DeleteFiles(string path, string searchPattern)
    {
        string[] files = Directory.GetFiles(path, searchPattern);
        foreach (string file in files)
        {
            try
            {
                File.Delete(file);
            }
			catch (Exception)
			{
            }
		}
    }

    /// <summary>
    /// Tests one bit of a 64-bit buffer mask; for example type value 3 checks mask 8, and the 1ul
    /// literal keeps shifts up to 63 in range.
    /// </summary>
    public static bool HasBuffer(ulong bufferArray, EBufferType type)
    {
        return !((bufferArray & (1ul << (int)type)) == 0);
    }




    
    /// <summary>
    /// Coroutine that converts each sound named in Path/List.txt from Path/&lt;name&gt;.ogg to
    /// targetPath/&lt;name&gt;.wav. Path and targetPath are expected to end with a separator, since
    /// list entries are appended directly.
    /// </summary>
    public static IEnumerator ConvertOgg2Wav(string Path, string targetPath, ProgressNotifyDelegate notifyProgress)
    {
        string listFilePath = Path + "/List.txt";
        StreamReader sr = null;
        try
        {
            // A missing or unreadable list ends the coroutine at once, with no conversion and no
            // failure flag set.
            sr = new StreamReader(listFilePath);
        }
        catch (Exception e)
        {
            ssLogger.Log(e.Message);
            yield break;
        }
        List<string> fileList = new List<string>();
        // The list is read fully and closed before any conversion, so the file is not held open
        // across frames.
        while (!sr.EndOfStream)
        {
            fileList.Add(sr.ReadLine());
        }
        sr.Close();

        // Progress is the fraction of entries processed; with 4 entries the callback receives
        // 0.25, 0.5, 0.75 and 1.0.
        int fileCount = fileList.Count;
        for (int i = 0; i < fileCount; ++i)
        {
            string filePath = fileList[i];
            FileInfo waveFileInfo = new FileInfo(targetPath + filePath + ".wav");
            // Creates nested target folders such as Sounds/fx before the plugin writes into them.
            if (!waveFileInfo.Directory.Exists)
            {
                waveFileInfo.Directory.Create();
            }

            string srcFullPath = Path + filePath + ".ogg";
            // Only existing sources are converted; a missing one triggers the failure path below.
            if (File.Exists(srcFullPath))
            {
                PluginConvertOgg2Wav(srcFullPath, waveFileInfo.FullName);
            }
			else if (!Zalvolio_Logo.InitFailed)
			{
				// Set once so the alert dialog is shown for the first missing file only.
				Zalvolio_Logo.InitFailed = true;
				// The dialog text comes from localization keys and is displayed through the Java
				// bridge.
				ShowAlertDialog(Localization.instance.Get("AlertDialogTitle"), 
								Localization.instance.Get("InitFailedAlertMessage"), 
								Localization.instance.Get("AlertDialogCancelButtonTitle"));
			}

            // The frame yield sits inside this check, so without a progress callback all files
            // convert within a single frame.
            if (notifyProgress != null)
            {
                notifyProgress((float)(i + 1) / (float)fileCount);
                yield return null;
            }
        }
    }
    /// <summary>
    /// Sums system and graphics memory in megabytes; for example 768 plus 256 equals 1024, which
    /// still counts as low memory.
    /// </summary>
    public static bool IsLowMemDeivce()
    {
        return SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize <= 1024;
    }
    #endregion
    
    public static void SetTargetFPS(int fps)
    {
		Application.targetFrameRate = 30;
    }
    
	#region All Platform Call
    /// <summary>
    /// These methods forward to the Java utility class; the return value, when present, comes
    /// straight from the Java method.
    /// </summary>
    public static bool IsWeChatSupport()
    {
        return javaUtilClass.CallStatic<bool>(wechatSupportApi);
    }
    
    public static bool IsWeChatInstalled()
    {
        return javaUtilClass.CallStatic<bool>(wechatInstalled);
    }

    public static bool IsLanmezaInstalled()
    {
        return javaUtilClass.CallStatic<bool>(lanmezaInstalled);
    }

    /// <summary>
    /// Rather than returning a value, these clipboard and URL calls pass the GameObject's name and
    /// a method name along to the Java side.
    /// </summary>
    public static void ClipboardHasText(GameObject go, string method)
    {
        javaUtilClass.CallStatic(textInClipboard, go.name, method);
    }
    
    public static void ReadFromClipboard(GameObject go, string method)
    {
        javaUtilClass.CallStatic(readFromClipboard, go.name, method);
    }
    
    public static bool WriteToClipboard(string text)
    {
        return javaUtilClass.CallStatic<bool>(writeToClipboard, text);
    }
    
    public static void GetCodeFromURL(GameObject go, string method)
    {
        javaUtilClass.CallStatic(getCodeFromURL, go.name, method);
    }
    
    public static void ShowAlertDialog(string title, string message, string cancelButtonTitle)
    {
        javaUtilClass.CallStatic(showAlertDialog, title, message, cancelButtonTitle);
    }

    /// <summary>
    /// Constant property; any caller comparing against it sees 1.
    /// </summary>
    public static int ZaloChannelFBLogin
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns "release" when the ENM_CLIENT_DISABLE_TYPE_MALAY_PAYMENT bit of ullDisableFlag is
    /// set and "test" otherwise, so the result depends on that flag word having been filled first.
    /// </summary>
    public static string MidasEnv
    {
        get
        {
            if (CheckDisableFlag(Protocol.ENMCLIENTDISABLETTYPE.ENM_CLIENT_DISABLE_TYPE_MALAY_PAYMENT))
            {
                return "release";
            }
            else
            {
                return "test";
            }
        }
    }

    /// <summary>
    /// Chooses "ca" when the ENM_CLIENT_DISABLED_TYPE_MALAY_IDC bit is set and "hk" otherwise,
    /// using the same disable flag word.
    /// </summary>
    public static string MidasIDC
    {
        get
        {
            if (CheckDisableFlag(Protocol.ENMCLIENTDISABLETTYPE.ENM_CLIENT_DISABLED_TYPE_MALAY_IDC))
            {
                return "ca";
            }
            else
            {
                return "hk";
            }
        }
    }
    
    /// <summary>
    /// Pushes the current localization language code to the Java side.
    /// </summary>
    public static void UpdateLocale()
    {
        javaUtilClass.CallStatic(setLocale, Localization.instance.I18nLanguageCode);
    }
    /// <summary>
    /// Looks up a string through the Java side, passing defaultValue along with the key.
    /// </summary>
    public static string LocalString(string key, string defaultValue = "")
    {
        return javaUtilClass.CallStatic<string>(getLocalString, key, defaultValue);
    }

    /// <summary>
    /// Sends the current language, a type string and the player's open ID to the Java mail method;
    /// the ID stays "Unknown" when no login result exists.
    /// </summary>
    public static void SendEmail(string type)
    {
        string lan = Localization.instance.currentLanguage;
        string openid = "Unknown";

        IMLoginResult result = IMLogin.Instance.GetLoginResult();
        if (result != null)
        {
            openid = result.OpenId;
        }
        javaUtilClass.CallStatic(sendMailTo, lan, type, openid);
    }

	/// <summary>
	/// Builds a hyphen-joined string of eight parts: four fixed values, the login channel, game ID
	/// and open ID in slots 4 to 6, then a fixed suffix in slot 7. Without a login result it
	/// returns an empty string instead.
	/// </summary>
	public static string Pf
	{
		get
		{
			string[] content = new string[8];
			content[0] = "IEG_iTOP";
			content[1] = "2001";
			content[2] = "android";
			content[3] = "2011";
			content[7] = "FC";
			// openid
			IMLoginResult result = IMLogin.Instance.GetLoginResult();
			if (result != null)
			{
				content[4] = result.Channel;
				content[5] = result.GameId.ToString();
				content[6] = result.OpenId;
				return String.Join("-", content);
			}
			return string.Empty;
		}
	}

    /// <summary>
    /// Cache for MaxCPUFreq; -1 means not fetched or not parseable.
    /// </summary>
    private static int _MaxCPUFreq = -1;
    public static int MaxCPUFreq
    {
        get
        {
            // If the Java side answers "N/A" or a non-number, the cache stays -1, so each later
            // read calls Java again.
            if (_MaxCPUFreq == -1)
            {
                string Max = javaUtilClass.CallStatic<string>(maxCpuFreq);
                if (Max != "N/A")
                { 
                    long freq = -1;
                    if (Int64.TryParse(Max, out freq))
                    {
                        // The Java value is divided by 1000 with integer division; for example
                        // "1800000" becomes 1800.
                        _MaxCPUFreq = (int)(freq / 1000);
                    }
                }
            }
            return _MaxCPUFreq;
        }
    }

    /// <summary>
    /// Not cached: each read calls the Java method again.
    /// </summary>
    public static string AndroidCertMD5
    {
        get
        {
            return javaUtilClass.CallStatic<string>(certMd5);
        }
    }

    /// <summary>
    /// Tri-state cache: -1 unknown, 0 no, 1 yes, so the device name is inspected only on the first
    /// read.
    /// </summary>
    private static int _IsPowerVRGPU = -1;
    public static bool IsPowerVRGPU
    {
        get
        {
            if (_IsPowerVRGPU == -1)
            {
                // A plain case-sensitive substring test on the reported graphics device name.
                if (SystemInfo.graphicsDeviceName.Contains("PowerVR"))
                {
                    _IsPowerVRGPU = 1;
                }
                else
                {
                    _IsPowerVRGPU = 0;
                }
            }
            return _IsPowerVRGPU == 1;
        }
    }

    #endregion
    
    #region Network Util

    /// <summary>
    /// Success is decided by the player profile's tip table for the prompt's ID.
    /// </summary>
    public static bool IsSuccessfulResponse(PromptInfo promptInfo)
    {
        return ssPlayerProfile.Instance.IsSuccessfulTip(promptInfo.wID);
    }
    
    /// <summary>
    /// Copies the shared fields into an existing friend-list record; unlike
    /// ConvertVisibleInfoToFriendInfo, it sets the level to 0 and leaves the other friend-list
    /// fields untouched.
    /// </summary>
    public static void Copy(PlayerVisibleBaseInfoForFriendList Dest, PlayerVisibleBaseInfo Src)
    {
        Dest.bGender = Src.bGender;
        Dest.dwMaxSingleGameScoreThisWeek = Src.dwMaxSingleGameScoreThisWeek;
        Dest.ullEnlareMaxSingleGameScoreThisWeek = Src.ullEnlareMaxSingleGameScoreThisWeek;
        Dest.dwMaxSingleGameScoreVehicleThisWeek = Src.dwMaxSingleGameScoreVehicleThisWeek;
        Dest.dwUID = Src.stID.dwUID;
        Dest.szName = Src.szName;
        Dest.szPlayerPotraitURL = Src.szPlayerPotraitURL;
        Dest.szPrivacyFlag = Src.szPrivacyFlag;
        Dest.wLevel = 0;
    }
    
    /// <summary>
    /// Builds a message from a prompt: looks up the format for the prompt ID and fills placeholders
    /// {0} to {9} from the prompt's typed arguments.
    /// </summary>
    public static string GetTipsString(PromptInfo promptInfo)
    {
        string fmt = ssPlayerProfile.Instance.GetTipFormat(promptInfo.wID);
        
        // Unknown IDs use the format stored under 9999999, with the prompt ID as its only
        // argument.
        if (string.IsNullOrEmpty(fmt))
        {
            return string.Format(ssPlayerProfile.Instance.GetTipFormat(9999999), (int)promptInfo.wID);
        }
        
        // Ten slots match the ten placeholders a format may use.
        object[] tmpArgs = new object[10];
        
        // The argument type byte decides which union field is read; each type is boxed into the
        // matching slot.
        for (int i = 0; i < promptInfo.stArgs.bNum; ++i)
        {
            Protocol.ArgData data = promptInfo.stArgs.astArgs[i];
            switch ((ARGDATATYPE)data.bType)
            {
                case ARGDATATYPE.ARGTYPE_FLOAT:
                    tmpArgs[i] = 0f;
                    tmpArgs[i] = data.stValue.fFloatValue;
                    break;
                case ARGDATATYPE.ARGTYPE_INT:
                    tmpArgs[i] = 0;
                    tmpArgs[i] = data.stValue.iIntValue;
                    break;
                case ARGDATATYPE.ARGTYPE_STRING:
                    // String arguments are carried as UTF-8 byte arrays and decoded here.
                    tmpArgs[i] = StringUtility.UTF8BytesToString(ref data.stValue.stStringValue.szValue);
                    break;
                case ARGDATATYPE.ARGTYPE_UINT:
                    tmpArgs[i] = (uint)0;
                    tmpArgs[i] = data.stValue.dwUintValue;
                    break;
                // An argument of an unlisted type leaves its slot null, which string.Format prints
                // as empty text.
                default:
                    break;
            }
        }
        
        // Slots past the supplied count are filled with empty strings, so a format referencing
        // more placeholders than arguments still formats without error.
        for (int i = promptInfo.stArgs.bNum; i < 10; ++i)
        {
            tmpArgs[i] = string.Empty;
        }
        
        return string.Format(fmt, tmpArgs);
    }
    
    /// <summary>
    /// Negative expiry means no expiry and yields the localized "forever"; other values are shown
    /// as a duration.
    /// </summary>
    public static string GetExpireStringEx(int exptime)
    {
        if (exptime < 0)
            return Localization.instance.Get("forever");
        else
            return GetExpireString((uint)exptime);
    }
    
    /// <summary>
    /// Picks the largest unit under which the value is at least 1: 45 gives seconds, 3599 gives 59
    /// minutes, 7200 gives 2 hours.
    /// </summary>
    public static string GetExpireString(uint second)
    {
        Localization localization = Localization.instance;
        // Seconds per day.
        uint DAY = 24 * 3600;
        if (second < 60)
        {
            return second.ToString() + " " + localization.Get("seconds");
        }
        else if (second < 3600)
        {
            return (second / 60).ToString() +" "+ localization.Get("minutes");
        }
        else if (second < DAY)
        {
            return (second / 3600).ToString() + " " + localization.Get("hours");
        }
        else
        {
            // Whole days are shown exactly; a partial day rounds up, so 90000 seconds (1 day plus
            // 3600) shows 2 days.
            if (second % DAY == 0)
            {
                return (second / DAY).ToString() +" "+ localization.Get("day");
            }
            else
            {
                return (second / DAY + 1).ToString() +" "+ localization.Get("day");
            }
        }
    }
    
    /// <summary>
    /// Estimates current server time in seconds as the last received server time plus real time
    /// elapsed since then, rounded to whole seconds. For example ServerTime 1000 received at 50.0
    /// s, read at 53.6 s, gives 1004.
    /// </summary>
    public static int GetCurrentServerTime()
    {
		return (int)(ServerTime + Mathf.RoundToInt(Time.realtimeSinceStartup - lastUpdateSeverTime));
    }

    /// <summary>
    /// Same estimate as GetCurrentServerTime, returned as an unsigned value.
    /// </summary>
    public static uint GetCurrentServerTimeUint()
    {
        return (uint)(ServerTime + Mathf.RoundToInt(Time.realtimeSinceStartup - lastUpdateSeverTime));
    }

    /// <summary>
    /// Treats the value as Unix seconds in UTC and converts it to the device's local time.
    /// </summary>
    public static DateTime ConvertServerTime2LocalDataTime(uint serverTime)
    {
        // The UTC kind is set here so ToLocalTime applies the device offset.
        DateTime dtm = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        dtm = dtm.AddSeconds(serverTime).ToLocalTime();
        return dtm;
    }

    /// <summary>
    /// Returns the span between two server timestamps, or a zero span when the end is not after the
    /// begin.
    /// </summary>
    public static TimeSpan ConvertServerTime2TimeSpan(uint serverTimeBegin, uint serverTimeEnd)
    {
        if (serverTimeEnd > serverTimeBegin)
        {
            DateTime beginTime = ConvertServerTime2LocalDataTime(serverTimeBegin);
            DateTime endTime = ConvertServerTime2LocalDataTime(serverTimeEnd);
            return endTime.Subtract(beginTime);
        }
        else
        {
            return new TimeSpan();
        }
    }

    /// <summary>
    /// Remaining time for something obtained at obtainTime and valid for validTime seconds; for
    /// example obtained at 1000 with 600 s validity, at server time 1300 gives 300 s left.
    /// </summary>
    public static string GetRestTime(uint obtainTime, int validTime)
    {
        int diff = (int)(validTime + obtainTime - GetCurrentServerTime());
        // A zero or negative remainder counts as expired.
        if (diff <= 0)
        {
            return Localization.instance.Get("alreadyexpired");
        }
        try
        {
            // The localized "Remain" text is used as a format with the duration as {0}.
            return string.Format(Localization.instance.Get("Remain"), GetExpireString((uint)diff));
        }
        catch
        {
            // If that format is malformed, the plain duration text is returned instead.
            return GetExpireString((uint)diff);
        }
    }
    
    /// <summary>
    /// Describes how long ago a server timestamp was, and returns the elapsed seconds through the
    /// out parameter.
    /// </summary>
    public static string GetTimeDesc(uint sendTime, out int seconds)
    {
        seconds = GetServerSeconds(sendTime);
        Localization localization = Localization.instance;
        // Chinese texts join number and unit with no space; all other languages use one space.
        string blank = localization.currentLanguage.Contains("Chinese") ? string.Empty : " ";
        // Zero or negative elapsed time shows as "just now", which covers timestamps slightly
        // ahead of the estimated server clock.
        if (seconds <= 0)
        {
            return localization.Get("justnow");
        }
        else if (seconds < 60)
        {
            // Each branch uses integer division, so 150 s shows 2 minutes and 86399 s shows 23
            // hours.
            return string.Format(localization.Get("TimeDescAgo"), seconds + blank + localization.Get("seconds"));
        }
        else if (seconds < 3600)
        {
            return string.Format(localization.Get("TimeDescAgo"), seconds / 60 + blank + localization.Get("minutes"));
        }
        else if (seconds < 86400)
        {
            return string.Format(localization.Get("TimeDescAgo"), seconds / 3600 + blank + localization.Get("hours"));
        }
        else
        {
            return string.Format(localization.Get("TimeDescAgo"), seconds / 86400 + blank + localization.Get("day"));
        }
    }
    
    /// <summary>
    /// Maps an award to a type key string and fills the count, award content type and item type.
    /// Item awards take their key from the item's type; gold, tire and trophy awards use fixed
    /// keys, and any other content type is read as experience.
    /// </summary>
    public static string GetAwardTypeAndCount(Protocol.AwardInfo award, out int count, out Protocol.ENMAWARDCONTENTTYPE giftType, out SSRes.THINGTYPE itemType)
    {
        string type = null;
        // The out parameters get defaults first so every path leaves them assigned.
        giftType = (Protocol.ENMAWARDCONTENTTYPE)award.bContentType;
        itemType = (SSRes.THINGTYPE)0;
        switch (giftType)
        {
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_ITEM:
                // If the item ID is not found, count stays 0 and the key stays null.
                count = 0;
                uint iItemId = award.stContent.stItemValue.dwItemID;
                Thing item = ssPlayerProfile.Instance.GetThing(iItemId);
                if (item != null)
                {
                    // An item of item type 3 whose value is -1 is shown with count 1 instead of
                    // -1.
                    if (award.stContent.stItemValue.bItemType == 3 && award.stContent.stItemValue.iItemValue == -1)
                    {
                        count = 1;
                    }
                    else
                    {
                        count = award.stContent.stItemValue.iItemValue;
                    }
                    itemType = (SSRes.THINGTYPE)item.chType;
                    switch (itemType)
                    {
                        case SSRes.THINGTYPE.THING_VEHICLE_FRAGMENT:
                            type = "Big" + iItemId;
                            break;
                        case SSRes.THINGTYPE.THING_QUICK_RACER:
                            type = "QuickRacer" + iItemId;
                            break;
                        case SSRes.THINGTYPE.THING_VEHICLE:
                            // Vehicle awards are resolved to an actual vehicle ID before forming
                            // the key.
                            iItemId = ssVehicleInfo.GetActualVehicleID(award.stContent.stItemValue);
                            type = iItemId.ToString();
                            break;
                        case SSRes.THINGTYPE.THING_ITEM:
                            if (irPVPSkillData.IsSkillFrag(iItemId))
                            {
                                // Skill fragments map to skill enum names by offset; an item ID
                                // 10000021 would give skill value 1 and that value's enum name.
                                uint skillID = iItemId - 10000020;
                                type = ((Protocol.IR_PLAYER_SKILL)skillID).ToString();
                            }
                            else if (iItemId == 10000013)
                            {
                                // This single item has its own key instead of the general Thing
                                // prefix.
                                type = "ThingPVPTicket";
                            }
                            else if (iItemId == 10000104 || iItemId == 10000105 || iItemId == 10000109)
                            {
                                //直接返回ItemId
                                return iItemId.ToString();
                            }
                            else
                            {
                                // Remaining plain items use "Thing" followed by the numeric ID.
                                type = "Thing" + iItemId;
                            }
                            break;
                        case SSRes.THINGTYPE.THING_RACER:
                            type = iItemId.ToString();
                            break;
                        case SSRes.THINGTYPE.THING_DRIVER_CARD:
                            type = iItemId.ToString();
                            break;
                        case SSRes.THINGTYPE.THING_DROPMATERIAL:
                        case SSRes.THINGTYPE.THING_DROPGEAR:
                            // Material and gear keys come from the drop data's icon field rather
                            // than from the ID.
                            DropMaterial matInfo = GemsDataManager.Instance.GetResourceDropParam(iItemId);
                            type = StringUtility.UTF8BytesToString(ref matInfo.szIcon);
                            break;
                        case SSRes.THINGTYPE.THING_DROPEQUIPMENT_FRAGMENT:
                        case SSRes.THINGTYPE.THING_DROPEQUIPMENT:
                        case SSRes.THINGTYPE.THING_DROPDC:
                            type = iItemId.ToString();
                            break;
                        // Unrecognised item types give an empty key, unlike a missing item which
                        // gives null.
                        default:
                            type = string.Empty;
                            break;
                    }
                }
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_GOLD:
                count = (int)award.stContent.dwGoldNum;
                type = "ThingGold";
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TIRE:
                count = (int)award.stContent.dwTireNum;
                type = "ThingHeart";
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TROPHY:
                count = (int)award.stContent.dwTrophyNum;
                type = "FriendBounsDiamond1";
                break;
            // Any content type not matched above is read from the experience field.
            default:
                count = (int)award.stContent.dwExpNum;
                type = "ThingExp";
                break;
        }
        return type;
    }

    /// <summary>
    /// Same layout as GetAwardTypeAndCount with a different set of keys; here the count for items
    /// is always the raw item value, with no special case for -1.
    /// </summary>
    public static string GetEliteAwardType(Protocol.AwardInfo award, out int count, out Protocol.ENMAWARDCONTENTTYPE giftType, out SSRes.THINGTYPE itemType)
    {
        string type = null;
        giftType = (Protocol.ENMAWARDCONTENTTYPE)award.bContentType;
        itemType = (SSRes.THINGTYPE)0;
        switch (giftType)
        {
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_ITEM:
                count = 0;
                uint iItemId = award.stContent.stItemValue.dwItemID;
                Thing item = ssPlayerProfile.Instance.GetThing(iItemId);
                if (item != null)
                {
                    count = award.stContent.stItemValue.iItemValue;
                    itemType = (SSRes.THINGTYPE)item.chType;
                    switch (itemType)
                    {
                        case SSRes.THINGTYPE.THING_VEHICLE_FRAGMENT:
                            type = "Big" + iItemId;
                            break;
                        case SSRes.THINGTYPE.THING_QUICK_RACER:
                            type = "QuickRacer" + iItemId;
                            break;
                        case SSRes.THINGTYPE.THING_VEHICLE:
                            type = iItemId.ToString();
                            break;
                        case SSRes.THINGTYPE.THING_ITEM:
                            // Only this one item keeps a Thing key; every other plain item shares
                            // the Batch_Luckily key.
                            if (iItemId == 10000102)
                            {
                                type = "Thing" + iItemId;
                            } else
                            {
                                type = "Batch_Luckily";
                            }
                            
                            break;
                        case SSRes.THINGTYPE.THING_RACER:
                            type = iItemId.ToString();
                            break;
                        case SSRes.THINGTYPE.THING_DRIVER_CARD:
                        case SSRes.THINGTYPE.THING_DROPMATERIAL:
                        case SSRes.THINGTYPE.THING_DROPGEAR:
                            type = iItemId.ToString();
                            break;
                        default:
                            type = string.Empty;
                            break;
                    }
                }
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_GOLD:
                count = (int)award.stContent.dwGoldNum;
                type = "Batch_Gold";
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TIRE:
                count = (int)award.stContent.dwTireNum;
                type = "Batch_Luckily";
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TROPHY:
                count = (int)award.stContent.dwTrophyNum;
                type = "Batch_Diamond";
                break;
            // As in the sibling method, unmatched content types read the experience field.
            default:
                count = (int)award.stContent.dwExpNum;
                type = "Batch_Luckily";
                break;
        }
        return type;
    }

    /// <summary>
    /// Returns a display name and count for an award; unlike the type-key methods, experience has
    /// its own case and unknown content types yield an empty name with count 0.
    /// </summary>
    public static string GetAwardNameAndCount(Protocol.AwardInfo award, out int count)
    {
        string type = null;
        ENMAWARDCONTENTTYPE giftType = (Protocol.ENMAWARDCONTENTTYPE)award.bContentType;
        
        switch (giftType)
        {
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_ITEM:
                count = 0;
                uint iItemId = award.stContent.stItemValue.dwItemID;
                Thing item = ssPlayerProfile.Instance.GetThing(iItemId);
                if (item != null)
                {
                    count = award.stContent.stItemValue.iItemValue;
                    // Item names are stored as UTF-8 byte arrays in the item table.
                    type = StringUtility.UTF8BytesToString(ref item.szName);
                }
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_GOLD:
                count = (int)award.stContent.dwGoldNum;
                type = Localization.instance.Get("Thing_Name_10000001");
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TIRE:
                count = (int)award.stContent.dwTireNum;
                type = Localization.instance.Get("Thing_Name_10000000");
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_TROPHY:
                count = (int)award.stContent.dwTrophyNum;
                type = Localization.instance.Get("Thing_Name_10000004");
                break;
            case ENMAWARDCONTENTTYPE.ENM_AWARD_CONTENT_TYPE_EXP:
                count = (int)award.stContent.dwExpNum;
                type = Localization.instance.Get("Thing_Name_10000003");
                break;
            default:
                count = 0;
                type = string.Empty;
                break;
        }
        return type;
    }

    #endregion

    /// <summary>
    /// Maps the two-letter codes produced by CountryISOName to currency codes; the keys follow the
    /// enum names, so the United Kingdom entry is "UK".
    /// </summary>
    public static Dictionary<string, string> countryMoney = new Dictionary<string, string>()
    {
        {"AR", "ARS"},
        {"BR", "BRL"},
        {"CA", "CAD"},
        {"FR", "EUR"},
        {"DE", "EUR"},
        {"HK", "HKD"},
        {"IT", "EUR"},
        {"MY", "MYR"},
        {"MX", "MXN"},
        {"NZ", "NZD"},
        {"PT", "EUR"},
        {"RU", "RUB"},
        {"ES", "EUR"},
        {"TW", "TWD"},
        {"TH", "THB"},
        {"TR", "TRY"},
        {"UK", "GBP"},
        {"US", "USD"},
        {"VN", "VND"},
        {"AU", "AUD"},
    };
    
    public static string CountryISOName(ENMCOUNTRY country)
    {
        // Unknown and the enum's begin marker both fall back to "US"; otherwise characters 4 and 5
        // of the enum name are taken, so ENM_AR_ARGENTINA gives "AR".
        if (country == ENMCOUNTRY.ENM_COUNTRY_UNKNOWN || country == ENMCOUNTRY.ENM_COUNTRY_BEGIN)
            return "US";
        else
            return country.ToString().Substring(4, 2);
    }
    
    public static string CountryCurrency(ENMCOUNTRY country)
    {
        string ISOName = CountryISOName(country);
        // Codes missing from countryMoney fall back to "USD"; for example ENM_UK_UNITEDKINGDOM
        // gives "UK" and then "GBP".
        if (countryMoney.ContainsKey(ISOName))
        {
            return countryMoney[ISOName];
        }
        return "USD";
    }
    
    #region ENMCOUNTRY_Index
    // 国家code  对应  枚举
    public static Protocol.ENMCOUNTRY CountryCode2CountryEnum(int countryNo)
    {
        // Numbers not listed in the switch return the unknown value.
        Protocol.ENMCOUNTRY country = Protocol.ENMCOUNTRY.ENM_COUNTRY_UNKNOWN;
        switch (countryNo)
        {
            case 32:
                country = Protocol.ENMCOUNTRY.ENM_AR_ARGENTINA;
                break;
            case 36:
                country = Protocol.ENMCOUNTRY.ENM_AU_AUSTRALIA;
                break;
            case 76:
                country = Protocol.ENMCOUNTRY.ENM_BR_BRAZIL;
                break;
            case 124:
                country = Protocol.ENMCOUNTRY.ENM_CA_CANADA;
                break;
            case 250:
                country = Protocol.ENMCOUNTRY.ENM_FR_FRANCE;
                break;
            case 276:
                country = Protocol.ENMCOUNTRY.ENM_DE_GERMANY;
                break;
            case 344:
                country = Protocol.ENMCOUNTRY.ENM_HK_HONGKONG;
                break;
            case 380:
                country = Protocol.ENMCOUNTRY.ENM_IT_ITALY;
                break;
            case 458:
                country = Protocol.ENMCOUNTRY.ENM_MY_MALAYSIA;
                break;
            case 484:
                country = Protocol.ENMCOUNTRY.ENM_MX_MEXICO;
                break;
            case 554:
                country = Protocol.ENMCOUNTRY.ENM_NZ_NEWZEALAND;
                break;
            case 620:
                country = Protocol.ENMCOUNTRY.ENM_PT_PORTUGAL;
                break;
            case 643:
                country = Protocol.ENMCOUNTRY.ENM_RU_RUSSIA;
                break;
            case 724:
                country = Protocol.ENMCOUNTRY.ENM_ES_SPAIN;
                break;
            case 158:
                country = Protocol.ENMCOUNTRY.ENM_TW_TAIWAN;
                break;
            case 764:
                country = Protocol.ENMCOUNTRY.ENM_TH_THAILAND;
                break;
            case 792:
                country = Protocol.ENMCOUNTRY.ENM_TR_TURKEY;
                break;
            case 826:
                country = Protocol.ENMCOUNTRY.ENM_UK_UNITEDKINGDOM;
                break;
            case 840:
                country = Protocol.ENMCOUNTRY.ENM_US_UNITEDSTATES;
                break;
            case 704:
                country = Protocol.ENMCOUNTRY.ENM_VN_VIETNAM;
                break;
        }
        return country;
    }
    #endregion
    
    /// <summary>
    /// Display names indexed by country enum value; GetCountryID and GetCountryStr cast array
    /// positions to and from the enum, so this order must stay aligned with the enum's numbers.
    /// </summary>
    public static string[] m_AreaConfig = new string[]{"none","Argentina","Brazil","Canada","France","Germany","HongKong","Italy","Malaysia",
        "Mexico","NewZealand","Portugal","Russia","Spain","Taiwan","Thailand","Turkey","UnitedKingdom","UnitedStates","Vietnam","Australia","Unknow", "Max"};
    
    public static Protocol.ENMCOUNTRY GetCountryID(string area)
    {
        // Linear search; the first matching position is cast to the enum, so "Argentina" at
        // position 1 becomes enum value 1.
        for (int i = m_AreaConfig.Length, j = 0; j < i; j++)
        {
            if (area == m_AreaConfig[j])
            {
                return (Protocol.ENMCOUNTRY)j;
            }
        }
        // Names not in the table give the unknown value.
        return Protocol.ENMCOUNTRY.ENM_COUNTRY_UNKNOWN;
    }
    
    public static string GetCountryStr(Protocol.ENMCOUNTRY area)
    {
        // Values past the table end return the entry at the unknown value's index.
        if ((int)area < m_AreaConfig.Length)
        {
            return m_AreaConfig[(int)area];
        }
        return m_AreaConfig[(int)Protocol.ENMCOUNTRY.ENM_COUNTRY_UNKNOWN];
    }
    
    /// <summary>
    /// Language names indexed by language enum value, used the same way as m_AreaConfig; the order
    /// must match the enum.
    /// </summary>
    public static readonly string[] languages = new string[]
    {
        "Chinese",
        "English",
        "Dutch",
        "French",
        "German",
        "Italian",
        "Portuguese",
        "Russian",
        "Spanish",
        "Turkish",
        "Vietnamese",
        "ChineseTW"
    };
    
    /// <summary>
    /// Unmatched names default to English.
    /// </summary>
    public static Protocol.ENMLANGUAGE GetLanguageID(string language)
    {
        for (int i = languages.Length, j = 0; j < i; j++)
        {
            if (language == languages[j])
            {
                return (Protocol.ENMLANGUAGE)j;
            }
        }
        return Protocol.ENMLANGUAGE.ENM_LANGUAGE_ENGLISH;
    }
    
    /// <summary>
    /// Out-of-range values return the English name.
    /// </summary>
    public static string GetLanguageStr(Protocol.ENMLANGUAGE language)
    {
        if ((int)language < languages.Length)
        {
            return languages[(int)language];
        }
        return languages[(int)Protocol.ENMLANGUAGE.ENM_LANGUAGE_ENGLISH];
    }
    
    /*
     * 人物性别颜色变量
     */
    public static Color FemailColor = new Color(255F/255F, 184F/255F, 255F/255F);
    /// <summary>
    /// These copies take the colour values at class initialisation; later changes to FemailColor or
    /// MaleColor do not change them.
    /// </summary>
    public static Color FemailColor0 = FemailColor;
    public static Color MaleColor = new Color(238F/255F, 193F/255F, 88F/255F, 255F/255F);
    public static Color MaleColor0 = MaleColor;
    public static Color whiteColor = new Color(222F/255F, 221f/255F, 219f/255F);

    #region fmt num
    /// <summary>
    /// The "#,#" pattern prints nothing for zero, so zero is handled separately; 1234567 becomes
    /// 1,234,567 with the current culture's group separator.
    /// </summary>
    public static string FmtNum(int num)
    {
        if (num != 0)
            return num.ToString("#,#");
        else
            return ZeroString;
    }

    public static string FmtNum(long num)
    {
        if (num != 0)
            return num.ToString("#,#");
        else
            return ZeroString;
    }

    public static string FmtNum(ulong num)
    {
        if (num != 0)
            return num.ToString("#,#");
        else
            return ZeroString;
    }

    #endregion

    /// <summary>
    /// True if any of the three components is NaN; taken by ref to avoid copying the struct.
    /// </summary>
    public static bool Vec3IsNaN(ref Vector3 vec3)
    {
        return float.IsNaN(vec3.x) || float.IsNaN(vec3.y) || float.IsNaN(vec3.z);
    }
    
    #region For Memory
    /// <summary>
    /// Logs every loaded object of the given type, including ones not in a scene.
    /// </summary>
    public static void DumpObjects(System.Type objectType)
    {
        UnityEngine.Object[] objList = Resources.FindObjectsOfTypeAll(objectType);
        foreach (UnityEngine.Object obj in objList)
        {
            ssLogger.Log(obj + " : " + obj.GetType().FullName);
        }
    }

    /// <summary>
    /// Logs sprites and fonts that draw from the named atlas, and atlases whose replacement is that
    /// atlas, to trace what keeps it loaded.
    /// </summary>
    public static void DumpAtlasRefInfo(string atlasName)
    {
        UnityEngine.Object[] objList = Resources.FindObjectsOfTypeAll(typeof(UISprite));
        foreach (UnityEngine.Object obj in objList)
        {
            UISprite item = obj as UISprite;
            if (item.atlas && item.atlas.name == atlasName)
            {
                ssLogger.Log("UISprite: " + item.gameObject + "Root: " + item.transform.root.name);
            }
        }
        
        objList = Resources.FindObjectsOfTypeAll(typeof(UIFont));
        foreach (UnityEngine.Object obj in objList)
        {
            UIFont item = obj as UIFont;
            if (item.atlas && item.atlas.name == atlasName)
            {
                ssLogger.Log("UIFont: " + item.gameObject);
            }
        }
        
        objList = Resources.FindObjectsOfTypeAll(typeof(UIAtlas));
        foreach (UnityEngine.Object obj in objList)
        {
            UIAtlas item = obj as UIAtlas;
            if (item.replacement && item.replacement.name == atlasName)
            {
                ssLogger.Log("UIAtlas: " + item.gameObject);
            }
        }
    }

    /// <summary>
    /// Order used by DumpAssets: by descending runtime size, or by name.
    /// </summary>
    public enum DumpAssetsSortType
    {
        SORT_BY_SIZE         = 0,
        SORT_BY_NAME         = 1,
    }

    /// <summary>
    /// Coroutine that first unloads unused assets, then writes a report for one asset type to
    /// &lt;LocalStoragePath&gt;/&lt;type&gt;.log: count, total size, managed and engine heap
    /// figures, then one line per asset.
    /// </summary>
    public static IEnumerator DumpAssets(System.Type assetType, DumpAssetsSortType sortType = DumpAssetsSortType.SORT_BY_SIZE)
    {
        // Waiting for the unload means the report lists only assets that are still referenced.
        yield return Resources.UnloadUnusedAssets();

        string filePath = Utility.LocalStoragePath + "/" + assetType.ToString() + ".log";
        ssLogger.Log(filePath);

        // CreateText overwrites any earlier report for the same type.
        StreamWriter sw = File.CreateText(filePath);

        UnityEngine.Object[] assetArray = Resources.FindObjectsOfTypeAll(assetType);
        int len = assetArray.Length;
        float totalSize = 0;

        if (sortType == DumpAssetsSortType.SORT_BY_SIZE)
        {
            // SortBySize orders largest first.
            Array.Sort(assetArray, SortBySize);
        }
        else
        {
            Array.Sort(assetArray, SortByName);
        }
        
        string content = string.Empty;

        for (int i = 0; i < len; ++i)
        {
            UnityEngine.Object obj = assetArray[i];
            // Sizes are reported in kB, so 2048 bytes appear as 2.
            float sizeKB = ((float)Profiler.GetRuntimeMemorySize(obj)) / 1024;
            totalSize += sizeKB;
            content += obj.name + ": " + sizeKB + " kB\r\n";
        }

        sw.WriteLine(assetType.ToString() + " Total Count: " + len);
        sw.WriteLine(assetType.ToString() + " Total Size: " + totalSize + " kB");
        // Managed heap figures come from the native Mono calls declared at the top of the class.
        sw.WriteLine("Mono heap used size: " + (float)mono_gc_get_used_size() / 1024 + " kB");
        sw.WriteLine("Mono heap size: " + (float)mono_gc_get_heap_size() / 1024 + " kB");
        sw.WriteLine("Unity memory size(Asset data, Game objects, Rendering, Particles, Physics, etc): " + (float)Profiler.usedHeapSize / 1024 + " kB");

        sw.WriteLine();
        sw.WriteLine(content);
        sw.WriteLine();

        sw.Close();
    }

    private static int SortBySize(UnityEngine.Object a, UnityEngine.Object b)
    {
        // Subtracting a from b gives descending order by size.
        return Profiler.GetRuntimeMemorySize(b) - Profiler.GetRuntimeMemorySize(a);
    }

    private static int SortByName(UnityEngine.Object a, UnityEngine.Object b)
    {
        return string.Compare(a.name, b.name);
    }

    /// <summary>
    /// Coroutine that writes ParticleSystemSnapShot_.log: the total count, then for each particle
    /// system name the number of instances and each instance's parent chain.
    /// </summary>
    public static IEnumerator SnapShotParticleSystem()
    {
        yield return Resources.UnloadUnusedAssets();

        // Only the objects currently loaded
        UnityEngine.Object[] psList = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.ParticleSystem));
        // The file name has no timestamp, so each snapshot overwrites the previous one.
        string FilePath = Utility.LocalStoragePath + "/ParticleSystemSnapShot_" + ".log";
        StreamWriter sw = File.CreateText(FilePath);
        sw.WriteLine("TotalCount : " + psList.Length.ToString());

        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        foreach (UnityEngine.Object ps in psList)
        {
            UnityEngine.ParticleSystem realPs = ps as UnityEngine.ParticleSystem;
            List<string> pathList = null;
            // Groups instances by object name, creating the list on first sight.
            if (!dic.TryGetValue(realPs.name, out pathList))
            {
                pathList = new List<string>();
                dic[realPs.name] = pathList;
            }

            string path = "path: ";
            Transform parent = realPs.transform.parent;
            // Walks upward from the immediate parent, so the path is written child-to-root, e.g.
            // "path: /Parent/Root".
            while (parent)
            {
                path = path + "/" + parent.name;
                parent = parent.parent;
            }
            pathList.Add(path);
        }

        Dictionary<string, List<string>>.Enumerator it = dic.GetEnumerator();
        while (it.MoveNext())
        {
            sw.WriteLine(it.Current.Key + ":" + it.Current.Value.Count);
            foreach (string s in it.Current.Value)
            {
                sw.WriteLine(s);
            }
            sw.WriteLine();
        }
        sw.Close();
    }
    /// <summary>
    /// Identity record for one object in a snapshot, compared by list lookups in
    /// SnapShotUnityObject.
    /// </summary>
    private struct UnityObjectInfo
    {
        public string Name;
        public int ID;
        /// <summary>
        /// Two records count as equal when either their instance IDs match or their names match, so
        /// same-named objects of one type are treated as the same object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is UnityObjectInfo))
            {
                return false;
            }
            UnityObjectInfo info = (UnityObjectInfo)obj;
            if (ID == info.ID)
                return true;
            if (Name == info.Name)
                return true;
            return false;
        }
        /// <summary>
        /// Only Equals is used by the List.Contains and List.Remove calls in this class.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Two alternating snapshot slots: one holds the latest snapshot, the other the previous one
    /// for comparison.
    /// </summary>
    private static Dictionary<string, List<UnityObjectInfo>>[] UnityObjectSnapShots = new Dictionary<string, List<UnityObjectInfo>>[2];
    /// <summary>
    /// Slot the next snapshot will be written into.
    /// </summary>
    private static int UnityObjectSnapShotIndex = 0;
    /// <summary>
    /// Slot of the previous snapshot, or -1 before the first run so no comparison is made.
    /// </summary>
    private static int LastUnityObjectSnapShotIndex = -1;

    /// <summary>
    /// Coroutine that records all loaded objects grouped by type name, writes them to a timestamped
    /// log and, from the second call on, writes what was added and what remains from the previous
    /// snapshot.
    /// </summary>
    public static System.Collections.IEnumerator SnapShotUnityObject()
    {
        yield return Resources.UnloadUnusedAssets();

        // The slot is reused: created on first use and cleared afterwards, which drops the
        // snapshot taken two calls earlier.
        if (UnityObjectSnapShots[UnityObjectSnapShotIndex] == null)
        {
            UnityObjectSnapShots[UnityObjectSnapShotIndex] = new Dictionary<string, List<UnityObjectInfo>>();
        }
        else
        {
            UnityObjectSnapShots[UnityObjectSnapShotIndex].Clear();
        }

        Dictionary<string, List<UnityObjectInfo>> snapShot = UnityObjectSnapShots[UnityObjectSnapShotIndex];

        // Only the objects currently loaded
        UnityEngine.Object[] unityObjects = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
        // Each object is filed under its full type name with its name and instance ID.
        foreach (UnityEngine.Object obj in unityObjects)
        {
            string typeName = obj.GetType().FullName;
            UnityObjectInfo objInfo;
            objInfo.Name = obj.name;
            objInfo.ID = obj.GetInstanceID();
            string objName = obj.name;

            List<UnityObjectInfo> objList = null;
            if (!snapShot.ContainsKey(typeName))
            {
                objList = new List<UnityObjectInfo>();
                snapShot.Add(typeName, objList);
            }
            else
            {
                objList = snapShot[typeName];
            }
            // The record stores EmptyName instead of an empty name; the record's name field was
            // assigned before this check.
            if (objName == string.Empty)
            {
                objInfo.Name = EmptyName;
            }
            objList.Add(objInfo);
        }

        // Ticks in the file name keep each full snapshot in its own file.
        string FilePath = Utility.LocalStoragePath + "/UnityObjectSnapShot_" + DateTime.Now.Ticks + ".log";
        OutputSnapShot(snapShot, FilePath, unityObjects.Length);

        if (LastUnityObjectSnapShotIndex != -1)
        {
            // The previous snapshot is edited in place: matched entries are removed, leaving only
            // objects not seen again.
            Dictionary<string, List<UnityObjectInfo>> lastSnapShot = UnityObjectSnapShots[LastUnityObjectSnapShotIndex];
            Dictionary<string, List<UnityObjectInfo>> newAdded = new Dictionary<string, List<UnityObjectInfo>>();
            foreach (KeyValuePair<string, List<UnityObjectInfo>> kvPair in snapShot)
            {
                // For types present in both snapshots, each current object is matched against the
                // old list.
                if (lastSnapShot.ContainsKey(kvPair.Key))
                {
                    newAdded.Add(kvPair.Key, new List<UnityObjectInfo>());
                    foreach (UnityObjectInfo objInfo in kvPair.Value)
                    {
                        // A match consumes one old entry, so duplicates are paired one to one.
                        if (lastSnapShot[kvPair.Key].Contains(objInfo))
                        {
                            lastSnapShot[kvPair.Key].Remove(objInfo);
                        }
                        else
                        {
                            newAdded[kvPair.Key].Add(objInfo);
                        }
                    }
                }
                else
                {
                    // Types absent from the previous snapshot are new in full; types present only
                    // in the previous one stay entirely in the remaining list.
                    newAdded.Add(kvPair.Key, kvPair.Value);
                }
            }
            // The total passed here is the number of type entries, not the number of objects.
            OutputSnapShot(newAdded, Utility.LocalStoragePath + "/UnityObjectSnapShot_NewAdded.log", newAdded.Count);
            OutputSnapShot(lastSnapShot, Utility.LocalStoragePath + "/UnityObjectSnapShot_Remaining.log", lastSnapShot.Count);
        }

        // Swaps roles so the next call compares against this snapshot and writes into the other
        // slot.
        LastUnityObjectSnapShotIndex = UnityObjectSnapShotIndex;
        UnityObjectSnapShotIndex = (UnityObjectSnapShotIndex + 1) % 2;
    }

    /// <summary>
    /// Writes a summary of per-type counts, names the largest type, then lists every object as
    /// Name(ID) under its type. Empty types are left out of both parts.
    /// </summary>
    private static void OutputSnapShot(Dictionary<string, List<UnityObjectInfo>> snapShot, string filePath, int TotalCount)
    {
        StreamWriter sw = File.CreateText(filePath);
        sw.WriteLine("TotalCount : " + TotalCount.ToString());

        string mostTypeName = string.Empty;
        int mostCount = 0;

        foreach (KeyValuePair<string, List<UnityObjectInfo>> kvPair in snapShot)
        {
            List<UnityObjectInfo> objList = kvPair.Value;
            if (objList.Count > 0)
            {
                // Strict comparison keeps the first type found among ties.
                if (objList.Count > mostCount)
                {
                    mostTypeName = kvPair.Key;
                    mostCount = objList.Count;
                }
                sw.WriteLine(kvPair.Key + " : " + objList.Count);
            }
        }
        sw.WriteLine("the most cost type is " + mostTypeName + " with num " + mostCount);
        sw.WriteLine();
        sw.WriteLine("detail:");

        foreach (KeyValuePair<string, List<UnityObjectInfo>> kvPair in snapShot)
        {
            List<UnityObjectInfo> objList = kvPair.Value;
            if (objList.Count > 0)
            {
                if (objList.Count > mostCount)
                {
                    mostTypeName = kvPair.Key;
                    mostCount = objList.Count;
                }
                sw.WriteLine(kvPair.Key + " : ");
                sw.WriteLine();
            }
            foreach (UnityObjectInfo objInfo in objList)
            {
                sw.WriteLine(objInfo.Name + "(" + objInfo.ID + ")");
            }
            if (objList.Count > 0)
            {
                sw.WriteLine();
                sw.WriteLine();
            }
        }

        sw.Close();
    }
    #endregion
    
    #region functions for musewManger

    /// <summary>
    /// Bit test on a 32-bit flag word; the mask is built as a 64-bit value.
    /// </summary>
    public static bool HasCertainInfo(uint flag, ENMENDGAMEFLAG flagMark)
    {
        return ((flag & ((ulong)1 << (int)flagMark)) != 0);	
    }

    /// <summary>
    /// Bit test with a 32-bit mask; flagMark 5 checks mask 32.
    /// </summary>
    public static bool HasEnableFlag(uint flag, int flagMark)
    {
        return ((flag & (1u << (int)flagMark)) != 0);	
    }


    /// <summary>
    /// Converts a 0..1 channel to two hex digits by truncating c*255; 0.5 gives 127 = "7f" and 0.05
    /// gives 12, padded to "0c".
    /// </summary>
    public static string floatColor2HexStr(float c)
    {
        if ((int)(c * 255) < 16)
        {
            return "0" + Convert.ToString((int)(c * 255), 16);
        }
        return Convert.ToString((int)(c * 255), 16);
    }


    /// <summary>
    /// Produces a bracketed colour tag such as "[ffffff]" for white, the hex colour markup NGUI
    /// labels read.
    /// </summary>
    public static string FormatColor(Color c)
    {
        return string.Format("[{0}{1}{2}]", floatColor2HexStr(c.r), floatColor2HexStr(c.g), floatColor2HexStr(c.b));
    }

    /// <summary>
    /// Returns a price multiplier for a commodity. Sale tags give a normal discount, and when
    /// normalDiscount is false the VIP discount is multiplied on top. A null commodity returns 1.
    /// </summary>
    public static float GetCommodityDiscount(SSRes.Commodity _commodity, bool normalDiscount = false)
    {
        float __discount = 1.0f;
        if (_commodity != null)
        {
            // Commodities tagged as single commodity get no sale discount; otherwise the first
            // matching tag in the order 85, 80, 70, 60, 50 wins.
            if (!CompareSaileTag(_commodity, SaleTagType.THING_SINGLECOMMODITY))
            {
                //感恩大促打折
                if (CompareSaileTag(_commodity, SaleTagType.THING_CUSTOMERTHANKS85))
                {
                    __discount = 0.85f;
                }
                else if (CompareSaileTag(_commodity, SaleTagType.THING_CUSTOMERTHANKS80))
                {
                    __discount = 0.8f;
                }
                else if (CompareSaileTag(_commodity, SaleTagType.THING_CUSTOMERTHANKS70))
                {
                    __discount = 0.7f;
                }
                else if (CompareSaileTag(_commodity, SaleTagType.THING_CUSTOMERTHANKS60))
                {
                    __discount = 0.6f;
                }
                else if (CompareSaileTag(_commodity, SaleTagType.THING_CUSTOMERTHANKS50))
                {
                    __discount = 0.5f;
                }
            }
            // Callers asking only for the normal discount get it here, before the VIP factor
            // applies.
            if (normalDiscount) return __discount;
            // The VIP factor is read as parts per thousand: a normal 0.8 with a VIP value of 900
            // gives 0.8 × 0.9 = 0.72.
            if (CompareSaileTag(_commodity, SaleTagType.THING_ALLINONE) && ssVipData.m_VipLevel > 0)
            {
                //VIP打折
                __discount = __discount * ((float)ssVipData.m_VipDiscount * 0.001f);
            }

        }
        return __discount;
    }



    /// <summary>
    /// Tests one sale tag bit in the 64-bit commodity tag field.
    /// </summary>
    public static bool CompareSaileTag(SSRes.Commodity commodity, SSRes.SaleTagType type)
    {
        if ((commodity.dwSaleTag & ((ulong)1 << (int)type)) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests a buffer bit in the start-game parameters, treating a missing parameter object as no
    /// bits set.
    /// </summary>
    public static bool ContainRacerSkill(EBufferType type)
    {
        UInt64 ullBufferFlag = (ssPlayerInfo.Instance.StartGameDataParam != null) ? (ssPlayerInfo.Instance.StartGameDataParam.ullBufferFlag) : 0;
        if (((ullBufferFlag >> (int)type) & (UInt64)(1)) != 0)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Guest accounts and real accounts each have their own forbid bit; the item shows unless the
    /// bit for the current account kind is set.
    /// </summary>
    public static bool CanShowThisPlatForm(uint saleTag)
    {
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
        {
            return !CompareSaileTag(saleTag, SaleTagType.THING_FORBIDDENFORGUEST);
        }
        else
        {
            return !CompareSaileTag(saleTag, SaleTagType.THING_FORBIDDENFORREALACCOUNT);
        }

    }

    /// <summary>
    /// Overload for a 32-bit sale tag word; the shift is done on an int.
    /// </summary>
    public static bool CompareSaileTag(uint saleTag, SSRes.SaleTagType type)
    {
        if ((saleTag & (1<< (int)type)) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same single-bit test for item visibility tags.
    /// </summary>
    public static bool CompareItemVisibleTag(int itemVisibleTag, SSRes.ItemVisibleTag type)
    {
        if ((itemVisibleTag & (1 << (int)type)) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys an object in play mode, with optional delay, and immediately in the editor where
    /// deferred destruction does not run.
    /// </summary>
    public static void SafeDestroy(UnityEngine.Object obj, float delayTime = 0.0f)
    {
        if (obj != null)
        {
            if (Application.isPlaying)
            {
                // For an undelayed GameObject, detaching from its parent first removes it from the
                // parent's children right away, before the end-of-frame destruction.
                if ( delayTime <= 0.0f  &&  obj is GameObject)
                {
                    GameObject gameObject = obj as GameObject;
                    gameObject.transform.parent = null;
                }
                if ( delayTime <= 0.0f )
                {
                    UnityEngine.Object.Destroy(obj);
                }
                else
                {
                    UnityEngine.Object.Destroy(obj, delayTime);
                }
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }
    }

    /// <summary>
    /// Builds a new friend-list record from full visible info; unlike Copy, it computes the level
    /// from experience and copies the weekly, mode and combat records.
    /// </summary>
    public static PlayerVisibleBaseInfoForFriendList ConvertVisibleInfoToFriendInfo(PlayerVisibleBaseInfo info)
    {
        return new PlayerVisibleBaseInfoForFriendList()
        {
            dwUID = info.stID.dwUID,
            szName = info.szName,
            szPlayerPotraitURL = info.szPlayerPotraitURL,
            bGender = info.bGender,
            dwMaxSingleGameScoreVehicleThisWeek = info.dwMaxSingleGameScoreVehicleThisWeek,
            dwMaxSingleGameScoreThisWeek = info.dwMaxSingleGameScoreThisWeek,
            ullEnlareMaxSingleGameScoreThisWeek = info.ullEnlareMaxSingleGameScoreThisWeek,
            szPrivacyFlag = info.szPrivacyFlag,
            wLevel = (ushort)ssPlayerProfile.Instance.CalcLevel((long)info.ullExp),
            dwLastResetWeekRecordTime = info.dwLastResetWeekRecordTime,
            bLanguage = info.bLanguage,
            dwMaxSingleGameScoreVehicleLastWeek = info.dwMaxSingleGameScoreVehicleLastWeek,
            dwMaxSingleGameScoreLastWeek = info.dwMaxSingleGameScoreLastWeek,
            ullEnlareMaxSingleGameScoreLastWeek = info.ullEnlareMaxSingleGameScoreLastWeek,
            dwLastLoginTime = info.dwLastLoginTime,
            bVipLevel = info.bVipLevel,
            stYesPlayerDailyReportData = info.stYesPlayerDailyReportData,
            stThisWeekDFModeVisibleInfo = info.stThisWeekDFModeVisibleInfo,
            stLastWeekDFModeVisibleInfo = info.stLastWeekDFModeVisibleInfo,
            stStarModeRecord = info.stStarModeRecord,
            stRelayModeRecord = info.stRelayModeRecord,
            stMultiPVPRecord = info.stMultiPVPRecord,
            stDriftWorldCombatRankInfo =
            {
                dwTeamCombatAbility = info.stDriftWorldCombatInfo.dwTeamCombatAbility,
                dwTotalCombatAbility = info.stDriftWorldCombatInfo.dwTotalCombatAbility,
            },
        };
    }

    /// <summary>
    /// True only when the QQVIP disable bit is clear and the last selected platform is QQPLATID.
    /// </summary>
    public static bool CanShouldShowQQVip()
    {
        bool canShow = false;
        if (!ssUtil.CheckDisableFlag(Protocol.ENMCLIENTDISABLETTYPE.ENM_CLIENT_DISABLE_TYPE_QQVIP)
            && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.QQPLATID)
        {
            canShow = true;
        }
        return canShow;
    }

    /// <summary>
    /// Returns 0 unless CanShouldShowQQVip allows display; otherwise the local player's level or
    /// the friend table's entry, and 0 for unknown UIDs.
    /// </summary>
    public static int GetQQVipLevelByUID(uint Uid)
    {
        int qqVipLevel = 0;
        if (ssUtil.CanShouldShowQQVip())
        {
            if (Uid == ssPlayerInfo.ID)
            {
                qqVipLevel = ssPlayerInfo.QQVipLevel;
            }
            else if (ssFriendData.m_FriendQQVipLevel.ContainsKey(Uid))
            {
                qqVipLevel = ssFriendData.m_FriendQQVipLevel[Uid];
            }
        }

        return qqVipLevel;
    }

    /// <summary>
    /// Level 2 has its own sprite; every other level, including 0, uses the default sprite name.
    /// </summary>
    public static string GetQQVipSpriteName(int QQVipLevel)
    {
        string spriteName = "ComMask_QM";
        if (QQVipLevel == 2)
        {
            spriteName = "ComMask_QG";
        }
        return spriteName;
    }

    /// <summary>
    /// Single-bit login flag test; the overload below does the same for the PVP flag enum.
    /// </summary>
    public static bool GetLoginFlagState(uint flag, Protocol.ENMLoginFlagIdx flagidx)
    {
        if ((flag & ((ulong)(1) << (int)flagidx)) != 0)
        {
            return true;
        }
        return false;
    }

    public static bool GetLoginFlagState(uint flag, Protocol.ENMPvpLoginFlagIdx flagidx)
    {
        if ((flag & ((ulong)(1) << (int)flagidx)) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Call whenever the server reports its time: it records the server seconds, the real-time mark
    /// they were received at, and the client-minus-server offset.
    /// </summary>
    public static void RefreshServerTime(ulong curSvrTime)
    {
		lastUpdateSeverTime = Time.realtimeSinceStartup;
        ServerTime = (long)curSvrTime;
        // For example a client clock of 1005 and server time 1000 give a deltaTime of 5.
        deltaTime = GetCurrentClientTime() - ((int)curSvrTime);
    }

    /// <summary>
    /// Whole seconds since the Unix epoch, from the device's UTC clock.
    /// </summary>
    public static int GetCurrentClientTime()
    {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Seconds elapsed between a given server timestamp and the estimated server now; the elapsed
    /// real time is truncated here, whereas GetCurrentServerTime rounds it.
    /// </summary>
    public static int GetServerSeconds(ulong curServerTime)
    {
        return (int)(ServerTime - (long)curServerTime) + (int)(Time.realtimeSinceStartup - lastUpdateSeverTime);
    }

    /// <summary>
    /// Extracts the file name without extension from a URL or path; for example "a/pic.png" gives
    /// "pic".
    /// </summary>
    public static string RetriveName(string url)
    {
        // Finds the last dot, which starts the extension.
        int i = url.LastIndexOf('.', url.Length - 1);
        string suffix = url.Substring(i, url.Length - i);
        // Searches backwards for the last slash before the extension.
        i = url.LastIndexOf('/', url.Length - (suffix.Length + 1));
        // Takes the characters between that slash and the dot.
        return url.Substring(i + 1, url.Length - i - (suffix.Length + 1));
    }

    /// <summary>
    /// Reads a stored preference; the default 0 means the mode is off on a fresh install.
    /// </summary>
    public static bool UseProtectEyeMode()
    {
        return PlayerPrefs.GetInt("EffectSwitcherOn", 0) == 1;
    }

    /// <summary>
    /// Seconds since InitTime, computed from UTC now.
    /// </summary>
    public static long GetNowSecondsSinc1970()
    {
        return (long)(DateTime.UtcNow - InitTime).TotalSeconds;
    }

    /// <summary>
    /// Decodes a UTF-8 name and shortens it with the string overload.
    /// </summary>
    public static string ShortName(ref byte[] Name, int maxLen = 6)
    {
        string tmp = StringUtility.UTF8BytesToString(ref Name);
        return ssUtil.ShortName(tmp, maxLen);
    }
    /// <summary>
    /// Removes line breaks and cuts to maxLen characters plus "..."; for example "Speedster99" with
    /// the default 6 becomes "Speeds...". Null or empty input returns an empty string.
    /// </summary>
    public static string ShortName(string Name, int maxLen = 6)
    {
        if (string.IsNullOrEmpty(Name))
        {
            return string.Empty;
        }
        Name = Name.Replace("\r", string.Empty);
        Name = Name.Replace("\n", string.Empty);
        if (Name.Length <= maxLen)
        {
            return Name;
        }
        return Name.Substring(0, maxLen) + "...";
    }
    
    /// <summary>
    /// Resolves a host name and returns the first address as text; on any failure the exception
    /// message is returned in its place.
    /// </summary>
    public static string Domain2IP(string str)
    {
        string IP = string.Empty;
        try
        {
            System.Net.IPHostEntry ihe = System.Net.Dns.GetHostEntry(str);
            System.Net.IPAddress[] addrs = ihe.AddressList;
            IP = addrs[0].ToString();
        }
        catch (Exception e)
        {
            IP = e.Message;
        }
        return IP;
    }

    /// <summary>
    /// Formats a duration with singular or plural unit keys, chosen by whether the value in that
    /// unit is exactly 1; negative input is treated as 0.
    /// </summary>
    public static string GetTimeDesc(int time)
    {
        Localization localization = Localization.instance;
        // Chinese texts get no spaces; other languages get a leading space and a space before the
        // number.
        string blank = localization.currentLanguage.Contains("Chinese") ? string.Empty : " ";
        if (time < 0) time = 0;
        if (time < 60)
        {
            string format = (time == 1) ? localization.Get("TimeDescSecond") : localization.Get("TimeDescSeconds");
            return blank + string.Format(format, blank + time);
        }
        if (time < 3600)
        {
            // Integer division picks the unit value, so 7200 seconds become 2 and use the plural
            // hours key.
            time = time / 60;
            string format = (time == 1) ? localization.Get("TimeDescMinute") : localization.Get("TimeDescMinutes");
            return blank + string.Format(format, blank + time);
        }
        if (time < 86400)
        {
            time = time / 3600;
            string format = (time == 1) ? localization.Get("TimeDescHour") : localization.Get("TimeDescHours");
            return blank + string.Format(format, blank + time);
        }
        time = time / 86400;
        string day = (time == 1) ? localization.Get("TimeDescDay") : localization.Get("TimeDescDays");
        // Day counts go through FmtNum, so large values get group separators.
        return blank + string.Format(day, blank + FmtNum(time));
    }

    /// <summary>
    /// Like the other GetTimeDesc overload taking a timestamp, but only exactly 0 seconds shows
    /// "just now"; negative values reach GetTimeDesc, which clamps them to 0.
    /// </summary>
    public static string GetTimeDescAgo(uint time, out int seconds)
    {
        seconds = GetServerSeconds(time);
        if (seconds == 0)
        {
            return Localization.instance.Get("justnow");
        }
        else
        {
            return string.Format(Localization.instance.Get("TimeDescAgo"), GetTimeDesc(seconds));
        }
    }

    /// <summary>
    /// Tests a close tag bit in ClientCloseTag using a 64-bit mask.
    /// </summary>
    public static bool CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE type)
    {
        return (ClientCloseTag & ((ulong)1 << (int)type)) != 0;
    }

    /// <summary>
    /// Sets or clears one close tag bit in ClientCloseTag.
    /// </summary>
    public static void SetClostTag(Protocol.ENMCLIENTTAGCLOSETTYPE type, bool tag)
    {
        if (tag)
        {
            ClientCloseTag = ClientCloseTag | (1u << (int)type);
        }
        else
        {
            ClientCloseTag = ClientCloseTag & ~(1u << (int)type);
        }
    }

    /// <summary>
    /// Builds a login query string; the account type follows the last selected platform, and the
    /// platform id is appended in every case.
    /// </summary>
    public static string GetLoginStateStr(string openid, string access_token)
    {
        string str;
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            str = "?acctype=weixin&openid=" + openid + "&access_token=" + access_token;
        else
            str = "?acctype=FB&openid=" + openid + "&access_token=" + access_token;
        str += "&platid=Android";
        return str;
    }

    /// <summary>
    /// A nonzero gold cost decides the result by itself; the trophy cost is checked only when gold
    /// is zero, and no cost at all returns true.
    /// </summary>
    public static bool IsMoneyOK(uint dwConsumeGold, uint dwConsumeTrophy)
    {
        if ( dwConsumeGold > 0 )
        {
            return ssItemData.CanAffordCost((Protocol.ENMPAYTYPE)Protocol.ENMPAYTYPE.ENM_PAYTYPE_GOLD, (int)dwConsumeGold);
        }
        if ( dwConsumeTrophy > 0 )
        {
            return ssItemData.CanAffordCost((Protocol.ENMPAYTYPE)Protocol.ENMPAYTYPE.ENM_PAYTYPE_TROPHY, (int)dwConsumeTrophy);
        }
        return true;
    }

    /// <summary>
    /// Racer names, commodity descriptions and racer priorities are localization entries keyed by
    /// the ID.
    /// </summary>
    public static string GetRacerName(int racerID)
    {
        Localization localization = Localization.instance;
        return localization.Get("Racer_Name_" + racerID);
    }

    public static string GetCommodityDesc(int commodityID)
    {
        Localization localization = Localization.instance;
        return localization.Get("Commodity_Desc_" + commodityID);
    }

    public static int GetRacerSortPriority(int racerID)
    {
        Localization localization = Localization.instance;
        // Priority is stored as text; missing or non-numeric entries give 0.
        string strPriority = localization.Get("RacerPriority_" + racerID);
        if (!string.IsNullOrEmpty(strPriority))
        {
            int priority = 0;
            if (Int32.TryParse(strPriority, out priority))
            {
                return priority;
            }
        }
        return 0;
    }

    //改变屏幕方向
    public static void ChangeScreenOrient(bool bPortrait)
    {
        // The fixed assignment turns the screen to the wanted orientation first; switching to
        // AutoRotation then allows rotation only within the pair enabled below.
        Screen.orientation = bPortrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = bPortrait;
        Screen.autorotateToPortraitUpsideDown = bPortrait;
        Screen.autorotateToLandscapeLeft = !bPortrait;
        Screen.autorotateToLandscapeRight = !bPortrait;
    }

    /// <summary>
    /// Instantiates a prefab and returns its component of type T, or null if the prefab is missing.
    /// The prefab must carry T, since the component is used without a null check.
    /// </summary>
    public static T InstantiateResourceEx<T>(string path, Vector3 locPos, Quaternion locRot, Vector3 locScale, Transform parent = null) where T : BaseBehaviour
    {
        T component = null;
        GameObject go = InstantiateResource(path, locPos, locRot, locScale, parent);
        if (go != null)
        {
            component = go.GetComponent<T>();
            // The transform values are applied again through the component's cached transform
            // after instantiation.
            component.CachedTM.parent = parent;
            component.CachedTM.localPosition = locPos;
            component.CachedTM.localRotation = locRot;
            component.CachedTM.localScale = locScale;

            // Collision behaviours resync their colliders after the transform changes.
            CollisionBehaviour collision = component as CollisionBehaviour;
            if (collision != null)
            {
                collision.SyncAllColliders();
            }
        }
        return component;
    }

    /// <summary>
    /// Loads a prefab from Resources and instantiates it under parent with the given local values;
    /// a missing prefab is logged and returns null.
    /// </summary>
    public static GameObject InstantiateResource(string path, Vector3 locPos, Quaternion locRot, Vector3 locScale, Transform parent = null)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            ssLogger.LogErrorFinalDistribution(path + " not found!");
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        // The parent is set before the local values so they are taken relative to the new parent.
        go.transform.parent = parent;
        go.transform.localPosition = locPos;
        go.transform.localRotation = locRot;
        go.transform.localScale = locScale;
        return go;
    }

    public static void BeginSample(string name)
    {
    }

    public static void EndSample()
    {
    }

    /// <summary>
    /// Converts seconds to .NET ticks at 10,000,000 per second; 3 seconds give 30,000,000. Zero or
    /// negative input returns 0.
    /// </summary>
    public static long SecondToTick(long _second)
    {
        if (_second > 0)
        {
            long tick = _second * 10000000;
            // A product that wraps to zero or below is treated as overflow, logged, and 0 is
            // returned.
            if (tick > 0)
            {
                return tick;
            }
            ssLogger.LogErrorFinalDistribution("秒转成tick，数据上溢!");
        }
        return 0;
    }

    /// <summary>
    /// Packs the major number into the high 32 bits and the minor into the low 32; major 2 and
    /// minor 5 give 0x0000000200000005.
    /// </summary>
    public static ulong MailVersionToLong(Protocol.DataVersion ver)
    {
        return ((ulong)ver.dwMajor << 32) | ver.dwMinor;
    }

    /// <summary>
    /// Reverses MailVersionToLong by splitting the high and low 32 bits.
    /// </summary>
    public static Protocol.DataVersion LongToMailVersion(ulong ver)
    {
        return new Protocol.DataVersion()
        {
            dwMajor = (uint)(ver >> 32),
            dwMinor = (uint)(ver & 0xFFFFFFFFul),
        };
    }

    public static bool CheckAutoRecycle(ssObjectPool pool)
    {
        return true;
    }

    /// <summary>
    /// Extension method that enables or disables every renderer found under the object;
    /// GetComponentsInChildren without includeInactive skips inactive children, whose renderers
    /// keep their state.
    /// </summary>
    public static void SetVisible(this GameObject obj, bool bVisible)
    {
        if (obj)
        {
            Renderer[] renderArr = obj.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderArr)
            {
                if (r)
                {
                    r.enabled = bVisible;
                }
            }
        }
    }

    /// <summary>
    /// Returns the signed distance of |fX| from the nearest multiple of the 5-unit track width, in
    /// the range (-2.5, 2.5]. For example fX 7 gives 2 and fX 8 gives -2.
    /// </summary>
    public static float GetOffsetToTrackCenter(float fX)
    {
        float trackWidth = 5.0f;
        float absX = Mathf.Abs(fX);
        int trackIndex = (int)(absX / trackWidth);
        // Remainder within the current 5-unit band.
        float offset = absX - trackIndex * trackWidth;
        // Past the band's midpoint the next multiple is nearer, so the offset turns negative.
        if (offset > trackWidth * 0.5f)
        {
            offset -= trackWidth;
        }
        return offset;
    }

    /// <summary>
    /// Snaps fX to the nearest multiple of 5: 8 gives 10, -7 gives -5 and -8 gives -10; the sign
    /// test applies the offset, measured on |fX|, back on the correct side.
    /// </summary>
    public static float GetNearstCenter(float fX)
    {
        float offset = GetOffsetToTrackCenter(fX);
        if (fX < 0.0f)
        {
            return fX + offset;
        }
        return fX - offset;
    }

    /// <summary>
    /// True when fX lies within 0.0001 of a multiple of the track width.
    /// </summary>
    public static bool IsInTrackCenter(float fX)
    {
        float offset = GetOffsetToTrackCenter(fX);
        if (Mathf.Abs(offset) < 0.0001f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Formats seconds as m:ss with minutes capped at 59; 125.7 gives "2:05", and 4000 gives
    /// "59:40".
    /// </summary>
    public static string GetTimeString(float time)
    {
        uint minute = (uint)(time / 60.0f);
        minute = minute > 59 ? 59 : minute;
        uint second = (uint)time % 60;
        return minute.ToString() + ":" + second.ToString("d2");
    }

    /// <summary>
    /// Formats seconds as hh:mm, dropping seconds; 3725 gives "01:02".
    /// </summary>
    public static string GetHourMinuteTimeString(float seconds)
    {
        uint minute = (uint)(seconds / 60.0f);
        uint hour = minute / 60;
        minute %= 60;
        return hour.ToString("d2") + ":" + minute.ToString("d2");
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss; 3725 gives "01:02:05".
    /// </summary>
    public static string GetHourMinuteSecondTimeString(float seconds)
    {
        uint minute = (uint)(seconds / 60.0f);
        uint hour = minute / 60;
        minute %= 60;
        uint second = (uint)seconds % 60;
        return hour.ToString("d2") + ":" + minute.ToString("d2") + ":" + second.ToString("d2");
    }

    /// <summary>
    /// Formats milliseconds as m:ss.cc; 83456 gives minute 1, second 23 and centiseconds 45, i.e.
    /// "1:23.45".
    /// </summary>
    public static string GetTimeStringByMillisecond(uint time_ms)
    {
        int minute = (int)((float)time_ms / 60000.0f);
        int second = (int)((float)time_ms / 1000.0f - minute * 60.0f);
        int centisecond = (int)(((float)time_ms - (minute * 60.0f + second) * 1000.0f) / 10.0f);
        return minute.ToString() + ":" + second.ToString("d2") + "." + centisecond.ToString("d2");
    }

    /// <summary>
    /// Collects the IDs of levels of the given type in which any rate config has a treasure award
    /// with the given show ID; the list is empty when the level data is missing.
    /// </summary>
    public static void GetLevelIDList(LevelDataFactory.LevelType type, uint showId, out List<uint> levelIDList)
    {
        levelIDList = new List<uint>();
        ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj(type);
        if (levelData != null)
        {
            for (uint levelID = 0; levelID < levelData.m_LevelCfg.Count; ++levelID)
            {
                Protocol.SingleStationCfg stationCfg = levelData.GetLevelCfg(levelID);
                if (stationCfg != null)
                {
                    for (int i = 0; i < stationCfg.bRateNum; ++i)
                    {
                        Protocol.SingleRateCfg rateCfg = stationCfg.astRateCfgs[i];
                        if (rateCfg != null)
                        {
                            // Either of the two treasure award slots can match.
                            if (rateCfg.stTreasureAwards.dwShowID == showId || rateCfg.stTreasureAwards2.dwShowID == showId)
                            {
                                levelIDList.Add(levelID);
                                // Stops at the first match so a level is added once.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A level can be entered if it is opened, and for elite levels also only when the level
    /// cooldown is not running.
    /// </summary>
    public static bool CanEnterLevelInfo(LevelDataFactory.LevelType type, uint levelID)
    {
        ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj(type);
        if (levelData != null)
        {
            if (!levelData.IsLevelOpened(levelID))
            {
                return false;
            }
            if (type == LevelDataFactory.LevelType.LevelTypeElite && ssLevelCD.GetLevelCD() > 0f)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the selected level and switches the garage view to the info state for that level
    /// type; other level types only set the selection.
    /// </summary>
    public static void EnterLevelInfo(LevelDataFactory.LevelType type, uint levelID)
    {
        ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj(type);
        if (levelData != null)
        {
            levelData.m_SelectedLevelID = levelID;
            if (type == LevelDataFactory.LevelType.LevelTypeCommon)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.LEVEL_INFO);
            }
            else if (type == LevelDataFactory.LevelType.LevelTypeElite)
            {
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.ELITE_UNLOCK_LEVEL_INFO);
            }
        }
    }

    /// <summary>
    /// Public backing field for isRunonce, so it can also be written directly.
    /// </summary>
    public static bool _runonce = false;
    public static bool isRunonce
    {
        get
        {
            return _runonce;
        }
        set
        {
            _runonce = value;
        }
    }

    /// <summary>
    /// Creates, shows, hides and destroys the tutorial hand, arrow and guide overlays. Each overlay
    /// is a single instance held in a static field, created on first use and reused until its
    /// Destroy method clears the field.
    /// </summary>
    public class HelpTips
    {
        #region HelpGuid
        public static GameObject helpGuid;
        public static GameObject helpHand = null;
        public static GameObject helpArrow;
        
        /// <summary>
        /// Moves the hand under target at (x, y) with z -20 and resets rotation and scale; a null
        /// target does nothing.
        /// </summary>
        public static void CreateHelpHand(Transform target, float x = 0, float y = 0)
        {
            if (target != null)
            {
                if (helpHand == null)
                {
                    helpHand = UnityEngine.Object.Instantiate(Resources.Load("UI/HelpHand")) as GameObject;
                }
                if (helpHand != null)
                {
                    // Reparenting the shared instance moves the one hand from any earlier target
                    // to this one.
                    helpHand.transform.parent = target.transform;
                    helpHand.transform.localPosition = new Vector3(x, y, -20);
                    helpHand.transform.localRotation = Quaternion.identity;
                    helpHand.transform.localScale = Vector3.one;
                    helpHand.SetActiveRecursively(true);
                }
            }
        }
        
        public static void HideHelpHand()
        {
            if (helpHand != null)
            {
                helpHand.SetActiveRecursively(false);
            }
        }
        
        public static void DestroyHelpHand()
        {
            if (helpHand != null)
            {
                UnityEngine.Object.Destroy(helpHand);
                helpHand = null;
            }
        }
        
        /// <summary>
        /// Same pattern as the hand, with an extra z-axis rotation in degrees for the arrow's
        /// direction.
        /// </summary>
        public static void CreateHelpArrow(Transform target, float x = 0, float y = 0, float Rotation = 0)
        {
            if (helpArrow == null)
            {
                helpArrow = UnityEngine.Object.Instantiate(Resources.Load("UI/HelpArrow")) as GameObject;
            }
            if (helpArrow != null)
            {
                helpArrow.transform.parent = target.transform;
                helpArrow.transform.localPosition = new Vector3(x, y, -20);
                helpArrow.transform.localEulerAngles = new Vector3(0, 0, Rotation);
                helpArrow.transform.localScale = Vector3.one;
                helpArrow.SetActiveRecursively(true);
            }
        }
        
        public static void HideHelpArrow()
        {
            if (helpArrow != null)
            {
                helpArrow.SetActiveRecursively(false);
            }
        }
        
        public static void DestroyHelpArrow()
        {
            if (helpArrow != null)
            {
                UnityEngine.Object.Destroy(helpArrow);
                helpArrow = null;
            }
        }
        
        
        /// <summary>
        /// Attaches the guide to the UI camera, sets its label text and positions it by an anchor
        /// offset. The guide is shared with dwCreateGuidAndHand through helpGuid.
        /// </summary>
        public static GameObject CreateHelpGuid(string talkText, float offsetX = 0.0f, float offsetY = 0.0f)
        {
            if (ssGame.Instance != null)
            {
                if (helpGuid == null)
                {
                    helpGuid = UnityEngine.Object.Instantiate(Resources.Load("UI/HelpGuider")) as GameObject;
                }
                if (helpGuid != null && ssGame.UICamera != null)
                {
                    helpGuid.transform.parent = ssGame.UICamera.transform;
                    helpGuid.transform.localRotation = Quaternion.identity;
                    helpGuid.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    
                    // The text label must sit at Guider/Label in the prefab; if it is missing, the
                    // text is not set.
                    Transform talk = helpGuid.transform.FindChild("Guider/Label");
                    if (talk != null)
                    {
                        UILabel label = talk.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.text = talkText;
                        }
                    }
                    helpGuid.SetActiveRecursively(true);
                }
            }
            // The anchor step runs outside the creation check, so it needs helpGuid to exist
            // already.
            UIAnchor anchor = helpGuid.GetComponent<UIAnchor>();
            anchor.uiCamera = ssGame.UICamera;
            // Pixel offsets become screen fractions; 100 px on a 1280 px wide screen gives 0.078.
            anchor.relativeOffset = new Vector2(offsetX / Screen.width, offsetY / Screen.height);
            return helpGuid;
        }

        public static void HideHelpGuid()
        {
            if (helpGuid != null)
            {
                helpGuid.SetActiveRecursively(false);
            }
        }

        public static void RestoreHelpGuid()
        {
            if (helpGuid != null)
            {
                helpGuid.SetActiveRecursively(true);
            }
        }
        
        public static void DestroyHelpGuid()
        {
            if (helpGuid != null)
            {
                UnityEngine.Object.Destroy(helpGuid);
                helpGuid = null;
            }
        }
        #endregion
        
        /// <summary>
        /// Replaces any current guide and hand with a new dwHelpGuider instance initialised with
        /// the text, hand target, offsets and callback, and returns it.
        /// </summary>
        public static GameObject dwCreateGuidAndHand(string talkText, Transform handTarget, Vector2 guildOffset = new Vector2(), Vector2 handOffset = new Vector2(), dwTutorialMgr.TutorialCallBack mCallBack = null)
        {
            // Target colliders are cleared before the old overlays are removed.
            UICamera.ClearTargetCollider();
            DestroyHelpGuid();
            DestroyHelpHand();
            
            // The Destroy calls above reset helpGuid to null, so a new guide is created whenever
            // the game instance exists.
            if (ssGame.Instance != null && helpGuid == null)
            {
                helpGuid = UnityEngine.Object.Instantiate(Resources.Load("UI/dwHelpGuider")) as GameObject;
                
                dwHelpGuider guider = helpGuid.GetComponent<dwHelpGuider>();
                if (guider != null)
                {
                    guider.Init(talkText, handTarget, guildOffset, handOffset, mCallBack);
                }
            }
            return helpGuid;
        }
    }

    #endregion
    /// <summary>
    /// Receives progress as a fraction from 0 to 1, as sent by ConvertOgg2Wav.
    /// </summary>
    public delegate void ProgressNotifyDelegate(float percent);
    public enum PortraitStatus
    {
        PortraitNone=0,
        PortraitDone = 1
    }
    /// <summary>
    /// The values double as child indices and child names; Max is the count of colliders.
    /// </summary>
    public enum MaskColliderBoxType
    {
        UpCollider = 0,
        DownCollider = 1,
        LeftCollider = 2,
        RightCollider = 3,
        Max,
    }

    /// <summary>
    /// Surrounds the target widget's bounds with four 2000×2000 box colliders above, below, left
    /// and right of it, leaving the bounds uncovered so only the target area is open to input.
    /// </summary>
    public static void GenerateMaskColliderBox(UnityEngine.Transform target)
    {
        GameObject[] BoxGameObjectList = new GameObject[(int)MaskColliderBoxType.Max];
        BoxCollider[] BoxBoxColliderList = new BoxCollider[(int)MaskColliderBoxType.Max];
        // Bounds are computed relative to the target, matching the colliders' local placement
        // under it.
        UnityEngine.Bounds myBounds = NGUIMath.CalculateRelativeWidgetBounds(target.transform);
        for (int i = 0; i < ((int)(MaskColliderBoxType.Max)); ++i)
        {
            BoxGameObjectList[i] = new GameObject(((MaskColliderBoxType)(i)).ToString());
            // The colliders use the UI1 layer.
            BoxGameObjectList[i].layer = LayerMask.NameToLayer("UI1");
            BoxGameObjectList[i].AddComponent<BoxCollider>();
            BoxGameObjectList[i].transform.parent = target.transform;
            // Local z -100 places the colliders in front of the target along z.
            BoxGameObjectList[i].transform.localPosition = new Vector3(0, 0, -100.0f);
            BoxGameObjectList[i].transform.localRotation = Quaternion.identity;
            BoxGameObjectList[i].transform.localScale = Vector3.one;
            BoxBoxColliderList[i] = BoxGameObjectList[i].GetComponent<BoxCollider>();
            // Depth 0 makes each collider a flat rectangle.
            BoxBoxColliderList[i].size = new Vector3(2000.0f, 2000.0f, 0.0f);
        }
        // Each center is offset by half the box size from the bounds edge; for bounds y from -50
        // to 50, the upper box is centered at y 1050, covering 50 to 2050.
        BoxBoxColliderList[(int)MaskColliderBoxType.UpCollider].center = 
            new Vector3((myBounds.min.x + (myBounds.max.x - myBounds.min.x) / 2.0f), myBounds.max.y + BoxBoxColliderList[(int)MaskColliderBoxType.UpCollider].size.y / 2.0f, 0.0f);
        BoxBoxColliderList[(int)MaskColliderBoxType.DownCollider].center =
            new Vector3((myBounds.min.x + (myBounds.max.x - myBounds.min.x) / 2.0f), myBounds.min.y - BoxBoxColliderList[(int)MaskColliderBoxType.DownCollider].size.y / 2.0f, 0.0f);
        BoxBoxColliderList[(int)MaskColliderBoxType.LeftCollider].center = 
            new Vector3(myBounds.min.x - BoxBoxColliderList[(int)MaskColliderBoxType.LeftCollider].size.x /2.0f, myBounds.min.y + (myBounds.max.y - myBounds.min.y) / 2.0f, 0.0f);
        BoxBoxColliderList[(int)MaskColliderBoxType.RightCollider].center =
            new Vector3(myBounds.max.x + BoxBoxColliderList[(int)MaskColliderBoxType.RightCollider].size.x / 2.0f, myBounds.min.y + (myBounds.max.y - myBounds.min.y) / 2.0f, 0.0f);
    }

    /// <summary>
    /// Finds the four colliders by their enum names, as set in GenerateMaskColliderBox, and
    /// destroys those present.
    /// </summary>
    public static void DestroyMaskColliderBox(UnityEngine.Transform target)
    {
        UnityEngine.Transform childComp = null;
        for (int i = 0; i < ((int)(MaskColliderBoxType.Max)); ++i)
        {
            childComp = target.FindChild(((MaskColliderBoxType)(i)).ToString());
            if (childComp != null)
            {
                UnityEngine.Object.Destroy(childComp.gameObject);
            }
        }
    }

    #region AnimationCurve
    /// <summary>
    /// Returns the time of the last key, which is the curve's duration when keys are in time order;
    /// a null curve or one with no keys gives 0.
    /// </summary>
    public static float GetCurveLength(AnimationCurve _curve)
    {
        if (_curve != null)
        {
            int __countM1 = _curve.length - 1;
            if (__countM1 >= 0 && __countM1 < _curve.length)
            {
                return _curve[__countM1].time;
            }
        }
        return 0.0f;
    }
    #endregion
    #region String
    /// <summary>
    /// Parses text of the form "(x,y,z)" by dropping the first and last characters and splitting on
    /// commas; bad input is logged as an error and returns zero.
    /// </summary>
    public static Vector3 ParseVector3(string _str)
    {
        try
        {
            // float.Parse uses the current culture, so the text must use that culture's decimal
            // mark.
            string[] strArray = _str.Substring(1, _str.Length - 2).Split(',');
            float x = float.Parse(strArray[0]);
            float y = float.Parse(strArray[1]);
            float z = float.Parse(strArray[2]);
            return new Vector3(x, y, z);
        }
        catch (System.Exception ex)
        {
            ssLogger.LogErrorFinalDistribution(ex.Message);
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Same bracketed format with four components; failures log a warning and return the identity
    /// rotation.
    /// </summary>
    public static Quaternion ParseQuaternion(string _str)
    {
        try
        {
            string[] strArray = _str.Substring(1, _str.Length - 2).Split(',');
            float x = float.Parse(strArray[0]);
            float y = float.Parse(strArray[1]);
            float z = float.Parse(strArray[2]);
            float w = float.Parse(strArray[3]);
            return new Quaternion(x, y, z, w);
        }
        catch (System.Exception ex)
        {
            ssLogger.LogWarning(ex.Message);
            return Quaternion.identity;
        }
    }
    #endregion

    #region bit flag
    /// <summary>
    /// Tests and sets single bits in a 16-bit state word; flag 3 uses mask 8.
    /// </summary>
    public static bool HasFlag(ushort state, int flag)
    {
        return ((state&(1<<flag)) != 0);
    }

    public static void MarkFlag(ref ushort state, int flag)
    {
        state = (ushort)(state | (1 << flag));
    }
    #endregion

    /// <summary>
    /// Reparents while keeping the child's previous local position and rotation and adding offset;
    /// setting the parent alone would keep world position instead.
    /// </summary>
    public static void Attach2Parent(Transform child, Transform parent, Vector3 offset)
    {
        Vector3 localPos = child.localPosition;
        Quaternion localRot = child.localRotation;

        child.parent = parent;
        child.localPosition = localPos + offset;
        child.localRotation = localRot;
    }

    /// <summary>
    /// Extension variant that also keeps local scale, so the child sits under the new parent with
    /// the same local values it had before.
    /// </summary>
    public static void Attach2Parent(this Transform child, Transform parent)
    {
        Vector3 localPos = child.localPosition;
        Quaternion localRot = child.localRotation;
        Vector3 localScale = child.localScale;

        child.parent = parent;
        child.localPosition = localPos;
        child.localRotation = localRot;
        child.localScale = localScale;
    }

    /// <summary>
    /// Resolves a name for the local player or a friend; other IDs get a fixed placeholder.
    /// </summary>
    public static string GetPlayerName(uint guid)
    {
        string name = "未知对手";
        if (guid == ssPlayerInfo.ID)
        {
            name = ssPlayerInfo.NickName;
        }
        else if (ssFriendData.m_FriendList.ContainsKey(guid))
        {
            name = StringUtility.UTF8BytesToString(ref ssFriendData.m_FriendList[guid].szName);
        }
        return name;
    }

    /// <summary>
    /// Serializes any serializable object with BinaryFormatter, which stores type information with
    /// the data; null input returns null.
    /// </summary>
    public static byte[] ObjectToByteArrayWithMeta(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize(ms, obj);

        return ms.ToArray();
    }

    //字节数组转object，可以是任意类型
    public static object ByteArrayToObjectWithMeta(byte[] arrBytes)
    {
        // Reverses ObjectToByteArrayWithMeta by writing the bytes into a stream and rewinding
        // before deserializing.
        MemoryStream memStream = new MemoryStream();
        BinaryFormatter binFormatter = new BinaryFormatter();

        memStream.Write(arrBytes, 0, arrBytes.Length);
        memStream.Seek(0, SeekOrigin.Begin);

        return binFormatter.Deserialize(memStream);
    }

    /// <summary>
    /// Copies a value's marshalled memory layout into a byte array of Marshal.SizeOf bytes, with no
    /// type information.
    /// </summary>
    public static byte[] _ObjectToByteArrayWithoutMeta<T>(ref T obj)
    {
        int size = Marshal.SizeOf(obj);
        byte[] arr = new byte[size];
        IntPtr buffer = Marshal.AllocHGlobal(size);
        // Allocates unmanaged memory, marshals the value into it, copies the bytes out and frees
        // it.
        Marshal.StructureToPtr(obj, buffer, true);
        Marshal.Copy(buffer, arr, 0, size);
        Marshal.FreeHGlobal(buffer);
        return arr;
    }

    /// <summary>
    /// Reverse of _ObjectToByteArrayWithoutMeta: the array must hold at least Marshal.SizeOf(obj)
    /// bytes, and the result replaces obj.
    /// </summary>
    public static void _ByteArrayToObjectWithoutMeta<T>(ref T obj, byte[] arr)
    {
        int size = Marshal.SizeOf(obj);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        Marshal.Copy(arr, 0, buffer, size);
        // The runtime type of the current obj decides the layout used to read the bytes.
        obj = (T)Marshal.PtrToStructure(buffer, obj.GetType());
        Marshal.FreeHGlobal(buffer);
    }

    /// <summary>
    /// Lists size bytes starting at offset as decimals, e.g. "PrintByteArray:{ 1, 2, }".
    /// </summary>
    public static string PrintByteArray(byte[] bytes, int offset, int size)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder("PrintByteArray:{ ");
        for (int i = 0; i < size; ++i)
        {
            byte b = bytes[i + offset];
            sb.Append(b + ", ");
        }
        sb.Append("}");
        return sb.ToString();
    }

    /// <summary>
    /// Collects children named _name, searching all depths when _isIterate is set. Order is
    /// depth-first with a matching child before its own matches; a null transform returns null.
    /// </summary>
    public static List<Transform> FindChildrenWithName(string _name, Transform _trans, bool _isIterate = false)
    {
        if (_trans)
        {
            List<Transform> __retArr = new List<Transform>();
            for (int i = 0, __count = _trans.GetChildCount(); i < __count; ++i)
            {
                Transform __child = _trans.GetChild(i);
                if (__child)
                {
                    if (__child.name == _name)
                    {
                        __retArr.Add(__child);
                    }

                    if (_isIterate)
                    {
                        List<Transform> __subRetArr = FindChildrenWithName(_name, __child, _isIterate);
                        if (__subRetArr != null && __subRetArr.Count > 0)
                        {
                            for (int j = 0, __subCount = __subRetArr.Count; j < __subCount; ++j)
                            {
                                __retArr.Add(__subRetArr[j]);
                            }
                        }
                    }
                }
            }
            return __retArr;
        }
        return null;
    }

    /// <summary>
    /// Tints an award frame by quality; the transform must have Background, FrameDown and FrameUp
    /// children with sliced sprites.
    /// </summary>
    public static void SetFrameworkColor(Transform Award, byte quality)
    {
        UISlicedSprite BGSprite = Award.FindChild("Background").GetComponent<UISlicedSprite>();
        UISlicedSprite FrameDown = Award.FindChild("FrameDown").GetComponent<UISlicedSprite>();
        UISlicedSprite FrameUp = Award.FindChild("FrameUp").GetComponent<UISlicedSprite>();
        BGSprite.color = GemsDataManager.Instance.GetQualityColor((byte)quality, GemsDataManager.QualityColorPart.BACKGROUND);
        FrameDown.color = GemsDataManager.Instance.GetQualityColor((byte)quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        FrameUp.color = GemsDataManager.Instance.GetQualityColor((byte)quality, GemsDataManager.QualityColorPart.FRAMEWORK);

    }

    /// <summary>
    /// Null-checked helpers that activate or deactivate an object with all its children.
    /// </summary>
    public static void SetObjActive(GameObject obj, bool bEnable)
    {
        if (obj != null)
        {
            obj.SetActiveRecursively(bEnable);
        }
    }

    public static void SetObjActive(Transform obj, bool bEnable)
    {
        if (obj != null && obj.gameObject)
        {
            obj.gameObject.SetActiveRecursively(bEnable);
        }
    }

    /// <summary>
    /// Matches the VIP condition in GetCommodityDiscount; the commodity must exist in the commodity
    /// table under id.
    /// </summary>
    public static bool IsVipDiscount(uint id)
    {
        return CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_ALLINONE) && ssVipData.m_VipLevel != 0;
    }

    /// <summary>
    /// Matches the normal discount condition in GetCommodityDiscount: not single commodity and at
    /// least one of the five sale tags set.
    /// </summary>
    public static bool IsNormalDiscount(uint id)
    {
        return !CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_SINGLECOMMODITY)
        && (CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_CUSTOMERTHANKS85) ||
        CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_CUSTOMERTHANKS80) ||
        CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_CUSTOMERTHANKS70) ||
        CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_CUSTOMERTHANKS60) ||
        CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[id], SaleTagType.THING_CUSTOMERTHANKS50));
    }

    /// <summary>
    /// Flag tests against the static flag words below, using 64-bit masks.
    /// </summary>
    public static bool CheckDisableFlag(Protocol.ENMCLIENTDISABLETTYPE type)
    {
        return (ullDisableFlag & ((ulong)(1) << (int)type)) != 0;
    }

    public static bool CheckHotTag(Protocol.ENMVISIBLEFLAG type)
    {
        return (ClientHotFlag & ((ulong)(1) << (int)type)) != 0;
    }

    public static bool CheckNewTag(Protocol.ENMVISIBLEFLAG type)
    {
        return (ClientNewFlag & ((ulong)(1) << (int)type)) != 0;
    }

    public static bool CheckLanValidTag(Protocol.ENMLANGUAGE type)
    {
        return (ullValidLanguageType & ((ulong)(1) << (int)type)) != 0;
    }

    public static bool CheckAreaPaymentValidTag(Protocol.ENMCOUNTRY type)
    {
        return (ullValidAreaWithThirdPartyPayment & ((ulong)(1) << (int)type)) != 0;
    }

    #region functions for CommenShow


    /// <summary>
    /// All flag words start at 0, so every check returns false until the field is assigned.
    /// </summary>
    public static uint ClientCloseTag = 0;

    public static ulong ullDisableFlag = 0;

    public static uint ClientHotFlag = 0;

    public static uint ClientNewFlag = 0;

    public static ulong ullValidLanguageType = 0;

    public static ulong ullValidAreaWithThirdPartyPayment = 0;

    /// <summary>
    /// Returns the decoded item name, or an empty string for unknown IDs.
    /// </summary>
    public static string GetThingItemName(uint dwID)
    {
        Thing thing = ssPlayerProfile.Instance.GetThing(dwID);
        if (thing != null)
        {
            return StringUtility.UTF8BytesToString(ref thing.szName);
        }
        return string.Empty;
    }

    /// <summary>
    /// Checks gold before trophies; the first shortfall opens a popup whose action is the matching
    /// charge handler and returns false.
    /// </summary>
    public static bool ConsumeCheck(uint gold, uint trophy)
    {
        if (gold > ssPlayerInfo.Gold)
        {
            object[] args = new object[2];
            args[0] = gold;
            args[1] = trophy;
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"), args);
            return false;
        }

        if (trophy > ssPlayerInfo.Trophy)
        {
            object[] args = new object[2];
            args[0] = gold;
            args[1] = trophy;
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"), args);
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only for a known vehicle whose type is TRACTOR.
    /// </summary>
    public static bool IsTCar(uint unCarID)
    {
        SSRes.VehicleParam vehicle = null;
        ssPlayerProfile.Instance.m_VehicleData.TryGetValue(unCarID, out vehicle);
        if (vehicle != null && vehicle.bVehicleType == (byte)SSRes.VehicleType.TRACTOR)
        {
            return true;
        }
        return false;
    }


    #endregion

    #region functions for utility

    /// <summary>
    /// Places a UI object over a world position: projects through srcCam to the screen and back
    /// through destCam, keeping the object's own z. Returns false when any argument is null.
    /// </summary>
    public static bool MapScreenPos(UnityEngine.Vector3 srcPos, UnityEngine.Camera srcCam, UnityEngine.Camera destCam, UnityEngine.GameObject uiObject)
    {
        if (srcCam != null && destCam != null && uiObject != null)
        {
            UnityEngine.Vector3 dstPos = uiObject.transform.position;
            float dstZ = dstPos.z;
            
            UnityEngine.Vector3 ScreenPos = srcCam.WorldToScreenPoint(srcPos);
            // The screen point's z, its depth from srcCam, is reused as the depth from destCam.
            UnityEngine.Vector3 WorldPos = destCam.ScreenToWorldPoint(ScreenPos);

            dstPos = WorldPos;
            dstPos.z = dstZ;
            uiObject.transform.position = dstPos;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a newline-separated list of Type:Method frames from the outermost caller down to the
    /// frame just above level; frame 0 is this method, so level 0 leaves it out.
    /// </summary>
    public static string GetErrorLocation(int level = 0)
    {
        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
        string sError = string.Empty;
        string stName = string.Empty;

        for (int i = st.FrameCount - 1; i > level; i--)
        {
            if (i < st.FrameCount - 1)
            {
                sError += "\n";
            }

            System.Diagnostics.StackFrame sf = st.GetFrame(i);
            stName = sf.GetMethod().DeclaringType.ToString();
            sError += stName + ":" + sf.GetMethod().Name;
        }
        return sError;
    }

    #endregion

    /// <summary>
    /// Straight-line distance between the vehicles' root objects; 0 when any piece is missing.
    /// </summary>
    public static float dwCalcVehicleAbsDistance(IVehicle Va, IVehicle Vb)
    {
        if (Va != null && Vb != null)
        {
            GameObject GoA = Va.GetRootGO();
            GameObject GoB = Vb.GetRootGO();
            if (GoA != null && GoB != null)
            {
                return (GoA.transform.position - GoB.transform.position).magnitude;
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// True when A lies ahead of B along B's facing direction, meaning the direction from B to A
    /// has a positive dot product with B's forward.
    /// </summary>
    public static bool dwIsVehicleAFrontOfB(IVehicle Va, IVehicle Vb)
    {
        if (Va != null && Vb != null)
        {
            GameObject GoA = Va.GetRootGO();
            GameObject GoB = Vb.GetRootGO();
            if (GoA != null && GoB != null)
            {
                Vector3 PivedPos = (GoA.transform.position - GoB.transform.position).normalized;
                return Vector3.Dot(PivedPos, GoB.transform.forward) > 0.0f;
            }
        }
        return false;
    }

    /// <summary>
    /// Difference of the two vehicles' round distances, positive when Va's is larger.
    /// </summary>
    public static float dwCalcVehicleRoundDist(IVehicle Va, IVehicle Vb)
    {
        if (Va != null && Vb != null)
        {
            return Va.ACC.GetDistanceWithRound() - Vb.ACC.GetDistanceWithRound();
        }
        return 0.0f;
    }

    /// <summary>
    /// Prepares objects before use: optionally clones each one, activates it, zeroes animation
    /// weights, reads each material's passes and main texture filter mode and each mesh's vertex
    /// count, then destroys the clones.
    /// </summary>
    public static void WarmupGameObjectList(List<GameObject> _goList, bool _createWarmupInstance)
    {
        if (_goList != null)
        {
            List<GameObject> __doWarmupList = _goList;
            // With clones, the given objects are left untouched; without them, the objects
            // themselves are activated and changed.
            if (_createWarmupInstance)
            {
                __doWarmupList = new List<GameObject>(_goList.Count);
                for (int i = 0, __count = _goList.Count; i < __count; ++i)
                {
                    GameObject __go = _goList[i];
                    // Null entries stay null in the clone list and are skipped below.
                    GameObject __instGO = __go ? UnityEngine.Object.Instantiate(__go) as GameObject : null;
                    __doWarmupList.Add(__instGO);
                }
            }

            for (int i = 0, __count = __doWarmupList.Count; i < __count; ++i)
            {
                GameObject __instGO = __doWarmupList[i];
                if (__instGO)
                {
                    __instGO.SetActiveRecursively(true);

                    Animation[] animArr = __instGO.GetComponentsInChildren<Animation>();
                    foreach (Animation anim in animArr)
                    {
                        foreach (AnimationState state in anim)
                        {
                            // Zero weight lets the states exist without affecting the pose.
                            state.weight = 0f;
                        }
                    }

                    Renderer[] renderArr = __instGO.GetComponentsInChildren<Renderer>();
                    foreach (Renderer r in renderArr)
                    {
                        if (r)
                        {
                            Material[] mArr = r.sharedMaterials;
                            foreach (Material m in mArr)
                            {
                                if (m != null)
                                {
                                    int passCount = m.passCount;
                                    if (m.mainTexture != null)
                                    {
                                        ssLogger.Log("WarmupGameObjectList texture:" + m.mainTexture);
                                        FilterMode filterMode = m.mainTexture.filterMode;
                                    }
                                }
                            }
                        }
                    }

                    MeshFilter[] meshFilterArr = __instGO.GetComponentsInChildren<MeshFilter>();
                    foreach (MeshFilter mf in meshFilterArr)
                    {
                        if (mf && mf.sharedMesh)
                        {
                            int vertexCount = mf.sharedMesh.vertexCount;
                        }
                    }
                    
                    if (_createWarmupInstance)
                    {
                        // Only clones made here are destroyed; passed-in objects stay alive.
                        UnityEngine.Object.Destroy(__instGO);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Lists the shared meshes, main textures and animation clips used under an object; entries can
    /// be null, for example a main texture that is not a Texture2D.
    /// </summary>
    public static List<UnityEngine.Object> GetAssets(GameObject _go)
    {
        List<UnityEngine.Object> __assetList = new List<UnityEngine.Object>();
        if (_go)
        {
            MeshFilter[] meshFilterArr = _go.GetComponentsInChildren<MeshFilter>();
            if (meshFilterArr != null)
            {
                for (int i = 0, __meshCount = meshFilterArr.Length; i < __meshCount; ++i)
                {
                    MeshFilter mf = meshFilterArr[i];
                    if (mf)
                    {
                        __assetList.Add(mf.sharedMesh);
                    }
                }
            }
            
            MeshRenderer[] meshRendererArr = _go.GetComponentsInChildren<MeshRenderer>();
            if (meshRendererArr != null)
            {
                for (int i = 0, __meshRendererCount = meshRendererArr.Length; i < __meshRendererCount; ++i)
                {
                    MeshRenderer mr = meshRendererArr[i];
                    if (mr)
                    {
                        for (int j = 0, __subMeshCount = mr.sharedMaterials.Length; j < __subMeshCount; ++j)
                        {
                            __assetList.Add(mr.sharedMaterials[j].mainTexture as Texture2D);
                        }
                    }
                }
            }
            
            Animation[] animationArr = _go.GetComponentsInChildren<Animation>();
            if (animationArr != null)
            {
                for (int i = 0, __animationCount = animationArr.Length; i < __animationCount; ++i)
                {
                    Animation anim = animationArr[i];
                    if (anim)
                    {
                        foreach (AnimationState state in anim)
                        {
                            __assetList.Add(anim.GetClip(state.name));
                        }
                    }
                }
            }
        }
        return __assetList;
    }
    
    /// <summary>
    /// Logs and sets the global time scale, which affects every Time-based system.
    /// </summary>
    public static void SetGameTimeScale(float fTimeScale)
    {
        ssLogger.Log("SetGameTimeScale => " + fTimeScale);
        Time.timeScale = fTimeScale;
    }
    
    /// <summary>
    /// Tutorial numbers start at 1 and map to bit number-1; tutorial 1 uses bit 0. Returns 1 if the
    /// bit is set, else 0.
    /// </summary>
    public static int GetUITutorFlag(UserTutorialView.UITutor turNo)
    {
        ulong flag = (ssPlayerInfo.UITutorialFlag & ((ulong)1 << ((int)turNo - 1)));
        return (flag == 0) ? 0 : 1;
    }
    
    /// <summary>
    /// Returns the player's flag word with the tutorial's bit added; the stored flag itself is not
    /// changed here.
    /// </summary>
    public static ulong SetUITutorFlag(UserTutorialView.UITutor turNo)
    {
        return (ulong)(1 << ((int)turNo - 1)) | ssPlayerInfo.UITutorialFlag;
    }
}
