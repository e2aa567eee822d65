/*
 * Keeps one persistent component that holds the active language's key-to-text table and resolves
 * UI strings, atlases, materials, textures and fonts for that language. A table is looked up in
 * order: the inspector-assigned TextAssets, a saved file at Config/<language>/<language>.txt, a
 * Resources asset at <language>/<language>, and finally the TextAsset last preloaded by
 * LocalizationResLoader. Each successful load saves the name under PlayerPrefs "Language" and
 * broadcasts "OnLocalize" through UIRoot. Reading currentLanguage restores the saved language on
 * first use, and setting it reloads the table. Asset lookups use Resources for languages listed in
 * languageNames and otherwise the loader's bundle, reached through rs, which Start assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Singleton component: the first instance persists across scenes and any later instance destroys
/// its own GameObject in Awake.
/// </summary>
[AddComponentMenu("NGUI/Internal/Localization")]
public class Localization : MonoBehaviour
{
	public const string WriteFileIoException_DiskFull = "亲爱的玩家，您的手机空间不足导致无法继续游戏，请清理多余文件后再次重试";
	public const string WriteFileOutOfMemException = "亲爱的玩家，您的内存不足导致无法继续游戏，请清理内存或彻底关闭其他应用后重试";
	public const string WriteFileUnknowException = "亲爱的玩家，游戏遇到一个未知错误。请向我们反馈此问题并尝试重启手机并重新登录游戏";
	/// <summary>
	/// Backing field for instance. Awake or OnEnable sets it, and OnDestroy clears it only if it
	/// still points at the component being destroyed.
	/// </summary>
	private static Localization mInst;
	
	/// <summary>
	/// These four labels are hidden in Start, but only when all four are assigned.
	/// </summary>
	public UILabel ssArialFont24;
	public UILabel ssArialFont28;
	public UILabel ssBankFont24;
	public UILabel ssBankFont28;
	private LocalizationResLoader rs;

	/// <summary>
	/// Returns the cached instance, or finds one in the loaded scenes, or creates a "_Localization"
	/// GameObject kept across scene loads. AddComponent runs Awake, so a newly created component
	/// goes through the same first-run language selection.
	/// </summary>
	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = FindObjectOfType(typeof(Localization)) as Localization;
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}
	
	public string[] languageNames;
	
	/// <summary>
	/// Finds or creates the loader and publishes it through LocalizationResLoader.instance. That
	/// getter only logs a warning when the field is unset, so callers depend on this running first.
	/// </summary>
	private void Start()
	{
		
		rs = FindObjectOfType(typeof(LocalizationResLoader)) as LocalizationResLoader;
		if(rs == null)
		{
			GameObject go = new GameObject("_LocalizationResLoader");
			DontDestroyOnLoad(go);
			rs = go.AddComponent<LocalizationResLoader>();
		}
		LocalizationResLoader.instance = rs;
		
		if(ssArialFont24 != null && ssArialFont28 != null && ssBankFont24 != null && ssBankFont28 != null)
		{
            ssArialFont24.gameObject.SetActiveRecursively(false);
            ssArialFont28.gameObject.SetActiveRecursively(false);
            ssBankFont24.gameObject.SetActiveRecursively(false);
            ssBankFont28.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Maps the language names used in currentLanguage to short codes. I18nLanguageCode indexes
	/// this map directly, so any name missing from it, such as "Japanese", throws
	/// KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, string> AndroidLanguageCode=new Dictionary<string, string>(){
		{"Chinese"		,"zh-cn"},
		{"English"		,"en"  },
		{"German"		,"de"  },
		{"Spanish"		,"es"  },
		{"Portuguese"	,"pt"  },
		{"French"		,"fr"  },
		{"Russian"		,"ru"  },
		{"Turkish"		,"tu"  },
		{"ChineseTW"	,"zh-tw"},
		{"Dutch"		,"du"  },
		{"Italian"		,"it"  },
		{"Vietnamese"   ,"vi"  },
};
	
	public string I18nLanguageCode
	{
	  get
	  {
		   return AndroidLanguageCode[currentLanguage];
	  }
	}
	
	/// <summary>
	/// Scans canUselanguageNames for an exact, case-sensitive match: "English" returns true and
	/// "english" returns false. A null name returns false.
	/// </summary>
	public bool checkLanguageCanUse(String name)
	{
		bool result = false;
		
		for (int i = 0; i < canUselanguageNames.Length; ++i) 
		{
			string uName = canUselanguageNames [i];
			
			if (uName.Equals (name)) 
			{
				result = true;
				break;
			}		
		}
		return result;
	}
	public TextAsset[] languages;
	
	public string mLanguage;
	
	public string startingLanguage = "English";//default is EN
	
	/// <summary>
	/// Whitelist that Awake checks before adopting the device's system language.
	/// </summary>
	public string[] canUselanguageNames = new string[] { "English", "German", "Spanish", "Portuguese" };
	
	/// <summary>
	/// On first read with an empty mLanguage, it takes the saved PlayerPrefs value, then
	/// startingLanguage, then the first TextAsset's name, and then loads that table. mLanguage
	/// keeps the chosen name even if no source loads. The setter does nothing for an unchanged
	/// value. A non-empty value is copied into startingLanguage and loaded, and Load updates
	/// mLanguage. An empty value clears the table and the saved key but leaves mLanguage unchanged.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage))
			{
				ssLogger.Log("Localization get mLanguage =" + PlayerPrefs.GetString("Language") );
				mLanguage = PlayerPrefs.GetString("Language");
				// If the language hasn't been set, fall back to the starting language
				if (string.IsNullOrEmpty(mLanguage))
				{

					mLanguage = startingLanguage;
					
					// If we still don't have a language, use the first one available
					if (string.IsNullOrEmpty(mLanguage) && languages != null && languages.Length > 0)
						mLanguage = languages[0].name;
				}
				innerLoadTextAsset(mLanguage);
			}
			return mLanguage;
		}
		set
		{
			if (mLanguage != value)
			{
				startingLanguage = value; 
				ssLogger.Log("Localization lan =" + value );
				if(!string.IsNullOrEmpty(value))
				{

				    innerLoadTextAsset(value);
					
				}
				else
				{
					mDictionary.Clear();
					PlayerPrefs.DeleteKey("Language");
				}
			}
		}
	}
	
	#region cs 读取多语言 

    /// <summary>
    /// Stops at the first source that yields a table. If every source fails, it only logs, and the
    /// previous dictionary stays in place.
    /// </summary>
    private void innerLoadTextAsset(string language)
    {
        
        //from builin res
		if(languages!= null)
		{
		   for(int childNum = 0 ,size = languages.Length; childNum < size ;++childNum )
		   { 
		       TextAsset ta = languages[childNum];
		       if(ta != null && ta.name == language)
		       {
			      Load(ta);
			      return;
		       }
		   }
		}
		
		//from network res
		if (ReadNetLanguage(language))
		{
			return;
		}
		
		//from AssetBundle
		TextAsset go = Resources.Load(language + "/" + language) as TextAsset;
		// The Resources path repeats the name, so "German" becomes "German/German". If that asset
		// is absent, the loader's last preloaded TextAsset is used, and its name is not compared
		// with the requested language.
		if(go != null)
		{
			Load(go);
			return;
		}
		else
		{
		    ssLogger.Log("Localization assetBundle begin :"+language);
			go = LocalizationResLoader.instance.go;
			if(go != null)
			{
				ssLogger.Log("Localization load begin :txt");
			    Load(go);
			    return;
			}
			else
			{
				ssLogger.Log("Localization load begin :txt is null!!!!!!");
			}
		}
		
        return ;
	}
	#endregion
		
	
	
	#region cs 多语言
	/// <summary>
	/// The version is stored as a PlayerPrefs int whose key is the bare language name. A missing
	/// key returns 0, and ReadNetLanguage also writes 0 when no file exists.
	/// </summary>
	public static int GetLanguageVersion(string language)
	{
		return PlayerPrefs.GetInt(language, 0);
	}
	
	/// <summary>
	/// Loads the bytes first. After a successful Load, currentLanguage equals language, so the file
	/// is written to Config/&lt;language&gt;/&lt;language&gt;.txt. The version is recorded only
	/// when the save succeeds.
	/// </summary>
	public static void SaveAndLoadLanguage(byte[] data, string language, int version)
	{
		if(instance != null)
		{
			instance.Load(data, language);
			
			if (Utility.SaveFile("Config/" + instance.currentLanguage, language + ".txt", data))
				PlayerPrefs.SetInt(language, version);
		}
	}
	
	/// <summary>
	/// Reloads from the saved file and records the version only when the file has content. A
	/// missing or empty file leaves both the table and the version unchanged.
	/// </summary>
	public static void SaveAndLoadLanguage(string language, int version)
	{
		if(instance != null)
		{
			string filename = language + ".txt";
    		byte[] data = Utility.ReadFile("Config/" + language, filename);
			if(data != null && data.Length > 0)
			{
				instance.Load(data, language);
				PlayerPrefs.SetInt(language, version);
			}
		}
	}
	
	/// <summary>
	/// Unlike the setter, this skips the inspector TextAssets and the loader fallback. An empty
	/// name, or a name with no saved file and no Resources asset, clears the table and deletes the
	/// saved "Language" key.
	/// </summary>
	public void ReLoadLanguage(string language)
	{
		startingLanguage = language; 

		if(!string.IsNullOrEmpty(language))
		{
			if (ReadNetLanguage(language))
			{
				return;
			}
			TextAsset go = Resources.Load(language + "/" + language) as TextAsset;
			if(go != null)
			{
				Load(go);
				return;
			}
		}
		mDictionary.Clear();
		PlayerPrefs.DeleteKey("Language");
	}
	
	/// <summary>
	/// Reads Config/&lt;language&gt;/&lt;language&gt;.txt.
	/// </summary>
	private bool ReadNetLanguage(string language)
	{
		string filePath = language + ".txt";
		
		byte[] data = Utility.ReadFile("Config/" + language, filePath);
		
		if (data != null)
		{
			Load(data, language);
			return true;
		}
		
		// Resetting the version to 0 makes GetLanguageVersion report this language as not stored.
		PlayerPrefs.SetInt(language, 0);
		
		return false;
	}

	#endregion
	
	/// <summary>
	/// The selection below runs only once per install, because "MultiLangVer" is written before it.
	/// languageNames and languages are read as parallel arrays by index. For example, with
	/// systemLanguage German at languageNames[2], and German on the whitelist, the language becomes
	/// languages[2].name. Otherwise it becomes "English".
	/// </summary>
	private void Awake()
	{
		if (mInst == null)
		{
			mInst = this;
			DontDestroyOnLoad(gameObject);
			startingLanguage = "English";
		    if(!PlayerPrefs.HasKey("MultiLangVer"))
		   	{	
		   	    	PlayerPrefs.SetString("MultiLangVer","true");
			        string systemLanguage = Application.systemLanguage.ToString();
					bool isFound = false;
					for(var i = 0 ; i<languageNames.Length; ++i)
				    {
				    	if(languageNames[i].Equals(systemLanguage) && checkLanguageCanUse(systemLanguage))
				    	{
				    	    isFound = true;
				    		currentLanguage = ((TextAsset)languages[i]).name;
				    		break;
				    	}
				    }
				    if(!isFound)
				    {
				    	currentLanguage = startingLanguage;
				    }
		    }
	    }
		else
		{
			Destroy(gameObject);
		}
	}
	
	private void OnEnable() { if (mInst == null) mInst = this;}
	
	private void OnDestroy() { if (mInst == this) mInst = null; }

	/// <summary>
	/// Replaces the whole dictionary, rather than merging into it, and takes the language name from
	/// the asset name. The broadcast lets listening UI refresh.
	/// </summary>
	private void Load (TextAsset asset)
	{
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
		
		
		ByteReader reader = new ByteReader(asset);
		mDictionary = reader.ReadDictionary();

		UIRoot.Broadcast("OnLocalize", this);
	}
	
	/// <summary>
	/// Null data logs an error and keeps the previous language and table.
	/// </summary>
	private void Load(byte[] data, String language)
	{
		if(data == null)
		{
			ssLogger.LogErrorFinalDistribution("load language text data is null !");
			return;
		}
		mLanguage = language;
		PlayerPrefs.SetString("Language", mLanguage);
		
		
		ByteReader reader = new ByteReader(data);
		mDictionary = reader.ReadDictionary();

		UIRoot.Broadcast("OnLocalize", this);
	}
	
	public bool IsKeyValid(string key)
	{
		return mDictionary.ContainsKey(key);
	}
	
	/// <summary>
	/// The trimmed key is used for lookup, but a miss returns the original key unchanged. For
	/// example, a missing " Title " comes back as " Title ".
	/// </summary>
	public string Get (string key)
	{
		string val;
		string trimKey = key.Trim();
		// cs 多语言
		bool results = mDictionary.TryGetValue(trimKey, out val);

		return results ? val : key;
	}
	
	/// <summary>
	/// Counts keys that start with prefix. With keys Tip_1, Tip_2 and Help, the prefix "Tip_" gives
	/// 2.
	/// </summary>
	public int GetPrefixCount(string prefix)
	{
		int count = 0;

		foreach (string key in mDictionary.Keys)
		{
			if (key.StartsWith(prefix))
				count++;
		}
		return count;
	}
	
	/// <summary>
	/// Returns true when currentLanguage appears in languageNames, but only when languages is
	/// non-null. Reading currentLanguage may trigger the lazy load.
	/// </summary>
	public bool isBuildInLanaugue()
	{
		 bool buildIn = false;
		 if(languages!= null)
		 {
		    for(int i = 0 ,n = languageNames.Length; i < n ;++i)
		    { 
		        string temName = languageNames[i];
		        if(currentLanguage.Equals(temName))
		        {
			       ssLogger.Log("Localization isBuildInLanaugue currentLanguage=" + currentLanguage);
			       return true;
		        }
		    }
		 }
		 return buildIn;
	}
	private Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	
	/// <summary>
	/// For a language not built in, every occurrence of "&lt;currentLanguage&gt;/" is removed
	/// before the bundle lookup, so "Vietnamese/MainAtlas" becomes "MainAtlas". The atlas's
	/// material is then taken and given the texture of the same stripped name.
	/// </summary>
	public UIAtlas getAtlasByName(string name)
	{
	    //定义变量
	    UIAtlas atlas = null;
	    ssLogger.Log("Localization getAtlasByName name = " + name);
	    //判断是否属于该语言的file
		Boolean isBuildIn = isBuildInLanaugue();
	    
	    //如果属于该语言的file
		if(isBuildIn)
		{ 
			ssLogger.Log("Localization isBuildInLanaugue !!!!!! ");
		    atlas = Resources.Load(name,typeof(UIAtlas)) as UIAtlas; 
		}//end if(isBuildIn)
		else//else 不属于
		{
			//define variable localAtlasName
			String localAtlasName = name.Replace(currentLanguage+"/", string.Empty);
			ssLogger.Log("Localization altas name = " + localAtlasName);
			
			if(rs == null)
		    {
			    return null;
		    }
		    
		    atlas = rs.readLocalFileBundle(localAtlasName,typeof(UIAtlas)) as UIAtlas;
		     
		    if(atlas == null)
		    {
			    ssLogger.Log("Localization altas at is nulll!!!! ");
			    return null;
		    }
		    else
		    { 
			    ssLogger.Log("Localization altas at is not nulll!!!! ");
			    
			    //getMaterialByName
			    Material wmat = getMaterialByName(localAtlasName);
			    wmat.mainTexture = getTextureByName(localAtlasName);
			      
			     
			    if(wmat != null)
			    {
				    atlas.spriteMaterial = wmat;
			    }
			    else
			    {
				    ssLogger.Log("mat is nullllll!!!!!!!!!!!!!!!!!");
			    }
		    }
		}//end else
		
		return atlas;
	}
	
	/// <summary>
	/// The name is used as given, so callers outside the built-in path pass an already-stripped
	/// name. The fallbacks are a typed bundle load, then a scan of all bundle materials by name,
	/// then a new Material built from the name string.
	/// </summary>
	public Material getMaterialByName(string name)
	{
		Material obj = null;
	    ssLogger.Log("Localization getMaterialByName name = " + name);
		//判断是否属于该语言的file
	    Boolean isBuildIn = isBuildInLanaugue();
	    //如果属于该语言的file
		if(isBuildIn)
		{
			ssLogger.Log("Localization isBuildInLanaugue !!!!!! ");
		    obj = Resources.Load(name,typeof(Material)) as Material; 
		}//end if(isBuildIn)
		else//else 不属于
		{
		    ssLogger.Log("Localization Material name = " + name);
		    obj = rs.readLocalFileBundle(name,typeof(Material)) as Material;
		     
		    if(obj == null)
		    {
			    ssLogger.Log("Localization Material at is nulll!!!! ");
				obj = rs.readMaterialLocalFileBundle(name);
				if(obj == null)
				{
				    ssLogger.Log("Localization Material at readMaterialLocalFileBundle IS NULL!!!! ");
				    obj = new Material(name);
				    return obj;
				}
				return obj;
				
		    }
		    else
		    { 
			    ssLogger.Log("Localization Material at is not nulll!!!! ");
			    return obj;
			}
		}//end else
		
		return obj;
	}
	
	/// <summary>
	/// Same built-in rule as the atlas lookup. Outside it, the language prefix is stripped and the
	/// result is null when the bundle lacks the texture.
	/// </summary>
	public Texture getTextureByName(string name)
	{
		Texture obj = null;
	    ssLogger.Log("Localization getTextureByName name = " + name);
		//判断是否属于该语言的file
	    Boolean isBuildIn = isBuildInLanaugue();
	    //如果属于该语言的file
		if(isBuildIn)
		{
			ssLogger.Log("Localization isBuildInLanaugue !!!!!! ");
		    obj = Resources.Load(name,typeof(Texture)) as Texture; 
		}//end if(isBuildIn)
		else//else 不属于
		{
		    name = name.Replace(currentLanguage + "/",string.Empty);
		    ssLogger.Log("Localization Texture name = " + name);
		    obj = rs.readLocalFileBundle(name,typeof(Texture)) as Texture;
		     
		    if(obj == null)
		    {
			    ssLogger.Log("Localization texture at is nulll!!!! ");
				return null;
		    }
		    else
		    { 
			    ssLogger.Log("Localization texture at is not nulll!!!! ");
			    return obj;
			}
		}//end else
		
		return obj;
	}
	
	/// <summary>
	/// Fonts are loaded as plain Object, so callers cast the result themselves. A bundle miss only
	/// logs and returns null.
	/// </summary>
	public UnityEngine.Object getFontByName(string name)
	{
		//define variable
		UnityEngine.Object fontObj = null;
		//判断是否属于该语言的file
		Boolean isBuildIn = isBuildInLanaugue();
		//如果不属于
		if(!isBuildIn)
		{
		    name = name.Replace(currentLanguage + "/",string.Empty);
		    ssLogger.Log("Localization altas name = " + name);
		    
		    fontObj = rs.readLocalFileBundle(name,typeof(UnityEngine.Object));
		    
		    if(fontObj == null)
		    {
			    ssLogger.Log("Localization font obj is null!!!!!");
		    }
		}
		else
		{
		    fontObj = Resources.Load(name);
		}
		
		return fontObj;
	}
	
	/// <summary>
	/// Waits one frame, then loads whatever TextAsset the loader currently holds. If it holds none,
	/// nothing happens.
	/// </summary>
	private IEnumerator doPrepareLanguage(string value)
	{

		yield return null;
		TextAsset txt = LocalizationResLoader.instance.go;
		
		if(txt != null)
		{
			ssLogger.Log("Localization load begin :txt");
			Load(txt);
		}
	}
}

/// <summary>
/// Lazily created singleton that reads Resources &lt;currentLanguage&gt;/localExtras once, in the
/// constructor. A later language change does not reload it, and the table stays empty if the asset
/// is missing.
/// </summary>
public class LocalizationExtras
{
	private static LocalizationExtras _instance = null;
	private LocalizationExtras()
	{
		String currentLanguage = Localization.instance.currentLanguage;
		//find LocalizationExtras
		TextAsset en = Resources.Load(currentLanguage + "/localExtras") as TextAsset;
		if(en != null)
		{
			ByteReader reader = new ByteReader(en);
		    mDictionary = reader.ReadDictionary();
		}
	}
	
	private Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	
	public static LocalizationExtras CreateInstance()
	{
		if(_instance == null)
		{
			_instance = new LocalizationExtras();
		}
		return _instance;
	}
}
