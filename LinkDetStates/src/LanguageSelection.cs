/*
 * Fills the attached popup with the names of the built-in languages from Localization and selects
 * the current one. When the popup reports a choice, it sets that choice as the current language.
 */
using UnityEngine;

/// <summary>
/// A language dropdown with Unitys UI. Data automatically comes from the Localization class.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;
	
	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}
	
	void UpdateList ()
	{
		// If Localization is missing, the popup keeps whatever items it already had.
		if(Localization.instance!=null && Localization.instance.languages!=null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset lng = Localization.instance.languages[i];
				if (lng != null) mList.items.Add(lng.name);
			}
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null) Localization.instance.currentLanguage = language;
	}
}
