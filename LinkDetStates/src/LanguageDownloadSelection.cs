/*
 * Drives a language popup that lists the built-in languages from Localization and the downloadable
 * ones from LocalizationResLoader. Choosing a built-in language switches at once. Choosing a
 * downloadable one loads it from local storage if its file exists, and otherwise asks the user to
 * confirm a download, which confirmToDownload starts for the current selection. Each frame, Update
 * shows a progress label while the selected language is the one being downloaded.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// A language dropdown with Unitys UI. Data automatically comes from the Localization class.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
public class LanguageDownloadSelection : MonoBehaviour 
{
	public UILabel m_curLan;
	public UILabel m_LanDownTipLbl;
	public UIPopupList mLanDownList;
	
	void Start ()
	{
		UpdateList();
		// The popup reports a choice by calling OnLanguageSelection on this object by name.
		mLanDownList.eventReceiver = gameObject;
		mLanDownList.functionName = "OnLanguageSelection";
		m_curLan.text = "CurrentLanguage:";
		NGUITools.SetActive(m_LanDownTipLbl.gameObject, false);

	}
	
	void UpdateList ()
	{
		mLanDownList.items.Clear();
		if(Localization.instance!=null && Localization.instance.languages!=null)
		{
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				UnityEngine.TextAsset lng = Localization.instance.languages[i];
				if (lng != null) mLanDownList.items.Add(lng.name);
			}
		}
		
		// These keys are the names shown in the popup, and the same keys index mUrlLanguage and
		// mAvailableLanguage when a language is loaded.
		foreach (string key in LocalizationResLoader.instance.mAvailableLanguage.Keys )
		{
			mLanDownList.items.Add(key);
		}
		
		mLanDownList.selection = Localization.instance.currentLanguage;
	}

	void OnLanguageSelection (string language)
	{
		if(string.IsNullOrEmpty(language))
		{return ;}
		
		// Choosing the language that is already active does nothing.
		if(language.Equals(Localization.instance.currentLanguage))
		{return;}
		
		if(LocalizationResLoader.instance.isBuildInLanaugue(language))
		{
			if (Localization.instance != null) 
			{
				Localization.instance.currentLanguage = language;
			}
		}
		else 
		{
			// Passes the language name together with its mAvailableLanguage value to check for an
			// existing file.
			bool isDownload = LocalizationResLoader.instance.checkLanguageFileExist(language,LocalizationResLoader.instance.mAvailableLanguage[language]);
			if(isDownload)
			{
				StartCoroutine(switchFromLocalLanguage(language));	
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, 
					confirmToDownload, 
					cancelOrErrorToDownload,
					Localization.instance.Get("MenuSetting_DownloadConfirm"));
			}

		}
	}
	
	/// <summary>
	/// Starts the load in a second coroutine and finishes one frame later.
	/// </summary>
	IEnumerator switchFromLocalLanguage(string language)
	{
		StartCoroutine( switchLocalLanguage(language) );
		yield return null;
	}
	
	IEnumerator switchLocalLanguage(string language)
	{
		LocalizationResLoader.instance.load(language,
		                                    LocalizationResLoader.instance.mUrlLanguage[language],
		                                    LocalizationResLoader.instance.mAvailableLanguage[language]
		                                    );
		yield return null;
	}
	
	public void confirmToDownload()
	{
		// Reads the popup selection when the dialog is accepted, so the download acts on whatever
		// is selected at that moment.
		string language = mLanDownList.selection;
		
		if(language.Length <= 0)
		{return;}
		
		if(language.Equals(Localization.instance.currentLanguage))
		{return;}
		
		LocalizationResLoader.instance.load(language,
		                                    LocalizationResLoader.instance.mUrlLanguage[language],
		                                    LocalizationResLoader.instance.mAvailableLanguage[language]
		                                    );
	}
	
	private void readyToChangeLanguage(string language)
	{
		Localization.instance.currentLanguage = language;
		LocalizationResLoader.instance.mCurrentUserLanguage = Localization.instance.currentLanguage;
	}
	
	/// <summary>
	/// On cancel, the popup goes back to the user's language only if that language is a
	/// downloadable one; if it is built-in, the popup keeps the declined choice.
	/// </summary>
	private void cancelOrErrorToDownload()
	{
		if(!LocalizationResLoader.instance.isBuildInLanaugue(LocalizationResLoader.instance.mCurrentUserLanguage))
		{
			mLanDownList.selection = LocalizationResLoader.instance.mCurrentUserLanguage;
		}
	}

	void OnLocalize (Localization loc) { mLanDownList.selection = Localization.instance.currentLanguage; }
	
	void Update()
	{
		string language = mLanDownList.selection;
		if(!string.IsNullOrEmpty(language) && LocalizationResLoader.instance.isDownloading
			&& LocalizationResLoader.instance.mDownloadLanaugue.Equals(language))
		{
			NGUITools.SetActive(m_LanDownTipLbl.gameObject, true);
			// Progress is rounded to two decimals and then multiplied by 100; for example, 0.456
			// shows as about 46.
			m_LanDownTipLbl.text = Localization.instance.Get("MenuSetting_DownLanTip")
									+ Math.Round(LocalizationResLoader.instance.Progress,2)*100;
			Debug.LogWarning("LocalizationResLoader " + m_LanDownTipLbl.text);
		}
		else
		{
			NGUITools.SetActive(m_LanDownTipLbl.gameObject, false);
			m_LanDownTipLbl.text = string.Empty;
		}

	}

}
