using UnityEngine;

/// <summary>
/// Shows the localized text of 'key' in the label on the same object, again whenever the key or
/// the language changes.
/// </summary>
public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;

	string mShownLanguage;

	public string key
	{
		get { return mKey; }
		set
		{
			mKey = value;
			Localize();
		}
	}

	void Start()
	{
		Localize();
	}

	void OnEnable()
	{
		if (mShownLanguage != null && Localization.instance != null && mShownLanguage != Localization.instance.currentLanguage)
			Localize();
	}

	void OnLocalize(Localization loc)
	{
		Localize();
	}

	public void Localize()
	{
		Localization loc = Localization.instance;
		UILabel lbl = GetComponent<UILabel>();
		if (loc == null || lbl == null || string.IsNullOrEmpty(mKey)) return;

		lbl.text = loc.Get(mKey);
		mShownLanguage = loc.currentLanguage;
	}
}
