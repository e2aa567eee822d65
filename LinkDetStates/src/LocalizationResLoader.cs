/*
 * Loads language packs stored as asset bundles named <language><version>.unity3d in
 * persistentDataPath, downloading a pack when its file is missing, and exposes the pack's
 * TextAsset through go for Localization. load chooses between a download (loadBundle2) and a local
 * read (loadBundleFromLocal, which falls back to preLoadAssetBundleAsync). All of these paths hand
 * the bundle to preLoadMainAsset, which caches the TextAsset per language and sets go. After a
 * download, a confirmation popup calls switchLanguage, which sets
 * Localization.instance.currentLanguage. mAvailableLanguage must already map the language to its
 * version string, because the download and preload paths index it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationResLoader : MonoBehaviour {

    /// <summary>
    /// Static registry of open bundles with reference counts. The keys are whatever strings callers
    /// pass, and this class passes language names.
    /// </summary>
    public static class AssetBundleManager
    {
        /// <summary>
        /// The count starts at 0 on the first add and rises on each re-add. For example, a bundle
        /// added twice has a count of 1, and the first DeleteAssetBundle drops it to 0, which
        /// unloads the bundle and removes the entry.
        /// </summary>
        class AssetReference : IDisposable
        {

            int count;
            public AssetBundle bundle;

            public AssetReference(AssetBundle bundle)
            {
                this.bundle = bundle;
                count = 0;
            }

            public int Increase()
            {
                return ++count;
            }

            public int Decrease()
            {
                count--;
                if (count <= 0)
                {
                    Dispose();
                }
                return count;
            }

            /// <summary>
            /// Unload(false) frees the bundle's data but keeps objects already loaded from it.
            /// Clearing the field makes a repeat call a no-op.
            /// </summary>
            public void Dispose()
            {
                if (bundle != null)
                {
                    bundle.Unload(false);
                    bundle = null;
                }
            }
        }
        
        private static Dictionary<string, AssetReference> bundles = new Dictionary<string, AssetReference>();

        public static void AddAssetBundle(string url, AssetBundle bundle)
        {
            // For a key already present, the stored bundle is replaced by the new bundle argument.
            if (bundles.ContainsKey(url)) {
                bundles[url].bundle = bundle;
                // The previously stored bundle is not unloaded here, and only the count changes.
                bundles[url].Increase();
            } else {
                bundles.Add(url, new AssetReference(bundle));
            }
        }

        public static void AddAssetBundle(WWW www)
        {
            AddAssetBundle(www.url, www.assetBundle);
        }

        public static void DeleteAssetBundle(string url)
        {
            if(bundles.ContainsKey(url)) {
                if (bundles[url].Decrease() <= 0) {
                    bundles.Remove(url);
                }
            }
        }

        public static void DeleteAssetBundle(WWW www)
        {
            DeleteAssetBundle(www.url);
        }

        /// <summary>
        /// Returns null for an unknown key, without logging.
        /// </summary>
        public static AssetBundle GetAssetBundle(string url)
        {
            if (bundles.ContainsKey(url)) {
                return bundles[url].bundle;
            }

            return null;
        }

        static public bool HasAssetBundle(string url)
        {
            if (bundles.ContainsKey(url))
            {
                return true;
            }

            return false;
        }

    }

    /// <summary>
    /// Assigned from outside through the instance setter, by Localization.Start. The getter never
    /// creates an instance.
    /// </summary>
    private static LocalizationResLoader _instance;

    /// <summary>
    /// The most recently preloaded language TextAsset. Localization reads it as its last fallback
    /// source.
    /// </summary>
    public TextAsset go;

    /// <summary>
    /// The bundle currently open for reads. Loading a new one unloads this one with Unload(false)
    /// first, in the download path and on the first local open.
    /// </summary>
    public AssetBundle mAssetBundle;

    private bool localFileReadFinish;

    /// <summary>
    /// Maps a language name to its version string, which is used in bundle file names and parsed as
    /// an int.
    /// </summary>
    public Dictionary<string, string> mAvailableLanguage = new Dictionary<string, string>();

    public Dictionary<string, string> mUrlLanguage = new Dictionary<string, string>();

    public static string suffix = ".unity3d";

    public static LocalizationResLoader instance
    {
        get
        {
            if (_instance == null)
            {
                ssLogger.LogWarning("LocalizationResLoader no instance.");


            }
            return _instance;
        }
        set
        {
            _instance = value;

        }
    }

    private void PrepareData()
    {
    }

    void Start()
    {
        PrepareData();
    }

    /// <summary>
    /// The in-flight download. The coroutine disposes and clears it when it finishes, and Progress
    /// reads it meanwhile.
    /// </summary>
    private WWW downloadFile;

    public bool isDownloading = false;

    public string mDownloadLanaugue = string.Empty;

    public String mCurrentUserLanguage = string.Empty;

    /// <summary>
    /// For example, language "German" and version "3" check persistentDataPath/German3.unity3d. If
    /// the file is missing, the download URL is path + "android_German3.unity3d" and the language
    /// is remembered for switchLanguage.
    /// </summary>
    public void load(string language, string path,string version)
    {
        string filePath = Application.persistentDataPath + "/" + language + version + suffix;
        ssLogger.Log("LocalizationResLoader load filePath = " + filePath);
       
        if (!File.Exists(filePath))
        {
            ssLogger.Log("LocalizationResLoader load from network ... ");
            instance.mDownloadLanaugue = language;
            StartCoroutine(loadBundle2(path, language, version));
        }
        else
        {
            ssLogger.Log("LocalizationResLoader load from local ... ");
            StartCoroutine(loadBundleFromLocal(language, version));
        }
    }
    public Dictionary<String, TextAsset> mAssetObjectCache = new Dictionary<String, TextAsset>(); 

    private AssetBundleRequest bundleRequest;

    /// <summary>
    /// Frees unused assets and forces a collection before the download, then flags isDownloading.
    /// The flag is cleared only on a successful response.
    /// </summary>
    IEnumerator loadBundle2(string path,string language,string version)
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect(); 
        instance.isDownloading = true;
        string url = path + "android_" + language + version + suffix;
        ssLogger.Log("LocalizationResLoader loadbundle2 downloadFile url=" + url);
        int iVersion = 1;
        int.TryParse(mAvailableLanguage[language], out iVersion);
		
        downloadFile = new WWW(url);
        downloadFile.threadPriority = ThreadPriority.BelowNormal;
        yield return downloadFile;

        if (downloadFile.isDone && downloadFile.error == null)
        {
            ssLogger.Log("LocalizationResLoader loadbundle2 downloadFile is ok !!!!");
            instance.isDownloading = false;
            AssetBundle ab = downloadFile.assetBundle;
            // A response that is not a bundle is reported, disposed and ended here, so the shared
            // disposal at the end is not reached.
            if (ab == null)
            {
               ssLogger.Log("LocalizationResLoader loadbundle2 ab is null !!!!");
               onDownloadFail("download language file failed. please retry later!");
               downloadFile.Dispose();
               downloadFile = null;
               yield break;
            }


            if (mAssetBundle != null)
            {
                mAssetBundle.Unload(false);
            }
            mAssetBundle = ab;
            preLoadMainAsset(mAssetBundle, language);


            // Removes every top-level .unity3d file whose path contains the language name, so
            // German2.unity3d is deleted before German3.unity3d is written.
            string[] fileEntries = Directory.GetFiles(Application.persistentDataPath, "*" + suffix, SearchOption.TopDirectoryOnly); 
            if (fileEntries.Length != 0)
            {
                foreach (string oldFileName in fileEntries)
                {
                    if (oldFileName.Contains(language))
                    {
                        File.Delete(oldFileName); 
                    }
                }
            }
    
             
            string pathName = Application.persistentDataPath + "/" + language + version + suffix;         
            if(File.Exists(pathName))
            {
                File.Delete(pathName); 
            } 
            ssLogger.LogWarning("LocalizationResLoader pathName =" + pathName);
            ssLogger.Log("LocalizationResLoader filebyte.length = " + downloadFile.bytes.Length);
            File.WriteAllBytes(pathName, downloadFile.bytes);
           
            ssLogger.Log("LocalizationResLoader load bundle succeed,write file path:" + pathName + version);
            AssetBundleManager.AddAssetBundle(language, mAssetBundle);
			
			// The new pack is registered before the user confirms. OK runs switchLanguage, and
			// Cancel clears the pending language.
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, switchLanguage, cancelSwitchLanguage, Localization.instance.Get("MenuSetting_ChangeLanConfirm"));
            			
        }
        else if (downloadFile.isDone && downloadFile.error != null)
        {
            onDownloadFail(downloadFile.error);
       
        }
		downloadFile.Dispose();
		downloadFile = null;
    }

    /// <summary>
    /// Uses the cache only when the open bundle contains an asset named after the language and a
    /// TextAsset is cached for it. The version only appears in the log.
    /// </summary>
    IEnumerator loadBundleFromLocal(string language,string version)
    {
        ssLogger.Log("LocalizationResLoader loadBundleFromLocal ,language =" + language + ",version =" + version);
        if (mAssetBundle != null && mAssetBundle.Contains(language)
            && mAssetObjectCache.ContainsKey(language))
        {
            instance.go = mAssetObjectCache[language];
        }
        else
        {
            ssLogger.Log("LocalizationResLoader mAssetObjectCache.ContainsKey false");
            preLoadAssetBundle(language);
        }
        yield return null;
    }

    /// <summary>
    /// An empty message is replaced before the popup is shown. The broadcast lets UI listening for
    /// "cancelOrErrorToDownload" reset its download state.
    /// </summary>
    private static void onDownloadFail(string error)
    {
        if (string.IsNullOrEmpty(error))
        {
            error = "unknown error occoured !";
        }
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, error);
        UIRoot.Broadcast("cancelOrErrorToDownload", instance);
    }

    public void switchLanguage()
    {
        StartCoroutine(doSwitchLanguage());
    }
    /// <summary>
    /// Uses the language saved by load and yields one frame after starting the preload, then sets
    /// currentLanguage. The setter reloads the table, and the loader's go is its last fallback
    /// source.
    /// </summary>
    private IEnumerator doSwitchLanguage()
    {

        ssLogger.LogWarning("LocalizationResLoader switchLanguage...");
        String language = instance.mDownloadLanaugue;
        if (mAssetBundle != null && mAssetBundle.Contains(language)
            && mAssetObjectCache.ContainsKey(language))
        {
            instance.go = mAssetObjectCache[language];
        }
        else
        {
            preLoadAssetBundle(language);
        }
        yield return null;

        Localization.instance.currentLanguage = language;

        mCurrentUserLanguage = Localization.instance.currentLanguage;

    }

    /// <summary>
    /// Clearing the pending name means a later switch cannot apply a download the user declined.
    /// </summary>
    public void cancelSwitchLanguage()
    {
        instance.mDownloadLanaugue = string.Empty;
        ssLogger.LogWarning("LocalizationResLoader ...");
    }

    /// <summary>
    /// Reports 0 when no download is active.
    /// </summary>
    public float Progress
    {
        get
        {
            if (downloadFile != null)
            {
                return downloadFile.progress;
            }
            else
            {
                return 0.0f;
            }
        }

    }

    public void preLoadAssetBundle(string language)
    {
        StartCoroutine(preLoadAssetBundleAsync(language));
    }

    IEnumerator preLoadAssetBundleAsync(string language)
    {
        if (!checkLanguageFileExist(language))
        {
            onDownloadFail("language file not found on local !");
            yield break;
        }
        int version = 1;
        int.TryParse(mAvailableLanguage[language], out version);
        string filename = "file:///" + getLanguageFileName(language); 
        if (PlayerPrefs.GetInt(filename) == 0)
        {     
            
            WWW localFile = new WWW(filename);
            yield return localFile;         
            PlayerPrefs.SetInt(filename, 1);
            if (mAssetBundle != null)
            {
                mAssetBundle.Unload(false);
            }
            mAssetBundle = localFile.assetBundle;
            AssetBundleManager.AddAssetBundle(language, mAssetBundle);
            ssLogger.Log("preLoadAssetBundleAsync1 language = " + language);
            preLoadMainAsset(mAssetBundle, language);      
            UIRoot.Broadcast("readyToChangeLanguage", language);
			localFile.Dispose();
			localFile = null;
        }
        else
        {
            mAssetBundle =AssetBundleManager.GetAssetBundle(language);
            if (mAssetBundle != null)
            {
                ssLogger.Log("preLoadAssetBundleAsync2 language = " + language);
                preLoadMainAsset(mAssetBundle, language);
                UIRoot.Broadcast("readyToChangeLanguage", language);
            }
            else
            {
                WWW localFile = new WWW(filename);
                yield return localFile;
                
                PlayerPrefs.SetInt(filename, 1);
                mAssetBundle = localFile.assetBundle;
                AssetBundleManager.AddAssetBundle(language, mAssetBundle);
               
                ssLogger.Log("preLoadAssetBundleAsync1 language = " + language);
                preLoadMainAsset(mAssetBundle, language);
                UIRoot.Broadcast("readyToChangeLanguage", language);
            }

            ssLogger.Log("preLoadAssetBundleAsync3 language = " + language);

        }
        ssLogger.Log("preLoadAssetBundleAsync4 language = " + language);
        yield return null;
    }

    /// <summary>
    /// A null bundle shows the failure popup. The lookup tries an asset named after the language,
    /// then the bundle's main asset cast to TextAsset. On success the asset is cached per language,
    /// set as go and kept across scene loads.
    /// </summary>
    public void preLoadMainAsset(AssetBundle ab,string language)
    {
        if (ab == null)
        {
            onDownloadFail("AssetBundle read error occoured !");
            return;
        }
        TextAsset mainAsset = ab.Load(language, typeof(TextAsset)) as TextAsset;
        if (mainAsset != null)
        {
             TextAsset txt = mainAsset;
             mAssetObjectCache[language] = txt;
             instance.go = txt;
            DontDestroyOnLoad(instance.go);
            ssLogger.Log("LocalizationResLoader from local  mainAsset 22222 != null");
        }
        else 
        {
            ssLogger.Log("LocalizationResLoader from local  mainAsset 22222 is null!!!!!");

            if (ab.mainAsset != null)
            {
                ssLogger.Log("LocalizationResLoader local ab.main != null");
                mainAsset = ab.mainAsset as TextAsset;
                if (mainAsset != null)
                {
                    TextAsset txt = mainAsset;
                    mAssetObjectCache[language] = txt;
                    instance.go = txt;
                    DontDestroyOnLoad(instance.go);
                    ssLogger.Log("LocalizationResLoader from local  mainAsset 22222 != null");
                }
                else
                {
                    ssLogger.Log("LocalizationResLoader local  mainAsset is null !!!!!!!!!!!");
                }
            }

        }

    }

    /// <summary>
    /// Builds the path from mAvailableLanguage, so a language without an entry throws
    /// KeyNotFoundException.
    /// </summary>
    private bool checkLanguageFileExist(string language)
    {
        bool res = true;
        string filename = getLanguageFileName(language);
        ssLogger.Log("checkLanguageFileExist filename = " + filename);
        if (!File.Exists(filename))
        {
            res = false;
        }
        return res;
    }
    private string getLanguageFileName(string language)
    {
        return Application.persistentDataPath + "/" + language + mAvailableLanguage[language] + suffix;
    }

    /// <summary>
    /// Returns null when no bundle is open, when the bundle lacks the name, or when the typed load
    /// fails.
    /// </summary>
    public UnityEngine.Object readLocalFileBundle(string fileName, Type type)
    {
        UnityEngine.Object obj = null;
        if (mAssetBundle != null && mAssetBundle.Contains(fileName))
        {
            ssLogger.Log("mAssetBundle readLocalFileBundle");
            obj = mAssetBundle.Load(fileName, type);
            if (obj == null)
            {
                ssLogger.Log("mAssetBundle load name =" + fileName + " is null!!!!!!");
            }
            else
            {
                ssLogger.Log("mAssetBundle obj  not null");
            }
        }
        else
        {
            ssLogger.Log("mAssetBundle is null!!! ");
        }
        return obj;
    }

    /// <summary>
    /// Loads every material in the open bundle and returns the first whose name matches exactly, or
    /// null. mAssetBundle must be non-null.
    /// </summary>
    public Material readMaterialLocalFileBundle(string matName)
    {
        UnityEngine.Object[] tempObjs = mAssetBundle.LoadAll(typeof(Material));
        foreach (Material mat in tempObjs)
        {
            if (mat.name.Equals(matName))
            {
                return mat;
            }
        }
        return null;
    }

    /// <summary>
    /// Same existence check as the private overload, but with the version given explicitly instead
    /// of taken from mAvailableLanguage.
    /// </summary>
    public bool checkLanguageFileExist(string language,String version)
    {
        bool res = false;
        string filePath = Application.persistentDataPath + "/" + language + version + suffix;
        ssLogger.Log("LocalizationResLoader checkLanguageFileExist filePath = " + filePath);
        res = File.Exists(filePath);
        return res;
    }

    /// <summary>
    /// Mirrors Localization.isBuildInLanaugue for a given name: true when the name appears in
    /// languageNames and languages is non-null.
    /// </summary>
    public bool isBuildInLanaugue(string language)
    {
        if (Localization.instance.languages != null)
        {
            for (int i = 0, n = Localization.instance.languageNames.Length; i < n; ++i)
            {
                String temName = Localization.instance.languageNames[i];
                if (language.Equals(temName))
                {

                    return true;


                }
            }
        }
        return false;
    }

}
