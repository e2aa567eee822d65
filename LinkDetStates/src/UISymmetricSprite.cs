using UnityEngine;

/// <summary>
/// A sprite whose atlas entry holds the left half of a symmetric image; with m_Symmetric set the
/// half is drawn twice, mirrored, so the widget is twice as wide as the entry. Wide icons clear
/// the flag and are drawn whole.
/// </summary>
public class UISymmetricSprite : UISprite
{
	public bool m_Symmetric = true;

	public override Vector2 relativeSize
	{
		get { return m_Symmetric ? new Vector2(2f, 1f) : Vector2.one; }
	}

	public override void MakeSizePerfect()
	{
		UIAtlas.Sprite sp = GetAtlasSprite();
		if (sp == null) return;
		Transform t = cachedTransform;
		float width = m_Symmetric ? sp.outer.width * 2f : sp.outer.width;
		t.localScale = new Vector3(Mathf.Round(width), Mathf.Round(sp.outer.height), t.localScale.z);
	}
}
