/*
 * Helpers for reading, writing and deleting files under an app-local storage root, plus MD5 hex
 * hashing and a thin wrapper over an in-app web view. Every path is built as root/relative/file,
 * and the root comes from a static Java helper call on each access, so it is never cached. The
 * read and delete helpers log a warning and return null, false or nothing on any exception.
 * WriteFile instead shows a popup and keeps the exception in a static field until the popup's
 * callback logs it. ssWeakRef wraps a weak reference to a Unity object so a holder can drop it
 * without keeping it alive.
 */
using System;
using System.IO;
using UnityEngine;

using System.Security.Cryptography;
using System.Text;

using Tencent.iMSDK;

public static class Utility
{
  /// <summary>
  /// Holds the last WriteFile failure from the moment its popup is shown until the dismissal
  /// callback runs; a newer failure before then replaces it.
  /// </summary>
  private static Exception writeFileException = null;

  /// <summary>
  /// Same value as LocalStoragePath; both resolve through the Java call on every read.
  /// </summary>
  public static string streamingAssetsPath
  {
    get { return GetAndroidLocalStoragePath(); }
  }

  static private String
  GetAndroidLocalStoragePath()
  {
    // A new Java class handle is made on every call, and "/Assets" is appended to the cache
    // directory, so a cache dir of /x/cache gives /x/cache/Assets.
    AndroidJavaClass utilityClass = new AndroidJavaClass("com.tencent.game.infiniteracer2.utility.Utility");
    String s = utilityClass.CallStatic<String>("GetCacheDir");
    return s+"/Assets";
  }

  static public String
  GetAndroidTombPath()
  {
    AndroidJavaClass utilityClass = new AndroidJavaClass("com.tencent.game.infiniteracer2.utility.Utility");
    // Returned as-is, without the suffix that the storage path gets.
    String s = utilityClass.CallStatic<String>("GetTombDir");
    return s;
  }

  public static string
  LocalStoragePath
  {
    get { return GetAndroidLocalStoragePath(); }
  }

  /// <summary>
  /// Writes under root/reletivePath/fileName and creates the directory first. File.WriteAllBytes
  /// replaces any existing file, unlike WriteFile, which appends by default. Failures are logged as
  /// warnings and reported as false.
  /// </summary>
  public static bool SaveFile(string reletivePath, string fileName, byte[] data)
  {
    string PathName = string.Format("{0}/{1}", LocalStoragePath, reletivePath);
    try
    {
      if (!Directory.Exists(PathName))
      {
        Directory.CreateDirectory(PathName);
      }

      File.WriteAllBytes(PathName + "/" + fileName, data);
      return true;
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
      return false;
    }
  }

  public static void DeleteDirectory(string relativePath)
  {
    try
    {
      string fullPath = string.Format("{0}/{1}", LocalStoragePath, relativePath);
      if (!Directory.Exists(fullPath))
      {
        return;
      }

      // Deletes recursively, so everything inside is removed; a missing directory is a silent
      // no-op.
      Directory.Delete(fullPath, true);
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
    }
  }
  public static void DeleteFile(string relativePath, string fileName)
  {
    try
    {
      // A missing file is not an error, and any exception is only logged.
      string fullPath = string.Format("{0}/{1}/{2}", LocalStoragePath, relativePath, fileName);
      if (!File.Exists(fullPath))
      {
        return;
      }
      File.Delete(fullPath);
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
    }
  }

  public static bool Exist(string relativePath, string fileName)
  {
    try
    {
      // Also returns false when resolving the storage root throws, so false does not by itself
      // prove the file is absent.
      string fullPath = string.Format("{0}/{1}/{2}", LocalStoragePath, relativePath, fileName);
      if (File.Exists(fullPath))
        return true;
      else
        return false;
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
      return false;
    }
  }


  public static String
  MD5(String str)
  {
    // Hashes the UTF-8 bytes of str and writes each of the 16 digest bytes as two lowercase hex
    // digits, giving 32 characters; for example, byte 0x0A becomes "0a".
    UTF8Encoding encoding = new UTF8Encoding();
    byte[] stream = encoding.GetBytes(str);

    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
    byte[] byteHashVal = md5.ComputeHash(stream);

    String resultStr = String.Empty;
    for (int i = 0; i < byteHashVal.Length; i++)
      resultStr += Convert.ToString(byteHashVal[i], 16).PadLeft(2, '0');

    return resultStr.PadLeft(32, '0');
  }

  public static string ReadFileAsTxt(string reletivePath, string fileName)
  {
    try
    {
      // Null means either the file is missing or reading it failed.
      string fullPath = string.Format("{0}/{1}/{2}", LocalStoragePath, reletivePath, fileName);
      if (File.Exists(fullPath))
        return File.ReadAllText(fullPath);
      else
        return null;
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
      return null;
    }
  }

  public static bool WriteFile(string relativePath, string filename, string content)
  {
    // Encodes the string and calls the byte overload with its defaults, so an existing file is
    // appended to.
    byte[] data = StringUtility.StringToUTF8Bytes(content);

    return WriteFile(relativePath, filename, data);
  }

  /// <summary>
  /// 写入文件，文件已存在时默认追加
  /// </summary>
  /// <param name="relativePath"></param>
  /// <param name="filename"></param>
  /// <param name="data"></param>
  /// <param name="isCreatNew">文件已存在时是否清空后重新写入</param>
  public static bool WriteFile(string relativePath, string filename, byte[] data, bool isCreatNew = false, uint dataLength = 0)
  {
    try
    {
      string PathName = string.Format("{0}/{1}", LocalStoragePath, relativePath);
      if (!Directory.Exists(PathName))
        Directory.CreateDirectory(PathName);

      string FileName = string.Format("{0}/{1}/{2}", LocalStoragePath, relativePath, filename);
      // There are three cases. An existing file with isCreatNew false is appended to. An existing
      // file with isCreatNew true is truncated and rewritten. A missing file is created, and
      // CreateNew is reached only when the file was absent at the check.
      if (File.Exists(FileName) && !isCreatNew)//如果此文件存在就再往里面追加
      {
        FileStream fs = new FileStream(FileName, FileMode.Append);
        // A dataLength of 0 means the whole array; otherwise only the first dataLength bytes are
        // written, so a 10-byte array with dataLength 4 writes bytes 0 to 3.
        fs.Write(data, 0, dataLength == 0 ? data.Length : (int)dataLength);
        fs.Flush();
        fs.Close();
      }
      else if (File.Exists(FileName) && isCreatNew)//存在则删除之前地
      {
        FileStream fs = new FileStream(FileName, FileMode.Truncate);
        fs.Write(data, 0, dataLength == 0 ? data.Length : (int)dataLength);
        fs.Flush();
        fs.Close();
      }
      else//创建
      {
        FileStream fs = new FileStream(FileName, FileMode.CreateNew);
        fs.Write(data, 0, dataLength == 0 ? data.Length : (int)dataLength);
        fs.Flush();
        fs.Close();
      }
      return true;
    }
    catch (System.Exception ex)
    {
      // Stored so the popup's dismissal callback can log the full exception later. The popup text
      // depends on the exception type, and unknown types get their type and message appended after
      // a WFE- tag.
      writeFileException = ex;
      if (ex is IOException)
      {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, RaiseWriteFileException, null, Localization.instance.Get("WriteFileIoException_DiskFull"));
      }
      else if (ex is OutOfMemoryException)
      {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, RaiseWriteFileException, null, Localization.instance.Get("WriteFileOutOfMemException"));
      }
      else
      {
        string content = Localization.instance.Get("WriteFileUnknowException") + string.Format("\n(WFE-{0})", ex.GetType() + ":" + ex.Message);
        MenuPopUp.Create(MenuPopUp.eStyle.Done, RaiseWriteFileException, null, content);
      }

      return false;
    }
  }

  static void RaiseWriteFileException()
  {
    // Clears the field before logging, so one stored exception is logged at most once even if the
    // callback runs again.
    if (writeFileException != null)
    {
      string logInfo = writeFileException.ToString();
      writeFileException = null;
      ssLogger.LogErrorFinalDistribution(logInfo);
    }
  }

  /// <summary>
  /// Returns the whole file, or null when it is missing or reading fails.
  /// </summary>
  public static byte[] ReadFile(string reletivePath, string fileName)
  {
    try
    {
      string fullPath = string.Format("{0}/{1}/{2}", LocalStoragePath, reletivePath, fileName);
      if (File.Exists(fullPath))
        return File.ReadAllBytes(fullPath);
      else
        return null;
    }
    catch (System.Exception ex)
    {
      ssLogger.LogWarning(ex.ToString());
      return null;
    }
  }

	public static System.TimeSpan GetFileWriteAge(string reletivePath, string fileName)
	{
		try
		{
			// Age is measured in local time. The catch path returns the same 365-day span as a
			// missing file, so callers see errors as very old files.
			string fullPath = string.Format("{0}/{1}/{2}", LocalStoragePath, reletivePath, fileName);
			if (File.Exists(fullPath))
				return System.DateTime.Now - File.GetLastWriteTime(fullPath);
			else
				return new System.TimeSpan(365 * TimeSpan.TicksPerDay);	// File dosen't exist so return a large timespan
		}
		catch (System.Exception ex)
		{
			ssLogger.LogWarning(ex.ToString());
			return new System.TimeSpan(365 * TimeSpan.TicksPerDay);
		}
	}

  // to control whether the webview should be open or close

    public static void LaunchWebView(string url,int width,int height)
    {
       
        // Centring and size are set before OpenUrl loads the page.
        IMWebViewLite.Instance.SetCenter(true);
        IMWebViewLite.Instance.SetSize(width, height);
        IMWebViewLite.Instance.OpenUrl(url, false,false);
    }

    public static void GobackWebView()
    {
        // Acts on the same web view singleton that LaunchWebView opened.
        IMWebViewLite.Instance.GoBack();
    }

    public static void CloseWebView()
    {
        IMWebViewLite.Instance.Close();
    }
}


/// <summary>
/// Useful for managing object references
/// that are allowed to fall out of scope,
/// without being explicitly deleted.
/// </summary>
/// <typeparam name="T"> Any UnityEngine.Object type </typeparam>
/// <example>
/// ssWeakRef<Camera> camRef = new ssWeakRef<Camera>(transform.GetComponent<Camera>);
/// 
/// if(cameraRef.IsValid)
/// {
///  cameraRef.Target.clearFlags = CameraClearFlags.Nothing;
/// }
/// </example>
public class ssWeakRef<T> where T : UnityEngine.Object
{
  public ssWeakRef(T target)
  {
    internalRef = new System.WeakReference(target);
  }

  public T Target
  {
    get
    {
      // Check if the GC has reclaimed this ref...
      if (internalRef.Target != null)
      {
        T unityObj = internalRef.Target as T;
        return unityObj;
      }
      else return null;
    }
    // Setting rebinds the existing weak reference to the new object instead of creating another
    // WeakReference.
    set { internalRef.Target = value; }
  }

  /// <summary>
  ///  This roundabout check is necessary because Unity's GameObject
  /// does not have it's Equality operator overloaded in a garbage
  /// collection friendly way. Unity Equals null to see if the last
  /// reference was been garbage collected, while this null checks
  /// if the reference has been deleted. https://docs.unity3d.com/ScriptReference/Object-operator_eq.html
  /// </summary>
  public bool IsValid
  {
    // Target is typed T, which is constrained to UnityEngine.Object, so this uses Unity's
    // overloaded != and is false for destroyed objects as well as collected ones.
    get { return Target != null; }
  }

  /// <summary>
  /// The checks if this weak ref has it's last is garbage collected
  /// without deleting the reference. Useless if you wish it be deleted.
  /// </summary>
  public bool IsAliveInMono
  {
    // Reports only whether the managed object is still uncollected; a destroyed Unity object can
    // still count as alive here.
    get { return internalRef.IsAlive; }
  }

  /// <summary>
  /// Weak, so this wrapper alone never keeps the target from being collected.
  /// </summary>
  private System.WeakReference internalRef;
}
