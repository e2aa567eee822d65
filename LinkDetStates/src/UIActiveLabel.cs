using UnityEngine;

/// <summary>
/// A clickable text (a player name in a chat line): sets the text and colour of its label and
/// tells how wide it is, so the rest of the line can follow it.
/// </summary>
public class UIActiveLabel : MonoBehaviour
{
	public UILabel m_Label;

	public UILabel Label
	{
		get
		{
			if (m_Label == null) m_Label = GetComponentInChildren<UILabel>();
			return m_Label;
		}
	}

	public void SetText(string text)
	{
		if (Label != null) Label.text = text;
	}

	/// <summary>Colour as "RRGGBB" hex, as the chat config holds it.</summary>
	public void SetColor(string hexColor)
	{
		if (Label == null || string.IsNullOrEmpty(hexColor) || hexColor.Length < 6) return;
		Label.color = NGUITools.ParseColor(hexColor, 0);
	}

	/// <summary>Width of the label in its parent's units.</summary>
	public float GetSizeX()
	{
		return Label != null ? Label.GetSizeX() : 0f;
	}
}
