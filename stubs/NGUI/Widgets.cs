// Stand-in for NGUI 2.x: widgets (sprites, labels, textures), atlases and fonts. They keep the state the game sets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mDepth;
    Transform mTrans;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    /// <summary>Size of the widget in its own units; localScale turns it into pixels.</summary>
    public virtual Vector2 relativeSize { get { return Vector2.one; } }

    /// <summary>Top-left corner of the widget relative to its pivot, in relativeSize units.</summary>
    internal Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            int col = p % 3, row = p / 3;
            return new Vector2(-0.5f * col, 0.5f * row);
        }
    }

    /// <summary>Nothing is drawn, so there is no geometry to rebuild.</summary>
    public void MarkAsChanged() { }

    public virtual void MakeSizePerfect() { }

    public virtual void MakePixelPerfect()
    {
        MakeSizePerfect();
        RoundTransform();
    }

    /// <summary>Snaps the local position and the x/y scale to whole pixels.</summary>
    protected void RoundTransform()
    {
        Transform t = cachedTransform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        t.localPosition = pos;

        Vector3 scale = t.localScale;
        scale.x = Mathf.Round(scale.x);
        scale.y = Mathf.Round(scale.y);
        t.localScale = scale;
    }
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    UIAtlas.Sprite mSprite;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                mSprite = null;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (mSpriteName != value)
            {
                mSpriteName = value;
                mSprite = null;
            }
        }
    }

    /// <summary>The atlas entry named by spriteName, or null when the atlas has none.</summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        if (mSprite == null && mAtlas != null && !string.IsNullOrEmpty(mSpriteName))
            mSprite = mAtlas.GetSprite(mSpriteName);
        return mSprite;
    }

    /// <summary>Looks the sprite up again (always when forced).</summary>
    public void UpdateUVs(bool force)
    {
        if (force) mSprite = null;
        GetAtlasSprite();
    }

    /// <summary>Scales the sprite to the pixel size of its atlas entry.</summary>
    public override void MakeSizePerfect()
    {
        UIAtlas.Sprite sp = GetAtlasSprite();
        if (sp == null) return;
        Transform t = cachedTransform;
        t.localScale = new Vector3(Mathf.Round(sp.outer.width), Mathf.Round(sp.outer.height), t.localScale.z);
    }
}

/// <summary>A sliced sprite keeps the size it is given; pixel-perfect only rounds it.</summary>
public class UISlicedSprite : UISprite
{
    public override void MakePixelPerfect() { RoundTransform(); }
}

public class UITiledSprite : UISlicedSprite
{
}

public class UIFilledSprite : UISprite
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    /// <summary>Scales the widget to the pixel size of its texture.</summary>
    public override void MakeSizePerfect()
    {
        if (mTexture == null) return;
        Transform t = cachedTransform;
        t.localScale = new Vector3(mTexture.width, mTexture.height, t.localScale.z);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    [SerializeField] UIFont mFont;
    [SerializeField] string mText = "";
    [SerializeField] int mLineWidth;
    [SerializeField] int mMaxLineCount;
    [SerializeField] bool mEncoding = true;
    [SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;

    public UIFont font { get { return mFont; } set { mFont = value; } }

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>Wrap width in pixels; 0 means no wrapping.</summary>
    public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }

    /// <summary>Most lines shown; 0 means no limit.</summary>
    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

    public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

    public UIFont.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }

    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

    int FontSize { get { return mFont != null ? mFont.size : 0; } }
    int FontSpacing { get { return mFont != null ? mFont.horizontalSpacing : 0; } }

    /// <summary>The text as it is laid out: wrapped at lineWidth and cut at maxLineCount.</summary>
    string processedText
    {
        get
        {
            float scaleX = cachedTransform.localScale.x;
            float limitEms = (mLineWidth > 0 && scaleX > 0f) ? mLineWidth / scaleX : 0f;
            return UIFont.Wrap(mText, limitEms, mMaxLineCount, mEncoding, FontSize, FontSpacing);
        }
    }

    /// <summary>Printed size in font-size units: x is the widest line, y the number of lines (at least one).</summary>
    public override Vector2 relativeSize
    {
        get
        {
            Vector2 size = UIFont.Measure(processedText, mEncoding, FontSize, FontSpacing);
            return new Vector2(size.x, Mathf.Max(1f, size.y));
        }
    }

    public float GetSizeX() { return relativeSize.x * cachedTransform.localScale.x; }

    public float GetSizeY() { return relativeSize.y * cachedTransform.localScale.y; }

    /// <summary>A label is pixel-perfect when its scale equals its font size.</summary>
    public override void MakeSizePerfect()
    {
        if (mFont == null || mFont.size <= 0) return;
        Transform t = cachedTransform;
        t.localScale = new Vector3(mFont.size, mFont.size, t.localScale.z);
    }
}

public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name;
        public Rect outer;
    }

    [SerializeField] Material material;
    [SerializeField] List<Sprite> sprites = new List<Sprite>();
    [SerializeField] UIAtlas mReplacement;

    /// <summary>The atlas entries; a replacement atlas answers for this one.</summary>
    public List<Sprite> spriteList
    {
        get { return mReplacement != null ? mReplacement.spriteList : sprites; }
        set
        {
            if (mReplacement != null) mReplacement.spriteList = value;
            else sprites = value ?? new List<Sprite>();
        }
    }

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
        set
        {
            if (mReplacement != null) mReplacement.spriteMaterial = value;
            else material = value;
        }
    }

    public Texture texture
    {
        get
        {
            Material mat = spriteMaterial;
            return mat != null ? mat.mainTexture : null;
        }
    }

    /// <summary>Another atlas that this one forwards to; an atlas cannot replace itself.</summary>
    public UIAtlas replacement
    {
        get { return mReplacement; }
        set { mReplacement = value == this ? null : value; }
    }

    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        List<Sprite> list = spriteList;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].name == name) return list[i];
        }
        return null;
    }
}

public class BMGlyph
{
    public int advance;
}

public class BMFont
{
    readonly UIFont mFont;

    internal BMFont(UIFont font) { mFont = font; }

    /// <summary>The glyph of a character: its advance in pixels, without the font's spacing.</summary>
    public BMGlyph GetGlyph(int index)
    {
        return new BMGlyph { advance = (int)UIFont.Advance((char)index, mFont.size, 0) };
    }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None, Uncolored, Colored }

    [SerializeField] UIAtlas mAtlas;
    [SerializeField] int mSize;
    [SerializeField] int mSpacingX;

    static readonly List<UIFont> mRegistered = new List<UIFont>();

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    /// <summary>Line height in pixels.</summary>
    public int size { get { return mSize; } set { mSize = value; } }

    /// <summary>Extra pixels after each character.</summary>
    public int horizontalSpacing { get { return mSpacingX; } set { mSpacingX = value; } }

    /// <summary>The font's glyphs, which advance as this stand-in measures text.</summary>
    public BMFont bmFont { get { return new BMFont(this); } }

    /// <summary>Adds the font to the fonts known to the UI (once).</summary>
    public static void RegisterFont(UIFont font)
    {
        if (font != null && !mRegistered.Contains(font)) mRegistered.Add(font);
    }

    /// <summary>
    /// Wraps text to maxWidth (in font-size units; 0 or less means no limit) and keeps at most
    /// maxLineCount lines (0 means no limit). Lines break at the last space when there is one.
    /// </summary>
    public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
    {
        return Wrap(text, maxWidth, maxLineCount, encoding, mSize, mSpacingX);
    }

    // Text metrics: a wide (CJK and similar) character advances one font size, any other half
    // of it, plus the spacing. A font without a size measures in units of 1.

    internal static float Advance(char c, int size, int spacing)
    {
        float s = size > 0 ? size : 1f;
        return (c >= '\u1100' ? s : s * 0.5f) + (size > 0 ? spacing : 0);
    }

    /// <summary>Length of the colour tag ([RRGGBB] or [-]) starting at i, or 0.</summary>
    internal static int TagLength(string text, int i)
    {
        if (text[i] != '[') return 0;
        if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
        if (i + 7 < text.Length && text[i + 7] == ']')
        {
            for (int k = 1; k <= 6; ++k)
                if (!NGUITools.IsHexDigit(text[i + k])) return 0;
            return 8;
        }
        return 0;
    }

    /// <summary>Widest line and number of lines, in font-size units.</summary>
    internal static Vector2 Measure(string text, bool encoding, int size, int spacing)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float unit = size > 0 ? size : 1f;
        float x = 0f, widest = 0f;
        int lines = 1;

        for (int i = 0; i < text.Length; ++i)
        {
            if (encoding)
            {
                int tag = TagLength(text, i);
                if (tag > 0) { i += tag - 1; continue; }
            }
            char c = text[i];
            if (c == '\n')
            {
                widest = Mathf.Max(widest, x);
                x = 0f;
                ++lines;
                continue;
            }
            x += Advance(c, size, spacing);
        }
        widest = Mathf.Max(widest, x);
        return new Vector2(widest / unit, lines);
    }

    static float LineWidth(StringBuilder sb, int from, bool encoding, int size, int spacing)
    {
        return Measure(sb.ToString(from, sb.Length - from), encoding, size, spacing).x * (size > 0 ? size : 1f);
    }

    internal static string Wrap(string text, float maxWidth, int maxLineCount, bool encoding, int size, int spacing)
    {
        if (string.IsNullOrEmpty(text)) return "";
        float limit = maxWidth > 0f ? maxWidth * (size > 0 ? size : 1f) : 0f;

        StringBuilder sb = new StringBuilder(text.Length + 8);
        int lines = 1;
        int lineStart = 0;
        int lastSpace = -1;
        float x = 0f;

        for (int i = 0; i < text.Length; ++i)
        {
            if (encoding)
            {
                int tag = TagLength(text, i);
                if (tag > 0)
                {
                    sb.Append(text, i, tag);
                    i += tag - 1;
                    continue;
                }
            }

            char c = text[i];
            if (c == '\n')
            {
                if (maxLineCount > 0 && lines >= maxLineCount) break;
                sb.Append('\n');
                ++lines;
                lineStart = sb.Length;
                lastSpace = -1;
                x = 0f;
                continue;
            }

            float w = Advance(c, size, spacing);
            if (limit > 0f && x + w > limit && sb.Length > lineStart)
            {
                if (maxLineCount > 0 && lines >= maxLineCount)
                {
                    if (c != ' ' && lastSpace >= 0) sb.Length = lastSpace;
                    break;
                }
                ++lines;
                if (c == ' ')
                {
                    sb.Append('\n');
                    lineStart = sb.Length;
                    lastSpace = -1;
                    x = 0f;
                    continue;
                }
                if (lastSpace >= 0)
                {
                    sb[lastSpace] = '\n';
                    lineStart = lastSpace + 1;
                    x = LineWidth(sb, lineStart, encoding, size, spacing);
                }
                else
                {
                    sb.Append('\n');
                    lineStart = sb.Length;
                    x = 0f;
                }
                lastSpace = -1;
            }

            if (c == ' ') lastSpace = sb.Length;
            sb.Append(c);
            x += w;
        }
        return sb.ToString();
    }
}
