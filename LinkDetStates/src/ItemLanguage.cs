/*
 * Shows one language choice as a label. OnEnable removes any UIPanel on the object, and Init
 * stores the data and writes its display name; null data gives an empty label.
 */
using System;
using UnityEngine;

public class ItemLanguage : MonoBehaviour
{
	public string m_LanguageName;
	public UILabel m_LanLabel;
	public ssItemLanData m_Data;

	void OnEnable()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			UnityEngine.Object.Destroy(panel);
		}
	}

	public void Init(ssItemLanData data)
	{
		m_Data = data;
		m_LanguageName = data == null ? string.Empty : data.lanDisplayName;
		Refresh();
	}

	private void Refresh()
	{
		m_LanLabel.text = m_LanguageName;
		m_LanLabel.MakePixelPerfect();

	}

}
