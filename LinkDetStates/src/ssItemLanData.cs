/*
 * Maps each language's asset key to its display name and offers two lookups into that fixed table.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using SSRes;

//因为下载的语言配置表是.bytes文件，把显示字符串和读取语言配置值放一起了
public class ssItemLanData
{
    /// <summary>
    /// Keys and assetName match, so the display name of any entry can be found by its asset key.
    /// </summary>
    public static Dictionary<string, ssItemLanData> m_LanConfig = new Dictionary<string, ssItemLanData>()
	{
		{"Dutch",		new ssItemLanData("Nederlands","Dutch")},
		{"Chinese",		new ssItemLanData("简体中文","Chinese")},
		{"ChineseTW",	new ssItemLanData("繁體中文","ChineseTW")},
		{"English",		new ssItemLanData("English","English")},
		{"French", 		new ssItemLanData("Français","French")},
		{"German",		new ssItemLanData("Deutsch","German")},
		{"Italian",		new ssItemLanData("Italiano","Italian")},
		{"Portuguese", 	new ssItemLanData("Português","Portuguese")},
		{"Russian",		new ssItemLanData("Pусский","Russian")},
		{"Spanish",		new ssItemLanData("Español","Spanish")},
		{"Turkish",		new ssItemLanData("Türk","Turkish")},
		{"Vietnamese",	new ssItemLanData("Ngôn ngữ tiếng Việ","Vietnamese")}
	};
	public string lanDisplayName;//显示的字符串
	public string assetName;//对应libStrings文件里面的key值

	public ssItemLanData() { }

	public ssItemLanData(string dispaly, string name) {
		lanDisplayName = dispaly;
		assetName = name;
	}

	/// <summary>
	/// TryGetValue sets data to null on a miss, so an unknown key logs a message and returns null
	/// rather than the new empty object.
	/// </summary>
	public static ssItemLanData getLanData(string assetName)
	{
		ssItemLanData data = new ssItemLanData();
		bool success = m_LanConfig.TryGetValue(assetName, out data);
		if (!success)
		{
			ssLogger.Log("try get Lan " + assetName + " display str failed!");
		}
		return data;
	}

	/// <summary>
	/// Returns an empty string and logs a message for an unknown key.
	/// </summary>
	public static string getLanDisplay(string assetName)
	{
		string ans = string.Empty;
		ssItemLanData data = new ssItemLanData();
		bool success = m_LanConfig.TryGetValue(assetName, out data);
		if (!success)
		{
			ssLogger.Log("try get Lan " + assetName + " display str failed!");
		}
		else if (data != null)
		{
			ans = data.lanDisplayName;
		}
		return ans;
	}
}
